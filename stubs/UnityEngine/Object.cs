// Stand-in for the Unity engine (not Unity's code): the objects, components and behaviours that the
// game's scripts use, written from how the scripts call them. Rotations are not inherited by
// children; a child only moves with its parent's position.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Clones a prefab with its children and components; see Engine.Clone.
        public static Object Instantiate(Object original)
        {
            // Only GameObjects can be cloned here, and any other Object fails the cast. Unity's
            // Instantiate also takes a Component, copying its GameObject and returning the copied
            // Component.
            return Engine.Clone((GameObject)original);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // Prefabs and their children are assets, not scene objects.
        internal bool inScene
        {
            get { return transform.parent == null ? !isPrefab : transform.parent.gameObject.inScene; }
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Engine.Added(component);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            (component as Behaviour)?.Refresh();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Active objects only, this one first, then its children depth first in order.
        public T[] GetComponentsInChildren<T>()
        {
            return Tree().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            Engine.RefreshTree(this);
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity also reads a name containing '/' as a path down
            // the hierarchy.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.inScene && o.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws for a tag
            // missing from its Tag Manager.
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.inScene && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        Vector3 euler;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        // Kept within 0 to 360, as Unity reports them.
        public Vector3 eulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Vector3 localEulerAngles { get { return eulerAngles; } }

        // Setting a parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
                Engine.RefreshTree(gameObject);
            }
        }

        // Moves along the object's own axes.
        public void Translate(Vector3 translation)
        {
            position += Rotate(euler, translation);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            // Adds the scaled axis straight to the Euler angles. Unity turns about the axis in the
            // object's local space, which can give other angles once more than one angle is
            // nonzero.
            eulerAngles += axis * angle;
        }

        static float Wrap(float degrees)
        {
            degrees %= 360;
            return degrees < 0 ? degrees + 360 : degrees;
        }

        // Unity's order: z, then x, then y.
        static Vector3 Rotate(Vector3 angles, Vector3 v)
        {
            double x = angles.x * Math.PI / 180, y = angles.y * Math.PI / 180, z = angles.z * Math.PI / 180;
            var afterZ = new Vector3((float)(v.x * Math.Cos(z) - v.y * Math.Sin(z)), (float)(v.x * Math.Sin(z) + v.y * Math.Cos(z)), v.z);
            var afterX = new Vector3(afterZ.x, (float)(afterZ.y * Math.Cos(x) - afterZ.z * Math.Sin(x)), (float)(afterZ.y * Math.Sin(x) + afterZ.z * Math.Cos(x)));
            return new Vector3((float)(afterX.x * Math.Cos(y) + afterX.z * Math.Sin(y)), afterX.y, (float)(-afterX.x * Math.Sin(y) + afterX.z * Math.Cos(y)));
        }
    }

    public class Behaviour : Component
    {
        bool enabledSelf = true;
        internal bool awoken, live, started;

        // A disabled behaviour gets no Start, Update or FixedUpdate.
        public bool enabled
        {
            get { return enabledSelf; }
            set { enabledSelf = value; Refresh(); }
        }

        // Awake once the object is first active in a loaded scene; OnEnable and OnDisable as the
        // behaviour goes live or stops being live; deactivating the object stops its coroutines.
        internal void Refresh()
        {
            if (!Engine.loaded || !gameObject.inScene)
                return;
            if (gameObject.activeInHierarchy && !awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            bool active = gameObject.activeInHierarchy;
            if (!active)
                Engine.StopCoroutines(this, null);
            bool now = awoken && active && enabledSelf;
            if (now == live)
                return;
            live = now;
            Engine.Call(this, now ? "OnEnable" : "OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
        }

        // Stops only the enumerator given, not another made by the same method.
        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutines(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, null);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, next = Time.now + time, period = repeatRate });
        }

        public void CancelInvoke()
        {
            Engine.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvokes(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
