// Replacement of the UnityScript/Boo runtime helpers (Boo.Lang.Runtime, UnityScript.Lang) that Unity compiles UnityScript code against; only the members the project's converted scripts call.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>
        /// The == of converted scripts: engine objects compare by their own equality (a destroyed
        /// one equals null), anything else by Equals.
        /// </summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs is UnityEngine.Object || rhs is UnityEngine.Object)
            {
                return (lhs as UnityEngine.Object) == (rhs as UnityEngine.Object);
            }
            if (lhs == null)
            {
                return rhs == null;
            }
            return lhs.Equals(rhs);
        }
    }
}

namespace UnityScript.Lang
{
    public static class Extensions
    {
        /// <summary>
        /// The .length of an array in UnityScript.
        /// </summary>
        public static int get_length(Array a)
        {
            return a.Length;
        }
    }
}
