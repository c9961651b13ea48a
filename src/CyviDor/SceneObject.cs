/*
 * Plays a tween animation, parsed from a text script, on a target object. It can also play an
 * environment sound while the object is enabled and lock player control while the motion runs.
 * Awake and Start resolve the target and its transform, fix its dynamic-object tag, then play at
 * once, hand the object to the terrain controller for later, or wait for startMotion. startMotion
 * parses the script lazily into a cached tween queue and passes it to the tween helper with this
 * object as listener. Either a "finish" notification or tween completion ends a run and clears the
 * playing flag.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// Both listener interfaces are implemented so that onStartMotionInner can pass this object
    /// twice to the tween helper, once to receive completion and once to receive named
    /// notifications.
    /// </summary>
    public class SceneObject : MonoBehaviour, IUITweenWrapperEventListener, IUITweenWrapperNotificationEventListener
    {
        /// <summary>  
        /// 运动类型  
        /// </summary>  		
        public enum MotionType
        {
            /// <summary>
            /// With None, startMotion, stopMotion, completeMotion and clearMotion all return at
            /// once; m_motionType starts as Move and nothing in this class assigns it.
            /// </summary>
            None = 0,
            Move,		// 移动
            Scroll,		// 滚动
        }
        /// <summary>
        /// Compared against the notification text after lowercasing it, so "Finish" or "FINISH"
        /// also match.
        /// </summary>
        public const string FINISH_EVENT = "finish";

        [HideInInspector]
        public GameObject realTarget;           // 避免编辑器赋值时直接对本物体挂脚本，因此修改为挂在子物体上计算 
        [HideInInspector]
        public int id = -1;                     // 主要用于和剧情文件配合
        [HideInInspector]
        public string animationScript = string.Empty;       // 动画脚本（验证：主子都是SceneObject的，子节点以“父节点相对位置”形式填写，父节点以“世界位置”形式填写）
        [HideInInspector]
        public bool useComplexScript = false;   // 是否是复杂动画脚本（兼容工具修改）
        [HideInInspector]
        public bool animateOnStart;             // Play an animation when the scene is started.  
        [HideInInspector]
        public bool animateOnScenePrepared;     // 场景预加载完成后播放动画
        [HideInInspector]
        public bool reverseOnStart;             // Play an animation in reverse when the scene is started.
        [HideInInspector]
        public bool lockPlayerControl;          // Lock the player control when the complete of the animation.
        [HideInInspector]
        public bool animateLocal;               // The localtion animation mode.
        /// <summary>
        /// Passed to tryStartTweenWithAgent together with the script agents taken from the current
        /// scene part config.
        /// </summary>
        public List<Transform> agentList = new List<Transform>();
        public SoundLocation.Type audioLocType = SoundLocation.Type.None;     // 音源类型，默认环境音
        public string audioId_self = string.Empty;
        /// <summary>
        /// A looping sound sends 0 in that argument position of playEnvironmentSound, a non-looping
        /// one sends 1.
        /// </summary>
        public bool audioLoop;
        public AudioPlayer.StartMode audioStartMode = AudioPlayer.StartMode.Immediate;
        public AudioPlayer.StopMode audioStopMode = AudioPlayer.StopMode.Immediate;
        public SoundTrack.PlayStyle audioPlayStyle = SoundTrack.PlayStyle.Common;
        [HideInInspector]
        public Transform m_transform;

        public bool ignoreIdAutoSort;                       // 是否忽略在场景部件拆分合并时自动按当前先后顺序重排ID的行为（外面调用者想有原始ID或者自定义的ID时需要如此设置）
        public bool parseDefinesOnStart = false;            // 是否将非必须但可能很重要的解析操作在进入场景后立即开始执行（只有真正重要的归此类别）
        protected UIStatic.UIDelegate<SceneObject> m_callback;
        protected MotionType m_motionType = MotionType.Move;
        protected bool m_isPlaying = false;
        protected bool m_reverse = false;
        /// <summary>
        /// Set by a finish notification so that onMotionComplete does not run the callback a second
        /// time; startMotion and onMotionComplete clear it.
        /// </summary>
        protected bool m_finishNotified = false;
        protected SoundLocation m_soundLoc;

        /// <summary>
        /// Once true, parseAnimationScriptDefine does nothing more, and the advanced parser is told
        /// that the defines are already in the variable map.
        /// </summary>
        protected bool m_animationDataDefinesParsed = false;
        protected bool m_animationDataParsed = false;
        protected UITweenDataQueue m_cachedAnimationData;
        /// <summary>
        /// 0 means no map is held yet. A local map is requested from UIVariablePool only for
        /// complex scripts and given back in onDestroyInner.
        /// </summary>
        protected int m_animationVarMapId = 0;
        [HideInInspector]
        public bool m_alreadyDoAsDynamicObj = false;
        protected int m_initChangeCount = 0;        // 带有初始数据更新时非0，否则为0
        /// <summary>
        /// Scratch flag shared by updateSceneObject and updateAsDynamicObject to decide whether
        /// their pass adds to m_initChangeCount.
        /// </summary>
        protected bool m_initChanged = false;

        /// <summary>
        /// Captured in Awake and used as the sound owner key in both OnEnable and OnDisable, so the
        /// stop call always names the same owner as the start call.
        /// </summary>
        protected string m_cachedObjectName = string.Empty;

        /// <summary>
        /// The order matters: updateSceneObject ensures realTarget is set before
        /// updateAsDynamicObject reads its tag, and the subclass hook runs last. If anything was
        /// counted, one log line is written.
        /// </summary>
        public void doInitialize(bool forced = false)
        {
            // 更新导出的动画脚本
            m_initChangeCount = 0;
            updateSceneObject(forced);
            updateAsDynamicObject(forced);
            doChildInitialize(forced);
            if (m_initChangeCount > 0)
            {
                Debug.Log(string.Format("{0} ({1}) 的缓存有更新", name, GetType().ToString()));
            }
        }
        protected virtual void doChildInitialize(bool forced = false)
        {
        }

        /// <summary>
        /// With forced, the transform is reassigned but only counted if it was null. Example: with
        /// both realTarget and m_transform null, the count rises by 2.
        /// </summary>
        public void updateSceneObject(bool forced = false)
        {
            if (realTarget == null)
            {
                realTarget = gameObject;
                m_initChangeCount++;
            }
            if (forced || m_transform == null)
            {
                m_initChanged = m_transform == null;
                m_transform = realTarget.transform;
                if (m_initChanged)
                {
                    m_initChangeCount++;
                }
            }
        }

        /// <summary>
        /// An untagged target becomes DynamicObj only if the script is non-empty, contains
        /// "position" and the target has a BoxCollider. A DynamicObj target is reset to untagged
        /// when any of these fails. The first run always counts as a change even if the tag stays
        /// the same. Later calls then need forced.
        /// </summary>
        public void updateAsDynamicObject(bool forced = false)
        {
            if (forced || !m_alreadyDoAsDynamicObj)
            {
                m_initChanged = !m_alreadyDoAsDynamicObj;
                if (realTarget.CompareTag(GameCommonInfo.GAME_TAG_DEFINE_Untagged))
                {
                    if(!string.IsNullOrEmpty(animationScript) && animationScript.Contains("position") && realTarget.GetComponent<BoxCollider>() != null)
                    {
                        realTarget.tag = GameCommonInfo.GAME_TAG_DEFINE_DynamicObj;
                        m_initChanged = true;
                    }
                }
                // A target tagged just above meets all three conditions, so this second check
                // never turns it back in the same pass.
                if (realTarget.CompareTag(GameCommonInfo.GAME_TAG_DEFINE_DynamicObj))
                {
                    if (string.IsNullOrEmpty(animationScript) || !animationScript.Contains("position") || realTarget.GetComponent<BoxCollider>() == null)
                    {
                        realTarget.tag = GameCommonInfo.GAME_TAG_DEFINE_Untagged;
                        m_initChanged = true;
                    }
                }
                m_alreadyDoAsDynamicObj = true;
                if (m_initChanged)
                {
                    m_initChangeCount++;
                }
            }
        }

        /// <summary>
        /// Runtime form of updateSceneObject: no forced option and no change counting. It only
        /// fills in what is missing.
        /// </summary>
        protected void checkRealTarget()
        {
            if (realTarget == null)
            {
                realTarget = gameObject;
                m_transform = realTarget.transform;
            }
            else if (m_transform == null)
            {
                m_transform = realTarget.transform;
            }
        }

        /// <summary>
        /// Uses the same tagging rule as updateAsDynamicObject but never sets
        /// m_alreadyDoAsDynamicObj, so it applies again on each call until that method has run. It
        /// needs realTarget to be set, which Start ensures first.
        /// </summary>
        protected void checkDynamicObj()
        {
            if (!m_alreadyDoAsDynamicObj)
            {
                if (realTarget.CompareTag(GameCommonInfo.GAME_TAG_DEFINE_Untagged))
                {
                    if(!string.IsNullOrEmpty(animationScript) && animationScript.Contains("position") && realTarget.GetComponent<BoxCollider>() != null)
                    {
                        realTarget.tag = GameCommonInfo.GAME_TAG_DEFINE_DynamicObj;
                    }
                }
                if (realTarget.CompareTag(GameCommonInfo.GAME_TAG_DEFINE_DynamicObj))
                {
                    if (string.IsNullOrEmpty(animationScript) || !animationScript.Contains("position") || realTarget.GetComponent<BoxCollider>() == null)
                    {
                        realTarget.tag = GameCommonInfo.GAME_TAG_DEFINE_Untagged;
                    }
                }
            }
        }

        /// <summary>
        /// The target and the cached name are set before onAwakeInner, so subclass hooks and the
        /// define parse can use them.
        /// </summary>
        void Awake()
        {
            checkRealTarget();
            m_cachedObjectName = name;
            onAwakeInner();
            if(parseDefinesOnStart)
            {
                parseAnimationScriptDefine();
            }
        }

        /// <summary>
        /// The tag is settled before onStartInner and before any auto-play, so the motion starts
        /// with the right tag on the target.
        /// </summary>
        void Start()
        {
            checkRealTarget();
            if (string.IsNullOrEmpty(m_cachedObjectName))
            {
                m_cachedObjectName = name;
            }
            checkDynamicObj();
            onStartInner();
            // animateOnScenePrepared takes precedence over animateOnStart. Outside the game editor
            // the object is queued on the terrain controller instead of playing here; inside the
            // editor it plays at once.
            if (animateOnScenePrepared)
            {
                if (!GameCommonInfo.bGameEditor)
                {
                    ApplicationControllerCenter.getInstance().terrainApplicationController().addCachedAniamtedSceneObject(this);
                }
                else
                {
                    startMotion(reverseOnStart);
                }
            }
            else if (animateOnStart)
            {
                startMotion(reverseOnStart);
            }
        }

        /// <summary>
        /// audioLocType picks the location argument. None passes null, and Vector passes the world
        /// position at enable time. Any other type passes a SoundLocation that follows m_transform;
        /// it is created once and reused on later enables. m_transform is already set here because
        /// Unity runs Awake before OnEnable.
        /// </summary>
        protected virtual void OnEnable()
        {
            if (!string.IsNullOrEmpty(audioId_self))
            {
                if (audioLocType == SoundLocation.Type.None)
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().playEnvironmentSound(audioId_self, m_cachedObjectName, audioLocType
                        , null, audioPlayStyle, 0, 0, audioLoop ? 0 : 1, 1, 1, audioStartMode, false);
                }
                else if (audioLocType == SoundLocation.Type.Vector)
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().playEnvironmentSound(audioId_self, m_cachedObjectName, audioLocType
                        , m_transform.position, audioPlayStyle, 0, 0, audioLoop ? 0 : 1, 1, 1, audioStartMode, false);
                }
                else
                {
                    if (m_soundLoc == null)
                    {
                        m_soundLoc = new SoundLocation(m_transform, 0f);
                    }
                    ApplicationControllerCenter.getInstance().audioApplicationController().playEnvironmentSound(audioId_self, m_cachedObjectName, audioLocType
                        , m_soundLoc, audioPlayStyle, 0, 0, audioLoop ? 0 : 1, 1, 1, audioStartMode, false);
                }
            }
        }

        protected virtual void OnDisable()
        {
            if (!string.IsNullOrEmpty(audioId_self))
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().stopEnvironmentSound(audioId_self, m_cachedObjectName, audioStopMode);
            }
        }

        protected virtual void onAwakeInner()
        {
        }

        /// <summary>
        /// Equal text is a no-op. Otherwise the cache is rebuilt with a forced parse, but the
        /// DynamicObj tag is not rechecked.
        /// </summary>
        public void setAnimationScript(string value)
        {
            if (animationScript.Equals(value))
            {
                return;
            }
            animationScript = value;
            parseAnimationScript(true);
        }

        /// <summary>
        /// Runs at most once, and not at all after a full parse. Only complex scripts have a define
        /// pass, and a variable map is requested first if none is held.
        /// </summary>
        public void parseAnimationScriptDefine()
        {
            if (m_animationDataParsed)
            {
                return;
            }
            if (m_animationDataDefinesParsed)
            {
                return;
            }
            m_animationDataDefinesParsed = true;
            
            if (useComplexScript)
            {
                if (m_animationVarMapId <= 0)
                {
                    m_animationVarMapId = UIVariablePool.instance.requestLocalMap();
                }
                UITweenAdvParser.instance.parseTweenScriptDefine(animationScript, m_animationVarMapId);
            }
        }

        /// <summary>  
        /// 解析动画干本   
        /// </summary>  	
        public void parseAnimationScript(bool forced = false)
        {
            // Unless forced, a second call keeps the cached queue. An empty script stores null,
            // and that null is what the tween helper then receives.
            if (!forced && m_animationDataParsed)
            {
                return;
            }
            m_animationDataParsed = true;

            if (string.IsNullOrEmpty(animationScript))
            {
                m_cachedAnimationData = null;
            }
            else if (useComplexScript)
            {
                if (m_animationVarMapId <= 0)
                {
                    m_animationVarMapId = UIVariablePool.instance.requestLocalMap();
                }
                // The last argument tells the advanced parser whether parseAnimationScriptDefine
                // has already filled the same map.
                m_cachedAnimationData = UITweenAdvParser.instance.parseTweenScript(animationScript, m_animationVarMapId
                    , !animateLocal, false, gameObject, true, m_animationDataDefinesParsed);
            }
            else
            {
                m_cachedAnimationData = UITweenParser.instance.parseTweenScript(animationScript, !animateLocal, false, gameObject, true);
            }
        }

        public int getAnimationVarMapId()
        {
            return m_animationVarMapId;
        }

        void OnDestroy()
        {
            onDestroyInner();
        }

        /// <summary>  
        /// 显示  
        /// </summary>  		
        public virtual void show()
        {
            checkRealTarget();
            if (realTarget.activeSelf)
            {
                return;
            }
            realTarget.SetActive(true);
            onShow();
        }

        /// <summary>  
        /// 隐藏  
        /// </summary>  		
        public virtual void hide()
        {
            checkRealTarget();
            if (!realTarget.activeSelf)
            {
                return;
            }
            realTarget.SetActive(false);
            onHide();
        }

        /// <summary>  
        /// 副本外逻辑，隐藏自身后回收  
        /// </summary>  	
        public virtual void hideSelf()
        {
            hide();
        }

        public bool isPlaying
        {
            get { return m_isPlaying; }
        }
        public bool isReverse
        {
            get { return m_reverse; }
        }

        protected virtual void onStartInner()
        {

        }
        /// <summary>
        /// Gives the variable map back, kills any running tween through clearMotion and disposes
        /// the sound location. Overrides should call this base to keep that cleanup.
        /// </summary>
        protected virtual void onDestroyInner()
        {
            UIVariablePool.instance.recycleLocalMap(m_animationVarMapId);
            m_animationVarMapId = 0;

            clearMotion();
            if (m_soundLoc != null)
            {
                m_soundLoc.dispose();
            }
            m_soundLoc = null;
        }
        protected virtual void onShow()
        {

        }
        protected virtual void onHide()
        {

        }

        // motion
        public virtual MotionType motionType
        {
            get { return m_motionType; }
        }
        public void setMotionCompleteCallback(UIStatic.UIDelegate<SceneObject> callback)
        {
            m_callback = callback;
        }
        public void startMotion()
        {
            startMotion(false, false);
        }
        public void startMotion(bool reverse)
        {
            startMotion(reverse, false);
        }

        /// <summary>  
        /// 启动运动  
        /// </summary>  		
        public void startMotion(bool reverse, bool skip)
        {
            if (m_motionType == MotionType.None)
            {
                return;
            }
            setLockPlayerControl(lockPlayerControl, true);
            m_finishNotified = false;
            onStartMotionInner(reverse, skip);
        }

        /// <summary>  
        /// 停止运动  
        /// </summary>  		
        public void stopMotion()
        {
            if (m_motionType == MotionType.None)
            {
                return;
            }
            setLockPlayerControl(lockPlayerControl, false);
            onStopMotionInner();
        }
        public void completeMotion()
        {
            if (m_motionType == MotionType.None)
            {
                return;
            }
            setLockPlayerControl(lockPlayerControl, false);
            onCompleteMotionInner();
        }
        /// <summary>
        /// The callback is dropped before the tween is killed, so no callback is stored once this
        /// returns.
        /// </summary>
        public void clearMotion()
        {
            if (m_motionType == MotionType.None)
            {
                return;
            }
            m_callback = null;
            onClearMotionInner();
        }
        /// <summary>
        /// The script is parsed only if no cache exists yet. Script agents come from the current
        /// scene part config only when it is a CopyPartConfigData with character data; otherwise
        /// null is passed.
        /// </summary>
        protected virtual void onStartMotionInner(bool reverse = false, bool skip = false)
        {
            checkRealTarget();
            m_isPlaying = true;
            parseAnimationScript();
            List<Transform> scriptAgentList = null;
            CopyPartConfigData configData = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() as CopyPartConfigData;
            if (configData != null && configData.copyCharacterData != null)
            {
                scriptAgentList = configData.copyCharacterData.scriptAgentList;
            }

            UITweenHelper.instance.tryStartTweenWithAgent(realTarget, m_cachedAnimationData, agentList, scriptAgentList
                , null, this, this, reverse, UITweenDefines.RecycleType.Auto, skip, true);
        }
        protected virtual void onStopMotionInner()
        {
            if (realTarget == null)
            {
                return;
            }
            UITweenHelper.instance.killTween(realTarget, false);
        }
        protected virtual void onCompleteMotionInner()
        {
            if (realTarget == null)
            {
                return;
            }
            UITweenHelper.instance.completeTween(realTarget);
        }
        protected virtual void onClearMotionInner()
        {
            if (realTarget == null)
            {
                return;
            }
            UITweenHelper.instance.killTween(realTarget, false);
        }
        /// <summary>
        /// lockNow true disables player control and false enables it, with this object passed as
        /// the owner. Nothing happens unless needLock is true.
        /// </summary>
        protected void setLockPlayerControl(bool needLock, bool lockNow)
        {
            if (needLock)
            {
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().tryEnableOrDisablePlayerControl(this, !lockNow, false, true, true);
            }
        }
        
        /// <summary>
        /// Normal completion runs the callback unless a finish notification already ran it, and
        /// then releases any lock taken in startMotion.
        /// </summary>
        protected void onMotionComplete()
        {
            if (m_callback != null && !m_finishNotified)
            {
                m_callback(this);
            }
            m_finishNotified = false;
            setLockPlayerControl(lockPlayerControl, false);
        }

        public virtual void onUITweenWrapperComplete(IUITweenWrapper tween)
        {
            m_isPlaying = false;
            onMotionComplete();
        }
        /// <summary>
        /// A finish notification runs the callback and marks the run done, but player control stays
        /// locked until onMotionComplete.
        /// </summary>
        public void onUITweenWrapperNotification(IUITweenWrapper tween, string noti)
        {
            noti = noti.ToLower();
            if (FINISH_EVENT.Equals(noti))
            {
                m_isPlaying = false;
                m_finishNotified = true;
                if (m_callback != null)
                {
                    m_callback(this);
                }
            }
        }
    }
}
