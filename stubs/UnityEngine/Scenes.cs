// Stand-in for the game engine's scene management: scenes built by the host's builders, loaded at the end of a frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string scene;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static string pending;
        static string active = "";

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (Known(sceneName))
            {
                pending = sceneName;
            }
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Known(sceneName))
            {
                return null;
            }
            var load = new AsyncOperation { scene = sceneName };
            loads.Add(load);
            return load;
        }

        static bool Known(string name)
        {
            if (!builders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered.");
            }
            return builders.ContainsKey(name);
        }

        // Destroys every object not kept by DontDestroyOnLoad, then runs the scene's builder.
        internal static void LoadNow(string name)
        {
            if (!Known(name))
            {
                return;
            }
            foreach (GameObject go in Engine.objects.Where(g => g.transform.parent is null && !g.asset && !g.kept).ToList())
            {
                Engine.DestroyNow(go);
            }
            active = name;
            Engine.Build(builders[name]);
        }

        internal static void EndOfFrame()
        {
            foreach (AsyncOperation load in loads.ToList())
            {
                if (load.progress < 0.9f)
                {
                    // Progress climbs 0.3 a frame to 0.9 here, and the scene loads on the next
                    // frame once activation is allowed; Unity's progress follows the real loading.
                    load.progress = Math.Min(0.9f, load.progress + 0.3f);
                }
                else if (load.allowSceneActivation)
                {
                    loads.Remove(load);
                    LoadNow(load.scene);
                    load.progress = 1f;
                    load.isDone = true;
                }
            }
            if (pending != null)
            {
                string name = pending;
                pending = null;
                LoadNow(name);
            }
        }

        internal static void Reset()
        {
            loads.Clear();
            pending = null;
            active = "";
        }
    }
}
