// Stand-in for the Unity engine's object model: Object (with its null rules), Component, MonoBehaviour,
// GameObject, Transform and RectTransform. Lifecycle, coroutines and the frame loop live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj, false);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.Destroy(obj, true);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Cloner.Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Cloner.Instantiate(original, parent);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } }
        public override string name { get { return go.name; } }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
    }

    public class Coroutine
    {
    }

    public class MonoBehaviour : Component
    {
        [NonSerialized] internal bool awoken, enabledNow, started;
        [NonSerialized] internal Action updateFn, fixedFn;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        /// <summary>Finds the method on the runtime type (private allowed) and starts it under that name.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, null);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> comps = new List<Component>();
        [NonSerialized] internal bool activeFlag = true;
        [NonSerialized] internal bool inScene;
        Transform _transform;

        public string tag = "Untagged";

        /// <summary>A new empty object at the root of the running scene.</summary>
        public GameObject(string name) : this(name, true, false)
        {
            Engine.AddRoot(transform);
        }

        internal GameObject(string name, bool scene, bool rect)
        {
            this.name = name;
            inScene = scene;
            _transform = rect ? new RectTransform() : new Transform();
            _transform.go = this;
            comps.Add(_transform);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = _transform; t != null; t = t.parentT)
                {
                    if (!t.go.activeFlag) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            bool was = activeInHierarchy;
            activeFlag = value;
            if (inScene && was != activeInHierarchy) Engine.Propagate(this, value, true);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            if (inScene) Engine.Register(c, activeInHierarchy);
            return c;
        }

        public T GetComponent<T>()
        {
            for (int i = 0; i < comps.Count; i++)
            {
                if (comps[i] is T t) return t;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            for (int i = 0; i < comps.Count; i++)
            {
                if (type.IsInstanceOfType(comps[i])) return comps[i];
            }
            return null;
        }

        /// <summary>Depth first, this object included, inactive objects skipped unless included.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(_transform, list, includeInactive);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, List<T> list, bool includeInactive)
        {
            foreach (Component c in t.go.comps)
            {
                if (c is T x) list.Add(x);
            }
            foreach (Transform child in t.children)
            {
                if (includeInactive || child.go.activeFlag) Collect(child, list, includeInactive);
            }
        }

        /// <summary>The first active scene object with that name.</summary>
        public static GameObject Find(string name)
        {
            return Engine.FindObject(g => g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.FindObject(g => g.tag == tag);
        }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] internal Vector3 localPos;
        [NonSerialized] internal Quaternion localRot = Quaternion.identity;
        [NonSerialized] internal Vector3 localScl = Vector3.one;

        public Transform parent { get { return parentT; } }
        public int childCount { get { return children.Count; } }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { set { localRot = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPos + localRot * Vector3.Scale(localScl, p);
            return parentT == null ? q : parentT.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = parentT == null ? p : parentT.InverseTransformPoint(p);
            return Vector3.Scale(Inverse(localScl), Quaternion.Inverse(localRot) * (q - localPos));
        }

        static Vector3 Inverse(Vector3 s)
        {
            return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>A child by name, or a path of names separated by '/'.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(c => c.go.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void SetAsLastSibling()
        {
            List<Transform> list = parentT == null ? Engine.Roots : parentT.children;
            if (list.Remove(this)) list.Add(this);
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scl = lossyScale;
            Quaternion rot = rotation;
            bool was = go.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            else if (go.inScene) Engine.Roots.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            else if (go.inScene) Engine.Roots.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScl = p == null ? scl : Vector3.Scale(scl, Inverse(p.lossyScale));
            }
            if (go.inScene && was != go.activeInHierarchy) Engine.Propagate(go, !was, true);
        }

        /// <summary>Moves along the object's own axes (Space.Self).</summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        /// <summary>Rotates by angle degrees about axis in local space.</summary>
        public void Rotate(Vector3 axis, float angle)
        {
            localRot = localRot * Quaternion.AngleAxis(angle, axis);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 offsetMin;
        public Vector2 offsetMax;

        public Rect rect { get { return new Rect(sizeDelta.x); } }
    }
}
