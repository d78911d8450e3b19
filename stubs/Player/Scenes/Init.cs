// Stand-in for the "Init" scene file: the black screen whose InitScene sets up the managers and
// routes to the tutorial, the login bonus or the main screen.
using static Player.Kit;

namespace Player
{
    public static partial class Scenes
    {
        static void Init()
        {
            MainCamera();
            Obj("InitScene").AddComponent<InitScene>();
        }
    }
}
