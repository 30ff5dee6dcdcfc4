// A stand-in for the Unity engine: the GameObject, its components and the search by path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        // A prefab asset (from Resources) lives outside the scene: no life cycle runs on it.
        internal bool isAsset;
        // A blank placeholder for what a prefab or the scene held: missing children and components are made.
        internal bool placeholder;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            RectTransform t = new RectTransform();
            t.go = this;
            this.components.Add(t);
            Scene.Register(this);
            foreach (Type type in components) AddComponent(type);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            RectTransform t = new RectTransform();
            t.go = this;
            components.Add(t);
            if (!asset) Scene.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset) return false;
                for (Transform t = transform; t != null; t = t.parentT)
                    if (!t.go.activeSelfFlag) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            List<GameObject> before = Scene.ActiveSubtree(this);
            activeSelfFlag = value;
            Scene.ActivationChanged(before, Scene.ActiveSubtree(this));
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            // Only the engine's own components are made; the game's scripts that a prefab carried
            // come from its view, so that "GetComponent<Script>() == null" still tells.
            if (!placeholder || type.Assembly != typeof(GameObject).Assembly || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            // Unity would give null here; a placeholder instead gains the engine component, as if
            // the prefab had carried it.
            Component made = AddComponent(type);
            made.MadeOnPlaceholder();
            return made;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T && !c.destroyed) found.Add((T)(object)c);
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject g, bool includeInactive, List<T> found)
        {
            // Only this object's own flag is checked, so with includeInactive false an object
            // under an inactive parent still yields its components, where Unity gives none.
            if (!includeInactive && !g.activeSelfFlag) return;
            foreach (Component c in g.components)
                if (c is T && !c.destroyed) found.Add((T)(object)c);
            foreach (Transform child in g.transform.children)
                Collect(child.go, includeInactive, found);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            Scene.ComponentAdded(c);
            return c;
        }

        /// <summary>Active objects only, from the scene's roots, by name or by "a/b/c" path.</summary>
        public static GameObject Find(string name)
        {
            // A leading slash, which makes Unity search the roots only, is dropped here, so
            // "/Panel" matches a Panel at any depth.
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject root in Scene.Roots())
            {
                if (!root.activeSelfFlag) continue;
                GameObject found = parts.Length == 1 ? FindByName(root, name) : FindPath(root, parts);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindPath(GameObject root, string[] parts)
        {
            if (root.name != parts[0]) return null;
            GameObject g = root;
            for (int i = 1; i < parts.Length && g != null; i++)
            {
                GameObject next = null;
                foreach (Transform child in g.transform.children)
                    if (child.go.name == parts[i] && child.go.activeSelfFlag && !child.go.destroyed) { next = child.go; break; }
                g = next;
            }
            return g;
        }

        static GameObject FindByName(GameObject g, string name)
        {
            if (g.name == name) return g;
            foreach (Transform child in g.transform.children)
            {
                if (!child.go.activeSelfFlag || child.go.destroyed) continue;
                GameObject found = FindByName(child.go, name);
                if (found != null) return found;
            }
            return null;
        }
    }
}
