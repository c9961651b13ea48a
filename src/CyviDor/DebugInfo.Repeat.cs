/*
 * Thin wrappers around UnityEngine.Debug logging that forward messages only while the shared
 * static DEBUG flag is true. The flag is a public mutable field read on every call, so setting it
 * to false at any time silences all later Log, LogWarning and LogError calls from anywhere in the
 * program.
 */
using System;
using UnityEngine;
namespace CyviDor
{
    class DebugInfo
    {
	    /// <summary>
        /// 是否开启Debug信息
        /// </summary>
        public static bool DEBUG = true;

	    /// <summary>
        /// 记录Debug(Log)信息
        /// </summary>
	    /// <param name="message"></param>
        public static void Log(object message)
        {
            // The flag is read at call time rather than cached, so toggling DEBUG takes effect
            // immediately. The caller still evaluates the message argument even when logging is
            // off.
            if (DEBUG)
            {
                UnityEngine.Debug.Log(message);
            }
        }
        /// <summary>
        /// 记录Debug(Warning)信息
        /// </summary>
        /// <param name="message"></param>
        public static void LogWarning(object message)
        {
            if (DEBUG)
            {
                UnityEngine.Debug.LogWarning(message);
            }
        }
        /// <summary>
        /// 记录Debug(Warning)信息
        /// </summary>
        /// <param name="message"></param>
        /// <param name="context"></param>
        public static void LogWarning(object message, UnityEngine.Object context)
        {
            // This overload passes the Unity object through to Debug.LogWarning together with the
            // message, and LogError mirrors it.
            if (DEBUG)
            {
                UnityEngine.Debug.LogWarning(message, context);
            }
        }
        /// <summary>
        /// 记录Debug(Error)信息
        /// </summary>
        /// <param name="message"></param>
        public static void LogError(object message)
        {
            if (DEBUG)
            {
                UnityEngine.Debug.LogError(message);
            }
        }
        /// <summary>
        /// 记录Debug(Error)信息
        /// </summary>
        /// <param name="message"></param>
        /// <param name="context"></param>
        public static void LogError(object message, UnityEngine.Object context)
        {
            if (DEBUG)
            {
                UnityEngine.Debug.LogError(message, context);
            }
        }
    }
}
