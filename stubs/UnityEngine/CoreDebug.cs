// Part of the engine stand-in (UnityEngine): Debug, writing to the console and to the log callbacks registered with Application.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        public static bool isDebugBuild
        {
            // Always true in this stub, while Unity returns false in a player that is not a
            // development build.
            get { return true; }
        }

        public static bool developerConsoleVisible { get; set; }

        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        /// <summary>
        /// The context object is ignored here; Unity uses it to select that object when the console
        /// entry is clicked in the editor.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Write(LogType.Log, message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(LogType.Log, string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogWarning(object message, Object context)
        {
            Write(LogType.Warning, message);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Write(LogType.Warning, string.Format(format, args));
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogError(object message, Object context)
        {
            Write(LogType.Error, message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Write(LogType.Error, string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            LogException(exception, null);
        }

        public static void LogException(Exception exception, Object context)
        {
            if (exception == null)
                return;
            string text = exception.GetType().FullName + ": " + exception.Message;
            Console.Error.WriteLine("[Exception] " + exception);
            Application.CallLogCallbacks(text, exception.StackTrace ?? "", LogType.Exception);
        }

        public static void Assert(bool condition)
        {
            if (!condition)
                Write(LogType.Assert, "Assertion failed");
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition)
                Write(LogType.Assert, message);
        }

        /// <summary>
        /// Draws nothing in this stub; Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }

        /// <summary>
        /// Does nothing in this stub; Unity pauses the editor when this is called.
        /// </summary>
        public static void Break()
        {
        }

        public static void ClearDeveloperConsole()
        {
        }

        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            switch (type)
            {
                case LogType.Log:
                    Console.WriteLine(text);
                    break;
                case LogType.Warning:
                    Console.WriteLine("[Warning] " + text);
                    break;
                default:
                    Console.Error.WriteLine("[" + type + "] " + text);
                    break;
            }
            if (Application.HasLogCallbacks)
                Application.CallLogCallbacks(text, new StackTrace(2, false).ToString(), type);
        }
    }
}
