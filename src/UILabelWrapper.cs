/*
 * Extends the NGUI label with the behaviour shared by the wrapper tree: cached parent and panel
 * links restored in doPreInit, depth and alpha split into basic and local parts and pushed down to
 * child wrappers, deferred show and hide, layout and resize passed down the tree, a colour flash
 * driven by the controller, and a counting number animation driven by the global timer. Start-up
 * is a handshake. Awake and OnStart collect child wrappers and register this label as their
 * listener. The label counts itself fully initialized only after it and every pending child have
 * reported first basic and then total initialization.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("TrueUI/UI/UILabelWrapper")]
public class UILabelWrapper : UILabel, IDispose, IUIWrapper , IUIWrapperInitializeEventListener
{
	/// <summary>
	/// OnStart applies the full-screen layout only when both this and enableFullScreenLayout are
	/// true, while updateLayouts checks only enableFullScreenLayout.
	/// </summary>
	[HideInInspector][SerializeField]public bool updateLayoutSelf = false;
	[HideInInspector][SerializeField]public bool enableFullScreenLayout = false;
	[HideInInspector][SerializeField]public UIWidget.Pivot fullScreenLayout = UIWidget.Pivot.Center;

	/// <summary>
	/// Cached transform used by the position and scale accessors. It is refreshed in Awake, OnStart
	/// and reset, and while it is null x and y read 0 and ignore writes.
	/// </summary>
	[SerializeField]protected Transform m_transform = null;
	/// <summary>
	/// The rendered depth is always m_basicDepth plus m_localDepth, and the basicDepth and
	/// localDepth setters keep it in sync.
	/// </summary>
	[SerializeField]protected int m_basicDepth = 0;
	[SerializeField]protected int m_localDepth = 0;
		
	private bool m_isDisposed = false;

	/// <summary>
	/// When true, doPreInit restores parent, panel and root from the cached fields below.
	/// </summary>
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
	
	/// <summary>
	/// An explicit cached reference always wins over its type code. The root is set whenever the
	/// cache is flagged, whatever the two type codes are.
	/// </summary>
	protected override void doPreInit() {
		base.doPreInit ();
		if (this.cacheInitialized) {
			if (this.cachedRect != null) {
				this.setCachedParent(this.cachedRect);
			}else if(this.cachedRectType == 1){
				this.setCachedParent(TrueUIControllerCenter.instance.getRootPanel());
			}else if(this.cachedRectType == 2){
				this.setCachedParent(TrueUIControllerCenter.instance.getGuidePanel());
			}else if(this.cachedRectType == 3){
				this.setCachedParent(TrueUIControllerCenter.instance.getPromptPanel());
			}else if(this.cachedRectType == 4){
				this.setCachedParent(TrueUIControllerCenter.instance.getFloatPromptPanel());
			}else if(this.cachedRectType == 5){
				this.setCachedParent(TrueUIControllerCenter.instance.getBackgroundPanel());
			}
			
			if (this.cachedPanel != null) {
				this.setCachedPanel(this.cachedPanel);
			}else if(this.cachedPanelType == 1){
				this.setCachedPanel(TrueUIControllerCenter.instance.getRootPanel());
			}else if(this.cachedPanelType == 2){
				this.setCachedPanel(TrueUIControllerCenter.instance.getGuidePanel());
			}else if(this.cachedPanelType == 3){
				this.setCachedPanel(TrueUIControllerCenter.instance.getPromptPanel());
			}else if(this.cachedPanelType == 4){
				this.setCachedPanel(TrueUIControllerCenter.instance.getFloatPromptPanel());
			}else if(this.cachedPanelType == 5){
				this.setCachedPanel(TrueUIControllerCenter.instance.getBackgroundPanel());
			}

			this.setCachedRoot(TrueUIControllerCenter.instance.getRoot());
		}
	}

	protected override void Awake ()
	{
		base.Awake ();
		this.m_transform = this.transform;
		
		// Collects child wrappers early so their initialization events can be counted; the flag
		// inside onInitChildren turns the second call from OnStart into a no-op.
		this.onInitChildren ();
	}

	protected override void OnStart ()
	{
		base.OnStart ();

		this.m_transform = this.transform;
		// The stored original colour is built from RGB only, so its alpha is 1 and setOrignalColor
		// later puts localAlpha back to 1.
		this.m_origianColor = new Color (this.color.r, this.color.g, this.color.b);

		this.onInitChildren ();
		// This must run after onInitChildren, because it compares the child counters that
		// onInitChildren resets and fills.
		this.onSelfBasicInitialized ();
		
		if (this.updateLayoutSelf && this.enableFullScreenLayout) {
			this.initScreenLayoutInfos ();
			// The origin position is captured only once, so every later layout pass uses the
			// position the label had at its first layout.
			UIWrapperLayout.instance.setUIFullScreenLayout (this.gameObject,this.fullScreenLayout,this.m_originGlobalPosition);
		}

		// A positive languageId replaces the serialized text with the controller's localized
		// string.
		if (this.languageId > 0) {
			string txt = TrueUIControllerCenter.instance.getLanguageText (this.languageId);
			this.setText (txt);
		}
	}
	private bool m_layoutsInfoInitialized = false;
	public void initScreenLayoutInfos(){
		if (this.m_layoutsInfoInitialized) {
			return;
		}
		
		this.m_layoutsInfoInitialized = true;
		this.m_originGlobalPosition = this.transform.position;
	}
	private Vector3 m_originGlobalPosition = Vector3.zero;
	public Vector3 getOriginGlobalPosition(){
		return this.m_originGlobalPosition;
	}
	public float scaleX 
	{
		get{ return this.m_transform.localScale.x;}
		set {
			if (this.m_transform.localScale.x == value) {
				return;
			}
			Vector3 v = this.m_transform.localScale;
			v.x = value;
			this.m_transform.localScale = v;
		}
	}
	public float scaleY 
	{
		get{ return this.m_transform.localScale.y;}
		set {
			
			if (this.m_transform.localScale.y == value) {
				return;
			}
			Vector3 v = this.m_transform.localScale;
			v.y = value;
			this.m_transform.localScale = v;
		}
	}
	private bool m_childrenInitialized = false;
	[HideInInspector]
	public bool childrenCacheInitialized = false;

	private bool m_wrapperCreateInitialized = false;
	private bool m_selfBasicInitialized = false;
	private bool m_totalBasicInitialized = false;
	private bool m_totalWrapperInitialized = false;
	private bool m_initialized = false;
	[HideInInspector]
	public List<MonoBehaviour> children = new List<MonoBehaviour>();

	private int m_childBasicInitialzedCount = 0;
	private int m_childWrapperInitialzedCount = 0;
	private int m_childInitialzedTotal = 0;
	
	private IUIWrapperInitializeEventListener m_initializeEventListener = null;
	private bool m_needSetActiveInitialized = false;
	private bool m_activeAfterInitialized = false;

	private object m_param = null;
	protected bool m_startFlash = false;
	
	protected Color m_origianColor = Color.white;
	public void initOrigianColor(){
		this.m_origianColor = new Color (this.color.r, this.color.g, this.color.b);
	}

	/// <summary>
	/// Only the RGB channels are written and alpha is left untouched, because alpha is driven by
	/// basicAlpha and localAlpha. Writes that leave RGB unchanged are skipped.
	/// </summary>
	public override Color color 
	{
		get{ return base.color;}
		set {
			if (base.color.r == value.r && base.color.g == value.g && base.color.b == value.b) {
				return;
			}
			Color c = base.color;
			c.r = value.r;
			c.g = value.g;
			c.b = value.b;
			base.color = c;
		}
	}
	public Color getOriColor(){
		return this.m_origianColor;
	}
	public void setOrignalColor(){
		this.stopErrorFlash ();
		this.color = this.m_origianColor;
		this.localAlpha = this.m_origianColor.a;
	}
	/// <summary>
	/// Applies one flash colour: its RGB goes through color and its alpha through localAlpha, which
	/// also pushes the new alpha down to the child wrappers.
	/// </summary>
	public void playErrorFlash(int curIndex, Color randomColor){
		this.color = randomColor;
		this.localAlpha = randomColor.a;
	}
	/// <summary>
	/// Registers with the controller, which drives the flash. m_startFlash tells dispose that it
	/// must unregister.
	/// </summary>
	public void startErrorFlash(){
		TrueUIControllerCenter.instance.addFlashLabel (this);
		this.m_startFlash = true;
	}
	private void stopErrorFlash(){
		this.m_startFlash = false;

		TrueUIControllerCenter.instance.stopFlashLabel (this);
	}

	public void setParam(object value){
		this.m_param = value;
	}
	public object getParam(){
		return this.m_param;
	}
	
	public void reset(){
		this.m_transform = this.transform;
	}
	public int basicDepth {
		get {
			return this.m_basicDepth;}
		set {
			this.m_basicDepth = value;
			// For example, basicDepth 10 with localDepth 2 gives depth 12.
			this.depth = this.m_basicDepth + this.m_localDepth;
		}
	}
	public int localDepth {
		get {
			return this.m_localDepth;}
		set {
			this.m_localDepth = value;
			this.depth = this.m_basicDepth + this.m_localDepth;
		}
	}
	public int globalDepth {
		get{ return this.depth;}
	}

	public float x 
	{
		get{ 
			if (this.m_transform != null) {
				return this.m_transform.localPosition.x;
			}
			return 0;
		}
		set {
			if (this.m_transform == null) {
				return;
			}
			if (this.m_transform.localPosition.x == value) {
				return;
			}
			Vector3 v = this.m_transform.localPosition;
			v.x = value;
			this.m_transform.localPosition = v;
		}
	}
	public float y 
	{
		get{ 
			if (this.m_transform != null) {
				return this.m_transform.localPosition.y;
			}
			return 0;
		}
		set {
			if (this.m_transform == null) {
				return;
			}
			if (this.m_transform.localPosition.y == value) {
				return;
			}
			Vector3 v = this.m_transform.localPosition;
			v.y = value;
			this.m_transform.localPosition = v;
		}
	}

	/// <summary>
	/// Reading returns the real active state. Writing before total initialization only records the
	/// request; see getRealVisible for the pending value.
	/// </summary>
	public bool visible 
	{
		get {
			return this.gameObject.activeSelf;
		}
		set {
			if(value){
				this.show();
			}else{
				this.hide();
			}
		}
	}

	[SerializeField][HideInInspector]
	private float m_basicAlpha = 1;
	[SerializeField][HideInInspector]
	private float m_localAlpha = 1;

	public float basicAlpha 
	{
		get {
			return this.m_basicAlpha;}
		set{
			if (this.m_basicAlpha == value) {
				return;
			}
			
			this.m_basicAlpha = value;
			this.onAlphaChange(this.globalAlpha);
		}
	}
	public float localAlpha 
	{
		get {
			return this.m_localAlpha;}
		set{
			if (this.m_localAlpha == value) {
				return;
			}

			this.m_localAlpha = value;
			this.onAlphaChange(this.globalAlpha);
		}
	}
	public float globalAlpha 
	{
		// Effective alpha is the product of the two parts. For example, basicAlpha 0.5 and
		// localAlpha 0.8 give 0.4, which becomes this label's alpha and every child's basicAlpha.
		get{ return this.m_basicAlpha*this.m_localAlpha;}
	}

	protected void onAlphaChange(float value){
		this.alpha = value;
		// Children receive the combined alpha as their basicAlpha, so nested wrappers multiply it
		// again by their own localAlpha.
		if (this.children.Count > 0) {
			int cmax = this.children.Count;
			for(int i=0;i<cmax;i++){
				(this.children[i] as IUIWrapper).basicAlpha = value;
			}
		}
	}
	public void show(){
		// Before total initialization the request is stored and later applied by
		// onTotalWrapperInitialized; the last show or hide call wins.
		if (!this.m_totalWrapperInitialized) {
			this.m_needSetActiveInitialized=true;
			this.m_activeAfterInitialized=true;
			return;
		}

		if (this.gameObject.activeSelf) {
			return;
		}
		this.gameObject.SetActive (true);
	}
	public void hide(){
		if (!this.m_totalWrapperInitialized) {
			this.m_needSetActiveInitialized=true;
			this.m_activeAfterInitialized=false;
			return;
		}
		
		if (!this.gameObject.activeSelf) {
			return;
		}
        this.gameObject.SetActive(false);
	}
	public void setPosition(float vx,float vy){
		// Both coordinates are written in one localPosition assignment, and the call is skipped
		// when neither changes.
		if (this.x == vx && this.y == vy) {
			return;
		}
		Vector3 v = this.m_transform.localPosition;
		v.x = vx;
		v.y = vy;
		this.m_transform.localPosition = v;
	}

	public virtual string getText(){
		return this.text;
	}
	public virtual void setText(string value){
		if (this.text.Equals (value)) {
			return;
		}
		this.text = value;
	}
	/// <summary>
	/// Empty or null text is replaced rather than combined.
	/// </summary>
	public virtual void appendText(string value){
		if (string.IsNullOrEmpty (this.text)) {
			this.text = value;
		}else{
			this.text = StringUtils.combine(this.text,value);
		}
	}
	public virtual void clearText(){
		this.text = string.Empty;
	}
	/// <summary>
	/// Null clears both fonts and always calls onFontChange(null). Passing the current font returns
	/// without notifying. A UIFont goes to bitmapFont, a Font goes to trueTypeFont, and any other
	/// type is ignored.
	/// </summary>
	public void setFont(object value){
		
		if (value == null) {
			if(this.bitmapFont != null){
				this.bitmapFont = null;
			}
			if(this.trueTypeFont != null){
				this.trueTypeFont = null;
			}
			this.onFontChange(null);
			return;
		}
		
		if (this.bitmapFont != null && this.bitmapFont.Equals (value)) {
			return;
		}
		if (this.trueTypeFont != null && this.trueTypeFont.Equals (value)) {
			return;
		}
		if (value is UIFont) {
			this.bitmapFont = value as UIFont;
			this.onFontChange(value);
		} else if (value is Font) {
			this.trueTypeFont = value as Font;
			this.onFontChange(value);
		}
	}
	protected virtual void onFontChange(object value){}
	/// <summary>
	/// The bitmap font takes precedence when both fonts are set.
	/// </summary>
	public object getFont(){
		if (this.bitmapFont != null) {
			return this.bitmapFont;
		}
		return this.trueTypeFont;
	}
	
	/// <summary>
	/// Duplicates are rejected and return false. With init true, the child inherits this label's
	/// combined alpha and depth as its basic values. The scan methods pass false, so a child keeps
	/// its own values when it is collected.
	/// </summary>
	public bool addChild(IUIWrapper wrapper,bool init=true){
		if (this.children.Contains (wrapper as MonoBehaviour)) {
			return false;
		}
		
		this.children.Add ((wrapper as MonoBehaviour));
		if (init) {
			wrapper.basicAlpha = this.globalAlpha;
			wrapper.basicDepth = this.globalDepth;
		}
		return true;
	}
	/// <summary>
	/// A removed child has its basic values reset to alpha 1 and depth 0, so only its local values
	/// remain.
	/// </summary>
	public bool removeChild(IUIWrapper wrapper){
		if (!this.children.Contains (wrapper as MonoBehaviour)) {
			return false;
		}
		
		this.children.Remove (wrapper as MonoBehaviour);
		wrapper.basicAlpha =1;
		wrapper.basicDepth = 0;
		return true;
	}
	public int getChildCount(){
		return this.children.Count;
	}
	
	public void updateLayouts(){
		if (this.enableFullScreenLayout) {
			this.initScreenLayoutInfos ();
			UIWrapperLayout.instance.setUIFullScreenLayout (this.gameObject,this.fullScreenLayout,this.m_originGlobalPosition);
		}
	}

	/// <summary>
	/// Lays out this label first, then recurses through every non-null child wrapper. A disposed
	/// label does nothing.
	/// </summary>
	public void resize(){
		if (this.m_isDisposed) {
			return;
		}
		
		this.updateLayouts ();
		
		int cmax = this.children.Count;
		for(int i=0;i<cmax;i++){
			if(this.children[i] == null){
				continue;
			}
			
			if(this.children[i] is IUIWrapper){
				(this.children[i] as IUIWrapper).resize();
			}
		}
	}
	/// <summary>
	/// Runs only once. The first call marks the label disposed, detaches the number animation timer
	/// and any running flash, clears the text and runs the onDispose hook. When destroy is true, it
	/// also destroys the GameObject immediately.
	/// </summary>
	public void dispose(bool destroy){
		if (this.m_isDisposed) {
			return;
		}
		
		this.m_isDisposed = true;
		TrueUIControllerCenter.instance.removeGlobalTimer (this.onTimeCount);
		if (this.m_startFlash) {
			this.stopErrorFlash ();
		}
		this.text = string.Empty;
		this.onDispose (destroy);
		
		if (destroy) {
			NGUITools.DestroyImmediate (this.gameObject);
		}
	}
	/// <summary>
	/// Subclasses override this and call the base to release the fonts.
	/// </summary>
	protected virtual void onDispose (bool destroy)
	{
		this.bitmapFont = null;
		this.trueTypeFont = null;
	}

	/// <summary>
	/// Global timer tick. Ticks only accumulate time until m_delaySecs has passed, and the tick
	/// that reaches it still returns without counting.
	/// </summary>
	protected void onTimeCount(float deltaTime){
		if (this.m_counter < this.m_delaySecs) {
			this.m_counter+=deltaTime;
			return;
		}
		float singleDelta = deltaTime;
		int step = 1;
		
		// The step is how many units fit into this frame, and it is at least 1. For example,
		// counting from 0 to 100 in 0.5 s gives m_needOneRoundSec 0.005. A 0.016 s frame then
		// gives ceil(3.2) = 4, so the label shows 4, 8, 12 and so on.
		int need = Mathf.CeilToInt(singleDelta/this.m_needOneRoundSec);
		if (need > 1) {
			step = need;
		}
		
		bool final = false;
		if (this.m_targetNum > this.m_curNum) {
			this.m_curNum+=step;
			
			if(this.m_curNum >= this.m_targetNum){
				final = true;
			}
		} else if (this.m_targetNum < this.m_curNum) {
			this.m_curNum-=step;
			
			if(this.m_curNum <= this.m_targetNum){
				final = true;
			}
		}
		
		// On arrival or overshoot the value snaps to the target, the default number sound stops,
		// the completion callback fires once and the timer is removed.
		if (final) {
			TrueUIAudioControllerCenter.instance.stopDefaultNumberSound();
			this.m_curNum = this.m_targetNum;
			this.tryNotiDynamicPlayOverCallback();
			TrueUIControllerCenter.instance.removeGlobalTimer(this.onTimeCount);
		}
		
		this.setLabelNum (this.m_curNum);
	}
	
	private void setLabelNum(long num){
	    this.text = num.ToString ();
	}
	
	private float m_delaySecs = 0;
	private float m_counter = 0;
	public float m_needOneRoundSec = 0;
	public float m_TotleNeedSec = 0;
	protected long m_curNum = 0;
	protected long m_targetNum = 0;
	/// <summary>
	/// Stops the animation without firing the completion callback and blanks the text.
	/// </summary>
	public void resetNum(){
		this.m_targetNum = 0;
		this.m_curNum = 0;
		TrueUIControllerCenter.instance.removeGlobalTimer (this.onTimeCount);
		this.text = string.Empty;
	}
	
	private UIStatic.UIDelegate<object,object> m_dynamicPlayOverCallback = null;
	private object m_callbackParam = null;
	public void setDynamicNum(long fromNum,long targetNum,float playSecs=0.5f,float delaySecs=0,UIStatic.UIDelegate<object,object> callback = null,object callbackParam=null,bool playDefaultAudio=false){
		this.m_counter = 0;
		this.m_delaySecs = delaySecs;
		
		// Any callback still pending from an earlier animation is fired now, before the new one
		// replaces it.
		this.tryNotiDynamicPlayOverCallback ();
		this.m_dynamicPlayOverCallback = callback;
		this.m_callbackParam = callbackParam;
		
		
		// Equal endpoints or a zero duration show the target at once and fire the new callback
		// immediately.
		if (fromNum == targetNum || playSecs == 0) {
			TrueUIControllerCenter.instance.removeGlobalTimer (this.onTimeCount);
			this.tryNotiDynamicPlayOverCallback();
			
			this.setLabelNum (targetNum);
			return;
		}
		long De = 0;
		if (fromNum > targetNum) {
			De = fromNum - targetNum;
		} else {
			De = targetNum - fromNum;
		}
		
		this.m_TotleNeedSec = playSecs;
		this.m_needOneRoundSec = 0.01f;
		if (De != 0) {
			// Seconds per unit of change, found by dividing playSecs by the absolute difference;
			// for example, 0.5 s over 100 units gives 0.005.
			this.m_needOneRoundSec = (float)playSecs / De;
		}
		
		this.m_curNum = fromNum;
		this.m_targetNum = targetNum;

		this.setLabelNum (this.m_curNum);
	
		if (this.m_targetNum != this.m_curNum) {
			if(playDefaultAudio){
				TrueUIAudioControllerCenter.instance.playDefaultNumberSound();
			}
			TrueUIControllerCenter.instance.addGlobalTimer (this.onTimeCount);

		} else {
			this.tryNotiDynamicPlayOverCallback();
			TrueUIControllerCenter.instance.removeGlobalTimer (this.onTimeCount);
		}
	}
	/// <summary>
	/// Fires the completion callback with this label and its parameter, then clears both so the
	/// callback runs only once.
	/// </summary>
	private void tryNotiDynamicPlayOverCallback(){
		if (this.m_dynamicPlayOverCallback != null) {
			this.m_dynamicPlayOverCallback(this, this.m_callbackParam);
			this.m_callbackParam = null;
			this.m_dynamicPlayOverCallback = null;
		}
	}
	public int languageId = 0;
	public void setInitializeEventListener(IUIWrapperInitializeEventListener listener){
		this.m_initializeEventListener = listener;
	}

	/// <summary>
	/// Runs once per label. Without the cached child list it scans the transform hierarchy; with
	/// the cache, only the serialized children list is checked. Either way, each child that is not
	/// yet initialized raises m_childInitialzedTotal and gets this label as its listener.
	/// </summary>
	protected void onInitChildren(){
		if (this.m_childrenInitialized) {
			return;
		}
		this.m_childrenInitialized = true;

		this.m_childBasicInitialzedCount = 0;
		this.m_childWrapperInitialzedCount = 0;
		this.m_childInitialzedTotal = 0;

		if (!this.childrenCacheInitialized) {
			this.onInitChildrenInner(this.m_transform);
		} else {
			this.onInitChildrenInnerByCachedChildren();
		}
	}
	/// <summary>
	/// Collects child wrappers at once without the listener handshake and recursively forces them
	/// as well. It returns early when the normal handshake has already run, or, without the cache,
	/// when children were already collected. It does not set m_childrenInitialized itself.
	/// </summary>
	public void initChildrenForced(){
		if (this.m_childrenInitialized) {
			return;
		}

		if (!this.childrenCacheInitialized) {
			if(this.getChildCount()>0){
				return;
			}

			this.initChildrenForcedInner(this.transform);
		}

		this.onInitChildrenForced();
	}

	protected virtual void onInitChildrenForced(){

	}

	protected void initChildrenForcedInner(Transform trans){
		if (trans == null) {
			return;
		}
		int count = trans.childCount;
		if (count <= 0) {
			return;
		}
		
		Transform ctrans = null;
		IUIWrapper iwrapper = null;
		for (int i=0; i<count; i++) {
			ctrans = trans.GetChild(i);
			if(ctrans.Equals(trans)){continue;}
			// Inactive children and everything below them are skipped.
			if(!ctrans.gameObject.activeSelf) {continue;}
			
			// A GameObject counts as a wrapper through the first component found among UIWrapper,
			// UISpriteWrapper and UILabelWrapper. Finding a wrapper stops the descent, so that
			// wrapper's descendants belong to it.
			iwrapper = ctrans.gameObject.GetComponent<UIWrapper>();
			if(iwrapper == null){
				iwrapper = ctrans.gameObject.GetComponent<UISpriteWrapper>();
			}
			if(iwrapper == null){
				iwrapper = ctrans.gameObject.GetComponent<UILabelWrapper>();
			}
			if(iwrapper!=null){
				this.addChild(iwrapper,false);
				iwrapper.initChildrenForced();
			}else{
				this.initChildrenForcedInner(ctrans);
			}
		}
	}

	protected void onInitChildrenInner(Transform trans){
		if (trans == null) {
			return;
		}
		int count = trans.childCount;
		if (count <= 0) {
			return;
		}
		
		Transform ctrans = null;
		IUIWrapper iwrapper = null;
		for (int i=0; i<count; i++) {
			ctrans = trans.GetChild(i);
			if(ctrans.Equals(trans)){continue;}
			if(!ctrans.gameObject.activeSelf) {continue;}
			
			iwrapper = ctrans.gameObject.GetComponent<UIWrapper>();
			if(iwrapper == null){
				iwrapper = ctrans.gameObject.GetComponent<UISpriteWrapper>();
			}
			if(iwrapper == null){
				iwrapper = ctrans.gameObject.GetComponent<UILabelWrapper>();
			}

			if(iwrapper!=null){
				this.addChild(iwrapper,false);
				// Children that are already initialized are kept but not counted, since they will
				// send no further events.
				if(iwrapper.isInitialized()){continue;}
				
				this.m_childInitialzedTotal++;
				iwrapper.setInitializeEventListener(this);
			}else{
				this.onInitChildrenInner(ctrans);
			}
		}
	}
	protected void onInitChildrenInnerByCachedChildren(){
		IUIWrapper iwrapper = null;
		int cmax = this.children.Count;
		for (int i=0; i<cmax; i++) {
			iwrapper = this.children[i] as IUIWrapper;
			if(iwrapper == null){continue;}
			if(iwrapper.isInitialized()){continue;}
			
			this.m_childInitialzedTotal++;
			iwrapper.setInitializeEventListener(this);
		}
	}
	/// <summary>
	/// Called from OnStart. If every counted child has already reported basic initialization,
	/// including the case with no children where both counts are 0, the label moves straight to the
	/// next stage.
	/// </summary>
	private void onSelfBasicInitialized(){
		if (this.m_selfBasicInitialized) {
			return;
		}
		this.m_selfBasicInitialized = true;
		
		if (this.m_childBasicInitialzedCount >= this.m_childInitialzedTotal) {
			this.onTotalBasicInitialized();
		}
	}
	private void onTotalBasicInitialized(){
		if (this.m_totalBasicInitialized) {
			return;
		}
		this.m_totalBasicInitialized = true;
		
 
		// Tells the parent that this subtree has finished its basic stage.
		if (this.m_initializeEventListener != null) {
			this.m_initializeEventListener.onUIWrapperBasicInitialized (this);
		}
		
		if (this.m_childWrapperInitialzedCount >= this.m_childInitialzedTotal) {
			this.initWrapperImmediate();//case:无wrapper子节点
		}
	}
	private void onTotalWrapperInitialized(){
		if (this.m_totalWrapperInitialized) {
			return;
		}
		this.m_totalWrapperInitialized = true;
		
		// Applies the last show or hide requested before initialization, now that the flag lets
		// show and hide toggle the GameObject.
		if (this.m_needSetActiveInitialized) {
			if(this.m_activeAfterInitialized){
				this.show();
			}else{
				this.hide();
			}
		}
 
		// The parent is notified before this label marks itself initialized and runs its own
		// onWrapperInitialized hook.
		if (this.m_initializeEventListener != null) {
			this.m_initializeEventListener.onUIWrapperTotalInitialized (this);
		}
        this.onInitialized();
	    this.onWrapperInitialized();
	}

	private void onInitialized(){
		if (this.m_initialized) {
			return;
		}
		this.m_initialized = true;
	}
	public bool isInitialized(){
		return this.m_initialized;
	}
	/// <summary>
	/// Reports the pending show or hide while initialization is incomplete, and the real active
	/// state otherwise.
	/// </summary>
	public bool getRealVisible(){
		if (!this.m_totalWrapperInitialized && this.m_needSetActiveInitialized) {
			return this.m_activeAfterInitialized;
		}
		return this.gameObject.activeSelf;
	}
	protected virtual void onWrapperInitialized(){}
	public void initWrapperImmediate(){
		if (this.m_totalWrapperInitialized) {
			return;
		}
		this.onTotalWrapperInitialized ();
	}
	/// <summary>
	/// Listener callback from a child. Completion goes ahead only once this label has also finished
	/// its own basic stage; otherwise onSelfBasicInitialized makes the same check later.
	/// </summary>
	public void onUIWrapperBasicInitialized(IUIWrapper wrapper){
		this.m_childBasicInitialzedCount++;
		
		if (this.m_selfBasicInitialized && this.m_childBasicInitialzedCount >= this.m_childInitialzedTotal) {
			this.onTotalBasicInitialized();
		}
	}
	/// <summary>
	/// Second stage: when every counted child is fully initialized and this label's basic stage is
	/// done, this label completes too.
	/// </summary>
	public void onUIWrapperTotalInitialized(IUIWrapper wrapper){
		this.m_childWrapperInitialzedCount++;
		if (this.m_totalBasicInitialized && this.m_childWrapperInitialzedCount >= this.m_childInitialzedTotal) {
			this.initWrapperImmediate();
		}
	}

    /// <summary>
    /// The explicit interface members forward straight to the base label.
    /// </summary>
    UIWidget.Pivot IUIWrapper.pivot
    {
        get
        {
			return base.pivot;
        }
        set
        {
			base.pivot = value;
        }
    }

	int IUIWrapper.width
    {
        get
        {
			return base.width;
        }
        set
        {
			base.width = value;
        }
    }

	int IUIWrapper.height
    {
        get
        {
			return base.height;
        }
        set
        {
			base.height = value;
        }
    }

	GameObject IUIWrapper.gameObject
    {
        get
        {
            return base.gameObject;
        }
    }
}
