// Part of the engine stand-in (UnityEngine): the base of every engine object, with the engine's equality (a destroyed object == null).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Object
    {
        private static int s_NextInstanceID;

        private int m_InstanceID;
        private string m_Name;
        internal bool m_Destroyed;
        internal bool m_DestroyPending;
        internal bool m_Destroying;

        public HideFlags hideFlags { get; set; }

        public Object()
        {
            m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextInstanceID);
        }

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public int GetInstanceID()
        {
            return m_InstanceID;
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object))
                return false;
            return CompareBaseObjects(this, o);
        }

        public override string ToString()
        {
            return (name ?? "") + " (" + GetType().FullName + ")";
        }

        private static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            bool lhsNull = (object)lhs == null || lhs.m_Destroyed;
            bool rhsNull = (object)rhs == null || rhs.m_Destroyed;
            if (lhsNull && rhsNull)
                return true;
            if (lhsNull || rhsNull)
                return false;
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y)
        {
            return CompareBaseObjects(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !CompareBaseObjects(x, y);
        }

        public static implicit operator bool(Object exists)
        {
            return !CompareBaseObjects(exists, null);
        }

        // ---- destroying ----

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
                return;
            EngineHost.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyImmediate(obj, false);
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (obj == null)
                return;
            // allowDestroyingAssets is ignored here and every object goes to
            // EngineHost.DestroyNow, whereas Unity refuses to destroy an asset unless that flag is
            // true.
            EngineHost.DestroyNow(obj);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void DestroyObject(Object obj, float t)
        {
            Destroy(obj, t);
        }

        /// <summary>What the engine does when the object itself is destroyed (components and game objects override it).</summary>
        internal virtual void OnEngineDestroy()
        {
            m_Destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (target == null)
                return;
            GameObject go = target as GameObject;
            if (go == null && target is Component)
                go = ((Component)target).gameObject;
            if (go == null)
                return;
            go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        // ---- cloning ----

        public static Object Instantiate(Object original)
        {
            CheckNullArgument(original);
            return CloneObject(original, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            CheckNullArgument(original);
            return CloneObject(original, t =>
            {
                t.position = position;
                t.rotation = rotation;
            });
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Instantiate(original, parent, false);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            CheckNullArgument(original);
            return CloneObject(original, t => t.SetParent(parent, instantiateInWorldSpace));
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent, false);
        }

        private static void CheckNullArgument(Object original)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
        }

        /// <summary>Clones a game object (with its hierarchy), a component (with its game object) or another engine object;
        /// the clone is placed before its Awake/OnEnable run, as the engine does.</summary>
        private static Object CloneObject(Object original, Action<Transform> place)
        {
            GameObject source = original as GameObject;
            if (source == null && original is Component)
                source = ((Component)original).gameObject;
            if (source == null)
            {
                // An object that is neither a game object nor a component is copied with
                // MemberwiseClone, so reference fields such as arrays and lists stay shared with
                // the original. Unity instead copies such an object through its serialized data,
                // giving the clone its own copies.
                Object copy = original.MemberwiseCloneObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = GameObject.CloneHierarchy(source, null, map);
            clone.name = source.name + "(Clone)";
            if (place == null && source.transform.parent != null)
            {
                Vector3 worldPosition = source.transform.position;
                Quaternion worldRotation = source.transform.rotation;
                place = t =>
                {
                    t.position = worldPosition;
                    t.rotation = worldRotation;
                };
            }
            if (place != null)
            {
                EngineHost.s_SuppressMessages++;
                try
                {
                    place(clone.transform);
                }
                finally
                {
                    EngineHost.s_SuppressMessages--;
                }
            }
            clone.ActivateAfterClone();
            Object mapped;
            return map.TryGetValue(original, out mapped) ? mapped : null;
        }

        internal Object MemberwiseCloneObject()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextInstanceID);
            copy.m_Destroyed = false;
            copy.m_DestroyPending = false;
            copy.m_Destroying = false;
            return copy;
        }

        // ---- finding ----

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return FindObjectsOfType(type, false);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] all = FindObjectsOfType(typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++)
                result[i] = (T)all[i];
            return result;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            return FindObjectsOfType(type, true);
        }

        /// <summary>The objects of the type (a game object, or a component on one); inactive ones too where asked.</summary>
        private static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            List<Object> found = new List<Object>();
            // Only game objects listed by EngineHost.AllGameObjects and components on them can be
            // found, so FindObjectsOfTypeAll adds inactive game objects but never assets or other
            // loaded objects, which Unity's FindObjectsOfTypeAll also returns.
            foreach (GameObject go in EngineHost.AllGameObjects())
            {
                if (!includeInactive && !go.activeInHierarchy)
                    continue;
                // Asking for Object itself matches here and skips to the next game object, so the
                // result holds the game objects alone; Unity would also return their components.
                if (type.IsAssignableFrom(typeof(GameObject)))
                {
                    found.Add(go);
                    continue;
                }
                foreach (Component c in go.m_Components)
                {
                    if (c != null && type.IsInstanceOfType(c))
                        found.Add(c);
                }
            }
            return found.ToArray();
        }
    }
}
