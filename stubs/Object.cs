/*
 * Stand-in for the Unity engine (not the real one): objects, components and the transform
 * hierarchy, with Instantiate, Destroy and DontDestroyOnLoad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        public virtual string name { get { return _name; } set { _name = value; } }

        internal Object Clone() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Copies the object with its children; the copy's references to its own parts point
            // at the copy's parts.
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            // Only a GameObject can be copied here, and the copy keeps the original's name; Unity
            // also copies single components and adds "(Clone)" to the name.
            var copy = Copy((GameObject)(Object)original, map);
            foreach (var part in map.Values)
            {
                for (var type = part.GetType(); type != null; type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(part);
                        if (value is Object && map.TryGetValue(value, out var mapped)) field.SetValue(part, mapped);
                    }
                }
            }
            Engine.Enter(copy);
            return (T)(Object)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Instantiate(original);
            var transform = ((GameObject)(Object)copy).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> map)
        {
            var copy = (GameObject)original.Clone();
            map[original] = copy;
            copy.components = new List<Component>();
            foreach (var component in original.components)
            {
                var part = (Component)component.Clone();
                map[component] = part;
                copy.components.Add(part);
            }
            copy.transform = (Transform)map[original.transform];
            copy.transform.children = new List<Transform>();
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, map).transform.SetParent(copy.transform);
            }
            return copy;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            // Only GameObjects can be destroyed here; Unity's Destroy also removes a single
            // component.
            Engine.Destroy((GameObject)obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).persistent = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool live, persistent;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            // Made outside a scene build, the object never joins the frame loop unless
            // instantiated; in Unity, a new GameObject is in the active scene at once.
            Engine.Created(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool was = activeInHierarchy;
            if (live && was) Engine.Sleep(this);
            activeSelf = value;
            if (live && activeInHierarchy) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var component in components) if (component is T found) return found;
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.FindAll(c => c is T).ConvertAll(c => c as T).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) { Engine.Step(this, routine); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Hangs this under parent, keeping its local position and rotation.</summary>
        public void SetParent(Transform parent)
        {
            // Unlike Unity's SetParent, this keeps local rather than world values, and it leaves
            // the object listed under any earlier parent.
            this.parent = parent;
            parent.children.Add(this);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored; Unity adds the required component when the script is added.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}
