/*
 * Runs a scripted sequence when a qualifying player triggers the object: a start animation, an
 * optional target animation and an end animation, then drop and damage handling, and optionally a
 * disable animation that hides the object. setState drives this as a state machine. Each Ready
 * handler switches to its working state and starts a tween and possibly a camera. The next Ready
 * state follows at once or from onUITweenWrapperComplete or onTriggerCameraComplete, and whichever
 * of animation and camera finishes last advances it. deactiveTrigger ends a run in None, or in the
 * terminal Finished state when disabledIfFinished is set.
 */
using System;
using UnityEngine;

namespace CyviDor
{
    // 已废弃
    [Obsolete("no longer maintenance")]
    public class SceneTriggerActionObject : SceneTriggerControlObject
    {
        public enum ObjectTriggerState
        {
            None = 0,                   // 未触发状态
            StartReady,                 // 触发之初状态，初始化
            Start,                      // 触发之初
            IngReady,                   // 触发过程状态，初始化
            Ing,                        // 触发过程
            IngEndReady,                // 触发过程结束状态，初始化
            IngEnd,                     // 触发过程结束
            EndReady,                   // 触发结束状态，初始化
            End,                        // 触发结束
            FinishReady,                // 完成状态，初始化
            Finished,                   // 完成(包含动画，不包含镜头移动)
        }

        /// <summary>
        /// Passed as tween parameters so that onUITweenWrapperComplete can tell which step
        /// finished.
        /// </summary>
        public static string KEY_START = "start";
        public static string KEY_END = "end";
        public static string KEY_DISABLED = "disabled";
        public static string KEY_TARGET = "target";

        public bool triggerSelf = false;                // 是否可以被自己触发
        public bool canBreak = false;                   // 是否可以中断之前的行为

        public bool judgeRoleSelf = false;              // 是否只有我自己能触发
        public bool judgeRoleType = false;              // 是否会判断触发触发人的类型，针对可触发目标
        public RoleData.RoleType roleType = RoleData.RoleType.TYPE_MONSTER;                     // 触发人类型
        public bool judgeRoleSubType = false;           // 是否会判断触发触发人的类型，针对可触发目标
        public CopyItemConfig.ItemSubType roleSubType;                      // 触发人类型
        public int triggerGroup = -1;                   // -1:单个状态  0: A组   1：B组

        public SceneConfigEnums.ObjectTriggerRange triggerRange;            // 空间触发状态
        public int rangeGroupId;                        // 如果是组内玩家，则为指定组别号(-1:未指定，有且仅有2个组 0---单个模式 1---A组 2---B组)
        public SceneConfigEnums.ObjectTriggerType triggerType;              // 动作执行状态
        public string startAnimationScript = string.Empty;                  // 执行前动画

        public SceneCameraTriggerPoint startCameraTrigger = null;           // 执行前镜头触发器

        public GameObject target = null;                            // 目标对象
        public string targetAnimationScript = string.Empty;                 // 执行中动画

        public SceneCameraTriggerPoint targetCameraTrigger = null;          // 执行中镜头触发器

        public string endAnimationScript = string.Empty;                    // 执行后动画

        public SceneCameraTriggerPoint endCameraTrigger = null;             // 执行后镜头触发器

        public bool disabledIfFinished = false;                             // 动作是否结束后消失
        public string disabledAnimationScript;                              // 消失后动画
        public SceneCameraTriggerPoint disabledCameraTrigger = null;        // 消失后镜头触发器

        public bool dropSilenced;

        // 执行伤血
        public SceneConfigEnums.ObjectDamageType damageType;                // 伤害类型
        public int damage = 0;                                      // 伤害值
        public float damagePercent = 0f;                            // 伤害百分比

        // 运行时状态信息
        protected bool m_triggering = false;
        /// <summary>
        /// The player who started the current run; it is the damage target for WhoTriggered and is
        /// cleared by deactiveTrigger.
        /// </summary>
        protected IFightPlayer m_triggerPlayer = null;
        /// <summary>
        /// Ready values are transient: setState stores one and its handler immediately replaces it
        /// with the matching working state.
        /// </summary>
        protected ObjectTriggerState m_state = ObjectTriggerState.None;
        /// <summary>
        /// m_waitCamera and m_animationPlaying mark the two parallel completions a step may be
        /// waiting on.
        /// </summary>
        protected bool m_waitCamera = false;
        protected bool m_animationPlaying = false;

        #region IFightObject
        public override SceneObject.MotionType motionType
        {
            get
            {
                return MotionType.None;
            }
        }

        protected override void onStartMotionInner(bool reverse = false, bool skip = false)
        {
        }

        protected override void onStopMotionInner()
        {
        }

        protected override void onClearMotionInner()
        {
        }
        #endregion

        #region ISceneTriggerObject
        /// <summary>
        /// With triggerSelf, a player merely coming close starts the sequence, subject to the same
        /// checks in activeTrigger.
        /// </summary>
        protected override void onAddClosePlayer(IFightPlayer player)
        {
            base.onAddClosePlayer(player);

            // 检查是否会被自己无条件触发
            if (triggerSelf)
            {
                activeTrigger(player);
            }
        }
        #endregion

        #region IActionTrigger
        /// <summary>
        /// Checks run in order: Finished is terminal, then the local-only and role filters apply,
        /// then an already running sequence is either kept or interrupted depending on canBreak.
        /// </summary>
        public void activeTrigger(IFightPlayer player, bool skip = false)
        {
            if (m_state == ObjectTriggerState.Finished)
            {
                // 已经完成了
                return;
            }

            //固定为本地玩家触发
            if (judgeRoleSelf && player.getID() != GameCommonInfo.MY_UID)
            {
                return;
            }

            if (!canTriggerRole(player.getPlayerData().getType(), player.getPlayerData().getSubType(), player.getPlayerData().groupID))
            {
                return;
            }

            if (m_triggering)
            {
                // 正在触发
                if (!canBreak)
                {
                    // 不允许中断
                    return;
                }

                // 进行触发中断
                deactiveTrigger();
            }

            // The skip path plays every step at once with skip set and ends through
            // deactiveTrigger without recording the player.
            if (skip)
            {
                m_triggering = true;
                processSkipTrigger();
            }
            else
            {
                // 开始进行触发
                m_triggering = true;
                m_waitCamera = false;
                m_animationPlaying = false;
                m_triggerPlayer = player;
                // setState runs the first handler synchronously, so steps with no animation or
                // camera may cascade further within this call.
                setState(ObjectTriggerState.StartReady);
            }
        }

        /// <summary>
        /// Returns at once when no run is active, so repeated calls have no effect.
        /// </summary>
        public void deactiveTrigger()
        {
            if (!m_triggering)
            {
                // 不是在触发中
                return;
            }

            m_triggerPlayer = null;
            // Clears both close-player lists and detaches from the trigger area before hiding and
            // marking Finished, which activeTrigger treats as terminal.
            if (disabledIfFinished)
            {
                // 触发结束后隐藏
                m_closePlayers.Clear();
                m_removeClosePlayers.Clear();
                if (triggerArea != null)
                {
                    triggerArea.removeListener(this);
                }
                hide();
                m_state = ObjectTriggerState.Finished;
            }
            else
            {
                // 执行结束后仍保留
                m_state = ObjectTriggerState.None;
            }

            m_waitCamera = false;
            m_animationPlaying = false;
            m_triggering = false;
            // Reached on both outcomes, including runs interrupted through canBreak.
            onMotionComplete();
        }

        /// <summary>
        /// Each filter applies only when enabled. triggerGroup -1 accepts every group, while
        /// triggerGroup 0 rejects a player in group 1.
        /// </summary>
        public bool canTriggerRole(RoleData.RoleType rType, CopyItemConfig.ItemSubType rSubType, int rGroup)
        {
            if (judgeRoleType && roleType != rType)
            {
                return false;
            }

            if (judgeRoleSubType && roleSubType != rSubType)
            {
                return false;
            }

            // 是否可以被特定组触发
            if (triggerGroup != -1 && triggerGroup != rGroup)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region SceneTriggerActionObject
        /// <summary>
        /// Only the Animation trigger type has a working step; any other type goes straight to
        /// IngEndReady.
        /// </summary>
        protected void processTrigger()
        {
            switch (triggerType)
            {
            case SceneConfigEnums.ObjectTriggerType.Animation:
                processAnimationPlay(target, targetAnimationScript, KEY_TARGET, targetCameraTrigger, ObjectTriggerState.IngEndReady);
                break;
            default:
                setState(ObjectTriggerState.IngEndReady);
                break;
            }
        }

        protected void processSkipTrigger()
        {
            // Here every step plays on target, while the normal path plays the start, end and
            // disabled steps on realTarget.
            processAnimationPlay(target, startAnimationScript, KEY_START, startCameraTrigger, ObjectTriggerState.IngReady, true);

            switch (triggerType)
            {
            case SceneConfigEnums.ObjectTriggerType.Animation:
                processAnimationPlay(target, targetAnimationScript, KEY_TARGET, targetCameraTrigger, ObjectTriggerState.IngEndReady, true);
                break;
            }

            processAnimationPlay(target, endAnimationScript, KEY_END, endCameraTrigger, ObjectTriggerState.EndReady, true);
            if (disabledIfFinished)
            {
                processAnimationPlay(target, disabledAnimationScript, KEY_DISABLED, disabledCameraTrigger, ObjectTriggerState.FinishReady, true);
            }
            deactiveTrigger();
        }

        protected bool playAnimation(GameObject target, string animationScript, string key, bool skip = false)
        {
            // Returning false tells processAnimationPlay that no tween will report completion.
            if (target == null || string.IsNullOrEmpty(animationScript))
            {
                return false;
            }

            m_animationPlaying = true;
            UITweenHelper.instance.startTween(target, animationScript, null, null, null, true, false, key, this, null, false, UITweenDefines.RecycleType.Dont, skip, false);
            return true;
        }

        protected void onTriggerCameraComplete(SceneCameraTriggerPoint point, object param, bool success)
        {
            m_waitCamera = false;
            // The tween completion advances the step instead, because it will find m_waitCamera
            // already false.
            if (m_animationPlaying)
            {
                // 还有动画执行
                return;
            }

            // The finished camera point identifies the step; a point that matches none of the four
            // leaves the state unchanged.
            if (point == startCameraTrigger)
            {
                // 执行前镜头完成
                setState(ObjectTriggerState.IngReady);
            }
            else if (point == targetCameraTrigger)
            {
                // 执行镜头完成
                setState(ObjectTriggerState.IngEndReady);
            }
            else if (point == endCameraTrigger)
            {
                // 执行后镜头完成
                setState(ObjectTriggerState.EndReady);
            }
            else if (point == disabledCameraTrigger)
            {
                // 消失后镜头完成
                setState(ObjectTriggerState.FinishReady);
            }
        }

        protected void processDrop()
        {
        }

        protected void processDamage()
        {
            // Damage type 0 turns damage off entirely.
            if (damageType == 0)
            {
                return;
            }

            switch (triggerRange)
            {
            case SceneConfigEnums.ObjectTriggerRange.WhoTriggered:
                {
                    // 处理触发者伤害
                    processPlayerDamage(m_triggerPlayer);
                    break;
                }
            case SceneConfigEnums.ObjectTriggerRange.EveryoneClose:
                {
                    // 范围内所有人均收到伤害
                    int length = m_closePlayers.Count;
                    for (int i = 0; i < length; i++)
                    {
                        processPlayerDamage(m_closePlayers[i]);
                    }
                    break;
                }
            case SceneConfigEnums.ObjectTriggerRange.GroupMember:
                {
                    // 范围内指定分组的玩家会受到伤害
                    if (rangeGroupId != -1)
                    {
                        int length = m_closePlayers.Count;
                        int groupID = 0;
                        for (int i = 0; i < length; i++)
                        {
                            groupID = m_closePlayers[i].getPlayerData().groupID;
                            // rangeGroupId 3 matches any nonzero group: with close players in
                            // groups 0, 1 and 2, only groups 1 and 2 are hit.
                            if (groupID == rangeGroupId || (groupID != 0 && rangeGroupId == 3))
                            {
                                processPlayerDamage(m_closePlayers[i]);
                            }
                        }
                    }

                    break;
                }
            }
        }

        protected void processPlayerDamage(IFightPlayer player)
        {
            if (player == null)
            {
                return;
            }

            // The amount is added to current HP, so a negative value lowers it. HP 100 with damage
            // -30 becomes 70; Percent with max HP 200 and -0.1 adds -20.
            if (damageType == SceneConfigEnums.ObjectDamageType.Value)
            {
                player.getPlayerData().setCurrentHP(player.getPlayerData().getCurrentHP() + damage);
            }
            else if (damageType == SceneConfigEnums.ObjectDamageType.Percent)
            {
                player.getPlayerData().setCurrentHP(player.getPlayerData().getCurrentHP() + player.getPlayerData().getHP() * damagePercent);
            }

            // The hit reaction is sent to each damaged player regardless of the amount.
            BeAttackAction act = new BeAttackAction();
            act.beAttackState = 256u;
            player.doAction(act);
        }

        protected void processAnimationPlay(GameObject go, string script, string key, SceneCameraTriggerPoint cameraTrigger, ObjectTriggerState endState, bool skip = false)
        {
            bool directSkip = false;
            // Only Common-type camera triggers are fired and waited on here.
            m_waitCamera = cameraTrigger != null && cameraTrigger.cameraTriggerType == SceneConfigEnums.CameraTriggerCondition.Common;
            if (!playAnimation(go, script, key, skip))
            {
                // The step is skipped only when neither an animation nor a camera is pending;
                // otherwise a completion callback advances it.
                directSkip = !m_waitCamera;
            }

            if (m_waitCamera)
            {
                // 动作并行，触发镜头
                cameraTrigger.addTriggerCount();
                TriggerCamera.instance.trigger(cameraTrigger, null, onTriggerCameraComplete, skip);
            }

            if (directSkip)
            {
                // 跳过当前步骤
                setState(endState);
            }
            // 否则等待动画或镜头结束
        }

        protected void processStartReadyState()
        {
            m_state = ObjectTriggerState.Start;

            // 处理准备阶段动作
            processAnimationPlay(realTarget, startAnimationScript, KEY_START, startCameraTrigger, ObjectTriggerState.IngReady);
        }

        protected void processIngReadyState()
        {
            m_state = ObjectTriggerState.Ing;

            // 处理准备动作
            processTrigger();
        }

        protected void processIngEndReadyState()
        {
            m_state = ObjectTriggerState.IngEnd;

            // 处理准备结束动作
            processAnimationPlay(realTarget, endAnimationScript, KEY_END, endCameraTrigger, ObjectTriggerState.EndReady);
        }

        protected void processEndReadyState()
        {
            m_state = ObjectTriggerState.End;
            // The flag is raised while processDamage walks m_closePlayers, and
            // processRemovePlayers runs only after it is lowered.
            m_isExecuting = true;

            // 处理出现动作
            processDrop();

            // 处理伤害
            processDamage();

            m_isExecuting = false;
            processRemovePlayers();

            // 检查是否需要消失
            if (disabledIfFinished)
            {
                // 隐藏阶段动作
                processAnimationPlay(realTarget, disabledAnimationScript, KEY_DISABLED, disabledCameraTrigger, ObjectTriggerState.FinishReady);
            }
            else
            {
                // Clears any camera flag left over from the end step before moving straight to
                // FinishReady.
                m_waitCamera = false;
                setState(ObjectTriggerState.FinishReady);
            }
        }

        protected void processFinishReadyState()
        {
            deactiveTrigger();
        }

        /// <summary>
        /// Setting the current value again does nothing. Otherwise a Ready value runs its handler
        /// at once, and working values are only stored.
        /// </summary>
        protected void setState(ObjectTriggerState value)
        {
            if (m_state == value)
            {
                return;
            }

            m_state = value;
            switch (value)
            {
            case ObjectTriggerState.StartReady:
                {
                    // 处理准备阶段
                    processStartReadyState();
                    break;
                }
            case ObjectTriggerState.IngReady:
                {
                    // 处理触发阶段
                    processIngReadyState();
                    break;
                }
            case ObjectTriggerState.IngEndReady:
                {
                    // 处理接近结束阶段
                    processIngEndReadyState();
                    break;
                }
            case ObjectTriggerState.EndReady:
                {
                    // 处理结束阶段
                    processEndReadyState();
                    break;
                }
            case ObjectTriggerState.FinishReady:
                {
                    // 处理完成阶段
                    processFinishReadyState();
                    break;
                }
            }
        }
        #endregion

        #region IUITweenEventListener
        /// <summary>
        /// Advances only when no camera is pending; if one is, onTriggerCameraComplete advances the
        /// step once the camera ends.
        /// </summary>
        public override void onUITweenWrapperComplete(IUITweenWrapper tween)
        {
            m_animationPlaying = false;
            if (m_waitCamera)
            {
                // 仍在播放镜头
                return;
            }

            // The key set by playAnimation identifies which step's tween ended.
            string key = (string)tween.getParam();

            if (key == KEY_TARGET)
            {
                // 执行动画全部播放完成
                setState(ObjectTriggerState.IngEndReady);
            }
            else
            if (key == KEY_START)
            {
                // 执行前动画播放完成
                setState(ObjectTriggerState.IngReady);
            }
            else
            if (key == KEY_END)
            {
                // 执行后动画播放完成
                setState(ObjectTriggerState.EndReady);
            }
            else
            if (key == KEY_DISABLED)
            {
                // 消失动画播放完成
                setState(ObjectTriggerState.FinishReady);
            }
        }
        #endregion
    }
}
