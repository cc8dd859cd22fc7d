// Stand-in for the Unity engine: objects, components and behaviours, only what the scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Destroyed => destroyed;

        // A destroyed object compares equal to null and is false, as in Unity.
        static bool IsNull(Object o) => (object)o == null || o.Destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : (object)a == b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();

        /// <summary>
        /// Only a GameObject can be cloned here; unlike Unity, passing a component throws an
        /// invalid cast.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)((GameObject)(Object)original).Clone(position, rotation);

        public static void Destroy(Object obj, float t = 0) => Host.doomed.Add((obj, Time.time + t));
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Host.scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);

        // Copies tag, active state and components with their field values into the scene.
        internal GameObject Clone(Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, the copy keeps the original name without "(Clone)", its fields are
            // copied shallowly so lists and arrays are shared with the original, and references to
            // the original's own objects are not redirected to the copy.
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            foreach (Component c in components.Skip(1))
            {
                Component k = c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Destroyed => gameObject.destroyed;
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Host.timers.Add((this, Time.time + time, methodName));
        public void StartCoroutine(IEnumerator routine) => Host.Step(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
