/*
 * Handles scene triggers and timed stat effects for the player. Enter and leave events go to the
 * object and system trigger handlers, which by the point's mode either fire at once or track
 * players on the point and fire when enough have entered or the last has left. When a fired object
 * trigger ends, or a system trigger runs, follow-up triggers are queued in the data mediator;
 * processImmediateWaitTrigger later drains them, then a pending end move, then one immediate
 * action trigger. Action triggers waiting for a key go through processWaitTrigger, and timed HP,
 * MP and SP effects are applied with cooldowns and clamping.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.bridano.v2.enm;

namespace CyviDor
{
	//派生的玩家，主要思想是分块，把一块事物的方法抽象出来，在派生类中调用，这样非常清晰
    public partial class SGamePlayer : IPlayerSpriteEventListener, IPlayerSpriteFollowEventListener, IVirtualKeyEventListener, ISkillAttackEventReceiver,
                               IPlayerParamsControlEventListener, IPlayerStateChangeEventListener, IFightActionEventListener, IFightPlayer, IMoveBoundProvider
    {
        //场景物体触发器
        protected void processSceneObjectTrigger(SceneObjectTriggerPoint point, bool start, bool forced = false)
        {
            // A null point is ignored for both enter and leave.
            if (null == point)
            {
                return;
            }

            // start is true for entering the point and false for leaving it.
            if (start)
            {
                // All-enter points fire only when the point reports enough players; the
                // short-circuit means the player is added only after the condition passes, and
                // firing needs addPlayer to return true.
                if (point.executeOnAllEnter)
                {
                    if (judgeTriggerCondition(point, forced) && point.addPlayer(this) && point.hasEnoughPlayers()) //point.addPlayer(this)将玩家添加到集合
                    {
                        processSceneObjectTriggerStartInner(point, forced,false); //开始触发
                    }
                }
                else if (!point.executeOnLeave)
                {
                    // A plain point fires as soon as the condition holds on entering.
                    if (judgeTriggerCondition(point, forced))
                    {
                        processSceneObjectTriggerStartInner(point, forced);
                    }
                }
                else   //退出场景物体的trigger触发
                {
                    // Leave-executed points are remembered so they run on leaving; for all-leave
                    // points the player is also registered so the last one out can be found.
                    addLeaveExecuteTrigger(point);
                    if (point.executeOnAllLeave && judgeTriggerCondition(point, forced))
                    {
                        point.addPlayer(this);
                    }
                }
            }
            else
            {
                // Leaving an all-enter point only unregisters the player; it runs no end action.
                if (point.executeOnAllEnter)
                {
                    if (judgeTriggerCondition(point, forced))
                    {
                        point.removePlayer(this); //从集合中删除玩家
                    }
                }
                else if (point.executeOnLeave)
                {
                    removeLeaveExecuteTrigger(point);
                    if (judgeTriggerCondition(point, forced))
                    {
                        point.removePlayer(this);
                        // Fires on leaving unless it waits for everyone; example: with two players
                        // on an all-leave point, the first to leave sees hasPlayer() true and
                        // nothing runs, the second fires it.
                        if (!point.executeOnAllLeave || !point.hasPlayer())
                        {
                            processSceneObjectTriggerStartInner(point, forced);
                        }
                    }
                }
                else
                {
                    // Points that fired on enter get their end handling on leave.
                    processSceneObjectTriggerEndInner(point, forced);
                }
            }
        }

        //触发SceneObject,激活关联的activeObjects
        protected void processSceneObjectTriggerStartInner(SceneObjectTriggerPoint point, bool forced = false, bool syncForced = false)
        {
            // syncForced skips counting, so a forced sync does not use up trigger count.
            if (!syncForced)
            {
                point.addTriggerCount();
            }

            // activate chooses between turning the linked objects on or off; both paths pass
            // onObjectTriggerEnd so follow-up triggers can be queued when the object finishes.
            if (point.activate)
            {
                point.activeObject(this, false, onObjectTriggerEnd, syncForced);
                // The achievement is raised only on activation and only for a positive id.
                if (point.achievementId > 0)
                {
                    SceneAchievementPoint.triggerAchieve(point.achievementId);
                }
            }
            else
            {
                point.deactiveObject(this, false, onObjectTriggerEnd, syncForced);
            }
        }

        //触发SceneObject
        //trigger定义，如果执行结束要关闭SceneObject并不处理当前可存在的触发器，则可以通过此trigger外加nextTrigger来实现打开再关闭的操作，触发机制中只记录触发次数为2就能处理
        protected void processSceneObjectTriggerEndInner(SceneObjectTriggerPoint point, bool forced = false, bool syncForced = false)
        {
            // Without syncForced, the end runs only for activating points that deactivate on leave
            // and whose role rules accept this player, and then it is counted; with syncForced all
            // checks and the count are skipped.
            if (!syncForced)
            {
                if (!point.activate)
                {
                    return;
                }
                if (!point.deactiveOnLeave)
                {
                    return;
                }
                if (!point.canTriggerRole(m_playerData.getType(), m_playerData.getSubType(), m_playerData.groupID, m_playerData.subGroupID))
                {
                    return;
                }
                point.addTriggerCount();
            }
            // Passes no callback, so ending a point queues no follow-up triggers.
            point.deactiveObject(this ,false, null, null);   //借用了机制
        }

        protected void onObjectTriggerEnd(SceneObjectTriggerPoint point, object param)
        {
            // param must be a boxed bool; follow-up triggers are queued only when it is false, the
            // single next trigger first and then the point's whole next list.
            if (null != point && !(bool)param)
            {
                m_dataMediator.increaseNextTriggerCounter();
                m_dataMediator.addNextTrigger(point.nextTrigger, point.nextExecuteImmediately, point.nextIgnoreJudgeRoles);
                m_dataMediator.addNextTriggerList(point.getNextTriggerList(), true, true); //把该trigger点下的所有触发点添加进去
            }
        }

        //场景系统触发器
        protected void processSceneSystemTrigger(SceneSystemTriggerPoint point, bool start, bool forced = false)
        {
            if (null == point)
            {
                return;
            }

            if (start)
            {
                if (point.executeOnAllEnter)
                {
                    if (judgeTriggerCondition(point, forced) && point.addPlayer(this) && point.hasEnoughPlayers())
                    {
                        // Same mode handling as the object trigger, but the action is the system
                        // trigger run.
                        processSceneSystemTriggerInner(point);
                    }
                }
                else if (!point.executeOnLeave)
                {
                    if (judgeTriggerCondition(point, forced))
                    {
                        processSceneSystemTriggerInner(point);
                    }
                }
                else
                {
                    addLeaveExecuteTrigger(point);
                    if (point.executeOnAllLeave && judgeTriggerCondition(point, forced))
                    {
                        point.addPlayer(this);
                    }
                }
            }
            else
            {
                // Unlike the object trigger, leaving a plain system point does nothing.
                if (point.executeOnAllEnter)
                {
                    if (judgeTriggerCondition(point, forced))
                    {
                        point.removePlayer(this);
                    }
                }
                else if (point.executeOnLeave)
                {
                    removeLeaveExecuteTrigger(point);
                    if (judgeTriggerCondition(point, forced))
                    {
                        point.removePlayer(this);
                        if (!point.executeOnAllLeave || !point.hasPlayer())
                        {
                            processSceneSystemTriggerInner(point);
                        }
                    }
                }
            }
        }

        protected void processSceneSystemTriggerInner(SceneSystemTriggerPoint point, bool syncForced = false)
        {
            // With syncForced the run is neither counted nor followed by queued next triggers;
            // only the system action itself runs.
            if (!syncForced)
            {
                point.addTriggerCount();
            }
            if (!syncForced)
            {
                //点击场景物品后的场景动作变化
                m_dataMediator.increaseNextTriggerCounter();
                m_dataMediator.addNextTrigger(point.nextTrigger, point.nextExecuteImmediately, point.nextIgnoreJudgeRoles);
                m_dataMediator.addNextTriggerList(point.getNextTriggerList(), true, true);
            }

            // DestroyPart is the only type handled here; intParam names the scene part, and a
            // negative value destroys nothing.
            switch (point.systemTriggerType)
            {
                case SceneConfigEnums.SystemTriggerType.DestroyPart:
                    if (point.intParam >= 0)
                    {
                        ApplicationControllerCenter.getInstance()
                            .terrainApplicationController()
                            .tryDestroyScenePart(point.intParam);
                    }
                    break;
            }
        }

        protected void activeSlideMove(SceneSlideStateTriggerConfig config)
        {
            // Only acts when the config was newly added as a slide user, so a repeated activation
            // does not forbid keys twice.
            if (m_dataMediator.addSlideUser(config))
            {
                if (config.forbiddenKeys.Count > 0)
                {
                    int iKeyCount = config.forbiddenKeys.Count;
                    for (int i = 0; i < iKeyCount; i++)
                    {
                        addForbiddenKey(config.forbiddenKeys[i]);
                        // A key counts as held when all its bits are set in the pressed mask;
                        // example: pressed 0b0110 and key 0b0010 give 0b0010, so a key-up is sent
                        // and the key does not stay pressed while forbidden.
                        if ((m_pressedKeyCodes & config.forbiddenKeys[i]) ==
                            config.forbiddenKeys[i])
                        {
                            notifyUserKeyUp(config.forbiddenKeys[i], false);
                        }
                    }
                }
            }
        }

        protected void deactiveSlideMove(SceneSlideStateTriggerConfig config)
        {
            // Only acts when the config was actually removed as a slide user.
            if (m_dataMediator.removeSlideUser(config))
            {
                if (config.forbiddenKeys.Count > 0)
                {
                    int iKeyCount = config.forbiddenKeys.Count;
                    for (int i = 0; i < iKeyCount; i++)
                    {
                        // A key stays forbidden while another active slide config still forbids
                        // it.
                        if (!m_dataMediator.containsSlideForbiddenKey(config.forbiddenKeys[i]))
                        {
                            removeForbiddenKey(config.forbiddenKeys[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the behavior parameters for an action trigger point. When the point is reversed,
        /// start and end swap: the config's end transform, move transform, curves and locate flag
        /// feed the start, and the start ones feed the end. A missing start transform falls back to
        /// the current position, and a missing end transform leaves endPosition at its default.
        /// </summary>
        protected DoBehaviorParams createDoBehaviorParams(SceneActionTriggerPoint point)
        {
            var param = new DoBehaviorParams();
            param.triggerSrc = TriggerManager.TRIGGER_SRC_PHYSICAL;
            param.id = point.id;
            param.point = point;
            param.config = point.config;

            // Reverse branch: the movement runs from the config's end to its start.
            if (point.reverse)
            {
                if (null != param.config.endTransform)
                {
                    param.startPosition = param.config.endTransform.position;
                }
                else
                {
                    param.startPosition = getPosition();
                }
                param.locateStartPosition = param.config.locateEndPosition;
                param.startMove = null != point.config.endMoveTransform;
                if (param.startMove)
                {
                    param.startMovePosition = point.config.endMoveTransform.position;
                    // With a start move, the real start is the move point, not the stand point.
                    param.realStartPosition = param.startMovePosition;      //开始需要停顿时值为结束移动时位置，在没有停顿时，设为结束时位置
                    param.startMoveHorizonCurve = param.config.endMoveHorizonCurve;
                    param.startMoveVerticalCurve = param.config.endMoveVerticalCurve;
                    if (param.config.cancelBehavior != 0 &&
                        param.config.cancelBehavior != param.startBehavior)
                    {
                        param.cancelMove = true;
                        param.cancelMoveHorizonCurve = param.config.cancelMoveHorizonCurve;
                        param.cancelMoveVerticalCurve = param.config.cancelMoveVerticalCurve;
                    }
                }
                else
                {
                    param.realStartPosition = param.startPosition;
                }

                if (null != param.config.startTransform)
                {
                    param.endPosition = param.config.startTransform.position;
                }
                param.locateEndPosition = param.config.locateStartPosition;
                param.endMove = null != point.config.startMoveTransform;
                if (param.endMove)
                {
                    param.endMovePosition = point.config.startMoveTransform.position;
                    param.realEndPosition = param.endMovePosition;      //结束需要停顿时值为开始移动时位置，
                    param.endMoveHorizonCurve = param.config.startMoveHorizonCurve;
                    param.endMoveVerticalCurve = param.config.startMoveVerticalCurve;
                    param.endPauseTime = param.config.doingPauseTime;
                }
                else
                {
                    param.realEndPosition = param.endPosition;
                }

                // swapAction decides whether behaviors and skills swap too; without it the path
                // reverses but the config's start behavior still plays first.
                if (point.swapAction)
                {
                    param.startBehavior = param.config.endBehavior;
                    param.endBehavior = param.config.startBehavior;
                    param.startSkillType = param.config.endSkillType;
                    param.endSkillType = param.config.startSkillType;
                    param.startSkillIndex = param.config.endSkillIndex;
                    param.endSkillIndex = param.config.startSkillIndex;
                }
                else
                {
                    param.startBehavior = param.config.startBehavior;
                    param.endBehavior = param.config.endBehavior;
                    param.startSkillType = param.config.startSkillType;
                    param.endSkillType = param.config.endSkillType;
                    param.startSkillIndex = param.config.startSkillIndex;
                    param.endSkillIndex = param.config.endSkillIndex;
                }
                param.doingPauseTime = param.config.doingPauseTime;
                param.endPauseTime = param.config.endPauseTime;
                param.cancelPauseTime = param.config.cancelPauseTime;
                // Reversed start uses the config's end flag, flipped when reverseAction is set;
                // example: reverseEndBehavior true with reverseAction true gives false.
                param.reverseStartBehavior = point.reverseAction ? !param.config.reverseEndBehavior : param.config.reverseEndBehavior;
                param.reverseEndBehavior = point.reverseAction ? !param.config.reverseStartBehavior : param.config.reverseStartBehavior;

                // Facing always swaps in the reverse branch, whatever swapAction says.
                param.startChangeFace = param.config.endChangeRoleFace;
                param.startFace = param.config.endRoleFace;
                param.endChangeFace = param.config.startChangeRoleFace;
                param.endFace = param.config.startRoleFace;

                // For move configs the path is the real start, the waypoints backwards, then the
                // real end; example: waypoints A, B, C give start, C, B, A, end.
                if (param.config is SceneMoveActionTriggerConfig)
                {
                    param.movePath = new List<Vector3>();
                    param.movePath.Add(param.realStartPosition);
                    SceneMoveActionTriggerConfig moveConfig = param.config as SceneMoveActionTriggerConfig;
                    if (moveConfig.movePath.Count > 0)
                    {
                        int moveCount = moveConfig.movePath.Count;
                        for (int i = moveCount - 1; i>=0; i--)
                        {
                            param.movePath.Add(moveConfig.movePath[i].position);
                        }
                    }
                    param.movePath.Add(param.realEndPosition);

                    param.moveTimes = new List<float>();
                    param.moveTimes.Add(moveConfig.moveTime);
                    // moveTimes is moveTime followed by the config's per-leg times; inserting at
                    // index 1 of a one-element list appends them.
                    param.moveTimes.InsertRange(1, moveConfig.moveTimes);
                }
            }
            else
            {
                // Forward branch: positions, curves, behaviors and faces come straight from the
                // config.
                if (null != param.config.startTransform)
                {
                    param.startPosition = param.config.startTransform.position;
                }
                else
                {
                    param.startPosition = getPosition();
                }
                param.locateStartPosition = param.config.locateStartPosition;
                param.startMove = null != point.config.startMoveTransform;
                if (param.startMove)
                {
                    param.startMovePosition = point.config.startMoveTransform.position;
                    param.realStartPosition = param.startMovePosition;
                    param.startMoveHorizonCurve = param.config.startMoveHorizonCurve;
                    param.startMoveVerticalCurve = param.config.startMoveVerticalCurve;
                    param.doingPauseTime = param.config.doingPauseTime;
                    if (param.config.cancelBehavior != 0 &&
                        param.config.cancelBehavior != param.startBehavior)
                    {
                        param.cancelMove = true;
                        param.cancelMoveHorizonCurve = param.config.cancelMoveHorizonCurve;
                        param.cancelMoveVerticalCurve = param.config.cancelMoveVerticalCurve;
                        param.cancelPauseTime = param.config.cancelPauseTime;
                    }
                }
                else
                {
                    param.realStartPosition = param.startPosition;
                }

                if (null != param.config.endTransform)
                {
                    param.endPosition = param.config.endTransform.position;
                }
                param.locateEndPosition = param.config.locateEndPosition;   //这里把动画的发生位置设为玩家的结束位置
                param.endMove = null != point.config.endMoveTransform;
                if (param.endMove)
                {
                    param.endMovePosition = point.config.endMoveTransform.position;
                    param.realEndPosition = param.endMovePosition;
                    param.endMoveHorizonCurve = param.config.endMoveHorizonCurve;
                    param.endMoveVerticalCurve = param.config.endMoveVerticalCurve;
                    param.endPauseTime = param.config.endPauseTime;
                }
                else
                {
                    param.realEndPosition = param.endPosition;
                }

                param.startBehavior = param.config.startBehavior;
                param.endBehavior = param.config.endBehavior;
                param.startSkillType = param.config.startSkillType;
                param.endSkillType = param.config.endSkillType;
                param.startSkillIndex = param.config.startSkillIndex;
                param.endSkillIndex = param.config.endSkillIndex;
                param.doingPauseTime = param.config.doingPauseTime;
                param.endPauseTime = param.config.endPauseTime;
                param.cancelPauseTime = param.config.cancelPauseTime;
                param.reverseStartBehavior = point.reverseAction ? !param.config.reverseStartBehavior : param.config.reverseStartBehavior;
                param.reverseEndBehavior = point.reverseAction ? !param.config.reverseEndBehavior : param.config.reverseEndBehavior;

                param.startChangeFace = param.config.startChangeRoleFace;
                param.startFace = param.config.startRoleFace;
                param.endChangeFace = param.config.endChangeRoleFace;
                param.endFace = param.config.endRoleFace;

                if (param.config is SceneMoveActionTriggerConfig)
                {
                    param.movePath = new List<Vector3>();
                    param.movePath.Add(param.realStartPosition);
                    SceneMoveActionTriggerConfig moveConfig = param.config as SceneMoveActionTriggerConfig;
                    if (moveConfig.movePath.Count > 0)
                    {
                        int moveCount = moveConfig.movePath.Count;
                        // Forward path keeps waypoint order; waypoints A, B, C give start, A, B,
                        // C, end.
                        for (int i = 0; i < moveCount; i++)
                        {
                            param.movePath.Add(moveConfig.movePath[i].position);
                        }
                    }
                    param.movePath.Add(param.realEndPosition);

                    param.moveTimes = new List<float>();
                    param.moveTimes.Add(moveConfig.moveTime);
                    param.moveTimes.InsertRange(1, moveConfig.moveTimes);
                }
            }

            // Lowers the start move points by the sprite height only when a start move exists;
            // example: y 5 with height 1.8 becomes 3.2. startPosition itself is left as is, and
            // the endCalWithHeight step below does the same for the end.
            if (param.config.startCalWithHeight && param.startMove)
            {
                param.realStartPosition.y -= m_playerSprite.getHeight();
                param.startMovePosition.y -= m_playerSprite.getHeight();
            }

            if (param.config.endCalWithHeight && param.endMove)
            {
                param.realEndPosition.y -= m_playerSprite.getHeight();
                param.endMovePosition.y -= m_playerSprite.getHeight();
            }

            return param;
        }

        //角色debuff效果
        protected void processHurtVOs(float deltaTime)
        {
            // Walks the list backwards; the bounds check skips indices past the current count if
            // entries are removed while the loop runs.
            if (m_hurtVOList.Count > 0)
            {
                int i2 = m_hurtVOList.Count;
                for (int i1 = (int)(i2 - 1); i1 >= 0; --i1)
                {
                    if (i1 < m_hurtVOList.Count)
                    {
                        processHurtVO(m_hurtVOList[i1], deltaTime);
                    }
                }
            }
        }

        /// <summary>
        /// Applies one timed effect. Dead players and finished battles are skipped without ticking
        /// the cooldown.
        /// </summary>
        protected void processHurtVO(HurtVO vo, float deltaTime, bool forced = false)
        {
            if (!isAlive())
            {
                return;
            }
            if (m_battleOver)
            {
                return;
            }
            // Unless forced, the effect only ticks down while its cooldown is positive; example:
            // cdTime 1 and deltaTime 0.4 give 0.6, 0.2, -0.2, and the next frame applies it.
            if (!forced && vo.cdTimeCount > 0)
            {
                vo.cdTimeCount -= deltaTime;
                return;
            }

            // The cooldown restarts from cdTime each time the effect applies, including forced
            // applications.
            vo.cdTimeCount = vo.cdTime;
            int oldValue = 0;
            int newValue = 0;
            int valueDelta = 0;
            // Works in whole numbers; for any other attribute oldValue stays 0 and no stat is
            // changed.
            if (vo.attr == kPKAttr.ATTR_HP)
            {
                oldValue = (int)(m_playerData.getCurrentHP());
            }
            else if (vo.attr == kPKAttr.ATTR_MP)
            {
                oldValue = (int)(m_playerData.getCurrentMP());
            }
            else if (vo.attr == kPKAttr.ATTR_SP)
            {
                oldValue = (int)(m_playerData.getCurrentSP());
            }
            newValue = oldValue;
            newValue += vo.value;
            // The min and max clamps apply to the new total, not to the change.
            if (vo.needMinValue && newValue < vo.minValue)
            {
                newValue = vo.minValue;
            }
            if (vo.needMaxValue && newValue > vo.maxValue)
            {
                newValue = vo.maxValue;
            }
            // The copy scaling is added after clamping, so it is not bounded by min or max;
            // example: old 500, value -50 and min 480 give 480, then hurt damage 10, level 3 and
            // rate -0.5 add -15, so the total is 465 and the change -35.
            if (vo.copyRate > 0)
            {
                CopyConfigData copyData = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBaseCopyConfigData() as CopyConfigData;
                if (copyData != null)
                {
                    float deltaValue = copyData.getHurtDamage() * copyData.getCopyLevel() * vo.copyRate;
                    newValue += (int)deltaValue;
                }
            }
            valueDelta = newValue - oldValue;
            if (vo.attr == kPKAttr.ATTR_HP)
            {
                // HP loss under awe protection returns early, so no number, hurt count, action or
                // effect follows; HP gains still apply.
                if (valueDelta < 0 && m_playerData.getProtectedState() == RoleConfigData.ProtecType.PROTEC_TYPE_AWE)
                {
                    return;
                }
                changePlayerHP((int)valueDelta, true, true);
            }
            else if (vo.attr == kPKAttr.ATTR_MP)
            {
                changePlayerMP((int)valueDelta, true);
            }
            else if (vo.attr == kPKAttr.ATTR_SP)
            {
                changePlayerSP((int)valueDelta, true);
            }

            // Feedback runs only when the stat actually changed.
            if (valueDelta != 0)
            {
                if (vo.attr == kPKAttr.ATTR_HP)
                {
                    // Counts HP changes in either direction, gains included.
                    m_hurtCount += 1;
                }
                if (vo.needNumber)
                {
                    if (vo.attr == kPKAttr.ATTR_HP)
                    {
                        // Gains show in HP style; losses show their size, styled 1 when marked
                        // critical and 0 otherwise.
                        if (valueDelta > 0)
                        {
                            showHitNumber((int)valueDelta, BattleNumber.BNumberStyle.HP);
                        }
                        else
                        {
						    showHitNumber((int)(-valueDelta), vo.isCriticalNumber ? 1 : 0);
                        }
                    }
                    else if (vo.attr == kPKAttr.ATTR_MP)
                    {
                        showHitNumber((int)valueDelta, BattleNumber.BNumberStyle.MP);
                    }
                    else if (vo.attr == kPKAttr.ATTR_SP)
                    {
                        showHitNumber((int)valueDelta, BattleNumber.BNumberStyle.SP);
                    }
                }
                if (vo.needAction)
                {
                    // Hit reaction with every speed set to zero, so the player is not pushed.
                    BeAttackAction beAttackAction = new BeAttackAction();
                    beAttackAction.beAttackState = 256u;
                    beAttackAction.beAttackParams.xSpeed = 0;
                    beAttackAction.beAttackParams.zSpeed = 0;
                    beAttackAction.beAttackParams.zSpeed2 = 0;
                    doAction(beAttackAction);
                }
                if (vo.needEffect)
                {
                    showHitEffect(vo.effectId);
                }
            }
        }

        protected bool processWaitTrigger(SceneConfigEnums.TriggerStartCondition startCond, int userKeyCode)
        {
            // During a behavior, waiting append triggers are queued as parameters; otherwise a
            // common trigger starts a new behavior action.
            if (getState() == PlayerStateDefine.DO_BEHAVIOUR)
            {
                return processAppendWaitTrigger(startCond, userKeyCode);
            }
            return processCommonWaitTrigger(startCond, userKeyCode);
        }

        protected void onProcessNextTrigger(SceneTriggerPoint point, bool executeImmediately,bool ignoreJudgeRoles)
        {
            // Follow-up triggers always run as starts and forced.
            processSceneTrigger(point,true,true,executeImmediately,ignoreJudgeRoles);
        }

        //触发器执行
        protected void processImmediateWaitTrigger()
        {
            // Runs nothing while a behavior is playing. Otherwise it does one kind of work per
            // call: all queued next triggers, else the pending end move, else one immediate action
            // trigger.
            if (getState() == PlayerStateDefine.DO_BEHAVIOUR)
            {
                return;
            }
            bool bHasTrigger = false;
            PlayerDataMediator.NextTriggerData nextTriggerData = null;
            while (m_dataMediator.popNextTrigger(ref nextTriggerData))
            {
                bHasTrigger = true;
                onProcessNextTrigger(nextTriggerData.point, nextTriggerData.executeImmediately, nextTriggerData.ignoreJudgeRoles);
            }
            // Any drained next trigger ends this call, leaving the end move and the immediate
            // queue for a later call.
            if (bHasTrigger)
            {
                return;
            }

            //执行走完队列后的最后一个走动作（对应非寻路的走动作trigger）
            if (m_dataMediator.hasNextTriggerEndAction())
            {
                MoveAction moveAction = m_dataMediator.getNextTriggerEndAction();
                if (null != moveAction.path && moveAction.path.Count > 0)
                {
                    // A non-empty path is recomputed from the current position to the destination,
                    // so the move starts where the player now stands.
                    moveAction.path = ApplicationControllerCenter.getInstance().terrainApplicationController().findPathPoints(getPosition(), moveAction.dest);
                }
                // Cleared before the move runs so it is not run again.
                m_dataMediator.setNextTriggerEndAction(null);
                doAction(moveAction);
                return;
            }

            // Iterates a copy, so removing ids from the real queue inside the loop is fine.
            List<int> actionTriggerQueue = m_dataMediator.getActionTriggerImmediateQueueCopy();
            if (null != actionTriggerQueue && actionTriggerQueue.Count > 0)
            {
                int queueCount = actionTriggerQueue.Count;
                SceneActionTriggerPoint point = null;
                for (int i = 0; i < queueCount; i++)
                {
                    point = m_dataMediator.getActionTriggerFromCache(actionTriggerQueue[i]);
                    if (null == point)
                    {
                        // Ids with no cached point are dropped from the queue.
                        m_dataMediator.removeActionTriggerFromImmediateQueue(actionTriggerQueue[i]);
                        continue;
                    }
                    // Triggers whose ground or idle conditions fail are skipped but stay queued
                    // for a later call.
                    if (point.config.startOnGround && !(isGrounded()))
                    {
                        continue;
                    }
                    if (point.config.startOnIdle && getState() != PlayerStateDefine.IDLE && getState()!= PlayerStateDefine.RUN)
                    {
                        continue;
                    }

                    // While walking or running along a path with no pending end move, the cached
                    // move is saved as the end move so it can resume after the behavior.
                    if(m_isPathMove)
                    {
                        if(getState() == PlayerStateDefine.RUN || getState() == PlayerStateDefine.WALK)
                        {
                            if(m_dataMediator.getNextTriggerEndAction() == null && m_cachedMoveAction != null)
                            {
                                m_cachedMoveAction.used = false;
                                m_dataMediator.setNextTriggerEndAction(m_cachedMoveAction);
                                
                            }
                        }
                    }
                    // Reached by every trigger that passed the checks, whether or not it was
                    // saved.
                    m_cachedMoveAction = null;

                    if (point.config.lockPlayerControl)
                    {
                        resetKeyState();        //吃道具时，触发的trigger触发器，玩家无法操作
                    }
                    
					showPrompt(2, false, null);
                    // Marks the trigger as in use, removes it from the immediate queue and counts
                    // it before the behavior starts.
                    m_dataMediator.addUsingTrigger(point.id);
                    m_dataMediator.removeActionTriggerFromImmediateQueue(point.id);
                    point.addTriggerCount();

                    DoBehaviorAction param = getBehaviorAction();
                    param.point = point;
                    doAction(param);
                    // Starts at most one immediate trigger per call.
                    break;
                }
            }
        }

        protected bool processAppendWaitTrigger(SceneConfigEnums.TriggerStartCondition startCond, int userKeyCode)
        {
            //添加追加操作触发器,这个与executeImmediately的区别在于这个是持续且多人的
            List<int> appendTriggerQueue = m_dataMediator.getActionTriggerAppendQueueCopy();
            if (null != appendTriggerQueue && appendTriggerQueue.Count > 0)
            {
                int queueCount = appendTriggerQueue.Count;
                SceneActionTriggerPoint point = null;
                for (int i = 0; i < queueCount; ++i)
                {
                    point = m_dataMediator.getActionTriggerFromCache(appendTriggerQueue[i]);
                    if (null == point)
                    {
                        m_dataMediator.removeActionTriggerFromAppend(appendTriggerQueue[i]);
                        continue;
                    }
                    // Takes the first trigger that can start.
                    if (isActionTriggerCanStart(point, startCond, userKeyCode))
                    {
                        m_dataMediator.addUsingTrigger(point.id);
                        // Checked before counting, so a trigger whose left count is already 0
                        // leaves the queue now.
                        if (point.getLeftTriggerCount() == 0)
                        {
                            m_dataMediator.removeActionTriggerFromAppend(point.id);
                        }
                        point.addTriggerCount();
                        // A behavior is already running, so only its parameters are queued instead
                        // of starting a new action.
                        m_dataMediator.addActionTriggerExecuteParams(createDoBehaviorParams(point));
                        return true;
                    }
                }
            }
            return false;
        }

        protected bool processCommonWaitTrigger(SceneConfigEnums.TriggerStartCondition startCond, int userKeyCode)
        {
            //添加普通操作触发器
            List<int> actionTriggerQueue = m_dataMediator.getActionTriggerQueueCopy();
            if (null != actionTriggerQueue && actionTriggerQueue.Count > 0)
            {
                int queueCount = actionTriggerQueue.Count;
                SceneActionTriggerPoint point = null;
                for (int i = 0; i < queueCount; ++i)
                {
                    point = m_dataMediator.getActionTriggerFromCache(actionTriggerQueue[i]);
                    if (null == point)
                    {
                        m_dataMediator.removeActionTriggerFromQueue(actionTriggerQueue[i]);
                        continue;
                    }
                    if (isActionTriggerCanStart(point, startCond, userKeyCode))
                    {
                        m_dataMediator.addUsingTrigger(point.id);
                        // Same as the append version, but the trigger starts a behavior action at
                        // once.
                        if (point.getLeftTriggerCount() == 0)
                        {
                            m_dataMediator.removeActionTriggerFromQueue(point.id);
                        }
                        point.addTriggerCount();
                        DoBehaviorAction param = getBehaviorAction();
                        param.point = point;
                        doAction(param);
                        return true;
                    }
                }
            }
            return false;
        }

        protected bool isActionTriggerCanStart(SceneActionTriggerPoint trigger, SceneConfigEnums.TriggerStartCondition startCondition, int userKeyCode)
        {
            if (null == trigger)
            {
                return false;
            }

            // A trigger already in use cannot start again until released.
            if (m_dataMediator.containsUsingTrigger(trigger.id))
            {
                return false;
            }

            if (null == trigger.config)
            {
                return false;
            }

            if (trigger.config.triggerStartCond != startCondition)
            {
                return false;
            }

            // Blocked during attacks unless the trigger allows it.
            if (!trigger.canTriggerDuringAttack && isAttackState())
            {
                return false;
            }

            // The start key must equal userKeyCode exactly.
            return trigger.config.triggerStartKey == userKeyCode;
        }

        public KeyActivityController getKeyActivityController()
        {
            return m_stateActivityController;
        }
    }
}
