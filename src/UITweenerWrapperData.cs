/*
 * Stores the settings of one UI tween and turns them into tween data for a player. The data is
 * either a slide in from a screen edge (Screen style) or parallel per-channel tweens for position,
 * scale, rotation, alpha, size, percent and audio (Custom style). initTweenerData must run first
 * to capture origin values and bound widgets. createTweenData then builds or returns cached data,
 * while createCustomNumberTweenData builds the number tween separately. Dynamic properties set by
 * key override endpoints for one Custom build. The reset and complete methods snap the target to a
 * start or end state, and applyFrom, applyTo and copyFrom move settings between instances.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Implements IDispose through dispose(bool). Each setting is a public field, so Unity serializes
/// it, while HideInInspector keeps it out of the default inspector. The private fields hold runtime
/// state captured from the target. Unity does not serialize them, so they must be rebuilt by
/// initTweenerData on every instance before data is built.
/// </summary>
public class UITweenerWrapperData : MonoBehaviour, IDispose
{
    [HideInInspector]
    public int id = -1;

    [HideInInspector]
    public string description = string.Empty;

	[HideInInspector]
	public bool isTemplateData = false;	//标记自己本身是作为模板用的

    /// <summary>
    /// Chooses the builder in createTweenData and the branch in the reset and complete methods. A
    /// value other than Screen or Custom makes createTweenData return null, but the reset and
    /// complete methods handle it the same way as Custom.
    /// </summary>
    [HideInInspector]
    public UITweenerDefine.MoveStyle moveStyle = UITweenerDefine.MoveStyle.Screen;

	/// <summary>
	/// duration, reverseDuration, delay and reverseDelay time the Screen slide of the tweener
	/// itself. The Custom channels have their own per-channel timings and do not read these four.
	/// </summary>
	[HideInInspector]
    public float duration = 0f;

    [HideInInspector]
    public float reverseDuration = 0f;

    [HideInInspector]
    public float delay = 0f;

    [HideInInspector]
    public float reverseDelay = 0f;

    /// <summary>
    /// Slide duration of each child in the Screen sequence, forward and reverse. Child steps are
    /// built with a delay of zero, so any spacing between children comes only from the ordered
    /// sequence.
    /// </summary>
    [HideInInspector]
    public float childDuration = 0f;

    [HideInInspector]
    public float childReverseDuration = 0f;

    /// <summary>
    /// Used by both styles. The Screen fade runs from 0 to 1 with alphaDuration and alphaDelay or
    /// their reverse pair. The Custom fade runs from alphaFrom to alphaTo. The reset and complete
    /// methods write alphaFrom or alphaTo straight onto the target in either style.
    /// </summary>
    [HideInInspector]
    public bool enableAlphaMove = false;
    
    [HideInInspector]
    public float alphaDuration = 0f;

    [HideInInspector]
    public float reverseAlphaDuration = 0f;

    /// <summary>
    /// childAlphaDuration and childReverseAlphaDuration time each child's fade in the Screen
    /// sequence. Child fades are built with zero delay, like the child slides.
    /// </summary>
    [HideInInspector]
    public float childAlphaDuration = 0f;

    [HideInInspector]
    public float childReverseAlphaDuration = 0f;

    [HideInInspector]
    public float alphaDelay = 0f;

    [HideInInspector]
    public float reverseAlphaDelay = 0f;

    /// <summary>
    /// alphaFrom, alphaTo and alphaMethod shape only the Custom fade tween. alphaFrom and alphaTo
    /// are also the values written by the reset and complete methods in both styles, so a Screen
    /// tween with alpha on still depends on them.
    /// </summary>
    [HideInInspector]
    public float alphaFrom = 0f;

    [HideInInspector]
    public float alphaTo = 1f;

    [HideInInspector]
    public UITweener.Method alphaMethod = UITweener.Method.EaseOut;

    /// <summary>
    /// Changes only the order in which active children are added to the Screen sequence. The reset
    /// and complete methods place children in list order whatever this is set to.
    /// </summary>
    [HideInInspector]
    public bool childrenReverse = false;
    
    /// <summary>
    /// pivot and tweenerSize describe the widget's anchor point and size. They feed the screen-edge
    /// calculation in getFromPoint and the pivot correction in getPosition.
    /// </summary>
    [HideInInspector]
    public UIWidget.Pivot pivot;
    
    [HideInInspector]
    public Vector2 tweenerSize = Vector2.zero;
    
    /// <summary>
    /// The edge the Screen slide enters from. It also fixes which child axis is rewritten (x for
    /// Left and Right, y for Top and Bottom), which way tweenerOffset shifts the start point and
    /// which way the rebound point overshoots.
    /// </summary>
    [HideInInspector]
    public UITweenerDefine.TweenerDirection direction = UITweenerDefine.TweenerDirection.Left;

    /// <summary>
    /// Easing for every Screen slide step, forward and reverse. Rebound steps use reboundOutMethod
    /// instead.
    /// </summary>
    [HideInInspector]
    public UITweener.Method tweenMethod = UITweener.Method.EaseOut;

    /// <summary>
    /// When set, getFromPoint shifts the current local position by tweenerOffset instead of working
    /// out a point outside the screen.
    /// </summary>
    [HideInInspector]
    public bool simpleOffset = false;

    /// <summary>
    /// In simple mode only the component along the slide axis is read, x for Left and Right, y for
    /// Top and Bottom. In screen mode the whole vector goes to the layout helper. getOffsetPoint
    /// reads it as well.
    /// </summary>
    [HideInInspector]
    public Vector2 tweenerOffset = Vector2.zero;

    /// <summary>
    /// Turns on the rebound step in both styles. The Screen path also needs reboundDistance above
    /// zero and builds the step only for forward plays. The Custom path needs only reboundDuration
    /// above zero and builds it in both directions.
    /// </summary>
    [HideInInspector]
    public bool enableRebound = false;

    [HideInInspector]
    public float reboundDuration = 0f;

    /// <summary>
    /// How far the Screen slide overshoots past the resting position before the rebound step brings
    /// it back. getReboundPoint applies it along the slide axis. The Custom rebound does not read
    /// it and uses reboundPosition instead.
    /// </summary>
    [HideInInspector]
    public float reboundDistance = 0f;

    /// <summary>
    /// reboundBaseOnOriginal, reboundOffsetOnly and reboundPosition are read only by the Custom
    /// position channel to place the rebound end point.
    /// </summary>
    [HideInInspector]
    public bool reboundBaseOnOriginal = false;

    [HideInInspector]
    public bool reboundOffsetOnly = false;

    [HideInInspector]
    public Vector3 reboundPosition = Vector3.zero;

    /// <summary>
    /// Easing of the rebound step in both styles.
    /// </summary>
    [HideInInspector]
    public UITweener.Method reboundOutMethod = UITweener.Method.EaseIn;

    /// <summary>
    /// Added on the rewritten axis of every child, both to its start and to its rest position, so
    /// children can rest away from the line the parent slides along. For example, childOffset x 10
    /// makes a Left-sliding child rest at x=10.
    /// </summary>
    [HideInInspector]
    public Vector2 childOffset = Vector2.zero;

    /// <summary>
    /// enableScaleMove and the scale fields below drive the Custom scale channel and the scale part
    /// of the Custom reset and complete. The Screen style ignores them.
    /// </summary>
    [HideInInspector]
    public bool enableScaleMove = false;

    /// <summary>
    /// The from and to fields of every Custom channel follow one rule. FromBaseOnOriginal adds the
    /// captured origin to the from value. ToBaseOnOriginal adds it to the to value. When to is not
    /// based on the origin, OffsetOnly adds the to value to the resolved from value, and otherwise
    /// the to value is absolute.
    /// </summary>
    [HideInInspector]
    public bool scaleOffsetOnly = false;

    [HideInInspector]
    public bool scaleFromBaseOnOriginal = false;

    [HideInInspector]
    public Vector3 scaleFrom = Vector3.zero;

    [HideInInspector]
    public bool scaleToBaseOnOriginal = false;

    [HideInInspector]
    public Vector3 scaleTo = Vector3.zero;

    [HideInInspector]
    public float scaleAdditive = 0.05f;

    [HideInInspector]
    public float scaleAdditiveDuration = 0.025f;

    [HideInInspector]
    public float scaleDuration = 0f;

    [HideInInspector]
    public float scaleReverseDuration = 0f;

    [HideInInspector]
    public float scaleDelay = 0f;

    [HideInInspector]
    public float scaleReverseDelay = 0f;

	[HideInInspector]
	public UITweener.Method scaleMethod = UITweener.Method.EaseOut;

	[HideInInspector]
	public AnimationCurve scaleCurve = null;

    /// <summary>
    /// enablePositionMove and the fields below drive the Custom position channel. positionGlobal
    /// switches both the build and the reset between world positions measured from
    /// m_originGlobalPos and local positions measured from m_originPos.
    /// </summary>
    [HideInInspector]
    public bool enablePositionMove = false;

    [HideInInspector]
    public bool positionGlobal = false;

    [HideInInspector]
    public bool positionOffsetOnly = false;

    [HideInInspector]
    public bool positionFromBaseOnOriginal = false;

    [HideInInspector]
    public Vector3 positionFrom = Vector3.zero;

    [HideInInspector]
    public bool positionToBaseOnOriginal = false;

    [HideInInspector]
    public Vector3 positionTo = Vector3.zero;

    /// <summary>
    /// positionDuration and positionDelay time the forward play, and the Reverse pair times the
    /// reverse play. The resolved endpoints are the same in both directions.
    /// </summary>
    [HideInInspector]
    public float positionDuration = 0f;

    [HideInInspector]
    public float positionReverseDuration = 0f;

    [HideInInspector]
    public float positionDelay = 0f;

    [HideInInspector]
    public float positionReverseDelay = 0f;

	[HideInInspector]
	public UITweener.Method positionMethod = UITweener.Method.EaseOut;

	[HideInInspector]
	public AnimationCurve positionCurve = null;

    /// <summary>
    /// Rotation values are local Euler angles in degrees and are resolved by the same from and to
    /// rule as the other channels.
    /// </summary>
    [HideInInspector]
    public bool enableRotationMove = false;

    [HideInInspector]
    public bool rotationOffsetOnly = false;

    [HideInInspector]
    public bool rotationFromBaseOnOriginal = false;

    [HideInInspector]
    public Vector3 rotationFrom = Vector3.zero;

    [HideInInspector]
    public bool rotationToBaseOnOriginal = false;

    [HideInInspector]
    public Vector3 rotationTo = Vector3.zero;

    [HideInInspector]
    public float rotationDuration = 0f;

    [HideInInspector]
    public float rotationReverseDuration = 0f;

    [HideInInspector]
    public float rotationDelay = 0f;

    [HideInInspector]
    public float rotationReverseDelay = 0f;

	[HideInInspector]
	public UITweener.Method rotationMethod = UITweener.Method.EaseOut;

	[HideInInspector]
	public AnimationCurve rotationCurve = null;

    /// <summary>
    /// Size values are widget width and height. The channel is skipped when initTweenerData found
    /// no widget wrapper, and the reset and complete methods do not restore size.
    /// </summary>
    [HideInInspector]
    public bool enableSizeMove = false;

    [HideInInspector]
    public bool sizeOffsetOnly = false;

    [HideInInspector]
    public bool sizeFromBaseOnOriginal = false;

    [HideInInspector]
    public Vector2 sizeFrom = Vector2.zero;

    [HideInInspector]
    public bool sizeToBaseOnOriginal = false;

    [HideInInspector]
    public Vector2 sizeTo = Vector2.zero;

    [HideInInspector]
    public float sizeDuration = 0f;

    [HideInInspector]
    public float sizeReverseDuration = 0f;

    [HideInInspector]
    public float sizeDelay = 0f;

    [HideInInspector]
    public float sizeReverseDelay = 0f;

	[HideInInspector]
	public UITweener.Method sizeMethod = UITweener.Method.EaseOut;

	[HideInInspector]
	public AnimationCurve sizeCurve = null;

    /// <summary>
    /// The percent channel drives a progress bar's value or, when there is none, a sprite's fill
    /// amount, as found by initTweenerData. The reset and complete methods do not restore it.
    /// </summary>
    [HideInInspector]
    public bool enablePercentMove = false;

    [HideInInspector]
    public bool percentOffsetOnly = false;

    [HideInInspector]
    public bool percentFromBaseOnOriginal = false;

    [HideInInspector]
    public float percentFrom = 0f;

    [HideInInspector]
    public bool percentToBaseOnOriginal = false;

    [HideInInspector]
    public float percentTo = 1f;

    /// <summary>
    /// Passed unchanged to the percent step as its round value.
    /// </summary>
    [HideInInspector]
    public int percentRound = 1;

    [HideInInspector]
    public float percentDuration = 0f;

    [HideInInspector]
    public float percentReverseDuration = 0f;

    [HideInInspector]
    public float percentDelay = 0f;

    [HideInInspector]
    public float percentReverseDelay = 0f;

	[HideInInspector]
	public UITweener.Method percentMethod = UITweener.Method.EaseOut;

	[HideInInspector]
	public AnimationCurve percentCurve = null;

    /// <summary>
    /// Number settings feed only createCustomNumberTweenData. They are not part of
    /// createTweenData's result, and the origin number comes from that method's caller, not from
    /// initTweenerData.
    /// </summary>
    [HideInInspector]
    public bool enableNumberMove = false;

    [HideInInspector]
    public bool playNumberAudio = false;

    [HideInInspector]
    public bool numberOffsetOnly = false;

    [HideInInspector]
    public bool numberFromBaseOnOriginal = false;

    /// <summary>
    /// numberFrom and numberTo are integers, so the sums for based-on-origin and offset-only are
    /// integer additions.
    /// </summary>
    [HideInInspector]
    public int numberFrom = 0;

    [HideInInspector]
    public bool numberToBaseOnOriginal = false;

    [HideInInspector]
    public int numberTo = 100;

    [HideInInspector]
    public float numberDuration = 0f;

    [HideInInspector]
    public float numberReverseDuration = 0f;

    [HideInInspector]
    public float numberDelay = 0f;

    [HideInInspector]
    public float numberReverseDelay = 0f;

    [HideInInspector]
    public bool hideOnStart = false;

    [HideInInspector]
    public bool tweenWithParticle = false;

    [HideInInspector]
    public bool ignoreParticleDelay = false;

    [HideInInspector]
    public bool tweenWithAnimation = false;

    [HideInInspector]
    public string animationName = string.Empty;

    [HideInInspector]
    public bool playUntilMoveEnd = false;
    
    [HideInInspector]
    public bool configEffectDuration = false;

    [HideInInspector]
    public float effectDuration = 0f;

    [HideInInspector]
    public bool tweenWithBehavior = false;

    [HideInInspector]
    public UITweenerDefine.ActionType behaviorActionType;

    [HideInInspector]
    public int behaviorId = 0;

    [HideInInspector]
    public UITweenerDefine.CompareType compareType;

    [HideInInspector]
    public int compareIntValue = 0;

    [HideInInspector]
    public int compareIntValueEx = 0;

    [HideInInspector]
    public string compareKey = string.Empty;

    [HideInInspector]
    public string compareValue = string.Empty;

    /// <summary>
    /// Gates setDynamicProperty and the snap to a dynamic object's position before a Custom build.
    /// It also decides whether Custom data is rebuilt on every call instead of being taken from the
    /// cache.
    /// </summary>
    [HideInInspector]
    public bool enableDynamicProperties = false;

    [HideInInspector]
    public string dynamicKey = string.Empty;

    /// <summary>
    /// Adds a sound step in both styles. The Custom style adds the step even when the chosen id is
    /// empty. The Screen path adds one only for a non-empty id.
    /// </summary>
    [HideInInspector]
    public bool tweenWithAudio = false;

    /// <summary>
    /// The show and hide ids, delays and play styles serve the tweener's own forward and reverse
    /// plays. The chosen delay becomes the sound step's duration.
    /// </summary>
    [HideInInspector]
    public string audioId_show = string.Empty;

    [HideInInspector]
    public float showAudioClipDelay = 0f;

    [HideInInspector]
    public SoundTrack.PlayStyle showAudioClipStyle = SoundTrack.PlayStyle.Replace;

    [HideInInspector]
    public string audioId_hide = string.Empty;

    [HideInInspector]
    public float hideAudioClipDelay = 0f;

    [HideInInspector]
    public SoundTrack.PlayStyle hideAudioClipStyle = SoundTrack.PlayStyle.Replace;

    /// <summary>
    /// The child audio settings are used for each Screen child's step in place of the tweener's own
    /// show and hide settings.
    /// </summary>
    [HideInInspector]
    public string audioId_childShow = string.Empty;

    [HideInInspector]
    public float childShowAudioClipDelay = 0f;

    [HideInInspector]
    public SoundTrack.PlayStyle childShowAudioClipStyle = SoundTrack.PlayStyle.Replace;

    [HideInInspector]
    public string audioId_childHide = string.Empty;

    [HideInInspector]
    public float childHideAudioClipDelay = 0f;

    [HideInInspector]
    public SoundTrack.PlayStyle childHideAudioClipStyle = SoundTrack.PlayStyle.Replace;

    /// <summary>
    /// Origin values captured by initTweenerData. Every based-on-origin option and the Screen rest
    /// point are measured from them, so they go stale if the target is moved outside a tween and
    /// not re-initialised.
    /// </summary>
    private Vector3 m_originPos = Vector3.zero;
    private Vector3 m_originGlobalPos = Vector3.zero;
    private Vector3 m_originScale = Vector3.zero;
    private Vector3 m_originRotation = Vector3.zero;
    /// <summary>
    /// Width and height of the bound widget. initTweenerData leaves it unchanged when no wrapper is
    /// found, so on a fresh instance it stays zero.
    /// </summary>
    private Vector2 m_originSize = Vector2.zero;

    /// <summary>
    /// Progress value or sprite fill read at init time. It keeps its earlier value, zero on a fresh
    /// instance, when neither is bound.
    /// </summary>
    private float m_originPercent = 0f;

    /// <summary>
    /// Start point of the Screen slide in local space, from getFromPoint. The slide runs from here
    /// to m_originPos.
    /// </summary>
    private Vector3 m_destPos = Vector3.zero;
    /// <summary>
    /// Overshoot point of the Screen rebound: m_originPos moved by reboundDistance along the slide
    /// axis.
    /// </summary>
    private Vector3 m_reboundPos = Vector3.zero;

    /// <summary>
    /// Bound widget, looked up in the order given in initTweenerData. The size channel needs it.
    /// </summary>
    private IUIWrapper m_wrapper = null;
    /// <summary>
    /// initTweenerData looks up the sprite only when no progress bar exists, so after a first init
    /// at most one of these two is set.
    /// </summary>
    private UIProgressBar m_progress = null;
    private UIBasicSprite m_sprite = null;

    /// <summary>
    /// Which local axis of each child the Screen style rewrites. These are set from direction in
    /// initTweenerData, so a later change of direction needs another init.
    /// </summary>
    private bool m_changeChildX = false;
    private bool m_changeChildY = false;

    /// <summary>
    /// Cached forward and reverse results. The same two fields serve Screen data without children
    /// and Custom data, so clearDataCache is needed after changing moveStyle or any setting that
    /// went into the cached data.
    /// </summary>
    private IUITweenData m_tweenQueue = null;
    private IUITweenData m_reverseTweenQueue = null;

    /// <summary>
    /// Set by the first dispose call so that later calls return at once.
    /// </summary>
    private bool m_disposed = false;

    /// <summary>
    /// Endpoint overrides supplied through setDynamicProperty. Each one is read by its channel
    /// during a Custom build, and clearDynamicProperties then drops it.
    /// </summary>
    private UITweenerDefine.TweenerDynamicProperty m_positionStartDynamicProperty = null;
    private UITweenerDefine.TweenerDynamicProperty m_positionEndDynamicProperty = null;
    private UITweenerDefine.TweenerDynamicProperty m_scaleStartDynamicProperty = null;
    private UITweenerDefine.TweenerDynamicProperty m_scaleEndDynamicProperty = null;
    private UITweenerDefine.TweenerDynamicProperty m_rotationStartDynamicProperty = null;
    private UITweenerDefine.TweenerDynamicProperty m_rotationEndDynamicProperty = null;
    private UITweenerDefine.TweenerDynamicProperty m_sizeStartDynamicProperty = null;
    private UITweenerDefine.TweenerDynamicProperty m_sizeEndDynamicProperty = null;
    private UITweenerDefine.TweenerDynamicProperty m_percentStartDynamicProperty = null;
    private UITweenerDefine.TweenerDynamicProperty m_percentEndDynamicProperty = null;
    /// <summary>
    /// These two place the tweener itself before a Custom build instead of supplying a channel
    /// endpoint.
    /// </summary>
    private UITweenerDefine.TweenerDynamicProperty m_originalGloPosDynamicProperty = null;
    private UITweenerDefine.TweenerDynamicProperty m_originalLocPosDynamicProperty = null;
    private UITweenerDefine.TweenerDynamicProperty m_numberStartDynamicProperty = null;
    private UITweenerDefine.TweenerDynamicProperty m_numberEndDynamicProperty = null;

    /// <summary>
    /// This must run before any tween data is built, because the origins, the edge start point, the
    /// rebound point and the bound widget are all captured here. The widget is looked up in order:
    /// generic wrapper, then sprite wrapper, then label wrapper. The percent target is a progress
    /// bar or, failing that, a sprite.
    /// </summary>
    public void initTweenerData(UITweenerWrapper tweener)
    {
        // Read from the transform of the passed tweener as it is now. These become the rest values
        // the tween is measured from.
        this.m_originPos = tweener.transform.localPosition;
        this.m_originGlobalPos = tweener.transform.position;
        this.m_originScale = tweener.transform.localScale;
        this.m_originRotation = tweener.transform.localEulerAngles;
        // The start point depends on direction, pivot, tweenerSize and tweenerOffset. If those
        // change, updateOriginPositions or this method has to run again.
        this.m_destPos = this.getFromPoint(tweener);
        // Measured from the local origin, so the rebound overshoot is in local space, like
        // m_destPos.
        this.m_reboundPos = this.getReboundPoint(this.m_originPos);
        // Only the axis along which the widget slides is rewritten for children. The other axis
        // keeps each child's own local value.
        this.m_changeChildX = this.direction == UITweenerDefine.TweenerDirection.Left || this.direction == UITweenerDefine.TweenerDirection.Right;
        this.m_changeChildY = this.direction == UITweenerDefine.TweenerDirection.Top || this.direction == UITweenerDefine.TweenerDirection.Bottom;

        this.m_wrapper = tweener.getBindUIWrapper();
        if (this.m_wrapper == null)
        {
            this.m_wrapper = tweener.getBindUISpriteWrapper();
        }
        if (this.m_wrapper == null)
        {
            this.m_wrapper = tweener.getBindUILabelWrapper();
        }
        if (this.m_wrapper != null)
        {
            // Width and height are converted to float. When every lookup fails, m_originSize keeps
            // whatever value it had before.
            this.m_originSize = new Vector2((float)this.m_wrapper.width, (float)this.m_wrapper.height);
        }

        this.m_progress = tweener.getBindProgressBar();
        if (this.m_progress != null)
        {
            // With a progress bar found, m_sprite is not looked up, so the percent channel has
            // only the progress bar to drive.
            this.m_originPercent = this.m_progress.value;
        }
        else
        {
            this.m_sprite = tweener.getBindBasicSprite();
            if (this.m_sprite != null)
            {
                this.m_originPercent = this.m_sprite.fillAmount;
            }
        }
    }

    /// <summary>
    /// This refreshes only the position-based values. Scale, rotation, size, percent and the cached
    /// queues are left as they are, so call clearDataCache if cached screen data must follow the
    /// new origin.
    /// </summary>
    public void updateOriginPositions(UITweenerWrapper tweener)
    {
        // The transform is read as it is now, so this must be called while the tweener rests at
        // its origin. Called mid-tween, it would take an in-between point as the origin.
        this.m_originPos = tweener.transform.localPosition;
        this.m_originGlobalPos = tweener.transform.position;
        // getFromPoint reads the transform again and sees the same rest position just captured.
        this.m_destPos = this.getFromPoint(tweener);
        this.m_reboundPos = this.getReboundPoint(this.m_originPos);
    }

    /// <summary>
    /// Forces the next createTweenData to rebuild. Without it, cached Screen data without children
    /// keeps its old endpoints and timings, and so does cached Custom data unless dynamic
    /// properties are enabled.
    /// </summary>
    public void clearDataCache()
    {
        this.m_tweenQueue = null;
        this.m_reverseTweenQueue = null;
    }

    /// <summary>
    /// Repeated calls do nothing. destroy is passed on to every dynamic property that has been set,
    /// and all references are then dropped.
    /// </summary>
    public void dispose(bool destroy)
    {
        if (m_disposed)
        {
            return;
        }

        m_disposed = true;

        // Cached data and widget references are dropped so that this component no longer holds
        // them.
        this.m_tweenQueue = null;
        this.m_reverseTweenQueue = null;
        this.m_wrapper = null;
        this.m_progress = null;
        this.m_sprite = null;

        // Only slots that are still filled are disposed. A Custom build empties every slot through
        // clearDynamicProperties without disposing, so properties dropped there are not reached
        // here.
        if (this.m_positionStartDynamicProperty != null)
        {
            this.m_positionStartDynamicProperty.dispose(destroy);
        }
        if (this.m_positionEndDynamicProperty != null)
        {
            this.m_positionEndDynamicProperty.dispose(destroy);
        }
        if (this.m_scaleStartDynamicProperty != null)
        {
            this.m_scaleStartDynamicProperty.dispose(destroy);
        }
        if (this.m_scaleEndDynamicProperty != null)
        {
            this.m_scaleEndDynamicProperty.dispose(destroy);
        }
        if (this.m_rotationStartDynamicProperty != null)
        {
            this.m_rotationStartDynamicProperty.dispose(destroy);
        }
        if (this.m_rotationEndDynamicProperty != null)
        {
            this.m_rotationEndDynamicProperty.dispose(destroy);
        }
        if (this.m_sizeStartDynamicProperty != null)
        {
            this.m_sizeStartDynamicProperty.dispose(destroy);
        }
        if (this.m_sizeEndDynamicProperty != null)
        {
            this.m_sizeEndDynamicProperty.dispose(destroy);
        }
        if (this.m_percentStartDynamicProperty != null)
        {
            this.m_percentStartDynamicProperty.dispose(destroy);
        }
        if (this.m_percentEndDynamicProperty != null)
        {
            this.m_percentEndDynamicProperty.dispose(destroy);
        }
        if (this.m_originalGloPosDynamicProperty != null)
        {
            this.m_originalGloPosDynamicProperty.dispose(destroy);
        }
        if (this.m_originalLocPosDynamicProperty != null)
        {
            this.m_originalLocPosDynamicProperty.dispose(destroy);
        }
        if (this.m_numberStartDynamicProperty != null)
        {
            this.m_numberStartDynamicProperty.dispose(destroy);
        }
        if (this.m_numberEndDynamicProperty != null)
        {
            this.m_numberEndDynamicProperty.dispose(destroy);
        }

        this.m_positionStartDynamicProperty = null;
        this.m_positionEndDynamicProperty = null;
        this.m_scaleStartDynamicProperty = null;
        this.m_scaleEndDynamicProperty = null;
        this.m_rotationStartDynamicProperty = null;
        this.m_rotationEndDynamicProperty = null;
        this.m_sizeStartDynamicProperty = null;
        this.m_sizeEndDynamicProperty = null;
        this.m_percentStartDynamicProperty = null;
        this.m_percentEndDynamicProperty = null;
        this.m_originalGloPosDynamicProperty = null;
        this.m_originalLocPosDynamicProperty = null;
        this.m_numberStartDynamicProperty = null;
        this.m_numberEndDynamicProperty = null;
    }

    //-------------------------------------------------------
    // 设置和清除动态属性
    //-------------------------------------------------------
    public void setDynamicProperty(string key, UITweenerDefine.TweenerDynamicProperty property)
    {
        // Properties are accepted only while enableDynamicProperties is set. Unknown keys are
        // ignored, and the same key replaces the earlier property.
        if (!this.enableDynamicProperties)
        {
            return;
        }

        // The switch matches the key string exactly, including case. There are start and end slots
        // for position, scale, rotation, size, percent and number, plus two slots that place the
        // tweener itself.
        switch (key)
        {
            case "ps_d":
                this.m_positionStartDynamicProperty = property;
                break;
            case "pe_d":
                this.m_positionEndDynamicProperty = property;
                break;
            case "ss_d":
                this.m_scaleStartDynamicProperty = property;
                break;
            case "se_d":
                this.m_scaleEndDynamicProperty = property;
                break;
            case "rs_d":
                this.m_rotationStartDynamicProperty = property;
                break;
            case "re_d":
                this.m_rotationEndDynamicProperty = property;
                break;
            case "sss_d":
                this.m_sizeStartDynamicProperty = property;
                break;
            case "sse_d":
                this.m_sizeEndDynamicProperty = property;
                break;
            case "pps_d":
                this.m_percentStartDynamicProperty = property;
                break;
            case "ppe_d":
                this.m_percentEndDynamicProperty = property;
                break;
            case "ogp_d":
                this.m_originalGloPosDynamicProperty = property;
                break;
            case "olp_d":
                this.m_originalLocPosDynamicProperty = property;
                break;
            case "nums_d":
                this.m_numberStartDynamicProperty = property;
                break;
            case "nume_d":
                this.m_numberEndDynamicProperty = property;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Drops the references without calling dispose on them, unlike dispose. A Custom build that
    /// gets past its empty check calls this, so the number slots are emptied then too.
    /// </summary>
    public void clearDynamicProperties()
    {
        this.m_positionStartDynamicProperty = null;
        this.m_positionEndDynamicProperty = null;
        this.m_scaleStartDynamicProperty = null;
        this.m_scaleEndDynamicProperty = null;
        this.m_rotationStartDynamicProperty = null;
        this.m_rotationEndDynamicProperty = null;
        this.m_sizeStartDynamicProperty = null;
        this.m_sizeEndDynamicProperty = null;
        this.m_percentStartDynamicProperty = null;
        this.m_percentEndDynamicProperty = null;
        this.m_originalGloPosDynamicProperty = null;
        this.m_originalLocPosDynamicProperty = null;
        this.m_numberStartDynamicProperty = null;
        this.m_numberEndDynamicProperty = null;
    }
    //-------------------------------------------------------
    // 设置和清除动态属性 END
    //-------------------------------------------------------

    public bool isAudioTweenOnly(UITweenerWrapper tweener)
    {
        // This is true only in Custom style with audio on and no visual channel enabled. The
        // number tween is not taken into account.
        if (this.moveStyle == UITweenerDefine.MoveStyle.Custom &&
            this.tweenWithAudio &&
            !this.enableScaleMove &&
            !this.enablePositionMove &&
            !this.enableRotationMove &&
            !this.enableAlphaMove &&
            !this.enableSizeMove &&
            !this.enablePercentMove)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns null for any style other than Screen or Custom.
    /// </summary>
    public IUITweenData createTweenData(UITweenerWrapper tweener, bool reverse)
    {
        // Screen passes the tweener's child list. Custom passes the tweener, which the Custom
        // builder may move when dynamic properties are on.
        switch (this.moveStyle)
        {
            case UITweenerDefine.MoveStyle.Screen:
                // tweener.children must not be null, since createScreenTweenData reads its Count
                // first.
                return this.createScreenTweenData(reverse, tweener.children);
            case UITweenerDefine.MoveStyle.Custom:
                return this.createCustomTweenData(tweener, reverse);
            default:
                break;
        }

        return null;
    }

    /// <summary>
    /// When dynamic properties are on, the tweener is first snapped to the position of the dynamic
    /// object plus its offset, before any start or end point is read. A global source wins over a
    /// local one.
    /// </summary>
    protected IUITweenData createCustomTweenData(UITweenerWrapper tweener, bool reverse)
    {
        // This snap happens before the empty check below, so the tweener can be moved even when no
        // data is returned.
        if (this.enableDynamicProperties)
        {
            if (this.m_originalGloPosDynamicProperty != null)
            {
                // dynamicGo must be set. The offset is added in world space.
                tweener.transform.position = this.m_originalGloPosDynamicProperty.dynamicGo.transform.position + this.m_originalGloPosDynamicProperty.offset;
            }
            else if (this.m_originalLocPosDynamicProperty != null)
            {
                // The dynamic object's local position is applied as the tweener's local position,
                // so the two line up on screen only when both share the same parent space.
                tweener.transform.localPosition = this.m_originalLocPosDynamicProperty.dynamicGo.transform.localPosition + this.m_originalLocPosDynamicProperty.offset;
            }
        }

        // Returns null when no channel is enabled. The number tween does not count here, because
        // it is built separately by createCustomNumberTweenData.
        if (!this.enableScaleMove &&
            !this.enablePositionMove &&
            !this.enableRotationMove &&
            !this.enableAlphaMove &&
            !this.enableSizeMove &&
            !this.enablePercentMove &&
            !this.tweenWithAudio)
        {
            // Returning here leaves both caches and every dynamic property as they were, so
            // properties set for this call stay for the next one.
            return null;
        }

        if (reverse)
        {
            // While dynamic properties are enabled, the queue is rebuilt on every call, because
            // its endpoints depend on the objects passed in. The properties are cleared after each
            // build, so each one feeds only one build and must be set again before the next play.
            if (this.m_reverseTweenQueue == null || this.enableDynamicProperties)
            {
                // The new build replaces the cache even while dynamic properties are on. A later
                // call with them turned off therefore returns this last build.
                this.m_reverseTweenQueue = this.createCustomTweenQueue(tweener, reverse);
                this.clearDynamicProperties();
            }

            return this.m_reverseTweenQueue;
        }
        else
        {
            if (this.m_tweenQueue == null || this.enableDynamicProperties)
            {
                this.m_tweenQueue = this.createCustomTweenQueue(tweener, reverse);
                this.clearDynamicProperties();
            }

            return this.m_tweenQueue;
        }
    }
    /// <summary>
    /// All custom channels go into one parallel queue, so each channel's own delay and duration
    /// decide its timing. The order in which they are added does not affect when they play.
    /// </summary>
    protected UITweenDataQueue createCustomTweenQueue(UITweenerWrapper tweener, bool reverse)
	{
		// Each channel builder checks its own flag and adds nothing when off. The queue can still
		// come out empty, for example when only the size channel is enabled but no widget wrapper
		// was found.
		UITweenDataQueue queue = new UITweenDataQueue();
		queue.setQueueType(UITweenDataQueue.QueueType.Abreast);
        
        createCustomAudioTweenData(tweener, reverse, queue);
        createCustomPositionTweenData(tweener, reverse, queue);
        createCustomScaleTweenData(tweener, reverse, queue);
        createCustomRotationTweenData(tweener, reverse, queue);
        createCustomAlphaTweenData(tweener, reverse, queue);
        createCustomSizeTweenData(tweener, reverse, queue);
        createCustomPercentTweenData(tweener, reverse, queue);

		return queue;
	}
    protected void createCustomAudioTweenData(UITweenerWrapper tweener, bool reverse, UITweenDataQueue queue)
    {
        if (!this.tweenWithAudio)
        {
            return;
        }

        // Reverse picks the hide id, style and delay, and forward picks the show ones.
        string audioId = reverse ? this.audioId_hide : this.audioId_show;
        SoundTrack.PlayStyle clipStyle = reverse ? this.hideAudioClipStyle : this.showAudioClipStyle;
        float playDelay = reverse ? this.hideAudioClipDelay : this.showAudioClipDelay;

        // The step is added whatever the chosen id holds, even an empty one.
        UITweenData audioTweenData = new UITweenData(UITweenData.TweenType.Audio);
        // The audio step's duration is used as the wait before the clip plays. It ignores time
        // scale, so a paused or slowed game does not shift when the sound starts.
        audioTweenData.duration = playDelay;
        audioTweenData.audioId = audioId;
        audioTweenData.clipStyle = clipStyle;
        audioTweenData.method = UITweener.Method.Linear;
        audioTweenData.ignoreTimeScale = true;
        queue.addData(audioTweenData);
    }
    protected void createCustomPositionTweenData(UITweenerWrapper tweener, bool reverse, UITweenDataQueue queue)
    {
        if (!this.enablePositionMove)
        {
            return;
        }

        // Only the timing depends on reverse. The endpoints resolved below are the same for both
        // directions and are not swapped here.
        float playDuration = reverse ? this.positionReverseDuration : this.positionDuration;
        float playDelay = reverse ? this.positionReverseDelay : this.positionDelay;
        Vector3 destFrom = Vector3.zero;
        Vector3 destTo = Vector3.zero;

        // A dynamic source that is available overwrites the serialized positionFrom or positionTo
        // field itself. The overwritten value then stays in place for later builds and for the
        // reset and complete methods.
        if (this.positionGlobal)
        {
            // In this branch dynamic endpoints are read as world positions. The local branch reads
            // local positions, so the choice always matches positionGlobal.
            if (this.m_positionStartDynamicProperty != null && this.m_positionStartDynamicProperty.isAvailable())
            {
                this.positionFrom = this.m_positionStartDynamicProperty.getGlobalPosition();
            }
            if (this.m_positionEndDynamicProperty != null && this.m_positionEndDynamicProperty.isAvailable())
            {
                this.positionTo = this.m_positionEndDynamicProperty.getGlobalPosition();
            }

            // How the endpoints are resolved: from = optional origin + positionFrom. To = origin +
            // positionTo when "to" is based on the origin. Otherwise it is from + positionTo when
            // offsetOnly is set, or positionTo as an absolute value. For example, origin (10,0),
            // from (5,0) based on the origin and offsetOnly with to (20,0) give a tween from
            // (15,0) to (35,0).
            if (this.positionFromBaseOnOriginal)
            {
                // Global origin here. The local branch uses m_originPos.
                destFrom = this.m_originGlobalPos + this.positionFrom;
            }
            else
            {
                destFrom = this.positionFrom;
            }

            if (this.positionToBaseOnOriginal)
            {
                destTo = this.m_originGlobalPos + this.positionTo;
            }
            else
            {
                if (this.positionOffsetOnly)
                {
                    destTo = destFrom + this.positionTo;
                }
                else
                {
                    destTo = this.positionTo;
                }
            }
        }
        else
        {
            if (this.m_positionStartDynamicProperty != null && this.m_positionStartDynamicProperty.isAvailable())
            {
                this.positionFrom = this.m_positionStartDynamicProperty.getLocalPosition();
            }
            if (this.m_positionEndDynamicProperty != null && this.m_positionEndDynamicProperty.isAvailable())
            {
                this.positionTo = this.m_positionEndDynamicProperty.getLocalPosition();
            }

            if (this.positionFromBaseOnOriginal)
            {
                destFrom = this.m_originPos + this.positionFrom;
            }
            else
            {
                destFrom = this.positionFrom;
            }

            if (this.positionToBaseOnOriginal)
            {
                destTo = this.m_originPos + this.positionTo;
            }
            else
            {
                if (this.positionOffsetOnly)
                {
                    destTo = destFrom + this.positionTo;
                }
                else
                {
                    destTo = this.positionTo;
                }
            }
        }

        // A missing or empty curve is replaced by a linear 0→1 curve and stored on the field, so
        // later builds and copies see that curve.
        if (this.positionCurve == null || this.positionCurve.length <= 0)
        {
            this.positionCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        }

        // The rebound sequence is the main move followed by a move from destTo to reboundDest. It
        // has no delay and uses reboundOutMethod with no curve. reboundBaseOnOriginal takes
        // priority over reboundOffsetOnly, and the rebound base is always the local origin, even
        // when positionGlobal is set.
        if (this.enableRebound && this.reboundDuration > 0f)
        {
            Vector3 reboundDest = Vector3.zero;
            if (this.reboundBaseOnOriginal)
            {
                reboundDest = this.m_originPos + this.reboundPosition;
            }
            else if (this.reboundOffsetOnly)
            {
                // For example, destTo (35,0) with reboundPosition (-5,0) ends the rebound at
                // (30,0).
                reboundDest = destTo + this.reboundPosition;
            }
            else
            {
                // Absolute: the rebound ends exactly at reboundPosition.
                reboundDest = this.reboundPosition;
            }

            // The ordered pair is one entry of the parallel queue. Other channels therefore run
            // alongside it, while the rebound waits for the main move inside the pair.
            UITweenDataQueue squence = new UITweenDataQueue();
            squence.setQueueType(UITweenDataQueue.QueueType.Order);
            squence.addData(this.createPositionTweenData(destFrom, destTo, playDuration, playDelay, this.positionMethod, this.positionGlobal, this.positionCurve));
            squence.addData(this.createPositionTweenData(destTo, reboundDest, this.reboundDuration, 0f, this.reboundOutMethod, this.positionGlobal, null));
            queue.addData(squence);
        }
        else
        {
            // Without a rebound the move simply ends at destTo.
            queue.addData(this.createPositionTweenData(destFrom, destTo, playDuration, playDelay, this.positionMethod, this.positionGlobal, this.positionCurve));
        }
    }
    protected void createCustomScaleTweenData(UITweenerWrapper tweener, bool reverse, UITweenDataQueue queue)
    {
        if (!this.enableScaleMove)
        {
            return;
        }

        float playDuration = reverse ? this.scaleReverseDuration : this.scaleDuration;
        float playDelay = reverse ? this.scaleReverseDelay : this.scaleDelay;
        if (this.scaleCurve == null || this.scaleCurve.length <= 0)
        {
            this.scaleCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        }

        Vector3 destFrom = Vector3.zero;
        Vector3 destTo = Vector3.zero;
        // As with position, an available dynamic scale is written into scaleFrom or scaleTo and
        // stays there for later builds and resets.
        if (this.m_scaleStartDynamicProperty != null && this.m_scaleStartDynamicProperty.isAvailable())
        {
            this.scaleFrom = this.m_scaleStartDynamicProperty.getScale();
        }
        if (this.m_scaleEndDynamicProperty != null && this.m_scaleEndDynamicProperty.isAvailable())
        {
            this.scaleTo = this.m_scaleEndDynamicProperty.getScale();
        }

        // Same resolution rule as for position: "from" may be offset from the original scale, and
        // "to" may be offset from the original, from "from", or be absolute. For example, an
        // original scale of 1 with scaleTo 0.2 based on the original gives 1.2.
        if (this.scaleFromBaseOnOriginal)
        {
            destFrom = this.m_originScale + this.scaleFrom;
        }
        else
        {
            destFrom = this.scaleFrom;
        }

        if (this.scaleToBaseOnOriginal)
        {
            destTo = this.m_originScale + this.scaleTo;
        }
        else
        {
            if (this.scaleOffsetOnly)
            {
                destTo = destFrom + this.scaleTo;
            }
            else
            {
                destTo = this.scaleTo;
            }
        }

        queue.addData(this.createScaleTweenData(destFrom, destTo, playDuration, playDelay, this.scaleMethod, this.scaleCurve));
    }
    protected void createCustomRotationTweenData(UITweenerWrapper tweener, bool reverse, UITweenDataQueue queue)
    {
        if (!this.enableRotationMove)
        {
            return;
        }

        float playDuration = reverse ? this.rotationReverseDuration : this.rotationDuration;
        float playDelay = reverse ? this.rotationReverseDelay : this.rotationDelay;
        if (this.rotationCurve == null || this.rotationCurve.length <= 0)
        {
            this.rotationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        }

        Vector3 destFrom = Vector3.zero;
        Vector3 destTo = Vector3.zero;
        if (this.m_rotationStartDynamicProperty != null && this.m_rotationStartDynamicProperty.isAvailable())
        {
            this.rotationFrom = this.m_rotationStartDynamicProperty.getRotation();
        }
        if (this.m_rotationEndDynamicProperty != null && this.m_rotationEndDynamicProperty.isAvailable())
        {
            this.rotationTo = this.m_rotationEndDynamicProperty.getRotation();
        }

        // Euler angles are added component by component and are not wrapped. For example, an
        // original of 350 plus 20 gives 370.
        if (this.rotationFromBaseOnOriginal)
        {
            destFrom = this.m_originRotation + this.rotationFrom;
        }
        else
        {
            destFrom = this.rotationFrom;
        }

        if (this.rotationToBaseOnOriginal)
        {
            destTo = this.m_originRotation + this.rotationTo;
        }
        else
        {
            if (this.rotationOffsetOnly)
            {
                // For example, rotationFrom 10 with rotationTo 90 and offset-only gives an end
                // angle of 100.
                destTo = destFrom + this.rotationTo;
            }
            else
            {
                destTo = this.rotationTo;
            }
        }

        queue.addData(this.createRotationTweenData(destFrom, destTo, playDuration, playDelay, this.rotationMethod, this.rotationCurve));
    }
    protected void createCustomAlphaTweenData(UITweenerWrapper tweener, bool reverse, UITweenDataQueue queue)
    {
        if (!this.enableAlphaMove)
        {
            return;
        }

        // The Custom fade uses alphaFrom, alphaTo and alphaMethod, with no curve and no dynamic
        // override.
        float playDuration = reverse ? this.reverseAlphaDuration : this.alphaDuration;
        float playDelay = reverse ? this.reverseAlphaDelay : this.alphaDelay;

        // Reverse changes only duration and delay. alphaFrom and alphaTo are not swapped.
        queue.addData(this.createAlphaTweenData(this.alphaFrom, this.alphaTo, playDuration, playDelay, this.alphaMethod));
    }
    protected void createCustomSizeTweenData(UITweenerWrapper tweener, bool reverse, UITweenDataQueue queue)
    {
        if (!this.enableSizeMove)
        {
            return;
        }

        // A size tween needs a bound widget wrapper from initTweenerData. Without one the channel
        // is skipped quietly.
        if (this.m_wrapper == null)
        {
            return;
        }

        float playDuration = reverse ? this.sizeReverseDuration : this.sizeDuration;
        float playDelay = reverse ? this.sizeReverseDelay : this.sizeDelay;
        if (this.sizeCurve == null || this.sizeCurve.length <= 0)
        {
            this.sizeCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        }

        Vector2 destFrom = Vector2.zero;
        Vector2 destTo = Vector2.zero;
        if (this.m_sizeStartDynamicProperty != null && this.m_sizeStartDynamicProperty.isAvailable())
        {
            this.sizeFrom = this.m_sizeStartDynamicProperty.getSize();
        }
        if (this.m_sizeEndDynamicProperty != null && this.m_sizeEndDynamicProperty.isAvailable())
        {
            this.sizeTo = this.m_sizeEndDynamicProperty.getSize();
        }

        if (this.sizeFromBaseOnOriginal)
        {
            // For example, an original size of 200 by 100 with sizeFrom (20, 0) based on the
            // original starts at 220 by 100.
            destFrom = this.m_originSize + this.sizeFrom;
        }
        else
        {
            destFrom = this.sizeFrom;
        }

        if (this.sizeToBaseOnOriginal)
        {
            destTo = this.m_originSize + this.sizeTo;
        }
        else
        {
            if (this.sizeOffsetOnly)
            {
                // For example, a resolved from of (220, 100) with sizeTo (-20, 50) and offset-only
                // ends at (200, 150).
                destTo = destFrom + this.sizeTo;
            }
            else
            {
                destTo = this.sizeTo;
            }
        }

        queue.addData(this.createSizeTweenData(destFrom, destTo, playDuration, playDelay, this.sizeMethod, this.sizeCurve));
    }
    protected void createCustomPercentTweenData(UITweenerWrapper tweener, bool reverse, UITweenDataQueue queue)
    {
        if (!this.enablePercentMove)
        {
            return;
        }

        // A percent tween drives either a progress bar or a sprite fill. Without either, the
        // channel is skipped quietly.
        if (this.m_progress == null && this.m_sprite == null)
        {
            return;
        }

        float playDuration = reverse ? this.percentReverseDuration : this.percentDuration;
        float playDelay = reverse ? this.percentReverseDelay : this.percentDelay;
        // percentRound is passed through as the step's round value.
        int round = this.percentRound;
        if (this.percentCurve == null || this.percentCurve.length <= 0)
        {
            this.percentCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        }

        float destFrom = 0f;
        float destTo = 0f;
        // Dynamic percents are written into percentFrom and percentTo and stay there, like the
        // other channels.
        if (this.m_percentStartDynamicProperty != null && this.m_percentStartDynamicProperty.isAvailable())
        {
            this.percentFrom = this.m_percentStartDynamicProperty.getPercent();
        }
        if (this.m_percentEndDynamicProperty != null && this.m_percentEndDynamicProperty.isAvailable())
        {
            this.percentTo = this.m_percentEndDynamicProperty.getPercent();
        }
        
        if (this.percentFromBaseOnOriginal)
        {
            // For example, a starting fill of 0.3 plus percentFrom 0.2 starts the tween at 0.5. No
            // clamp to 0..1 is applied here.
            destFrom = this.m_originPercent + this.percentFrom;
        }
        else
        {
            destFrom = this.percentFrom;
        }
        
        if (this.percentToBaseOnOriginal)
        {
            destTo = this.m_originPercent + this.percentTo;
        }
        else
        {
            if (this.percentOffsetOnly)
            {
                // For example, a resolved from of 0.5 with percentTo 0.3 ends at 0.8. Here too the
                // sum is not clamped.
                destTo = destFrom + this.percentTo;
            }
            else
            {
                destTo = this.percentTo;
            }
        }

        queue.addData(this.createPercentTweenData(destFrom, destTo, round, playDuration, playDelay, this.percentMethod, this.percentCurve));
    }

    /// <summary>
    /// Unlike the other channels, this returns its data directly and is not added to the queue.
    /// originNumber is supplied by the caller and defaults to -1, which is added as is when an
    /// endpoint is based on the original.
    /// </summary>
    public UITweenData createCustomNumberTweenData(UITweenerWrapper tweener, bool reverse, int originNumber = -1)
    {
        // Returns null when the number channel is off, whatever the other channels are set to.
        if (!this.enableNumberMove)
        {
            return null;
        }

        float playDuration = reverse ? this.numberReverseDuration : this.numberDuration;
        float playDelay = reverse ? this.numberReverseDelay : this.numberDelay;

        int destFrom = 0;
        int destTo = 0;
        // This method does not clear the number slots. A Custom build that gets past its empty
        // check does clear them, so number properties must be set after such a build, or the
        // number data must be built first.
        if (this.m_numberStartDynamicProperty != null && this.m_numberStartDynamicProperty.isAvailable())
        {
            this.numberFrom = this.m_numberStartDynamicProperty.getNumber();
        }
        if (this.m_numberEndDynamicProperty != null && this.m_numberEndDynamicProperty.isAvailable())
        {
            this.numberTo = this.m_numberEndDynamicProperty.getNumber();
        }

        if (this.numberFromBaseOnOriginal)
        {
            // For example, originNumber 50 with numberFrom 10 gives 60. If the default of -1 is
            // used, it gives 9.
            destFrom = originNumber + this.numberFrom;
        }
        else
        {
            destFrom = this.numberFrom;
        }

        if (this.numberToBaseOnOriginal)
        {
            destTo = originNumber + this.numberTo;
        }
        else
        {
            if (this.numberOffsetOnly)
            {
                // For example, a resolved from of 60 with numberTo 40 and offset-only ends at 100.
                destTo = destFrom + this.numberTo;
            }
            else
            {
                destTo = this.numberTo;
            }
        }

        // Nothing is cached, so each call builds fresh data from the current fields and the passed
        // origin number.
        return this.createNumberTweenData(destFrom, destTo, playDuration, playDelay);
    }

    /// <summary>
    /// Builds a slide from a screen edge. With children, the result is an ordered sequence: the
    /// parent first, then each active child one after another. That result is rebuilt on every call
    /// and is not cached. Without children, the single forward or reverse result is cached until
    /// clearDataCache is called.
    /// </summary>
    protected IUITweenData createScreenTweenData(bool reverse, List<GameObject> children)
    {
        // 有子对象
        int count = 0;
        // children must not be null. An empty list takes the cached single-target path below.
        if (children.Count > 0)
        {
            UITweenDataQueue squence = new UITweenDataQueue();
            squence.setQueueType(UITweenDataQueue.QueueType.Order);

            // 创建父对象的动画
            IUITweenData parentTweenData = this.createTweenDataBy(reverse, this.duration,
                this.reverseDuration, this.delay, this.reverseDelay, this.m_destPos,
                this.m_originPos, this.m_reboundPos, true, null, this.enableAlphaMove, this.alphaDuration,
                this.reverseAlphaDuration, this.alphaDelay, this.reverseAlphaDelay, this.enableRebound,
                this.reboundDuration, this.reboundDistance,
                this.tweenWithAudio, this.audioId_show, this.showAudioClipStyle, this.showAudioClipDelay,
                this.audioId_hide, this.hideAudioClipStyle, this.hideAudioClipDelay);
            // The parent step slides from m_destPos to m_originPos with the tweener's own show and
            // hide audio, and it is the first entry of the ordered sequence.
            squence.addData(parentTweenData);

            // 创建子对象的动画
            if (this.childrenReverse)
            {
                // With childrenReverse set, the children are walked from last to first, so the
                // last child animates first.
                count = children.Count;
                // Starting at count - 1 walks the list backwards, so with childrenReverse the last
                // child comes right after the parent.
                for (int i = count - 1; i >= 0; --i)
                {
                    // Null or inactive children get no step, so the sequence holds only the ones
                    // that will be seen.
                    if (children[i] == null)
                    {
                        continue;
                    }
                        
                    if (!children[i].activeSelf)
                    {
                        continue;
                    }
                        
                    // Each child starts at the parent's slide offset plus childOffset on the slide
                    // axis and rests at childOffset. The other axis keeps its current value. For
                    // example, m_destPos x=-350 and m_originPos x=50 give an offset of -400, so
                    // with childOffset x 10 the child moves from x=-390 to x=10.
                    IUITweenData childTweenData = this.createTweenDataBy(
                        reverse, 
                        this.childDuration, this.childReverseDuration, 
                        0f, 0f, 
                        this.getChildPosition(children[i], this.m_destPos - this.m_originPos), 
                        this.getChildPosition(children[i], this.m_originPos - this.m_originPos), 
                        this.getChildReboundPosition(children[i]), true, children[i], 
                        this.enableAlphaMove, this.childAlphaDuration, this.childReverseAlphaDuration, 
                        0f, 0f, this.enableRebound, this.reboundDuration, this.reboundDistance,
                        this.tweenWithAudio, this.audioId_childShow, this.childShowAudioClipStyle, this.childShowAudioClipDelay,
                        this.audioId_childHide, this.childHideAudioClipStyle, this.childHideAudioClipDelay
                        );
                    squence.addData(childTweenData);
                }
            }
            else
            {
                count = children.Count;
                for (int i = 0; i < count; ++i)
                {
                    if (children[i] == null)
                    {
                        continue;
                    }
                        
                    if (!children[i].activeSelf)
                    {
                        continue;
                    }
                        
                    // Same child step as in the backward loop. A child's rebound point comes from
                    // getChildReboundPosition, which measures from the child's local position at
                    // the moment of building.
                    IUITweenData childTweenData = this.createTweenDataBy(
                        reverse,
                        this.childDuration, this.childReverseDuration,
                        0f, 0f,
                        this.getChildPosition(children[i], this.m_destPos - this.m_originPos),
                        this.getChildPosition(children[i], this.m_originPos - this.m_originPos),
                        this.getChildReboundPosition(children[i]), true, children[i],
                        this.enableAlphaMove, this.childAlphaDuration, this.childReverseAlphaDuration,
                        0f, 0f, this.enableRebound, this.reboundDuration, this.reboundDistance,
                        this.tweenWithAudio, this.audioId_childShow, this.childShowAudioClipStyle, this.childShowAudioClipDelay,
                        this.audioId_childHide, this.childHideAudioClipStyle, this.childHideAudioClipDelay
                        );
                    squence.addData(childTweenData);
                }
            }

            // This sequence is not stored, so children that are added, removed or toggled between
            // calls are picked up on the next call.
            return squence;
        }
        // 无子对象
        else
        {
            if (reverse)
            {
                if (this.m_reverseTweenQueue == null)
                {
                    // The reverse data gets the same from and to as the forward data. Only the
                    // timings and audio chosen inside createTweenDataBy differ.
                    this.m_reverseTweenQueue = this.createTweenDataBy(reverse, this.duration,
                        this.reverseDuration, this.delay, this.reverseDelay, this.m_destPos,
                        this.m_originPos, this.m_reboundPos, true, null, this.enableAlphaMove,
                        this.alphaDuration, this.reverseAlphaDuration, this.alphaDelay, this.reverseAlphaDelay,
                        this.enableRebound, this.reboundDuration, this.reboundDistance,
                        this.tweenWithAudio, this.audioId_show, this.showAudioClipStyle, this.showAudioClipDelay,
                        this.audioId_hide, this.hideAudioClipStyle, this.hideAudioClipDelay);
                }

                return this.m_reverseTweenQueue;
            }
            else
            {
                if (this.m_tweenQueue == null)
                {
                    this.m_tweenQueue = this.createTweenDataBy(reverse, this.duration,
                        this.reverseDuration, this.delay, this.reverseDelay, this.m_destPos,
                        this.m_originPos, this.m_reboundPos, true, null, this.enableAlphaMove,
                        this.alphaDuration, this.reverseAlphaDuration, this.alphaDelay, this.reverseAlphaDelay,
                        this.enableRebound, this.reboundDuration, this.reboundDistance,
                        this.tweenWithAudio, this.audioId_show, this.showAudioClipStyle, this.showAudioClipDelay,
                        this.audioId_hide, this.hideAudioClipStyle, this.hideAudioClipDelay);
                }
                return this.m_tweenQueue;
            }
        }
    }

    /// <summary>
    /// Builds one slide for a single target. With rebound on, the slide goes from its start to the
    /// rebound point, and the rebound step then moves from that point to the resting position. Any
    /// sound, the slide and the fade play together, and the rebound plays after them. Returns null
    /// when there is no slide and no fade.
    /// </summary>
    protected IUITweenData createTweenDataBy(bool reverse, float vDuration, float vReverseDuration, float vDelay, float vReverseDelay, Vector3 from, Vector3 to, Vector3 reboundPos, bool reverseMark, GameObject replacedTarget = null, bool enableAlphaMove = false, float vAlphaDuration = 0f, float vReverseAlphaDuration = 0f, float vAlphaDelay = 0f, float vReverseAlphaDelay = 0f, bool enableRebound = false, float vReboundDuration = 0f, float vReboundDistance = 0f, bool enableAudio = false, string showAudioId= "", SoundTrack.PlayStyle showClipStyle = SoundTrack.PlayStyle.Replace, float showClipDelay = 0f, string hideAudioId = "", SoundTrack.PlayStyle hideClipStyle = SoundTrack.PlayStyle.Replace, float hideClipDelay = 0f)
    {
        // A sound step is made only when audio is enabled and the id for the current direction is
        // not empty.
        string audioId = enableAudio ? (reverse ? hideAudioId : showAudioId) : string.Empty;
        // Style and delay are picked by direction even when no audio id is set. They matter only
        // if a sound step is made.
        SoundTrack.PlayStyle clipStyle = reverse ? hideClipStyle : showClipStyle;
        float playDelay = reverse ? hideClipDelay : showClipDelay;

        UITweenData audioTweenData = null;
        if (! string.IsNullOrEmpty(audioId))
        {
            audioTweenData = new UITweenData(UITweenData.TweenType.Audio);
            audioTweenData.duration = playDelay;
            audioTweenData.ignoreTimeScale = true;
            audioTweenData.method = UITweener.Method.Linear;
            audioTweenData.audioId = audioId;
            audioTweenData.clipStyle = clipStyle;
        }

        UITweenData moveTweenData = null;
        if (!enableRebound)
        {
            // Without rebound the slide ends at the rest position passed in as to.
            moveTweenData = this.createPositionTweenData(reverse, vDuration, vReverseDuration, vDelay, vReverseDelay, from, to, reverseMark, replacedTarget);
        }
        else
        {
            // With rebound enabled, the slide aims past the resting position at the rebound point.
            // The slide is still aimed there during a reverse play or when the rebound step is
            // skipped for zero duration or distance.
            moveTweenData = this.createPositionTweenData(reverse, vDuration, vReverseDuration, vDelay, vReverseDelay, from, reboundPos, reverseMark, replacedTarget);
        }
		
		// The fade step carries the same replacedTarget as the slide, so a child's slide and fade
		// name the same object.
		UITweenData alphaTweenData = this.createAlphaTweenData(enableAlphaMove, reverse, vAlphaDuration, vReverseAlphaDuration, vAlphaDelay, vReverseAlphaDelay, reverseMark, replacedTarget);
		
		// When the rebound step exists, it goes from reboundPos to "to". For example, with
		// direction Left, the rest point at x=0 and reboundDistance 20, the slide ends at x=20 and
		// the rebound brings it back to x=0.
		UITweenData reboundTweenData = this.createReboundTweenData(enableRebound, reverse, vReboundDuration, vReboundDistance, reboundPos, to, reverseMark, replacedTarget, this.reboundOutMethod);

        // With a rebound, the result is an ordered sequence of two entries. The first is the
        // slide, the fade and any sound in parallel, or whichever of them exists. The second is
        // the rebound.
        if (reboundTweenData != null)
        {
            UITweenDataQueue squence = new UITweenDataQueue();
            squence.setQueueType(UITweenDataQueue.QueueType.Order);
            if (moveTweenData != null && alphaTweenData != null)
            {
                UITweenDataQueue mixQueue = new UITweenDataQueue();
                mixQueue.setQueueType(UITweenDataQueue.QueueType.Abreast);
                if (audioTweenData != null)
                {
                    mixQueue.addData(audioTweenData);
                }
                mixQueue.addData(moveTweenData);
                mixQueue.addData(alphaTweenData);
                squence.addData(mixQueue);
            }
            else if (moveTweenData != null)
            {
                if (audioTweenData != null)
                {
                    UITweenDataQueue mixQueue = new UITweenDataQueue();
                    mixQueue.setQueueType(UITweenDataQueue.QueueType.Abreast);
                    mixQueue.addData(audioTweenData);
                    mixQueue.addData(moveTweenData);
                    squence.addData(mixQueue);
                }
                else
                {
                    squence.addData(moveTweenData);
                }
            }
            else if (alphaTweenData != null)
            {
                if (audioTweenData != null)
                {
                    UITweenDataQueue mixQueue = new UITweenDataQueue();
                    mixQueue.setQueueType(UITweenDataQueue.QueueType.Abreast);
                    mixQueue.addData(audioTweenData);
                    mixQueue.addData(alphaTweenData);
                    squence.addData(mixQueue);
                }
                else
                {
                    squence.addData(alphaTweenData);
                }
            }

            squence.addData(reboundTweenData);
            return squence;
        }
        else
        {
            // Without a rebound, the same parallel grouping is returned directly. A lone slide or
            // lone fade with no sound is returned without being wrapped in a queue.
            if (moveTweenData != null && alphaTweenData != null)
            {
                UITweenDataQueue queue = new UITweenDataQueue();
                queue.setQueueType(UITweenDataQueue.QueueType.Abreast);
                if (audioTweenData != null)
                {
                    queue.addData(audioTweenData);
                }
                queue.addData(moveTweenData);
                queue.addData(alphaTweenData);
                return queue;
            }
            else if (moveTweenData != null)
            {
                if (audioTweenData != null)
                {
                    UITweenDataQueue queue = new UITweenDataQueue();
                    queue.setQueueType(UITweenDataQueue.QueueType.Abreast);
                    queue.addData(audioTweenData);
                    queue.addData(moveTweenData);
                    return queue;
                }
                else
                {
                    return moveTweenData;
                }
            }
            else if (alphaTweenData != null)
            {
                if (audioTweenData != null)
                {
                    UITweenDataQueue queue = new UITweenDataQueue();
                    queue.setQueueType(UITweenDataQueue.QueueType.Abreast);
                    queue.addData(audioTweenData);
                    queue.addData(alphaTweenData);
                    return queue;
                }
                else
                {
                    return alphaTweenData;
                }
            }
        }

        return null;
    }
    
    /// <summary>
    /// The slide always uses tweenMethod. Only the duration and delay change with direction.
    /// </summary>
    protected UITweenData createPositionTweenData(bool reverse, float vDuration, float vReverseDuration, float vDelay, float vReverseDelay, Vector3 from, Vector3 to, bool reverseMark, GameObject replacedTarget = null)
    {
        UITweenData tweenData = null;
        if (reverse)
        {
            tweenData = this.createPositionTweenData(from, to, vReverseDuration, vReverseDelay, this.tweenMethod);
        }
        else
        {
            tweenData = this.createPositionTweenData(from, to, vDuration, vDelay, this.tweenMethod);
        }

        if (tweenData != null)
        {
            // Children pass their own GameObject here. The parent passes null, which is stored as
            // is.
            tweenData.replacedTarget = replacedTarget;
        }

        return tweenData;
    }

    //---------------------------------------------------
    // 创建透明移动数据
    //---------------------------------------------------
    protected UITweenData createAlphaTweenData(bool enableAlphaMove, bool reverse, float vAlphaDuration, float vReverseAlphaDuration, float vAlphaDelay, float vReverseAlphaDelay, bool reverseMark, GameObject replacedTarget = null)
    {
        if (!enableAlphaMove)
        {
            return null;
        }

        UITweenData tweenData = null;
        if (reverse)
        {
            // The fade always runs from 0 to 1 in both directions, with EaseOut when reversed. It
            // does not use alphaFrom or alphaTo. The reverse mark is left for the player to
            // interpret.
            tweenData = this.createAlphaTweenData(0f, 1f, vReverseAlphaDuration, vReverseAlphaDelay, UITweener.Method.EaseOut);
        }
        else
        {
            // The forward call also gets EaseOut, through the default method argument, so both
            // directions ease the same way.
            tweenData = this.createAlphaTweenData(0f, 1f, vAlphaDuration, vAlphaDelay);
        }

        if (tweenData != null)
        {
            tweenData.replacedTarget = replacedTarget;
        }
        
        return tweenData;
    }
    //---------------------------------------------------
    // 创建透明移动数据 END
    //---------------------------------------------------

    //---------------------------------------------------
    // 创建弹动数据
    //---------------------------------------------------
    protected UITweenData createReboundTweenData(bool enableRebound, bool reverse, float vReboundDuration, float vReboundDistance, Vector3 from, Vector3 to, bool reverseMark, GameObject replacedTarget = null, UITweener.Method method = UITweener.Method.Linear)
	{
		// Rebound only plays forward and needs both a duration and a distance above zero.
		// Otherwise no rebound step is made, and the caller lays out the steps without it.
		if (!enableRebound)
		{
			return null;
		}
		
		if (reverse)
		{
			return null;
		}
		
		if (vReboundDuration <= 0f)
		{
			return null;
		}
		
		if (vReboundDistance <= 0f)
		{
			return null;
		}

		// The rebound has no delay and no curve, so it starts as soon as the ordered sequence
		// reaches it and is shaped by method alone.
		UITweenData tweenData = this.createPositionTweenData(from, to, vReboundDuration, 0f, method);

        if (tweenData != null)
        {
            tweenData.replacedTarget = replacedTarget;
        }

		return tweenData;
	}
    //---------------------------------------------------
    // 创建弹动数据 END
    //---------------------------------------------------

    //---------------------------------------------------
    // 创建移动数据
    //---------------------------------------------------
    protected UITweenData createPositionTweenData(Vector3 from, Vector3 to, float duration, float delay, UITweener.Method method = UITweener.Method.EaseOut, bool worldSpace = false, AnimationCurve curve = null)
    {
        // All factory helpers set every from and to axis to a fixed value and never to the current
        // value, so playback always uses the stored endpoints.
        UITweenData tweenData = new UITweenData(UITweenData.TweenType.Position);
        // The type is assigned again after the constructor, which was given the same value.
        tweenData.type = UITweenData.TweenType.Position;
        tweenData.method = method;
        // Style.Once makes every step built by these factories a single pass with no looping.
        tweenData.style = UITweener.Style.Once;
        tweenData.duration = duration;
        tweenData.delay = delay;

        tweenData.fromCurrentX = UITweenData.TweenFromType.None;
        tweenData.fromCurrentY = UITweenData.TweenFromType.None;
        tweenData.fromCurrentZ = UITweenData.TweenFromType.None;
        tweenData.fromXIndex = 0;
        tweenData.fromYIndex = 0;
        tweenData.fromZIndex = 0;

        tweenData.toCurrentX = UITweenData.TweenFromType.None;
        tweenData.toCurrentY = UITweenData.TweenFromType.None;
        tweenData.toCurrentZ = UITweenData.TweenFromType.None;
        tweenData.toXIndex = 0;
        tweenData.toYIndex = 0;
        tweenData.toZIndex = 0;

        tweenData.setFrom(from);
        tweenData.setTo(to);
        tweenData.reverseMark = true;
        // worldSpace is true only for Custom position steps with positionGlobal set, including
        // their rebound step. Screen steps keep the default false.
        tweenData.worldSpace = worldSpace;
        // Screen slides and all rebound steps pass no curve, so they rely on method alone.
        tweenData.curve = curve;

        return tweenData;
    }
    //---------------------------------------------------
    // 创建移动数据 END
    //---------------------------------------------------

    //---------------------------------------------------
    // 创建自定义透明数据
    //---------------------------------------------------
    protected UITweenData createAlphaTweenData(float from, float to, float duration, float delay, UITweener.Method method = UITweener.Method.EaseOut, AnimationCurve curve = null)
    {
        UITweenData tweenData = new UITweenData(UITweenData.TweenType.Alpha);
        tweenData.type = UITweenData.TweenType.Alpha;
        tweenData.method = method;
        tweenData.style = UITweener.Style.Once;
        tweenData.duration = duration;
        tweenData.delay = delay;

        tweenData.fromCurrentX = UITweenData.TweenFromType.None;
        tweenData.fromCurrentY = UITweenData.TweenFromType.None;
        tweenData.fromCurrentZ = UITweenData.TweenFromType.None;
        tweenData.fromXIndex = 0;
        tweenData.fromYIndex = 0;
        tweenData.fromZIndex = 0;

        tweenData.toCurrentX = UITweenData.TweenFromType.None;
        tweenData.toCurrentY = UITweenData.TweenFromType.None;
        tweenData.toCurrentZ = UITweenData.TweenFromType.None;
        tweenData.toXIndex = 0;
        tweenData.toYIndex = 0;
        tweenData.toZIndex = 0;

        tweenData.setFrom(from);
        tweenData.setTo(to);
        tweenData.reverseMark = true;
        // No caller here passes a curve, so alpha steps are shaped by method alone.
        tweenData.curve = curve;
        return tweenData;
    }
    //---------------------------------------------------
    // 创建自定义透明数据 END
    //---------------------------------------------------
    
    //---------------------------------------------------
    // 创建自定义缩放数据
    //---------------------------------------------------
	protected UITweenData createScaleTweenData(Vector3 from, Vector3 to, float duration, float delay, UITweener.Method method = UITweener.Method.EaseOut, AnimationCurve curve = null)
    {
        UITweenData tweenData = new UITweenData(UITweenData.TweenType.Scale);
        tweenData.type = UITweenData.TweenType.Scale;
        tweenData.method = method;
        tweenData.style = UITweener.Style.Once;
        tweenData.duration = duration;
        tweenData.delay = delay;

        tweenData.fromCurrentX = UITweenData.TweenFromType.None;
        tweenData.fromCurrentY = UITweenData.TweenFromType.None;
        tweenData.fromCurrentZ = UITweenData.TweenFromType.None;
        tweenData.fromXIndex = 0;
        tweenData.fromYIndex = 0;
        tweenData.fromZIndex = 0;

        tweenData.toCurrentX = UITweenData.TweenFromType.None;
        tweenData.toCurrentY = UITweenData.TweenFromType.None;
        tweenData.toCurrentZ = UITweenData.TweenFromType.None;
        tweenData.toXIndex = 0;
        tweenData.toYIndex = 0;
        tweenData.toZIndex = 0;

        tweenData.setFrom(from);
        tweenData.setTo(to);
        tweenData.reverseMark = true;
        tweenData.curve = curve;
        return tweenData;
    }
    //---------------------------------------------------
    // 创建自定义缩放数据 END
    //---------------------------------------------------

    //---------------------------------------------------
    // 创建自定义旋转数据
    //---------------------------------------------------
	protected UITweenData createRotationTweenData(Vector3 from, Vector3 to, float duration, float delay, UITweener.Method method = UITweener.Method.EaseOut, AnimationCurve curve = null)
    {
        UITweenData tweenData = new UITweenData(UITweenData.TweenType.Rotation);
        tweenData.type = UITweenData.TweenType.Rotation;
        tweenData.method = method;
        tweenData.style = UITweener.Style.Once;
        tweenData.duration = duration;
        tweenData.delay = delay;

        tweenData.fromCurrentX = UITweenData.TweenFromType.None;
        tweenData.fromCurrentY = UITweenData.TweenFromType.None;
        tweenData.fromCurrentZ = UITweenData.TweenFromType.None;
        tweenData.fromXIndex = 0;
        tweenData.fromYIndex = 0;
        tweenData.fromZIndex = 0;

        tweenData.toCurrentX = UITweenData.TweenFromType.None;
        tweenData.toCurrentY = UITweenData.TweenFromType.None;
        tweenData.toCurrentZ = UITweenData.TweenFromType.None;
        tweenData.toXIndex = 0;
        tweenData.toYIndex = 0;
        tweenData.toZIndex = 0;

        tweenData.setFrom(from);
        tweenData.setTo(to);
        tweenData.reverseMark = true;
        // The endpoints are Euler angles exactly as the caller resolved them, with no wrapping.
        tweenData.curve = curve;
        return tweenData;
    }
    //---------------------------------------------------
    // 创建自定义旋转数据 END
    //---------------------------------------------------

    //---------------------------------------------------
    // 创建自定义尺寸数据
    //---------------------------------------------------
	protected UITweenData createSizeTweenData(Vector2 from, Vector2 to, float duration, float delay, UITweener.Method method = UITweener.Method.EaseOut, AnimationCurve curve = null)
    {
        UITweenData tweenData = new UITweenData(UITweenData.TweenType.Size);
        tweenData.type = UITweenData.TweenType.Size;
        tweenData.method = method;
        tweenData.style = UITweener.Style.Once;
        tweenData.duration = duration;
        tweenData.delay = delay;

        tweenData.fromCurrentX = UITweenData.TweenFromType.None;
        tweenData.fromCurrentY = UITweenData.TweenFromType.None;
        tweenData.fromCurrentZ = UITweenData.TweenFromType.None;
        tweenData.fromXIndex = 0;
        tweenData.fromYIndex = 0;
        tweenData.fromZIndex = 0;

        tweenData.toCurrentX = UITweenData.TweenFromType.None;
        tweenData.toCurrentY = UITweenData.TweenFromType.None;
        tweenData.toCurrentZ = UITweenData.TweenFromType.None;
        tweenData.toXIndex = 0;
        tweenData.toYIndex = 0;
        tweenData.toZIndex = 0;

        // Size endpoints are Vector2 width and height.
        tweenData.setFrom(from);
        tweenData.setTo(to);
        tweenData.reverseMark = true;
        tweenData.curve = curve;
        return tweenData;
    }
    //---------------------------------------------------
    // 创建自定义尺寸数据 END
    //---------------------------------------------------

    //---------------------------------------------------
    // 创建自定义百分比数据
    //---------------------------------------------------
	protected UITweenData createPercentTweenData(float from, float to, int round, float duration, float delay, UITweener.Method method = UITweener.Method.EaseOut, AnimationCurve curve = null)
    {
        UITweenData tweenData = new UITweenData(UITweenData.TweenType.Percent);
        tweenData.type = UITweenData.TweenType.Percent;
        tweenData.method = method;
        tweenData.style = UITweener.Style.Once;
        tweenData.duration = duration;
        tweenData.delay = delay;

        tweenData.fromCurrentX = UITweenData.TweenFromType.None;
        tweenData.fromCurrentY = UITweenData.TweenFromType.None;
        tweenData.fromCurrentZ = UITweenData.TweenFromType.None;
        tweenData.fromXIndex = 0;
        tweenData.fromYIndex = 0;
        tweenData.fromZIndex = 0;

        tweenData.toCurrentX = UITweenData.TweenFromType.None;
        tweenData.toCurrentY = UITweenData.TweenFromType.None;
        tweenData.toCurrentZ = UITweenData.TweenFromType.None;
        tweenData.toXIndex = 0;
        tweenData.toYIndex = 0;
        tweenData.toZIndex = 0;

        tweenData.setFrom(from);
        tweenData.setTo(to);
        tweenData.reverseMark = true;
        // round comes from percentRound through the only caller.
        tweenData.round = round;
        tweenData.curve = curve;
        return tweenData;
    }
    //---------------------------------------------------
    // 创建自定义百分比数据 END
    //---------------------------------------------------

    //---------------------------------------------------
    // 创建自定义数字数据
    //---------------------------------------------------
    protected UITweenData createNumberTweenData(int from, int to, float duration, float delay)
    {
        UITweenData tweenData = new UITweenData(UITweenData.TweenType.Percent);
        tweenData.type = UITweenData.TweenType.Number;
        // Unlike the other factories, no method, style or curve is assigned, so those keep
        // whatever values UITweenData starts with.
        tweenData.duration = duration;
        tweenData.delay = delay;

        tweenData.fromCurrentX = UITweenData.TweenFromType.None;
        tweenData.fromCurrentY = UITweenData.TweenFromType.None;
        tweenData.fromCurrentZ = UITweenData.TweenFromType.None;
        tweenData.fromXIndex = 0;
        tweenData.fromYIndex = 0;
        tweenData.fromZIndex = 0;

        tweenData.toCurrentX = UITweenData.TweenFromType.None;
        tweenData.toCurrentY = UITweenData.TweenFromType.None;
        tweenData.toCurrentZ = UITweenData.TweenFromType.None;
        tweenData.toXIndex = 0;
        tweenData.toYIndex = 0;
        tweenData.toZIndex = 0;

        tweenData.setFrom(from);
        tweenData.setTo(to);
        tweenData.reverseMark = true;
        return tweenData;
    }
    //---------------------------------------------------
    // 创建自定义数字数据 END
    //---------------------------------------------------
    
    //---------------------------------------------------
	// 重置对象的状态移动数据
	//---------------------------------------------------
	public void resetTweenerStateInEditor(UITweenerWrapper tweener, bool reverse)
	{
        // The alpha applied here is alphaFrom before a forward play and alphaTo before a reverse
        // play. completeTweenerState does the opposite.
        if (this.enableAlphaMove)
        {
            TrueUITweenControllerCenter.instance.setTweenerAlpha(tweener.gameObject, reverse ? this.alphaTo : this.alphaFrom);
        }

        // Screen moves the children and the tweener itself. Custom and any other style restore
        // only position, scale and rotation.
        switch (this.moveStyle)
        {
            case UITweenerDefine.MoveStyle.Screen:
                {
                    // Children are placed on every child without the null or active checks used
                    // when data is built, so every entry in children must be non-null.
                    if (tweener.children.Count > 0)
                    {
                        int count = tweener.children.Count;
                        for (int i = 0; i < count; ++i)
                        {
                            if (reverse)
                            {
                                // m_originPos minus itself is zero, so each child goes to
                                // childOffset on the slide axis, which is its rest point.
                                this.setChildPosition(tweener.children[i], this.m_originPos - this.m_originPos);
                            }
                            else
                            {
                                // A forward reset puts each child at the slide offset plus
                                // childOffset, the same start that getChildPosition gives its
                                // step.
                                this.setChildPosition(tweener.children[i], this.m_destPos - this.m_originPos);
                            }
                        }
                    }
                    
                    if (reverse)
                    {
                        // A reverse reset starts from the rest position. A forward reset starts
                        // from the edge start point.
                        tweener.transform.localPosition = this.m_originPos;
                    }
                    else
                    {
                        tweener.transform.localPosition = this.m_destPos;
                    }
                    break;
                }
            case UITweenerDefine.MoveStyle.Custom:
            default:
                {
                    // complete is false, so a forward reset goes to each channel's from value and
                    // a reverse reset to its to value.
                    this.resetPositionValue(tweener, reverse, false);
                    this.resetScaleValue(tweener, reverse, false);
                    this.resetRotationValue(tweener, reverse, false);
                    break;
                }
        }
	}
    //---------------------------------------------------
	// 重置对象的状态移动数据 END
	//---------------------------------------------------

    //---------------------------------------------------
	// 重置对象的状态移动数据
	//---------------------------------------------------
	public bool resetTweenerState(UITweenerWrapper tweener, bool reverse)
	{
        if (this.enableAlphaMove)
        {
            TrueUITweenControllerCenter.instance.setTweenerAlpha(tweener.gameObject, reverse ? this.alphaTo : this.alphaFrom);
        }

		switch (this.moveStyle)
		{
		case UITweenerDefine.MoveStyle.Screen:
		{
			// As in the editor version, every entry of children is used with no null or active
			// check.
			if (tweener.children.Count > 0)
			{
				int count = tweener.children.Count;
				for (int i = 0; i < count; ++i)
				{
					if (reverse)
					{
						this.setChildPosition(tweener.children[i], this.m_originPos - this.m_originPos);
                        // Unlike the editor version, each child's alpha is also reset here. That
                        // happens even when enableAlphaMove is off.
                        TrueUITweenControllerCenter.instance.setTweenerAlpha(tweener.children[i].gameObject, this.alphaTo);
					}
					else
					{
						this.setChildPosition(tweener.children[i], this.m_destPos - this.m_originPos);
                        TrueUITweenControllerCenter.instance.setTweenerAlpha(tweener.children[i].gameObject, this.alphaFrom);
					}
				}
			}
			
			if (reverse)
			{
				tweener.transform.localPosition = this.m_originPos;
			}
			else
			{
				tweener.transform.localPosition = this.m_destPos;
			}

			// For Screen style this returns the reverse flag. For Custom it always returns false.
			return reverse;
		}
		case UITweenerDefine.MoveStyle.Custom:
		default:
		{
			// Size, percent and number are not restored here.
			this.resetPositionValue(tweener, reverse, false);
			this.resetScaleValue(tweener, reverse, false);
			this.resetRotationValue(tweener, reverse, false);
			break;
		}
		}

		return false;
	}
	/// <summary>
	/// This activates the tweener and then walks up through its parents, activating each inactive
	/// one until the tweener is active in the hierarchy or the root is reached.
	/// </summary>
	public void resetTweenerShow(UITweenerWrapper tweener)
	{
		// activeSelf is switched on first. activeInHierarchy can still be false when an ancestor
		// is inactive.
		if (!tweener.gameObject.activeSelf)
		{
			tweener.gameObject.SetActive(true);
		}
		if (!tweener.gameObject.activeInHierarchy)
		{
			Transform parentTrans = tweener.transform.parent;
			// The loop climbs while the current parent is inactive itself or through its own
			// ancestors. Once a parent is active in the hierarchy, every ancestor above it is
			// active too, so the walk stops there.
			while (parentTrans != null && (!parentTrans.gameObject.activeSelf || !parentTrans.gameObject.activeInHierarchy))
			{
				parentTrans.gameObject.SetActive(true);

				parentTrans = parentTrans.transform.parent;
			}
		}
	}
    //---------------------------------------------------
	// 重置对象的状态移动数据 END
	//---------------------------------------------------

    //---------------------------------------------------
	// 完成对象的状态移动数据
	//---------------------------------------------------
	public bool completeTweenerState(UITweenerWrapper tweener, bool reverse)
	{
        // Alpha ends at alphaTo after a forward play and at alphaFrom after a reverse one.
        if (this.enableAlphaMove)
        {
            TrueUITweenControllerCenter.instance.setTweenerAlpha(tweener.gameObject, reverse ? this.alphaFrom : this.alphaTo);
        }

		// Completing a forward play puts the widget at its origin, and completing a reverse play
		// puts it at the edge start point. This mirrors the reset.
		switch (this.moveStyle)
		{
		case UITweenerDefine.MoveStyle.Screen:
		{
			if (tweener.children.Count > 0)
			{
				int count = tweener.children.Count;
				for (int i = 0; i < count; ++i)
				{
					if (reverse)
					{
						// After a reverse play children sit at the slide offset plus childOffset.
						// After a forward play they sit at childOffset alone.
						this.setChildPosition(tweener.children[i], this.m_destPos - this.m_originPos);
					}
					else
					{
						this.setChildPosition(tweener.children[i], this.m_originPos - this.m_originPos);
					}
				}
			}
			
			if (reverse)
			{
                base.transform.localPosition = this.m_destPos;
			}
			else
			{
                base.transform.localPosition = this.m_originPos;
			}

            return reverse;
		}	
		case UITweenerDefine.MoveStyle.Custom:
		default:
		{
			// complete is true, so every channel goes to its to value whichever direction was
			// played.
			this.resetPositionValue(tweener, reverse, true);
			this.resetScaleValue(tweener, reverse, true);
			this.resetRotationValue(tweener, reverse, true);
			break;
		}
		}

		return false;
	}
	//---------------------------------------------------
	// 完成对象的状态移动数据 END
	//---------------------------------------------------

    protected void resetPositionValue(UITweenerWrapper tweener, bool reverse, bool complete)
	{
		if (this.enablePositionMove)
		{
			// reverse and complete both place the target at its "to" value. Only a forward reset
			// places it at "from". The "to" values here are taken from the current fields, so they
			// match what the last build used.
			if (reverse || complete)
			{
				if (this.positionGlobal)
				{
					if (this.positionToBaseOnOriginal)
					{
						tweener.transform.position = this.m_originGlobalPos + this.positionTo;
					}
					else
					{
						if (this.positionOffsetOnly)
						{
							if (this.positionFromBaseOnOriginal)
							{
								// This mirrors createCustomPositionTweenData's offset rule. For
								// example, origin 10 plus from 5 plus to 20 gives 35.
								tweener.transform.position = this.m_originGlobalPos + this.positionFrom + this.positionTo;
							}
							else
							{
								// Without based-on-origin the offset is added to the raw
								// positionFrom. For example, (5,0) plus (20,0) gives (25,0).
								tweener.transform.position = this.positionFrom + this.positionTo;
							}
						}
						else
						{
							base.transform.position = this.positionTo;
						}
					}
				}
				else
				{
					
					if (this.positionToBaseOnOriginal)
					{
						tweener.transform.localPosition = this.m_originPos + this.positionTo;
					}
					else
					{
						if (this.positionOffsetOnly)
						{
							if (this.positionFromBaseOnOriginal)
							{
								tweener.transform.localPosition = this.m_originPos + this.positionFrom + this.positionTo;
							}
							else
							{
								tweener.transform.localPosition = this.positionFrom + this.positionTo;
							}
						}
						else
						{
							tweener.transform.localPosition = this.positionTo;
						}
					}
				}
			}
			else
			{
				// A forward reset places the target at its from value, the same destFrom the
				// builder resolves.
				if (this.positionGlobal)
				{
                    if (this.positionFromBaseOnOriginal)
                    {
                        tweener.transform.position = this.m_originGlobalPos + this.positionFrom;
                    }
                    else
                    {
                        tweener.transform.position = this.positionFrom;
                    }
                }
				else
				{
					if (this.positionFromBaseOnOriginal)
					{
						tweener.transform.localPosition = this.m_originPos + this.positionFrom;
					}
					else
					{
						tweener.transform.localPosition = this.positionFrom;
					}
				}
			}
		}
	}

	protected void resetScaleValue(UITweenerWrapper tweener, bool reverse, bool complete)
	{
		if (this.enableScaleMove)
		{
			// Same to and from rules as position, applied to localScale.
			if (reverse || complete)
			{
                if (this.scaleToBaseOnOriginal)
                {
                    tweener.transform.localScale = this.m_originScale + this.scaleTo;
                }
                else
                {
                    if (this.scaleOffsetOnly)
                    {
                        if (this.scaleFromBaseOnOriginal)
                        {
                            // For example, an origin scale of 1 on each axis with scaleFrom -0.5
                            // and scaleTo 0.3 gives 0.8.
                            tweener.transform.localScale = this.m_originScale + this.scaleFrom + this.scaleTo;
                        }
                        else
                        {
                            tweener.transform.localScale = this.scaleFrom + this.scaleTo;
                        }
                    }
                    else
                    {
                        tweener.transform.localScale = this.scaleTo;
                    }
                }
			}
			else
			{
                if (this.scaleFromBaseOnOriginal)
                {
                    tweener.transform.localScale = this.m_originScale + this.scaleFrom;
                }
                else
                {
                    tweener.transform.localScale = this.scaleFrom;
                }
			}
		}
	}
	
	protected void resetRotationValue(UITweenerWrapper tweener, bool reverse, bool complete)
	{
		if (this.enableRotationMove)
		{
			// Same rules as position and scale, applied to localEulerAngles.
			if (reverse || complete)
			{
                if (this.rotationToBaseOnOriginal)
                {
                    tweener.transform.localEulerAngles = this.m_originRotation + this.rotationTo;
                }
                else
                {
                    if (this.rotationOffsetOnly)
                    {
                        if (this.rotationFromBaseOnOriginal)
                        {
                            tweener.transform.localEulerAngles = this.m_originRotation + this.rotationFrom + this.rotationTo;
                        }
                        else
                        {
                            tweener.transform.localEulerAngles = this.rotationFrom + this.rotationTo;
                        }
                    }
                    else
                    {
                        base.transform.localEulerAngles = this.rotationTo;
                    }
                }
			}
			else
			{
                if (this.rotationFromBaseOnOriginal)
                {
                    tweener.transform.localEulerAngles = this.m_originRotation + this.rotationFrom;
                }
                else
                {
                    tweener.transform.localEulerAngles = this.rotationFrom;
                }
			}
		}
	}

    //---------------------------------------------------
	// 获得当前计算的的本地坐标
	//---------------------------------------------------
	protected Vector3 getPosition(Vector3 basePosition, Vector3 scale)
    {
        // This finds where a widget's pivot point lands after scaling about its centre. The shift
        // is half of the size change. For example, a width of 200 at scale 1.2 gives an offset of
        // 20, so a TopLeft pivot moves 20 to the left and 20 up.
        Vector2 offset = Vector2.zero;
        // The offset is half of the extra width and height caused by the scale. A scale below 1
        // gives a negative offset and moves the point the other way. For example, a width of 200
        // at scale 0.8 gives -20.
        offset.x = (scale.x - 1f) * this.tweenerSize.x * 0.5f;
        offset.y = (scale.y - 1f) * this.tweenerSize.y * 0.5f;

        Vector3 result = basePosition;
        // Left pivots lower x and Right pivots raise it. Top pivots raise y and Bottom pivots
        // lower it. Center and any other pivot leave the point unchanged.
        switch (this.pivot)
        {
            case UIWidget.Pivot.TopLeft:
                result.x = result.x - offset.x;
                result.y = result.y + offset.y;
                break;
            case UIWidget.Pivot.Top:
                result.y = result.y + offset.y;
                break;
            case UIWidget.Pivot.TopRight:
                result.x = result.x + offset.x;
                result.y = result.y + offset.y;
                break;
            case UIWidget.Pivot.Left:
                result.x = result.x - offset.x;
                break;
            case UIWidget.Pivot.Center:
                break;
            case UIWidget.Pivot.Right:
                result.x = result.x + offset.x;
                break;
            case UIWidget.Pivot.BottomLeft:
                result.x = result.x - offset.x;
                result.y = result.y - offset.y;
                break;
            case UIWidget.Pivot.Bottom:
                result.y = result.y - offset.y;
                break;
            case UIWidget.Pivot.BottomRight:
                result.x = result.x + offset.x;
                result.y = result.y - offset.y;
                break;
            default:
                break;
        }

        return result;
    }
    //---------------------------------------------------
	// 获得当前计算的的本地坐标 END
	//---------------------------------------------------

    //---------------------------------------------------
    // 获的修正的子对象位置
    //---------------------------------------------------
    protected void setChildPosition(GameObject child, Vector3 positionOffset)
    {
        // Starts from the child's current local position, so the axis that is not rewritten and z
        // are kept.
        Vector3 from = child.transform.localPosition;

        // 设置子对象坐标
        if (this.m_changeChildX)
        {
            // For example, a positionOffset x of -400 with childOffset x 10 writes x = -390.
            from.x = positionOffset.x + this.childOffset.x;
        }
        if (this.m_changeChildY)
        {
            from.y = positionOffset.y + this.childOffset.y;
        }

        child.transform.localPosition = from;
    }

    protected Vector3 getChildPosition(GameObject child, Vector3 positionOffset)
    {
        // Same result as setChildPosition, but returned without moving the child.
        Vector3 from = child.transform.localPosition;
        
        // 设置子对象坐标
        if (this.m_changeChildX)
        {
            from.x = positionOffset.x + this.childOffset.x;
        }
        if (this.m_changeChildY)
        {
            from.y = positionOffset.y + this.childOffset.y;
        }

        return from;
    }

    protected Vector3 getChildReboundPosition(GameObject child)
    {
        // Takes the child's local position at call time as the rest point, then overshoots by
        // reboundDistance along the slide axis.
        return this.getReboundPoint(child.transform.localPosition);
    }
    //---------------------------------------------------
    // 获得修正的的子对象位置 END
    //---------------------------------------------------

    //---------------------------------------------------
    // 获得参考坐标
    //---------------------------------------------------
    protected Vector3 getFromPoint(UITweenerWrapper tweener)
    {
        Vector3 from = Vector3.zero;
        // In simple mode there is no screen math: the start is just the local position shifted by
        // tweenerOffset toward the chosen edge. Left subtracts x and Top adds y.
        if (this.simpleOffset)
        {
            from = tweener.transform.localPosition;
            // For example, local (50,0) with tweenerOffset x 300 and direction Left starts at
            // (-250,0).
            if (this.direction == UITweenerDefine.TweenerDirection.Left)
            {
                from.x = from.x - this.tweenerOffset.x;
            }
            else if (this.direction == UITweenerDefine.TweenerDirection.Right)
            {
                from.x = from.x + this.tweenerOffset.x;
            }
            else if (this.direction == UITweenerDefine.TweenerDirection.Top)
            {
                from.y = from.y + this.tweenerOffset.y;
            }
            else if (this.direction == UITweenerDefine.TweenerDirection.Bottom)
            {
                from.y = from.y - this.tweenerOffset.y;
            }
        }
        else
        {
            // The edge position is worked out in screen pixels and then moved back into local
            // space. Only the pixel delta between the outside point and the current point is added
            // to the local position. Z is cleared so that depth does not count in that delta.
            Vector3 originKeepPos = tweener.transform.position;
            Vector3 originPos = tweener.transform.localPosition;

            // The world position is converted to pixels, so the edge calculation and the delta
            // below are both in pixel units.
            originKeepPos = UIWrapperLayout.instance.globalToPixel(originKeepPos);
            originKeepPos.z = 0;
            originPos.z = 0;
            
            // If direction matches none of the four, from stays at the current point, the offset
            // below is zero and the slide starts at the origin.
            from = originKeepPos;
            if (this.direction == UITweenerDefine.TweenerDirection.Left)
            {
                from = UIWrapperLayout.instance.screenInnerToOuter(originKeepPos, this.pivot, UIWidget.Pivot.Left, this.tweenerSize, this.tweenerOffset);
            }
            else if (this.direction == UITweenerDefine.TweenerDirection.Right)
            {
                from = UIWrapperLayout.instance.screenInnerToOuter(originKeepPos, this.pivot, UIWidget.Pivot.Right, this.tweenerSize, this.tweenerOffset);
            }
            else if (this.direction == UITweenerDefine.TweenerDirection.Top)
            {
                from = UIWrapperLayout.instance.screenInnerToOuter(originKeepPos, this.pivot, UIWidget.Pivot.Top, this.tweenerSize, this.tweenerOffset);
            }
            else if (this.direction == UITweenerDefine.TweenerDirection.Bottom)
            {
                from = UIWrapperLayout.instance.screenInnerToOuter(originKeepPos, this.pivot, UIWidget.Pivot.Bottom, this.tweenerSize, this.tweenerOffset);
            }

            // originKeepPos.z and originPos.z were both set to 0, so the returned start point has
            // z = 0 whatever the tweener's local z is.
            from.z = originKeepPos.z;
            // For example, if the widget sits at pixel (100, 0) and the outside point is (-300,
            // 0), the offset is (-400, 0). A local position of (50, 0) then starts from (-350, 0).
            Vector3 offset = from - originKeepPos;
            from = originPos + offset;
        }

        return from;
    }
    
    /// <summary>
    /// This shifts a position inward by tweenerOffset, which is the opposite way from the shift in
    /// getFromPoint.
    /// </summary>
    protected Vector3 getOffsetPoint(Vector3 originPos)
    {
        Vector3 to = originPos;
        
        // For example, direction Left with tweenerOffset x 30 turns x=0 into x=30.
        if (this.direction == UITweenerDefine.TweenerDirection.Left)
        {
            to.x = to.x + this.tweenerOffset.x;
        }
        else if (this.direction == UITweenerDefine.TweenerDirection.Right)
        {
            to.x = to.x - this.tweenerOffset.x;
        }
        else if (this.direction == UITweenerDefine.TweenerDirection.Top)
        {
            to.y = to.y - this.tweenerOffset.y;
        }
        else if (this.direction == UITweenerDefine.TweenerDirection.Bottom)
        {
            to.y = to.y + this.tweenerOffset.y;
        }

        return to;
    }

    /// <summary>
    /// The rebound point lies beyond the resting position, on the side away from the edge the
    /// widget enters from. For example, direction Left with a distance of 20 turns x=0 into x=20.
    /// </summary>
    protected Vector3 getReboundPoint(Vector3 originPos)
    {
        Vector3 to = originPos;

        // With reboundDistance 0 the point equals originPos. A direction other than the four also
        // leaves it unchanged.
        if (this.direction == UITweenerDefine.TweenerDirection.Left)
        {
            to.x = to.x + this.reboundDistance;
        }
        else if (this.direction == UITweenerDefine.TweenerDirection.Right)
        {
            to.x = to.x - this.reboundDistance;
        }
        else if (this.direction == UITweenerDefine.TweenerDirection.Top)
        {
            to.y = to.y - this.reboundDistance;
        }
        else if (this.direction == UITweenerDefine.TweenerDirection.Bottom)
        {
            to.y = to.y + this.reboundDistance;
        }
        
        return to;
    }
    //---------------------------------------------------
    // 获得参考坐标 END
    //---------------------------------------------------


    // 通用所有参数
    public void applyFrom(UITweenerWrapper wrapper)
    {
        if (wrapper == null)
        {
            return;
        }

        // Only settings shared by all wrapper types are copied here. moveStyle, audio and the
        // Custom channel settings keep this instance's values.
        this.duration = wrapper.duration;
        this.reverseDuration = wrapper.reverseDuration;
        this.delay = wrapper.delay;
        this.reverseDelay = wrapper.reverseDelay;

        this.childDuration = wrapper.childDuration;
        this.childReverseDuration = wrapper.childReverseDuration;

        this.enableAlphaMove = wrapper.enableAlphaMove;
        this.alphaDuration = wrapper.alphaDuration;
        this.reverseAlphaDuration = wrapper.reverseAlphaDuration;
        this.childAlphaDuration = wrapper.childAlphaDuration;
        this.childReverseAlphaDuration = wrapper.childReverseAlphaDuration;
        this.alphaDelay = wrapper.alphaDelay;
        this.reverseAlphaDelay = wrapper.reverseAlphaDelay;

        this.childrenReverse = wrapper.childrenReverse;

        this.pivot = wrapper.pivot;
        this.tweenerSize = wrapper.tweenerSize;

        // The "as" casts yield null for other wrapper types, and the overloads then return early.
        // Only matching subtypes copy their own extra fields.
        this.applyFrom(wrapper as UIScreenTweenerWrapper);

        this.applyFrom(wrapper as UIScaleTweenerWrapper);
    }

    // 滑动独有参数
    protected void applyFrom(UIScreenTweenerWrapper wrapper)
    {
        if (wrapper == null)
        {
            return;
        }

        // The rebound end settings for the Custom channel are not part of this copy, only
        // distance, duration and easing.
        this.direction = wrapper.direction;
        this.tweenMethod = wrapper.tweenMethod;
        this.simpleOffset = wrapper.simpleOffset;
        this.tweenerOffset = wrapper.tweenerOffset;

        this.enableRebound = wrapper.enableRebound;
        this.reboundDuration = wrapper.reboundDuration;
        this.reboundDistance = wrapper.reboundDistance;
        this.reboundOutMethod = wrapper.reboundOutMethod;

        this.childOffset = wrapper.childOffset;
    }

    // 伸缩独有参数
    protected void applyFrom(UIScaleTweenerWrapper wrapper)
    {
        if (wrapper == null)
        {
            return;
        }
        
        // The scale wrapper holds one uniform float, which is spread to all three axes here. The
        // additive values are reset to their defaults.
        this.scaleFrom = new Vector3(wrapper.scaleFrom, wrapper.scaleFrom, wrapper.scaleFrom);
        this.scaleTo = new Vector3(wrapper.scaleTo, wrapper.scaleTo, wrapper.scaleTo);
        this.scaleAdditive = 0.05f;
        this.scaleAdditiveDuration = 0.025f;
    }

    // 通用所有参数
    public void applyTo(UITweenerWrapper wrapper)
    {
        // Mirror of applyFrom. alphaFrom, alphaTo and the Custom-only settings are not written to
        // the wrapper.
        if (wrapper == null)
        {
            return;
        }

        wrapper.duration = this.duration;
        wrapper.reverseDuration = this.reverseDuration;
        wrapper.delay = this.delay;
        wrapper.reverseDelay = this.reverseDelay;

        wrapper.childDuration = this.childDuration;
        wrapper.childReverseDuration = this.childReverseDuration;

        wrapper.enableAlphaMove = this.enableAlphaMove;
        wrapper.alphaDuration = this.alphaDuration;
        wrapper.reverseAlphaDuration = this.reverseAlphaDuration;
        wrapper.childAlphaDuration = this.childAlphaDuration;
        wrapper.childReverseAlphaDuration = this.childReverseAlphaDuration;
        wrapper.alphaDelay = this.alphaDelay;
        wrapper.reverseAlphaDelay = this.reverseAlphaDelay;

        wrapper.childrenReverse = this.childrenReverse;

        wrapper.pivot = this.pivot;
        wrapper.tweenerSize = this.tweenerSize;

        // Same cast dispatch as in applyFrom, so only the matching overload writes anything.
        this.applyTo(wrapper as UIScreenTweenerWrapper);
        
        this.applyTo(wrapper as UIScaleTweenerWrapper);
    }

    // 滑动独有参数
    protected void applyTo(UIScreenTweenerWrapper wrapper)
    {
        if (wrapper == null)
        {
            return;
        }
        
        wrapper.direction = this.direction;
        wrapper.tweenMethod = this.tweenMethod;
        wrapper.simpleOffset = this.simpleOffset;
        wrapper.tweenerOffset = this.tweenerOffset;

        wrapper.enableRebound = this.enableRebound;
        wrapper.reboundDuration = this.reboundDuration;
        wrapper.reboundDistance = this.reboundDistance;
        wrapper.reboundOutMethod = this.reboundOutMethod;

        wrapper.childOffset = this.childOffset;
    }

    // 伸缩独有参数
    protected void applyTo(UIScaleTweenerWrapper wrapper)
    {
        if (wrapper == null)
        {
            return;
        }
        
        // Only the x component is written back, so a non-uniform scale is lost on this round trip.
        wrapper.scaleFrom = this.scaleFrom.x;
        wrapper.scaleTo = this.scaleTo.x;
    }

    // 从其他数据复制参数
    public void copyFrom(UITweenerWrapperData data)
    {
        // Copies the settings only. Runtime origins, cached queues and dynamic properties are not
        // copied, so initTweenerData is still needed on this instance. Curves are shared by
        // reference.
        if (data == null)
        {
            return;
        }

        // Cached queues are not cleared here, so clearDataCache is needed before the copied
        // settings show up in createTweenData.
        this.moveStyle = data.moveStyle;
        this.duration = data.duration;
        this.reverseDuration = data.reverseDuration;
        this.delay = data.delay;
        this.reverseDelay = data.reverseDelay;
        this.childDuration = data.childDuration;
        this.childReverseDuration = data.childReverseDuration;

        this.enableAlphaMove = data.enableAlphaMove;
        this.alphaDuration = data.alphaDuration;
        this.reverseAlphaDuration = data.reverseAlphaDuration;
        this.childAlphaDuration = data.childAlphaDuration;
        this.childReverseAlphaDuration = data.childReverseAlphaDuration;
        this.alphaDelay = data.alphaDelay;
        this.reverseAlphaDelay = data.reverseAlphaDelay;
        this.alphaFrom = data.alphaFrom;
        this.alphaTo = data.alphaTo;
        this.alphaMethod = data.alphaMethod;

        this.childrenReverse = data.childrenReverse;
        this.pivot = data.pivot;
        this.tweenerSize = data.tweenerSize;
        this.direction = data.direction;
        this.tweenMethod = data.tweenMethod;
        this.simpleOffset = data.simpleOffset;
        this.tweenerOffset = data.tweenerOffset;

        this.enableRebound = data.enableRebound;
        this.reboundDuration = data.reboundDuration;
        this.reboundDistance = data.reboundDistance;
        this.reboundBaseOnOriginal = data.reboundBaseOnOriginal;
        this.reboundOffsetOnly = data.reboundOffsetOnly;
        // Unlike applyFrom, the Custom rebound end settings are copied too.
        this.reboundPosition = data.reboundPosition;
        this.reboundOutMethod = data.reboundOutMethod;
        this.childOffset = data.childOffset;

        this.enableScaleMove = data.enableScaleMove;
        this.scaleOffsetOnly = data.scaleOffsetOnly;
        this.scaleFromBaseOnOriginal = data.scaleFromBaseOnOriginal;
        this.scaleFrom = data.scaleFrom;
        this.scaleToBaseOnOriginal = data.scaleToBaseOnOriginal;
        this.scaleTo = data.scaleTo;
        this.scaleAdditive = data.scaleAdditive;
        this.scaleAdditiveDuration = data.scaleAdditiveDuration;
        this.scaleDuration = data.scaleDuration;
        this.scaleReverseDuration = data.scaleReverseDuration;
        this.scaleDelay = data.scaleDelay;
        this.scaleReverseDelay = data.scaleReverseDelay;
        this.scaleMethod = data.scaleMethod;
        this.scaleCurve = data.scaleCurve;

        this.enablePositionMove = data.enablePositionMove;
        this.positionGlobal = data.positionGlobal;
        this.positionOffsetOnly = data.positionOffsetOnly;
        this.positionFromBaseOnOriginal = data.positionFromBaseOnOriginal;
        this.positionFrom = data.positionFrom;
        this.positionToBaseOnOriginal = data.positionToBaseOnOriginal;
        this.positionTo = data.positionTo;
        this.positionDuration = data.positionDuration;
        this.positionReverseDuration = data.positionReverseDuration;
        this.positionDelay = data.positionDelay;
        this.positionReverseDelay = data.positionReverseDelay;
        this.positionMethod = data.positionMethod;
        this.positionCurve = data.positionCurve;

        this.enableRotationMove = data.enableRotationMove;
        this.rotationOffsetOnly = data.rotationOffsetOnly;
        this.rotationFromBaseOnOriginal = data.rotationFromBaseOnOriginal;
        this.rotationFrom = data.rotationFrom;
        this.rotationToBaseOnOriginal = data.rotationToBaseOnOriginal;
        this.rotationTo = data.rotationTo;
        this.rotationDuration = data.rotationDuration;
        this.rotationReverseDuration = data.rotationReverseDuration;
        this.rotationDelay = data.rotationDelay;
        this.rotationReverseDelay = data.rotationReverseDelay;
        this.rotationMethod = data.rotationMethod;
        this.rotationCurve = data.rotationCurve;

        this.enableSizeMove = data.enableSizeMove;
        this.sizeOffsetOnly = data.sizeOffsetOnly;
        this.sizeFromBaseOnOriginal = data.sizeFromBaseOnOriginal;
        this.sizeFrom = data.sizeFrom;
        this.sizeToBaseOnOriginal = data.sizeToBaseOnOriginal;
        this.sizeTo = data.sizeTo;
        this.sizeDuration = data.sizeDuration;
        this.sizeReverseDuration = data.sizeReverseDuration;
        this.sizeDelay = data.sizeDelay;
        this.sizeReverseDelay = data.sizeReverseDelay;
        this.sizeMethod = data.sizeMethod;
        this.sizeCurve = data.sizeCurve;

        this.enablePercentMove = data.enablePercentMove;
        this.percentOffsetOnly = data.percentOffsetOnly;
        this.percentFromBaseOnOriginal = data.percentFromBaseOnOriginal;
        this.percentFrom = data.percentFrom;
        this.percentToBaseOnOriginal = data.percentToBaseOnOriginal;
        this.percentTo = data.percentTo;
        this.percentRound = data.percentRound;
        this.percentDuration = data.percentDuration;
        this.percentReverseDuration = data.percentReverseDuration;
        this.percentDelay = data.percentDelay;
        this.percentReverseDelay = data.percentReverseDelay;
        this.percentMethod = data.percentMethod;
        this.percentCurve = data.percentCurve;

        this.enableNumberMove = data.enableNumberMove;
        this.numberOffsetOnly = data.numberOffsetOnly;
        this.numberFromBaseOnOriginal = data.numberFromBaseOnOriginal;
        this.numberFrom = data.numberFrom;
        this.numberToBaseOnOriginal = data.numberToBaseOnOriginal;
        this.numberTo = data.numberTo;
        this.numberDuration = data.numberDuration;
        this.numberReverseDuration = data.numberReverseDuration;
        this.numberDelay = data.numberDelay;
        this.numberReverseDelay = data.numberReverseDelay;

        // hideOnStart is the last setting copied. The audio, particle, animation, behaviour,
        // compare and dynamic-property fields, playNumberAudio, id, description and isTemplateData
        // keep this instance's values.
        this.hideOnStart = data.hideOnStart;
    }
}
