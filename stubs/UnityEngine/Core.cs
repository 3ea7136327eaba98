// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, Debug, Mathf, the value types, the
// script attributes, the Animator, audio and the asset types. Assets are named placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // Saved to the file that PLAYERPREFS_FILE names (default: PlayerPrefs.txt in the working
    // folder), read on first use, so progress survives a restart.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";

        // The stand-in's own: every value, for the host.
        public static Dictionary<string, int> All
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                        foreach (string[] kv in File.ReadAllLines(FilePath).Select(l => l.Split('=')))
                            values[kv[0]] = int.Parse(kv[1]);
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => All.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => All[key] = value;
        public static bool HasKey(string key) => All.ContainsKey(key);
        public static void Save() => File.WriteAllLines(FilePath, All.Select(kv => kv.Key + "=" + kv.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
    public class ExecuteInEditMode : Attribute { }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class AudioClip : Object { public AudioClip(string name) => this.name = name; }
    public class Texture : Object { public Texture(string name) => this.name = name; }
    public class Sprite : Object { public Sprite(string name) => this.name = name; }

    public class Material : Object
    {
        public Texture mainTexture;
        public Material(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Only logs the clip's name, where Unity plays the audio. A null clip throws here, while
        /// Unity plays nothing.
        /// </summary>
        public void Play() => Debug.Log("Sound: " + clip.name);
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // Plays the states that the host gives it: enter, then IK every frame with normalizedTime rising
    // from 0 to 1 over the state's length, then exit.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, (float length, StateMachineBehaviour[] behaviours)> states =
            new Dictionary<string, (float, StateMachineBehaviour[])>();
        string current;
        float elapsed;

        // The stand-in's own: what the animator controller holds.
        public void AddState(string stateName, float length, params StateMachineBehaviour[] behaviours) =>
            states[stateName] = (length, behaviours);

        /// <summary>
        /// An unregistered state name throws KeyNotFoundException here, where Unity only logs a
        /// warning. The exit and enter callbacks run at once, inside this call.
        /// </summary>
        public void Play(string stateName)
        {
            Exit();
            current = stateName;
            elapsed = 0;
            foreach (StateMachineBehaviour b in states[current].behaviours) b.OnStateEnter(this, new AnimatorStateInfo(), 0);
        }

        void Update()
        {
            if (current == null) return;
            AnimatorStateInfo info = new AnimatorStateInfo { normalizedTime = Math.Min(1f, elapsed / states[current].length) };
            foreach (StateMachineBehaviour b in states[current].behaviours) b.OnStateIK(this, info, 0);
            // Time advances after the IK calls, so the first IK of a state sees normalizedTime 0.
            elapsed += Time.deltaTime;
            if (info.normalizedTime >= 1f) Exit();
        }

        void Exit()
        {
            if (current == null) return;
            StateMachineBehaviour[] behaviours = states[current].behaviours;
            current = null;
            foreach (StateMachineBehaviour b in behaviours) b.OnStateExit(this, new AnimatorStateInfo { normalizedTime = 1f }, 0);
        }
    }
}
