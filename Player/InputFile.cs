// The start's input (the device's touch screen and keyboard): a file of lines "<second> click <path>" and
// "<second> type <path> <text>" (blank lines and lines starting with '#' are skipped). When the run has lasted that many
// seconds, the start raises on the object at the path (as GameObject.Find takes it) the NGUI events a touch or a keyboard
// would: a click is UICamera's OnPress(true) and the selection, and a finger's tap later (TapSeconds) OnPress(false) and
// OnClick (none of it on an object whose collider is off, such as a disabled button: a touch does not reach it); as on a
// device, the touch is also the mouse button 0, down at the press and up at the release, the mouse position at the
// object (seen by its UI camera) and UICamera's ray hit on it until the frame of the release has run; typing
// selects the object, sets its UIInput's value and submits it (UIInput's onSubmit, then UICamera's OnSubmit). Nothing
// else is simulated.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Player
{
    public sealed class InputFile
    {
        private sealed class Line
        {
            public int number;
            public float second;
            public string action;
            public string path;
            public string text;
        }

        private readonly List<Line> m_Lines = new List<Line>();
        private int m_Next;

        /// <summary>How long a click's touch lasts, as a finger's tap on a device: the press's controls (the battle's
        /// attack button) act on the time it is held.</summary>
        public const float TapSeconds = 0.1f;

        /// <summary>The objects clicks pressed, with the second each is released at.</summary>
        private readonly List<KeyValuePair<GameObject, float>> m_Pressed = new List<KeyValuePair<GameObject, float>>();

        /// <summary>Reads the file; a line in another form is a FormatException naming it.</summary>
        public static InputFile Read(string file)
        {
            InputFile input = new InputFile();
            string[] lines = File.ReadAllLines(file);
            for (int i = 0; i < lines.Length; i++)
            {
                string s = lines[i].Trim();
                if (s.Length == 0 || s[0] == '#')
                    continue;
                string[] parts = s.Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
                Line line = new Line { number = i + 1 };
                bool ok = parts.Length >= 3 && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out line.second);
                if (ok && parts[1] == "click" && parts.Length == 3 || ok && parts[1] == "type" && parts.Length == 4)
                {
                    line.action = parts[1];
                    line.path = parts[2];
                    line.text = parts.Length == 4 ? parts[3] : null;
                    input.m_Lines.Add(line);
                    continue;
                }
                throw new FormatException(file + " line " + (i + 1) + ": expected '<second> click <path>' or '<second> type <path> <text>'");
            }
            input.m_Lines.Sort((a, b) => a.second != b.second ? a.second.CompareTo(b.second) : a.number.CompareTo(b.number));
            return input;
        }

        /// <summary>Raises the lines whose second has come (the frame loop calls it before each frame).</summary>
        public void RaiseDue(float secondsSinceStart)
        {
            foreach (KeyValuePair<GameObject, float> pressed in m_Pressed.FindAll(p => p.Value <= secondsSinceStart))
                Release(pressed.Key);
            m_Pressed.RemoveAll(p => p.Value <= secondsSinceStart);
            while (m_Next < m_Lines.Count && m_Lines[m_Next].second <= secondsSinceStart)
                Raise(m_Lines[m_Next++]);
        }

        private void Raise(Line line)
        {
            GameObject go = GameObject.Find(line.path);
            if (go == null)
            {
                Debug.LogError("Input line " + line.number + ": no active object at '" + line.path + "'");
                return;
            }
            Debug.Log("Input line " + line.number + ": " + line.action + " " + line.path);
            if (line.action == "type")
            {
                UIInput input = go.GetComponent<UIInput>();
                if (input == null)
                {
                    Debug.LogError("Input line " + line.number + ": '" + line.path + "' has no UIInput");
                    return;
                }
                UICamera.selectedObject = go;
                input.value = line.text;
                input.Submit();
                UICamera.Notify(go, "OnSubmit", null);
                return;
            }
            if (Press(go))
                m_Pressed.Add(new KeyValuePair<GameObject, float>(go, line.second + TapSeconds));
            else
                Debug.Log("Input line " + line.number + ": '" + line.path + "' takes no touch (its collider is off)");
        }

        /// <summary>A touch's start on the object: the mouse button down there, OnPress(true) and the selection. As UICamera's
        /// ray hits only enabled colliders, an object whose collider is off (a disabled button) gets none of it: false then.</summary>
        public static bool Press(GameObject go)
        {
            Collider collider = go.GetComponent<Collider>();
            if (collider != null && !collider.enabled)
                return false;
            UICamera camera = UICamera.FindCameraForLayer(go.layer);
            if (camera != null && camera.cachedCamera != null)
                Input.mousePosition = camera.cachedCamera.WorldToScreenPoint(go.transform.position);
            UICamera.GetMouse(0).current = go;
            Input.keysHeld.Add(KeyCode.Mouse0);
            Input.keysDown.Add(KeyCode.Mouse0);
            UICamera.MouseOrTouch previous = BeginTouch();
            UICamera.currentTouch.current = go;
            UICamera.currentTouch.pressed = go;
            UICamera.Notify(go, "OnPress", true);
            UICamera.selectedObject = go;
            EndTouch(previous);
            return true;
        }

        /// <summary>The touch's end on the object it pressed: OnPress(false), OnClick and the mouse button up.</summary>
        public static void Release(GameObject go)
        {
            UICamera.MouseOrTouch previous = BeginTouch();
            UICamera.MouseOrTouch touch = UICamera.currentTouch;
            UICamera.Notify(go, "OnPress", false);
            UICamera.Notify(go, "OnClick", null);
            touch.pressed = null;
            UICamera.RemoveTouch(0);
            EndTouch(previous);
            Input.keysHeld.Remove(KeyCode.Mouse0);
            Input.keysUp.Add(KeyCode.Mouse0);
        }

        /// <summary>The finger's touch (0) made UICamera's current one while its events are raised; the one before it is returned.</summary>
        private static UICamera.MouseOrTouch BeginTouch()
        {
            UICamera.MouseOrTouch previous = UICamera.currentTouch;
            UICamera.currentScheme = UICamera.ControlScheme.Touch;
            UICamera.currentTouchID = 0;
            UICamera.currentTouch = UICamera.GetTouch(0);
            return previous;
        }

        private static void EndTouch(UICamera.MouseOrTouch previous)
        {
            UICamera.currentTouch = previous;
            UICamera.currentTouchID = -100;
        }
    }
}
