// Stand-in for the Unity engine, which can't be had here: objects, components and transforms.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in the engine, `if (obj)` is false for null and for an object of a world that was reset.
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        // Copies the object with its components (all their field values) and children; a copy of an
        // inactive object stays inactive and wakes when it is first activated.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored here, while Unity gives the copy that rotation.
            GameObject copy = Copy((GameObject)original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            if (Engine.loaded && copy.activeInHierarchy)
                Engine.Activate(copy, true);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            foreach (Component component in original.components.Skip(1))
                copy.components.Add(component.CopyTo(copy));
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform);
            return copy;
        }

        public static T[] FindObjectsOfType<T>()
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            if (Engine.loaded && was != activeInHierarchy)
                Engine.Activate(this, value);
        }

        // Adding a RectTransform replaces the object's Transform; add it before the object gets a
        // parent or children.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            if (component is Transform)
            {
                components.Remove(component);
                components[0] = transform = component as Transform;
            }
            else if (Engine.loaded && activeInHierarchy && component is MonoBehaviour)
                Engine.Wake(component as MonoBehaviour);
            return component;
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Tree().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Tree()));
        }

        public void SendMessage(string methodName)
        {
            Engine.Send(this, methodName, new object[0], true);
        }

        public void SendMessage(string methodName, object value)
        {
            Engine.Send(this, methodName, new[] { value }, true);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal Component CopyTo(GameObject copy)
        {
            // MemberwiseClone copies every field, private ones too, and a field that refers to
            // another object still refers to the original; Unity's Instantiate copies only
            // serialized fields and points references inside the copied hierarchy at the copies.
            Component component = (Component)MemberwiseClone();
            component.gameObject = copy;
            if (component is MonoBehaviour)
                (component as MonoBehaviour).awoken = (component as MonoBehaviour).started = false;
            return component;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName);
        }

        // Sends to the object and to every active object below it.
        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject target in gameObject.Tree().ToArray())
                received |= Engine.Send(target, methodName, new object[0], false);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("BroadcastMessage " + methodName + " has no receiver!");
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                MonoBehaviour script = this as MonoBehaviour;
                if (Engine.loaded && script != null && script.awoken && gameObject.activeInHierarchy)
                    Engine.Call(script, value ? "OnEnable" : "OnDisable", new object[0]);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.Later(this, methodName, time);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;
        public Vector3 localPosition;

        public Vector3 position
        {
            // A world position here is just the sum of local positions up the parent chain, and
            // TransformPoint below only adds; Unity also applies the parents' rotation and scale.
            get { return up == null ? localPosition : up.position + localPosition; }
            set { localPosition = up == null ? value : value - up.position; }
        }

        // Keeps the world position, as the engine does.
        public Transform parent
        {
            get { return up; }
            set
            {
                Vector3 world = position;
                if (up != null)
                    up.children.Remove(this);
                up = value;
                if (up != null)
                    up.children.Add(this);
                position = world;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + point;
        }

        public void Translate(Vector3 translation)
        {
            localPosition = localPosition + translation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // Here this is the local position's x and y, and setting it makes z zero; in Unity it
            // is measured from the anchors and pivot and leaves z alone.
            get { return localPosition; }
            set { localPosition = value; }
        }
    }
}
