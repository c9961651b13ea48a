/*
 * Defines an interface for scene objects that act as triggers themselves, and a trigger point that
 * drives a cached list of scene objects, animations and GameObjects, then finishes once every
 * entry has reported done. objectList is resolved into m_realObjectList plus a parallel list of
 * visual-control flags, which activeObject, deactiveObject and autoSkipTrigger walk by index.
 * GameObjects, Animations, null and other entries count as done at once, while SceneObjects count
 * when their motion callback calls onSceneObjectMoveEnd. With isTransitionStart, a global timer
 * poll adds one more required entry once no relevant player is in big-skill mode. processActionEnd
 * then runs the completion work: player control, the callback, battle and layout-goal reports, the
 * end prompt, a notification and the end audio.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// Implemented by SceneObjects that run as triggers of their own. updateRealObject skips such
    /// components found on a listed GameObject, but one listed directly in objectList is driven
    /// through activeTrigger and deactiveTrigger.
    /// </summary>
    public interface SceneTriggerActionObject
    {
        /// <summary>
        /// Receives the same player and skip flag that were passed to activeObject on this trigger
        /// point.
        /// </summary>
        void activeTrigger(IFightPlayer player, bool skip = false);
        void deactiveTrigger();

        /// <summary>
        /// deactiveObjectInner registers onSceneObjectMoveEnd through this method before calling
        /// deactiveTrigger, so the nested trigger's completion counts toward this one.
        /// </summary>
        void setMotionCompleteCallback(UIStatic.UIDelegate<SceneObject> callback);
    }

    /// <summary>
    /// Trigger that shows or hides a list of scene objects, waits until each reports done plus an
    /// optional transition start, then runs completion actions once.
    /// </summary>
    public class SceneObjectTriggerPoint : SceneTriggerPoint, IGlobalTimerEventListener
    {
        /// <summary>
        /// Serves two purposes: it is the extra completion entry that onTransitionStartComplete
        /// adds, and it is the key for the local player's control lock, so enableAllPlayersControl
        /// and disableAllPlayersControl act on the same lock.
        /// </summary>
        public const string KEY_TRANSITION_START = "trans_start";

        /// <summary>
        /// autoStartTrigger uses this flag to choose between activeObject and deactiveObject, and
        /// skipObjectInner uses it to decide whether objects end up shown.
        /// </summary>
        [HideInInspector]
        public bool activate = true;    // forward -> true, backward -> false
        [HideInInspector]
        public bool deactiveOnLeave = false;
        [HideInInspector]
        public bool toggle = false;         // trigger configuration
        [HideInInspector]
        public List<Object> objectList = new List<Object>();    // objects to active

        /// <summary>
        /// When set, the completion count needs one entry beyond the real objects, and that entry
        /// only arrives through the global timer poll.
        /// </summary>
        public bool isTransitionStart = false;
        /// <summary>
        /// When set, completion turns AI back on and restores player control that
        /// disableAllPlayersControl took away.
        /// </summary>
        public bool isTransitionEnd = false;
        /// <summary>
        /// Both this id and startUITriggers are passed to showUITrigger when an activation starts,
        /// unless it is skipped.
        /// </summary>
        public int startUITrigger = -1;     // 显示的行为触发
        public string startUITriggers = string.Empty;

        /// <summary>
        /// Set on each activation and cleared just before it runs, so it fires at most once per
        /// activation.
        /// </summary>
        private UIStatic.UIDelegate<SceneObjectTriggerPoint, object> m_completeCallback;
        /// <summary>
        /// Rebuilt by updateRealObjects. A single listed GameObject can add several entries, one
        /// for each non-trigger SceneObject component, or none if all of its SceneObjects are
        /// triggers.
        /// </summary>
        [HideInInspector]
        public List<Object> m_realObjectList = new List<Object>();    // 缓存相关显示物件
        /// <summary>
        /// Kept parallel to m_realObjectList: one flag per entry, at the same index.
        /// </summary>
        [HideInInspector]
        public List<bool> m_realObjectVisualCtrlList = new List<bool>();   // 是否需要联动显示隐藏（处理同一物体的不同组件时特有的情况）
        /// <summary>
        /// Set after the first build, so that awakeInner and an unforced doChildInitialize do not
        /// rebuild the lists.
        /// </summary>
        [HideInInspector]
        public bool m_cachedRealObjects = false;

        /// <summary>
        /// processActionEnd only compares the size of this list with the required count; entries
        /// are not matched one by one to m_realObjectList.
        /// </summary>
        private List<object> m_completeObjectList = new List<object>();
        /// <summary>
        /// Passed to addTriggerActionComplete when the trigger completes, and cleared afterwards.
        /// </summary>
        private IFightPlayer m_triggerPlayer;
        private object m_triggerParam;
        /// <summary>
        /// Stores the skip flag of the current activation, so that completion reached later through
        /// callbacks or the timer still suppresses the prompt and audio.
        /// </summary>
        private bool m_skip;
        /// <summary>
        /// Prevents the listener from being added to or removed from GlobalTimer more than once.
        /// </summary>
        private bool m_listening = false;

        /// <summary>
        /// Hook called from SceneObject.doInitialize. As in the base update methods, a change is
        /// counted only the first time the lists are built, not on a forced rebuild.
        /// </summary>
        protected override void doChildInitialize(bool forced = false)
        {
            base.doChildInitialize(forced);
            if (forced || !m_cachedRealObjects)
            {
                m_initChanged = !m_cachedRealObjects;
                updateRealObjects();
                if (m_initChanged)
                {
                    m_initChangeCount++;
                }
            }
            // 检查场景物件列表
            if (objectList.Count > 0)
            {
                // Null entries are only logged; they still count toward completion through the
                // null branch of activeObjectInner.
                for (int i = objectList.Count, icnt = 0; icnt < i; icnt++)
                {
                    if (objectList[icnt] == null)
                    {
                        Debug.LogError(string.Format("{0}的objectList包含空对象", name));
                    }
                }
            }
        }
        /// <summary>
        /// Builds the real-object lists when the object wakes, unless initialization has already
        /// cached them.
        /// </summary>
        protected override void awakeInner()
        {
            base.awakeInner();
            if (!m_cachedRealObjects)
            {
                updateRealObjects();
            }
        }

        /// <summary>
        /// Pre-parses macro defines for each complex-script SceneObject in the list.
        /// parseAnimationScriptDefine does nothing once defines or the full script have already
        /// been parsed, so calling this again is harmless.
        /// </summary>
        public void initObjects()
        {
            // 预解析动画脚本的宏定义
            for (int i = m_realObjectList.Count, icnt = 0; icnt < i; icnt++)
            {
                if (m_realObjectList[icnt] is SceneObject
                    && (m_realObjectList[icnt] as SceneObject).useComplexScript)
                {
                    (m_realObjectList[icnt] as SceneObject).parseAnimationScriptDefine();
                }
            }
        }

        /// <summary>
        /// Both lists are cleared together so their indices stay paired, because callers read the
        /// flag at the same index as the object.
        /// </summary>
        public void updateRealObjects()
        {
            m_realObjectList.Clear();
            m_realObjectVisualCtrlList.Clear();
            for (int i = objectList.Count, icnt = 0; icnt < i; icnt++)
            {
                updateRealObject(objectList[icnt]);
            }
            m_cachedRealObjects = true;
        }
        /// <summary>
        /// For example, a GameObject with two SceneObject components, one of which is a trigger,
        /// adds one SceneObject entry flagged true. A GameObject with no SceneObject but with an
        /// Animation adds that Animation flagged true. A null entry is not a GameObject, so it is
        /// added as null flagged false.
        /// </summary>
        protected void updateRealObject(Object obj)
        {
            if (obj is GameObject)
            {
                SceneObject[] sceneObjectArray = (obj as GameObject).GetComponents<SceneObject>();
                if (sceneObjectArray != null && sceneObjectArray.Length > 0)
                {
                    for (int i = sceneObjectArray.Length, icnt = 0; icnt < i; icnt++)
                    {
                        // Nested triggers found on a GameObject are skipped, so they are not
                        // driven through this list.
                        if (sceneObjectArray[icnt] is SceneTriggerActionObject)
                        {
                            continue;
                        }
                        m_realObjectList.Add(sceneObjectArray[icnt]);
                        m_realObjectVisualCtrlList.Add(true);
                    }
                }
                else
                {
                    // A GameObject with no SceneObject is driven by its Animation if it has one;
                    // otherwise it is shown or hidden directly.
                    Animation tmpAni = (obj as GameObject).GetComponent<Animation>();
                    if (tmpAni != null)
                    {
                        m_realObjectList.Add(tmpAni);
                    }
                    else
                    {
                        m_realObjectList.Add(obj);
                    }
                    m_realObjectVisualCtrlList.Add(true);
                }
            }
            else
            {
                m_realObjectList.Add(obj);
                // Entries that are not GameObjects get false, so an Animation listed directly is
                // played or stopped but never shown or hidden.
                m_realObjectVisualCtrlList.Add(false);
            }
        }

        /// <summary>  
        /// 自动触发（接管其他触发输出）  
        /// </summary>  
        public void autoStartTrigger(IFightPlayer player, bool skip = false, UIStatic.UIDelegate<SceneObjectTriggerPoint, object> callback = null, object param = null)
        {
            // Delegates to activeObject or deactiveObject according to the configured direction,
            // passing the callback and param through unchanged.
            if (activate)
            {
                activeObject(player, skip, callback, param);
            }
            else
            {
                deactiveObject(player, skip, callback, param);
            }
        }

        /// <summary>  
        /// 自动触发跳过  
        /// </summary>  
        public void autoSkipTrigger(IFightPlayer player)
        {
            // Brings every entry straight to its end state without touching the completion list,
            // the callback or the prompts, so it does not lead to processActionEnd.
            for (int i = m_realObjectList.Count, icnt = 0; icnt < i; icnt++)
            {
                skipObjectInner(m_realObjectList[icnt], player, m_realObjectVisualCtrlList[icnt]);
            }
        }

        /// <summary>
        /// Resets the completion state and runs each entry. Some entries count at once, and
        /// SceneObjects report back through onSceneObjectMoveEnd.
        /// </summary>
        public void activeObject(IFightPlayer player, bool skip = false, UIStatic.UIDelegate<SceneObjectTriggerPoint, object> callback = null, object param = null)
        {
            m_skip = skip;
            // Skipping suppresses the start UI prompt and trigger audio but still runs the objects
            // and the completion check.
            if(!skip)
            {
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger(startUITriggers, startUITrigger, null, null, false);
            }
            // Completion state must be reset before the objects run, since an object may report
            // completion at once.
            m_completeCallback = callback;
            m_completeObjectList.Clear();
            m_triggerPlayer = player;
            m_triggerParam = param;
            // The flag at the same index tells activeObjectInner whether an Animation's GameObject
            // should also be activated.
            for (int i = m_realObjectList.Count, icnt = 0; icnt < i; icnt++)
            {
                activeObjectInner(m_realObjectList[icnt], player, skip, m_realObjectVisualCtrlList[icnt]);
            }
            if (!skip)
            {
                // Start audio is played after every object has been started.
                TriggerManager.instance.processStartTriggerAudio(this);
            }
            // Begins polling the global timer. Completion cannot happen until the poll adds
            // KEY_TRANSITION_START.
            if (isTransitionStart)
            {
                onTransitionStartBegin();
            }
            // Checked right away so a trigger whose objects all finish synchronously completes
            // now.
            processActionEnd(skip);
        }
        /// <summary>
        /// Mirrors activeObject, but runs deactiveObjectInner, which receives neither the player
        /// nor the skip flag.
        /// </summary>
        public void deactiveObject(IFightPlayer player, bool skip = false, UIStatic.UIDelegate<SceneObjectTriggerPoint, object> callback = null, object param = null)
        {
            m_skip = skip;
            if (!skip)
            {
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger(startUITriggers, startUITrigger, null, null, false);
            }
            m_completeCallback = callback;
            m_completeObjectList.Clear();
            m_triggerPlayer = player;
            m_triggerParam = param;
            for (int i = m_realObjectList.Count, icnt = 0; icnt < i; icnt++)
            {
                deactiveObjectInner(m_realObjectList[icnt], m_realObjectVisualCtrlList[icnt]);
            }
            if (!skip)
            {
                TriggerManager.instance.processStartTriggerAudio(this);
            }
            if (isTransitionStart)
            {
                onTransitionStartBegin();
            }
            processActionEnd(skip);
        }

        /// <summary>
        /// Motion-complete callback handed to SceneObjects. It rechecks completion using the skip
        /// flag stored by the activation.
        /// </summary>
        public void onSceneObjectMoveEnd(SceneObject obj)
        {
            // Each object is counted once, however many times it reports.
            if (!m_completeObjectList.Contains(obj))
            {
                m_completeObjectList.Add(obj);
            }
            processActionEnd(m_skip);
        }

        /// <summary>
        /// Moves an entry straight to its end state. GameObjects follow activate both ways, and
        /// SceneObjects are shown but never hidden. An Animation is always stopped, and it is
        /// hidden only when its visual flag is true; with a false flag it can be activated but
        /// never deactivated.
        /// </summary>
        protected void skipObjectInner(Object obj, IFightPlayer player, bool visualCtrl = false)
        {
            if (obj is GameObject)
            {
                if (activate)
                {
                    (obj as GameObject).SetActive(true);
                }
                else
                {
                    (obj as GameObject).SetActive(false);
                }
            }
            else if (obj is SceneObject)
            {
                // A non-trigger SceneObject then has its motion completed, which completes its
                // tween.
                if (activate)
                {
                    (obj as SceneObject).show();
                }
                // Nested triggers are only shown when skipped; they never get completeMotion.
                if (obj is SceneTriggerActionObject)
                {
                    return;
                }
                (obj as SceneObject).completeMotion();
            }
            else if (obj is Animation)
            {
                if (visualCtrl)
                {
                    if (activate)
                    {
                        (obj as Animation).gameObject.SetActive(true);
                    }
                    else
                    {
                        (obj as Animation).gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (activate)
                    {
                        (obj as Animation).gameObject.SetActive(true);
                    }
                }
                (obj as Animation).Stop();
            }
            else { }
        }
        /// <summary>
        /// GameObjects, Animations and unknown types count as done at once. SceneObjects are shown,
        /// given onSceneObjectMoveEnd as their callback, and then either triggered or started, so
        /// they count only when they report.
        /// </summary>
        protected void activeObjectInner(Object obj, IFightPlayer player, bool skip = false, bool visualCtrl = false)
        {
            if (obj == null)
            {
                // Null entries count as complete immediately, so a null in the list cannot stall
                // the trigger.
                if (!m_completeObjectList.Contains(obj))
                {
                    // Contains(null) is never true because null is never added, so each null entry
                    // adds a distinct placeholder; two nulls therefore add two entries.
                    m_completeObjectList.Add(new object());
                }
                return;
            }
            if (obj is GameObject)
            {
                (obj as GameObject).SetActive(true);
                if (!m_completeObjectList.Contains(obj))
                {
                    m_completeObjectList.Add(obj);
                }
            }
            else if (obj is SceneObject)
            {
                (obj as SceneObject).show();
                (obj as SceneObject).setMotionCompleteCallback(onSceneObjectMoveEnd);
                // reverse is an inherited member not shown in this file.
                if (obj is SceneTriggerActionObject)
                {
                    (obj as SceneTriggerActionObject).activeTrigger(player, skip);
                }
                else
                {
                    (obj as SceneObject).startMotion(reverse, skip);
                }
            }
            else if (obj is Animation)
            {
                // The flag is true only for Animations resolved from a listed GameObject, so only
                // those have their GameObject activated along with the play.
                if (visualCtrl)
                {
                    (obj as Animation).gameObject.SetActive(true);
                }
                (obj as Animation).Play();
                if (!m_completeObjectList.Contains(obj))
                {
                    m_completeObjectList.Add(obj);
                }
            }
            else
            {
                if (!m_completeObjectList.Contains(obj))
                {
                    m_completeObjectList.Add(obj);
                }
            }
        }
        /// <summary>
        /// Non-trigger SceneObjects have their callback removed and their motion stopped, then
        /// count as done at once. Nested triggers count only when they report back through
        /// onSceneObjectMoveEnd.
        /// </summary>
        protected void deactiveObjectInner(Object obj, bool visualCtrl = false)
        {
            if (obj == null)
            {
                if (!m_completeObjectList.Contains(obj))
                {
                    m_completeObjectList.Add(new object());
                }
                return;
            }
            if (obj is GameObject)
            {
                (obj as GameObject).SetActive(false);
                if (!m_completeObjectList.Contains(obj))
                {
                    m_completeObjectList.Add(obj);
                }
            }
            else if (obj is SceneObject)
            {
                if (obj is SceneTriggerActionObject)
                {
                    (obj as SceneTriggerActionObject).setMotionCompleteCallback(onSceneObjectMoveEnd);
                    (obj as SceneTriggerActionObject).deactiveTrigger();
                }
                else
                {
                    (obj as SceneObject).setMotionCompleteCallback(null);
                    (obj as SceneObject).stopMotion();
                    if (!m_completeObjectList.Contains(obj))
                    {
                        m_completeObjectList.Add(obj);
                    }
                }
            }
            else if (obj is Animation)
            {
                (obj as Animation).Stop();
                // An Animation listed directly, with its flag false, is stopped but keeps its
                // GameObject active.
                if (visualCtrl)
                {
                    (obj as Animation).gameObject.SetActive(false);
                }
                if (!m_completeObjectList.Contains(obj))
                {
                    m_completeObjectList.Add(obj);
                }
            }
            else
            {
                if (!m_completeObjectList.Contains(obj))
                {
                    m_completeObjectList.Add(obj);
                }
            }
        }

        /// <summary>
        /// Completion needs one entry per real object plus the transition-start key when
        /// isTransitionStart; for example 3 objects with a transition need 4.
        /// </summary>
        protected void processActionEnd(bool skip = false)
        {
            int count = 0;

            count = m_realObjectList.Count;
            if (isTransitionStart)
            {
                count++;
            }
            // The comparison is >= rather than ==, because stray reports can make the list longer
            // than the required count.
            if (m_completeObjectList.Count >= count)
            {
                // Restores control before the callback runs, so the callback already sees players
                // with control back.
                if (isTransitionEnd)
                {
                    enableAllPlayersControl();
                }
                if (m_completeCallback != null)
                {
                    // The callback is cleared before it runs so a reentrant call cannot fire it
                    // twice.
                    UIStatic.UIDelegate<SceneObjectTriggerPoint, object> callback = m_completeCallback;
                    m_completeCallback = null;
                    callback(this, m_triggerParam);
                }
                // Clearing the list means reports that arrive after this point start a fresh count
                // toward the next completion.
                m_completeObjectList.Clear();

                // Reports completion to the battle controller using this trigger's id; the layout
                // goal is tried first by id and then by point name.
                ApplicationControllerCenter.getInstance().battleApplicationController().addTriggerActionComplete(m_triggerPlayer, id);

                // 尝试触发目标完成通知
                // 后期如果不靠解析剧情文件确定currentCopyPartMainlineTaskId，则如下所见先靠ID再靠名
                if (!ApplicationControllerCenter.getInstance().terrainApplicationController().tryFinishLayoutGoalByTrigger(id))
                {
                    // 触发点没有唯一ID但有唯一名，因此可以先靠ID尝试再靠名尝试
                    ApplicationControllerCenter.getInstance().terrainApplicationController().tryFinishLayoutGoalByTrigger(getPointName());
                }

                // 弹框提示
                if (!skip)
                {
                    // endUITrigger and endUITriggers are inherited; the end prompt, like the start
                    // prompt, is suppressed when the activation was skipped.
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger(endUITriggers, endUITrigger, null, null, false);
                }

                // 发送广播
                if (!string.IsNullOrEmpty(endNotification))
                {
                    // Broadcast only when an end notification name is configured.
                    ApplicationFacade.getInstance().SendNotification(endNotification);
                }
                m_triggerPlayer = null;

                // 关闭音效
                if (!skip)
                {
                    TriggerManager.instance.processEndTriggerAudio(this);
                }
            }
        }

        protected void onTransitionStartBegin()
        {
            listen();
        }
        /// <summary>
        /// Stops polling, adds the transition key only once, and rechecks completion with the
        /// stored skip flag.
        /// </summary>
        protected void onTransitionStartComplete()
        {
            unlisten();
            if (!m_completeObjectList.Contains(KEY_TRANSITION_START))
            {
                m_completeObjectList.Add(KEY_TRANSITION_START);
            }
            processActionEnd(m_skip);
        }
        /// <summary>
        /// Turns AI on, releases the local player's lock held under KEY_TRANSITION_START, and then
        /// re-enables the other team players.
        /// </summary>
        protected void enableAllPlayersControl()
        {
            ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(true);
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().tryEnableOrDisablePlayerControl(KEY_TRANSITION_START, true, false, false, true);
            // 有些操作（大招冲刺）结束之后主角有可能会被放开控制，因此这里需要增加判定
            setAllPlayersControlState(true, false, true);
        }
        /// <summary>
        /// Called when a transition start completes in team battle types. Both AI and the local
        /// player lock stay off until enableAllPlayersControl runs, which completion does for an
        /// isTransitionEnd trigger.
        /// </summary>
        protected void disableAllPlayersControl()
        {
            ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().tryEnableOrDisablePlayerControl(KEY_TRANSITION_START, false, false, false, true);
            // 有些操作（大招冲刺）结束之后主角有可能会被放开控制，因此这里需要增加判定
            setAllPlayersControlState(false, true, true);
        }
        /// <summary>
        /// Does anything only in the three team battle types. Null and missile entries are skipped.
        /// Player-type roles other than the local uid get key control toggled and an optional key
        /// reset, and every remaining entry with an AI script has its AI state reset.
        /// </summary>
        protected void setAllPlayersControlState(bool bEnable, bool bResetKeyState, bool bResetAIState)
        {
            // 获取BattleApplicationController中的currentBattleType,如果是pve，则禁止所有操作
            BattleStateDefine.BattleType currBattleType = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();
            // Only team battle types change other players' control; other types change nothing
            // here.
            if (currBattleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE ||
                currBattleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE ||
                currBattleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG)
            {
                //检测所有小队成员的操控， 逐一禁止
                List<IPlayer> l_allPlayers = ApplicationControllerCenter.getInstance().battleApplicationController().getAllPlayer();
                IPlayer l_player;
                IAIBase l_playerAI;
                for (int i = l_allPlayers.Count, icnt = 0; icnt < i; icnt++)
                {
                    l_player = l_allPlayers[icnt];
                    if (l_player == null)
                    {
                        continue;
                    }
                    // Missile entries are skipped before any fighter is touched, so they get
                    // neither a control change nor an AI reset.
                    if (l_player.getRoleData().getType() == RoleData.RoleType.TYPE_MISSILE)
                    {
                        continue;
                    }
                    // MY_UID目前的行为不需要关闭
                    if (l_player.getRoleData().getType() == RoleData.RoleType.TYPE_PLAYER && l_player.getRoleData().uniqueID != GameCommonInfo.MY_UID)
                    {
                        if (bEnable)
                        {
                            l_player.getFighter().enableKeyControl(true);
                        }
                        else
                        {
                            l_player.getFighter().disableKeyControl(true);
                        }
                        if (bResetKeyState)
                        {
                            l_player.getFighter().resetKeyState();
                        }
                    }
                    l_playerAI = l_player.getFighter().getAIScript();
                    if (l_playerAI != null)
                    {
                        l_playerAI.ResetAIState();
                    }
                }
            }
        }

        protected void listen()
        {
            if (m_listening)
            {
                return;
            }
            m_listening = true;
            GlobalTimer.getInstance().addGlobalTimerEventListener(this);
        }
        protected void unlisten()
        {
            if(!m_listening)
            {
                return;
            }
            m_listening = false;
            GlobalTimer.getInstance().removeGlobalTimerEventListener(this);
        }

        /// <summary>
        /// Polled every global timer tick until no player is in big-skill mode; the transition
        /// start then completes and listening stops.
        /// </summary>
        public bool onGlobalTimerEvent(GlobalTimerParam param)
        {
            // If isTransitionStart has been turned off while the listener is registered, the
            // listener removes itself.
            if (isTransitionStart)
            {
                BattleStateDefine.BattleType currBattleType = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();
                // For team battle types, waiting ends when no member is in big-skill mode, and
                // control of all players is disabled at that moment.
                if (currBattleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE ||
                    currBattleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE || 
                    currBattleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG )
                {
                    // Team模式(目前只可能单人)
                    if (!checkAllPlayerBigSkillMode())
                    {
                        disableAllPlayersControl();
                        onTransitionStartComplete();
                    }
                }
                else if (currBattleType == BattleStateDefine.BattleType.BATTLE_TYPE_SINGLE_COPY)
                {
                    if (!checkMyPlayerBigSkillMode())
                    {
                        onTransitionStartComplete();
                    }
                }
            }
            else
            {
                unlisten();
            }
            // Listener removal is done through unlisten, not the return value.
            return false;
        }
        protected bool checkAllPlayerBigSkillMode()
        {
            // A null list or one with at most one member falls back to checking only the local
            // player.
            List<com.bridano.v2.copy.TeamMemberInfo> teamList = ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberList();
            // 如果只有一个人则使用现有的单人checkMyPlayerBigSkillMode函数
            if (teamList == null || teamList.Count <= 1)
            {
                return checkMyPlayerBigSkillMode();
            }

            // Despite the name, this is true when any member is in big-skill mode, which makes the
            // timer keep waiting.
            bool isMemberAllInSkillMode = false;
            IPlayer l_player = null;
            for (int i = teamList.Count, icnt = 0; icnt < i; icnt++)
            {
                // Missing members and players not found by id are skipped, so they never keep the
                // wait going.
                if (teamList[icnt] == null)
                {
                    continue;
                }
                l_player = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(teamList[icnt].charid);
                if (l_player == null)
                {
                    continue;
                }
                if (checkPlayerBigSkillMode(l_player))
                {
                    isMemberAllInSkillMode = true;
                }
            }
            return isMemberAllInSkillMode;
        }
        protected bool checkMyPlayerBigSkillMode()
        {
            // Passes the local player to checkPlayerBigSkillMode, so that player must exist
            // whenever this is called.
            return checkPlayerBigSkillMode(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer());
        }
        protected bool checkPlayerBigSkillMode(IPlayer player)
        {
            // The player must be non-null; a missing player would throw here.
            if (player.getFighter().getPlayerDataMediator().getBigSkillMode())
            {
                return true;
            }
            return false;
        }
    }
}
