/*
 * Runs an orthographic camera over the copy map. A single instance registers itself on awake, and
 * the static try helpers call the callback directly when there is no instance, so the callback is
 * still called. The camera follows a hidden focus dummy: a drag moves the dummy in x and z within
 * the allowed region, and lookAt moves it to a point and starts a follow. It also tracks the
 * selected copy item and switches that item's player marker on and off. focusHost hands the follow
 * over to the host instead.
 */
using UnityEngine;

namespace CyviDor
{
public class CopyCamera : HostCityCamera
{
    public const float CAMERA_MOVE_SPEED_TOUCH = 0.15f;
    public const float CAMERA_MOVE_SPEED_MOUSE = 0.04f;

    static CopyCamera m_instance = null;
    public static CopyCamera instance { get { return m_instance; } }
    /// <summary>
    /// With a camera the callback is passed on to lookAtCopyItem. Without one it is invoked right
    /// away, so waiting callers still continue.
    /// </summary>
    public static void tryLookAtCopyItem(CopyBagNPCItem item, EventDelegate.Callback callback) {
        if (m_instance != null) {
            m_instance.lookAtCopyItem(item, callback);
        }
        else if (callback != null) {
            callback.Invoke();
        }
    }

    public static void tryLookAtCopyItemIfNone(CopyBagNPCItem item, EventDelegate.Callback callback) {
        if (m_instance != null) {
            m_instance.lookAtCopyItemIfNone(item, callback);
        }
        else if (callback != null)
        {
            callback.Invoke();
        }
    }
    
    protected override void onAwakeInner() {
        base.onAwakeInner();
        
        m_instance = this;
    }

    void OnDestroy()
    {
        m_currentSelectedItem = null;
        m_moveCallback = null;
        m_focusDummy = null;
        // The static instance is cleared only if it still points to this camera, so destroying an
        // older camera does not unregister a newer one.
        if (m_instance != null && m_instance.Equals(this))
        {
            m_instance = null;
        }
    }

    protected override bool fov2OrthographicSize { get { return true; } }

    Vector3 m_commonRotation = new Vector3(45f, 0f, 0f);
    float m_commonDistance = 50f;
    Vector3 m_commonOffset = Vector3.zero;
    float m_commonFOV = 9f;

    /// <summary>
    /// A 90 degree pitch looks straight down. These values are the defaults set in initCamera and
    /// the starting values in setupCameraInner.
    /// </summary>
    Vector3 m_longRotation = new Vector3(90f, 0f, 0f);
    float m_longDistance = 50f;
    Vector3 m_longOffset = Vector3.zero;
    float m_longFOV = 14f;

    public float cameraMoveSpeed = 0.07f;

    /// <summary>
    /// The defaults and the touch move speed are set before base.initCamera is called at the end,
    /// so the base runs with them in place.
    /// </summary>
    protected override void initCamera()
    {
        cameraMoveSpeed = CAMERA_MOVE_SPEED_TOUCH;
        m_vDefaultDistance = m_longDistance;
        m_vDefaultRotation = m_longRotation;
        m_vDefaultOffset = m_longOffset;
        m_vDefaultFOV = m_longFOV;

        GetComponent<Camera>().isOrthoGraphic = true;

        customDefaultValues = true;

        // The dummy is created once, with no parent, and is kept until unsetupCameraInner or
        // OnDestroy drops the reference.
        if (m_focusDummy == null)
        {
            m_focusDummy = NGUITools.AddChild(null);
            m_focusDummy.name = "FocusDummy";
            m_focusDummy.transform.position = Vector3.zero;
            m_focusDummy.transform.localScale = Vector3.one;
        }

        TouchAssist touchAssist = this.gameObject.GetComponent<TouchAssist>();
        if (touchAssist == null) {
            touchAssist = this.gameObject.AddComponent<TouchAssist>();
        }

        touchAssist.setTouchLayerMask(GameCommonInfo.GAME_LAYER_DEFINE_Default);

        base.initCamera();
    }

    GameObject m_focusDummy;
    bool m_focusHostNow = false;

    /// <summary>
    /// Clearing m_focusHostNow sends updatePositionInner into its drag and region-clamp branch.
    /// </summary>
    public void focusDummy()
    {
        m_focusHostNow = false;
        setReplaceTarget(m_focusDummy);
        setReplaceTargetHeight(0f);
        m_needUsePositionDummy = false;
    }

    public void focusHost()
    {
        m_focusHostNow = true;
        setReplaceTarget(null);
        setReplaceTargetHeight(0f);
        m_needUsePositionDummy = true;
        m_host.playBehavior(7, true);
    }

    CopyBagNPCItem m_currentSelectedItem;

    protected override void setupCameraInner(BaseCopyConfigData config)
    {
        base.setupCameraInner(config);

        // The dummy is placed on the host before following starts, so the first view frames the
        // host.
        if (m_host != null && m_focusDummy != null)
        {
            Vector3 pos = m_host.getPosition3();
            m_focusDummy.transform.position = pos;
        }

        setReplaceTarget(m_focusDummy);
        setReplaceTargetHeight(0f);

        setCurrentDefaultRotation(m_longRotation, false);
        setCurrentDefaultDistance(m_longDistance);
        setCurrentDefaultOffset(m_longOffset);
        setCurrentDefaultFOV(m_longFOV, false);

        setCurrentRotation(m_longRotation);
        setCurrentDistance(m_longDistance);
        setCurrentOffset(m_longOffset);
        setCurrentFOV(m_longFOV);

        startFollow(0.5f, true);
    }

    protected override void unsetupCameraInner()
    {
        base.unsetupCameraInner();
        m_currentSelectedItem = null;
        m_moveCallback = null;
        m_focusDummy = null;
    }

    /// <summary>
    /// Needs m_focusDummy, which initCamera creates. If startFollow returns false, the callback is
    /// invoked at once so the caller is not left waiting.
    /// </summary>
    public void lookAt(Vector3 pos, EventDelegate.Callback callback = null)
    {
        m_focusDummy.transform.position = pos;
        if (!startFollow(0.5f, true, callback, 0, true))
        {
            if (callback != null) callback.Invoke();
        }
    }

    /// <summary>
    /// While a follow is running or the host is focused, the base positions the camera. Otherwise a
    /// touch drag moves the dummy against the drag: a delta of (10, -4) at speed 0.15 becomes (1.5,
    /// -0.6), so x drops by 1.5 and z rises by 0.6, and then the region clamp applies. Without a
    /// touch, only a forced update clamps and repositions. Otherwise the destinations are left
    /// unchanged.
    /// </summary>
    protected override void updatePositionInner(ref Vector3 destPosition, ref Vector3 destRotation, ref float destFOV, bool forced)
    {
        if (m_movingFollow || m_focusHostNow)
        {
            base.updatePositionInner(ref destPosition, ref destRotation, ref destFOV, forced);
        }
        else if (m_focusDummy != null)
        {
            if (TouchAssist.instance != null && TouchAssist.instance.isTouching())
            {
                Vector2 delta = TouchAssist.instance.getTouchDeltaPosition();
                delta *= cameraMoveSpeed;

                Vector3 pos = m_focusDummy.transform.position;
                Vector3 curPos = pos;
                curPos.x = pos.x - delta.x;
                curPos.z = pos.z - delta.y;
                updateCameraByRegion(ref curPos);
                m_focusDummy.transform.position = curPos;

                base.updatePositionInner(ref destPosition, ref destRotation, ref destFOV, forced);
            }
            else if (forced)
            {
                Vector3 pos = m_focusDummy.transform.position;
                updateCameraByRegion(ref pos);
                m_focusDummy.transform.position = pos;

                base.updatePositionInner(ref destPosition, ref destRotation, ref destFOV, forced);
            }
        }
    }

    /// <summary>
    /// Selecting the item that is already selected does not move the camera and only runs the
    /// callback. Switching hides the previous item's player marker and shows the new one. A null
    /// item clears the selection and runs the callback.
    /// </summary>
    public void lookAtCopyItem(CopyBagNPCItem item, EventDelegate.Callback callback)
    {
        if (m_currentSelectedItem != item)
        {
            if (m_currentSelectedItem != null && m_currentSelectedItem.m_myPlayerImage != null)
            {
                m_currentSelectedItem.m_myPlayerImage.SetActive(false);
            }
            m_currentSelectedItem = item;
            if (m_currentSelectedItem != null)
            {
                if (m_currentSelectedItem.m_myPlayerImage != null)
                {
                    m_currentSelectedItem.m_myPlayerImage.SetActive(true);
                }
                lookAt(m_currentSelectedItem.transform.position, callback);
            }
            else if (callback != null)
            {
                callback.Invoke();
            }
        }
        else
        {
            if (callback != null) callback.Invoke();
        }
    }

    /// <summary>
    /// An existing selection is kept, whatever item is passed, and only its marker is shown again.
    /// </summary>
    public void lookAtCopyItemIfNone(CopyBagNPCItem item, EventDelegate.Callback callback)
    {
        if (m_currentSelectedItem == null)
        {
            lookAtCopyItem(item, callback);
        }
        else
        {
            if (m_currentSelectedItem.m_myPlayerImage != null)
            {
                m_currentSelectedItem.m_myPlayerImage.SetActive(true);
            }
            if (callback != null) callback.Invoke();
        }
    }

    /// <summary>
    /// Records the selection without changing any marker and without moving the camera.
    /// </summary>
    public void onLookAtCopyItem(CopyBagNPCItem item)
    {
        m_currentSelectedItem = item;
    }

    /// <summary>
    /// Matches on the selected item's copy-bag ID. It is false when nothing is selected or the item
    /// has no NPC config.
    /// </summary>
    public bool isLookAtCopyItem(int copyBagId)
    {
        if (m_currentSelectedItem != null && m_currentSelectedItem.getNPCConfig() != null && m_currentSelectedItem.getNPCConfig().getCopyBagID() == copyBagId)
            return true;
        return false;
    }
}
}
