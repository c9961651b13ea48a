/*
 * A persistent singleton component that roots the game's NGUI hierarchy. It places UI objects
 * under anchored area objects or lazily created layer panels, and assigns panel depths per window
 * layer as windows are shown and hidden. Modal windows are paired with pooled stretched cover
 * sprites. Each frame, Update tracks screen size changes, mouse press and release for popups and
 * touch effects, a timed movie, and a blur fade that animates a capture of the main and UI cameras
 * held in one shared temporary render texture. It also pools texture renderers, manages
 * drag-and-drop proxies and shows an input-block panel while any owner requests it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRootWrapper : MonoBehaviour
{
    /// <summary>
    /// Local depth given to every cover sprite in showUICover; being negative, it places the cover
    /// behind the window's widgets that use ordinary non-negative depths.
    /// </summary>
    public const int ModeBackgroundDepth = -100;
    /// <summary>
    /// Seconds a click effect stays active; updateUsingEffectsInner counts it down and returns the
    /// object to its free list at zero.
    /// </summary>
    public const float TOUCH_EFFECT_TIME = 0.8f;
    /// <summary>
    /// The same lifetime for the effects spawned while the mouse is held.
    /// </summary>
    public const float TOUCH_MOVE_EFFECT_TIME = 0.5f;
    /// <summary>
    /// Minimum gap in seconds between two move effects: playClickMoveEffect sets
    /// m_touchMovingInterval to this and updateUsingEffects lowers it by each frame's delta.
    /// </summary>
    public const float TOUCH_MOVE_EFFECT_INTERVAL = 0.05f;

    /// <summary>
    /// Depth bookkeeping for one window layer: the panels currently shown in it and the highest
    /// local depth handed out so far. A maxDepth below minDepth (created as -1 against 0) marks a
    /// layer with nothing reserved, so the next shown window starts at minDepth.
    /// </summary>
    public class UILayerInfo
    {
        public CyviDor.CommonEnumDefine.WindowLayerIndex layerIndex;
        public int minDepth;
        public int maxDepth;
        /// <summary>
        /// Holds each shown panel at most once, since every add is guarded by Contains;
        /// hideWindowInner removes entries and may recompute maxDepth from what is left.
        /// </summary>
        public List<UIPanel> panels = new List<UIPanel>();
    }

    public bool isEditor = false;
    public UIRoot uiRoot = null;
    public UIPanel uiRootPanel = null;
    public UICamera uiCamera = null;
    /// <summary>
    /// Local position the object taken by setDragData(go, false) had before it was moved into the
    /// drag layer; destroyDragData restores it.
    /// </summary>
    private Vector3 m_movePosition = Vector3.zero;
    public GameObject centerArea = null;
    public GameObject topLeftArea = null;
    public GameObject topRightArea = null;
    public GameObject bottomLeftArea = null;
    public GameObject bottomRightArea = null;

    public GameObject dynamicLayerArea = null;
    public GameObject staticLayerArea = null;

    public UISpriteWrapper stretchCover = null;

    public UIPanel blockPanel = null;
    public UIPanel loadingPanel = null;
    public UIPanel dynamicNumberPanel = null;

    /// <summary>
    /// Set by the first Awake and never replaced, so later copies of the component see it pointing
    /// to the first one.
    /// </summary>
    private static UIRootWrapper m_instance = null;
    public static UIRootWrapper instance
    {
        get 
        {
            return m_instance;
        }
    }

    /// <summary>
    /// Position passed to the terrain controller's switchUIMode when a blur starts; unblurring
    /// passes Vector3.zero instead.
    /// </summary>
    public static Vector3 UILockPosition = new Vector3(0.0f, 0.0f, 10000.0f);

    public GameObject touchEffect = null;
    public GameObject touchMoveEffect = null;

    public UICursor cursor = null;
    public UISpriteWrapper imageWrapper = null;

    public Shader screenRenderShader = null;
        
    /// <summary>
    /// Layer panels created lazily by createLayer on their first request and reused afterwards;
    /// each has a fixed window-layer priority.
    /// </summary>
    private UIPanel m_popupPanel = null;
    private UIPanel m_underPromptPanel = null;
    private UIPanel m_promptPanel = null;
    private UIPanel m_upPromptPanel = null;
    private UIPanel m_floatPromptPanel = null;
    private UIPanel m_dragPanel = null;
    private UIPanel m_guidePanel = null;
    private UIPanel m_backgroundPanel = null;

    /// <summary>
    /// Copy made by setDragData in clone mode; destroyDragData destroys it.
    /// </summary>
    private GameObject m_cloneData = null;
    /// <summary>
    /// The original object moved into the drag layer and the parent it came from, kept so
    /// destroyDragData can put it back.
    /// </summary>
    private GameObject m_moveData = null;
    private Transform m_moveParent = null;

    private Vector2 m_mousePos = Vector2.zero;

    /// <summary>
    /// Free pool of hidden cover sprites; m_coverMap holds the cover attached to each shown modal
    /// window. Both exist only when init found stretchCover assigned, and the cover methods return
    /// early when it is not.
    /// </summary>
    private List<UISpriteWrapper> m_coverList = null;
    private Dictionary<GameObject, UISpriteWrapper> m_coverMap = null;

    /// <summary>
    /// One entry per window layer, created on the first show into that layer and never removed
    /// here, so a layer's maxDepth persists between windows.
    /// </summary>
    private Dictionary<CyviDor.CommonEnumDefine.WindowLayerIndex, UILayerInfo> m_uiLayerInfoMap = null;

    /// <summary>
    /// Last id given to a newly built UITextureRenderer; it is pre-incremented, so the first id is
    /// 1, and clearTextureRenderers sets it back to 0.
    /// </summary>
    private int m_textureRendererIdCount = 0;
    /// <summary>
    /// Renderers handed back through recycleTextureRenderer and waiting for reuse; renderers
    /// currently handed out are not tracked here.
    /// </summary>
    private List<UITextureRenderer> m_textureRendererFreeList = null;
    /// <summary>
    /// Countdown to the next allowed move effect; lowered every frame in updateUsingEffects, so it
    /// goes negative while nothing is played.
    /// </summary>
    private float m_touchMovingInterval = 0.0f;

    /// <summary>
    /// Defaults for button press scaling and UI blur; initButtonScale replaces them from config
    /// entry 20 on the first call to any of the getters.
    /// </summary>
    private float m_buttonScalePercent = 0.83f;
    private float m_buttonScaleDuration = 0.2f;
    private float m_uiBlurDuration = 0.3f;
    private float m_uiBlurSize = 3.0f;
    private int m_uiBlurLevel = 1;

    /// <summary>
    /// Makes initButtonScale read the config only once per component.
    /// </summary>
    private bool m_initButtonScale = false;
    private UIPanel m_mainPanel = null;

    /// <summary>
    /// Effect pools: the free lists hold inactive clones ready for reuse, the using lists hold
    /// active ones.
    /// </summary>
    private List<GameObject> m_freeTouchEffects = new List<GameObject>();
    private List<GameObject> m_freeTouchMoveEffects = new List<GameObject>();
    private List<GameObject> m_usingTouchEffects = new List<GameObject>();
    private List<GameObject> m_usingTouchMoveEffects = new List<GameObject>();
    /// <summary>
    /// Seconds left for each active effect clone; an active clone with no entry here is freed on
    /// the next update.
    /// </summary>
    private Dictionary<GameObject, float> m_usingEffectTimes = new Dictionary<GameObject, float>();

    /// <summary>
    /// True from the frame MouseState reports a press until the frame it reports a release; a focus
    /// change also clears it.
    /// </summary>
    private bool m_checkMouse = false;
    /// <summary>
    /// Screen-space mouse position last sampled while the button is held; positive infinity marks
    /// that no sample has been taken since the press.
    /// </summary>
    private Vector3 m_cachedMousePosition = Vector3.zero;
    /// <summary>
    /// True only on frames where the held mouse position differs from the previous sample, which
    /// gates getCachedMouseWorldPosition.
    /// </summary>
    private bool m_cachedMousePositionChange = false;

    /// <summary>
    /// Owners currently asking for input to be blocked; the block panel is shown while at least one
    /// remains.
    /// </summary>
    private UserManager<object> m_blockUsers = new UserManager<object>();

    private bool m_waitForSDK = false;

    /// <summary>
    /// Set by the first resize pass and, being private and never reset here, stays true after that.
    /// </summary>
    private bool m_screenSizeChanged = false;
    /// <summary>
    /// Screen size seen on the last check; a mismatch with Screen in Update starts a resize pass.
    /// </summary>
    private int m_screenWidth = 0;
    private int m_screenHeight = 0;
    /// <summary>
    /// Largest landscape size seen so far; growing past it makes onScreenResize rebuild the UI
    /// screen values.
    /// </summary>
    private int m_screenWidthMax = 0;
    private int m_screenHeightMax = 0;
    /// <summary>
    /// Requests a forced resize pass on the next Update in which the size has not changed;
    /// onScreenResize sets it while the screen is portrait.
    /// </summary>
    private bool m_refreshScreenSize = false;

    /// <summary>
    /// Movie state: name, timeout in seconds, elapsed time and whether input may cancel it.
    /// </summary>
    private string m_movieName = string.Empty;
    private float m_movieTimeTotal = 0.0f;
    private float m_movieTimeCount = 0.0f;
    private bool m_movieCanSkip = false;
    /// <summary>
    /// Non-null only while a movie with a positive timeout is tracked; onMovieUpdate does nothing
    /// when it is null.
    /// </summary>
    private UIStatic.UIDelegate<string> m_movieCallback = null;

    private List<UIPanel> m_blurPanels = new List<UIPanel>();
    /// <summary>
    /// Blur machinery: a UIBlur child on the screen_renderer panel, plus the one temporary render
    /// texture that all screen and UI snapshots share.
    /// </summary>
    private UIBlur m_screenRenderer = null;
    private RenderTexture m_screenRenderTexture = null;
    private UIPanel m_screenRenderPanel = null;
    private Camera m_screenMainCam = null;

    /// <summary>
    /// Set by preCacheScreenSnapShot so the next snapshot getter returns the texture without
    /// rendering again; each getter clears it.
    /// </summary>
    private bool m_screenPreCached = false;

    /// <summary>
    /// 0 idle, 1 blurring in, 2 blurring out; Update drives states 1 and 2.
    /// </summary>
    private int m_blurState = 0;
    /// <summary>
    /// Target blur size and iteration count for the current blur, read from config in startUIBlur;
    /// the unblur fade starts from this size.
    /// </summary>
    private float m_blurSize = 0.0f;
    private int m_blurLevel = 0;
    private float m_duration = 0.0f;
    /// <summary>
    /// Elapsed fade time against m_duration; their ratio, clamped to 0..1, is the fade progress.
    /// </summary>
    private float m_durationCount = 0.0f;
    /// <summary>
    /// Called once when a fade finishes; the reference is cleared before the call.
    /// </summary>
    private EventDelegate.Callback m_blurCallback = null;

    //Unity functions
    private void Awake()
    {
        // Only the first instance sets itself up and persists across scene loads. Later instances
        // stay uninitialised and are disabled.
        if (m_instance != this && m_instance != null)
        {
            this.enabled = false;
        }
        if (m_instance == null)
        {
            m_instance = this;

            // The startup size is both the current and the maximum baseline, so later growth in
            // onScreenResize is measured against it.
            m_screenWidth = Screen.width;
            m_screenHeight = Screen.height;
            m_screenWidthMax = m_screenWidth;
            m_screenHeightMax = m_screenHeight;
            // Publishes the UI camera and sets up the shared UI screen values before anything here
            // reads them.
            CyviDor.GameCommonInfo.mainUICamera = this.uiCamera;
            CyviDor.GameCommonInfo.initGameUIScreen(this.uiRoot, false);

            // Keeps the UI root alive across scene loads, which is why only the first instance may
            // claim m_instance.
            GameObject.DontDestroyOnLoad(m_instance.gameObject);
            // Hands the game's UI, tween and audio controllers to the True*ControllerCenter
            // singletons.
            TrueUIControllerCenter.instance.setController(CyviDor.ApplicationControllerCenter.getInstance().uiController as CyviDor.UIApplicationController);
            TrueUITweenControllerCenter.instance.setController(UITweenHelper.instance);
            TrueUIAudioControllerCenter.instance.setController(CyviDor.ApplicationControllerCenter.getInstance().audioApplicationController() as CyviDor.AudioApplicationController);

            // init runs last; it creates the cover pools, layer map and renderer pool that the
            // other methods use, and builds the screen blur panel.
            m_instance.init();

            if(CyviDor.DebugInfo.DEBUG)
            {
                Debug.Log("UIRootWrapper.Awake");
            }
        }
    }
    /// <summary>
    /// Start calls onInitSDKComplete directly, so the guide mediator is shown on the first Start.
    /// </summary>
    private void Start()
    {
        this.onInitSDKComplete();
    }
    protected void onInitSDKComplete()
    {
        // The guide mediator is skipped inside the game editor.
        if (CyviDor.GameCommonInfo.bGameEditor == false)
            CyviDor.GameFunction.showMediator("GUIDE_MEDIATOR");
    }

    /// <summary>
    /// Runs once per frame in a fixed order: screen size, mouse press and release, movie timing,
    /// held-mouse effects and sampling, effect lifetimes, blur fade, then window countdowns.
    /// </summary>
    private void Update()
    {
        // A changed size starts an unforced pass; in portrait that pass only flags a refresh, so
        // the next frame, with an unchanged size, runs a forced pass, which flags again, repeating
        // each frame until the screen turns landscape.
        if (m_screenWidth != Screen.width || m_screenHeight != Screen.height)
        {
            onScreenResize(false);
        }
        else if(m_refreshScreenSize)
        {
            m_refreshScreenSize = false;
            onScreenResize(true);
        }

        // MouseState must update before the press and release queries below read it.
        MouseState.instance.update();
        if (MouseState.instance.isMouseDownRightNow())
        {
            // The click effect plays before popups are hidden.
            playClickEffect();

            //when mouse down, we need to hide all popuped windows
            bool skipHideFlow = false;
            // When the ray hits a UI object other than the root, a hit on a popup wrapper keeps
            // the popups open; any other press, including one on empty screen, hides them all.
            if(this.isUICovered())
            {
                skipHideFlow = CyviDor.ApplicationControllerCenter.getInstance().popUpController.isPopWrapperObject(UICamera.getRayHitObject());
            }

            if (skipHideFlow == false)
                CyviDor.ApplicationControllerCenter.getInstance().popUpController.hideAllPopUp();

            m_checkMouse = true;
            // The infinity marker makes the held-mouse branch below take a fresh sample in this
            // same frame and report it as a change.
            m_cachedMousePosition.Set(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
        }
        else if (MouseState.instance.isMouseUpRightNow())
        {
            // Release stops the move effects and makes getCachedMouseWorldPosition return false.
            m_checkMouse = false;
            m_cachedMousePositionChange = false;
        }
                
        //movie update
        onMovieUpdate(Time.deltaTime, m_checkMouse);
               
        // Example of the sampling: the press frame stores the position and sets the change flag; a
        // later frame at the same position clears it; a frame at a new position stores that and
        // sets it again.
        if (m_checkMouse)
        {
            playClickMoveEffect();

            if (m_cachedMousePosition.x == float.PositiveInfinity)
            {
                m_cachedMousePosition = Input.mousePosition;
                m_cachedMousePositionChange = true;
            }
            else if (CyviDor.UtilityFunction.equalsVector3(m_cachedMousePosition, Input.mousePosition))
            {
                m_cachedMousePositionChange = false;
            }
            else
            {
                m_cachedMousePosition = Input.mousePosition;
                m_cachedMousePositionChange = true;
            }
        }

        // Ages all active touch effects and the move-effect interval, whether or not the mouse is
        // held.
        updateUsingEffects(Time.deltaTime);

        // Blur fades advance only while a fade is running; states other than 1 and 2 do nothing
        // here.
        if(m_blurState > 0)
        {
            if(m_blurState == 1)
            {
                updateUIBlur(Time.deltaTime);
            }
            else if(m_blurState == 2)
            {
                updateUIUnBlur(Time.deltaTime);
            }
        }

        // Window countdowns tick every frame with the frame delta.
        CyviDor.ApplicationControllerCenter.getInstance().windowApplicationController().updateWindowCountDown(Time.deltaTime);
    }

    /// <summary>
    /// Refreshes anchors after a size change and, when needed, rebuilds UI screen values and tells
    /// listeners. Unforced example: with a maximum of 1024x576, a new 1280x720 grows the maximum,
    /// so it reinitialises and sends SCREEN_RESIZE_NOTI, while a shrink to 800x450 only refreshes
    /// anchors. Forced passes always send the notification but rebuild only on growth.
    /// </summary>
    private void onScreenResize(bool force)
    {
        m_screenWidth = Screen.width;
        m_screenHeight = Screen.height;

        // here, we always treat the parameter in landscape mode
        if (m_screenWidth <= m_screenHeight)
        {
            // Portrait sizes are not processed; the stored size was already updated, so the next
            // frame takes the forced refresh path.
            flagRefreshScreenSize();
            return;
        }

        bool reinit = false;
        bool sendResize = force;
        if (sendResize == false)
        {
            // Width exceeds height at this point, since the portrait case returned above.
            if (m_screenWidth >= m_screenHeight)
            {
                if (m_screenWidthMax < m_screenWidth || m_screenHeightMax < m_screenHeight)
                {
                    m_screenWidthMax = m_screenWidth;
                    m_screenHeightMax = m_screenHeight;
                    sendResize = true;
                    reinit = true;
                }
            }
        }
        else
        {
            if (m_screenWidthMax < m_screenWidth || m_screenHeightMax < m_screenHeight)
            {
                m_screenWidthMax = m_screenWidth;
                m_screenHeightMax = m_screenHeight;
                reinit = true;
            }
        }

        // Marks that a resize pass ran, which enables updateScreenSize.
        m_screenSizeChanged = true;

        // Rebuilds UI screen values only when the landscape size grew past every size seen before.
        if (reinit)
        {
            CyviDor.GameCommonInfo.initGameUIScreen(this.uiRoot, true);
        }

        //check plane extent
        onScreenResizeInner(topLeftArea, false);
        // For each area object the inner call with includeChildren false refreshes only
        // centerArea's own widget anchors.
        onScreenResizeInner(topRightArea, false);
        onScreenResizeInner(bottomLeftArea, false);
        onScreenResizeInner(bottomRightArea, false);
        onScreenResizeInner(staticLayerArea, false);
        onScreenResizeInner(dynamicLayerArea, false);
        // The loading panel's whole hierarchy, including inactive widgets, has its anchors
        // refreshed.
        onScreenResizeInner(loadingPanel.gameObject, true);

        // Only passes that send the notification resize covers and the blur texture widget.
        if (sendResize)
        {
            if (m_coverList.Count > 0)
            {
                int idx = 0;
                int count = m_coverList.Count;
                for (; idx < count; ++idx)
                {
                    if (m_coverList[idx] == null)
                        continue;
                    // Pooled, currently hidden covers get the protected UI size so they fill the
                    // screen when reused; covers attached to windows live in m_coverMap and are
                    // not resized here.
                    m_coverList[idx].width = CyviDor.GameCommonInfo.GAME_UI_WIDTH_PROTECT;
                    m_coverList[idx].height = CyviDor.GameCommonInfo.GAME_UI_HEIGHT_PROTECT;
                }
            }

            // The blur display widget is resized to the same protected size.
            if (m_screenRenderer != null)
            {
                m_screenRenderer.uiTexture.width = CyviDor.GameCommonInfo.GAME_UI_WIDTH_PROTECT;
                m_screenRenderer.uiTexture.height = CyviDor.GameCommonInfo.GAME_UI_HEIGHT_PROTECT;
            }

            // Listeners receive SCREEN_RESIZE_NOTI after covers and the blur widget already have
            // their new size.
            CyviDor.ApplicationFacade.getInstance().SendNotification("SCREEN_RESIZE_NOTI");
        }
    }

    /// <summary>
    /// With includeChildren, every UIWidget under go, inactive ones too, recomputes its anchors;
    /// otherwise go is not read and only centerArea's UIWidget, if it has one, is updated.
    /// </summary>
    private void onScreenResizeInner(GameObject go, bool includeChildren)
    {
        if (includeChildren)
        {
            UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
            if (widgets != null && widgets.Length > 0)
            {
                int totalcount = widgets.Length;
                int index = 0;
                for (; index < totalcount; ++index)
                {
                    if (widgets[index] == null)
                        continue;

                    widgets[index].UpdateAnchors();
                }
            }
        }
        else
        {
            UIWidget centerWidget = this.centerArea.GetComponent<UIWidget>();
            if (centerWidget != null)
                centerWidget.UpdateAnchors();
        }
    }

    /// <summary>
    /// True once any resize pass has run; it is never cleared here.
    /// </summary>
    public bool isScreenSizeChanged()
    {
        return m_screenSizeChanged;
    }

    /// <summary>
    /// Reruns an unforced resize pass, but only after a first one has already happened.
    /// </summary>
    public void updateScreenSize()
    {
        if (m_screenSizeChanged == false)
            return;
        onScreenResize(false);
    }

    /// <summary>
    /// Asks Update for a forced resize pass on a frame in which the size stays the same.
    /// </summary>
    public void flagRefreshScreenSize()
    {
        m_refreshScreenSize = true;
    }

    // init the wrapper.
    public void init()
    {
        // Cover pools exist only with a stretchCover template; without it every cover method
        // returns early.
        if (this.stretchCover != null)
        {
            m_coverList = new List<UISpriteWrapper>();
            m_coverMap = new Dictionary<GameObject, UISpriteWrapper>();
        }
        m_mainPanel = this.uiRoot.GetComponent<UIPanel>();

        if (blockPanel != null)
        {
            // The block panel draws at the Block layer priority and starts hidden until
            // disableGlobalEvent shows it.
            blockPanel.usePanelPriority = true;
            blockPanel.panelPriority = (int)CyviDor.CommonEnumDefine.WindowLayerIndex.Block;
            blockPanel.localDepth = 0;

            blockPanel.gameObject.SetActive(false);
        }

        if (dynamicNumberPanel != null)
        {
            // The dynamic number panel gets priority 1 and local depth one below
            // UIPanel.PanelPriorityBase.
            dynamicNumberPanel.usePanelPriority = true;
            dynamicNumberPanel.panelPriority = 1;
            dynamicNumberPanel.localDepth = UIPanel.PanelPriorityBase - 1;
        }

        if (loadingPanel != null)
        {
            loadingPanel.usePanelPriority = true;
            // The loading panel's priority is one past the Quit layer, with local depth one below
            // PanelPriorityBase.
            loadingPanel.panelPriority = (int)(CyviDor.CommonEnumDefine.WindowLayerIndex.Quit + 1);
            loadingPanel.localDepth = UIPanel.PanelPriorityBase - 1;
        }

        m_uiLayerInfoMap = new Dictionary<CyviDor.CommonEnumDefine.WindowLayerIndex,UILayerInfo>();

        m_textureRendererFreeList = new List<UITextureRenderer>();

        // Must follow the layer map's creation, because prepareScreenTexture calls showWindow and
        // hideWindow, which read m_uiLayerInfoMap.
        prepareScreenTexture();
    }

    public void showVersionLabel(bool bShow)
    {
    }

    /// <summary>
    /// Only toggles the loading panel's active state; nothing counts nested show calls, so one hide
    /// undoes any number of shows.
    /// </summary>
    public void showSimpleLoading()
    {
        if (loadingPanel != null)
        {
            loadingPanel.gameObject.SetActive(true);
        }
    }

    public void hideSimpleLoading()
    {
        if (loadingPanel != null)
        {
            loadingPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Releases one owner's block. The owner is removed even while LOCK_UI_EVENT is set, but then
    /// the panel is left as it is; otherwise it hides once no owner remains. An owner that
    /// removeUser does not accept changes nothing.
    /// </summary>
    public void enableGlobalEvent(object user)
    {
        if (m_blockUsers.removeUser(user))
        {
            if (CyviDor.GlobalStateCenter.getInstance().getGlobalStateBool(CyviDor.GlobalStateCenter.StateType.LOCK_UI_EVENT))
                return;
            if (m_blockUsers.hasUser() == false)
            {
                if (blockPanel != null)
                {
                    blockPanel.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Adds an owner and, when addUser accepts it, shows the block panel, unless LOCK_UI_EVENT is
    /// set, in which case the owner is recorded but the panel is not touched.
    /// </summary>
    public void disableGlobalEvent(object user)
    {
        if (m_blockUsers.addUser(user))
        {
            if (CyviDor.GlobalStateCenter.getInstance().getGlobalStateBool(CyviDor.GlobalStateCenter.StateType.LOCK_UI_EVENT))
                return;
            if (blockPanel != null)
            {
                blockPanel.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Drops every owner and hides the panel regardless of LOCK_UI_EVENT.
    /// </summary>
    public void resetGlobalEventState()
    {
        m_blockUsers.clearUsers();

        if (blockPanel != null)
        {
            blockPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reads the panel's own active flag; with no block panel, events count as enabled.
    /// </summary>
    public bool isGlobalEventEnabled()
    {
        if (blockPanel != null)
        {
            return !blockPanel.gameObject.activeSelf;
        }
        return true;
    }

    /// <summary>
    /// dig whether mouse is hit on UI element.
    /// when only the UIRoot itself is hit, it does not count as covered.
    /// </summary>
    public bool isUICovered()
    {
        // UICamera's ray hit is read up to twice; a null hit or a hit on the root object counts as
        // not covered.
        if (UICamera.getRayHitObject() != null && UICamera.getRayHitObject().Equals(this.uiRoot.gameObject) == false)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same test, but a hit on without also counts as not covered.
    /// </summary>
    public bool isUICovered(GameObject without)
    {
        if (UICamera.getRayHitObject() != null && UICamera.getRayHitObject().Equals(this.uiRoot.gameObject) == false 
            && UICamera.getRayHitObject().Equals(without) == false)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each getter loads the config values on first use, so the results never change after that.
    /// </summary>
    public float getButtonScalePercent() 
    {
        initButtonScale();
        return m_buttonScalePercent;
    }

    public float getButtonScaleDuration()
    {
        initButtonScale();
        return m_buttonScaleDuration;
    }

    public float getUIBlurDuration()
    {
        initButtonScale();
        return m_uiBlurDuration;
    }

    public float getUIBlurSize()
    {
        initButtonScale();
        return m_uiBlurSize;
    }

    public int getUIBlurLevel()
    {
        initButtonScale();
        return m_uiBlurLevel;
    }

    // get button scale info from global data configure
    protected void initButtonScale()
    {
        // Example: a value list of 83, 200, 300, 300, 1 gives scale 0.83, scale duration 0.2 s,
        // blur duration 0.3 s, blur size 3.0 and one blur iteration. Missing trailing entries, or
        // a missing config, keep the field defaults.
        if (m_initButtonScale == true)
            return;
        m_initButtonScale = true;

        CyviDor.ConstConfigData constConfig = CyviDor.ConfigDataManagerCenter.getConstConfig(20);
        if (constConfig != null)
        {
            List<int> valueList = constConfig.getValueList();
            if (valueList.Count > 0)
            {
                m_buttonScalePercent = valueList[0] * 0.01f;
            }

            if (valueList.Count > 1)
            {
                m_buttonScaleDuration = valueList[1] * 0.001f;
            }

            if (valueList.Count > 2)
            {
                m_uiBlurDuration = valueList[2] * 0.001f;
            }

            if (valueList.Count > 3)
            {
                m_uiBlurSize = valueList[3] * 0.01f;
            }

            if (valueList.Count > 4)
            {
                m_uiBlurLevel = valueList[4];
            }
        }
    }

    /// <summary>
    /// Plays a full-screen movie and returns whether it started. With bSkipMovies the callback runs
    /// at once and false is returned; an empty path returns false with no callback. A movie already
    /// tracked is completed first, which runs its callback.
    /// </summary>
    public bool playMovie(string name, bool canSkip = true, float time = 0.0f, UIStatic.UIDelegate<string> callback = null)
    {
        if (CyviDor.GameCommonInfo.bSkipMovies)
        {
            if (callback != null) callback(name);
            return false;
        }

        string path = CyviDor.ResourcePath.getMoviePath(name);
        if (string.IsNullOrEmpty(path))
        {
            return false;
        }
        if (string.IsNullOrEmpty(m_movieName) == false)
        {
            onMovieComplete();
        }
        m_movieName = name;
        m_movieTimeTotal = time;
        m_movieTimeCount = 0.0f;
        m_movieCanSkip = canSkip;
        // A callback is kept only for a positive time; a missing callback is replaced by the empty
        // default so onMovieUpdate still tracks the timeout. With time 0 no callback is kept and
        // none is ever called.
        m_movieCallback = m_movieTimeTotal > 0.0f ? (callback != null ? callback : onDefaultMovieComplete) : null;
        // Skippable movies use CancelOnInput, others hide the controls; Fill scales the movie to
        // the screen over a black background.
        if (Handheld.PlayFullScreenMovie(path, Color.black,
            m_movieCanSkip ? FullScreenMovieControlMode.CancelOnInput : FullScreenMovieControlMode.Hidden,
            FullScreenMovieScalingMode.Fill) == false)
        {
            // On failure the state is reset and the given callback is not called.
            onMovieEnd();
            return false;
        }
        return true;
    }

    protected void onDefaultMovieComplete(string movieName)
    {
    }

    /// <summary>
    /// Example with time 5: a skippable movie completes on the second update after it starts, since
    /// the first adds the delta and the second sees a positive count; a non-skippable one completes
    /// when the summed deltas reach 5.
    /// </summary>
    protected void onMovieUpdate(float deltaTime, bool mouseDown)
    {
        if (m_movieCallback == null)
            return;
        if (m_movieCanSkip == true && m_movieTimeCount > 0.0f)
        {
            onMovieComplete();
            return;
        }
        m_movieTimeCount += deltaTime;
        if (m_movieTimeCount >= m_movieTimeTotal)
        {
            onMovieComplete();
        }
    }

    protected void onMovieComplete()
    {
        if (string.IsNullOrEmpty(m_movieName) == false && m_movieCallback != null)
        {
            // The state is reset before the callback is invoked, so a callback that starts another
            // movie is not wiped by onMovieEnd's reset.
            UIStatic.UIDelegate<string> callback = m_movieCallback;
            string movieName = m_movieName;
            onMovieEnd();
            callback(movieName);
            return;
        }
        // Without a name or callback it only resets state.
        onMovieEnd();
    }

    /// <summary>
    /// Clears all movie state; the null callback turns onMovieUpdate off.
    /// </summary>
    protected void onMovieEnd()
    {
        m_movieName = string.Empty;
        m_movieTimeCount = 0.0f;
        m_movieTimeTotal = 0.0f;
        m_movieCanSkip = false;
        m_movieCallback = null;
    }

    /// <summary>
    /// True while the mouse is held as tracked by Update.
    /// </summary>
    public bool isMouseDown()
    {
        return m_checkMouse;
    }

    /// <summary>
    /// Returns true only on frames where the held mouse moved or was just pressed; then pos
    /// receives the screen position converted to world space by the UI camera, and on false pos is
    /// left unchanged.
    /// </summary>
    public bool getCachedMouseWorldPosition(ref Vector3 pos)
    {
        if (false == m_checkMouse || m_cachedMousePositionChange == false)
        {
            return false;
        }
        pos = m_cachedMousePosition;
        pos = this.uiCamera.cachedCamera.ScreenToWorldPoint(pos);
        return true;
    }

    //show the ui
    public UIPanel createLayer(bool dynamic, int priority, int depth, string layerName)
    {
        // The panel is created without a parent and then placed under the dynamic or static area
        // by showUI, which also copies that area's layer and resets scale.
        UIPanel p = NGUITools.AddChild<UIPanel>(null);
        if (dynamic)
        {
            showDynamicUI(p.gameObject);
        }
        else
        {
            showStaticUI(p.gameObject);
        }
        // showUI keeps the new panel's position, so it is put at the world origin explicitly.
        p.transform.position = Vector3.zero;
        p.usePanelPriority = true;
        p.panelPriority = priority;
        p.localDepth = depth;
        p.name = layerName;
        return p;
    }

    public void showDynamicUI(GameObject ui, int offsetX = 0, int offsetY = 0)
    {
        showUI(ui, this.dynamicLayerArea, offsetX, offsetY);
    }

    public void showStaticUI(GameObject ui, int offsetX = 0, int offsetY = 0)
    {
        showUI(ui, this.staticLayerArea, offsetX, offsetY);
    }

    /// <summary>
    /// Converts the screen mouse position to world space with the UI camera, then to UI pixel
    /// coordinates via UIWrapperLayout.
    /// </summary>
    public Vector2 getMouseClickUIPosition()
    {
        Vector3 pos = this.uiCamera.camera.ScreenToWorldPoint(Input.mousePosition);
        return UIWrapperLayout.instance.globalToPixel(pos);
    }

    /// <summary>
    /// Same conversion, stopping at world space.
    /// </summary>
    public Vector3 getMouseClickUIPositionGlobal()
    {
        Vector3 pos = this.uiCamera.camera.ScreenToWorldPoint(Input.mousePosition);
        return pos;
    }

    /// <summary>
    /// Clamps a box whose top-left corner sits at the mouse so it stays inside the UI rectangle
    /// centred on the origin. Example with GAME_UI_WIDTH 1280: half is 640, so a mouse x of 600
    /// with objWidth 100 would reach 700 and is moved to 540.
    /// </summary>
    public Vector2 adjustPostionWithInScreen(float objWidth, float objHeight)
    {
        float halfUIWidth = CyviDor.GameCommonInfo.GAME_UI_WIDTH * 0.5f;
        float halfUIHeight = CyviDor.GameCommonInfo.GAME_UI_HEIGHT * 0.5f;
        Vector3 pos = Input.mousePosition;
        pos = uiCamera.cachedCamera.ScreenToWorldPoint(pos);
        pos = UIWrapperLayout.instance.globalToPixel(pos);
        
        if (pos.x < -halfUIWidth)
        {
            pos.x = -halfUIWidth;
        }
        else if (pos.x + objWidth > halfUIWidth)
        {
            pos.x = halfUIWidth - objWidth;
        }

        // The box hangs downward from pos.y. Example with GAME_UI_HEIGHT 720: half is 360; a mouse
        // y of -200 with objHeight 200 would bottom out at -400 and is raised to -160.
        if (pos.y - objHeight < -halfUIHeight)
        {
            pos.y = -halfUIHeight + objHeight;
        }
        else if (pos.y > halfUIHeight)
        {
            pos.y = halfUIHeight;
        }

        // The result is written to the shared m_mousePos field and returned as a Vector2 value.
        m_mousePos.x = pos.x;
        m_mousePos.y = pos.y;

        return m_mousePos;
    }

    /// <summary>
    /// show dynamic number, the handle is controlled by system only, please do not call it by yourself.
    /// </summary>
    public void showDynamicNumber(GameObject ui, int offsetX = 0, int offsetY = 0)
    {
        // When no dynamicNumberPanel was assigned, a static layer at the Navigation priority is
        // created; an assigned one keeps the priority 1 that init gave it.
        if (dynamicNumberPanel == null)
        {
            dynamicNumberPanel = createLayer(false, (int)CyviDor.CommonEnumDefine.WindowLayerIndex.Navigation, 0, "DynamicNumber");
        }
        showUI(ui, dynamicNumberPanel.gameObject, offsetX, offsetY);
    }

    public void showPopup(GameObject ui, int offsetX = 0, int offsetY = 0)
    {
        // The popup layer is created on first use at the Popup priority.
        if (m_popupPanel == null)
        {
            m_popupPanel = createLayer(false, (int)CyviDor.CommonEnumDefine.WindowLayerIndex.Popup, 0, "Popup");
        }
        showUI(ui, m_popupPanel.gameObject, offsetX, offsetY);
    }

    /// <summary>
    /// Each prompt getter creates its layer on the first call at the named priority with depth 0
    /// and returns the same panel after that.
    /// </summary>
    public UIPanel getUnderPromptPanel()
    {
        if (m_underPromptPanel == null)
        {
            m_underPromptPanel = createLayer(false, (int)CyviDor.CommonEnumDefine.WindowLayerIndex.UnderPrompt, 0, "UnderPrompt");
        }
        return m_underPromptPanel;
    }

    public void showUnderPrompt(GameObject ui, int offsetX = 0, int offsetY = 0)
    {
        // Under-prompt, prompt and up-prompt content is reset to the panel origin before offsets
        // apply.
        showUI(ui, getUnderPromptPanel().gameObject, offsetX, offsetY, true);
    }

    public UIPanel getPromptPanel()
    {
        if (m_promptPanel == null)
        {
            m_promptPanel = createLayer(false, (int)CyviDor.CommonEnumDefine.WindowLayerIndex.Prompt, 0, "Prompt");
        }
        return m_promptPanel;
    }

    public void showPrompt(GameObject ui, int offsetX = 0, int offsetY = 0)
    {
        showUI(ui, getPromptPanel().gameObject, offsetX, offsetY, true);
    }

    public UIPanel getUpPromptPanel()
    {
        if (m_upPromptPanel == null)
        {
            m_upPromptPanel = createLayer(false, (int)CyviDor.CommonEnumDefine.WindowLayerIndex.UpPrompt, 0, "UpPrompt");
        }
        return m_upPromptPanel;
    }

    public void showUpPrompt(GameObject ui, int offsetX = 0, int offsetY = 0)
    {
        showUI(ui, getUpPromptPanel().gameObject, offsetX, offsetY, true);
    }

    public UIPanel getFloatPromptPanel()
    {
        if (m_floatPromptPanel == null)
        {
            // The float prompt layer shares the Prompt priority but uses local depth 50, and its
            // content keeps its own position unless offsets are given.
            m_floatPromptPanel = createLayer(false, (int)CyviDor.CommonEnumDefine.WindowLayerIndex.Prompt, 50, "FloatPrompt");
        }
        return m_floatPromptPanel;
    }

    public void showFloatPrompt(GameObject ui, int offsetX = 0, int offsetY = 0)
    {
        showUI(ui, getFloatPromptPanel().gameObject, offsetX, offsetY);
    }

    /// <summary>
    /// Guide and background layers follow the same lazy pattern; their content keeps its position
    /// unless offsets are given.
    /// </summary>
    public UIPanel getGuidePanel()
    {
        if (m_guidePanel == null)
        {
            m_guidePanel = createLayer(false, (int)CyviDor.CommonEnumDefine.WindowLayerIndex.Guide, 0, "Guide");
        }
        return m_guidePanel;
    }

    public void showGuide(GameObject ui, int offsetX = 0, int offsetY = 0)
    {
        showUI(ui, getGuidePanel().gameObject, offsetX, offsetY);
    }

    public UIPanel getBackgroundPanel()
    {
        if (m_backgroundPanel == null)
        {
            m_backgroundPanel = createLayer(false, (int)CyviDor.CommonEnumDefine.WindowLayerIndex.Background, 0, "Background");
        }
        return m_backgroundPanel;
    }

    public void showBackgroundUI(GameObject ui, int offsetX = 0, int offsetY = 0)
    {
        showUI(ui, getBackgroundPanel().gameObject, offsetX, offsetY);
    }

    public void showNavigation(GameObject ui, UIWidget.Pivot uiArea, int offsetX = 0, int offsetY = 0)
    {
        // Navigation content is always reset to the area origin before the offsets apply.
        showUI(ui, uiArea, offsetX, offsetY, true);
    }

    //show ui
    public void showUI(GameObject ui, UIWidget.Pivot uiArea, int offsetX = 0, int offsetY = 0, bool resetPos = false)
    {
        // Corner pivots pick the matching area; every other pivot, including Top, Left, Right and
        // Bottom, falls through to the centre area.
        switch (uiArea)
        {
            case UIWidget.Pivot.TopLeft:
                {
                    this.showUI(ui, this.topLeftArea, offsetX, offsetY, resetPos);
                }
                break;
            case UIWidget.Pivot.TopRight:
                {
                    this.showUI(ui, this.topRightArea, offsetX, offsetY, resetPos);
                }
                break;
            case UIWidget.Pivot.BottomLeft:
                {
                    this.showUI(ui, this.bottomLeftArea, offsetX, offsetY, resetPos);
                }
                break;
            case UIWidget.Pivot.BottomRight:
                {
                    this.showUI(ui, this.bottomRightArea, offsetX, offsetY, resetPos);
                }
                break;

            default:
            case UIWidget.Pivot.Center:
                {
                    this.showUI(ui, this.centerArea, offsetX, offsetY, resetPos);
                }
                break;
        }
    }

    public void showUI(GameObject ui, GameObject parent, int offsetX = 0, int offsetY = 0, bool resetPos = false)
    {
        // The UI takes the parent's layer across its whole hierarchy, so the camera that draws the
        // parent draws it too.
        NGUITools.SetLayer(ui, parent.layer);
        ui.transform.parent = parent.transform;
        ui.transform.localScale = Vector3.one;

        if (resetPos)
        {
            ui.transform.localPosition = Vector3.zero;
        }

        // Offsets replace x and y only when one is non-zero, leaving z alone; both zero keep the
        // current position. Example: offset (10, 0) on an object at (5, 50) gives (10, 0).
        if (offsetX != 0 || offsetY != 0)
        {
            Vector3 uipos = ui.transform.localPosition;
            uipos.x = offsetX;
            uipos.y = offsetY;
            ui.transform.localPosition = uipos;
        }

        ui.SetActive(true);
    }

    public void hideUI(GameObject ui)
    {
        ui.SetActive(false);
    }

    public void showWindow(GameObject window, UIWidget.Pivot uiArea, CyviDor.CommonEnumDefine.WindowLayerIndex depth, bool modeWindow, float modeAlpha = 0.0f, int offsetX = 0, int offsetY = 0)
    {
        // Same corner mapping as showUI; unlisted pivots go to the centre area.
        switch (uiArea)
        {
            case UIWidget.Pivot.TopLeft:
                {
                    this.showWindow(window, this.topLeftArea, depth, modeWindow, modeAlpha, offsetX, offsetY);
                }
                break;
            case UIWidget.Pivot.TopRight:
                {
                    this.showWindow(window, this.topRightArea, depth, modeWindow, modeAlpha, offsetX, offsetY);
                }
                break;
            case UIWidget.Pivot.BottomLeft:
                {
                    this.showWindow(window, this.bottomLeftArea, depth, modeWindow, modeAlpha, offsetX, offsetY);
                }
                break;
            case UIWidget.Pivot.BottomRight:
                {
                    this.showWindow(window, this.bottomRightArea, depth, modeWindow, modeAlpha, offsetX, offsetY);
                }
                break;

            default:
            case UIWidget.Pivot.Center:
                {
                    this.showWindow(window, this.centerArea, depth, modeWindow, modeAlpha, offsetX, offsetY);
                }
                break;
        }
    }

    public void showWindow(UIWrapper window, UIWidget.Pivot uiArea, CyviDor.CommonEnumDefine.WindowLayerIndex depth, bool modeWindow, float modeAlpha = 0.0f, int offsetX = 0, int offsetY = 0)
    {
        switch (uiArea)
        {
            case UIWidget.Pivot.TopLeft:
                {
                    this.showWindow(window, this.topLeftArea, depth, modeWindow, modeAlpha, offsetX, offsetY);
                }
                break;
            case UIWidget.Pivot.TopRight:
                {
                    this.showWindow(window, this.topRightArea, depth, modeWindow, modeAlpha, offsetX, offsetY);
                }
                break;
            case UIWidget.Pivot.BottomLeft:
                {
                    this.showWindow(window, this.bottomLeftArea, depth, modeWindow, modeAlpha, offsetX, offsetY);
                }
                break;
            case UIWidget.Pivot.BottomRight:
                {
                    this.showWindow(window, this.bottomRightArea, depth, modeWindow, modeAlpha, offsetX, offsetY);
                }
                break;

            default:
            case UIWidget.Pivot.Center:
                {
                    this.showWindow(window, this.centerArea, depth, modeWindow, modeAlpha, offsetX, offsetY);
                }
                break;
        }
    }

    public void showWindow(GameObject window, GameObject parent, CyviDor.CommonEnumDefine.WindowLayerIndex layerIndex, bool modeWindow, float modeAlpha = 0.0f, int offsetX = 0, int offsetY = 0)
    {
        // The GameObject overloads pass no wrapper or panel, so showWindowInner and
        // hideWindowInner search the object's hierarchy for panels.
        showWindowInner(window, null, null, parent, layerIndex, modeWindow, modeAlpha, offsetX, offsetY);
    }

    public void showWindow(UIPanel window, GameObject parent, CyviDor.CommonEnumDefine.WindowLayerIndex layerIndex, bool modeWindow, float modeAlpha = 0.0F, int offsetX = 0, int offsetY = 0)
    {
        // The panel overloads treat the window as a single panel with one depth.
        showWindowInner(window.gameObject, null, window, parent, layerIndex, modeWindow, modeAlpha, offsetX, offsetY);
    }

    public void showWindow(UIWrapper window, GameObject parent, CyviDor.CommonEnumDefine.WindowLayerIndex layerIndex, bool modeWindow, float modeAlpha = 0.0f, int offsetX = 0, int offsetY = 0)
    {
        // The wrapper overloads use the wrapper's cached childPanels and its pivot-based
        // placement.
        showWindowInner(window.gameObject, window, null, parent, layerIndex, modeWindow, modeAlpha, offsetX, offsetY);
    }

    public void hideWindow(GameObject window, CyviDor.CommonEnumDefine.WindowLayerIndex layerIndex, bool modeWindow)
    {
        hideWindowInner(window, null, null, layerIndex, modeWindow);
    }

    public void hideWindow(UIPanel window, CyviDor.CommonEnumDefine.WindowLayerIndex layerIndex, bool modeWindow)
    {
        hideWindowInner(window.gameObject, null, window, layerIndex, modeWindow);
    }

    public void hideWindow(UIWrapper window, CyviDor.CommonEnumDefine.WindowLayerIndex layerIndex, bool modeWindow)
    {
        hideWindowInner(window.gameObject, window, null, layerIndex, modeWindow);
    }

    //interface function
    protected void showWindowInner(GameObject window, UIWrapper windowWrapper, UIPanel windowPanel, GameObject parent, CyviDor.CommonEnumDefine.WindowLayerIndex layerIndex, bool modeWindow, float modeAlpha = 0.0f, int offsetX = 0, int offsetY = 0)
    {
        // Reparents under the area, copies its layer and resets scale before any depth is
        // assigned.
        NGUITools.SetLayer(window, parent.layer);
        window.transform.parent = parent.transform;
        window.transform.localScale = Vector3.one;

        // Without a wrapper the offsets become the local position with z 0; with one, sortWindow
        // sets the wrapper's x and y from its pivot plus the offsets.
        if (windowWrapper == null)
        {
            window.transform.localPosition = new Vector3(offsetX, offsetY, 0.0f);
        }
        else
        {
            sortWindow(windowWrapper, offsetX, offsetY);
        }

        // Only a wrapper whose child panel cache is initialised takes this path; through the
        // overloads here, an uninitialised wrapper falls through to the hierarchy search, since no
        // panel is passed with it.
        if (windowWrapper != null && windowWrapper.cacheInitialized)
        {
            UILayerInfo info = null;
            if (m_uiLayerInfoMap.ContainsKey(layerIndex) == false)
            {
                info = new UILayerInfo();
                info.layerIndex = layerIndex;
                info.minDepth = 0;
                info.maxDepth = -1;
                m_uiLayerInfoMap.Add(layerIndex, info);
            }
            else
            {
                info = m_uiLayerInfoMap[layerIndex];
            }

            // Each show opens a new slot: an empty layer (max -1, min 0) starts at 0, otherwise
            // one above the current max. Example: the first window gets 0, the next 1.
            if (info.maxDepth < info.minDepth)
            {
                info.maxDepth = info.minDepth;
            }
            else
            {
                ++info.maxDepth;
            }
            
            int baseDepth = info.maxDepth;

            // Example with baseDepth 3 and child panels dynamic, static with originLocalDepth 2,
            // dynamic: they get 3, 5 and 4, and maxDepth becomes the larger of 3+3-1 and 5, so 5.
            int dynamicCount = 0;
            int staticMaxDepth = 0;

            int count = windowWrapper.childPanels.Count;
            for (int i = 0; i < count; ++i)
            {
                if (windowWrapper.childPanels[i].localDepthDynamicSort)
                {
                    windowWrapper.childPanels[i].localDepth = baseDepth + dynamicCount;
                    ++dynamicCount;
                }
                else
                {
                    windowWrapper.childPanels[i].localDepth = baseDepth + windowWrapper.childPanels[i].originLocalDepth;
                    staticMaxDepth = System.Math.Max(staticMaxDepth, windowWrapper.childPanels[i].localDepth);
                }

                if (info.panels.Contains(windowWrapper.childPanels[i]) == false)
                {
                    info.panels.Add(windowWrapper.childPanels[i]);
                }
            }

            // The reserved range covers one slot per child panel even when static panels sit
            // lower.
            info.maxDepth = System.Math.Max(baseDepth + count - 1, staticMaxDepth);
        }
        else if (windowPanel != null)
        {
            UILayerInfo info = null;
            if (m_uiLayerInfoMap.ContainsKey(layerIndex) == false)
            {
                info = new UILayerInfo();
                info.layerIndex = layerIndex;
                info.minDepth = 0;
                info.maxDepth = -1;

                m_uiLayerInfoMap.Add(layerIndex, info);
            }
            else
            {
                info = m_uiLayerInfoMap[layerIndex];
            }

            if (info.maxDepth < info.minDepth)
            {
                info.maxDepth = info.minDepth;
            }
            else
            {
                ++info.maxDepth;
            }
            
            // A lone panel takes the new slot itself and maxDepth stays on it.
            int depth = info.maxDepth;

            if (info.panels.Contains(windowPanel) == false)
            {
                info.panels.Add(windowPanel);
            }

            windowPanel.localDepth = depth;
            info.maxDepth = depth;
        }
        else
        {
            // A window without any UIPanel leaves the layer info untouched.
            UIPanel[] panels = window.GetComponentsInChildren<UIPanel>(true);
            if (panels != null && panels.Length > 0)
            {
                UILayerInfo info = null;
                if (m_uiLayerInfoMap.ContainsKey(layerIndex) == false)
                {
                    info = new UILayerInfo();
                    info.layerIndex = layerIndex;
                    info.minDepth = 0;
                    info.maxDepth = -1;

                    m_uiLayerInfoMap.Add(layerIndex, info);
                }
                else
                {
                    info = m_uiLayerInfoMap[layerIndex];
                }

                if (info.maxDepth < info.minDepth)
                {
                    info.maxDepth = info.minDepth;
                }
                else
                {
                    ++info.maxDepth;
                }
                
                int depth = info.maxDepth;
                UIPanel panel = null;

                int dynamicRelatedPanelDepth = 0;
                int staticRelatedPanelMaxDepth = 0;

                int totalcount = panels.Length;
                for (int i = 0; i < totalcount; ++i)
                {
                    panel = panels[i];

                    // The window's own panel takes the new slot, panels marked for dynamic sorting
                    // take the following slots in hierarchy order, and other panels keep their
                    // depth. Example: slot 4 with two dynamic children gives 5 and 6; a static
                    // child at 10 makes maxDepth max(6, 10) = 10.
                    if (panel.gameObject == window)
                    {
                        panel.localDepth = depth;
                    }
                    else if (panel.localDepthDynamicSort)
                    {
                        ++dynamicRelatedPanelDepth;
                        panel.localDepth = depth + dynamicRelatedPanelDepth;
                    }
                    else
                    {
                        // Only the last static panel visited feeds the max, not necessarily the
                        // largest one.
                        staticRelatedPanelMaxDepth = panel.localDepth;
                    }

                    if (info.panels.Contains(panel) == false)
                    {
                        info.panels.Add(panel);
                    }
                }

                info.maxDepth = System.Math.Max(depth+dynamicRelatedPanelDepth, staticRelatedPanelMaxDepth);
            }
        }

        // The cover is attached before the window is activated, so both appear in the same frame.
        if (modeWindow)
        {
            showUICover(window.gameObject, modeAlpha);
        }

        window.SetActive(true);
    }

    /// <summary>
    /// Removes the cover, drops the window's panels from the layer and deactivates the window.
    /// maxDepth is recomputed only when a removed panel was at or above it, so lower gaps are not
    /// reused. Example: with panels at 0, 1 and 2, hiding the one at 2 sets max to 1, while hiding
    /// the one at 1 leaves max 2 and the next show gets 3.
    /// </summary>
    protected void hideWindowInner(GameObject window, UIWrapper windowWrapper, UIPanel windowPanel, CyviDor.CommonEnumDefine.WindowLayerIndex layerIndex, bool modeWindow)
    {
        if (modeWindow)
        {
            hideUICover(window);
        }

        if (m_uiLayerInfoMap.ContainsKey(layerIndex))
        {
            UILayerInfo info = m_uiLayerInfoMap[layerIndex];
            bool needResort = false;
            
            if (windowWrapper != null && windowWrapper.cacheInitialized)
            {
                int count = windowWrapper.childPanels.Count;
                for(int i=0;i<count;++i)
                {
                    if (windowWrapper.childPanels[i].localDepth >= info.maxDepth)
                    {
                        needResort = true;
                    }

                    if (info.panels.Contains(windowWrapper.childPanels[i]))
                    {
                        info.panels.Remove(windowWrapper.childPanels[i]);
                    }
                }
            }
            else if (windowPanel != null)
            {
                if (windowPanel.localDepth >= info.maxDepth)
                {
                    needResort = true;
                }

                if (info.panels.Contains(windowPanel))
                {
                    info.panels.Remove(windowPanel);
                }
            }
            else
            {
                UIPanel[] panels = window.GetComponentsInChildren<UIPanel>(true);
                if (panels != null && panels.Length > 0)
                {
                    int totalcount = panels.Length;
                    int index = 0;
                    for (index = 0; index < totalcount; ++index)
                    {
                        if (panels[index].localDepth >= info.maxDepth)
                        {
                            needResort = true;
                        }
                        if (info.panels.Contains(panels[index]))
                        {
                            info.panels.Remove(panels[index]);
                        }
                    }
                }
            }

            if (needResort)
            {
                int panelCount = info.panels.Count;
                // With no panels left the max becomes -1, so the next show restarts at minDepth.
                info.maxDepth = -1;
                if (panelCount > 0)
                {
                    for (int i = panelCount - 1; i >= 0; --i )
                    {
                        if (info.panels[i].localDepth > info.maxDepth)
                            info.maxDepth = info.panels[i].localDepth;
                    }
                }
            }
        }

        // The window is deactivated even when its layer has no info.
        window.SetActive(false);
    }

    /// <summary>
    /// Sets the layer's enum value as panel priority on every panel of the window, using the
    /// wrapper cache when ready and a hierarchy search otherwise; local depths are not changed.
    /// </summary>
    public void resetWindowPriority(GameObject window, UIWrapper windowWrapper, CyviDor.CommonEnumDefine.WindowLayerIndex index)
    {
        if (window == null)
            return;

        if (windowWrapper != null && windowWrapper.cacheInitialized)
        {
            int count = windowWrapper.childPanels.Count;
            for (int i = 0; i < count; ++i)
            {
                windowWrapper.childPanels[i].usePanelPriority = true;
                windowWrapper.childPanels[i].panelPriority = (int)index;
            }
        }
        else
        {
            UIPanel[] panels = window.GetComponentsInChildren<UIPanel>(true);
            if (panels != null && panels.Length > 0)
            {
                int totalcount = panels.Length;
                int panelIndex = 0;
                for (panelIndex = 0; panelIndex < totalcount; ++panelIndex)
                {
                    panels[panelIndex].usePanelPriority = true;
                    panels[panelIndex].panelPriority = (int)index;
                }
            }
        }
    }

    /// <summary>
    /// Empties the four corner areas, the centre area, the dynamic layer, the dynamic number and
    /// background panels, then returns all covers to the pool. The static area and the lazily made
    /// prompt, popup and guide panels keep their children.
    /// </summary>
    public void destroyUIs()
    {
        destroyChildUIs(this.centerArea);
        destroyChildUIs(this.topLeftArea);
        destroyChildUIs(this.topRightArea);
        destroyChildUIs(this.bottomLeftArea);
        destroyChildUIs(this.bottomRightArea);

        destroyChildUIs(this.dynamicLayerArea);
        if (this.dynamicNumberPanel != null)
        {
            destroyChildUIs(this.dynamicNumberPanel.gameObject);
        }

        if (this.m_backgroundPanel != null)
        {
            destroyChildUIs(this.m_backgroundPanel.gameObject);
        }

        clearUICover();
    }

    /// <summary>
    /// A narrower clear: only the dynamic layer and background panel, plus covers.
    /// </summary>
    public void clearUIs()
    {
        destroyChildUIs(this.dynamicLayerArea);
        if (this.m_backgroundPanel != null)
        {
            destroyChildUIs(this.m_backgroundPanel.gameObject);
        }
        clearUICover();
    }

    /// <summary>
    /// Places the wrapper by its pivot with no extra offset, via sortWindow.
    /// </summary>
    public void move2Center(UIWrapper wrapper)
    {
        sortWindow(wrapper);
    }

    //private functions
    protected void destroyChildUIs(GameObject parent)
    {
        // DetachChildren unparents the children; it does not destroy them.
        if (parent != null)
            parent.transform.DetachChildren();
    }

    /// <summary>
    /// Positions a wrapper so its rectangle is centred on the parent's origin, then adds the
    /// offsets. Example: a TopLeft pivot at 200x100 gives x -100 and y 50, so the box spans
    /// -100..100 and -50..50. Halves are truncated toward zero, so width 201 gives -100.
    /// </summary>
    protected void sortWindow(UIWrapper uiWrapper, int offsetX = 0, int offsetY = 0)
    {
        if (uiWrapper != null)
        {
            int ofsetX = 0;
            int ofsetY = 0;
            switch (uiWrapper.pivot)
            {
                case UIWidget.Pivot.TopLeft:
                    {
                        ofsetX = -(int)(uiWrapper.width * 0.5f);
                        ofsetY = (int)(uiWrapper.height * 0.5f);
                    }
                    break;
                case UIWidget.Pivot.Top:
                    {
                        ofsetX = 0;
                        ofsetY = (int)(uiWrapper.height * 0.5f);
                    }
                    break;
                case UIWidget.Pivot.TopRight:
                    {
                        ofsetX = (int)(uiWrapper.width * 0.5f);
                        ofsetY = (int)(uiWrapper.height * 0.5f);
                    }
                    break;
                case UIWidget.Pivot.Left:
                    {
                        ofsetX = -(int)(uiWrapper.width * 0.5f);
                        ofsetY = 0;
                    }
                    break;
                case UIWidget.Pivot.Center:
                    {
                        ofsetX = 0;
                        ofsetY = 0;
                    }
                    break;
                case UIWidget.Pivot.Right:
                    {
                        ofsetX = (int)(uiWrapper.width * 0.5f);
                        ofsetY = 0;
                    }
                    break;
                case UIWidget.Pivot.BottomLeft:
                    {
                        ofsetX = -(int)(uiWrapper.width * 0.5f);
                        ofsetY = -(int)(uiWrapper.height * 0.5f);
                    }
                    break;
                case UIWidget.Pivot.Bottom:
                    {
                        ofsetX = 0;
                        ofsetY = -(int)(uiWrapper.height * 0.5f);
                    }
                    break;
                case UIWidget.Pivot.BottomRight:
                    {
                        ofsetX = (int)(uiWrapper.width * 0.5f);
                        ofsetY = -(int)(uiWrapper.height * 0.5f);
                    }
                    break;
            }

            uiWrapper.x = ofsetX+offsetX;
            uiWrapper.y = ofsetY+offsetY;
        }
    }

    //cover interface
    public void showUICover(GameObject go, float modeAlpha = 0.0f)
    {
        // Without a stretchCover template nothing happens. A missing atlas is filled with the
        // common atlas before the first cover is used.
        if (stretchCover == null)
            return;
        if (stretchCover.atlas == null)
        {
            stretchCover.atlas = CyviDor.GameCommonRes.instance.atlas_common0;
        }

        UISpriteWrapper sub = null;
        // A window that already has a cover keeps it; the cover is shown again with the new alpha.
        if (m_coverMap.ContainsKey(go))
        {
            sub = m_coverMap[go];
            sub.show();
            sub.localAlpha = modeAlpha;
        }
        else
        {
            if (m_coverList.Count > 0)
            {
                // A pooled cover is taken from the front of the list and moved under the window.
                sub = m_coverList[0];
                m_coverList.RemoveAt(0);
                sub.transform.parent = go.transform;
                sub.localDepth = ModeBackgroundDepth;
            }
            else
            {
                // With an empty pool a new cover is cloned from the template under the UI root and
                // then moved under the window.
                GameObject clone = UIWrapperHelper.instance.clone(stretchCover.gameObject, this.uiRoot.gameObject);
                sub = clone.GetComponent<UISpriteWrapper>();
                sub.transform.parent = go.transform;
                sub.transform.position = Vector3.zero;
                sub.localDepth = ModeBackgroundDepth;
            }
            sub.show();
            sub.localAlpha = modeAlpha;

            // World position is zeroed after parenting so the cover sits at the origin whatever
            // the window's placement.
            sub.transform.position = Vector3.zero;
            m_coverMap.Add(go, sub);
        }
    }

    /// <summary>
    /// Hides the window's cover, parks it under the UI root and returns it to the pool; a window
    /// without a cover is ignored.
    /// </summary>
    public void hideUICover(GameObject go)
    {
        if (stretchCover == null)
            return;

        if (m_coverMap.ContainsKey(go))
        {
            UISpriteWrapper sub = m_coverMap[go];
            sub.hide();
            sub.transform.parent = this.uiRoot.transform;

            m_coverMap.Remove(go);
            if (m_coverList.Contains(sub) == false)
            {
                m_coverList.Add(sub);
            }
        }
    }

    /// <summary>
    /// Returns every attached cover to the pool the same way hideUICover does, then empties the
    /// map.
    /// </summary>
    protected void clearUICover()
    {
        if (stretchCover == null)
            return;

        if (m_coverMap.Count > 0)
        {
            GameObject[] tmps = new GameObject[m_coverMap.Count];
            m_coverMap.Keys.CopyTo(tmps, 0);

            for (int i = 0; i < tmps.Length; i++)
            {
                UISpriteWrapper sub = m_coverMap[tmps[i]];
                sub.hide();
                sub.transform.parent = this.uiRoot.transform;

                if (m_coverList.Contains(sub) == false)
                {
                    m_coverList.Add(sub);
                }
            }
            m_coverMap.Clear();
            tmps = null;
        }
    }

    //drag
    public void setDragData(UIAtlas atlas, string spriteName, int width, int height)
    {
        //create drag layer
        if (m_dragPanel == null)
            m_dragPanel = createLayer(false, (int)CyviDor.CommonEnumDefine.WindowLayerIndex.DragDrop, 0, "DragDrop");

        // The drag layer and a sliced sprite inside it are created on first use and kept.
        if (imageWrapper == null)
        {
            imageWrapper = NGUITools.AddChild<UISpriteWrapper>(m_dragPanel.gameObject);
            imageWrapper.type = UIBasicSprite.Type.Sliced;
        }

        // A UICursor on the drag sprite makes it follow the mouse through the UI camera; an
        // existing component is reused without setting its camera.
        if (cursor == null)
        {
            cursor = imageWrapper.gameObject.GetComponent<UICursor>();
            if (cursor == null)
            {
                cursor = imageWrapper.gameObject.AddComponent<UICursor>();
                cursor.uiCamera = uiCamera.camera;
            }
        }
        
        // Positive sizes are applied; zero means the sprite's own size, read after the new sprite
        // is set; negative sizes leave the current size.
        if (width > 0)
            imageWrapper.width = width;
        if (height > 0)
            imageWrapper.height = height;

        imageWrapper.atlas = atlas;
        imageWrapper.spriteName = spriteName;

        if (width == 0)
            imageWrapper.width = imageWrapper.spriteWidth;
        if (height == 0)
            imageWrapper.height = imageWrapper.spriteHeight;
    }
    /// <summary>
    /// In clone mode a copy is placed in the drag layer and the original is untouched; otherwise
    /// the object itself moves there, with its parent and local position saved, and its depth
    /// raised by the drag panel's local depth.
    /// </summary>
    public Transform setDragData(GameObject go, bool clone)
    {
        if (m_dragPanel == null)
            m_dragPanel = createLayer(false, (int)CyviDor.CommonEnumDefine.WindowLayerIndex.DragDrop, 0, "DragDrop");

        if (clone)
        {
            m_cloneData = UIWrapperHelper.instance.clone(go, m_dragPanel.gameObject);

            return m_cloneData.transform;
        }
        else
        {
            m_moveData = go;
            m_moveParent = m_moveData.transform.parent;
            m_movePosition.x = m_moveData.transform.localPosition.x;
            m_movePosition.y = m_moveData.transform.localPosition.y;
            m_movePosition.z = m_moveData.transform.localPosition.z;

            m_moveData.transform.parent = m_dragPanel.transform;
            UIWrapperHelper.instance.adjustGameObjectDepth(m_moveData, m_dragPanel.localDepth);
            // Toggling the object off and on runs its disable and enable callbacks after the
            // reparenting.
            m_moveData.SetActive(false);
            m_moveData.SetActive(true);

            return m_moveData.transform;
        }
    }

    /// <summary>
    /// Undoes setDragData: clears the drag sprite, destroys any clone, and puts a moved object back
    /// at its saved parent and local position with the depth raise taken back. The saved parent
    /// reference is kept.
    /// </summary>
    public void destroyDragData()
    {
        // The layer is created here too, so the depth adjustment below has a panel to read.
        if (m_dragPanel == null)
            m_dragPanel = createLayer(false, (int)CyviDor.CommonEnumDefine.WindowLayerIndex.DragDrop, 0, "DragDrop");

        if (null != imageWrapper)
        {
            imageWrapper.atlas = null;
            imageWrapper.spriteName = string.Empty;
        }

        if (null != m_cloneData)
        {
            UIWrapperHelper.instance.destroy(m_cloneData, true, true);
            m_cloneData = null;
        }

        if (null != m_moveData)
        {
            m_moveData.transform.parent = m_moveParent;
            m_moveData.transform.localPosition = m_movePosition;
            UIWrapperHelper.instance.adjustGameObjectDepth(m_moveData, -m_dragPanel.localDepth);
            m_moveData = null;
        }
    }

    //texture renderer
    public UITextureRenderer requestTextureRenderer(int size = 512)
    {
        // A pooled renderer is preferred; with an empty pool a new one takes the next id.
        if (m_textureRendererFreeList.Count > 0)
        {
            return getFreeTextureRenderer(size, size);
        }

        return new UITextureRenderer(++m_textureRendererIdCount, size);
    }

    public UITextureRenderer requestTextureRenderer(int vw, int vh)
    {
        if (m_textureRendererFreeList.Count > 0)
        {
            return getFreeTextureRenderer(vw, vh);
        }

        return new UITextureRenderer(++m_textureRendererIdCount, vw, vh);
    }

    public UITextureRenderer requestTextureRenderer(Vector2 size)
    {
        if (m_textureRendererFreeList.Count > 0)
        {
            return getFreeTextureRenderer((int)size.x, (int)size.y);
        }

        return new UITextureRenderer(++m_textureRendererIdCount, size);
    }

    /// <summary>
    /// Precondition: the free list is not empty, which every request overload checks first. It
    /// scans from the newest entry for one whose size matches; if none does, the newest is removed
    /// and resized through reuse.
    /// </summary>
    public UITextureRenderer getFreeTextureRenderer(int vw, int vh)
    {
        UITextureRenderer renderer = null; 
        int count = m_textureRendererFreeList.Count;
        for (int i = count-1; i >= 0; --i)
        {
            if (m_textureRendererFreeList[i].isSizeMatch(vw, vh))
            {
                renderer = m_textureRendererFreeList[i];
                m_textureRendererFreeList.RemoveAt(i);
                return renderer;
            }
        }

        renderer = m_textureRendererFreeList[m_textureRendererFreeList.Count - 1];
        m_textureRendererFreeList.RemoveAt(m_textureRendererFreeList.Count-1);
        renderer.reuse(vw, vh);
        return renderer;
    }

    public void recycleTextureRenderer(UITextureRenderer renderer, bool destroyModels = false)
    {
        // A renderer already in the pool is ignored, so recycling twice does not add it twice.
        // Otherwise its render state, texture, models and users are cleared and a role header
        // script is returned to the prefab pool before it is pooled.
        if (m_textureRendererFreeList.Contains(renderer) == false)
        {
            // reset renderer
            renderer.hideRender();
            renderer.deactiveAdditiveRender();
            renderer.deactiveShadowRender();
            renderer.clearTexture();

            renderer.clearModels(destroyModels);
            renderer.clearUsers();

            RoleHeaderSprite header = renderer.getHeaderScript() as RoleHeaderSprite;
            if (null != header)
            {
                CyviDor.PrefabPoolManager.instance.header.recycle(header);
                header = null;
            }
            renderer.setHeaderScript(null);

            m_textureRendererFreeList.Add(renderer);
        }
    }

    /// <summary>
    /// Destroys the textures and disposes each pooled renderer and its GameObject; renderers still
    /// handed out are not in the pool and stay as they are.
    /// </summary>
    public void clearTextureRenderers()
    {
        if (m_textureRendererFreeList.Count > 0)
        {
            GameObject localObject = null;
            int count = m_textureRendererFreeList.Count;
            for (int i = count - 1; i >= 0; --i)
            {
                localObject = m_textureRendererFreeList[i].getRenderer();
                m_textureRendererFreeList[i].destroyTextures();
                UIWrapperHelper.instance.dispose(m_textureRendererFreeList[i], false, false, true);
                UIWrapperHelper.instance.dispose(localObject, true, true, true);
            }
            m_textureRendererFreeList.Clear();
        }
        // Ids restart, so the next new renderer is again number 1.
        m_textureRendererIdCount = 0;
    }

    // screen
    public void prepareScreenTexture()
    {
        // Nothing is prepared here in the game editor; renderScreen still builds the render
        // objects on demand.
        if (CyviDor.GameCommonInfo.bGameEditor)
        {
            return;
        }

        initScreenRender();
        if (m_screenRenderPanel != null)
        {
            // Shows and at once hides the blur panel on the Block layer, which places it under the
            // centre area and leaves it inactive for the first blur.
            showWindow(m_screenRenderPanel, this.centerArea, CyviDor.CommonEnumDefine.WindowLayerIndex.Block, false);

            hideWindow(m_screenRenderPanel, CyviDor.CommonEnumDefine.WindowLayerIndex.Block, false);
        }
    }

    protected void initScreenRender()
    {
        // Builds the blur panel, the UIBlur child, the shared temporary render texture at the
        // protected UI size and a material from screenRenderShader, once.
        if (m_screenRenderPanel == null)
        {
            m_screenRenderPanel = createLayer(false, (int)CyviDor.CommonEnumDefine.WindowLayerIndex.Block, 0, "screen_renderer");
            m_screenRenderer = NGUITools.AddChild<UIBlur>(m_screenRenderPanel.gameObject);
            m_screenRenderer.name = "blur_render";
            m_screenRenderer.activeBox();

            int width = CyviDor.GameCommonInfo.GAME_UI_WIDTH_PROTECT;
            int height = CyviDor.GameCommonInfo.GAME_UI_HEIGHT_PROTECT;
            m_screenRenderTexture = RenderTexture.GetTemporary((int)width, (int)height, UITextureRenderer.RenderDepth, UITextureRenderer.RenderFormat);
            m_screenRenderTexture.name = "screen_texture";

            m_screenRenderer.setRenderMaterial(new Material(screenRenderShader));
        }
    }

    protected void tryReInitScreenRender()
    {
        // Reallocates the texture and makes a new material only when the protected UI size no
        // longer matches the texture.
        if (m_screenRenderTexture.width != CyviDor.GameCommonInfo.GAME_UI_WIDTH_PROTECT || m_screenRenderTexture.height != CyviDor.GameCommonInfo.GAME_UI_HEIGHT_PROTECT)
        {
            RenderTexture.ReleaseTemporary(m_screenRenderTexture);

            m_screenRenderTexture = RenderTexture.GetTemporary((int)CyviDor.GameCommonInfo.GAME_UI_WIDTH_PROTECT, (int)CyviDor.GameCommonInfo.GAME_UI_HEIGHT_PROTECT, UITextureRenderer.RenderDepth, UITextureRenderer.RenderFormat);
            m_screenRenderTexture.name = "screen_texture";

            m_screenRenderer.setRenderMaterial(new Material(screenRenderShader));
        }
    }

    public void renderScreen()
    {
        initScreenRender();

        // Runs only when the blur renderer is not already active, so repeated calls during a blur
        // reuse the first capture.
        if (m_screenRenderer.renderActivated() == false)
        {
            m_screenPreCached = false;
            m_screenRenderTexture.DiscardContents();
            tryReInitScreenRender();
            m_screenRenderer.activeRender();
            m_screenRenderer.blurIterations = m_blurLevel;
            // The main camera renders first, then the UI camera into the same texture, so the UI
            // appears over the scene; the blur panel is shown only afterwards, so it is not part
            // of its own capture. Without a main camera the renderer stays activated but nothing
            // is captured or shown.
            m_screenMainCam = Camera.main;
            if (m_screenMainCam != null)
            {
                m_screenMainCam.targetTexture = m_screenRenderTexture;
                m_screenMainCam.Render();
                m_screenMainCam.targetTexture = null;
                m_screenMainCam = null;

                uiCamera.camera.targetTexture = m_screenRenderTexture;
                uiCamera.camera.Render();
                uiCamera.camera.targetTexture = null;

                m_screenRenderer.setSnapshot(m_screenRenderTexture, 0, 0);
                showWindow(m_screenRenderPanel, this.centerArea, CyviDor.CommonEnumDefine.WindowLayerIndex.Block, false);
            }
        }
    }

    /// <summary>
    /// A pre-cached texture is returned once without rendering; the flag is then cleared so the
    /// next call renders again. The returned texture is the shared one, so any later capture
    /// overwrites it.
    /// </summary>
    public RenderTexture getScreenSnapShot(bool includeUI)
    {
        if (m_screenPreCached == false)
        {
            printScreenTexture(includeUI);
        }
        m_screenPreCached = false;
        return m_screenRenderTexture;
    }

    /// <summary>
    /// Renders only the UI camera, unless a pre-cache is pending, which is then used whatever it
    /// contains.
    /// </summary>
    public RenderTexture getUISnapShot()
    {
        if (m_screenPreCached == false)
        {
            m_screenRenderTexture.DiscardContents();
            tryReInitScreenRender();

            uiCamera.camera.targetTexture = m_screenRenderTexture;
            uiCamera.camera.Render();
            uiCamera.camera.targetTexture = null;
        }
        m_screenPreCached = false;
        return m_screenRenderTexture;
    }

    /// <summary>
    /// Captures the UI into a caller-owned texture without touching the shared one or the pre-cache
    /// flag.
    /// </summary>
    public void getUISnapShot(RenderTexture tex)
    {
        tex.DiscardContents();
        uiCamera.camera.targetTexture = tex;
        uiCamera.camera.Render();
        uiCamera.camera.targetTexture = null;
    }

    /// <summary>
    /// Captures now and marks the result so the next getter returns it unchanged.
    /// </summary>
    public void preCacheScreenSnapShot(bool includeUI)
    {
        m_screenPreCached = true;
        printScreenTexture(includeUI);
    }

    public void clearScreenSnapShotPreCache()
    {
        m_screenPreCached = false;
    }
    
    protected void printScreenTexture(bool includeUI)
    {
        // The UI is drawn only when a main camera exists; with none the texture is left discarded.
        m_screenRenderTexture.DiscardContents();
        tryReInitScreenRender();

        m_screenMainCam = Camera.main;
        if (m_screenMainCam != null)
        {
            m_screenMainCam.targetTexture = m_screenRenderTexture;
            m_screenMainCam.Render();
            m_screenMainCam.targetTexture = null;
            m_screenMainCam = null;
        
            if (includeUI)
            {
                uiCamera.camera.targetTexture = m_screenRenderTexture;
                uiCamera.camera.Render();
                uiCamera.camera.targetTexture = null;
            }
        }
    }

    /// <summary>
    /// Starts the blur-in fade: loads size, iterations and duration from config, captures the
    /// screen, hides the terrain and switches it to UI mode at UILockPosition, then applies a zero
    /// blur so the first frame shows the unblurred capture.
    /// </summary>
    public void startUIBlur(EventDelegate.Callback callback)
    {
        m_blurState = 1;
        m_blurSize = getUIBlurSize();
        m_blurLevel = getUIBlurLevel();
        m_duration = getUIBlurDuration();
        m_durationCount = 0.0f;
        m_blurCallback = callback;
        renderScreen();
        CyviDor.ApplicationControllerCenter.getInstance().terrainApplicationController().hideTerrain();
        CyviDor.ApplicationControllerCenter.getInstance().terrainApplicationController().switchUIMode(true, UILockPosition);
        setUIBlur(0.0f);
    }

    /// <summary>
    /// Example with duration 0.3 and size 3: after 0.15 s the progress is 0.5 and the blur 1.5; at
    /// 0.3 s or later it is 3, the callback runs and the state goes idle. The blur panel stays
    /// visible until an unblur.
    /// </summary>
    public void updateUIBlur(float deltaTime)
    {
        m_durationCount += deltaTime;
        float level = m_durationCount / m_duration;
        if (level > 1f)
            level = 1f;
        else if (level < 0f)
            level = 0f;
        
        setUIBlur(level * m_blurSize);
        
        if (level >= 1.0f && m_blurState == 1)
        {
            if (m_blurCallback != null)
            {
                EventDelegate.Callback tmp = m_blurCallback;
                m_blurCallback = null;
                tmp();
            }
            m_blurState = 0;
        }
    }

    /// <summary>
    /// Mirrors the blur-in: the size falls from m_blurSize to 0 over m_duration. At the end the
    /// callback runs only if the state is still 2, and the blur panel is hidden either way.
    /// </summary>
    public void updateUIUnBlur(float deltaTime)
    {
        m_durationCount += deltaTime;
        float level = m_durationCount / m_duration;
        if (level > 1f)
            level = 1f;
        else if (level < 0f)
            level = 0f;

        setUIBlur(m_blurSize - level * m_blurSize);

        if (level >= 1.0f)
        {
            if (m_blurState == 2)
            {
                if (m_blurCallback != null)
                {
                    EventDelegate.Callback tmp = m_blurCallback;
                    m_blurCallback = null;
                    tmp();
                }
                m_blurState = 0;
            }
            
            clearBlurPanels();
        }
    }

    /// <summary>
    /// Needs the blur renderer created by initScreenRender; renders the capture again at the given
    /// size.
    /// </summary>
    public void setUIBlur(float blurLevel)
    {
        m_screenRenderer.blurSize = blurLevel;
        m_screenRenderer.doRenderTexture();
    }

    /// <summary>
    /// Restores the terrain at once. With rightNow or a non-positive configured duration the blur
    /// ends immediately and the callback runs before return; otherwise the fade-out starts from
    /// zero elapsed time.
    /// </summary>
    public void startUIUnBlur(EventDelegate.Callback callback,bool rightNow = false)
    {
        CyviDor.ApplicationControllerCenter.getInstance().terrainApplicationController().showTerrain();

        CyviDor.ApplicationControllerCenter.getInstance().terrainApplicationController().switchUIMode(false, Vector3.zero);

        if (rightNow || getUIBlurDuration() <= 0.0f)
        {
            m_blurState = 0;
            clearBlurPanels();

            if (callback != null)
            {
                callback();
            }
        }
        else
        {
            m_blurCallback = callback;
            m_blurState = 2;
            m_duration = getUIBlurDuration();
            m_durationCount = 0.0f;
        }
    }

    /// <summary>
    /// Turns off the blur render and hides its panel through hideWindow on the Block layer.
    /// </summary>
    protected void clearBlurPanels()
    {
        if (m_screenRenderer != null)
        {
            m_screenRenderer.deactiveRender();
        }
        if (m_screenRenderPanel != null)
        {
            hideWindow(m_screenRenderPanel, CyviDor.CommonEnumDefine.WindowLayerIndex.Block, false);
        }
    }

    /// <summary>
    /// Any focus change, gained or lost, ends the held-mouse state, so a release missed while
    /// unfocused does not keep move effects running.
    /// </summary>
    public void OnApplicationFocus(bool focus)
    {
        m_checkMouse = false;
        m_cachedMousePositionChange = false;
    }

    protected void playClickEffect()
    {
        // Click effects play only in the IN_CITY state.
        if (CyviDor.GlobalStateCenter.getInstance().getGlobalStateBool(CyviDor.GlobalStateCenter.StateType.IN_CITY) == false)
            return;
        playEffectInner(getMouseClickUIPosition(), touchEffect, m_freeTouchEffects, m_usingTouchEffects, TOUCH_EFFECT_TIME);
    }

    protected void playClickMoveEffect()
    {
        if (CyviDor.GlobalStateCenter.getInstance().getGlobalStateBool(CyviDor.GlobalStateCenter.StateType.IN_CITY) == false)
            return;
        // Example: at 60 fps the 0.05 interval lasts about three frames, so roughly one move
        // effect appears per three frames while the mouse is held.
        if (m_touchMovingInterval > 0)
            return;
        m_touchMovingInterval = TOUCH_MOVE_EFFECT_INTERVAL;
        playEffectInner(getMouseClickUIPosition(), touchMoveEffect, m_freeTouchMoveEffects, m_usingTouchMoveEffects, TOUCH_MOVE_EFFECT_TIME);
    }

    /// <summary>
    /// Reuses the most recently freed clone or clones the template under this object; the UI pixel
    /// position becomes the local position with z -100, and the clone's lifetime is set. A null
    /// template plays nothing.
    /// </summary>
    protected void playEffectInner(Vector3 position, GameObject template, List<GameObject> freeList, List<GameObject> usingList, float timeVal)
    {
        if (template == null)
            return;

        GameObject go = null;
        if (freeList.Count > 0)
        {
            go = freeList[freeList.Count - 1];
            freeList.RemoveAt(freeList.Count - 1);
            // show
            go.gameObject.SetActive(true);
        }
        else
        {
            go = UIWrapperHelper.instance.clone(template, this.gameObject);
        }

        position.z = -100;
        go.transform.localPosition = position;

        // An object already in the using list keeps its current timer.
        if (usingList.Contains(go) == false)
        {
            usingList.Add(go);
            if (m_usingEffectTimes.ContainsKey(go) == false)
            {
                m_usingEffectTimes.Add(go, timeVal);
            }
            else
            {
                m_usingEffectTimes[go] = timeVal;
            }
        }
    }

    protected void updateUsingEffects(float deltaTime)
    {
        m_touchMovingInterval -= deltaTime;
        updateUsingEffectsInner(m_usingTouchEffects, m_freeTouchEffects, deltaTime);
        updateUsingEffectsInner(m_usingTouchMoveEffects, m_freeTouchMoveEffects, deltaTime);
    }

    /// <summary>
    /// Walks the list backwards so RemoveAt does not skip entries. Expired clones, and any without
    /// a timer, are deactivated and moved to the free list, at most once each.
    /// </summary>
    protected void updateUsingEffectsInner(List<GameObject> usingList, List<GameObject> freeList, float deltaTime)
    {
        if (usingList.Count <= 0)
            return;

        int count = usingList.Count;

        GameObject go = null;
        for (int i = count-1; i >= 0; --i)
        {
            go = usingList[i];
            if (m_usingEffectTimes.ContainsKey(go))
            {
                m_usingEffectTimes[go] -= deltaTime;
                if (m_usingEffectTimes[go] <= 0.0f)
                {
                    m_usingEffectTimes.Remove(go);
                    usingList.RemoveAt(i);
                    // hide
                    go.gameObject.SetActive(false);
                    // free
                    if (freeList.Contains(go) == false)
                    {
                        freeList.Add(go);
                    }
                }
            }
            else
            {
                usingList.RemoveAt(i);
                // hide
                go.gameObject.SetActive(false);
                // free
                if (freeList.Contains(go) == false)
                {
                    freeList.Add(go);
                }
            }
        }
    }
}
