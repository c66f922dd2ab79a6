// Stand-in for Unity's Instantiate: a deep copy of a GameObject tree whose inner references point into the
// copy. Game scripts keep their public fields (as Unity serializes them); engine components copy their state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>State that copies itself for Instantiate (e.g. a UnityEvent's persistent calls).</summary>
    internal interface ICloneState
    {
        object CloneWith(Dictionary<Object, Object> map);
    }

    internal static class Cloner
    {
        static readonly object Skip = new object();

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject src = original is GameObject g ? g : ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(src, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            Transform t = copy.transform;
            if (parent != null)
            {
                t.parentT = parent;
                parent.children.Add(t);
            }
            else
            {
                t.localPos = src.transform.position;
                t.localRot = src.transform.rotation;
                t.localScl = src.transform.lossyScale;
                Engine.AddRoot(t);
            }
            Register(copy);
            if (copy.activeInHierarchy) Engine.Propagate(copy, true, true);
            return (T)map[original];
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name, true, src.transform is RectTransform);
            g.tag = src.tag;
            g.activeFlag = src.activeFlag;
            map[src] = g;
            Transform from = src.transform, to = g.transform;
            map[from] = to;
            to.localPos = from.localPos;
            to.localRot = from.localRot;
            to.localScl = from.localScl;
            if (from is RectTransform rf && to is RectTransform rt)
            {
                rt.sizeDelta = rf.sizeDelta;
                rt.offsetMin = rf.offsetMin;
                rt.offsetMax = rf.offsetMax;
            }
            foreach (Component c in src.comps)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.comps.Add(n);
                map[c] = n;
            }
            foreach (Transform child in from.children)
            {
                Transform ct = Copy(child.go, map).transform;
                ct.parentT = to;
                to.children.Add(ct);
            }
            return g;
        }

        static void Register(GameObject g)
        {
            foreach (Component c in g.comps)
            {
                if (!(c is Transform)) Engine.Register(c, false);
            }
            foreach (Transform child in g.transform.children) Register(child.go);
        }

        /// <summary>
        /// Game scripts: public fields, as Unity serializes them (delegates and plain classes keep their
        /// constructor values). Engine components: all their state except [NonSerialized] bookkeeping.
        /// </summary>
        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Non-public fields of game scripts are never copied here, even with
                    // [SerializeField], which Unity does copy.
                    if (f.IsNotSerialized || (!engine && !f.IsPublic) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    object v = CloneValue(f.GetValue(from), map, engine);
                    if (v != Skip) f.SetValue(to, v);
                }
            }
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, bool engine)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is ICloneState cs) return cs.CloneWith(map);
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Item(a.GetValue(i), map, engine), i);
                return n;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) n.Add(Item(item, map, engine));
                return n;
            }
            // Unity deep-copies a field that holds a [Serializable] plain class, while here the
            // clone keeps what its constructor set.
            return engine ? v : Skip;
        }

        static object Item(object v, Dictionary<Object, Object> map, bool engine)
        {
            object c = CloneValue(v, map, engine);
            // Array and list elements of a plain class type end up shared by original and clone,
            // where Unity gives the clone its own copies.
            return c == Skip ? v : c;
        }
    }
}
