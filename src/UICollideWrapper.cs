/*
 * Base for UI wrappers that receive collision events through a BoxCollider on their GameObject.
 * onInit makes sure a collider exists, reusing one already on the object or adding one of unit
 * size. Enabled state has two parts: a visual flag that notifies subclasses through
 * onEnableChange, and the collider's own enabled flag. The element counts as enabled only when
 * both are on. The setBoxCollider methods fit the collider to a widget's size and pivot.
 */
using UnityEngine;

/// <summary>
/// UI碰撞事件包装对象
/// </summary>
public abstract class UICollideWrapper : UIParamWrapper {

    [SerializeField]
    private BoxCollider m_collider;

    /// <summary>
    /// 初始化
    /// </summary>
    [SerializeField]
    private bool m_initCollider;

    /// <summary>
    /// 可视启用
    /// </summary>
    private bool m_isVisualEnabled = true;

    protected override void onInit() {
        base.onInit();

        // With checkNullBoxCollider left at its default of true, this block runs on every init. A
        // subclass that returns false runs it only the first time, which is tracked by the
        // serialized m_initCollider.
        if (!m_initCollider || checkNullBoxCollider) {
            m_initCollider = true;

            // 碰撞盒,如果不存在则创建一个
            if (m_collider == null) {
                m_collider = gameObject.GetComponent<BoxCollider>();
                
                if (m_collider == null) {
                    m_collider = gameObject.AddComponent<BoxCollider>();
                    m_collider.size = Vector3.one;
                }
            }
        }
    }

    protected virtual bool checkNullBoxCollider {
        get {
            return true;
        }
    }

    /// <summary>
    /// 是否碰撞事件启用
    /// </summary>
    public bool isEnabled {
        get {
            return isVisualEnabled && isCollideEnabled;
        }
        set {
            isVisualEnabled = value;
            isCollideEnabled = value;
        }
    }

    /// <summary>
    /// 是否碰撞事件启用
    /// </summary>
    public bool isCollideEnabled {
        get {
            // Unity's bool conversion makes this false when the collider is missing or destroyed.
            return m_collider && m_collider.enabled;
        }
        set {
            if (m_collider == null) {
                return;
            }
            m_collider.enabled = value;
        }
    }

    /// <summary>
    /// 是否可视启用
    /// </summary>
    public bool isVisualEnabled {
        get {
            return m_isVisualEnabled;
        }
        set {
            // Setting the same value again does not call onEnableChange.
            if (m_isVisualEnabled == value) {
                return;
            }

            m_isVisualEnabled = value;

            // 可视状态处理
            onEnableChange(m_isVisualEnabled);
        }
    }

    public void setBoxColliderSize (UIWidget.Pivot imgPivo, int width, int height, float offsetX, float offsetY, int extendW = 0, int extendH = 0) {
        // The center is computed from the unextended width and height, while the size includes the
        // extension, so an extension grows the box equally on both sides of that center.
        setBoxColliderCenterX(imgPivo, width, offsetX);
        setBoxColliderWidth(width + extendW);
        setBoxColliderCenterY(imgPivo, height, offsetY);
        setBoxColliderHeight(height + extendH);
    }

    protected void setBoxColliderWidth (int value) {
        if (m_collider != null) {
            Vector3 size = m_collider.size;
            size.x = value;
            m_collider.size = size;
        }
    }

    protected void setBoxColliderHeight (int value) {
        if (m_collider != null) {
            Vector3 size = m_collider.size;
            size.y = value;
            m_collider.size = size;
        }
    }

    protected void setBoxColliderCenterX(UIWidget.Pivot imgPivot, int value, float offset) {
        int x = 0;
        if (imgPivot == UIWidget.Pivot.Left || imgPivot == UIWidget.Pivot.TopLeft || imgPivot == UIWidget.Pivot.BottomLeft) {
            // Moves the center away from the pivot side by half the width. A Left pivot with width
            // 101 gives (int)50.5 = 50, a Right pivot gives -50, and centered pivots give 0. The
            // offset is then added.
            x = (int)((float)value * 0.5f);
        } else if (imgPivot == UIWidget.Pivot.Right || imgPivot == UIWidget.Pivot.TopRight || imgPivot == UIWidget.Pivot.BottomRight) {
            x = -(int)((float)value * 0.5f);
        }
        if (m_collider != null) {
            Vector3 center = m_collider.center;
            center.x = (int)x + offset;
            m_collider.center = center;
        }
    }

    protected void setBoxColliderCenterY(UIWidget.Pivot imgPivot, int value, float offset) {
        int y = 0;
        if (imgPivot == UIWidget.Pivot.TopLeft || imgPivot == UIWidget.Pivot.Top || imgPivot == UIWidget.Pivot.TopRight) {
            // A top pivot moves the center down by half the height, and a bottom pivot moves it
            // up.
            y = -(int)(value * 0.5f);
        } else if (imgPivot == UIWidget.Pivot.BottomLeft || imgPivot == UIWidget.Pivot.Bottom || imgPivot == UIWidget.Pivot.BottomRight) {
            y = (int)(value * 0.5f);
        }
        if (m_collider != null) {
            Vector3 center = m_collider.center;
            center.y = (int)y + offset;
            m_collider.center = center;
        }
    }

    /// <summary>
    /// 可视启用状态改变
    /// </summary>
    protected virtual void onEnableChange(bool enabled) {

    }

    protected override void onDispose(bool destroy) {
        // The collider is released before the base class disposes. The field is cleared so later
        // calls see no collider.
        UIWrapperHelper.instance.dispose(m_collider, false, destroy, true);
        m_collider = null;

        base.onDispose(destroy);
    }
}
