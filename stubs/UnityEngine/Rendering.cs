// Stand-in for the game engine's scene parts: camera, cursor, light, renderer, material, shader, sprite, text mesh, animator, the legacy network error.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main =>
            Engine.Live().Where(g => g.tag == "MainCamera").SelectMany(g => g.GetComponents<Camera>()).FirstOrDefault(c => c.enabled);

        // Nothing is drawn, so every viewport point gives the centre's ray.
        public Ray ViewportPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public class Light : Behaviour
    {
    }

    public class Renderer : Component
    {
        private Material shared;

        /// <summary>
        /// The first read makes an empty material that later reads reuse; Unity returns a copy of
        /// the renderer's shared material.
        /// </summary>
        public Material material => shared ??= new Material(null);
    }

    public class Material : Object
    {
        private readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        /// <summary>
        /// The shader is dropped here; Unity's material keeps and uses it.
        /// </summary>
        public Material(Shader shader)
        {
        }

        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float value) ? value : 0f;
    }

    public class Shader : Object
    {
        internal static readonly HashSet<string> Declared = new HashSet<string>();
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static Shader Find(string name) => Declared.Contains(name) ? new Shader { name = name } : null;

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
            {
                id = ids.Count + 1;
                ids[name] = id;
            }
            return id;
        }
    }

    public class Sprite : Object
    {
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Animator : Behaviour
    {
        internal string last;

        public void Play(string stateName) => last = stateName;
        public void SetTrigger(string name) => last = name;
    }

    public enum NetworkConnectionError
    {
    }
}
