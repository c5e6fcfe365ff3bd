// Stand-in for the Unity engine's player loop: the running scene, its frames, scene loads and clicks.
// Not part of Unity's API; host/ drives it as the engine would.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static string pendingScene;

        /// <summary>
        /// Builds the named scene's objects; set by the host, as the editor's saved scenes would be.
        /// </summary>
        public static Action<string> SceneBuilder { get; set; }

        public static string SceneName { get; private set; }

        /// <summary>
        /// Frames run since the running scene loaded.
        /// </summary>
        public static int SceneFrames { get; private set; }

        /// <summary>
        /// Empties the scene, resets its time and builds the named one.
        /// </summary>
        public static void Load(string sceneName)
        {
            foreach (GameObject go in objects.ToArray())
            {
                Object.Destroy(go);
            }
            pendingScene = null;
            SceneName = sceneName;
            SceneFrames = 0;
            Time.timeSinceLevelLoad = 0;
            SceneBuilder(sceneName);
        }

        /// <summary>
        /// Takes an object out of the scene, so it serves as a prefab: it neither starts nor updates.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            Leave(go);
            return go;
        }

        /// <summary>
        /// Start on every behaviour of an active object that has not started, those added by other
        /// Starts included; then Update on each; then the scene load that the frame asked for.
        /// </summary>
        public static void Frame()
        {
            bool startedAny = true;
            while (startedAny)
            {
                startedAny = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (!b.started && b.gameObject.inScene && b.gameObject.activeInHierarchy)
                    {
                        b.started = true;
                        startedAny = true;
                        Send(b, "Start");
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && b.gameObject.inScene && b.gameObject.activeInHierarchy)
                {
                    Send(b, "Update");
                }
            }
            Input.mouseButtonDown = false;
            Time.timeSinceLevelLoad += Time.deltaTime;
            SceneFrames++;
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        /// <summary>
        /// A mouse click on the object: OnMouseDown, with the button down through the next frame.
        /// </summary>
        public static void Click(GameObject go)
        {
            Input.mouseButtonDown = true;
            go.SendMessage("OnMouseDown");
        }

        /// <summary>
        /// Components of type T on the objects of the running scene, in the order they joined it.
        /// </summary>
        public static List<T> FindAll<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components)
                {
                    if (c is T t)
                    {
                        found.Add(t);
                    }
                }
            }
            return found;
        }

        internal static void LoadAfterFrame(string sceneName)
        {
            pendingScene = sceneName;
        }

        internal static void Join(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour b)
                {
                    behaviours.Add(b);
                }
            }
        }

        internal static void Leave(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            behaviours.RemoveAll(b => b.gameObject == go);
        }

        internal static void Send(MonoBehaviour b, string methodName)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, methodName)] = method;
            }
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
