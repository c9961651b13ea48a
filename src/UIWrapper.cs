/*
 * Base component for a tree of UI wrappers that inherit depth and alpha from their parent wrapper
 * and go through a two-phase initialization handshake. Awake and Start collect child wrappers and
 * register this object as the listener of each one that isn't initialized yet. A wrapper finishes
 * its basic phase once its own Start has run and every counted child has reported basic, and its
 * full phase once every counted child has also reported full. Each phase is reported to the
 * parent's listener, so completion spreads from the leaves to the root. Show and hide requests
 * made earlier are held until the full phase, and dispose unlinks everything once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode] public class UIWrapper:MonoBehaviour,IDispose,IUIWrapper ,IUIWrapperInitializeEventListener{
	public enum UILayout {
		Horizon = 0,
		Vertical = 1,
	}
	public enum UIStretchDirection {
		Full = 0,
		Horizon = 1,
		Vertical = 2,
	}
	public enum UIHorizonAlign {
		Left = 0,
		Center = 1,
		Right = 2,
	}
	public enum UIVerticalAlign {
		Top = 0,
		Middle = 1,
		Bottom = 2,
	}
	/// <summary>
	/// Cached transform, set by initTransform and the depth setters and cleared by dispose.
	/// </summary>
	[SerializeField] protected Transform m_transform = null;
	[HideInInspector][SerializeField] public bool updateLayoutSelf = false;
	[HideInInspector][SerializeField] public bool enableFullScreenLayout = false;
	[HideInInspector][SerializeField] public UIWidget.Pivot fullScreenLayout = UIWidget.Pivot.Center;
	
	[HideInInspector][SerializeField] protected int m_width = 0;
	[HideInInspector][SerializeField] protected int m_height = 0;
	[HideInInspector][SerializeField] protected int m_localDepth = 0;
	[SerializeField][HideInInspector] protected int m_basicDepth = 0;
	[SerializeField][HideInInspector] protected UIWidget.Pivot m_uiPivot = UIWidget.Pivot.TopLeft;
	
	[SerializeField][HideInInspector] private float m_basicAlpha = 1f;
	[HideInInspector][SerializeField] private float m_localAlpha = 1f;
	
	/// <summary>
	/// Entries are expected to implement IUIWrapper; depth, alpha and resize are pushed down
	/// through this list.
	/// </summary>
	[HideInInspector] public List<MonoBehaviour> children = new List<MonoBehaviour>();
	
	private bool m_changed = false;
	private bool m_dirty = false;
	
	private bool m_isDisposed = false;
	
	[HideInInspector] public bool childrenCacheInitialized = false;
	
	[HideInInspector] public UIPanel bindPanel = null;
	
	[HideInInspector] public bool cacheInitialized = false;
	
	[HideInInspector] public List<UIPanel> childPanels = new List<UIPanel>();
	
	/// <summary>
	/// Set only by the first initScreenLayoutInfos call, then reused for every full-screen layout.
	/// </summary>
	private Vector3 m_originGlobalPosition = Vector3.zero;
	
	private bool m_layoutsInfoInitialized = false;
	private bool m_childrenInitialized = false;
	
	private bool m_wrapperCreateInitialized = false;
	private bool m_selfBasicInitialized = false;
	private bool m_totalBasicInitialized = false;
	private bool m_totalWrapperInitialized = false;
	private bool m_initialized = false;
	
	/// <summary>
	/// Handshake counters: m_childInitialzedTotal is how many children were still uninitialized
	/// when registered, and the other two count their basic and full reports.
	/// </summary>
	private int m_childBasicInitialzedCount = 0;
	private int m_childWrapperInitialzedCount = 0;
	private int m_childInitialzedTotal = 0;
	
	private IUIWrapperInitializeEventListener m_initializeEventListener = null;
	private UIStatic.UIDelegate<UIWrapper> m_initializedCallback = null;

	/// <summary>
	/// Hold a show or hide requested before the full phase; the last request wins.
	/// </summary>
	private bool m_needSetActiveInitialized = false;
	private bool m_activeAfterInitialized = false;
	
	//--------------------------------------------实例化---------------------------------
	public static UIWrapper create(GameObject parent) {
		return NGUITools.AddChild<UIWrapper>(parent);
	}
	
	//--------------------------------------重写----------------------------------------
	
	private void Awake() {
		// Awake and Start both call initTransform, initWrapperCreateImmediate and onInitChildren;
		// the last two are guarded, so repeating them in Start does nothing once Awake has run
		// them.
		initTransform();
		onInitStyle();
		onInit();
		initWrapperCreateImmediate();
		
		onInitChildren();
	}
	
	private void Start() {
		initTransform();
		initWrapperCreateImmediate();
		
		onInitChildren();
		
		// Completes this wrapper's own share of the basic phase; reports that children sent
		// earlier are already counted, so the handshake works whether they finish before or after
		// this Start.
		onSelfBasicInitialized();
	}
	
	private void OnDestroy() {
		onDestroyInner();
	}

	//--------------------------------------公开的方法--------------------------------------------
	public void initImmediate() {
		initTransform();
	}
	
	//初始化布局有关的信息，如坐标，宽高，锚点等信息。
	public void initScreenLayoutInfos() {
		if (m_layoutsInfoInitialized) return;
		m_layoutsInfoInitialized = true;
		
		m_originGlobalPosition = transform.position;
	}
	
	public Vector3 getOriginGlobalPosition() {
		return m_originGlobalPosition;
	}
	
	public void setInitializeEventListener(IUIWrapperInitializeEventListener listener) {
		m_initializeEventListener = listener;
	}
	
	//--------------------------------------
	protected void onInitChildren() {
		if (m_childrenInitialized) return;
		m_childrenInitialized = true;
		
		m_childBasicInitialzedCount = 0;
		m_childWrapperInitialzedCount = 0;
		m_childInitialzedTotal = 0;
		
		if (!childrenCacheInitialized) {//运行时遍历当前所有的子节点。
			onInitChildrenInner(m_transform);
		} else {//编辑器下取消所有子节点，由节点自己管理。编辑器下的子节点初始化。
			onInitChildrenInnerByCachedChildren();
		}
	}
	
	public void initChildrenForced() {
		// Does nothing once onInitChildren has run, and in scan mode it also returns early,
		// without onInitChildrenForced, when children are already listed. It registers no listener
		// and counts nothing, so it leaves the handshake untouched.
		if (m_childrenInitialized) return;
		
		if (!childrenCacheInitialized) {
			if (getChildCount()>0) return;
			initChildrenForcedInner(transform);
		}
		
		onInitChildrenForced();
	}
	
	protected virtual void onInitChildrenForced() {
		
	}
	
	//强制初始化子节点。因为容器有的时候并没有被触发过onInit,导致子节点强制初始化，并没有通过addChild将子节点放入children中。这时  chidren.count 为0
	protected void initChildrenForcedInner(Transform trans) {
		if (trans==null) return;
		int total = trans.childCount;
		if (total<=0) return;
		Transform t = null;
		IUIWrapper wrapper = null;
		for(var i=0;i<total;i++) {
			t = trans.GetChild(i);
			if (t.Equals(trans)) continue;
			if (!t.gameObject.activeSelf) continue;
			wrapper = t.gameObject.GetComponent<UIWrapper>();
			if (wrapper == null) {
				wrapper = t.gameObject.GetComponent<UISpriteWrapper>();
			}
			if (wrapper == null) {
				wrapper = t.gameObject.GetComponent<UILabelWrapper>();
			}
			if (wrapper!=null) {
				addChild(wrapper,false);
				wrapper.initChildrenForced();
			} else {
				initChildrenForcedInner(t);
			}
		}
	}
	
	protected void onInitChildrenInner(Transform trans) {
		if 
			(trans==null) return;
		
		int total = trans.childCount;
		if (total<=0) return;
		
		Transform t = null;
		IUIWrapper wrapper = null;
		// The search stops at the first wrapper on each branch and goes deeper only through plain
		// transforms, so a wrapper's grandchildren belong to its child wrappers; inactive objects
		// and everything under them are skipped.
		for(var i=0;i<total;i++) {
			t = trans.GetChild(i);
			
			if (t.Equals(trans)) continue;
			
			if (!t.gameObject.activeSelf) continue;
			
			wrapper = t.gameObject.GetComponent<UIWrapper>();
			if (wrapper == null) {
				wrapper = t.gameObject.GetComponent<UISpriteWrapper>();
			}
			if (wrapper == null) {
				wrapper = t.gameObject.GetComponent<UILabelWrapper>();
			}
			if (wrapper!=null) {
				addChild(wrapper,false);
				// Already initialized children are listed but not counted, so the handshake
				// doesn't wait for them.
				if (wrapper.isInitialized()) continue;
				m_childInitialzedTotal++;
				wrapper.setInitializeEventListener(this);
			} else {
				onInitChildrenInner(t);
			}
		}
	}
	
	protected void onInitChildrenInnerByCachedChildren() {
		int childCount = children.Count;
		
		IUIWrapper wrapper = null;
		for (var i=0;i<childCount;i++) {
			wrapper = children[i] as IUIWrapper;
			if (wrapper == null) continue;
			if (wrapper.isInitialized()) continue;
			m_childInitialzedTotal++;
			wrapper.setInitializeEventListener(this);
		}
	}
	
	public void setInitializeCallback(UIStatic.UIDelegate<UIWrapper> callback) {
		// Only one pending callback is kept, so a second call before initialization replaces the
		// first; after initialization the callback runs at once.
		if (m_initialized) {
			callback(this);
		} else {
			m_initializedCallback = callback;
		}
	}
	
	private void onSelfBasicInitialized() {
		if (m_selfBasicInitialized) return;
		m_selfBasicInitialized = true;
		// With no uninitialized children the total is 0, so the basic phase completes right here.
		if (m_childBasicInitialzedCount>=m_childInitialzedTotal) {
			onTotalBasicInitialized();
		}
	}
	
	private void onTotalBasicInitialized() {
		if (m_totalBasicInitialized) return;
		m_totalBasicInitialized = true;
		
		// The parent gets the basic report before this wrapper can move on to its full phase, so
		// basic always reaches the parent first.
		if (m_initializeEventListener!=null) m_initializeEventListener.onUIWrapperBasicInitialized(this);
		
		// Children that finished their full phase while this wrapper still waited for basic
		// reports were only counted; this check picks them up.
		if (m_childWrapperInitialzedCount>=m_childInitialzedTotal) {
			initWrapperImmediate();
		}
	}
	
	private void onTotalWrapperInitialized() {
		if (m_totalWrapperInitialized) return;
		m_totalWrapperInitialized = true;
		
		// Applies the request that show or hide held back during initialization.
		if (m_needSetActiveInitialized) {
			if (m_activeAfterInitialized) {
				show();
			} else {
				hide();
			}
		}
		
		// The parent is told first, so it may finish its own full phase before this wrapper's
		// onInitialized and callback have run.
		if (m_initializeEventListener!=null) m_initializeEventListener.onUIWrapperTotalInitialized(this);

		onInitialized();
		
		onWrapperInitialized();
	}
	
	private void onInitialized() {
		if (m_initialized) return;
		m_initialized = true;
		
		// Full-screen layout is applied here only when both flags are set, while updateLayouts
		// needs only enableFullScreenLayout.
		if (updateLayoutSelf && enableFullScreenLayout) {
			initScreenLayoutInfos();
			UIWrapperLayout.instance.setUIFullScreenLayout(gameObject,fullScreenLayout,m_originGlobalPosition); 
		}
		
		if (m_initializedCallback!=null) m_initializedCallback(this);
	}
	
	public bool isInitialized() {
		return m_initialized;
	}
	
	public bool getRealVisible() {
		// Before the full phase the held request is reported instead of the current active state.
		if ((!m_totalWrapperInitialized) && m_needSetActiveInitialized) return m_activeAfterInitialized;
		return gameObject.activeSelf;
	}
	
	protected virtual void onWrapperInitialized() {
		
	}
	
	public void update() {
		if (!m_changed) return;
		m_changed = false;
		updateInner();
	}
	
	public void updateForce() {
		m_changed = false;
		updateInner();
	}
	
	public void calculateSize() {
		// calculateSizeInner runs only while m_dirty is set; calculateSizeForce ignores the flag.
		if (!m_dirty) return;
		m_dirty = false;
		calculateSizeInner();
	}
	
	public void calculateSizeForce() {
		m_dirty = false;
		calculateSizeInner();
	}
	
	protected virtual void updateInner() {
		
	}
	
	protected virtual void calculateSizeInner() {
		
	}
	
	/// <summary>
	/// update clears the flag again before it runs updateInner, so a call here runs updateInner
	/// right away.
	/// </summary>
	protected void setChange() {
		if (m_changed) return;
		m_changed = true;
		update();
	}
	
	protected void initTransform() {
		m_transform = transform;
		// An existing or cached bindPanel is kept; otherwise a UIPanel on this object is picked
		// up, which onAlphaChange then updates.
		if (bindPanel == null && !cacheInitialized) {
			bindPanel = gameObject.GetComponent<UIPanel>();	
		}
	}
	
	//初始化一些比较固定的风格
	protected virtual void onInitStyle() {
		
	}
	
	protected virtual void onInit() {
		
	}
	
	protected virtual void onInitDepth() {
		Transform parent = transform.parent;
		IUIWrapper p = null;
		// Walks up to the closest ancestor wrapper only and takes its global depth and alpha as
		// this wrapper's basic values; with no wrapper ancestor nothing changes.
		while (parent!=null) {
			p = parent.GetComponent<UIWrapper>();
			if (p == null) {
				p = parent.GetComponent<UISpriteWrapper>();
			}
			if (p == null) {
				p = parent.GetComponent<UILabelWrapper>();
			}
			if (p!=null) {
				basicDepth = p.globalDepth;
				basicAlpha = p.globalAlpha;
				break;
			}
			parent = parent.transform.parent;
		}
	}
	
	//卸载的时候调用的接口，一般情况下不能调用。如果是该对象创建的资源，要在该方法释放。（包括所发送的任何事件，都必须在该方法中解绑。）
	protected virtual void onDispose(bool destroy) {
		
	}
	
	protected virtual void onShow() {
		
	}
	
	protected virtual void onHide() {
		
	}
	
	protected virtual void onWidthChange(int value) {
		
	}
	
	protected virtual void onHeightChange(int value) {
		
	}
	
	protected virtual void onPivotChange(UIWidget.Pivot value) {
		
	}
	
	//创建wrapper时，只会执行一次。用来初始化基本wrapper的一些显示样式。在子节点之前被处理。
	protected virtual void onInitWrapperCreate() {
		
	}
	
	//当模块有资源请求时，统一会调用一次，在所有子节点都初始化的时候，并且在onInitWrapperEvent之前调用一次。用来初始化子wrapper显示相关。
	protected virtual void onInitWrapper() {
		
	}
	
	//当模块有资源请求时，统一会调用一次，在所有子节点都初始化的时候，并且在onInitWrapper之后调用一次。用来初始化相关事件绑定的。
	protected virtual void onInitWrapperEvent() {
	
	}
	
	protected virtual void onDestroyInner() {
		
	}
	
	protected virtual void onInitWrapperImmediate() {
	
	}
	
	protected void initWrapperCreateImmediate() {
		if (m_wrapperCreateInitialized) return;
		m_wrapperCreateInitialized = true;
		
		onInitWrapperCreate();
	}
	
	public void initWrapperImmediate() {
		// Guarded only by the full flag, so a direct call runs the full phase without waiting for
		// children. onInitWrapperImmediate runs last, after onInitialized and the stored callback.
		if (m_totalWrapperInitialized) return;

		onInitWrapper();
		onInitWrapperEvent();
		onTotalWrapperInitialized();
		
		onInitWrapperImmediate();
	}
	
	//--------------------属性-------------------------
	public int basicDepth {
		get {
			return m_basicDepth;
		} set {
			if (m_basicDepth == value) return;
			m_basicDepth = value;
			if (m_transform == null) m_transform = transform;
			
			// globalDepth is basic plus local: basic 10 and local 2 give 12, every child's
			// basicDepth becomes 12, and a child with local 1 reaches 13. The equality guard stops
			// the cascade at children whose value already matches.
			onDepthChange(globalDepth);
		}
	}
	
	public int localDepth {
		get {
			return m_localDepth;
		} set {
			if (m_localDepth == value) return;
			m_localDepth = value;
			if (m_transform == null) m_transform = transform;
			
			onDepthChange(globalDepth);
		}
	}
	
	public int globalDepth {
		get {
			return m_basicDepth+m_localDepth;
		}
	}
	
	protected virtual void onDepthChange(int value) {
		// Null entries are skipped; the rest are cast to IUIWrapper.
		if (children.Count>0) {
			int total = children.Count;
			for (var i=0;i<total;i++) {
				if (children[i] == null) continue;
				(children[i] as IUIWrapper).basicDepth = value;
			}
		}
	}
	
	public virtual UIWidget.Pivot pivot {
		get {
			return m_uiPivot;
		} set {
			if (m_uiPivot == value) return;
			m_uiPivot = value;
			
			onPivotChange(value);
		}
	}
	
	public bool visible {
		get {
			return gameObject.activeSelf;
		} set {
			if (value) show(); else hide();
		}
	}
	
	public virtual float x {
		get {
			if (m_transform!=null) return m_transform.localPosition.x;
			return 0f;
		} set {
			// Position and scale setters do nothing while m_transform is null, as it is after
			// dispose, and the getters then return 0.
			if (m_transform==null) return;
			
			if (m_transform.localPosition.x == value) return;
			
			Vector3 tempV = m_transform.localPosition;
			
			tempV.x = value;
			
			m_transform.localPosition = tempV;
		}
	}
	
	public virtual float y {
		get {
			if (m_transform!=null) return m_transform.localPosition.y;
			return 0f;
		} set {
			if (m_transform==null) return;
			
			if (m_transform.localPosition.y == value) return;
			
			Vector3 tempV = m_transform.localPosition;
			
			tempV.y = value;
			
			m_transform.localPosition = tempV;
		}
	}
	
	public virtual float z {
		get {
			if (m_transform!=null) return m_transform.localPosition.z;
			return 0f;
		} set {
			if (m_transform==null) return;
			
			if (m_transform.localPosition.z == value) return;
			
			Vector3 tempV = m_transform.localPosition;
			
			tempV.z = value;
			
			m_transform.localPosition = tempV;
		}
	}
	
	public virtual float scaleX {
		get {
			if (m_transform!=null) return m_transform.localScale.x;
			return 0f;
		} set {
			if (m_transform==null) return;
			
			if (m_transform.localScale.x == value) return;
			
			Vector3 tempV = m_transform.localScale;
			
			tempV.x = value;
			
			m_transform.localScale = tempV;
		}
	}
	
	public virtual float scaleY {
		get {
			if (m_transform!=null) return m_transform.localScale.y;
			return 0f;
		} set {
			if (m_transform==null) return;
			
			if (m_transform.localScale.y == value) return;
			
			Vector3 tempV = m_transform.localScale;
			
			tempV.y = value;
			
			m_transform.localScale = tempV;
		}
	}
	
	public virtual float scaleZ {
		get {
			if (m_transform!=null) return m_transform.localScale.z;
			return 0f;
		} set {
			if (m_transform==null) return;
			
			if (m_transform.localScale.z == value) return;
			
			Vector3 tempV = m_transform.localScale;
			
			tempV.z = value;
			
			m_transform.localScale = tempV;
		}
	}
	
	public virtual int width {
		get {
			return m_width; 
		} set {
			if (m_width == value) return;
			m_width = value;
			
			onWidthChange(value);
		}
	}
	
	public virtual int height {
		get {
			return m_height;
		} set {
			if (m_height == value) return;
			m_height = value;
			
			onHeightChange(value);
		}
	}
	
	public float basicAlpha {
		get {
			return m_basicAlpha;
		} set {
			if (m_basicAlpha == value) return;
			m_basicAlpha = value;
			
			onAlphaChange(globalAlpha);
		}
	}
	
	public float localAlpha {
		get {
			return m_localAlpha;
		} set {
			if (m_localAlpha == value) return;
			m_localAlpha = value;
			
			onAlphaChange(globalAlpha);
		}
	}
	
	public float globalAlpha {
		get {
			// Alpha multiplies: basic 0.5 and local 0.8 give 0.4, which becomes every child's
			// basicAlpha and the bound panel's alpha.
			return m_basicAlpha*m_localAlpha;
		}
	}
	
	public void show() {
		// Before the full phase, show only records the request.
		if (!m_totalWrapperInitialized) {
			m_needSetActiveInitialized = true;
			m_activeAfterInitialized = true;
			return;
		}
		
		if (!gameObject.activeSelf) {
			gameObject.SetActive(true);
			// onShow runs after activation and onHide before deactivation, so both see the object
			// active.
			onShow();
		}
	}
	
	protected virtual void onAlphaChange(float value) {
		if (bindPanel != null) {
			bindPanel.alpha = globalAlpha;
		}

		int total = children.Count;
		if (total>0) {
			for (var i=0;i<total;i++) {
				if (children[i] == null) continue;
				(children[i] as IUIWrapper).basicAlpha = value;
			}
		}
	}
	
	public void hide() {
		if (!m_totalWrapperInitialized) {
			m_needSetActiveInitialized = true;
			m_activeAfterInitialized = false;
			return;
		}	

		if (gameObject.activeSelf) {
			onHide();
			gameObject.SetActive(false);
		}
	}
	
	public void addChild(GameObject go,bool init=true) {
		if (go == null) return;
		addChildInner(go.transform,init);
	}
	
	protected void addChildInner(Transform trans,bool init=true) {
		IUIWrapper wrapper = trans.GetComponent<UIWrapper>();
		if (wrapper == null) {
			wrapper = trans.GetComponent<UISpriteWrapper>();
		}
		if (wrapper == null) {
			wrapper = trans.GetComponent<UILabelWrapper>();
		}
		if (wrapper!=null) {
			// Only the given object is searched, not its descendants; a wrapper found there is
			// listed and its own children are forced to initialize.
			addChild(wrapper,init);
			wrapper.initChildrenForced();
		}
	}
	
	public bool addChild(IUIWrapper wrapper,bool init=true) {
		if (wrapper == null) return false;
		// Duplicates are rejected; with init, the parent's global alpha and depth are pushed down
		// at once.
		if (children.Contains(wrapper as MonoBehaviour)) return false;
		children.Add(wrapper as MonoBehaviour);
		
		if (init) {
			wrapper.basicAlpha = globalAlpha;
			wrapper.basicDepth = globalDepth;
		}
		
		return true;
	}
	
	public bool removeChild(IUIWrapper wrapper) {
		if (wrapper == null) return false;
		if (!children.Contains(wrapper as MonoBehaviour)) return false;
		children.Remove(wrapper as MonoBehaviour);

		// A removed child returns to neutral inheritance, alpha 1 and depth 0.
		wrapper.basicAlpha = 1f;
		wrapper.basicDepth = 0;

		return true;
	}
	
	public int getChildCount() {
		return children.Count;
	}
	
	public void updateLayouts() {
		if ( enableFullScreenLayout) {
			// The origin is the position captured first, so repeated calls lay out from the same
			// point.
			initScreenLayoutInfos();
			UIWrapperLayout.instance.setUIFullScreenLayout(gameObject,fullScreenLayout,m_originGlobalPosition); 
		}
	}
	
	public void resize() {
		if (m_isDisposed) return;
		
		//改变自身布局相关属性。
		updateLayouts();
		
		//该方法中遍历子节点，根据子节点的被管理情况，
		int total = children.Count;
		// Recurses through listed children, skipping null entries and any that aren't IUIWrapper.
		for (var i=0;i<total;i++) {
			if (children[i] == null) continue;
			if (children[i] is IUIWrapper) {
				(children[i] as IUIWrapper).resize();
			}
		}
	}
	
	//----------------IDispose-------------------------
	public void dispose(bool destroy) {	//释放自己，注意，动态创建的对象就注意自己释放，不要导致内存泄漏，该接口允许多次调用，第二次不会再执行释放。
		if (!Application.isPlaying) return;//在非运行情况下不管用。
		
		if (m_isDisposed) return;
		m_isDisposed = true;
		
		//首先释放自己的资源。
		//其次释放并发送请求到子节点。
		onDispose(destroy);
		
		// onDispose has already run with every link intact; from here children are only dropped
		// from the list, not disposed, and the listener, callback, transform and panel references
		// are cleared.
		children.Clear();
		m_initializeEventListener = null;
		m_initializedCallback = null;
		m_transform = null;
		bindPanel = null;
		
		childPanels.Clear();
		
		if (destroy) NGUITools.DestroyImmediate(gameObject);
	}
	
	//-----------------IUIWrapperInitializeEventListener--------------------
	public void onUIWrapperBasicInitialized(IUIWrapper wrapper) {
		// Reports are counted even before this wrapper's own Start. Example: with two counted
		// children, the first report makes 1 of 2 and nothing happens, and the second makes 2 of 2
		// and completes the basic phase if onSelfBasicInitialized has run.
		m_childBasicInitialzedCount++;
		if (m_selfBasicInitialized && m_childBasicInitialzedCount>=m_childInitialzedTotal) {
			onTotalBasicInitialized();
		}
	}
	
	public void onUIWrapperTotalInitialized(IUIWrapper wrapper) {
		m_childWrapperInitialzedCount++;
		// Before the basic phase is done the report is only counted, and onTotalBasicInitialized
		// checks the count later.
		if (m_totalBasicInitialized && m_childWrapperInitialzedCount>=m_childInitialzedTotal) {
			initWrapperImmediate();
		}
	}
	
	//----------------------IUIWrapper-------------------------
	GameObject IUIWrapper.gameObject {
		// Explicit interface implementation that returns this component's GameObject to IUIWrapper
		// callers.
		get {
			return gameObject;
		}
	}
}
