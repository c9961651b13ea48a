/*
 * Extends an NGUI sprite with wrapper behaviour: layered depth and alpha, made of a basic part set
 * by the parent and a local part, full-screen layout hooks, a loosely typed parameter, and a list
 * of child wrappers found under its transform. Initialization is a two-stage handshake. Awake
 * collects the children and registers this wrapper as the listener of each child not yet
 * initialized. OnStart marks this wrapper basic-ready, and child callbacks count up until every
 * pending child has reported, at which point this wrapper reports to its own parent. A show or
 * hide called before then is recorded and applied when the handshake completes.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISpriteWrapper : UISprite, IDispose, IUIWrapper, IUIWrapperInitializeEventListener{

	[SerializeField][HideInInspector]
	public bool enableFullScreenLayout = false;
	[SerializeField][HideInInspector]
	public bool enableFullScreenExtend = false;
	[SerializeField][HideInInspector]
	public UIWrapper.UILayout fullScreenExtendDirection = UIWrapper.UILayout.Horizon;
	[SerializeField][HideInInspector]
	public float fullScreenExtendPadding = 0f;
	[SerializeField][HideInInspector]
	public bool fullScreenExtendReverse = false;
	[SerializeField][HideInInspector]
	public bool enableFullScreenStretch = false;
	[SerializeField][HideInInspector]
	public UIWrapper.UIStretchDirection fullScreenStretchDirection = UIWrapper.UIStretchDirection.Full;
	[HideInInspector][SerializeField]
	public bool updateLayoutSelf = false;
	[HideInInspector][SerializeField]public UIWidget.Pivot fullScreenLayout = UIWidget.Pivot.Center;

	[SerializeField]
	protected Transform m_transform = null;
	[SerializeField][HideInInspector]
	protected int m_basicDepth = 0;
	[SerializeField][HideInInspector]
	protected int m_localDepth = 0;

	private bool m_isDisposed = false;

	[HideInInspector]
	public bool childrenCacheInitialized = false;
	[HideInInspector]public List<MonoBehaviour> children = new List<MonoBehaviour>();
	
	private object m_param = null;
	
	[HideInInspector]
	public bool cacheInitialized = false;
	[HideInInspector]
	public UIRect cachedRect = null;
	[HideInInspector]
	public UIPanel cachedPanel = null;
	[HideInInspector]
	public int cachedRectType = 0;
	[HideInInspector]
	public int cachedPanelType = 0;
	
	[SerializeField][HideInInspector]
	private float m_basicAlpha = 1;
	[SerializeField][HideInInspector]
	private float m_localAlpha = 1;
	
	private bool m_layoutsInfoInitialized = false;
	private bool m_childrenInitialized = false;
	private bool m_wrapperCreateInitialized = false;
	private bool m_selfBasicInitialized = false;
	private bool m_totalBasicInitialized = false;
	private bool m_totalWrapperInitialized = false;
	private bool m_initialized = false;
	
	private int m_childBasicInitialzedCount = 0;
	private int m_childWrapperInitialzedCount = 0;
	private int m_childInitialzedTotal = 0;
	
	private IUIWrapperInitializeEventListener m_initializeEventListener = null;
	
	private bool m_needSetActiveInitialized = false;
	private bool m_activeAfterInitialized = false;

	private Vector3 m_originGlobalPosition = Vector3.zero;

	protected override void doPreInit ()
	{
		base.doPreInit ();
		// With the cache set, the parent and panel come from the serialized references. When those
		// are null they come from the type codes: 1 root, 2 guide, 3 prompt, 4 float prompt and 5
		// background panel of TrueUIControllerCenter. Any other code leaves them unset. The root
		// is taken from the controller in every case.
		if (cacheInitialized) {
			if (cachedRect != null) {
				setCachedParent(cachedRect);
			} else {
				if( cachedRectType == 1 ){
					setCachedParent (TrueUIControllerCenter.instance.getRootPanel ());
				}else if( cachedRectType == 2 ){
					setCachedParent (TrueUIControllerCenter.instance.getGuidePanel ());
				}else if( cachedRectType == 3 ){
					setCachedParent (TrueUIControllerCenter.instance.getPromptPanel ());
				}else if ( cachedRectType == 4 ){
					setCachedParent (TrueUIControllerCenter.instance.getFloatPromptPanel ());
				}else if ( cachedRectType == 5 ){
					setCachedParent (TrueUIControllerCenter.instance.getBackgroundPanel ());
				}
			}
			
			if (cachedPanel != null) {
				setCachedPanel ( cachedPanel );
			} else {
				if (cachedPanelType == 1) {
					setCachedPanel ( TrueUIControllerCenter.instance.getRootPanel () );
				} else if (cachedPanelType == 2) {
					setCachedPanel ( TrueUIControllerCenter.instance.getGuidePanel () );
				} else if (cachedPanelType == 3) {
					setCachedPanel ( TrueUIControllerCenter.instance.getPromptPanel () );
				} else if (cachedPanelType == 4) {
					setCachedPanel ( TrueUIControllerCenter.instance.getFloatPromptPanel () );
				} else if (cachedPanelType == 5) {
					setCachedPanel(TrueUIControllerCenter.instance.getBackgroundPanel ());
				}
			}
			
			setCachedRoot (TrueUIControllerCenter.instance.getRoot ());
		}
	}

	/// <summary>
	/// The world position is captured only on the first call, so every full-screen layout pass
	/// receives the position from before the first pass.
	/// </summary>
	public void initScreenLayoutInfos(){
		if (m_layoutsInfoInitialized) {
			return;
		}
		m_layoutsInfoInitialized = true;

		m_originGlobalPosition = transform.position;
	}

	public Vector3 getOriginGlobalPosition(){
		return m_originGlobalPosition;
	}

	public void setParam(object value){
		m_param = value;
	}
	public object getParam(){
		return m_param;
	}
	/// <summary>
	/// Accepts a bool, or an int where only 1 counts as true; anything else, including null, gives
	/// false.
	/// </summary>
	public bool getParamBool(){
		if (m_param is bool) {
			return (bool)m_param;
		} else if (m_param is int) {
			if( (int)m_param == 1 ){
				return true;
			}else{
				return false;
			}
		} else {
			return false;
		}
	}
	public int getParamInt(){
		if (m_param is int) {
			return (int)m_param;
		} else {
			return 0;
		}
	}
	/// <summary>
	/// The typed getters do not convert between types; for example, a boxed int read with
	/// getParamFloat gives 0.
	/// </summary>
	public float getParamFloat(){
		if (m_param is float) {
			return (float)m_param;
		} else {
			return 0;
		}
	}
	public string getParamString(){
		if (m_param is string) {
			return (string)m_param;
		} else {
			return string.Empty;
		}
	}

	/// <summary>
	/// Collecting children in Awake registers this wrapper as listener before Unity runs the
	/// children's Start, which is where they report. OnStart repeats the call, and the guard in
	/// onInitChildren makes that repeat do nothing.
	/// </summary>
	protected override void Awake ()
	{
		base.Awake ();
		onInitChildren ();
	}

	protected override void OnInit()
	{
		base.OnInit ();
		m_transform = transform;
		if (type == Type.Puzzle) {
			halfPadding = Mathf.Max(halfPadding, 2);
		}
	}

	/// <summary>
	/// Children are collected before the self-basic step, so the pending count is known when it is
	/// compared. Stretch is applied first. Layout and extend follow only when updateLayoutSelf is
	/// set, while updateLayouts applies all three regardless.
	/// </summary>
	protected override void OnStart ()
	{
		base.OnStart ();
		m_transform = transform;
		onInitChildren ();
		onSelfBasicInitialized ();
		if (enableFullScreenStretch) {
			UIWrapperLayout.instance.setUIFullScreenStretch (this, fullScreenStretchDirection);
		}
		if (updateLayoutSelf) {
			if (enableFullScreenLayout) {
				initScreenLayoutInfos();
				UIWrapperLayout.instance.setUIFullScreenLayout (this.gameObject, this.fullScreenLayout, m_originGlobalPosition);
			}
			if (enableFullScreenExtend) {
				UIWrapperLayout.instance.setUIFullScreenExtend (this, this.fullScreenExtendDirection, this.fullScreenExtendPadding, this.fullScreenExtendReverse);
			}
		}
	}

	public void updateLayouts(){
		if (enableFullScreenStretch) {
			UIWrapperLayout.instance.setUIFullScreenStretch (this, fullScreenStretchDirection);
		}
		if (enableFullScreenLayout) {
			initScreenLayoutInfos();
			UIWrapperLayout.instance.setUIFullScreenLayout (this.gameObject, this.fullScreenLayout, m_originGlobalPosition);
		}
		if (enableFullScreenExtend) {
			UIWrapperLayout.instance.setUIFullScreenExtend (this, this.fullScreenExtendDirection, this.fullScreenExtendPadding, this.fullScreenExtendReverse);
		}
	}

	public override Color color {
		get {
			return base.color;
		}
		// Only RGB is taken from the new colour and the current alpha is kept, because alpha is
		// driven by basicAlpha and localAlpha through onAlphaChange.
		set {
			if( base.color.r == value.r && base.color.g == value.g && base.color.b == value.b ){
				return;
			}
			Color _temp_c = base.color;
			_temp_c.r = value.r;
			_temp_c.g = value.g;
			_temp_c.b = value.b;
			base.color = _temp_c;
		}
	}

	public void reset(){
		m_transform = transform;
	}
	
	/// <summary>
	/// Fetches the atlas sprite on demand and returns its size including padding, or 0 when the
	/// sprite cannot be found.
	/// </summary>
	public int spriteWidth {
		get {
			if (mSprite == null) {
				GetAtlasSprite();
			}
			if (mSprite != null) {
				return (int)(mSprite.width + mSprite.paddingLeft + mSprite.paddingRight);
			}
			else return 0;
		}
	}
	
	public int spriteHeight {
		get {
			if (mSprite == null) {
				GetAtlasSprite();
			}
			if (mSprite != null) {
				return (int)(mSprite.height + mSprite.paddingTop + mSprite.paddingBottom);
			}
			else return 0;
		}
	}
	
	/// <summary>
	/// Each setter rewrites depth as basic plus local; for example, a basic depth of 10 from the
	/// parent and a local depth of 3 give 13.
	/// </summary>
	public int basicDepth {
		get {
			return m_basicDepth;
		}
		set {
			m_basicDepth = value;
			depth = m_basicDepth + m_localDepth;
		}
	}
	
	public int localDepth {
		get {
			return m_localDepth;
		}
		set {
			m_localDepth = value;
			depth = m_basicDepth + m_localDepth;
		}
	}
	
	public int globalDepth {
		get{
			return depth;
		}
	}

	/// <summary>
	/// Returns 0 and ignores writes while m_transform is unset; it is assigned in OnInit, OnStart
	/// and reset.
	/// </summary>
	public float x {
		get{
			if( m_transform != null ){
				return m_transform.localPosition.x;
			}
			else return 0;
		}
		set{
			if( m_transform == null ){
				return;
			}
			if( m_transform.localPosition.x == value ){
				return;
			}
			Vector3 tmp = m_transform.localPosition;
			tmp.x = value;
			m_transform.localPosition = tmp;
		}
	}

	public float y {
		get{
			if( m_transform != null ){
				return m_transform.localPosition.y;
			}
			else return 0;
		}
		set{
			if( m_transform == null ){
				return;
			}
			if( m_transform.localPosition.y == value ){
				return;
			}
			Vector3 tmp = m_transform.localPosition;
			tmp.y = value;
			m_transform.localPosition = tmp;
		}
	}

	public float scaleX {
		get{
			return m_transform.localScale.x;
		}
		set{
			if( m_transform.localScale.x == value ){
				return;
			}
			Vector3 tmp = m_transform.localScale;
			tmp.x = value;
			m_transform.localScale = tmp;
		}
	}
	
	public float scaleY {
		get{
			return m_transform.localScale.y;
		}
		set{
			if( m_transform.localScale.y == value ){
				return;
			}
			Vector3 tmp = m_transform.localScale;
			tmp.y = value;
			m_transform.localScale = tmp;
		}
	}

	public bool visible {
		get{
			return gameObject.activeSelf;
		}
		set{
			if( value ){
				show();
			}else{
				hide();
			}
		}
	}

	public float basicAlpha {
		get{
			return m_basicAlpha;
		}
		set{
			if( m_basicAlpha == value ){
				return;
			}
			m_basicAlpha = value;
			onAlphaChange( globalAlpha );
		}
	}
	public float localAlpha {
		get{
			return m_localAlpha;
		}
		set{
			if( m_localAlpha == value ){
				return;
			}
			m_localAlpha = value;
			onAlphaChange( globalAlpha );
		}
	}
	/// <summary>
	/// Example: basicAlpha 0.5 from the parent and localAlpha 0.8 give 0.4, which this sprite draws
	/// and each child receives as its basicAlpha.
	/// </summary>
	public float globalAlpha {
		get{
			return m_basicAlpha * m_localAlpha;
		}
	}

	/// <summary>
	/// The value is pushed down as each child's basicAlpha, so alpha changes cascade through the
	/// whole wrapper tree; every entry in children must be an IUIWrapper.
	/// </summary>
	protected void onAlphaChange( float value ){
		alpha = value;
		if( children.Count > 0 ){
			for( int i = 0, imax = children.Count; i < imax; i ++ ){
				(children[i] as IUIWrapper).basicAlpha = value;
			}
		}
	}
	
	/// <summary>
	/// Until the handshake completes, the request is only recorded, the later call wins, and
	/// onTotalWrapperInitialized applies it.
	/// </summary>
	public void show(){
		if (m_totalWrapperInitialized == false) {
			m_needSetActiveInitialized = true;
			m_activeAfterInitialized = true;
			return;
		}
		if( gameObject.activeSelf ){
			return;
		}
		gameObject.SetActive( true );
	}
	
	public void hide(){
		if (m_totalWrapperInitialized == false) {
			m_needSetActiveInitialized = true;
			m_activeAfterInitialized = false;
			return;
		}
		if( !gameObject.activeSelf ){
			return;
		}
		gameObject.SetActive( false );
	}

	public void setPosition( float vx, float vy ){
		if (x == vx && y == vy) {
			return;
		}
		Vector3 tmp = m_transform.localPosition;
		tmp.x = vx;
		tmp.y = vy;
		m_transform.localPosition = tmp;
	}
	
	/// <summary>
	/// Simple sprites use MakePixelPerfect; every other type is sized to spriteWidth by
	/// spriteHeight, which include the atlas padding.
	/// </summary>
	public virtual void snap(){
		if( type == UIBasicSprite.Type.Simple ){
			MakePixelPerfect ();
		}else{
			width = spriteWidth;
			height = spriteHeight;
		}
	}
	
	/// <summary>
	/// Duplicates are refused. With init, the child takes this wrapper's global alpha and depth as
	/// its basic values; the tree scans pass false, so collected children keep their own.
	/// </summary>
	public bool addChild( IUIWrapper wrapper, bool init = true ){
		if (children.Contains (wrapper as MonoBehaviour)) {
			return false;
		}
		children.Add (wrapper as MonoBehaviour);
		if (init) {
			wrapper.basicAlpha = globalAlpha;
			wrapper.basicDepth = globalDepth;
		}
		return true;
	}

	/// <summary>
	/// A removed child gets neutral basics back, alpha 1 and depth 0, so only its local values
	/// apply.
	/// </summary>
	public bool removeChild( IUIWrapper wrapper ){
		if (children.Contains (wrapper as MonoBehaviour) == false) {
			return false;
		}
		children.Remove (wrapper as MonoBehaviour);
		wrapper.basicAlpha = 1;
		wrapper.basicDepth = 0;
		return true;
	}

	public int getChildCount(){
		return children.Count;
	}
	
	/// <summary>
	/// Re-applies this wrapper's layouts, then recurses into every non-null wrapper child; a
	/// disposed wrapper stops the recursion at itself.
	/// </summary>
	public void resize(){
		if (m_isDisposed) {
			return;
		}
		updateLayouts ();
		for (int i = 0, imax = children.Count; i < imax; i ++) {
			if( children[i] == null ){
				continue;
			}
			if( children[i] is IUIWrapper ){
				(children[i] as IUIWrapper).resize();
			}
		}
	}

	protected virtual void onDispose( bool destroy ){
		atlas = null;
		spriteName = string.Empty;
	}

	/// <summary>
	/// Runs at most once. onDispose lets subclasses release their own references before the game
	/// object is destroyed.
	/// </summary>
	public void dispose( bool destroy ){
		if( m_isDisposed ){
			return;
		}
		m_isDisposed = true;
		
		onDispose(destroy);
		if( destroy ){
			NGUITools.DestroyImmediate(gameObject);
		}
	}

	public void setInitializeEventListener (IUIWrapperInitializeEventListener listener)
	{
		m_initializeEventListener = listener;
	}
	/// <summary>
	/// Runs once per instance. It resets the counters, then fills children either by scanning the
	/// transform tree or, when the serialized cache is valid, from the stored list.
	/// </summary>
	protected void onInitChildren(){
		if (m_childrenInitialized) {
			return;
		}
		m_childrenInitialized = true;
		m_childBasicInitialzedCount = 0;
		m_childWrapperInitialzedCount = 0;
		m_childInitialzedTotal = 0;
		if (childrenCacheInitialized == false) {
			onInitChildrenInner (m_transform != null ? m_transform : transform);
		} else {
			onInitChildrenInnerByCachedChildren();
		}
	}

	/// <summary>
	/// This path neither registers listeners nor counts pending children. It walks the tree only
	/// when nothing is cached and the list is still empty, and each wrapper it finds collects its
	/// own children in turn.
	/// </summary>
	public void initChildrenForced(){
		if (m_childrenInitialized) {
			return;
		}
		if (childrenCacheInitialized == false) {
			if( getChildCount() > 0 ){
				return;
			}
			initChildrenForcedInner(transform);
		}
		onInitChildrenForced ();
	}
	
	protected virtual void onInitChildrenForced(){
	}

	protected void initChildrenForcedInner( Transform trans ){
		if (trans == null) {
			return;
		}
		int total = trans.childCount;
		if (total <= 0) {
			return;
		}
		Transform tmp = null;
		IUIWrapper wrapper = null;
		for( int i = 0; i < total; i ++ ){
			tmp = trans.GetChild( i );
			if( tmp.Equals( trans )){
				continue;
			}
			if( tmp.gameObject.activeSelf == false ){
				continue;
			}
			wrapper = tmp.gameObject.GetComponent<UIWrapper>();
			if( wrapper == null ){
				wrapper = tmp.gameObject.GetComponent<UISpriteWrapper>();
			}
			if( wrapper == null ){
				wrapper = tmp.gameObject.GetComponent<UILabelWrapper>();
			}
			
			if( wrapper != null ){
				addChild(wrapper, false);
				wrapper.initChildrenForced();
			}else{
				initChildrenForcedInner(tmp);
			}
		}
	}

	/// <summary>
	/// Inactive children and their subtrees are skipped. A child with a wrapper component, tried as
	/// UIWrapper, then UISpriteWrapper, then UILabelWrapper, becomes a direct child and the scan
	/// goes no deeper. A plain object is looked through, so wrappers nested under it also become
	/// direct children. Only children not yet initialized are counted as pending and get this
	/// wrapper as their listener.
	/// </summary>
	protected void onInitChildrenInner( Transform trans ){
		if( trans == null ){
			return;
		}
		int total = trans.childCount;
		if( total <= 0 ){
			return;
		}
		Transform tmp = null;
		IUIWrapper wrapper = null;
		for( int i = 0; i < total; i ++ ){
			tmp = trans.GetChild( i );
			if( tmp.Equals( trans )){
				continue;
			}
			if( tmp.gameObject.activeSelf == false ){
				continue;
			}
			wrapper = tmp.gameObject.GetComponent<UIWrapper>();
			if( wrapper == null ){
				wrapper = tmp.gameObject.GetComponent<UISpriteWrapper>();
			}
			if( wrapper == null ){
				wrapper = tmp.gameObject.GetComponent<UILabelWrapper>();
			}
			
			if( wrapper != null ){
				addChild(wrapper, false);
				if( wrapper.isInitialized() ){
					continue;
				}
				m_childInitialzedTotal ++;
				wrapper.setInitializeEventListener(this);
			}else{
				onInitChildrenInner(tmp);
			}
		}
	}
	
	protected void onInitChildrenInnerByCachedChildren(){
		IUIWrapper wrapper = null;
		for( int i = 0, imax = children.Count; i < imax; i ++ ){
			wrapper = (children[i] as IUIWrapper );
			if( wrapper == null ){
				continue;
			}else{
				if(wrapper.isInitialized()){
					continue;
				}else{
					m_childInitialzedTotal ++;
					wrapper.setInitializeEventListener(this);
				}
			}
		}
	}
	
	/// <summary>
	/// Called from OnStart. If every pending child has already reported basic readiness, or there
	/// are none, the basic stage completes at once; otherwise onUIWrapperBasicInitialized completes
	/// it when the last report arrives.
	/// </summary>
	private void onSelfBasicInitialized(){
		if (m_selfBasicInitialized) {
			return;
		}
		m_selfBasicInitialized = true;
		if (m_childBasicInitialzedCount >= m_childInitialzedTotal) {
			onTotalBasicInitialized();
		}
	}
	
	/// <summary>
	/// Tells the parent this subtree is basic-ready, then finishes the total stage if all pending
	/// children have finished theirs. Example with two pending children: the second child's basic
	/// report leads here, and when its total report follows, onUIWrapperTotalInitialized calls
	/// initWrapperImmediate.
	/// </summary>
	private void onTotalBasicInitialized(){
		if (m_totalBasicInitialized) {
			return;
		}
		m_totalBasicInitialized = true;
		if (m_initializeEventListener != null) {
			m_initializeEventListener.onUIWrapperBasicInitialized(this);
		}
		if (m_childWrapperInitialzedCount >= m_childInitialzedTotal) {
			initWrapperImmediate();
		}
	}
	
	/// <summary>
	/// The flag is set before the deferred show or hide runs, so those calls act instead of
	/// recording again. The parent is notified before isInitialized turns true and before the
	/// subclass hook runs.
	/// </summary>
	private void onTotalWrapperInitialized(){
		if (m_totalWrapperInitialized) {
			return;
		}
		m_totalWrapperInitialized = true;
		if (m_needSetActiveInitialized) {
			if( m_activeAfterInitialized ){
				show ();
			}else{
				hide ();
			}
		}
		if (m_initializeEventListener != null) {
			m_initializeEventListener.onUIWrapperTotalInitialized(this);
		}
		onInitialized ();
		onWrapperInitialized ();
	}
	
	private void onInitialized(){
		if (m_initialized) {
			return;
		}
		m_initialized = true;
	}

	public bool isInitialized(){
		return m_initialized;
	}

	/// <summary>
	/// While a show or hide is still pending, this returns the visibility that will hold after
	/// initialization.
	/// </summary>
	public bool getRealVisible(){
		if (m_totalWrapperInitialized == false && m_needSetActiveInitialized) {
			return m_activeAfterInitialized;
		}
		return gameObject.activeSelf;
	}

	protected virtual void onWrapperInitialized(){
	}
	
	/// <summary>
	/// Completes the total stage directly, without waiting for children; repeat calls do nothing.
	/// </summary>
	public void initWrapperImmediate(){
		if (m_totalWrapperInitialized) {
			return;
		}
		onTotalWrapperInitialized ();
	}
	
	/// <summary>
	/// Counts a child's basic report. Completion is checked here only after this wrapper's own
	/// OnStart has passed, because onSelfBasicInitialized does the check before then.
	/// </summary>
	public void onUIWrapperBasicInitialized(IUIWrapper wrapper){
		m_childBasicInitialzedCount ++;
		if (m_selfBasicInitialized) {
			if (m_childBasicInitialzedCount >= m_childInitialzedTotal) {
				onTotalBasicInitialized();
			}
		}
	}
	
	/// <summary>
	/// Counts a child's total report. It finishes this wrapper only after the basic stage, because
	/// onTotalBasicInitialized performs the same check later.
	/// </summary>
	public void onUIWrapperTotalInitialized(IUIWrapper wrapper){
		m_childWrapperInitialzedCount ++;
		if (m_totalBasicInitialized && m_childWrapperInitialzedCount >= m_childInitialzedTotal) {
			initWrapperImmediate();
		}
	}

	#region IUIWrapper implementation
	UIWidget.Pivot IUIWrapper.pivot{
		get{
			return pivot;
		}
		set{
			pivot = value;
		}
	}

	int IUIWrapper.width{
		get{
			return width;
		}
		set{
			width = value;
		}
	}

	int IUIWrapper.height{
		get{
			return height;
		}
		set{
			height = value;
		}
	}

	GameObject IUIWrapper.gameObject{
		get{
			return gameObject;
		}
	}
	#endregion

	/// <summary>
	/// Runs every enabled tweener on this sprite to its end at once, so its finish callbacks fire.
	/// Looping tweeners have no end and keep running.
	/// </summary>
	public void forceEndTween() {
		UITweener[] tweens = gameObject.GetComponents<UITweener>();
		for (int i = 0; i < tweens.Length; i++) {
			UITweener tween = tweens[i];
			if (tween != null && tween.enabled) {
				tween.updateInTime(tween.delay + tween.duration + 1f, float.MaxValue);
			}
		}
	}

}
