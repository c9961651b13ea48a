/*
 * Rotates a model about its local y axis with horizontal drags and snaps it to items spaced
 * lockAngle degrees apart. Drag start checks the optional screen region and the drag direction,
 * each drag step changes the angle directly, and drag end rounds to the nearest step and calls
 * focusItem. focusItem turns the model the shorter way with a TweenRotation, or sets the angle at
 * once. It reports through onFocusItemStart and onFocusItemEnd, which subclasses override.
 */
using UnityEngine;

public class UIModelScrollWrapper : UICollideWrapper {
    public GameObject       model;
    public int              centerIndex = 0;
    public float            lockAngle = 24;
    public float            scrollSpeed = 0.05f;
    public float            rotateSpeed = 0.05f;

    protected bool          m_draging = false;
    protected TweenRotation m_tween = null;
    protected float         m_itemDistance;
    protected int           m_selectedIndex = -1;
    protected Ray           m_mouseRay;
    protected RaycastHit    m_mouseHit;
    public UISpriteWrapper  background;

    /// <summary>
    /// Screen rectangle for starting drags, as left, top, right and bottom in mouse coordinates; an
    /// x of positive infinity allows any position.
    /// </summary>
    protected Vector4       m_screenRegion = new Vector4(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);

    private void OnDragStart()
    {
        if (!isEnabled)
        {
            return;
        }

        if (model == null)
        {
            return;
        }

        processDragStart();
    }

    /// <summary>
    /// Refuses drags outside the region and drags whose movement so far is more vertical than
    /// horizontal.
    /// </summary>
    protected virtual bool processDragStart()
    {
        if (isInScrollRegion(Input.mousePosition))
        {
            Vector2 totalDelta = UICamera.currentTouch.totalDelta;
            if (Mathf.Abs(totalDelta.x) < Mathf.Abs(totalDelta.y))
            {
                return false;
            }

            m_draging = true;

            return true;
        }

        return false;
    }

    protected bool isInScrollRegion(Vector3 pos)
    {
        if (m_screenRegion.x == float.PositiveInfinity)
        {
            return true;
        }

        if (pos.x < m_screenRegion.x || pos.x > m_screenRegion.z)
        {
            return false;
        }

        if (pos.y > m_screenRegion.y || pos.y < m_screenRegion.w)
        {
            return false;
        }

        return true;
    }

    public void setScrollRegion(Vector4 value)
    {
        m_screenRegion = value;
    }

    private void OnDrag(Vector2 delta)
    {
        processDraging(delta);
    }

    /// <summary>
    /// Subtracts delta.x * scrollSpeed degrees from the y angle and stops any running snap tween so
    /// it does not fight the drag.
    /// </summary>
    protected virtual bool processDraging(Vector2 delta)
    {
        if (m_draging)
        {
            float fDelta = delta.x * scrollSpeed;

            Vector3 v3Rotation = model.transform.localEulerAngles;
            v3Rotation.y -= fDelta;
            model.transform.localEulerAngles = v3Rotation;

            if (m_tween != null)
            {
                m_tween.enabled = false;
            }

            return true;
        }

        return false;
    }

    private void OnDragEnd()
    {
        processDragEnd();
    }

    /// <summary>
    /// Normalizes the angle into 0 to 360, then rounds it to the nearest multiple of lockAngle.
    /// Example: lockAngle 24 and angle 40 give 1 step plus 16, which is more than half, so 2 steps
    /// (48). centerIndex is subtracted because getRotateAngle adds it back.
    /// </summary>
    protected virtual bool processDragEnd()
    {
        if (m_draging)
        {
            Vector3 v3Angle = model.transform.localEulerAngles;

            // repair angle
            while (v3Angle.y < 0)
            {
                v3Angle.y += 360;
            }

            while (v3Angle.y > 360)
            {
                v3Angle.y -= 360;
            }

            // get lock index
            int iTimes = (int)(v3Angle.y / lockAngle);
            float cellDelta = v3Angle.y - lockAngle * iTimes;
            if (cellDelta != 0 && cellDelta > lockAngle * 0.5f)
            {
                iTimes++;
            }

            m_draging = false;

            focusItem(iTimes - centerIndex, false);
            return true;
        }

        return false;
    }

    protected void onItemClick(int index)
    {
        focusItem(index, false);
    }

    protected void onItemFocus(int index)
    {
        focusItem(index, false);
    }

    /// <summary>
    /// Maps an item index to an angle: lockAngle * (index + centerIndex).
    /// </summary>
    protected float getRotateAngle(int index)
    {
        return lockAngle * index + centerIndex * lockAngle;
    }

    /// <summary>
    /// Turns the shorter way round. Example: from 350 to target 24, going back is 326 and going
    /// forward is 34, so it tweens 350 to 384. From 10 to 48 it goes 38 forward.
    /// </summary>
    public void focusItem(int index, bool rightNow)
    {
        Vector3 v3Angle = model.transform.localEulerAngles;

        if (!rightNow)
        {
            Vector3 v3Lock = Vector3.zero;
            v3Lock.y = getRotateAngle(index);

            // repair angle
            while (v3Angle.y > 360)
            {
                v3Angle.y -= 360;
            }

            while (v3Angle.y < 0)
            {
                v3Angle.y += 360;
            }

            // get lock index
            float delta = 0;

            if (v3Angle.y < v3Lock.y)
            {
                delta = v3Lock.y - v3Angle.y;
                if (delta > 360 - v3Lock.y + v3Angle.y)
                {
                    delta = -(360 - v3Lock.y + v3Angle.y);
                }
            }
            else if (v3Angle.y > v3Lock.y)
            {
                delta = v3Angle.y - v3Lock.y;
                if (delta > 360 - v3Angle.y + v3Lock.y)
                {
                    delta = 360 - v3Angle.y + v3Lock.y;
                }
                else
                {
                    delta = -delta;
                }
            }

            // A zero delta counts as immediate, so no tween runs and the end callback fires below.
            rightNow = (delta == 0);
            if (!rightNow)
            {
                onFocusItemStart(index);
                v3Lock.y = v3Angle.y + delta;
                // Writes the normalized angle back so the tween's start matches the model.
                model.transform.localEulerAngles = v3Angle;

                rotateTo(v3Angle, v3Lock);
            }
        }
        else
        {
            v3Angle.y = getRotateAngle(index);
            model.transform.localEulerAngles = v3Angle;
        }

        // An immediate focus reports its end here, but only when the index changed. A tweened
        // focus reports it from onRotateEnd, even for the same index.
        if (m_selectedIndex != index)
        {
            m_selectedIndex = index;

            if (rightNow)
            {
                onFocusItemEnd(m_selectedIndex);
            }
        }
    }

    protected virtual void onFocusItemStart(int index)
    {
    }

    protected virtual void onFocusItemEnd(int index)
    {
    }

    /// <summary>
    /// Reuses or adds the tween on the model. The duration is rotateSpeed * lockAngle whatever the
    /// distance, 1.2 s with the defaults. onRotateEnd is registered for each rotation and removes
    /// itself when called.
    /// </summary>
    protected void rotateTo(Vector3 from, Vector3 to)
    {
        if (m_tween == null)
        {
            m_tween = model.GetComponent<TweenRotation>();
            if (m_tween == null)
            {
                m_tween = model.AddComponent<TweenRotation>();
            }
        }

        m_tween.from = from;
        m_tween.to = to;
        m_tween.duration = rotateSpeed * lockAngle;
        m_tween.ResetToBeginning();

        EventDelegate.Add(m_tween.onFinished, onRotateEnd);
        m_tween.PlayForward();
    }

    protected void onRotateEnd()
    {
        EventDelegate.Remove(m_tween.onFinished, onRotateEnd);
        onFocusItemEnd(m_selectedIndex);
    }

    public void stopRotate()
    {
        if (m_tween != null)
        {
            m_tween.enabled = false;
        }
    }

    /// <summary>
    /// Keeps the collider and the background sprite the same width; setScrollHeight does the same
    /// for height.
    /// </summary>
    public void setScrollWidth(int vw)
    {
        setBoxColliderWidth(vw);

        if (background != null)
        {
            background.width = vw;
        }
    }

    public void setScrollHeight(int vh)
    {
        setBoxColliderHeight(vh);

        if (background != null)
        {
            background.height = vh;
        }
    }

    /// <summary>
    /// Stops the tween and drops the tween and model references.
    /// </summary>
    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);

        if (m_tween != null)
        {
            m_tween.enabled = false;
        }
        m_tween = null;
        model = null;
    }
}
