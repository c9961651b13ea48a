/*
 * Turns UITweenData records into configured tween components on a GameObject. createTween picks
 * one create method by the data's type. Each create method gets a disabled component of the right
 * type through an applyRealTween overload, which also writes that component back into the caller's
 * ref tween. It then works out the from and to ends, swapping them when reverse is true, copies
 * the timing fields and picks sync mode through isSyncMode. The bases for position, scale and
 * rotation ends come from applyTargetPosition, applyTargetScale and applyTargetRotation, which
 * read each axis from the target, from an agent chosen by index, or from the player that
 * getHostPlayer returns. Nothing here ever sets enabled to true, so starting the tween is left to
 * the caller.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps no per-call state; the only field is the shared instance, so each create method works only
/// through its arguments and the ref tween.
/// </summary>
public class UITweenCreator {
	#region singleton
	/// <summary>
	/// Created lazily by the instance getter and never cleared afterwards.
	/// </summary>
	private static UITweenCreator m_instance = null;
	public static UITweenCreator instance {
		get{
			// The first read creates the object and every later read returns that same object.
			if(m_instance == null){
				m_instance = new UITweenCreator();
			}
			return m_instance;
		}
	}
	#endregion




	#region creator main method
	/// <summary>
	/// Entry point: configures (and if needed creates) the tween component on target for tweenData.
	/// Null target or data leaves tween untouched. Types not listed in the switch do nothing.
	/// reverse swaps from and to.
	/// </summary>
	public void createTween(ref UITweener tween, GameObject target, UITweenData tweenData, List<Transform> agentList, List<Transform> globalAgentList, bool reverse){
		// These guards apply only to this entry point; the create methods are public and do not
		// repeat them, so a direct caller must pass a non-null target and tweenData.
		if(target == null){
			return ;
		}
		if(tweenData == null){
			return ;
		}
		// Exactly one create method runs per call. Only the position, scale, rotation, position
		// curve and position speed kinds receive the agent lists, because only they resolve bases
		// through the applyTarget helpers.
		switch(tweenData.type){
			case UITweenData.TweenType.Behavior:{
				createBehaviorTween(ref tween, target, tweenData, reverse);
				break;
			}
			case UITweenData.TweenType.Position:{
				createPositionTween(ref tween, target, tweenData, agentList, globalAgentList, reverse);
				break;
			}
			case UITweenData.TweenType.Scale:{
				createScaleTween(ref tween, target, tweenData, agentList, globalAgentList, reverse);
				break;
			}
			case UITweenData.TweenType.Rotation:{
				createRotationTween(ref tween, target, tweenData, agentList, globalAgentList, reverse);
				break;
			}
			case UITweenData.TweenType.Alpha:{
				createAlphaTween(ref tween, target, tweenData, reverse);
				break;
			}
			case UITweenData.TweenType.PositionCurve:{
				createPositionCurveTween(ref tween, target, tweenData, agentList, globalAgentList, reverse);
				break;
			}
			case UITweenData.TweenType.Pause:{
				createPauseTween(ref tween, target, tweenData, reverse);
				break;
			}
			case UITweenData.TweenType.PositionCircle:{
				createPositionCircleTween(ref tween, target, tweenData, reverse);
				break;
			}
			case UITweenData.TweenType.Size:{
				createSizeTween(ref tween, target, tweenData, reverse);
				break;
			}
			case UITweenData.TweenType.Percent:{
				createPercentTween(ref tween, target, tweenData, reverse);
				break;
			}
			case UITweenData.TweenType.Audio:{
				createAudioTween(ref tween, target, tweenData, reverse);
				break;
			}
			case UITweenData.TweenType.PositionSpeed:{
				// PositionSpeed also ends up with a TweenPosition component, so it and Position
				// can share one component on the same target.
				createPositionSpeedTween(ref tween, target, tweenData, agentList, globalAgentList, reverse);
				break;
			}
		}
	}
	#endregion

	#region tween component
	/// <summary>
	/// Ensures tween is a component of the requested type: reuses tween if it already is one,
	/// otherwise takes the first such component on target or adds one, and writes it back to tween.
	/// The result is always disabled so it does not start before its values are set.
	/// </summary>
	protected void applyRealTween(ref TweenBehavior realTween, ref UITweener tween, GameObject target)
	{
		// The incoming value of realTween is ignored; it acts purely as an output.
		realTween = null;
		if(tween != null)
		{
			// A tween that already has this exact type, or a subclass of it, is kept even if it
			// sits on a GameObject other than target, and tween is not reassigned in that case.
			realTween = tween as TweenBehavior;
			if(realTween == null)
			{
				// A tween of some other type is not removed or disabled here; tween is just
				// repointed to the component found on target. GetComponent returns the first
				// match, so when target has several of this type the same one is chosen each time.
				realTween = target.GetComponent<TweenBehavior>();
				if(realTween == null)
				{
					// A component is added only when target has none of this type, so repeated
					// calls on the same target reuse one component.
					realTween = target.AddComponent<TweenBehavior>();
				}
				tween = realTween;
			}
		}
		else
		{
			// With no tween passed in, the same search-then-add steps run and the result becomes
			// the caller's tween.
			realTween = target.GetComponent<TweenBehavior>();
			if(realTween == null)
			{
				realTween = target.AddComponent<TweenBehavior>();
			}
			tween = realTween;
		}
		realTween.enabled = false;
	}
	/// <summary>
	/// Same steps as the TweenBehavior overload, for TweenPosition; both createPositionTween and
	/// createPositionSpeedTween go through this one.
	/// </summary>
	protected void applyRealTween(ref TweenPosition realTween, ref UITweener tween, GameObject target)
	{
		realTween = null;
		if(tween != null)
		{
			realTween = tween as TweenPosition;
			if(realTween == null)
			{
				realTween = target.GetComponent<TweenPosition>();
				if(realTween == null)
				{
					realTween = target.AddComponent<TweenPosition>();
				}
				tween = realTween;
			}
		}
		else
		{
			realTween = target.GetComponent<TweenPosition>();
			if(realTween == null)
			{
				realTween = target.AddComponent<TweenPosition>();
			}
			tween = realTween;
		}
		realTween.enabled = false;
	}
	/// <summary>
	/// Same search, add and disable steps, for TweenScale.
	/// </summary>
	protected void applyRealTween(ref TweenScale realTween, ref UITweener tween, GameObject target)
	{
		realTween = null;
		if(tween != null)
		{
			realTween = tween as TweenScale;
			if(realTween == null)
			{
				realTween = target.GetComponent<TweenScale>();
				if(realTween == null)
				{
					realTween = target.AddComponent<TweenScale>();
				}
				tween = realTween;
			}
		}
		else
		{
			realTween = target.GetComponent<TweenScale>();
			if(realTween == null)
			{
				realTween = target.AddComponent<TweenScale>();
			}
			tween = realTween;
		}
		realTween.enabled = false;
	}
	/// <summary>
	/// Same search, add and disable steps, for TweenRotation.
	/// </summary>
	protected void applyRealTween(ref TweenRotation realTween, ref UITweener tween, GameObject target)
	{
		realTween = null;
		if(tween != null)
		{
			realTween = tween as TweenRotation;
			if(realTween == null)
			{
				realTween = target.GetComponent<TweenRotation>();
				if(realTween == null)
				{
					realTween = target.AddComponent<TweenRotation>();
				}
				tween = realTween;
			}
		}
		else
		{
			realTween = target.GetComponent<TweenRotation>();
			if(realTween == null)
			{
				realTween = target.AddComponent<TweenRotation>();
			}
			tween = realTween;
		}
		realTween.enabled = false;
	}
	/// <summary>
	/// Same steps for TweenAlpha; createAlphaTween calls it only after an alpha source has been
	/// found, so a target with none of those sources gets no component.
	/// </summary>
	protected void applyRealTween(ref TweenAlpha realTween, ref UITweener tween, GameObject target)
	{
		realTween = null;
		if(tween != null)
		{
			realTween = tween as TweenAlpha;
			if(realTween == null)
			{
				realTween = target.GetComponent<TweenAlpha>();
				if(realTween == null)
				{
					realTween = target.AddComponent<TweenAlpha>();
				}
				tween = realTween;
			}
		}
		else
		{
			realTween = target.GetComponent<TweenAlpha>();
			if(realTween == null)
			{
				realTween = target.AddComponent<TweenAlpha>();
			}
			tween = realTween;
		}
		realTween.enabled = false;
	}
	/// <summary>
	/// Same search, add and disable steps, for TweenPositionCurve.
	/// </summary>
	protected void applyRealTween(ref TweenPositionCurve realTween, ref UITweener tween, GameObject target)
	{
		realTween = null;
		if(tween != null)
		{
			realTween = tween as TweenPositionCurve;
			if(realTween == null)
			{
				realTween = target.GetComponent<TweenPositionCurve>();
				if(realTween == null)
				{
					realTween = target.AddComponent<TweenPositionCurve>();
				}
				tween = realTween;
			}
		}
		else
		{
			realTween = target.GetComponent<TweenPositionCurve>();
			if(realTween == null)
			{
				realTween = target.AddComponent<TweenPositionCurve>();
			}
			tween = realTween;
		}
		realTween.enabled = false;
	}
	/// <summary>
	/// Same steps for TweenPause; both pause overloads use it.
	/// </summary>
	protected void applyRealTween(ref TweenPause realTween, ref UITweener tween, GameObject target)
	{
		realTween = null;
		if(tween != null)
		{
			realTween = tween as TweenPause;
			if(realTween == null)
			{
				realTween = target.GetComponent<TweenPause>();
				if(realTween == null)
				{
					realTween = target.AddComponent<TweenPause>();
				}
				tween = realTween;
			}
		}
		else
		{
			realTween = target.GetComponent<TweenPause>();
			if(realTween == null)
			{
				realTween = target.AddComponent<TweenPause>();
			}
			tween = realTween;
		}
		realTween.enabled = false;
	}
	/// <summary>
	/// Same steps for TweenPositionCircle; reached only when the data has an extendTarget.
	/// </summary>
	protected void applyRealTween(ref TweenPositionCircle realTween, ref UITweener tween, GameObject target)
	{
		realTween = null;
		if(tween != null)
		{
			realTween = tween as TweenPositionCircle;
			if(realTween == null)
			{
				realTween = target.GetComponent<TweenPositionCircle>();
				if(realTween == null)
				{
					realTween = target.AddComponent<TweenPositionCircle>();
				}
				tween = realTween;
			}
		}
		else
		{
			realTween = target.GetComponent<TweenPositionCircle>();
			if(realTween == null)
			{
				realTween = target.AddComponent<TweenPositionCircle>();
			}
			tween = realTween;
		}
		realTween.enabled = false;
	}
	/// <summary>
	/// Same steps for TweenSize; reached only after a size wrapper has been found on target.
	/// </summary>
	protected void applyRealTween(ref TweenSize realTween, ref UITweener tween, GameObject target)
	{
		realTween = null;
		if(tween != null)
		{
			realTween = tween as TweenSize;
			if(realTween == null)
			{
				realTween = target.GetComponent<TweenSize>();
				if(realTween == null)
				{
					realTween = target.AddComponent<TweenSize>();
				}
				tween = realTween;
			}
		}
		else
		{
			realTween = target.GetComponent<TweenSize>();
			if(realTween == null)
			{
				realTween = target.AddComponent<TweenSize>();
			}
			tween = realTween;
		}
		realTween.enabled = false;
	}
	/// <summary>
	/// Same steps for TweenPercent; reached only after a progress bar or a filled sprite has been
	/// found.
	/// </summary>
	protected void applyRealTween(ref TweenPercent realTween, ref UITweener tween, GameObject target)
	{
		realTween = null;
		if(tween != null)
		{
			realTween = tween as TweenPercent;
			if(realTween == null)
			{
				realTween = target.GetComponent<TweenPercent>();
				if(realTween == null)
				{
					realTween = target.AddComponent<TweenPercent>();
				}
				tween = realTween;
			}
		}
		else
		{
			realTween = target.GetComponent<TweenPercent>();
			if(realTween == null)
			{
				realTween = target.AddComponent<TweenPercent>();
			}
			tween = realTween;
		}
		realTween.enabled = false;
	}
	/// <summary>
	/// Same search, add and disable steps, for TweenAudio.
	/// </summary>
	protected void applyRealTween(ref TweenAudio realTween, ref UITweener tween, GameObject target)
	{
		realTween = null;
		if(tween != null)
		{
			realTween = tween as TweenAudio;
			if(realTween == null)
			{
				realTween = target.GetComponent<TweenAudio>();
				if(realTween == null)
				{
					realTween = target.AddComponent<TweenAudio>();
				}
				tween = realTween;
			}
		}
		else
		{
			realTween = target.GetComponent<TweenAudio>();
			if(realTween == null)
			{
				realTween = target.AddComponent<TweenAudio>();
			}
			tween = realTween;
		}
		realTween.enabled = false;
	}
	/// <summary>
	/// Sync mode applies only to tweens that follow time scale; tweens that ignore time scale
	/// always run locally.
	/// </summary>
	protected bool isSyncMode(bool ignoreTimeScale){
		// The battle controller's sync-key flag is read on each call, so the result follows the
		// battle state at creation time. For example, sync-key on with ignoreTimeScale false gives
		// true, while sync-key on with ignoreTimeScale true gives false. Each create method calls
		// this after copying ignoreTimeScale onto the component.
		if(CyviDor.ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode()&& !ignoreTimeScale){
			return true;
		}
		return false;
	}
	#endregion

	#region create user's tween
	/// <summary>
	/// Clears tween and returns when no behavior name is given, or when no Animation or clip can be
	/// found, so callers must handle tween becoming null.
	/// </summary>
	public void createBehaviorTween(ref UITweener tween, GameObject target, UITweenData tweenData, bool reverse){
		if(string.IsNullOrEmpty(tweenData.behavior)){
			// Clearing tween only drops the caller's reference; the component it pointed to stays
			// on its GameObject with its old settings.
			if(tween != null)
			{
				tween = null;
			}
			return ;
		}
		
		Animation animation = null;
		// A cached Animation on a reused TweenBehavior is taken first, avoiding a search of the
		// children.
		if(tween is TweenBehavior){
			animation = (tween as TweenBehavior).cachedAnimationComp;
		}
		if(animation == null){
			// Includes inactive children; only the first Animation found is used.
			Animation[] animations = target.GetComponentsInChildren<Animation>(true);
			if(animations != null && animations.Length > 0){
				animation = animations[0];
			}
			if(animation == null){
				if(tween != null)
				{
					tween = null;
				}
				// The error is logged, naming the target and the behavior, only when the debug
				// flag is on; the early return happens either way.
				if(CyviDor.DebugInfo.DEBUG){
					Debug.LogError(string.Format("{0} 播放 {1} 动作时出错: 缺少Animation组件", target.name, tweenData.behavior));
				}
				return ;
			}
		}
		
		// The clip is looked up by the behavior name; a name that matches no clip on this
		// Animation takes the branch below.
		AnimationClip clip = animation.GetClip(tweenData.behavior);
		if(clip == null){
			if(tween != null)
			{
				tween = null;
			}
			if(CyviDor.DebugInfo.DEBUG){
				Debug.LogError(string.Format("{0} 播放 {1} 动作时出错: 缺少动作", target.name, tweenData.behavior));
			}
			return ;
		}
		
		TweenBehavior realTween = null;
		// The component is fetched only after the Animation and clip checks pass, so a failed
		// lookup never adds a TweenBehavior to target.
		applyRealTween(ref realTween, ref tween, target);
		
		// The behavior name is stored rather than the clip; the clip was needed here only to check
		// that it exists and to read its length.
		realTween.behavior = tweenData.behavior;
		realTween.method = tweenData.method;
		realTween.style = tweenData.style;
		// A duration of zero or less means "play the whole clip"; e.g. duration 0 with a 1.2 s
		// clip gives 1.2 s.
		realTween.duration = tweenData.duration <= 0 ? clip.length : tweenData.duration;
		realTween.delay = tweenData.delay;
		realTween.ignoreTimeScale = tweenData.ignoreTimeScale;
		realTween.canPause = tweenData.getCanPause();
		
		// ignoreTimeScale is set just above, so the sync choice follows the data's flag for this
		// tween.
		if(isSyncMode(realTween.ignoreTimeScale)){
			realTween.turnOnSyncMode();
		}else{
			realTween.turnOffSyncMode();
		}
	}
	/// <summary>
	/// Each end is its base (from applyTargetPosition) plus the configured offset. E.g. base x from
	/// an agent at 4 and offset x of 1 gives x = 5; a FROM_VALUE axis gets 0 + offset.
	/// </summary>
	public void createPositionTween(ref UITweener tween, GameObject target, UITweenData tweenData, List<Transform> agentList, List<Transform> globalAgentList, bool reverse){
		TweenPosition realTween = null;
		// The component is fetched first, so target always gains or reuses a TweenPosition, even
		// when both ends turn out to be plain offsets.
		applyRealTween(ref realTween, ref tween, target);

		// baseValue is reused for both ends; applyTargetPosition resets it, so the to end never
		// inherits the from base.
		Vector3 baseValue = Vector3.zero;
		Vector3 tarVector3 = Vector3.zero;
		Vector3 fromVector3 = Vector3.zero;
		// The from base must be consumed into tarVector3 before the to call below overwrites
		// baseValue, so these two blocks must keep their order.
		applyTargetPosition(tweenData.fromCurrentX, tweenData.fromCurrentY, tweenData.fromCurrentZ, tweenData.fromXIndex, tweenData.fromYIndex, tweenData.fromZIndex, target.transform, agentList, globalAgentList, tweenData.worldSpace, ref baseValue);
		// fromVector3 holds the configured offset for the from end here and is reused for the to
		// end's offset below.
		fromVector3 = tweenData.getVectorFrom();
		tarVector3 = fromVector3 + baseValue;
		// With reverse the computed from end is stored as to, so the tween plays back from the to
		// end.
		if(reverse){
			realTween.to = tarVector3;
		}else{
			realTween.from = tarVector3;
		}

		// Example: toCurrentY set to Current with toYIndex 1 and agentList[0] at local y 2, plus a
		// to offset y of 3, gives to.y = 5 when worldSpace is false.
		applyTargetPosition(tweenData.toCurrentX, tweenData.toCurrentY, tweenData.toCurrentZ, tweenData.toXIndex, tweenData.toYIndex, tweenData.toZIndex, target.transform, agentList, globalAgentList, tweenData.worldSpace, ref baseValue);
		fromVector3 = tweenData.getVectorTo();
		tarVector3 = fromVector3 + baseValue;
		if(reverse){
			realTween.from = tarVector3;
		}else{
			realTween.to = tarVector3;
		}
		
		realTween.method = tweenData.method;
		realTween.style = tweenData.style;
		// duration is copied as given, so zero reaches the component unchanged; only the Behavior
		// tween replaces a non-positive duration with the clip length.
		realTween.duration = tweenData.duration;
		// A null curve leaves whatever curve the reused component already had.
		if(tweenData.curve != null){
			realTween.animationCurve = tweenData.curve;
		}
		realTween.delay = tweenData.delay;
		// The same flag chose position or localPosition inside applyTargetPosition, so the bases
		// and the component use the same space.
		realTween.worldSpace = tweenData.worldSpace;
		realTween.ignoreTimeScale = tweenData.ignoreTimeScale;
		realTween.canPause = tweenData.getCanPause();
		
		if(isSyncMode(realTween.ignoreTimeScale)){
			realTween.turnOnSyncMode();
		}else{
			realTween.turnOffSyncMode();
		}
	}
	public void createScaleTween(ref UITweener tween, GameObject target, UITweenData tweenData, List<Transform> agentList, List<Transform> globalAgentList, bool reverse){
		TweenScale realTween = null;
		// Scale has no world-space option; every base is read from localScale.
		applyRealTween(ref realTween, ref tween, target);
		
		// This seed is thrown away: applyTargetScale zeroes baseValue, so a FROM_VALUE axis ends
		// up with scale 0 + offset, not current scale + offset.
		Vector3 baseValue = target.transform.localScale;
		Vector3 tarVector3 = baseValue;
		Vector3 fromVector3 = tweenData.getVectorFrom();
		// Example: fromCurrentX not None, no agent index, target localScale.x 2 and a from offset
		// x of 0.5 give from.x = 2.5; with reverse that value becomes to.x instead.
		applyTargetScale(tweenData.fromCurrentX, tweenData.fromCurrentY, tweenData.fromCurrentZ, tweenData.fromXIndex, tweenData.fromYIndex, tweenData.fromZIndex, target.transform, agentList, globalAgentList, ref baseValue);
		tarVector3 = fromVector3 + baseValue;
		if(reverse){
			realTween.to = tarVector3;
		}else{
			realTween.from = tarVector3;
		}
		
		// baseValue is reset inside applyTargetScale, so the to base never carries over anything
		// from the from base.
		applyTargetScale(tweenData.toCurrentX, tweenData.toCurrentY, tweenData.toCurrentZ, tweenData.toXIndex, tweenData.toYIndex, tweenData.toZIndex, target.transform, agentList, globalAgentList, ref baseValue);
		fromVector3 = tweenData.getVectorTo();
		tarVector3 = fromVector3 + baseValue;
		if(reverse){
			realTween.from = tarVector3;
		}else{
			realTween.to = tarVector3;
		}
		
		realTween.method = tweenData.method;
		realTween.style = tweenData.style;
		realTween.duration = tweenData.duration;
		if(tweenData.curve != null){
			realTween.animationCurve = tweenData.curve;
		}
		realTween.delay = tweenData.delay;
		realTween.ignoreTimeScale = tweenData.ignoreTimeScale;
		realTween.canPause = tweenData.getCanPause();
		
		if(isSyncMode(realTween.ignoreTimeScale)){
			realTween.turnOnSyncMode();
		}else{
			realTween.turnOffSyncMode();
		}
	}
	public void createRotationTween(ref UITweener tween, GameObject target, UITweenData tweenData, List<Transform> agentList, List<Transform> globalAgentList, bool reverse){
		TweenRotation realTween = null;
		// Rotation bases are Euler angles in degrees, read per axis, and the tween ends are stored
		// as Euler vectors.
		applyRealTween(ref realTween, ref tween, target);
		
		// As with scale, applyTargetRotation zeroes this before use.
		Vector3 baseValue = target.transform.localEulerAngles;
		Vector3 tarVector3 = baseValue;
		Vector3 fromVector3 = tweenData.getVectorFrom();
		// Example: target localEulerAngles.z 30, fromCurrentZ not None and a from offset z of 45
		// give from.z = 75; with reverse the 75 is written to the to end.
		applyTargetRotation(tweenData.fromCurrentX, tweenData.fromCurrentY, tweenData.fromCurrentZ, tweenData.fromXIndex, tweenData.fromYIndex, tweenData.fromZIndex, target.transform, agentList, globalAgentList, ref baseValue);
		tarVector3 = fromVector3 + baseValue;
		if(reverse){
			realTween.to = tarVector3;
		}else{
			realTween.from = tarVector3;
		}
		
		// The to end is resolved the same way and is independent of the from end, since baseValue
		// is zeroed first.
		applyTargetRotation(tweenData.toCurrentX, tweenData.toCurrentY, tweenData.toCurrentZ, tweenData.toXIndex, tweenData.toYIndex, tweenData.toZIndex, target.transform, agentList, globalAgentList, ref baseValue);
		fromVector3 = tweenData.getVectorTo();
		tarVector3 = fromVector3 + baseValue;
		if(reverse){
			realTween.from = tarVector3;
		}else{
			realTween.to = tarVector3;
		}
		
		realTween.method = tweenData.method;
		realTween.style = tweenData.style;
		realTween.duration = tweenData.duration;
		if(tweenData.curve != null){
			realTween.animationCurve = tweenData.curve;
		}
		realTween.delay = tweenData.delay;
		realTween.ignoreTimeScale = tweenData.ignoreTimeScale;
		realTween.canPause = tweenData.getCanPause();
		
		if(isSyncMode(realTween.ignoreTimeScale)){
			realTween.turnOnSyncMode();
		}else{
			realTween.turnOffSyncMode();
		}
	}
	/// <summary>
	/// Alpha source is searched in a fixed order: NGUI-style wrapper, then mesh wrapper (self
	/// before children), then NGUI UIRect. Only the first match is used. With none found, tween is
	/// left unchanged.
	/// </summary>
	public void createAlphaTween(ref UITweener tween, GameObject target, UITweenData tweenData, bool reverse){
		// The cached wrappers are read only when tween already is a TweenAlpha; any other tween
		// type starts the search from scratch.
		IUIWrapper spriteComp = null;
		IMeshUIWrapper uiContainerComp = null;
		if(tween is TweenAlpha){
			spriteComp = (tween as TweenAlpha).cachedUIWrapper;
			uiContainerComp = (tween as TweenAlpha).cachedMeshUIWrapper;
		}
		// A cached mesh wrapper means the earlier match was a mesh wrapper, so the sprite search
		// is skipped.
		if(uiContainerComp == null){
			// try to get IUIWrapper
			if(spriteComp == null){
				// Only target itself is checked for these three wrapper types, in the order
				// UIWrapper, UISpriteWrapper, UILabelWrapper, and the first hit wins.
				spriteComp = target.GetComponent<UIWrapper>();
			}
			if(spriteComp == null){
				spriteComp = target.GetComponent<UISpriteWrapper>();
			}
			if(spriteComp == null){
				spriteComp = target.GetComponent<UILabelWrapper>();
			}
		}
		
		TweenAlpha realTween = null;
		// This branch returns when done, so the mesh-wrapper and UIRect searches run only when no
		// sprite-style wrapper was found.
		if(spriteComp != null){
			applyRealTween(ref realTween, ref tween, target);
			
			if(reverse){
				// Only the X mode matters for a scalar; any non-FROM_VALUE mode adds the offset to
				// the current alpha, e.g. alpha 0.8 with offset -0.5 gives 0.3.
				if(tweenData.fromCurrentX != UITweenData.TweenFromType.None){
					realTween.to = spriteComp.localAlpha + tweenData.getFloatFrom();
				}else{
					realTween.to = tweenData.getFloatFrom();
				}
				if(tweenData.toCurrentX != UITweenData.TweenFromType.None){
					realTween.from = spriteComp.localAlpha + tweenData.getFloatTo();
				}else{
					realTween.from = tweenData.getFloatTo();
				}
			}else{
				// Without reverse the from end follows fromCurrentX and the to end follows
				// toCurrentX, each on its own. The sum is not clamped, so an alpha of 0.8 plus an
				// offset of 0.5 gives 1.3.
				if(tweenData.fromCurrentX != UITweenData.TweenFromType.None){
					realTween.from = spriteComp.localAlpha + tweenData.getFloatFrom();
				}else{
					realTween.from = tweenData.getFloatFrom();
				}
				if(tweenData.toCurrentX != UITweenData.TweenFromType.None){
					realTween.to = spriteComp.localAlpha + tweenData.getFloatTo();
				}else{
					realTween.to = tweenData.getFloatTo();
				}
			}
			
			realTween.method = tweenData.method;
			realTween.style = tweenData.style;
			// duration, delay and the curve follow the same rules as in the position tween.
			realTween.duration = tweenData.duration;
			if(tweenData.curve != null){
				realTween.animationCurve = tweenData.curve;
			}
			realTween.delay = tweenData.delay;
			realTween.ignoreTimeScale = tweenData.ignoreTimeScale;
			realTween.canPause = tweenData.getCanPause();
			
			if(isSyncMode(realTween.ignoreTimeScale)){
				realTween.turnOnSyncMode();
			}else{
				realTween.turnOffSyncMode();
			}
			return ;
		}
		
		// try to get IMeshUIWrapper
		if(uiContainerComp == null){
			uiContainerComp = target.GetComponent<MeshUIWrapperBase>();
		}
		if(uiContainerComp == null){
			uiContainerComp = target.GetComponent<MeshUIWrapperContainer>();
		}
		if(uiContainerComp == null){
			// Children are searched only after both checks on target itself miss, and each child
			// search is for one wrapper type at a time.
			uiContainerComp = target.GetComponentInChildren<MeshUIWrapperBase>();
		}
		if(uiContainerComp == null){
			uiContainerComp = target.GetComponentInChildren<MeshUIWrapperContainer>();
		}
		if(uiContainerComp != null){
			// Same end rules as the sprite branch, with uiContainerComp.localAlpha as the base.
			applyRealTween(ref realTween, ref tween, target);
			
			if(reverse){
				if(tweenData.fromCurrentX != UITweenData.TweenFromType.None){
					realTween.to = uiContainerComp.localAlpha + tweenData.getFloatFrom();
				}else{
					realTween.to = tweenData.getFloatFrom();
				}
				if(tweenData.toCurrentX != UITweenData.TweenFromType.None){
					realTween.from = uiContainerComp.localAlpha + tweenData.getFloatTo();
				}else{
					realTween.from = tweenData.getFloatTo();
				}
			}else{
				if(tweenData.fromCurrentX != UITweenData.TweenFromType.None){
					realTween.from = uiContainerComp.localAlpha + tweenData.getFloatFrom();
				}else{
					realTween.from = tweenData.getFloatFrom();
				}
				if(tweenData.toCurrentX != UITweenData.TweenFromType.None){
					realTween.to = uiContainerComp.localAlpha + tweenData.getFloatTo();
				}else{
					realTween.to = tweenData.getFloatTo();
				}
			}
			
			realTween.method = tweenData.method;
			realTween.style = tweenData.style;
			realTween.duration = tweenData.duration;
			if(tweenData.curve != null){
				realTween.animationCurve = tweenData.curve;
			}
			realTween.delay = tweenData.delay;
			realTween.ignoreTimeScale = tweenData.ignoreTimeScale;
			realTween.canPause = tweenData.getCanPause();
			
			if(isSyncMode(realTween.ignoreTimeScale)){
				realTween.turnOnSyncMode();
			}else{
				realTween.turnOffSyncMode();
			}
			return ;
		}
		
		// try to get NGUI.UIRect
		UIRect nguiRect = target.GetComponent<UIRect>();
		if(nguiRect == null){
			nguiRect = target.GetComponentInChildren<UIRect>();
		}
		// When no UIRect is found either, the method ends without touching tween, so the caller
		// keeps whatever tween held before.
		if(nguiRect != null){
			applyRealTween(ref realTween, ref tween, target);
			
			if(reverse){
				if(tweenData.fromCurrentX != UITweenData.TweenFromType.None){
					// Here the base is the UIRect alpha property rather than a wrapper's
					// localAlpha; the adding rule is the same.
					realTween.to = nguiRect.alpha + tweenData.getFloatFrom();
				}else{
					realTween.to = tweenData.getFloatFrom();
				}
				if(tweenData.toCurrentX != UITweenData.TweenFromType.None){
					realTween.from = nguiRect.alpha + tweenData.getFloatTo();
				}else{
					realTween.from = tweenData.getFloatTo();
				}
			}else{
				if(tweenData.fromCurrentX != UITweenData.TweenFromType.None){
					realTween.from = nguiRect.alpha + tweenData.getFloatFrom();
				}else{
					realTween.from = tweenData.getFloatFrom();
				}
				if(tweenData.toCurrentX != UITweenData.TweenFromType.None){
					realTween.to = nguiRect.alpha + tweenData.getFloatTo();
				}else{
					realTween.to = tweenData.getFloatTo();
				}
			}
			
			realTween.method = tweenData.method;
			realTween.style = tweenData.style;
			realTween.duration = tweenData.duration;
			if(tweenData.curve != null){
				realTween.animationCurve = tweenData.curve;
			}
			realTween.delay = tweenData.delay;
			realTween.ignoreTimeScale = tweenData.ignoreTimeScale;
			realTween.canPause = tweenData.getCanPause();
			
			if(isSyncMode(realTween.ignoreTimeScale)){
				realTween.turnOnSyncMode();
			}else{
				realTween.turnOffSyncMode();
			}
			return ;
		}
	}
	/// <summary>
	/// Same endpoint rules as createPositionTween; apex is copied as given. Unlike the plain
	/// position tween, delay is not set here.
	/// </summary>
	public void createPositionCurveTween(ref UITweener tween, GameObject target, UITweenData tweenData, List<Transform> agentList, List<Transform> globalAgentList, bool reverse){
		TweenPositionCurve realTween = null;
		applyRealTween(ref realTween, ref tween, target);
		
		Vector3 baseValue = Vector3.zero;
		Vector3 tarVector3 = Vector3.zero;
		Vector3 fromVector3 = Vector3.zero;
		// Same two-step base and offset sequence as createPositionTween, using worldSpace to
		// choose between position and localPosition.
		applyTargetPosition(tweenData.fromCurrentX, tweenData.fromCurrentY, tweenData.fromCurrentZ, tweenData.fromXIndex,tweenData.fromYIndex, tweenData.fromZIndex, target.transform, agentList, globalAgentList, tweenData.worldSpace, ref baseValue);
		fromVector3 = tweenData.getVectorFrom();
		tarVector3 = fromVector3 + baseValue;
		if(reverse){
			realTween.to = tarVector3;
		}else{
			realTween.from = tarVector3;
		}
		
		applyTargetPosition(tweenData.toCurrentX, tweenData.toCurrentY, tweenData.toCurrentZ, tweenData.toXIndex,tweenData.toYIndex, tweenData.toZIndex, target.transform, agentList, globalAgentList, tweenData.worldSpace, ref baseValue);
		fromVector3 = tweenData.getVectorTo();
		tarVector3 = fromVector3 + baseValue;
		if(reverse){
			realTween.from = tarVector3;
		}else{
			realTween.to = tarVector3;
		}
		
		// reverse swaps only from and to, so a reversed curve tween keeps the same apex.
		realTween.apex = tweenData.getVectorApex();
		
		realTween.method = tweenData.method;
		realTween.style = tweenData.style;
		realTween.duration = tweenData.duration;
		if(tweenData.curve != null){
			realTween.animationCurve = tweenData.curve;
		}
		realTween.worldSpace = tweenData.worldSpace;
		realTween.ignoreTimeScale = tweenData.ignoreTimeScale;
		realTween.canPause = tweenData.getCanPause();
		
		if(isSyncMode(realTween.ignoreTimeScale)){
			realTween.turnOnSyncMode();
		}else{
			realTween.turnOffSyncMode();
		}
	}
	/// <summary>
	/// A pause has no ends to compute, so only the timing fields and the sync mode are set.
	/// </summary>
	public void createPauseTween(ref UITweener tween, GameObject target, UITweenData tweenData, bool reverse){
		TweenPause realTween = null;
		applyRealTween(ref realTween, ref tween, target);
		
		realTween.method = tweenData.method;
		realTween.style = tweenData.style;
		// tweenData.duration is copied as given, so zero produces a pause of zero length.
		realTween.duration = tweenData.duration;
		realTween.delay = tweenData.delay;
		realTween.ignoreTimeScale = tweenData.ignoreTimeScale;
		realTween.canPause = tweenData.getCanPause();
		
		if(isSyncMode(realTween.ignoreTimeScale)){
			realTween.turnOnSyncMode();
		}else{
			realTween.turnOffSyncMode();
		}
	}
	/// <summary>
	/// Overload that lets the caller supply the duration instead of tweenData.duration.
	/// </summary>
	public void createPauseTween(ref UITweener tween, GameObject target, UITweenData tweenData, float duration, bool reverse){
		TweenPause realTween = null;
		applyRealTween(ref realTween, ref tween, target);
		
		realTween.method = tweenData.method;
		realTween.style = tweenData.style;
		realTween.duration = duration;
		realTween.delay = tweenData.delay;
		realTween.ignoreTimeScale = tweenData.ignoreTimeScale;
		realTween.canPause = tweenData.getCanPause();
		
		if(isSyncMode(realTween.ignoreTimeScale)){
			realTween.turnOnSyncMode();
		}else{
			realTween.turnOffSyncMode();
		}
	}
	/// <summary>
	/// Orbits around extendTarget; without one nothing happens and tween is left unchanged. The
	/// three tween channels are angle (x), radius (y) and the coordinate along the axis (z).
	/// </summary>
	public void createPositionCircleTween(ref UITweener tween, GameObject target, UITweenData tweenData, bool reverse){
		// A null extendTarget skips everything, including the component lookup, so nothing is
		// added to target.
		if(tweenData.extendTarget != null){
			TweenPositionCircle realTween = null;
			applyRealTween(ref realTween, ref tween, target);
			
			// extendParamA is cast directly to the direction enum, so its numeric value must match
			// that enum.
			realTween.dir = (TweenPositionCircle.Direction)tweenData.extendParamA;
			
			Vector3 baseValue = Vector3.zero;
			Vector3 fromVector3 = Vector3.zero;
			Vector3 toVector3 = Vector3.zero;
			Vector3 curVector3 = Vector3.zero;
			
			float curThird = 0;
			float curDistance = 0;
			float curAngle = 0;
			// Both the target and the centre are read in the same space, so the radius and angle
			// below are measured consistently; worldSpace is also copied onto the component later.
			if(tweenData.worldSpace){
				curVector3 = target.transform.position;
				toVector3 = tweenData.extendTarget.transform.position;
			}else{
				curVector3 = target.transform.localPosition;
				toVector3 = tweenData.extendTarget.transform.localPosition;
			}
			
			// Each direction picks the plane of the orbit; the reference vector for the angle sets
			// where 0 degrees is.
			if(realTween.dir == TweenPositionCircle.Direction.XY){
				// Example: target at (3,4) and centre at (0,0) in the XY plane give curDistance 5.
				// curThird keeps the target's z, which the orbit treats as its own channel.
				curDistance = Vector2.Distance(new Vector2(curVector3.x, curVector3.y), new Vector2(toVector3.x, toVector3.y));
				curThird = curVector3.z;
				
				// curAngle is computed only when the from X mode asks for it; when only toCurrentX
				// does, the to angle gets 0 as its base.
				if(tweenData.fromCurrentX != UITweenData.TweenFromType.None){
					// Vector2.Angle gives only 0..180, so the side of the centre is used to extend
					// it to 0..360; e.g. 90 on the far side becomes 270.
					if(toVector3.x <= curVector3.x){
						// The vector runs from the target to the centre. Example: target (-5,0),
						// centre (0,0) gives (5,0), 90 degrees from up, and because the centre's x
						// is larger the result is 360 - 90 = 270. Target (0,-5) gives 0.
						curAngle = Vector2.Angle(new Vector3(toVector3.x-curVector3.x, toVector3.y-curVector3.y, 0), Vector3.up);
					}else{
						curAngle = 360-Vector2.Angle(new Vector3(toVector3.x-curVector3.x, toVector3.y-curVector3.y, 0), Vector3.up);
					}
				}
			}else if(realTween.dir == TweenPositionCircle.Direction.XZ){
				// In the XZ plane the radius uses x and z, and the target's y becomes the third
				// channel.
				curDistance = Vector2.Distance(new Vector2(curVector3.x, curVector3.z), new Vector2(toVector3.x, toVector3.z));
				curThird = curVector3.y;
				
				if(tweenData.fromCurrentX != UITweenData.TweenFromType.None){
					if(toVector3.x <= curVector3.x){
						// With Vector2.down as reference, the angle is 0 when the centre has the
						// same x as the target and a lower z.
						curAngle = Vector2.Angle(new Vector3(toVector3.x-curVector3.x, toVector3.z-curVector3.z, 0), Vector2.down);
					}else{
						curAngle = 360-Vector2.Angle(new Vector3(toVector3.x-curVector3.x, toVector3.z-curVector3.z, 0), Vector2.down);
					}
				}
			}else if(realTween.dir == TweenPositionCircle.Direction.YZ){
				// In the YZ plane the radius uses y and z, the target's x is the third channel,
				// and the side test compares y instead of x.
				curDistance = Vector2.Distance(new Vector2(curVector3.y, curVector3.z), new Vector2(toVector3.y, toVector3.z));
				curThird = curVector3.x;
				
				if(tweenData.fromCurrentX != UITweenData.TweenFromType.None){
					if(toVector3.y <= curVector3.y){
						// With Vector3.left as reference, the angle is 0 when the centre has the
						// same z as the target and a lower y.
						curAngle = Vector2.Angle(new Vector3(toVector3.y-curVector3.y, toVector3.z-curVector3.z, 0), Vector3.left);
					}else{
						curAngle = 360-Vector2.Angle(new Vector3(toVector3.y-curVector3.y, toVector3.z-curVector3.z, 0), Vector3.left);
					}
				}
			}
			
			// The current position seeds baseValue only to be overwritten on all three axes; from
			// here on x, y and z hold angle, radius and third coordinate, not a position.
			baseValue = curVector3;
			fromVector3 = tweenData.getVectorFrom();
			// Current angle, radius and third coordinate act as bases; FROM_VALUE uses the
			// configured value as is.
			if(tweenData.fromCurrentX != UITweenData.TweenFromType.None){
				// The angle is not wrapped, so a base of 270 plus an offset of 90 gives 360, and a
				// larger offset goes past one full turn.
				baseValue.x = fromVector3.x + curAngle;
			}else{
				baseValue.x = fromVector3.x;
			}
			if(tweenData.fromCurrentY != UITweenData.TweenFromType.None){
				baseValue.y = fromVector3.y + curDistance;
			}else{
				baseValue.y = fromVector3.y;
			}
			if(tweenData.fromCurrentZ != UITweenData.TweenFromType.None){
				baseValue.z = fromVector3.z + curThird;
			}else{
				baseValue.z = fromVector3.z;
			}
			if(reverse){
				realTween.to = baseValue.x;
				realTween.distanceTo = baseValue.y;
				realTween.thirdTo = baseValue.z;
			}else{
				realTween.from = baseValue.x;
				realTween.distanceFrom = baseValue.y;
				realTween.thirdFrom = baseValue.z;
			}
			
			// The to end reuses curAngle, curDistance and curThird as measured once above, so both
			// ends share one snapshot of the layout.
			fromVector3 = tweenData.getVectorTo();
			if(tweenData.toCurrentX != UITweenData.TweenFromType.None){
				baseValue.x = fromVector3.x + curAngle;
			}else{
				baseValue.x = fromVector3.x;
			}
			if(tweenData.toCurrentY != UITweenData.TweenFromType.None){
				baseValue.y = fromVector3.y + curDistance;
			}else{
				baseValue.y = fromVector3.y;
			}
			if(tweenData.toCurrentZ != UITweenData.TweenFromType.None){
				baseValue.z = fromVector3.z + curThird;
			}else{
				baseValue.z = fromVector3.z;
			}
			if(reverse){
				realTween.from = baseValue.x;
				realTween.distanceFrom = baseValue.y;
				realTween.thirdFrom = baseValue.z;
			}else{
				realTween.to = baseValue.x;
				realTween.distanceTo = baseValue.y;
				realTween.thirdTo = baseValue.z;
			}
			
			// The angle and radius were measured against this transform's position at creation
			// time.
			realTween.target = tweenData.extendTarget.transform;
			
			realTween.method = tweenData.method;
			realTween.style = tweenData.style;
			realTween.duration = tweenData.duration;
			if(tweenData.curve != null){
				realTween.animationCurve = tweenData.curve;
			}
			realTween.worldSpace = tweenData.worldSpace;
			realTween.ignoreTimeScale = tweenData.ignoreTimeScale;
			realTween.canPause = tweenData.getCanPause();
			
			if(isSyncMode(realTween.ignoreTimeScale)){
				realTween.turnOnSyncMode();
			}else{
				realTween.turnOffSyncMode();
			}
		}
	}
	/// <summary>
	/// Size works only on wrapper components found on target itself; without one tween is left
	/// unchanged. Both ends use the size read once before either end is computed.
	/// </summary>
	public void createSizeTween(ref UITweener tween, GameObject target, UITweenData tweenData, bool reverse){
		// The cached wrapper is used only when tween already is a TweenSize; otherwise the three
		// wrapper types are tried on target itself, in order.
		IUIWrapper uiWrapper = null;
		if(tween is TweenSize){
			uiWrapper = (tween as TweenSize).cachedWrapper;
		}
		if(uiWrapper == null){
			uiWrapper = target.GetComponent<UIWrapper>();
		}
		if(uiWrapper == null){
			uiWrapper = target.GetComponent<UISpriteWrapper>();
		}
		if(uiWrapper == null){
			uiWrapper = target.GetComponent<UILabelWrapper>();
		}
		
		if(uiWrapper != null){
			TweenSize realTween = null;
			applyRealTween(ref realTween, ref tween, target);
			
			// Example: width 100, fromCurrentX not None and a from offset x of 20 give from.x =
			// 120, while fromCurrentY None with an offset y of 50 gives from.y = 50.
			Vector2 curSize = new Vector2(uiWrapper.width, uiWrapper.height);
			
			// Both axes of tarSize are overwritten below, so its starting value never reaches the
			// component.
			Vector2 tarSize = curSize;
			Vector2 fromSize = tweenData.getVector2From();
			if(tweenData.fromCurrentX != UITweenData.TweenFromType.None){
				tarSize.x = fromSize.x  + curSize.x;
			}else{
				tarSize.x = fromSize.x;
			}
			if(tweenData.fromCurrentY != UITweenData.TweenFromType.None){
				tarSize.y = fromSize.y + curSize.y;
			}else{
				tarSize.y = fromSize.y;
			}
			if(reverse){
				realTween.to = tarSize;
			}else{
				realTween.from = tarSize;
			}
			
			// The to offsets are added to the same curSize, so a reused target size gives both
			// ends one shared base.
			fromSize = tweenData.getVector2To();
			if(tweenData.toCurrentX != UITweenData.TweenFromType.None){
				tarSize.x = fromSize.x + curSize.x;
			}else{
				tarSize.x = fromSize.x;
			}
			if(tweenData.toCurrentY != UITweenData.TweenFromType.None){
				tarSize.y = fromSize.y + curSize.y;
			}else{
				tarSize.y = fromSize.y;
			}
			if(reverse){
				realTween.from = tarSize;
			}else{
				realTween.to = tarSize;
			}
			
			realTween.method = tweenData.method;
			realTween.style = tweenData.style;
			realTween.duration = tweenData.duration;
			if(tweenData.curve != null){
				realTween.animationCurve = tweenData.curve;
			}
			realTween.delay = tweenData.delay;
			realTween.ignoreTimeScale = tweenData.ignoreTimeScale;
			realTween.canPause = tweenData.getCanPause();
			
			if(isSyncMode(realTween.ignoreTimeScale)){
				realTween.turnOnSyncMode();
			}else{
				realTween.turnOffSyncMode();
			}
		}
	}
	/// <summary>
	/// Progress bar takes priority over a filled sprite. A sprite that is not of the Filled type is
	/// ignored and tween is left unchanged.
	/// </summary>
	public void createPercentTween(ref UITweener tween, GameObject target, UITweenData tweenData, bool reverse){
		UIProgressBar nguiProgressBar = null;
		UIBasicSprite nguiSprite = null;
		if(tween is TweenPercent) {
			nguiProgressBar = (tween as TweenPercent).cachedProgressBar;
			nguiSprite = (tween as TweenPercent).cachedSprite;
		}
		TweenPercent realTween = null;
		// The progress bar is looked up only when nothing was cached, so a cached sprite skips
		// straight to the sprite path.
		if(nguiSprite == null && nguiProgressBar == null){
			nguiProgressBar = target.GetComponent<UIProgressBar>();
		}
		
		// The progress bar branch returns when done, so a target with both a progress bar and a
		// filled sprite is always driven through the bar.
		if(nguiProgressBar != null){
			applyRealTween(ref realTween, ref tween, target);
			
			if(reverse){
				if(tweenData.fromCurrentX != UITweenData.TweenFromType.None){
					// Example: bar value 0.4, fromCurrentX not None and a from offset of -0.1 give
					// 0.3, which with reverse is stored as to.
					realTween.to = nguiProgressBar.value + tweenData.getFloatFrom();
				}else{
					realTween.to = tweenData.getFloatFrom();
				}
				if(tweenData.toCurrentX != UITweenData.TweenFromType.None){
					realTween.from = nguiProgressBar.value + tweenData.getFloatTo();
				}else{
					realTween.from = tweenData.getFloatTo();
				}
			}else{
				if(tweenData.fromCurrentX != UITweenData.TweenFromType.None){
					realTween.from = nguiProgressBar.value + tweenData.getFloatFrom();
				}else{
					realTween.from = tweenData.getFloatFrom();
				}
				if(tweenData.toCurrentX != UITweenData.TweenFromType.None){
					realTween.to = nguiProgressBar.value + tweenData.getFloatTo();
				}else{
					realTween.to = tweenData.getFloatTo();
				}
			}
			
			realTween.method = tweenData.method;
			realTween.style = tweenData.style;
			// round is copied only in the percent tween; no other create method sets it.
			realTween.round = tweenData.round;
			realTween.duration = tweenData.duration;
			if(tweenData.curve != null){
				realTween.animationCurve = tweenData.curve;
			}
			realTween.delay = tweenData.delay;
			realTween.ignoreTimeScale = tweenData.ignoreTimeScale;
			realTween.canPause = tweenData.getCanPause();
			
			if(isSyncMode(realTween.ignoreTimeScale)){
				realTween.turnOnSyncMode();
			}else{
				realTween.turnOffSyncMode();
			}
			return ;
		}
		
		if(nguiSprite == null){
			nguiSprite = target.GetComponent<UIBasicSprite>();
		}
		// Any sprite type other than Filled falls out of the method without touching tween or
		// adding a component.
		if(nguiSprite != null && nguiSprite.type == UIBasicSprite.Type.Filled){
			applyRealTween(ref realTween, ref tween, target);
			
			if(reverse){
				if(tweenData.fromCurrentX != UITweenData.TweenFromType.None){
					// Same end rules as the progress bar branch, with the sprite's fillAmount as
					// the base.
					realTween.to = nguiSprite.fillAmount + tweenData.getFloatFrom();
				}else{
					realTween.to = tweenData.getFloatFrom();
				}
				if(tweenData.toCurrentX != UITweenData.TweenFromType.None){
					realTween.from = nguiSprite.fillAmount + tweenData.getFloatTo();
				}else{
					realTween.from = tweenData.getFloatTo();
				}
			}else{
				if(tweenData.fromCurrentX != UITweenData.TweenFromType.None){
					realTween.from = nguiSprite.fillAmount + tweenData.getFloatFrom();
				}else{
					realTween.from = tweenData.getFloatFrom();
				}
				if(tweenData.toCurrentX != UITweenData.TweenFromType.None){
					realTween.to = nguiSprite.fillAmount + tweenData.getFloatTo();
				}else{
					realTween.to = tweenData.getFloatTo();
				}
			}
			
			realTween.method = tweenData.method;
			realTween.style = tweenData.style;
			realTween.round = tweenData.round;
			realTween.duration = tweenData.duration;
			if(tweenData.curve != null){
				realTween.animationCurve = tweenData.curve;
			}
			realTween.delay = tweenData.delay;
			realTween.ignoreTimeScale = tweenData.ignoreTimeScale;
			realTween.canPause = tweenData.getCanPause();
			
			if(isSyncMode(realTween.ignoreTimeScale)){
				realTween.turnOnSyncMode();
			}else{
				realTween.turnOffSyncMode();
			}
		}
	}
	public void createAudioTween(ref UITweener tween, GameObject target, UITweenData tweenData, bool reverse){
		TweenAudio realTween = null;
		applyRealTween(ref realTween, ref tween, target);
		
		// audioId and clipStyle are copied as given; no ends are computed, so reverse has no
		// effect on an audio tween.
		realTween.audioId = tweenData.audioId;
		realTween.clipStyle = tweenData.clipStyle;
		
		realTween.method = tweenData.method;
		realTween.style = tweenData.style;
		realTween.duration = tweenData.duration;
		realTween.delay = tweenData.delay;
		realTween.ignoreTimeScale = tweenData.ignoreTimeScale;
		realTween.canPause = tweenData.getCanPause();
		
		if(isSyncMode(realTween.ignoreTimeScale)){
			realTween.turnOnSyncMode();
		}else{
			realTween.turnOffSyncMode();
		}
	}
	/// <summary>
	/// Moves at a constant speed: apex's length is the speed and the duration is distance over
	/// speed. E.g. a distance of 10 and apex (0,5,0) gives 2 s.
	/// </summary>
	public void createPositionSpeedTween(ref UITweener tween, GameObject target, UITweenData tweenData, List<Transform> agentList, List<Transform> globalAgentList, bool reverse){
		TweenPosition realTween = null;
		// Uses the same TweenPosition component type as createPositionTween, so the two kinds can
		// share one component.
		applyRealTween(ref realTween, ref tween, target);
		
		Vector3 baseValue = Vector3.zero;
		Vector3 tarVector3 = Vector3.zero;
		Vector3 fromVector3 = Vector3.zero;
		// The ends are resolved exactly as in createPositionTween; only the duration is worked out
		// differently.
		applyTargetPosition(tweenData.fromCurrentX, tweenData.fromCurrentY, tweenData.fromCurrentZ, tweenData.fromXIndex, tweenData.fromYIndex, tweenData.fromZIndex, target.transform, agentList, globalAgentList, tweenData.worldSpace, ref baseValue);
		fromVector3 = tweenData.getVectorFrom();
		tarVector3 = fromVector3 + baseValue;
		if(reverse){
			realTween.to = tarVector3;
		}else{
			realTween.from = tarVector3;
		}
		
		applyTargetPosition(tweenData.toCurrentX, tweenData.toCurrentY, tweenData.toCurrentZ, tweenData.toXIndex, tweenData.toYIndex, tweenData.toZIndex, target.transform, agentList, globalAgentList, tweenData.worldSpace, ref baseValue);
		fromVector3 = tweenData.getVectorTo();
		tarVector3 = fromVector3 + baseValue;
		if(reverse){
			realTween.from = tarVector3;
		}else{
			realTween.to = tarVector3;
		}
		
		
		// The distance is measured between the stored ends after any reverse swap; swapping does
		// not change it.
		float distance = Vector3.Distance(realTween.from, realTween.to);
		// Only the length of the apex vector is used, so its direction has no effect; e.g. ends
		// (0,0,0) and (6,8,0) are 10 apart, and apex (3,4,0) has length 5, giving 2 seconds.
		float apex = Vector3.Distance(Vector3.zero, tweenData.getVectorApex());
		// A zero apex gives duration 0 instead of dividing by zero.
		realTween.duration = (apex <= 0) ? 0.0f : distance/apex;
		
		
		// delay is not copied for this tween, and duration never comes from tweenData here.
		realTween.method = tweenData.method;
		realTween.style = tweenData.style;
		if(tweenData.curve != null){
			realTween.animationCurve = tweenData.curve;
		}
		realTween.worldSpace = tweenData.worldSpace;
		realTween.ignoreTimeScale = tweenData.ignoreTimeScale;
		realTween.canPause = tweenData.getCanPause();
		
		if(isSyncMode(realTween.ignoreTimeScale)){
			realTween.turnOnSyncMode();
		}else{
			realTween.turnOffSyncMode();
		}
	}
	#endregion

	#region Apply Value From Other object
	/// <summary>
	/// Fills value with per-axis bases for a position tween; value is always reset to zero first,
	/// so an axis left as FROM_VALUE contributes 0 and the caller's offset becomes absolute for
	/// that axis.
	/// </summary>
	public void applyTargetPosition(UITweenData.TweenFromType applyX, UITweenData.TweenFromType applyY, UITweenData.TweenFromType applyZ,
	                                int xIndex, int yIndex, int zIndex, Transform target, List<Transform> agentList, List<Transform> globalAgentList, 
	                                bool worldSpace, ref Vector3 value){
		value.Set(0f, 0f, 0f);
		
		if(applyX == UITweenData.TweenFromType.None &&
		   applyY == UITweenData.TweenFromType.None &&
		   	applyZ == UITweenData.TweenFromType.None){
			// With all three modes None the zero vector is returned, so every offset becomes
			// absolute.
			return ;
		}
		
		Transform agent = null;
		// Only Current reads an agent or the target, and Host and HostGround read the player; any
		// other mode on X, such as Ground, leaves x at 0.
		if(applyX == UITweenData.TweenFromType.Current){
			// Indices of 100 and above select globalAgentList[index-100]; e.g. 103 picks
			// globalAgentList[3]. globalAgentList is read without a null check here, so it must be
			// non-null whenever such an index is used.
			if(xIndex >= 100){
				int globalIndex = xIndex-100;
				if(globalIndex >= 0 && globalIndex < globalAgentList.Count){
					agent = globalAgentList[globalIndex];
				}
			}
			// A global index that is out of range falls through to the local list with the same
			// raw index, which is then out of range there too, so the target itself is used.
			if(agent == null){
				// Local agent indices are 1-based: 1 picks agentList[0]; 0 or anything past the
				// count falls back to the target's own position.
				agent = (agentList != null && xIndex > 0 && xIndex <= agentList.Count) ? agentList[xIndex-1] : null;
			}
			if(agent != null){
				// Agents are read in the same space as the target: world position when worldSpace
				// is true, otherwise localPosition, which is relative to each object's own parent.
				value.x = (worldSpace ? agent.position.x : agent.localPosition.x);
			}else{
				value.x = (worldSpace ? target.position.x : target.localPosition.x);
			}
		}else if(applyX == UITweenData.TweenFromType.Host || applyX == UITweenData.TweenFromType.HostGround){
			// Host and HostGround behave alike on X and Z; when no player is found the axis gets
			// 0, not the target's position.
			global::IPlayer player = getHostPlayer();
			value.x = (player != null ? player.getPosition3().x : 0);
		}
		
		// Axes are resolved in X, Z, Y order; each axis resets agent so a lookup for one axis
		// never leaks into the next.
		agent = null;
		// Z follows the same index and fallback rules as X.
		if(applyZ == UITweenData.TweenFromType.Current){
			if(zIndex >= 100){
				int globalIndex = zIndex-100;
				if(globalIndex >= 0 && globalIndex < globalAgentList.Count){
					agent = globalAgentList[globalIndex];
				}
			}
			if(agent == null){
				agent = (agentList != null && zIndex > 0 && zIndex <= agentList.Count) ? agentList[zIndex-1] : null;
			}
			if(agent != null){
				value.z = (worldSpace ? agent.position.z : agent.localPosition.z);
			}else{
				value.z = (worldSpace ? target.position.z : target.localPosition.z);
			}
		}else if(applyZ == UITweenData.TweenFromType.Host || applyZ == UITweenData.TweenFromType.HostGround){
			global::IPlayer player = getHostPlayer();
			value.z = (player != null ? player.getPosition3().z : 0);
		}
		
		agent = null;
		// Y has extra modes the other axes lack: ground snapping for the player while airborne and
		// a raycast to ground for the target.
		if(applyY == UITweenData.TweenFromType.Current){
			// Y uses the same global and local index rules as X and Z.
			if(yIndex >= 100){
				int globalIndex = yIndex-100;
				if(globalIndex >= 0 && globalIndex < globalAgentList.Count){
					agent = globalAgentList[globalIndex];
				}
			}
			if(agent == null){
				agent = (agentList != null && yIndex > 0 && yIndex <= agentList.Count) ? agentList[yIndex-1] : null;
			}
			if(agent != null){
				value.y = (worldSpace ? agent.position.y : agent.localPosition.y);
			}else{
				value.y = (worldSpace ? target.position.y : target.localPosition.y);
			}
		}else if(applyY == UITweenData.TweenFromType.Host){
			// Host takes the player's current height whether or not the player is grounded.
			global::IPlayer player = getHostPlayer();
			value.y = (player != null ? player.getPosition3().y : 0);
		}else if(applyY == UITweenData.TweenFromType.HostGround){
			global::IPlayer player = getHostPlayer();
			if(player != null){
				// A grounded player keeps their current height; an airborne one uses the height
				// reported by getGroundPosition3.
				if(player.getFighter().isGrounded()){
					value.y = player.getPosition3().y;
				}else{
					value.y = player.getGroundPosition3().y;
				}
			}else{
				value.y = 0;
			}
		}else if(applyY == UITweenData.TweenFromType.Ground){
			// Ground always starts from the target's world y, even when worldSpace is false, and x
			// and z come from the X and Z results above; with both left as None the ray is cast at
			// x 0, z 0.
			value.y = target.position.y;
			RaycastHit hitInfo;
			// Casts from 2.5 units above down through 5 units, so ground is found only within 2.5
			// units above or below the target's height; on a miss the target's own Y is kept.
			if(Physics.Raycast(value+new Vector3(0f, 2.5f, 0f), Vector3.down, out hitInfo, 5, CyviDor.GameCommonInfo.getHitAvailableLayers())){
				Vector3 gp = hitInfo.point;
				// The hit point is filtered for sync mode before use so that every client gets the
				// same ground height.
				CyviDor.GameFunction.filterPositionInSyncMode(ref gp);
				// Only the y of the filtered hit point is kept; x and z stay as the X and Z steps
				// set them.
				value.y = gp.y;
			}
		}
	}
	/// <summary>
	/// Same index rules as applyTargetPosition, but any mode other than FROM_VALUE reads local
	/// scale, and there are no player or ground modes.
	/// </summary>
	public void applyTargetScale(UITweenData.TweenFromType applyX, UITweenData.TweenFromType applyY, UITweenData.TweenFromType applyZ,
	                                int xIndex, int yIndex, int zIndex, Transform target, List<Transform> agentList, List<Transform> globalAgentList, 
	                                ref Vector3 value){
		value.Set(0f, 0f, 0f);
		
		if(applyX == UITweenData.TweenFromType.None &&
		   applyY == UITweenData.TweenFromType.None &&
		   applyZ == UITweenData.TweenFromType.None){
			return ;
		}
		
		Transform agent = null;
		// Any mode other than None, including Host or Ground, reads localScale here; axes run in
		// X, Y, Z order.
		if(applyX != UITweenData.TweenFromType.None){
			if(xIndex >= 100){
				int globalIndex = xIndex-100;
				if(globalIndex >= 0 && globalIndex < globalAgentList.Count){
					agent = globalAgentList[globalIndex];
				}
			}
			if(agent == null){
				agent = (agentList != null && xIndex > 0 && xIndex <= agentList.Count) ? agentList[xIndex-1] : null;
			}
			if(agent != null){
				// Example: xIndex 2 with three entries in agentList picks
				// agentList[1].localScale.x; xIndex 0 falls back to the target.
				value.x = agent.localScale.x;
			}else{
				value.x = target.localScale.x;
			}
		}
		
		agent = null;
		// agent was cleared just above, so Y does its own lookup from yIndex.
		if(applyY != UITweenData.TweenFromType.None){
			if(yIndex >= 100){
				int globalIndex = yIndex-100;
				if(globalIndex >= 0 && globalIndex < globalAgentList.Count){
					agent = globalAgentList[globalIndex];
				}
			}
			if(agent == null){
				agent = (agentList != null && yIndex > 0 && yIndex <= agentList.Count) ? agentList[yIndex-1] : null;
			}
			if(agent != null){
				value.y = agent.localScale.y;
			}else{
				value.y = target.localScale.y;
			}
		}
		
		agent = null;
		// Z is resolved last with its own index, after agent is cleared again.
		if(applyZ != UITweenData.TweenFromType.None){
			if(zIndex >= 100){
				int globalIndex = zIndex-100;
				if(globalIndex >= 0 && globalIndex < globalAgentList.Count){
					agent = globalAgentList[globalIndex];
				}
			}
			if(agent == null){
				agent = (agentList != null && zIndex > 0 && zIndex <= agentList.Count) ? agentList[zIndex-1] : null;
			}
			if(agent != null){
				value.z = agent.localScale.z;
			}else{
				value.z = target.localScale.z;
			}
		}
	}
	/// <summary>
	/// Same index rules as applyTargetScale, reading localEulerAngles, which Unity reports in
	/// 0..360, so a base of -10 degrees comes back as 350.
	/// </summary>
	public void applyTargetRotation(UITweenData.TweenFromType applyX, UITweenData.TweenFromType applyY, UITweenData.TweenFromType applyZ,
	                                int xIndex, int yIndex, int zIndex, Transform target, List<Transform> agentList, List<Transform> globalAgentList, 
	                                ref Vector3 value){
		value.Set(0f, 0f, 0f);
		
		if(applyX == UITweenData.TweenFromType.None &&
		   applyY == UITweenData.TweenFromType.None &&
		   	applyZ == UITweenData.TweenFromType.None){
			return ;
		}
		
		Transform agent = null;
		// As in the scale helper, any mode other than None reads an Euler angle, from the agent
		// when the index selects one and otherwise from target.
		if(applyX != UITweenData.TweenFromType.None){
			if(xIndex >= 100){
				int globalIndex = xIndex-100;
				if(globalIndex >= 0 && globalIndex < globalAgentList.Count){
					agent = globalAgentList[globalIndex];
				}
			}
			if(agent == null){
				agent = (agentList != null && xIndex > 0 && xIndex <= agentList.Count) ? agentList[xIndex-1] : null;
			}
			if(agent != null){
				value.x = agent.localEulerAngles.x;
			}else{
				value.x = target.localEulerAngles.x;
			}
		}
		
		agent = null;
		// Y follows the same index rules, using yIndex.
		if(applyY != UITweenData.TweenFromType.None){
			if(yIndex >= 100){
				int globalIndex = yIndex-100;
				if(globalIndex >= 0 && globalIndex < globalAgentList.Count){
					agent = globalAgentList[globalIndex];
				}
			}
			if(agent == null){
				agent = (agentList != null && yIndex > 0 && yIndex <= agentList.Count) ? agentList[yIndex-1] : null;
			}
			if(agent != null){
				value.y = agent.localEulerAngles.y;
			}else{
				value.y = target.localEulerAngles.y;
			}
		}
		
		agent = null;
		// Z follows the same index rules, using zIndex.
		if(applyZ != UITweenData.TweenFromType.None){
			if(zIndex >= 100){
				int globalIndex = zIndex-100;
				if(globalIndex >= 0 && globalIndex < globalAgentList.Count){
					agent = globalAgentList[globalIndex];
				}
			}
			if(agent == null){
				agent = (agentList != null && zIndex > 0 && zIndex <= agentList.Count) ? agentList[zIndex-1] : null;
			}
			if(agent != null){
				value.z = agent.localEulerAngles.z;
			}else{
				value.z = target.localEulerAngles.z;
			}
		}
	}
	/// <summary>
	/// In sync-key mode with more than one team member, positions are taken from the team captain
	/// rather than the local player, so every client uses the same reference player. May return
	/// null when neither can be found.
	/// </summary>
	protected global::IPlayer getHostPlayer(){
		// The local player is the default and is returned unchanged outside sync-key mode or when
		// the team has one member or none.
		global::IPlayer player = CyviDor.ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
		if(CyviDor.ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode()){
			int teamCount = CyviDor.ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberCount();
			// teamCount > 1 already implies teamCount > 0.
			if(teamCount > 0 && teamCount > 1){
				int teamLeader = CyviDor.ApplicationControllerCenter.getInstance().teamController.getTeamCaptain();
				// When the local player is the captain the lookup is skipped and the local player
				// is kept.
				if(teamLeader != CyviDor.GameCommonInfo.MY_UID){
					player = CyviDor.ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(teamLeader);
				}
			}
		}
		return player;
	}
	#endregion
	
}
