// Stand-in for Unity's legacy Animation: clips by name, Play, CrossFade, IsPlaying, states with their
// length from the clip, and the events that a clip lists, sent as messages to the object when the clip
// plays past their time. A clip's file is blank, or lists its length, wrap mode and events:
// {"length": 1.0, "wrapMode": "Loop", "events": [{"time": 0.4, "function": "CreateProjectileEffect"}]}
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Only Default and Loop exist in this stub. Unity's WrapMode also has Once, PingPong and
    /// ClampForever, and here every clip that is not Loop simply stops at its end.
    /// </summary>
    public enum WrapMode { Default = 0, Loop = 2 }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
        internal List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();

        internal static AnimationClip FromText(string text)
        {
            AnimationClip clip = new AnimationClip();
            if (text.Trim().Length == 0) return clip;
            JsonElement e = JsonDocument.Parse(text).RootElement, x;
            if (e.TryGetProperty("length", out x)) clip.length = x.GetSingle();
            if (e.TryGetProperty("wrapMode", out x)) clip.wrapMode = (WrapMode)System.Enum.Parse(typeof(WrapMode), x.GetString());
            if (e.TryGetProperty("events", out x))
                foreach (JsonElement ev in x.EnumerateArray())
                    clip.events.Add(new KeyValuePair<float, string>(ev.GetProperty("time").GetSingle(), ev.GetProperty("function").GetString()));
            return clip;
        }
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float time;
        public bool enabled;
        public float length { get { return clip.length; } }
    }

    public class Animation : Behaviour, IEnumerable, IEngineTick
    {
        public AnimationClip clip;
        public AnimationClip[] clips = new AnimationClip[0];
        Dictionary<string, AnimationState> states;

        Dictionary<string, AnimationState> States
        {
            get
            {
                if (states == null)
                {
                    states = new Dictionary<string, AnimationState>();
                    foreach (AnimationClip c in clips.Concat(new[] { clip }).Where(c => c != null)) AddClip(c, c.name);
                }
                return states;
            }
        }

        public AnimationState this[string name] { get { AnimationState s; return States.TryGetValue(name, out s) ? s : null; } }
        public bool isPlaying { get { return States.Values.Any(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
        public void AddClip(AnimationClip c, string name)
        {
            States[name] = new AnimationState { clip = c, name = name };
        }
        public void RemoveClip(string name) { States.Remove(name); }

        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            foreach (AnimationState o in States.Values) if (o != s) o.enabled = false;
            if (!s.enabled) s.time = 0;
            s.enabled = true;
            return true;
        }
        /// <summary>
        /// Switches at once with no blend and takes only the name, unlike Unity, whose CrossFade
        /// fades weights over fadeLength, 0.3 seconds by default.
        /// </summary>
        public void CrossFade(string name) { Play(name); }
        public void Stop() { foreach (AnimationState s in States.Values) { s.enabled = false; s.time = 0; } }

        public IEnumerator GetEnumerator() { return States.Values.ToList().GetEnumerator(); }

        void IEngineTick.Tick()
        {
            if (!enabled) return;
            if (states == null && clip != null) Play(clip.name);
            foreach (AnimationState s in States.Values.Where(x => x.enabled).ToList())
            {
                float before = s.time;
                s.time += Time.deltaTime;
                foreach (KeyValuePair<float, string> ev in s.clip.events)
                    if (ev.Key >= before && ev.Key < s.time)
                        gameObject.SendMessage(ev.Value, SendMessageOptions.DontRequireReceiver);
                if (s.time < s.length) continue;
                if (s.clip.wrapMode == WrapMode.Loop) s.time -= s.length;
                else s.enabled = false;
            }
        }
    }
}
