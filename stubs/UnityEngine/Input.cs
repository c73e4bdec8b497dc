// Stand-in for the game engine's input: keys, virtual buttons and axes set by the host, Touch, Event.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        UpArrow, DownArrow, LeftArrow, RightArrow, Space, Return, Escape, LeftShift, RightShift,
        Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6,
        JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13,
        JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
    }

    public struct Touch
    {
    }

    public class Event
    {
        public static Event current { get; internal set; }
        public bool isKey { get; internal set; }
        public KeyCode keyCode { get; internal set; }
    }

    // What is held now and what was held in the frame before: down and up are the edges between them.
    internal sealed class Edges<T>
    {
        readonly HashSet<T> next = new HashSet<T>();
        readonly HashSet<T> now = new HashSet<T>();
        readonly HashSet<T> before = new HashSet<T>();

        internal void Set(T key, bool held)
        {
            if (held)
            {
                next.Add(key);
            }
            else
            {
                next.Remove(key);
            }
        }

        internal void Advance()
        {
            before.Clear();
            before.UnionWith(now);
            now.Clear();
            now.UnionWith(next);
        }

        internal void Clear()
        {
            next.Clear();
            Advance();
            Advance();
        }

        internal bool Held(T key) => now.Contains(key);
        internal bool Down(T key) => now.Contains(key) && !before.Contains(key);
        internal bool Up(T key) => !now.Contains(key) && before.Contains(key);
        internal IEnumerable<T> Downs() => now.Where(k => !before.Contains(k)).ToList();
    }

    public static class Input
    {
        internal static readonly Edges<KeyCode> keys = new Edges<KeyCode>();
        internal static readonly Edges<string> buttons = new Edges<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => keys.Held(key);
        public static bool GetKeyDown(KeyCode key) => keys.Down(key);
        public static bool GetKeyUp(KeyCode key) => keys.Up(key);
        public static bool GetMouseButtonDown(int button) => keys.Down(KeyCode.Mouse0 + button);
        public static bool GetButton(string buttonName) => buttons.Held(buttonName);
        public static bool GetButtonDown(string buttonName) => buttons.Down(buttonName);
        /// <summary>
        /// An axis the host never set reads 0 here, and an unknown button reads as not held; Unity
        /// throws an ArgumentException for an axis or button not set up in its input manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static string[] GetJoystickNames() => Host.JoystickNames;
        // The host has no touch screen: no touches.
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => default;
    }
}
