// NGUI stand-in (UI plug-in replacement): UIRoot, the top of a UI hierarchy; scales its transform so the UI keeps its design height (or width) on any screen.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    static public List<UIRoot> list = new List<UIRoot>();

    public enum Scaling
    {
        Flexible,
        Constrained,
        ConstrainedOnMobiles,
    }

    public enum Constraint
    {
        Fit,
        Fill,
        FitWidth,
        FitHeight,
    }

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualWidth = 1280;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;
    public bool fitWidth = false;
    public bool fitHeight = true;

    Transform mTrans;

    public Constraint constraint
    {
        get
        {
            if (fitWidth)
            {
                if (fitHeight) return Constraint.Fit;
                return Constraint.FitWidth;
            }
            else if (fitHeight) return Constraint.FitHeight;
            return Constraint.Fill;
        }
    }

    public Scaling activeScaling
    {
        get
        {
            Scaling scaling = scalingStyle;
            if (scaling == Scaling.ConstrainedOnMobiles)
            {
                if (Application.isMobilePlatform) return Scaling.Constrained;
                return Scaling.Flexible;
            }
            return scaling;
        }
    }

    /// <summary>Height of the UI in virtual pixels.</summary>
    public int activeHeight
    {
        get
        {
            if (activeScaling == Scaling.Flexible)
            {
                Vector2 screen = new Vector2(Screen.width, Screen.height);
                float aspect = screen.x / screen.y;
                if (screen.y < minimumHeight)
                {
                    screen.y = minimumHeight;
                    screen.x = screen.y * aspect;
                }
                else if (screen.y > maximumHeight)
                {
                    screen.y = maximumHeight;
                    screen.x = screen.y * aspect;
                }
                // NGUI can also shrink a portrait UI and scale this height by screen DPI (its
                // shrinkPortraitUI and adjustByDPI options); this stub always returns the clamped
                // screen height.
                int height = Mathf.RoundToInt(screen.y);
                return height;
            }
            else
            {
                Constraint cons = constraint;
                if (cons == Constraint.FitHeight) return manualHeight;

                Vector2 screen = new Vector2(Screen.width, Screen.height);
                float aspect = screen.x / screen.y;
                float initialAspect = (float)manualWidth / manualHeight;

                switch (cons)
                {
                    case Constraint.FitWidth:
                        return Mathf.RoundToInt(manualWidth / aspect);
                    case Constraint.Fit:
                        return (initialAspect > aspect) ? Mathf.RoundToInt(manualWidth / aspect) : manualHeight;
                    case Constraint.Fill:
                        return (initialAspect < aspect) ? Mathf.RoundToInt(manualWidth / aspect) : manualHeight;
                }
                return manualHeight;
            }
        }
    }

    /// <summary>Virtual pixels per screen pixel.</summary>
    public float pixelSizeAdjustment
    {
        get
        {
            int height = Mathf.RoundToInt(Screen.height);
            return height == -1 ? 1f : GetPixelSizeAdjustment(height);
        }
    }

    static public float GetPixelSizeAdjustment(GameObject go)
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(go);
        return (root != null) ? root.pixelSizeAdjustment : 1f;
    }

    public float GetPixelSizeAdjustment(int height)
    {
        height = Mathf.Max(2, height);
        if (activeScaling == Scaling.Constrained) return (float)activeHeight / height;
        if (height < minimumHeight) return (float)minimumHeight / height;
        if (height > maximumHeight) return (float)maximumHeight / height;
        return 1f;
    }

    protected virtual void Awake() { mTrans = transform; }

    protected virtual void OnEnable() { list.Add(this); }

    protected virtual void OnDisable() { list.Remove(this); }

    protected virtual void Start()
    {
        UpdateScale(false);
    }

    void Update() { UpdateScale(true); }

    /// <summary>Sets the root's scale so that the active height fills the screen height.</summary>
    public void UpdateScale(bool updateAnchors = true)
    {
        if (mTrans == null) mTrans = transform;
        float calcActiveHeight = activeHeight;
        if (calcActiveHeight > 0f)
        {
            float size = 2f / calcActiveHeight;
            Vector3 ls = mTrans.localScale;
            if (!(Mathf.Abs(ls.x - size) <= float.Epsilon) ||
                !(Mathf.Abs(ls.y - size) <= float.Epsilon) ||
                !(Mathf.Abs(ls.z - size) <= float.Epsilon))
            {
                mTrans.localScale = new Vector3(size, size, size);
                if (updateAnchors) BroadcastMessage("UpdateAnchors", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    static public void Broadcast(string funcName)
    {
        for (int i = 0, imax = list.Count; i < imax; ++i)
        {
            UIRoot root = list[i];
            if (root != null) root.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
        }
    }

    static public void Broadcast(string funcName, object param)
    {
        for (int i = 0, imax = list.Count; i < imax; ++i)
        {
            UIRoot root = list[i];
            if (root != null) root.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
        }
    }
}
