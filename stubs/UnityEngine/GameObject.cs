// Stand-in for UnityEngine.GameObject: components, activity and Find.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        // Set on the template that Resources.Load returns: it is not in the scene.
        internal JObject prefab;
        private bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Every object gets a RectTransform, unlike Unity, where new GameObject(name) gets a
            // plain Transform.
            RectTransform rectTransform = new RectTransform();
            rectTransform.gameObject = this;
            components.Add(rectTransform);
            if (inScene)
            {
                Engine.roots.Add(rectTransform);
            }
        }

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return activeSelf && !destroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            if (value)
            {
                Engine.AwakeTree(transform);
            }
            else
            {
                Engine.StopInactiveCoroutines();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
            }
            if (activeInHierarchy && !Engine.building)
            {
                Engine.Awake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                // Inactive objects are searched too, where Unity's default skips them.
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        /// <summary>
        /// Active objects only, by name or by path; a path may begin below a root.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (Transform root in Engine.roots.ToArray())
            {
                Transform found = FindFrom(root, path);
                if (found != null)
                {
                    return found.gameObject;
                }
            }
            return null;
        }

        private static Transform FindFrom(Transform t, string[] path)
        {
            if (!t.gameObject.activeSelf || t.gameObject.destroyed)
            {
                return null;
            }
            if (t.name == path[0])
            {
                Transform current = t;
                for (int i = 1; i < path.Length && current != null; i++)
                {
                    current = current.children.Find(c => c.name == path[i] && c.gameObject.activeSelf && !c.gameObject.destroyed);
                }
                if (current != null)
                {
                    return current;
                }
            }
            foreach (Transform child in t.children.ToArray())
            {
                Transform found = FindFrom(child, path);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
