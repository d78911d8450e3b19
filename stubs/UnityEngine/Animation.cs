// Stand-in for the Unity engine: Animator plays clips that the host describes (a length and events
// that call a method by name on the object's components at given times). Nothing moves on screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public class ClipEvent
    {
        public float time;
        public string functionName;
        public object argument;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public bool isLooping;
        public List<ClipEvent> events = new List<ClipEvent>();
        public AnimationClip() { }
        public AnimationClip(string name, float length, bool loop = false) { this.name = name; this.length = length; isLooping = loop; }
        /// <summary>Adds an event that calls the named method on the object's components at a time into the clip.</summary>
        public AnimationClip Event(float time, string functionName, object argument = null)
        {
            events.Add(new ClipEvent { time = time, functionName = functionName, argument = argument });
            return this;
        }
    }

    public struct AnimatorClipInfo { }

    public class Animator : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        /// <summary>The clip that plays when the object becomes active ("" for none).</summary>
        public string defaultClip = "";
        /// <summary>Trigger name to the clip it starts.</summary>
        public Dictionary<string, string> triggers = new Dictionary<string, string>();
        public float speed = 1f;
        AnimationClip current;
        float time;

        void OnEnable() { if (defaultClip != "") Play(defaultClip); }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            current = clips.FirstOrDefault(c => c.name == stateName);
            time = current == null ? 0 : normalizedTime * current.length;
        }
        public void SetTrigger(string name)
        {
            string clip;
            if (triggers.TryGetValue(name, out clip)) Play(clip);
        }

        internal void Advance(float dt)
        {
            if (current == null || !enabled) return;
            var clip = current;
            float from = time;
            time += dt * speed;
            bool ends = time >= clip.length;
            foreach (var e in clip.events.ToArray())
                if (e.time >= from && (e.time < time || ends && e.time <= clip.length))
                {
                    if (e.argument != null) Engine.SendToObject(gameObject, e.functionName, e.argument);
                    else Engine.SendToObject(gameObject, e.functionName);
                    if (current != clip || destroyed) return;
                }
            if (time >= clip.length)
            {
                if (clip.isLooping) time -= clip.length;
                else current = null;
            }
        }
    }
}
