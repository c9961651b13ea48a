// Part of the engine stand-in (UnityEngine): Input - nothing is pressed or touched unless the host or a test sets the state here.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
        Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Menu = 319,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329,
        JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public sealed class Input
    {
        /// <summary>Keys held down; the host or a test fills these, the engine reads them.</summary>
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        /// <summary>Keys pressed this frame (cleared at the end of each frame).</summary>
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        /// <summary>Keys released this frame (cleared at the end of each frame).</summary>
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        /// <summary>Virtual axes ("Horizontal", "Mouse X", ...) and their values.</summary>
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>Virtual buttons ("Jump", "Fire1", ...) held down.</summary>
        public static readonly HashSet<string> buttonsHeld = new HashSet<string>();
        /// <summary>Current touches.</summary>
        public static readonly List<Touch> touchList = new List<Touch>();

        private static Vector3 s_MousePosition;

        internal static void Reset()
        {
            keysHeld.Clear();
            keysDown.Clear();
            keysUp.Clear();
            axes.Clear();
            buttonsHeld.Clear();
            touchList.Clear();
            s_MousePosition = Vector3.zero;
            acceleration = Vector3.zero;
            multiTouchEnabled = true;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            keysUp.Clear();
        }

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
            set { s_MousePosition = value; }
        }

        public static Vector3 acceleration { get; set; }

        public static bool multiTouchEnabled { get; set; } = true;

        public static bool anyKey
        {
            get { return keysHeld.Count > 0; }
        }

        public static bool anyKeyDown
        {
            get { return keysDown.Count > 0; }
        }

        public static bool GetKey(KeyCode key)
        {
            return keysHeld.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return keysHeld.Contains(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return keysDown.Contains(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return keysUp.Contains(KeyCode.Mouse0 + button);
        }

        public static float GetAxis(string axisName)
        {
            float v;
            // An axis name that was never set reads as 0 here, whereas Unity throws an
            // ArgumentException for an axis that is not set up in its input settings. Values come
            // back exactly as stored, with no smoothing.
            return axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static float GetAxisRaw(string axisName)
        {
            // This returns the same value as GetAxis: with no smoothing in this stub, the raw and
            // smoothed readings never differ, unlike Unity, where GetAxis can ease toward the raw
            // value.
            return GetAxis(axisName);
        }

        public static bool GetButton(string buttonName)
        {
            // A button name never added to buttonsHeld reads as not held, whereas Unity throws an
            // ArgumentException for a button that is not set up in its input settings.
            return buttonsHeld.Contains(buttonName);
        }

        public static int touchCount
        {
            get { return touchList.Count; }
        }

        public static Touch[] touches
        {
            get { return touchList.ToArray(); }
        }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchList.Count)
                throw new UnityException("Index out of bounds.");
            return touchList[index];
        }
    }
}
