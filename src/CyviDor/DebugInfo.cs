/*
 * Wraps UnityEngine.Debug logging behind one static switch. Each method here writes to the Unity
 * console only while DEBUG is true and does nothing otherwise.
 */
using System;
using UnityEngine;

namespace CyviDor
{
    public class DebugInfo
    {
        // Debug开关
        public static bool DEBUG = true;

        // Debug输出

        public static void Log(System.Object message)
        {
            if (DEBUG)
                Debug.Log(message);
        }

        public static void LogWarning(System.Object message)
        {
            if (DEBUG)
                Debug.LogWarning(message);
        }

        /// <summary>
        /// The overloads that take a context pass that UnityEngine.Object on to Unity, so the
        /// console entry is tied to that object.
        /// </summary>
        public static void LogWarning(System.Object message, UnityEngine.Object context)
        {
            if (DEBUG)
                Debug.LogWarning(message, context);
        }

        public static void LogError(System.Object message)
        {
            if (DEBUG)
                Debug.LogError(message);
        }

        public static void LogError(System.Object message, UnityEngine.Object context)
        {
            if (DEBUG)
                Debug.LogError(message, context);
        }
    }
}
