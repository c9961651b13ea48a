// Project class (UI wrapper, written from its callers): a UI slot that shows what a UITextureRenderer draws (a role or model in its own render scene) and hands drags on to the model as rotations.
using UnityEngine;

/// <summary>
/// The TextureRenderApplicationController gives the wrapper the renderer's container, cameras and
/// textures; the wrapper keeps its render settings (size, shadow/additive passes, ground and
/// stage) and shows the textures on its UITexture children. Subclasses put the role or model in
/// the container.
/// </summary>
public class UIRenderHookWrapper : UIParamWrapper
{
    /// <summary>
    /// Behaviour id that plays no clip (PlayerBehaviorDefine.STAND), so the role stands still.
    /// </summary>
    public const int BEHAVIOUR_STOP = CyviDor.PlayerBehaviorDefine.STAND;

    #region Inspector values

    public int renderSize = UITextureRenderer.DEFAULT_RENDER_SIZE;
    public bool enableCustomRenderSize = false;
    public Vector2 customRenderSize = Vector2.zero;
    public bool useShadowCamera = false;
    public int shadowRenderSize = UITextureRenderer.DEFAULT_RENDER_SIZE;
    public bool useAdditiveRender = false;
    public int renderQueue = 0;
    public int userIntData = 0;
    public Material replaceMat = null;

    /// <summary>
    /// Ground collider and stage templates copied into the render container.
    /// </summary>
    public BoxCollider ground = null;
    public GameObject stage = null;

    public UITexture m_texture = null;
    public UITexture m_additiveTexture = null;
    public UITexture m_shadowTexture = null;

    public bool rotateAvailable = true;
    public float rotateSpeed = 1f;

    #endregion

    protected Vector3 basePosition = Vector3.zero;

    private object m_hookParam = null;
    private object m_hookParamEx = null;
    private Transform m_hookContainer = null;
    private Camera m_hookCamera = null;
    private Camera m_additiveCamera = null;
    private Camera m_shadowCamera = null;
    private Vector3 m_cameraOffset = Vector3.zero;
    private bool m_hasCameraPositionY = false;
    private float m_cameraPositionY = 0f;
    private bool m_hasCameraFOV = false;
    private float m_cameraFOV = 60f;
    private BoxCollider m_groundInstance = null;
    private GameObject m_stageInstance = null;

    #region Hook parameters

    public void setHookParam(object value)
    {
        m_hookParam = value;
    }

    public object getHookParam()
    {
        return m_hookParam;
    }

    public void setHookParamEx(object value)
    {
        m_hookParamEx = value;
    }

    public object getHookParamEx()
    {
        return m_hookParamEx;
    }

    /// <summary>
    /// Forgets what was cached for the last render: the hook parameters and the camera settings.
    /// </summary>
    public virtual void clearCacheData()
    {
        m_hookParam = null;
        m_hookParamEx = null;
        m_hasCameraPositionY = false;
        m_hasCameraFOV = false;
    }

    #endregion

    #region Render scene

    public void setBasePosition(Vector3 value)
    {
        basePosition = value;
    }

    public void setHookContainer(Transform container)
    {
        m_hookContainer = container;
    }

    public Transform getHookContainer()
    {
        return m_hookContainer;
    }

    public void setHookCamera(Camera cam, Camera additiveCam, Camera shadowCam)
    {
        m_hookCamera = cam;
        m_additiveCamera = additiveCam;
        m_shadowCamera = shadowCam;
        if (m_hookCamera != null)
        {
            m_cameraOffset = m_hookCamera.transform.position - basePosition;
            applyCameraSettings();
        }
        onSetHookCamera(cam);
    }

    protected virtual void onSetHookCamera(Camera cam)
    {
    }

    public Camera getHookCamera()
    {
        return m_hookCamera;
    }

    public void setHookCameraPositionY(float y)
    {
        m_hasCameraPositionY = true;
        m_cameraPositionY = y;
        applyCameraSettings();
    }

    public void setHookCameraFOV(float fov)
    {
        m_hasCameraFOV = true;
        m_cameraFOV = fov;
        applyCameraSettings();
    }

    protected void applyCameraSettings()
    {
        if (m_hookCamera == null)
        {
            return;
        }
        if (m_hasCameraPositionY)
        {
            Vector3 pos = m_hookCamera.transform.localPosition;
            pos.y = m_cameraPositionY;
            m_hookCamera.transform.localPosition = pos;
        }
        if (m_hasCameraFOV)
        {
            m_hookCamera.fieldOfView = m_cameraFOV;
        }
    }

    /// <summary>
    /// Keeps the camera at the same offset from the target as it had from the base position.
    /// </summary>
    protected void updateCameraPosition(Vector3 targetPosition)
    {
        if (m_hookCamera != null)
        {
            m_hookCamera.transform.position = targetPosition + m_cameraOffset;
        }
    }

    /// <summary>
    /// The ground collider for the given render container: a copy of the ground template placed in
    /// it, made once per container. Null without a template.
    /// </summary>
    public BoxCollider getGround(Transform container)
    {
        if (ground == null || container == null)
        {
            return null;
        }
        if (m_groundInstance == null || m_groundInstance.transform.parent != container)
        {
            GameObject go = (GameObject)Object.Instantiate(ground.gameObject);
            go.transform.parent = container;
            go.transform.localPosition = ground.transform.localPosition;
            go.transform.localRotation = ground.transform.localRotation;
            go.transform.localScale = ground.transform.localScale;
            go.SetActive(false);
            m_groundInstance = go.GetComponent<BoxCollider>();
        }
        return m_groundInstance;
    }

    public GameObject getStage(Transform container)
    {
        if (stage == null || container == null)
        {
            return null;
        }
        if (m_stageInstance == null || m_stageInstance.transform.parent != container)
        {
            m_stageInstance = (GameObject)Object.Instantiate(stage);
            m_stageInstance.transform.parent = container;
            m_stageInstance.transform.localPosition = stage.transform.localPosition;
            m_stageInstance.transform.localRotation = stage.transform.localRotation;
            m_stageInstance.transform.localScale = stage.transform.localScale;
            m_stageInstance.SetActive(false);
        }
        return m_stageInstance;
    }

    /// <summary>
    /// Shows the rendered textures: the main one, and the additive and shadow passes when the
    /// wrapper has slots for them.
    /// </summary>
    public void setHookData(RenderTexture texture, RenderTexture additiveTexture, RenderTexture shadowTexture)
    {
        if (m_texture == null)
        {
            m_texture = gameObject.GetComponent<UITexture>();
        }
        if (m_texture != null)
        {
            m_texture.mainTexture = texture;
        }
        if (m_additiveTexture != null)
        {
            m_additiveTexture.mainTexture = useAdditiveRender ? additiveTexture : null;
        }
        if (m_shadowTexture != null)
        {
            m_shadowTexture.mainTexture = useShadowCamera ? shadowTexture : null;
        }
    }

    public virtual bool hasHookData()
    {
        return m_texture != null && m_texture.mainTexture != null;
    }

    /// <summary>
    /// Clears the shown textures; the cached parameters stay until clearCacheData.
    /// </summary>
    public virtual void reset()
    {
        if (m_texture != null)
        {
            m_texture.mainTexture = null;
        }
        if (m_additiveTexture != null)
        {
            m_additiveTexture.mainTexture = null;
        }
        if (m_shadowTexture != null)
        {
            m_shadowTexture.mainTexture = null;
        }
    }

    #endregion

    #region Materials and rotation

    public virtual void applyDefaultMaterial()
    {
    }

    public virtual void applyReplaceMaterial()
    {
    }

    /// <summary>
    /// NGUI sends the drag on the wrapper's collider; a horizontal drag turns the model about Y.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        if (!rotateAvailable)
        {
            return;
        }
        onRotate(new Vector3(0f, -delta.x * rotateSpeed, 0f));
    }

    protected virtual void onRotate(Vector3 offset)
    {
    }

    #endregion

    protected override void onDispose(bool destroy)
    {
        reset();
        clearCacheData();
        m_hookContainer = null;
        m_hookCamera = null;
        m_additiveCamera = null;
        m_shadowCamera = null;
        if (m_groundInstance != null)
        {
            UIWrapperHelper.instance.destroy(m_groundInstance.gameObject, true, true);
            m_groundInstance = null;
        }
        if (m_stageInstance != null)
        {
            UIWrapperHelper.instance.destroy(m_stageInstance, true, true);
            m_stageInstance = null;
        }
        base.onDispose(destroy);
    }
}
