// Stand-in for the tutorial scene files, starting with "Tutorial1_1": the opening board, whose
// button moves on through TutorialManager.
using static Player.Kit;

namespace Player
{
    public static partial class Scenes
    {
        static void Tutorial1_1()
        {
            MainCamera();
            var canvas = Canvas();
            Text(canvas, "OpeningText", "ようこそ！");
            var board = Obj("OpeningBoard", canvas);
            var next = Obj("NextButton", board).AddComponent<UnityEngine.UI.Button>();
            Wire(next, Add<TutorialStepUp>(next.gameObject, "state", GameManager.TUTORIAL_STATE.OPENING), "ChangeScene");
        }
    }
}
