// Stand-in for the Unity engine's object model (UnityEngine.Object, Component, Behaviour,
// MonoBehaviour, GameObject, Transform): a plain version that lets the game's scripts compile
// and run under .NET. SceneManager plays the frames.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, an object destroyed with its scene compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : (object)a == (object)b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            foreach (GameObject go in SceneManager.objects)
            {
                T found = go.GetComponent<T>();
                if (go.activeInHierarchy && found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            SceneManager.invokes.Add((this, methodName, Time.time + time));
        }

        // Calls a method of this script by name, private ones too, as Unity's messages do.
        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public string tag = "Untagged";
        bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Only the flag changes here. Unity would run OnEnable or OnDisable at once, and Awake of
        /// a script not yet woken, whereas this stub has no OnEnable or OnDisable call and leaves
        /// Awake to the next RunFrame.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake of a script added to an active object before AddComponent returns;
            // here Awake waits for the next RunFrame.
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour script)
                {
                    script.Call(methodName, value);
                }
            }
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Positions stand alone here, so moving a parent does not carry its children, unlike
        /// Unity, where a child follows its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        internal Transform parent;
        List<Transform> children = new List<Transform>();

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Transform root { get { return parent == null ? this : parent.root; } }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }
}
