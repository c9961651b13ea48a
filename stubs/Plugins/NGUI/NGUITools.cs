// NGUI stand-in (UI plug-in replacement): NGUITools, helpers for building the UI hierarchy (AddChild, SetLayer, FindInParents, CreateUI, Destroy, ...).
using System.Collections.Generic;
using UnityEngine;

static public class NGUITools
{
    /// <summary>
    /// A plain static field here, kept only for this session; in NGUI, soundVolume is a property
    /// whose value is stored in and read from PlayerPrefs.
    /// </summary>
    static public float soundVolume = 1f;

    static public int RandomRange(int min, int max)
    {
        if (min == max) return min;
        return UnityEngine.Random.Range(min, max + 1);
    }

    static public bool GetActive(Behaviour mb)
    {
        return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
    }

    static public bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    static public void SetActive(GameObject go, bool state) { SetActive(go, state, true); }

    /// <summary>
    /// compatibilityMode is ignored here, and only go itself is switched on or off. In NGUI this
    /// mode affects activation: when go is turned on and none of its children are active, NGUI
    /// turns on its children as well.
    /// </summary>
    static public void SetActive(GameObject go, bool state, bool compatibilityMode)
    {
        if (go == null) return;
        go.SetActive(state);
    }

    static public void SetActiveSelf(GameObject go, bool state)
    {
        if (go != null && go.activeSelf != state) go.SetActive(state);
    }

    static public void SetActiveChildren(GameObject go, bool state)
    {
        Transform t = go.transform;
        for (int i = 0, imax = t.childCount; i < imax; ++i)
            t.GetChild(i).gameObject.SetActive(state);
    }

    /// <summary>Sets the layer of go and all its children.</summary>
    static public void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0, imax = t.childCount; i < imax; ++i)
            SetLayer(t.GetChild(i).gameObject, layer);
    }

    static public GameObject AddChild(GameObject parent) { return AddChild(parent, true); }

    /// <summary>A new empty object under parent, on the parent's layer, with identity local transform.</summary>
    static public GameObject AddChild(GameObject parent, bool undo)
    {
        GameObject go = new GameObject();
        if (parent != null) PlaceUnder(go, parent);
        return go;
    }

    /// <summary>A copy of prefab under parent, on the parent's layer, with identity local transform.</summary>
    static public GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null) PlaceUnder(go, parent);
        return go;
    }

    /// <summary>Puts go under parent, on the parent's layer, with identity local transform.</summary>
    static void PlaceUnder(GameObject go, GameObject parent)
    {
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    static public T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = GetTypeName<T>();
        return go.AddComponent<T>();
    }

    static public T AddChild<T>(GameObject parent, bool undo) where T : Component
    {
        GameObject go = AddChild(parent, undo);
        go.name = GetTypeName<T>();
        return go.AddComponent<T>();
    }

    /// <summary>Adds a widget of type T under go, one depth above the highest there.</summary>
    static public T AddWidget<T>(GameObject go) where T : UIWidget
    {
        int depth = CalculateNextDepth(go);
        T widget = AddChild<T>(go);
        widget.width = 100;
        widget.height = 100;
        widget.depth = depth;
        return widget;
    }

    static public T AddWidget<T>(GameObject go, int depth) where T : UIWidget
    {
        T widget = AddChild<T>(go);
        widget.width = 100;
        widget.height = 100;
        widget.depth = depth;
        return widget;
    }

    static public int CalculateNextDepth(GameObject go)
    {
        int depth = -1;
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
        for (int i = 0, imax = widgets.Length; i < imax; ++i)
            depth = Mathf.Max(depth, widgets[i].depth);
        return depth + 1;
    }

    static public string GetTypeName<T>()
    {
        string s = typeof(T).ToString();
        if (s.StartsWith("UI")) s = s.Substring(2);
        else if (s.StartsWith("UnityEngine.")) s = s.Substring(12);
        return s;
    }

    static public string GetTypeName(Object obj)
    {
        if (obj == null) return "Null";
        string s = obj.GetType().ToString();
        if (s.StartsWith("UI")) s = s.Substring(2);
        else if (s.StartsWith("UnityEngine.")) s = s.Substring(12);
        return s;
    }

    /// <summary>The first T on go or above it.</summary>
    static public T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        return go.GetComponentInParent<T>();
    }

    static public T FindInParents<T>(Transform trans) where T : Component
    {
        if (trans == null) return null;
        return trans.GetComponentInParent<T>();
    }

    /// <summary>The camera that draws the layer: a UICamera's camera first, then any camera whose culling mask has the layer.</summary>
    static public Camera FindCameraForLayer(int layer)
    {
        int layerMask = 1 << layer;
        Camera cam = Camera.main;
        if (cam != null && (cam.cullingMask & layerMask) != 0) return cam;

        for (int i = 0; i < UICamera.list.Count; ++i)
        {
            Camera c = UICamera.list[i].cachedCamera;
            if (c != null && (c.cullingMask & layerMask) != 0) return c;
        }

        Camera[] cameras = Object.FindObjectsOfType<Camera>();
        for (int i = 0; i < cameras.Length; ++i)
        {
            if ((cameras[i].cullingMask & layerMask) != 0) return cameras[i];
        }
        return null;
    }

    /// <summary>Builds a UI: a root object with UIRoot and UIPanel and a child camera with UICamera; returns the panel.</summary>
    static public UIPanel CreateUI(bool advanced3D) { return CreateUI(null, advanced3D, -1); }

    static public UIPanel CreateUI(bool advanced3D, int layer) { return CreateUI(null, advanced3D, layer); }

    static public UIPanel CreateUI(Transform trans, bool advanced3D, int layer)
    {
        UIRoot root = (trans != null) ? FindInParents<UIRoot>(trans.gameObject) : null;

        if (root == null && UIRoot.list.Count > 0)
        {
            foreach (UIRoot r in UIRoot.list)
            {
                if (r.gameObject.layer == layer)
                {
                    root = r;
                    break;
                }
            }
        }

        if (root != null)
        {
            UICamera cam = root.GetComponentInChildren<UICamera>();
            if (cam != null && cam.GetComponent<Camera>().orthographic == advanced3D)
            {
                trans = null;
                root = null;
            }
        }

        if (root == null)
        {
            GameObject go = AddChild(null, false);
            root = go.AddComponent<UIRoot>();
            if (layer < 0) layer = 0;
            go.layer = layer;

            if (advanced3D)
            {
                go.name = "UI Root (3D)";
                root.scalingStyle = UIRoot.Scaling.Constrained;
            }
            else
            {
                go.name = "UI Root";
                root.scalingStyle = UIRoot.Scaling.Flexible;
            }
        }

        UIPanel panel = root.GetComponentInChildren<UIPanel>();

        if (panel == null)
        {
            Camera cam = AddChild<Camera>(root.gameObject, false);
            cam.gameObject.AddComponent<UICamera>();
            cam.cullingMask = 1 << root.gameObject.layer;
            cam.nearClipPlane = -10f;
            cam.farClipPlane = 10f;
            cam.orthographic = !advanced3D;
            if (advanced3D)
            {
                cam.nearClipPlane = 0.1f;
                cam.farClipPlane = 4f;
                cam.transform.localPosition = new Vector3(0f, 0f, -700f);
            }
            else cam.orthographicSize = 1;

            panel = root.gameObject.AddComponent<UIPanel>();
        }

        if (trans != null)
        {
            while (trans.parent != null) trans = trans.parent;
            if (IsChild(trans, panel.transform))
            {
                panel = trans.gameObject.AddComponent<UIPanel>();
            }
            else
            {
                trans.parent = panel.transform;
                trans.localScale = Vector3.one;
                trans.localPosition = Vector3.zero;
                SetChildLayer(panel.cachedTransform, panel.cachedGameObject.layer);
            }
        }
        return panel;
    }

    static public void SetChildLayer(Transform t, int layer)
    {
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            child.gameObject.layer = layer;
            SetChildLayer(child, layer);
        }
    }

    static public bool IsChild(Transform parent, Transform child)
    {
        if (parent == null || child == null) return false;
        while (child != null)
        {
            if (child == parent) return true;
            child = child.parent;
        }
        return false;
    }

    /// <summary>Destroys the object; a GameObject is first taken out of its parent so it is gone from the hierarchy at once.</summary>
    static public void Destroy(Object obj)
    {
        if (obj != null)
        {
            if (obj is Transform)
            {
                Transform t = (obj as Transform);
                GameObject go = t.gameObject;
                t.parent = null;
                Object.Destroy(go);
            }
            else if (obj is GameObject)
            {
                GameObject go = obj as GameObject;
                Transform t = go.transform;
                t.parent = null;
                Object.Destroy(go);
            }
            else Object.Destroy(obj);
        }
    }

    /// <summary>
    /// Always destroys at once, even in a built player. Outside the editor, NGUI's DestroyImmediate
    /// falls back to Object.Destroy.
    /// </summary>
    static public void DestroyImmediate(Object obj)
    {
        if (obj != null) Object.DestroyImmediate(obj);
    }

    /// <summary>Tells the widgets below go that their parent changed.</summary>
    static public void MarkParentAsChanged(GameObject go)
    {
        UIRect[] rects = go.GetComponentsInChildren<UIRect>();
        for (int i = 0, imax = rects.Length; i < imax; ++i)
            rects[i].ParentHasChanged();
    }

    /// <summary>Sizes a BoxCollider to the widget's rectangle.</summary>
    static public void UpdateWidgetCollider(BoxCollider box, UIWidget w)
    {
        if (box == null || w == null) return;
        Vector4 dr = w.drawingDimensions;
        box.center = new Vector3((dr.x + dr.z) * 0.5f, (dr.y + dr.w) * 0.5f, box.center.z);
        box.size = new Vector3(dr.z - dr.x, dr.w - dr.y, box.size.z);
    }

    static public void UpdateWidgetCollider(GameObject go)
    {
        if (go == null) return;
        BoxCollider box = go.GetComponent<BoxCollider>();
        UIWidget w = go.GetComponent<UIWidget>();
        if (box != null && w != null) UpdateWidgetCollider(box, w);
    }
}
