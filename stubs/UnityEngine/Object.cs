// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): not the engine, only the members the game's scripts and host/ call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Unity copies the object's whole hierarchy, children included. This stub copies only the
        /// root's own components, field by field, and no children.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject();
            copy.SetActive(source.activeSelf);
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component clone = (Component)c.MemberwiseClone();
                clone.started = false;
                copy.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            return copy;
        }

        /// <summary>
        /// Unity delays destruction until the end of the frame and, given a component, removes only
        /// that component. Here the whole object and its children leave the scene at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            if (go.destroyed)
            {
                return;
            }
            go.destroyed = true;
            Engine.Leave(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        internal bool inScene;

        public GameObject()
        {
            Add(new Transform());
            Engine.Join(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Unity also calls OnEnable or OnDisable on the object's behaviours. This stub only sets
        /// the flag.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Add((Component)Activator.CreateInstance(typeof(T), true));
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Calls the named method, private or inherited, on every MonoBehaviour of this object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Engine.Send(b, methodName);
                }
            }
        }

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Transform t)
            {
                transform = t;
            }
            if (inScene && c is MonoBehaviour b)
            {
                Engine.behaviours.Add(b);
            }
            return c;
        }
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// A child's world position is its parent's position plus the parent's rotation applied to its
    /// local position; scale is not inherited.
    /// </summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        private Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        /// <summary>
        /// Setting the parent keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }
    }
}
