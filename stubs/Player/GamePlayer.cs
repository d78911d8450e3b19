// Stand-in for the Unity player: it registers the scene builders, loads the first scene, runs the
// frame loop and turns typed commands into input. Tests drive the same class.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public class GamePlayer
    {
        /// <summary>The local folder that stands in for the game's server.</summary>
        public static string ServerDir
        {
            get { return Environment.GetEnvironmentVariable("GAME_SERVER_DIR") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Server"); }
        }
        public static string ServerUrl { get { return "file://" + ServerDir.Replace('\\', '/') + "/"; } }

        public const string FirstScene = "Caution";

        /// <summary>Starts the player as a new launch would: nothing in memory, the saved prefs read again.</summary>
        public void Start()
        {
            quitted = false;
            Engine.Reset();
            PlayerPrefs.Reload();
            Scenes.Register();
            Engine.LoadSceneNow(FirstScene);
        }

        public string Scene { get { return Engine.sceneName; } }

        /// <summary>Runs one typed command; returns what it prints.</summary>
        public string Run(string line)
        {
            var parts = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return "";
            switch (parts[0])
            {
                case "screen": return Screen();
                case "press": return Press(string.Join(" ", parts.Skip(1).ToArray())) ? "" : "no button " + string.Join(" ", parts.Skip(1).ToArray()) + "\n";
                case "tap": Tap(ParseNumber(parts[1]), ParseNumber(parts[2])); return "";
                case "drag": Drag(parts.Skip(1).Select(ParseNumber).ToArray()); return "";
                case "wait": Wait(ParseNumber(parts[1])); return "";
                case "quit": Quit(); return "";
                default: return "commands: screen, press NAME, tap X Y, drag X1 Y1 X2 Y2, wait SECONDS, quit\n";
            }
        }
        static float ParseNumber(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        public void Frame()
        {
            if (!Engine.quitRequested) Engine.Frame();
        }

        public void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / Time.step - 1e-4));
            for (int i = 0; i < frames && !Engine.quitRequested; i++) Engine.Frame();
        }

        /// <summary>Clicks the active, interactable button with that object name, among those that Screen shows.</summary>
        public bool Press(string name)
        {
            var buttons = Engine.All().Where(Shown).Select(g => g.GetComponent<Button>())
                .Where(b => b != null && b.enabled && b.interactable).ToList();
            // By object name, else by the picture on the button, as a person picks a cat by its image;
            // the last in hierarchy order is drawn on top, so it takes the tap.
            var button = buttons.LastOrDefault(b => b.name == name)
                ?? buttons.LastOrDefault(b => b.GetComponentsInChildren<Image>().Any(i => i.sprite != null && i.sprite.name == name));
            if (button == null) return false;
            button.Press();
            Frame();
            return true;
        }

        static Vector3 ToScreen(float x, float y)
        {
            var cam = Camera.main;
            return cam != null ? cam.WorldToScreenPoint(new Vector3(x, y, 0)) : new Vector3(x, y, 0);
        }

        public void Tap(float x, float y)
        {
            Input.SetMouse(ToScreen(x, y), true);
            Frame();
            Input.SetMouse(ToScreen(x, y), false);
            Frame();
        }

        /// <summary>
        /// A press held a moment, a move through the points (x y pairs) over a few frames each, and a
        /// release; swipe areas get the press, the moves and the release too.
        /// </summary>
        public void Drag(params float[] path)
        {
            const int hold = 12, steps = 6;
            Input.SetMouse(ToScreen(path[0], path[1]), true);
            Swipe("StartTouch");
            Frame();
            for (int i = 0; i < hold; i++) { Input.SetMouse(ToScreen(path[0], path[1]), null); Frame(); }
            for (int p = 2; p + 1 < path.Length; p += 2)
                for (int i = 1; i <= steps; i++)
                {
                    float t = (float)i / steps;
                    Input.SetMouse(ToScreen(path[p - 2] + (path[p] - path[p - 2]) * t, path[p - 1] + (path[p + 1] - path[p - 1]) * t), null);
                    Swipe("Drag");
                    Frame();
                }
            Input.SetMouse(ToScreen(path[path.Length - 2], path[path.Length - 1]), false);
            Swipe("EndTouch");
            Frame();
        }

        /// <summary>Stands in for the EventTrigger that hands press and release on a swipe area to its SwipeManager.</summary>
        static void Swipe(string message)
        {
            foreach (var s in UnityEngine.Object.FindObjectsOfType<SwipeManager>()) Engine.SendToObject(s.gameObject, message);
        }

        bool quitted;
        /// <summary>Sends OnApplicationQuit, so the managers save, and writes the prefs file; also after the game's Application.Quit.</summary>
        public void Quit()
        {
            if (quitted) return;
            quitted = true;
            Engine.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
            Engine.quitRequested = true;
        }

        /// <summary>Outside the rectangle of a RectMask2D above it, so not seen.</summary>
        static bool Clipped(GameObject go)
        {
            for (var t = go.transform.parent; t != null; t = t.parent)
            {
                if (t.GetComponent<RectMask2D>() == null) continue;
                var local = t.InverseTransformPoint(go.transform.position);
                var size = ((RectTransform)t).sizeDelta;
                if (Math.Abs(local.x) > size.x / 2 + 0.01f || Math.Abs(local.y) > size.y / 2 + 0.01f) return true;
            }
            return false;
        }

        /// <summary>Active, not clipped and under a canvas: the UI that Screen prints, and so what a tap reaches.</summary>
        static bool Shown(GameObject go)
        {
            return go.activeInHierarchy && !Clipped(go) && go.GetComponentInParent<Canvas>() != null;
        }

        static string SpriteName(GameObject go)
        {
            var sprite = go.GetComponent<SpriteRenderer>().sprite;
            return sprite != null ? sprite.name : "";
        }

        static string At(Vector3 p)
        {
            return " (" + p.x.ToString("F1", CultureInfo.InvariantCulture) + ", " + p.y.ToString("F1", CultureInfo.InvariantCulture) + ")";
        }

        /// <summary>What a person would see, in hierarchy order.</summary>
        public string Screen()
        {
            var sb = new StringBuilder();
            sb.Append("scene ").Append(Engine.sceneName).Append('\n');
            foreach (var go in Engine.All())
            {
                if (!go.activeInHierarchy || Clipped(go)) continue;
                if (go.GetComponentInParent<Canvas>() == null)
                {
                    // Only a canvas draws UI; world objects show as balls and cats.
                    if (go.GetComponent<Ball>() != null) sb.Append("  ball ").Append(go.name).Append(": ").Append(SpriteName(go)).Append(At(go.transform.position)).Append('\n');
                    continue;
                }
                var text = go.GetComponent<Text>();
                if (text != null && text.enabled && text.text != "") sb.Append("  text ").Append(go.name).Append(": ").Append(text.text.Replace("\n", " / ")).Append('\n');
                var button = go.GetComponent<Button>();
                if (button != null && button.enabled) sb.Append("  button ").Append(go.name).Append(button.interactable ? "" : " [locked]").Append('\n');
                var image = go.GetComponent<Image>();
                if (image != null && image.enabled && image.sprite != null && image.color.a > 0)
                    sb.Append("  image ").Append(go.name).Append(": ").Append(image.sprite.name)
                      .Append(image.fillAmount < 1f ? " " + (int)Math.Round(image.fillAmount * 100) + "%" : "").Append('\n');
                if (go.GetComponent<MainNekoBall>() != null) sb.Append("  cat ").Append(go.name).Append(At(go.transform.position)).Append('\n');
                if (go.tag == "Marker") sb.Append("  marker ").Append(go.name).Append(" x=").Append(go.transform.localPosition.x.ToString("F0", CultureInfo.InvariantCulture)).Append('\n');
            }
            return sb.ToString();
        }
    }
}
