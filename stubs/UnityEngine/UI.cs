// Stand-in for the Unity engine: UnityEngine.UI (Text, Image, Button, RectMask2D) and UnityEvent.
// Nothing is drawn; the host reads the state to print what a person would see.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    /// <summary>A call set up as the Inspector does: a method by name on a target, with an optional argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public object argument;
        public bool hasArgument;
    }

    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> calls = new List<PersistentCall>();
        /// <summary>Adds a persistent call, as wiring it in the Inspector does.</summary>
        public void AddPersistent(Object target, string method) { calls.Add(new PersistentCall { target = target, method = method }); }
        public void AddPersistent(Object target, string method, object argument) { calls.Add(new PersistentCall { target = target, method = method, argument = argument, hasArgument = true }); }
        public void Invoke()
        {
            foreach (var c in calls.ToArray())
            {
                if (c.target == null) continue;
                object target = c.target;
                var go = c.target as GameObject;
                if (go != null && c.method == "SetActive") { go.SetActive((bool)c.argument); continue; }
                MethodInfo m = null;
                for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                    foreach (var x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (x.Name == c.method && x.GetParameters().Length == (c.hasArgument ? 1 : 0)) { m = x; break; }
                if (m == null) { Debug.LogError("No method " + c.method + " on " + target); continue; }
                try { m.Invoke(target, c.hasArgument ? new[] { c.argument } : null); }
                catch (TargetInvocationException e) { Engine.LogError(e.InnerException); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }
    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string shown = "";
        /// <summary>As in Unity, a null text is kept as an empty one.</summary>
        public string text { get { return shown; } set { shown = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>A click, as a tap on the button gives.</summary>
        public void Press() { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
    }

    public class RectMask2D : Behaviour { }
    public class Canvas : Behaviour { }
}
