// Stand-in for the engine's scene object (see shared/engine.md): tag, active state, a RectTransform
// and components. Created objects join the scene that is running or loading.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool prefab;

        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here; in Unity a plain new object gets a
            // Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => activeSelfField;

        public bool activeInHierarchy =>
            activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string other) => tag == other;

        /// <summary>
        /// Activating wakes the behaviours that have not yet had Awake; deactivating ends the
        /// coroutines that run in this hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            // Unity also sends OnEnable or OnDisable to the behaviours here; this stub sends
            // neither.
            if (activeSelfField == value)
                return;
            activeSelfField = value;
            if (value && activeInHierarchy)
                Host.AwakeHierarchy(this);
            else if (!value)
                Host.StopCoroutinesIn(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            Component c = AddComponentQuietly(type);
            if (c is MonoBehaviour mb && activeInHierarchy)
                Host.Awake(mb);
            return c;
        }

        /// <summary>Adds a component with the engine's serialised defaults, without Awake.</summary>
        internal Component AddComponentQuietly(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                Type t = field.FieldType;
                if (field.GetValue(c) != null)
                    continue;
                if (t == typeof(string))
                    field.SetValue(c, "");
                else if (t.IsArray)
                    field.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)
                         || t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t))
                    field.SetValue(c, Activator.CreateInstance(t));
            }
            components.Add(c);
            if (c is MonoBehaviour behaviour)
                Host.behaviours.Add(behaviour);
            else if (c is Collider || c is Rigidbody || c is AI.NavMeshAgent)
                Host.physical.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            foreach (T found in GetComponentsInChildren<T>())
                return found;
            return default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(list);
            return list.ToArray();
        }

        void Collect<T>(List<T> list)
        {
            if (!activeInHierarchy)
                return;
            foreach (Component c in components)
                if (c is T found)
                    list.Add(found);
            foreach (Transform child in transform.children)
                child.gameObject.Collect(list);
        }

        /// <summary>
        /// Unlike Unity, which by default skips inactive objects, this walk also returns components
        /// on inactive parents.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found)
                    return found;
            return default;
        }
    }
}
