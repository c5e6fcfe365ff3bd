// Stand-in for the Unity engine's built-in components (Camera, SpriteRenderer, Sprite, TextMesh,
// Animator): they keep what they are given and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The first camera of the running scene.
        /// </summary>
        public static Camera main
        {
            get
            {
                List<Camera> cameras = Engine.FindAll<Camera>();
                return cameras.Count > 0 ? cameras[0] : null;
            }
        }

        public float orthographicSize { get; set; } = 5;

        public float aspect { get; set; } = 16f / 9f;
    }

    /// <summary>
    /// Art is a blank placeholder that has only a size.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(float width, float height)
        {
            bounds = new Bounds { size = new Vector3(width, height, 0) };
        }

        public Bounds bounds { get; private set; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }

        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }
    }
}
