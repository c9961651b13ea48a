// Project class (written from its callers): the component on a role model that holds its set-up values and drives its animation, collision, visibility and show-time conditions for SPlayerSprite.
using System.Collections.Generic;
using UnityEngine;
using CyviDor;

/// <summary>
/// Sits on the root of a role model. The inspector values (ids, group, effects, big-skill camera
/// values, show-time set-up) are read by the controllers; the methods wrap the model's Animation,
/// CharacterController/colliders and renderers. Animation events reach the listener through the
/// AnimationFrame of the animation object, or, in sync mode, from the behaviour XML data on each
/// updateSync.
/// </summary>
public class RoleSpriteConfig : MonoBehaviour
{
    /// <summary>
    /// These are the event kinds passed through addShowCondition to every condition in the chosen
    /// list. They are numbered from 0 in declaration order, so inserting a member renumbers every
    /// member after it.
    /// </summary>
    public enum ShowCondition
    {
        None = 0,
        BattleStart,
        Trigger,
        MonsterDead,
        MonsterAllDead,
        GatePassSuccess,
    }

    #region Inspector values

    /// <summary>
    /// None of the id fields here is read by this class's own methods. uniqueID alone starts at -1,
    /// while the others start at 0.
    /// </summary>
    public int uniqueID = -1;
    public int configID = 0;
    /// <summary>
    /// Awake copies this value and subGroupID as the originals, so getOriginalGroupID returns the
    /// value from Awake, whatever is set before or after it.
    /// </summary>
    public int groupID = 0;
    public int subGroupID = 0;
    public int npcID = 0;
    public CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON;
    public int energyLevel = 0;
    public int growID = 0;

    /// <summary>
    /// Only ChangeTexture and ChangeBackTexture use this renderer. showVisual and hideVisual switch
    /// every child renderer instead.
    /// </summary>
    public Renderer mainRender = null;
    /// <summary>
    /// Awake sets this to this GameObject when it is left empty. Every Animation, AnimationFrame
    /// and bone lookup goes through it, and the saved original scale and position are read from it.
    /// </summary>
    public GameObject m_animationObject = null;
    public GameObject m_innerAnimationObject = null;
    public GameObject m_title = null;
    /// <summary>
    /// Holds the clip names that addAnimation has added; removeAnimation removes them again.
    /// updateUsefulAnimations prunes only these names, and checkDefaultAnimation picks the default
    /// clip from them in list order.
    /// </summary>
    public List<string> m_animationNames = new List<string>();
    public bool m_bAnimationFirstInit = true;

    /// <summary>
    /// Holds the attack box centre and size unscaled. getAttackBounds multiplies both by the scale
    /// and uses the hit box instead when the size is zero.
    /// </summary>
    public AttackArea m_attack_distance = default(AttackArea);
    public float bigSkillDistance = Mathf.Infinity;
    public float bigSkillLeftBorderPercent = 0f;
    public float bigSkillRightBorderPercent = 0f;
    public float bigSkillCellAngle = 0f;
    public float bigSkillRotationSpeed = 0f;
    public float bigSkillLeftAngle = 0f;
    public float bigSkillRightAngle = 0f;

    public List<int> m_lHitEffects = new List<int>();
    public List<int> m_lBodyEffects = new List<int>();
    public List<int> m_lAttackEffects = new List<int>();
    public List<int> m_lMissileEffects = new List<int>();

    public bool customProperties = false;
    public List<int> customHPs = new List<int>();

    public bool bHideInDistance = false;
    public bool allowClick = true;
    public bool needAI = true;
    public bool igoreGround = false;
    public bool alwaysIgnoreGround = false;
    public bool allowCollide = true;
    public bool allowMissileCollide = true;
    public bool useLayerCollide = false;
    public bool useOriginalGroupOnHit = false;
    public bool treatAsBox = false;
    public bool useMultiGroundCheck = false;
    public float multiGroundCheckRadius = 0f;
    public float hurtNumberOffsetY = 0f;
    public Vector3 headerOffset = Vector3.zero;

    /// <summary>
    /// updateProjectorRotation clears this flag even when no projector is found.
    /// </summary>
    public bool m_bNeedUpdateProjector = false;
    public float m_fProjectorDistance = Mathf.Infinity;

    public SceneTriggerArea npcArea = null;

    // Show-time set-up, as ShowTimePool holds it.
    public List<ShowTimeConditionBase> displayConditionList = new List<ShowTimeConditionBase>();
    /// <summary>
    /// addShowCondition feeds the display conditions only when this flag is set and
    /// displayConditionList is not empty.
    /// </summary>
    public bool judgeDisplayCondition = false;
    public List<ShowTimeConditionBase> showTimeConditionList = new List<ShowTimeConditionBase>();
    /// <summary>
    /// addShowCondition feeds the show-time conditions only when this flag is set and
    /// showTimeConditionList is not empty.
    /// </summary>
    public bool judgeShowCondition = false;
    public ShowTimeScriptBase showTimeScript = null;
    public bool startIgnoreGravity = false;
    public float showTimeDelay = 0f;
    public bool showTimeCanBeAttack = false;
    public int showTimeEffectID = 0;

    #endregion

    #region Working state

    /// <summary>
    /// Set at the end of Awake, after the original ids, rotation, scale and position have been
    /// captured, so while it is false those getters still return their initial values.
    /// </summary>
    [HideInInspector]
    public bool awaked = false;
    /// <summary>
    /// Follows Unity's OnBecameVisible and OnBecameInvisible messages, which reach this component
    /// only when a renderer sits on this same GameObject; with renderers only on children it stays
    /// false.
    /// </summary>
    [HideInInspector]
    public bool isRending = false;

    /// <summary>
    /// The listener can be set before Awake, and Awake then sends it onAwake. While the listener is
    /// null, triggers, collisions, visibility changes and behaviour events are dropped, not queued.
    /// </summary>
    private IPlayerScriptEventListener m_listener = null;
    private int m_originalGroupID = 0;
    private int m_originalSubGroupID = 0;
    private Vector3 m_originalRotation = Vector3.zero;
    /// <summary>
    /// Taken in Awake from the animation object, not from this transform; getAniOriginalScale
    /// returns it.
    /// </summary>
    private Vector3 m_aniOriginalScale = Vector3.one;
    private Vector3 m_aniOriginalPosition = Vector3.zero;
    /// <summary>
    /// This factor multiplies every collider size, centre and attack box read below, but setScale
    /// never changes the transform. For example, a controller radius of 0.5 at scale 2 gives
    /// getRadius 1.
    /// </summary>
    private float m_scale = 1f;

    private bool m_asDummy = false;
    private bool m_ignoreDistance = false;
    private bool m_ignoreTriggers = false;
    private float m_customHideNear = 0f;
    private float m_customHideFar = Mathf.Infinity;
    private bool m_hideInVisual = false;
    private bool m_angry = false;
    private bool m_projectorEnable = true;
    /// <summary>
    /// All bits of -1 are set, so used as a mask it covers every area; nothing in this class
    /// changes it.
    /// </summary>
    private int m_agentWalkableMask = -1;

    /// <summary>
    /// When set, updateSync drives both the events and the clip time from m_behaviorData, and
    /// setListener uses it to lock the frame.
    /// </summary>
    private bool m_syncMode = false;
    private RoleBehaviorXMLData m_behaviorData = null;
    /// <summary>
    /// Any non-zero value makes updateSync wrap the behaviour time even when the data itself does
    /// not loop.
    /// </summary>
    private int m_behaviorLoop = 0;
    /// <summary>
    /// Counts milliseconds into the current behaviour. playAnimation, setSyncMode and
    /// setAnimationBehaviorData reset it to 0, and a window starting at 0 is what lets events at
    /// time 0 fire.
    /// </summary>
    private int m_syncTimeMS = 0;
    private string m_currentAnimation = string.Empty;

    /// <summary>
    /// While this flag is on, dispatchEvent appends to m_pauseEvents instead of calling the
    /// listener. executePauseEvents and resumeEffect drain the queue.
    /// </summary>
    private bool m_pauseBreak = false;
    private List<RoleEventXMLData> m_pauseEvents = new List<RoleEventXMLData>();

    /// <summary>
    /// Created by the first ChangeTexture, it keeps each texture from before the first change,
    /// keyed by material property. ChangeBackTexture empties it.
    /// </summary>
    private Dictionary<string, Texture> m_originalTextures = null;

    #endregion

    void Awake()
    {
        // Without this default every animation and frame lookup would return null, and the
        // original scale and position would have no object to read from.
        if (m_animationObject == null)
        {
            m_animationObject = gameObject;
        }
        m_originalGroupID = groupID;
        m_originalSubGroupID = subGroupID;
        m_originalRotation = transform.localEulerAngles;
        m_aniOriginalScale = m_animationObject.transform.localScale;
        m_aniOriginalPosition = m_animationObject.transform.localPosition;
        awaked = true;
        // Only a listener attached before Awake gets onAwake from this class; one set later does
        // not.
        if (m_listener != null)
        {
            m_listener.onAwake();
        }
    }

    #region Listener and events

    /// <summary>
    /// The listener gets the animation frame events of the model and its collision and camera
    /// callbacks.
    /// </summary>
    public void setListener(IPlayerScriptEventListener listener)
    {
        // The listener is stored before the frame check, so behaviour-XML events and collision
        // callbacks still reach it when the model has no AnimationFrame.
        m_listener = listener;
        AnimationFrame frame = getAnimationFrame();
        if (frame == null)
        {
            return;
        }
        if (listener == null)
        {
            // Unhooking every delegate stops the frame from calling the previous listener.
            clearFrameDelegates(frame);
            return;
        }
        frame.m_attackFun = listener.onAttackFrame;
        // The lambdas capture the listener parameter, not m_listener, so they keep calling this
        // listener until setListener or release replaces or clears them.
        frame.m_moveFun = (AnimationEvent e) => listener.onMoveFrame(e.intParameter, e.floatParameter);
        frame.m_gravityFun = listener.onSkyFrame;
        frame.m_timeFun = listener.onTimeScale;
        frame.m_shakeFun = listener.onShakeFrame;
        // A float parameter above zero becomes true. For example, floatParameter 1 with
        // intParameter 5 calls onEffectFrame(5, true, stringParameter), while 0 or -1 give false.
        frame.m_effectFun = (AnimationEvent e) => listener.onEffectFrame(e.intParameter, e.floatParameter > 0f, e.stringParameter);
        frame.m_bodyFun = (AnimationEvent e) => listener.onBodyEffect(e.intParameter, e.stringParameter, e.floatParameter > 0f);
        frame.m_actionFun = (AnimationEvent e) => listener.onActionEffect(e.intParameter);
        frame.m_audioFun = listener.onAudioEffect;
        frame.m_footStepFun = listener.onFootStepFrame;
        // The lock follows the sync flag as it is at this call. setSyncMode does not touch the
        // frame, so a later mode change needs lockAnimationFrame as well.
        frame.lockFrame(m_syncMode);
    }

    protected AnimationFrame getAnimationFrame()
    {
        if (m_animationObject == null)
        {
            return null;
        }
        return m_animationObject.GetComponent<AnimationFrame>();
    }

    protected void clearFrameDelegates(AnimationFrame frame)
    {
        // This must clear the same ten delegates that setListener assigns, or the frame would keep
        // calling a released listener.
        frame.m_attackFun = null;
        frame.m_moveFun = null;
        frame.m_gravityFun = null;
        frame.m_timeFun = null;
        frame.m_shakeFun = null;
        frame.m_effectFun = null;
        frame.m_bodyFun = null;
        frame.m_actionFun = null;
        frame.m_audioFun = null;
        frame.m_footStepFun = null;
    }

    /// <summary>
    /// Sends one behaviour XML event to the listener, or keeps it for executePauseEvents while a
    /// pause is on.
    /// </summary>
    protected void dispatchEvent(RoleEventXMLData evt)
    {
        // With no listener an event is dropped rather than queued, so a pause holds only events
        // that arrive while a listener is set.
        if (m_listener == null || evt == null)
        {
            return;
        }
        if (m_pauseBreak)
        {
            m_pauseEvents.Add(evt);
            return;
        }
        // Types outside these ten cases are ignored. Sky reads any non-zero param1 as true. Effect
        // and BodyEffect read param2 above zero as the bool, and BodyEffect passes param3 before
        // it. For example, Effect with param1 7, param2 1 and param3 "x" calls onEffectFrame(7,
        // true, "x").
        switch (evt.type)
        {
            case AnimationFrame.FrameType.Attack: m_listener.onAttackFrame(evt.param1); break;
            case AnimationFrame.FrameType.Move: m_listener.onMoveFrame(evt.param1, evt.param2); break;
            case AnimationFrame.FrameType.Sky: m_listener.onSkyFrame(evt.param1 != 0); break;
            case AnimationFrame.FrameType.TimeScale: m_listener.onTimeScale(evt.param2); break;
            case AnimationFrame.FrameType.Shake: m_listener.onShakeFrame(evt.param1); break;
            case AnimationFrame.FrameType.Effect: m_listener.onEffectFrame(evt.param1, evt.param2 > 0f, evt.param3); break;
            case AnimationFrame.FrameType.BodyEffect: m_listener.onBodyEffect(evt.param1, evt.param3, evt.param2 > 0f); break;
            case AnimationFrame.FrameType.ActionEffect: m_listener.onActionEffect(evt.param1); break;
            case AnimationFrame.FrameType.Audio: m_listener.onAudioEffect(evt.param3); break;
            case AnimationFrame.FrameType.FootStep: m_listener.onFootStepFrame(); break;
        }
    }

    public void setPauseBreak(bool param)
    {
        // Turning the pause off sends nothing by itself; call executePauseEvents afterwards, or
        // use resumeEffect, which does both.
        m_pauseBreak = param;
    }

    /// <summary>
    /// Runs the events held back during the pause, in the order they came.
    /// </summary>
    public void executePauseEvents()
    {
        if (m_pauseEvents.Count <= 0)
        {
            return;
        }
        // The queue is copied and cleared first because dispatchEvent appends to it while the
        // pause is on. If this is called while still paused, every event goes back into the queue
        // unchanged.
        List<RoleEventXMLData> events = new List<RoleEventXMLData>(m_pauseEvents);
        m_pauseEvents.Clear();
        for (int i = 0; i < events.Count; i++)
        {
            dispatchEvent(events[i]);
        }
    }

    public void resumeEffect()
    {
        // The flag is cleared before draining so that the queued events are sent instead of queued
        // again.
        m_pauseBreak = false;
        executePauseEvents();
    }

    void OnTriggerEnter(Collider other)
    {
        if (m_listener == null || m_ignoreTriggers || other == null)
        {
            return;
        }
        // A SceneTriggerBase is preferred, and SceneTriggerArea is used only when the collider has
        // none. The cast to Component lets ?? join the two types.
        Component trigger = other.GetComponent<SceneTriggerBase>() ?? (Component)other.GetComponent<SceneTriggerArea>();
        if (trigger != null)
        {
            m_listener.onTriggerStart(trigger);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (m_listener == null || m_ignoreTriggers || other == null)
        {
            return;
        }
        Component trigger = other.GetComponent<SceneTriggerBase>() ?? (Component)other.GetComponent<SceneTriggerArea>();
        if (trigger != null)
        {
            m_listener.onTriggerEnd(trigger);
        }
    }

    /// <summary>
    /// A trigger point that is destroyed while this role stands in it ends the stay, as leaving it
    /// would.
    /// </summary>
    public void onTriggerDestroy(Collider user, SceneTriggerPoint trigger)
    {
        if (m_listener == null || m_ignoreTriggers)
        {
            return;
        }
        // The user argument is not checked, so this ends the stay for whichever collider is
        // passed.
        m_listener.onTriggerEnd(trigger);
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (m_listener != null)
        {
            // Unity sends this while a CharacterController on this object moves by Move and hits a
            // collider.
            m_listener.onControllerColliderHit(hit);
        }
    }

    void OnBecameVisible()
    {
        isRending = true;
        if (m_listener != null)
        {
            m_listener.onInOutCamera(true);
        }
    }

    void OnBecameInvisible()
    {
        isRending = false;
        if (m_listener != null)
        {
            m_listener.onInOutCamera(false);
        }
    }

    public void setIgnoreTriggers(bool value)
    {
        // Enters and exits that happen while this is on are dropped, not replayed when it is
        // turned off, so a later exit can arrive without its enter.
        m_ignoreTriggers = value;
    }

    #endregion

    #region Animation

    public Animation getAnimationComponent()
    {
        // The component is looked up on each call rather than cached, so every animation method
        // follows m_animationObject if it is reassigned.
        if (m_animationObject == null)
        {
            return null;
        }
        return m_animationObject.GetComponent<Animation>();
    }

    public bool hasAnimation()
    {
        return getAnimationComponent() != null;
    }

    public bool hasAnimation(string name)
    {
        Animation ani = getAnimationComponent();
        // The Animation indexer gives null for an unknown name, so a missing clip returns false
        // here rather than throwing.
        return ani != null && !string.IsNullOrEmpty(name) && ani[name] != null;
    }

    public void addAnimation(AnimationClip clip)
    {
        Animation ani = getAnimationComponent();
        if (ani == null || clip == null)
        {
            return;
        }
        // The clip is keyed by its own name, and the list records that name only once even if the
        // clip is added twice.
        ani.AddClip(clip, clip.name);
        if (!m_animationNames.Contains(clip.name))
        {
            m_animationNames.Add(clip.name);
        }
    }

    public void removeAnimation(string name)
    {
        Animation ani = getAnimationComponent();
        if (ani != null && ani[name] != null)
        {
            ani.RemoveClip(name);
        }
        // The name leaves the list even when the component no longer has that clip, so the list
        // does not keep names of clips that are gone.
        m_animationNames.Remove(name);
    }

    /// <summary>
    /// Keeps only the listed clips on the model.
    /// </summary>
    public void updateUsefulAnimations(List<string> anis)
    {
        if (anis == null)
        {
            return;
        }
        // The loop walks a copy because removeAnimation changes m_animationNames. For example,
        // names [idle, run, die] with anis [idle] remove run and die. Clips never added through
        // addAnimation are not in the list and stay on the model.
        List<string> names = new List<string>(m_animationNames);
        for (int i = 0; i < names.Count; i++)
        {
            if (!anis.Contains(names[i]))
            {
                removeAnimation(names[i]);
            }
        }
    }

    /// <summary>
    /// True when the model has a default clip. With applyFirst, the first known clip becomes the
    /// default when none is set.
    /// </summary>
    public bool checkDefaultAnimation(bool applyFirst)
    {
        Animation ani = getAnimationComponent();
        if (ani == null)
        {
            return false;
        }
        // An existing default clip is kept even when applyFirst is true.
        if (ani.clip != null)
        {
            return true;
        }
        if (applyFirst)
        {
            // The first name in list order that still has a state becomes the default, and names
            // whose clip is gone are skipped.
            for (int i = 0; i < m_animationNames.Count; i++)
            {
                AnimationState state = ani[m_animationNames[i]];
                if (state != null)
                {
                    ani.clip = state.clip;
                    return true;
                }
            }
        }
        return false;
    }

    public AnimationState getAnimation(string name)
    {
        Animation ani = getAnimationComponent();
        if (ani == null || string.IsNullOrEmpty(name))
        {
            return null;
        }
        return ani[name];
    }

    public void playAnimation(string name)
    {
        Animation ani = getAnimationComponent();
        if (ani == null || ani[name] == null)
        {
            return;
        }
        // An unknown name returns above without touching m_currentAnimation, so a failed play
        // leaves the previous clip as the current one.
        m_currentAnimation = name;
        // Restarting the sync clock lines updateSync's events up with the new clip's start.
        m_syncTimeMS = 0;
        // Stop rewinds and stops every state first, so Play restarts the clip from its beginning
        // even when it was already playing.
        ani.Stop();
        ani.Play(name);
    }

    public void stopAnimation()
    {
        Animation ani = getAnimationComponent();
        if (ani != null)
        {
            ani.Stop();
        }
        // With the name cleared, isAnimationEnd reports true.
        m_currentAnimation = string.Empty;
    }

    public bool getAnimationIsPlaying(string name)
    {
        Animation ani = getAnimationComponent();
        return ani != null && !string.IsNullOrEmpty(name) && ani.IsPlaying(name);
    }

    public float getAnimationNormalizedTime(string name)
    {
        AnimationState state = getAnimation(name);
        // A missing clip reads as 0 here and in the two getters below, the same as a clip at its
        // start.
        return state != null ? state.normalizedTime : 0f;
    }

    public float getAnimationTime(string name)
    {
        AnimationState state = getAnimation(name);
        return state != null ? state.time : 0f;
    }

    public float getAnimationLength(string name)
    {
        AnimationState state = getAnimation(name);
        return state != null ? state.length : 0f;
    }

    public bool isAnimationLoop(string name)
    {
        AnimationState state = getAnimation(name);
        // Only WrapMode.Loop counts as looping, so PingPong or ClampForever report false.
        return state != null && state.wrapMode == WrapMode.Loop;
    }

    public void setAnimationSpeed(string name, float speed)
    {
        AnimationState state = getAnimation(name);
        if (state != null)
        {
            state.speed = speed;
        }
    }

    /// <summary>
    /// The current clip has ended when it no longer plays or, unless it loops, has run to its end.
    /// </summary>
    public bool isAnimationEnd()
    {
        if (string.IsNullOrEmpty(m_currentAnimation))
        {
            return true;
        }
        if (!getAnimationIsPlaying(m_currentAnimation))
        {
            return true;
        }
        // For example, a non-looping 2 s clip at time 1.5 has normalizedTime 0.75 and has not
        // ended; once playback stops it ends, because IsPlaying turns false.
        return !isAnimationLoop(m_currentAnimation) && getAnimationNormalizedTime(m_currentAnimation) >= 1f;
    }

    /// <summary>
    /// Puts the animation object back where the model placed it, undoing any root motion.
    /// </summary>
    public void resetPosition()
    {
        // When the animation object is this GameObject, nothing is restored, because that would
        // move the role itself.
        if (m_animationObject != null && m_animationObject != gameObject)
        {
            m_animationObject.transform.localPosition = m_aniOriginalPosition;
        }
    }

    public Transform getAnimationPart(string boneName)
    {
        if (m_animationObject == null || string.IsNullOrEmpty(boneName))
        {
            return null;
        }
        return findChild(m_animationObject.transform, boneName);
    }

    /// <summary>
    /// The search is depth-first and tests a node before its children, so the root itself can match
    /// and the first match in hierarchy order wins when bone names repeat.
    /// </summary>
    protected Transform findChild(Transform parent, string name)
    {
        if (parent.name == name)
        {
            return parent;
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform found = findChild(parent.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// In sync mode the frame events come from the behaviour XML data driven by updateSync, so the
    /// clip's own animation events are locked.
    /// </summary>
    public void setSyncMode(bool value)
    {
        m_syncMode = value;
        // Switching sync mode on or off also restarts the behaviour clock.
        m_syncTimeMS = 0;
    }

    public void lockAnimationFrame(bool value)
    {
        AnimationFrame frame = getAnimationFrame();
        if (frame != null)
        {
            // Use this together with setSyncMode, because setSyncMode only changes the flag.
            frame.lockFrame(value);
        }
    }

    public void setAnimationBehaviorData(RoleBehaviorXMLData data, int loop)
    {
        m_behaviorData = data;
        // A non-zero loop forces updateSync to wrap the time even when data.loop is false.
        m_behaviorLoop = loop;
        m_syncTimeMS = 0;
    }

    /// <summary>
    /// Fills in the behaviour's length from the clip when the XML leaves it out.
    /// </summary>
    public void recordAnimationTimes(RoleBehaviorXMLData data)
    {
        // A time the XML already sets is kept, and null data is ignored.
        if (data == null || data.time > 0)
        {
            return;
        }
        Animation ani = getAnimationComponent();
        if (ani != null && ani.clip != null)
        {
            // The length comes from the component's default clip, not from any clip named by the
            // behaviour. The cast truncates, so a 1.2345 s clip stores 1234 ms.
            data.time = (int)(ani.clip.length * 1000f);
        }
    }

    /// <summary>
    /// Advances the behaviour by deltaMS: the events whose time falls in the step are sent, the
    /// clip is moved to the same time, and a looping behaviour starts over at its end.
    /// </summary>
    public void updateSync(int deltaMS, int timeMS)
    {
        if (!m_syncMode || m_behaviorData == null)
        {
            return;
        }
        int from = m_syncTimeMS;
        int to = m_syncTimeMS + deltaMS;
        List<RoleEventXMLData> events = m_behaviorData.events;
        for (int i = 0; i < events.Count; i++)
        {
            // Each step covers from < time <= to, so an event fires once per pass; the extra test
            // lets events at exactly 0 fire on the step that starts at 0. For example, from 0 and
            // delta 33 fire events at 0 and 20, and the next step (33, 66] fires 50.
            if (events[i].time > from && events[i].time <= to || (from == 0 && events[i].time == 0))
            {
                dispatchEvent(events[i]);
            }
        }
        m_syncTimeMS = to;
        // The wrap subtracts one length, and the window is not split. For example, with length
        // 1000, clock 980 and delta 40, events in (980, 1020] fire, the clock becomes 20, and
        // events in (0, 20] of the next pass do not fire. Without looping the clock keeps growing
        // and no more events fire.
        if (m_behaviorData.time > 0 && m_syncTimeMS >= m_behaviorData.time && (m_behaviorData.loop || m_behaviorLoop != 0))
        {
            m_syncTimeMS -= m_behaviorData.time;
        }
        // The clip time is set after the wrap, so the clip and the events share one clock; with no
        // current clip this step does nothing.
        AnimationState state = getAnimation(m_currentAnimation);
        if (state != null)
        {
            state.time = m_syncTimeMS / 1000f;
        }
    }

    #endregion

    #region Body, collision and bounds

    public CharacterController getCharacterController()
    {
        // The physics lookups use this GameObject, not the animation object.
        return GetComponent<CharacterController>();
    }

    public BoxCollider getBoxCollider()
    {
        return GetComponent<BoxCollider>();
    }

    /// <summary>
    /// A dummy with a locked controller has its CharacterController switched off, so it is moved by
    /// hand only; leaving dummy mode switches it back on.
    /// </summary>
    public void setAsDummy(bool lockController)
    {
        m_asDummy = lockController;
        CharacterController cc = getCharacterController();
        if (cc != null)
        {
            // The dummy flag and the controller state are set together, and without a controller
            // only the flag changes.
            cc.enabled = !lockController;
        }
    }

    public float getRadius()
    {
        CharacterController cc = getCharacterController();
        if (cc != null)
        {
            return cc.radius * m_scale;
        }
        BoxCollider box = getBoxCollider();
        if (box != null)
        {
            // The controller wins over the box; a box uses half the larger of its x and z sizes.
            // For example, a 2 by 1 by 4 box at scale 1 gives a radius of 2.
            return Mathf.Max(box.size.x, box.size.z) * 0.5f * m_scale;
        }
        return 0f;
    }

    public float getHeight()
    {
        CharacterController cc = getCharacterController();
        if (cc != null)
        {
            return cc.height * m_scale;
        }
        BoxCollider box = getBoxCollider();
        if (box != null)
        {
            return box.size.y * m_scale;
        }
        return 0f;
    }

    /// <summary>
    /// Centres are scaled but not rotated, and getGlobalCenter adds them to the world position, so
    /// a turned role gets its offset along world axes.
    /// </summary>
    public Vector3 getCenter()
    {
        CharacterController cc = getCharacterController();
        if (cc != null)
        {
            return cc.center * m_scale;
        }
        BoxCollider box = getBoxCollider();
        if (box != null)
        {
            return box.center * m_scale;
        }
        return Vector3.zero;
    }

    public Vector3 getGlobalCenter()
    {
        return transform.position + getCenter();
    }

    public Vector3 getHitPoint()
    {
        return getGlobalCenter();
    }

    /// <summary>
    /// The hit box: the box collider when there is one, else the controller's capsule as a box.
    /// </summary>
    public Bounds getHitBounds()
    {
        // The bounds are axis-aligned in world space. For example, a capsule-only role with radius
        // 0.5, height 2 and centre (0,1,0), standing at (3,0,0) with scale 1, gets bounds centred
        // at (3,1,0) with size (1,2,1).
        BoxCollider box = getBoxCollider();
        if (box != null)
        {
            return new Bounds(transform.position + box.center * m_scale, box.size * m_scale);
        }
        float radius = getRadius();
        return new Bounds(getGlobalCenter(), new Vector3(radius * 2f, getHeight(), radius * 2f));
    }

    public Bounds getAttackBounds()
    {
        Bounds bounds = new Bounds(transform.position + m_attack_distance.center_pos * m_scale, m_attack_distance.area_size * m_scale);
        // Only the unscaled size is tested: a zero size means no attack area, so the hit box is
        // used, and any non-zero component keeps the attack box.
        if (m_attack_distance.area_size == Vector3.zero)
        {
            return getHitBounds();
        }
        return bounds;
    }

    public Bounds[] getDetaileAttackBoundes(ref int nCount)
    {
        // The count is always 1, and the single entry is getAttackBounds.
        nCount = 1;
        return new Bounds[] { getAttackBounds() };
    }

    public float getHitRadiusX()
    {
        // Extents are half sizes, so these two are the hit box radii; the offsets below are the
        // hit centre minus the role's position.
        return getHitBounds().extents.x;
    }

    public float getHitRadiusZ()
    {
        return getHitBounds().extents.z;
    }

    public float getHitOffsetX()
    {
        return getHitBounds().center.x - transform.position.x;
    }

    public float getHitOffsetY()
    {
        return getHitBounds().center.y - transform.position.y;
    }

    public float getHitOffsetZ()
    {
        return getHitBounds().center.z - transform.position.z;
    }

    /// <summary>
    /// Replaces the box collider by a capsule of the given centre, height and radius.
    /// </summary>
    public void swithToCapsuleCollider(Vector3 center, float height, float radius)
    {
        BoxCollider box = getBoxCollider();
        if (box != null)
        {
            // The box is disabled, not removed, so getBoxCollider still finds it, and without a
            // CharacterController getRadius, getHeight, getCenter and getHitBounds keep reading
            // the box sizes.
            box.enabled = false;
        }
        CapsuleCollider capsule = GetComponent<CapsuleCollider>();
        if (capsule == null)
        {
            // The capsule is added once and reused on later calls.
            capsule = gameObject.AddComponent<CapsuleCollider>();
        }
        capsule.enabled = true;
        capsule.center = center;
        capsule.height = height;
        capsule.radius = radius;
    }

    public bool isCharacterType()
    {
        return getCharacterController() != null;
    }

    public int getAgentWalkableMask()
    {
        return m_agentWalkableMask;
    }

    public int getOriginalGroupID()
    {
        return m_originalGroupID;
    }

    public int getOriginalSubGroupID()
    {
        return m_originalSubGroupID;
    }

    public Vector3 getOriginalRotation()
    {
        return m_originalRotation;
    }

    public Vector3 getAniOriginalScale()
    {
        return m_aniOriginalScale;
    }

    public void setScale(float scale)
    {
        m_scale = scale;
    }

    #endregion

    #region Visibility, projector and textures

    public void showVisual()
    {
        m_hideInVisual = false;
        setRenderersEnabled(true);
    }

    public void hideVisual()
    {
        m_hideInVisual = true;
        setRenderersEnabled(false);
    }

    public bool isHideInVisual()
    {
        return m_hideInVisual;
    }

    protected void setRenderersEnabled(bool value)
    {
        // Passing true includes renderers under inactive children, so they are already in the
        // right state when those children turn on.
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = value;
        }
    }

    public void setIgnoreDistance(bool value)
    {
        m_ignoreDistance = value;
    }

    public void setCustomHideDistance(float near, float far)
    {
        m_customHideNear = near;
        m_customHideFar = far;
    }

    /// <summary>
    /// The shadow projector under the role always looks straight down, whatever way the role faces.
    /// </summary>
    public void updateProjectorRotation()
    {
        Projector projector = GetComponentInChildren<Projector>();
        if (projector != null)
        {
            // Euler(90, 0, 0) in world space turns the projector's forward axis to point straight
            // down.
            projector.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        }
        m_bNeedUpdateProjector = false;
    }

    public void setProjectorEnable(bool value)
    {
        m_projectorEnable = value;
        // Only the first Projector found among the children is switched.
        Projector projector = GetComponentInChildren<Projector>();
        if (projector != null)
        {
            projector.enabled = value;
        }
    }

    public void setAngry(bool value)
    {
        m_angry = value;
    }

    /// <summary>
    /// Puts the given textures (by material property name) on the main renderer's materials,
    /// keeping the first originals for ChangeBackTexture.
    /// </summary>
    public void ChangeTexture(Dictionary<string, Texture> textures)
    {
        if (mainRender == null || textures == null)
        {
            return;
        }
        if (m_originalTextures == null)
        {
            m_originalTextures = new Dictionary<string, Texture>();
        }
        // Renderer.material gives this renderer its own material instance, so the change stays on
        // this role and leaves the shared material alone.
        Material material = mainRender.material;
        foreach (KeyValuePair<string, Texture> pair in textures)
        {
            if (!material.HasProperty(pair.Key))
            {
                continue;
            }
            // Only the first original of each property is kept, so after two changes
            // ChangeBackTexture still restores the texture from before the first.
            if (!m_originalTextures.ContainsKey(pair.Key))
            {
                m_originalTextures[pair.Key] = material.GetTexture(pair.Key);
            }
            material.SetTexture(pair.Key, pair.Value);
        }
    }

    public void ChangeBackTexture()
    {
        if (mainRender == null || m_originalTextures == null)
        {
            return;
        }
        Material material = mainRender.material;
        foreach (KeyValuePair<string, Texture> pair in m_originalTextures)
        {
            material.SetTexture(pair.Key, pair.Value);
        }
        // Clearing the saved textures makes a second call do nothing and lets the next
        // ChangeTexture record fresh originals.
        m_originalTextures.Clear();
    }

    #endregion

    #region Show time

    public ShowTimeScriptBase getShowTimeScript()
    {
        return showTimeScript;
    }

    public void setShowTimeScript(ShowTimeScriptBase script)
    {
        showTimeScript = script;
    }

    public bool getShowTimeIgnoreGravity()
    {
        return startIgnoreGravity;
    }

    public float getShowTimeDelay()
    {
        return showTimeDelay;
    }

    public int getShowTimeEffectID()
    {
        return showTimeEffectID;
    }

    public bool getShowTimeCanBeAttack()
    {
        return showTimeCanBeAttack;
    }

    public bool needJudgeDisplayCondition()
    {
        return judgeDisplayCondition && displayConditionList.Count > 0;
    }

    public bool needJudgeShowTimeCondition()
    {
        return judgeShowCondition && showTimeConditionList.Count > 0;
    }

    /// <summary>
    /// Feeds the condition values to the display conditions (showTime false) or the show-time
    /// conditions (showTime true); true when all of that list are complete.
    /// </summary>
    public bool addShowCondition(ShowCondition condition, bool showTime, object[] conditionValues)
    {
        // Only the chosen list's flag and count decide whether to judge. Null entries are skipped
        // and never block completion, so a list holding only nulls returns true.
        List<ShowTimeConditionBase> conditions = showTime ? showTimeConditionList : displayConditionList;
        bool judge = showTime ? needJudgeShowTimeCondition() : needJudgeDisplayCondition();
        if (!judge)
        {
            return false;
        }
        // A null value array is replaced by an empty one, so the conditions never receive null.
        object[] values = conditionValues ?? new object[0];
        bool complete = true;
        // Every condition gets the value, even after an earlier one is found incomplete, so none
        // misses an update.
        for (int i = 0; i < conditions.Count; i++)
        {
            if (conditions[i] == null)
            {
                continue;
            }
            conditions[i].addConditionValue(condition, values);
            if (!conditions[i].isComplete())
            {
                complete = false;
            }
        }
        return complete;
    }

    #endregion

    /// <summary>
    /// Drops the listener and restores the textures before the model goes back to the pool.
    /// </summary>
    public void release()
    {
        AnimationFrame frame = getAnimationFrame();
        if (frame != null)
        {
            // Unhooking the frame first stops the animation from calling the listener that is
            // dropped next.
            clearFrameDelegates(frame);
        }
        m_listener = null;
        // Restoring the textures puts back the originals on mainRender's material before the model
        // is reused.
        ChangeBackTexture();
        // Queued events are dropped, not sent.
        m_pauseEvents.Clear();
        m_pauseBreak = false;
        m_behaviorData = null;
        // The frame lock and m_syncTimeMS stay as they are; the next setSyncMode or
        // setAnimationBehaviorData resets the clock.
        m_syncMode = false;
    }
}
