// Stand-in for UnityEngine.Object: the base of everything the engine owns, with Unity's null rule
// (a destroyed object compares equal to null), Instantiate, Destroy, DontDestroyOnLoad and
// FindObjectOfType(s).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string _name;

        /// <summary>True once the engine has destroyed the object; from then on it == null.</summary>
        internal bool _destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return _name;
        }

        internal virtual void SetName(string value)
        {
            _name = value;
        }

        public static bool operator ==(Object x, Object y)
        {
            var xNull = IsNull(x);
            var yNull = IsNull(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public override bool Equals(object other)
        {
            if (other == null || other is Object)
                return this == (Object)other;
            return false;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o._destroyed;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, null, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, position, rotation);
        }

        /// <summary>Destroys the object at the end of the frame (OnDisable, OnDestroy).</summary>
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>Destroys the object at the end of the first frame that is t seconds later.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
                return;
            World.PendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject;
            if (ReferenceEquals(go, null) && target is Component)
                go = ((Component)target).gameObject;
            if (ReferenceEquals(go, null))
                return;
            if (go.transform.parent != null)
            {
                System.Console.WriteLine("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            // Only a flag is set here, which LoadNow checks; Unity also moves the object into its
            // separate DontDestroyOnLoad scene.
            go._dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var found in World.FindAll<T>())
                return found;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return new List<T>(World.FindAll<T>()).ToArray();
        }
    }
}
