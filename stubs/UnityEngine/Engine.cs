// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): the frame loop, time,
// Invoke, coroutines and scene loads. Engine is the stand-in's own: the host registers its scenes
// with it and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float time, rate;
            internal Pending(MonoBehaviour owner, string method, float delay, float rate)
            {
                this.owner = owner;
                this.method = method;
                time = Time.time + delay;
                this.rate = rate;
            }
        }

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator it;
            internal object wait;
            internal float until;
            internal int frame;
        }

        const float FrameStep = 1f / 60f;
        internal static bool building;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<Routine> routines = new List<Routine>();
        static List<(GameObject go, float time)> destroys = new List<(GameObject, float)>();
        static readonly SortedDictionary<int, (string name, Action build)> scenes = new SortedDictionary<int, (string, Action)>();
        static int frameCount;
        internal static int? pendingLoad;
        internal static AsyncOperation loading;

        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);

        internal static int IndexOf(string sceneName)
        {
            foreach (KeyValuePair<int, (string name, Action build)> s in scenes)
                if (s.Value.name == sceneName) return s.Key;
            throw new ArgumentException("Scene '" + sceneName + "' is not in the build");
        }

        // A fresh engine: no objects, time at 0, PlayerPrefs read again from their file.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) Kill(g);
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            pendingLoad = null;
            loading = null;
            Time.time = 0;
            Time.timeScale = 1;
            QuitRequested = false;
            PlayerPrefs.values = null;
        }

        // Finds an object by its path from a root ("Menu/Shop"), inactive ones too.
        public static GameObject Find(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            GameObject root = objects.Find(g => g.parentObj == null && g.name == parts[0]);
            if (root == null || parts.Length == 1) return root;
            return root.transform.Find(parts[1])?.gameObject;
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 0.0001f && !QuitRequested; t += FrameStep) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (!b.on || b.started) continue;
                b.started = true;
                if (b.Send("Start") is IEnumerator e) ((MonoBehaviour)b).StartCoroutine(e);
            }
            foreach (Behaviour b in behaviours.ToArray()) if (b.on) b.Send("Update");
            foreach (Behaviour b in behaviours.ToArray()) if (b.on) b.Send("LateUpdate");
            foreach (Pending p in invokes.ToArray())
            {
                if (p.time > Time.time) continue;
                if (p.rate < 0 || !p.owner) invokes.Remove(p);
                else p.time += p.rate;
                if (p.owner) p.owner.Send(p.method);
            }
            // Coroutines resume after every LateUpdate and Invoke, whereas Unity resumes yield
            // null and WaitForSeconds between Update and LateUpdate.
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r) || r.frame == frameCount) continue;
                if (r.wait is WaitForSeconds && Time.time < r.until) continue;
                if (r.wait is AsyncOperation op && !op.isDone) continue;
                Step(r);
            }
            foreach ((GameObject go, float time) d in destroys.ToArray())
            {
                if (d.time > Time.time) continue;
                destroys.Remove(d);
                Kill(d.go);
            }
            // Progress goes 0.3, 0.6, 0.9 on successive frames, and the scene loads on the frame
            // after that.
            if (loading != null)
            {
                // Progress climbs to 0.9 over a few frames; then the scene loads.
                if (loading.progress < 0.9f) loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
                else
                {
                    Load(loading.scene);
                    loading.isDone = true;
                    loading = null;
                }
            }
            if (pendingLoad is int index)
            {
                pendingLoad = null;
                Load(index);
            }
        }

        internal static void Step(Routine r)
        {
            r.frame = frameCount;
            routines.Remove(r);
            bool more;
            try
            {
                more = r.it.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more || !r.owner.gameObject.activeInHierarchy) return;
            r.wait = r.it.Current;
            if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
            routines.Add(r);
        }

        internal static void Destroy(GameObject go, float t) => destroys.Add((go, Time.time + t));

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            List<GameObject> all = go.Subtree();
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                objects.Remove(g);
            }
            go.Refresh();
            foreach (GameObject g in all)
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    behaviours.Remove(c as Behaviour);
                }
            go.parentObj?.children.Remove(go);
            invokes.RemoveAll(p => p.owner.destroyed);
        }

        static void Load(int index)
        {
            foreach (GameObject g in objects.ToArray())
                if (g.parentObj == null && !g.kept) Kill(g);
            SceneName = scenes[index].name;
            Console.WriteLine("[scene " + index + " \"" + SceneName + "\" loaded]");
            int first = objects.Count;
            building = true;
            try
            {
                scenes[index].build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject g in objects.GetRange(first, objects.Count - first))
                if (g.parentObj == null) g.Refresh();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Application
    {
        /// <summary>
        /// Always true in this stub.
        /// </summary>
        public static bool isPlaying => true;
        public static void Quit() => Engine.QuitRequested = true;
    }

    public class AsyncOperation
    {
        internal int scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>
        /// An unknown name throws ArgumentException here, where Unity logs an error and loads
        /// nothing.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.pendingLoad = Engine.IndexOf(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingLoad = sceneBuildIndex;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) =>
            Engine.loading = new AsyncOperation { scene = sceneBuildIndex };

        // One scene is loaded at a time.
        public static Scene GetSceneAt(int index)
        {
            if (index != 0) throw new ArgumentException("Index " + index + " is out of range: 1 scene is loaded");
            return new Scene { name = Engine.SceneName };
        }
    }
}
