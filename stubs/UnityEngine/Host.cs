// The host's entry to the engine stand-in (not part of the engine's API): scenes, prefabs, frames, input.
using System;
using System.Diagnostics;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double last;

        public static string[] JoystickNames { get; set; } = new string[0];
        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(string name, Action build) => SceneManager.builders[name] = build;
        public static void DeclarePrefab(string name, Object prefab) => Resources.prefabs[name] = prefab;
        public static void DeclareShader(string name) => Shader.Declared.Add(name);
        public static GameObject NewPrefab(string name) => new GameObject(name) { asset = true };
        public static void LoadScene(string name) => SceneManager.LoadNow(name);
        public static string AnimatorState(Animator a) => a.last;

        public static void SetKey(KeyCode key, bool held)
        {
            if (key != KeyCode.None)
            {
                Input.keys.Set(key, held);
            }
        }

        public static void SetButton(string name, bool held) => Input.buttons.Set(name, held);
        public static void SetAxis(string name, float value) => Input.axes[name] = value;

        public static void Frame()
        {
            double now = clock.Elapsed.TotalSeconds;
            // deltaTime is capped at 0.1 s a frame here; Unity caps it with Time.maximumDeltaTime,
            // a third of a second by default.
            Time.deltaTime = (float)Math.Min(now - last, 0.1);
            Time.time += Time.deltaTime;
            last = now;
            Input.keys.Advance();
            Input.buttons.Advance();
            Engine.Frame();
        }

        public static void Reset()
        {
            foreach (GameObject go in Engine.objects.Where(g => g.transform.parent is null && !g.asset).ToList())
            {
                Engine.DestroyNow(go);
            }
            Engine.Compact();
            Engine.doomed.Clear();
            Engine.holding = false;
            SceneManager.Reset();
            Coroutine.all.Clear();
            Input.keys.Clear();
            Input.buttons.Clear();
            Input.axes.Clear();
            JoystickNames = new string[0];
            QuitRequested = false;
            Time.deltaTime = 0f;
            Time.time = 0f;
            last = clock.Elapsed.TotalSeconds;
            PlayerPrefs.Forget();
        }
    }
}
