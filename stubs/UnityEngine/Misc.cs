// Stand-in for the game engine's Application, Resources, Debug, HideFlags and SerializeField.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Only raises a flag for the host here; Unity's player shuts down.
        /// </summary>
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        public static Object Load(string path) => prefabs.TryGetValue(path, out Object prefab) ? prefab : null;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public enum HideFlags
    {
        DontSave = 1
    }

    public sealed class SerializeField : Attribute
    {
    }
}
