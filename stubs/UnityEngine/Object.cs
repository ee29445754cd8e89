// Stand-in for the Unity engine: the scene's objects, components and transforms, with only the
// members that the game's scripts call and a few that the example host needs (marked host).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Only GameObjects are copied: the copy is woken at once and started before its first Update.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy();
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return copy;
        }

        // Destroyed at the end of the frame, with its children.
        public static void Destroy(Object obj)
        {
            // Only GameObjects are queued; destroying a component does nothing in this stub,
            // whereas Unity removes that component.
            if (obj is GameObject gameObject)
                Engine.destroyed.Add(gameObject);
        }

        // Destroyed at once, with its children.
        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject gameObject)
                Engine.Remove(gameObject);
        }

        public static void DontDestroyOnLoad(Object target) => Engine.kept.Add((GameObject)target);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        private bool active = true;
        private readonly List<Component> components = new List<Component>();

        // host: the scene builder makes its objects; they are woken once the scene is built.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy)
                Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // host
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // host
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // A "/" in the name is a path: the object's name and then its parents' names, as in Unity.
        public static GameObject Find(string name)
        {
            string[] names = name.Split('/');
            return Engine.Active().FirstOrDefault(o =>
            {
                Transform t = o.transform;
                for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
                    if (t == null || t.name != names[i])
                        return false;
                return true;
            });
        }

        /// <summary>
        /// A tag that is not defined gives null here, or an empty array below, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(o => o.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(o => o.tag == tag).ToArray();

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.eulerAngles = transform.eulerAngles;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Where(c => !(c is Transform)))
                copy.components.Add(component.CopyTo(copy));
            foreach (Transform child in transform.children)
                child.gameObject.Copy().transform.parent = copy.transform;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CopyTo(GameObject owner)
        {
            // MemberwiseClone keeps each reference as it was, so a field pointing into the
            // original's own hierarchy still points there in the copy; Unity's Instantiate remaps
            // such references to the copy.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        internal override Component CopyTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    // A child's position follows its parent's position and z angle; scale is its own.
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        private Vector3 angles;
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // Only the parent's z angle is applied; in Unity the world position also goes through
            // the parent's scale and its x and y rotation.
            get => parentTransform == null ? localPosition : parentTransform.position + Turn(localPosition, parentTransform.angles.z);
            set => localPosition = parentTransform == null ? value : Turn(value - parentTransform.position, -parentTransform.angles.z);
        }

        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(angles);
            set => eulerAngles = value.eulerAngles;
        }

        // Setting it (host) keeps the local position.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (parentTransform == null) Engine.roots.Remove(gameObject); else parentTransform.children.Remove(this);
                // Unity keeps the world position when parent is set, so a moved or turned parent
                // gives different positions here.
                parentTransform = value;
                if (value == null) Engine.roots.Add(gameObject); else value.children.Add(this);
            }
        }

        // host
        public int childCount => children.Count;

        // host
        public Transform GetChild(int index) => children[index];

        public Transform Find(string n)
        {
            Transform found = this;
            foreach (string part in n.Split('/'))
                if ((found = found.children.FirstOrDefault(c => c.name == part)) == null)
                    return null;
            return found;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles = angles + new Vector3(xAngle, yAngle, zAngle);

        private static float Wrap(float angle) => (angle % 360 + 360) % 360;

        private static Vector3 Turn(Vector3 v, float degrees)
        {
            float radians = degrees * (float)Math.PI / 180;
            float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class ContextMenuAttribute : Attribute
    {
        public readonly string menuItem;

        public ContextMenuAttribute(string itemName) => menuItem = itemName;
    }
}
