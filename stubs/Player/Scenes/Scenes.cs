// Stand-in for the scene files of the Unity project (not written): registers one builder per scene
// name that the game loads. Each builder makes only what that scene's scripts use.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static GameObject[] effects;

        public static void Register()
        {
            Resources.Register("ErrorCanvas", ErrorCanvas());
            Engine.RegisterScene("Caution", Caution);
            Engine.RegisterScene("Title", Title);
            Engine.RegisterScene("Init", Init);
            Engine.RegisterScene("Login Bonus", LoginBonus);
            Engine.RegisterScene("Main", MainScene);
            RegisterTutorial();
            Engine.RegisterScene("GameMain", GameMain);
            Engine.RegisterScene("Result", Result);
            Engine.RegisterScene("Gatya", Gatya);
            Engine.RegisterScene("GatyaOpen", GatyaOpen);
            effects = Effects.Register();
            MusicBundle();
        }

        /// <summary>Every scene has its camera.</summary>
        static Camera MainCamera()
        {
            var go = Kit.Obj("Main Camera");
            go.tag = "MainCamera";
            go.transform.position = new Vector3(0, 0, -10);
            return go.AddComponent<Camera>();
        }

        static GameObject Canvas(string name = "Canvas")
        {
            var go = Kit.Obj(name);
            go.AddComponent<UnityEngine.UI.Canvas>();
            // A camera-space canvas: 100 UI units to a world unit.
            go.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
            return go;
        }
    }
}
