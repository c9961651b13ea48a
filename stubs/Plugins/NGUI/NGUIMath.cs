// NGUI stand-in (UI plug-in replacement): NGUIMath, the UI's maths helpers (pivot offsets, widget bounds, texture coordinates, rect moves, spring interpolation).
using UnityEngine;

static public class NGUIMath
{
    static public float Lerp(float from, float to, float factor) { return from * (1f - factor) + to * factor; }

    static public int ClampIndex(int val, int max) { return (val < 0) ? 0 : (val < max ? val : max - 1); }

    static public int RepeatIndex(int val, int max)
    {
        if (max < 1) return 0;
        while (val < 0) val += max;
        while (val >= max) val -= max;
        return val;
    }

    /// <summary>The pivot as a fraction of the rect: (0,0) bottom-left, (1,1) top-right.</summary>
    static public Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        Vector2 v = Vector2.zero;

        if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
        else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
        else v.x = 0f;

        if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
        else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
        else v.y = 0f;

        return v;
    }

    static public UIWidget.Pivot GetPivot(Vector2 offset)
    {
        if (offset.x == 0f)
        {
            if (offset.y == 0f) return UIWidget.Pivot.BottomLeft;
            if (offset.y == 1f) return UIWidget.Pivot.TopLeft;
            return UIWidget.Pivot.Left;
        }
        else if (offset.x == 1f)
        {
            if (offset.y == 0f) return UIWidget.Pivot.BottomRight;
            if (offset.y == 1f) return UIWidget.Pivot.TopRight;
            return UIWidget.Pivot.Right;
        }
        else
        {
            if (offset.y == 0f) return UIWidget.Pivot.Bottom;
            if (offset.y == 1f) return UIWidget.Pivot.Top;
            return UIWidget.Pivot.Center;
        }
    }

    /// <summary>Pixel rect to 0..1 texture coordinates (y measured from the top of the texture).</summary>
    static public Rect ConvertToTexCoords(Rect rect, int width, int height)
    {
        Rect final = rect;
        if (width != 0f && height != 0f)
        {
            final.xMin = rect.xMin / width;
            final.xMax = rect.xMax / width;
            final.yMin = 1f - rect.yMax / height;
            final.yMax = 1f - rect.yMin / height;
        }
        return final;
    }

    static public Rect ConvertToPixels(Rect rect, int width, int height, bool round)
    {
        Rect final = rect;
        if (round)
        {
            final.xMin = Mathf.RoundToInt(rect.xMin * width);
            final.xMax = Mathf.RoundToInt(rect.xMax * width);
            final.yMin = Mathf.RoundToInt((1f - rect.yMax) * height);
            final.yMax = Mathf.RoundToInt((1f - rect.yMin) * height);
        }
        else
        {
            final.xMin = rect.xMin * width;
            final.xMax = rect.xMax * width;
            final.yMin = (1f - rect.yMax) * height;
            final.yMax = (1f - rect.yMin) * height;
        }
        return final;
    }

    /// <summary>Moves a rect by x, y: its transform, and the anchor offsets of an anchored rect.</summary>
    static public void MoveRect(UIRect rect, float x, float y)
    {
        int ix = Mathf.FloorToInt(x + 0.5f);
        int iy = Mathf.FloorToInt(y + 0.5f);

        Transform t = rect.cachedTransform;
        t.localPosition += new Vector3(ix, iy);

        int anchorCount = 0;

        if (rect.leftAnchor.target)
        {
            ++anchorCount;
            rect.leftAnchor.absolute += ix;
        }
        if (rect.rightAnchor.target)
        {
            ++anchorCount;
            rect.rightAnchor.absolute += ix;
        }
        if (rect.bottomAnchor.target)
        {
            ++anchorCount;
            rect.bottomAnchor.absolute += iy;
        }
        if (rect.topAnchor.target)
        {
            ++anchorCount;
            rect.topAnchor.absolute += iy;
        }

        if (anchorCount != 0) rect.UpdateAnchors();
    }

    /// <summary>World-space bounds of all widgets at or below trans.</summary>
    static public Bounds CalculateAbsoluteWidgetBounds(Transform trans)
    {
        if (trans != null)
        {
            UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
            if (widgets.Length == 0) return new Bounds(trans.position, Vector3.zero);

            Vector3 vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);

            for (int i = 0, imax = widgets.Length; i < imax; ++i)
            {
                UIWidget w = widgets[i];
                if (!w.enabled) continue;
                Vector3[] corners = w.worldCorners;
                for (int j = 0; j < 4; ++j)
                {
                    vMax = Vector3.Max(corners[j], vMax);
                    vMin = Vector3.Min(corners[j], vMin);
                }
            }

            if (vMin.x == float.MaxValue) return new Bounds(trans.position, Vector3.zero);

            Bounds b = new Bounds(vMin, Vector3.zero);
            b.Encapsulate(vMax);
            return b;
        }
        return new Bounds(Vector3.zero, Vector3.zero);
    }

    /// <summary>Bounds of the widgets at or below content, in relativeTo's local space.</summary>
    static public Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        return CalculateRelativeWidgetBounds(relativeTo, content, false);
    }

    static public Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive)
    {
        if (content != null && relativeTo != null)
        {
            bool isSet = false;
            Matrix4x4 toLocal = relativeTo.worldToLocalMatrix;
            Vector3 vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);

            // Every UIWidget under content counts here, whereas NGUI replaces the widgets under a
            // clipping UIPanel with that panel's clipping area.
            UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>(considerInactive);
            for (int i = 0; i < widgets.Length; ++i)
            {
                UIWidget w = widgets[i];
                if (!considerInactive && !w.enabled) continue;
                Vector3[] corners = w.worldCorners;
                for (int j = 0; j < 4; ++j)
                {
                    Vector3 v = toLocal.MultiplyPoint3x4(corners[j]);
                    vMax = Vector3.Max(v, vMax);
                    vMin = Vector3.Min(v, vMin);
                }
                isSet = true;
            }

            if (isSet)
            {
                Bounds b = new Bounds(vMin, Vector3.zero);
                b.Encapsulate(vMax);
                return b;
            }
        }
        return new Bounds(Vector3.zero, Vector3.zero);
    }

    static public Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        return CalculateRelativeWidgetBounds(trans, trans, false);
    }

    /// <summary>Offset that moves the rect (minRect..maxRect) inside the area (minArea..maxArea).</summary>
    static public Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
    {
        Vector2 offset = Vector2.zero;

        float contentX = maxRect.x - minRect.x;
        float contentY = maxRect.y - minRect.y;
        float areaX = maxArea.x - minArea.x;
        float areaY = maxArea.y - minArea.y;

        if (contentX > areaX)
        {
            float diff = contentX - areaX;
            minArea.x -= diff;
            maxArea.x += diff;
        }

        if (contentY > areaY)
        {
            float diff = contentY - areaY;
            minArea.y -= diff;
            maxArea.y += diff;
        }

        if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
        if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
        if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
        if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;

        return offset;
    }

    /// <summary>Framerate-independent share of the way a spring of the given strength covers in deltaTime.</summary>
    static public float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        deltaTime = 0.001f * strength;
        float cumulative = 0f;
        for (int i = 0; i < ms; ++i) cumulative = Mathf.Lerp(cumulative, 1f, deltaTime);
        return cumulative;
    }

    static public float SpringLerp(float from, float to, float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        deltaTime = 0.001f * strength;
        for (int i = 0; i < ms; ++i) from = Mathf.Lerp(from, to, deltaTime);
        return from;
    }

    static public Vector2 SpringLerp(Vector2 from, Vector2 to, float strength, float deltaTime)
    {
        return Vector2.Lerp(from, to, SpringLerp(strength, deltaTime));
    }

    static public Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
    }

    static public Quaternion SpringLerp(Quaternion from, Quaternion to, float strength, float deltaTime)
    {
        return Quaternion.Slerp(from, to, SpringLerp(strength, deltaTime));
    }

    static public Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        float dampeningFactor = 1f - strength * 0.001f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        float totalDampening = Mathf.Pow(dampeningFactor, ms);
        Vector3 vTotal = velocity * ((totalDampening - 1f) / Mathf.Log(dampeningFactor));
        velocity = velocity * totalDampening;
        return vTotal * 0.06f;
    }

    static public Vector2 SpringDampen(ref Vector2 velocity, float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        float dampeningFactor = 1f - strength * 0.001f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        float totalDampening = Mathf.Pow(dampeningFactor, ms);
        Vector2 vTotal = velocity * ((totalDampening - 1f) / Mathf.Log(dampeningFactor));
        velocity = velocity * totalDampening;
        return vTotal * 0.06f;
    }
}
