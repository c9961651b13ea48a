/*
 * Applies a player's entry into and exit from scene trigger points of three kinds: action, camera
 * and state. Each outer process method reads the point's mode flags, gates on
 * judgeTriggerCondition, and tracks membership through addPlayer/removePlayer and the
 * leave-execute registration before calling its Inner method. Action points are cached, then
 * appended, queued or started as a DoBehaviorAction depending on player state. Camera points run
 * through TriggerCamera, with onCameraTriggerEnd as callback. State points switch movement, hurt,
 * AI, battle and parameter effects on or off, then chain follow-up triggers through the shared
 * m_dataMediator.
 */
using System;

using com.bridano.v2.copy;
using com.bridano.v2.enm;
using UnityEngine;

namespace CyviDor
{
    public partial class SGamePlayer : IPlayerSpriteEventListener, IPlayerSpriteFollowEventListener, IVirtualKeyEventListener, ISkillAttackEventReceiver, IPlayerParamsControlEventListener, IPlayerStateChangeEventListener, IFightActionEventListener, IFightPlayer, IMoveBoundProvider
    {
        #region Event - inner management

        /// <summary>
        /// start is true on entry and false on exit. Three modes are tested in order:
        /// executeOnAllEnter waits for enough players, a point without executeOnLeave runs on
        /// entry, and a leave-mode point is only registered on entry. pointExecuteImmediately
        /// starts from the point's flag and is passed by ref, so judgeTriggerCondition can change
        /// the value the Inner call receives. The forced flags only reach judgeTriggerCondition.
        /// </summary>
        protected void processSceneActionTrigger(SceneActionTriggerPoint point, bool start, bool forced = false, bool forcedExecuteImmediately = false, bool forcedIgnoreRoles = false)
        {
            // Both the point and its config must be present, because the exit path and the Inner
            // method read point.config without further checks.
            if (point == null)
            {
                return;
            }
            if (point.config == null)
            {
                return;
            }
            if (start)
            {
                // All-enter mode counts players and runs only when addPlayer accepts this player
                // and hasEnoughPlayers then holds. The player whose entry completes the count is
                // the one that fires it. A false result from addPlayer skips the count check.
                if (point.executeOnAllEnter)
                {
                    bool pointExecuteImmediately = point.executeImmediately;
                    if (this.judgeTriggerCondition(point, ref pointExecuteImmediately, forced, forcedExecuteImmediately, forcedIgnoreRoles))
                    {
                        if (point.addPlayer(this) && point.hasEnoughPlayers())
                        {
                            this.processSceneActionTriggerInner(point, pointExecuteImmediately, point.executeImmediatelyOnAutoFind);
                        }
                    }
                }
                else if (!point.executeOnLeave)
                {
                    bool pointExecuteImmediately = point.executeImmediately;
                    if (this.judgeTriggerCondition(point, ref pointExecuteImmediately, forced, forcedExecuteImmediately, forcedIgnoreRoles))
                    {
                        this.processSceneActionTriggerInner(point, pointExecuteImmediately, point.executeImmediatelyOnAutoFind);
                    }
                }
                else
                {
                    // Leave mode only registers the point on entry. With executeOnAllLeave the
                    // player is also counted, so the exit branch can tell when the last counted
                    // player has gone.
                    this.addLeaveExecuteTrigger(point);
                    if (point.executeOnAllLeave)
                    {
                        bool pointExecuteImmediately = point.executeImmediately;
                        if (this.judgeTriggerCondition(point, ref pointExecuteImmediately, forced, forcedExecuteImmediately, forcedIgnoreRoles))
                        {
                            point.addPlayer(this);
                        }
                    }
                }
            }
            else
            {
                // On exit, an all-enter point only loses this player from its count. It does not
                // run again.
                if (point.executeOnAllEnter)
                {
                    bool pointExecuteImmediately = point.executeImmediately;
                    if (this.judgeTriggerCondition(point, ref pointExecuteImmediately, forced, forcedExecuteImmediately, forcedIgnoreRoles))
                    {
                        point.removePlayer(this);
                    }
                }
                else if (point.executeOnLeave)
                {
                    // Leave mode runs after removing this player, unless executeOnAllLeave is set
                    // and players remain. Example: two players counted; the first leaves,
                    // hasPlayer is true, nothing runs; the second leaves, hasPlayer is false, the
                    // trigger runs.
                    this.removeLeaveExecuteTrigger(point);
                    bool pointExecuteImmediately = point.executeImmediately;
                    if (this.judgeTriggerCondition(point, ref pointExecuteImmediately, forced, forcedExecuteImmediately, forcedIgnoreRoles))
                    {
                        point.removePlayer(this);
                        if (!point.executeOnAllLeave || !point.hasPlayer())
                        {
                            this.processSceneActionTriggerInner(point, pointExecuteImmediately, point.executeImmediatelyOnAutoFind);
                        }
                    }
                }
                // For the local player only, the key prompt and action indicator that the Inner
                // method may have shown are hidden again.
                if (this.getID() == GameCommonInfo.MY_UID)
                {
                    if (point.config.triggerStartCond == SceneConfigEnums.TriggerStartCondition.KeyDown)
                    {
                        ApplicationFacade.getInstance().SendNotification("HIDE_TRIGGER_KEY_MASK", point);
                    }
                    if (point.config.triggerType == SceneConfigEnums.ActionTriggerType.Normal || point.config.triggerType == SceneConfigEnums.ActionTriggerType.Climb)
                    {
                        this.hideActionTriggerState(false);
                    }
                }
                // Every exit, whatever the mode, drops the point from the mediator cache that
                // processSceneActionTriggerInner fills at its start.
                m_dataMediator.removeActionTriggerFromCache(point.id);
            }
        }

        /// <summary>
        /// Caches the point, then either appends or queues it while the player is in RUN state, or
        /// otherwise starts it directly through doAction when execution conditions allow. A point
        /// that does not start stays queued, and the local player sees a prompt.
        /// </summary>
        protected void processSceneActionTriggerInner(SceneActionTriggerPoint point, bool pointExecuteImmediately, bool pointExecuteImmediatelyOnAutoFind)
        {
            m_dataMediator.addActionTriggerToCache(point);
            // In RUN state nothing starts directly. The flag fight stays true unless the point can
            // join an ongoing behaviour, which needs no doing-trigger lock and a config with
            // acceptBeAppend.
            if (this.getState() == PlayerStateDefine.RUN)
            {
                bool fight = true;
                if (!m_dataMediator.getDoingTriggerLock() && point.config.acceptBeAppend)
                {
                    fight = false;
                    // An immediate point raises its trigger count and is added to the mediator's
                    // execute params at once.
                    if (pointExecuteImmediately)
                    {
                        point.addTriggerCount();
                        m_dataMediator.addActionTriggerExecuteParams(this.createDoBehaviorParams(point));
                    }
                    else if (m_isInCity && pointExecuteImmediatelyOnAutoFind)
                    {
                        // In the city with auto-find set, a point whose config differs from the
                        // trigger now being done runs at once only while path finding is active.
                        // In every other case it is only appended by id.
                        if (m_dataMediator.getDoingTrigger().config != point.config)
                        {
                            if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FIND_PATH_NOW))
                            {
                                point.addTriggerCount();
                                m_dataMediator.addActionTriggerExecuteParams(this.createDoBehaviorParams(point));
                            }
                            else
                            {
                                m_dataMediator.addActionTriggerToAppend(point.id);
                            }
                        }
                        else
                        {
                            m_dataMediator.addActionTriggerToAppend(point.id);
                        }
                    }
                    else
                    {
                        m_dataMediator.addActionTriggerToAppend(point.id);
                    }
                }
                // Points that were not appended are queued, immediate ones in the separate
                // immediate queue. The local player then gets the key prompt for KeyDown points
                // and the indicator for Normal or Climb points.
                if (fight)
                {
                    if (pointExecuteImmediately)
                    {
                        m_dataMediator.addActionTriggerToImmediateQueue(point.id);
                    }
                    else
                    {
                        m_dataMediator.addActionTriggerToQueue(point.id);
                    }

                    if (this.getID() == GameCommonInfo.MY_UID)
                    {
                        if (point.config.triggerStartCond == SceneConfigEnums.TriggerStartCondition.KeyDown)
                        {
                            ApplicationFacade.getInstance().SendNotification("SHOW_TRIGGER_KEY_MASK", point);
                        }
                        if (point.config.triggerType == SceneConfigEnums.ActionTriggerType.Normal || point.config.triggerType == SceneConfigEnums.ActionTriggerType.Climb)
                        {
                            this.showActionTriggerState(true);
                        }
                    }
                }
                // The RUN branch returns here, so none of the direct-execution rules below apply
                // while running.
                return;
            }
			
            // Outside RUN, execution starts from the immediate flag, or from city auto-find while
            // path finding is active. Example: not immediate, in city, auto-find set and
            // FIND_PATH_NOW true gives execute true.
            bool execute = pointExecuteImmediately ||
                (m_isInCity && pointExecuteImmediatelyOnAutoFind && GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FIND_PATH_NOW));
            // Attack state blocks any point not marked canTriggerDuringAttack, before key input is
            // even checked. Otherwise a KeyDown point runs when every bit of triggerStartKey is
            // held. Example: key 0b0110 with held 0b0111 masks to 0b0110 and runs; held 0b0100
            // does not.
            if (isAttackState() && !point.canTriggerDuringAttack)
            {
                execute = false;
            }
            else if (!execute && point.config.triggerStartCond == SceneConfigEnums.TriggerStartCondition.KeyDown)
            {
                int keyDownCodes = m_stateActivityController.getUserKeyDownCodes();
                if ((keyDownCodes & point.config.triggerStartKey) == point.config.triggerStartKey)
                {
                    execute = true;
                }
            }
            if (execute)
            {
                // A point that needs the player grounded, or idle or standing up, is not started
                // now. It goes into the immediate queue and execute is cleared.
                if ((point.config.startOnGround && !this.isGrounded()) ||
                    (point.config.startOnIdle && this.getState() != PlayerStateDefine.IDLE && this.getState() != PlayerStateDefine.STAND_UP))
                {
                    if (execute)
                    {
                        m_dataMediator.addActionTriggerToImmediateQueue(point.id);
                    }
                    execute = false;
                }
            }
            // The point is added to the normal queue whether or not it starts below.
            m_dataMediator.addActionTriggerToQueue(point.id);
            // Starting uses one trigger count, takes the action from getBehaviorAction, attaches
            // this point to it, and passes it to doAction.
            if (execute)
            {
                point.addTriggerCount();
                DoBehaviorAction action = this.getBehaviorAction();
                action.point = point;
                this.doAction(action);
            }
            else
            {
                // A point that did not start shows the local player the key prompt for KeyDown
                // points and the indicator, here with false, for Normal or Climb points.
                if (this.getID() == GameCommonInfo.MY_UID)
                {
                    if (point.config.triggerStartCond == SceneConfigEnums.TriggerStartCondition.KeyDown)
                    {
                        ApplicationFacade.getInstance().SendNotification("SHOW_TRIGGER_KEY_MASK", point);
                    }
                    if (point.config.triggerType == SceneConfigEnums.ActionTriggerType.Normal || point.config.triggerType == SceneConfigEnums.ActionTriggerType.Climb)
                    {
                        this.showActionTriggerState(false);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same mode handling as the action version, but without the config check,
        /// without a ref flag, and without cache or indicator cleanup on exit. In the all-enter
        /// branch, addPlayer is only reached when judgeTriggerCondition passes, through &amp;&amp;
        /// short-circuiting.
        /// </summary>
        protected void processSceneCameraTrigger(SceneCameraTriggerPoint point, bool start, bool forced = false)
        {
            if (point == null)
            {
                return;
            }
            if (start)
            {
                if (point.executeOnAllEnter)
                {
                    bool pointExecuteImmediately = point.executeImmediately;
                    if (this.judgeTriggerCondition(point, forced) && point.addPlayer(this))
                    {
                        if (point.hasEnoughPlayers())
                        {
                            this.processSceneCameraTriggerInner(point, forced);
                        }
                    }
                }
                else if (!point.executeOnLeave)
                {
                    if (this.judgeTriggerCondition(point, forced))
                    {
                        this.processSceneCameraTriggerInner(point, forced);
                    }
                }
                else
                {
                    this.addLeaveExecuteTrigger(point);
                    if (point.executeOnAllLeave)
                    {
                        if (this.judgeTriggerCondition(point, forced))
                        {
                            point.addPlayer(this);
                        }
                    }
                }
            }
            else
            {
                if (point.executeOnAllEnter)
                {
                    if (this.judgeTriggerCondition(point, forced))
                    {
                        point.removePlayer(this);
                    }
                }
                else if (point.executeOnLeave)
                {
                    this.removeLeaveExecuteTrigger(point);
                    if (this.judgeTriggerCondition(point, forced))
                    {
                        point.removePlayer(this);
                        if (!point.executeOnAllLeave || !point.hasPlayer())
                        {
                            this.processSceneCameraTriggerInner(point, forced);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unless syncForced, only Common camera triggers run, and each run uses a trigger count.
        /// With syncForced, both the type check and the count are skipped. TriggerCamera reports
        /// the end through onCameraTriggerEnd.
        /// </summary>
        protected void processSceneCameraTriggerInner(SceneCameraTriggerPoint point, bool forced = false, bool syncForced = false)
        {
            if (!syncForced)
            {
                if (point.cameraTriggerType != SceneConfigEnums.CameraTriggerCondition.Common)
                {
                    return;
                }
                point.addTriggerCount();
            }
            
            TriggerCamera.instance.trigger(point, syncForced, this.onCameraTriggerEnd);
        }

        /// <summary>
        /// Follow-ups are scheduled only after a successful run on a non-null point whose param is
        /// false. param must be a boxed bool; unboxing null or another type throws. The counter is
        /// raised before the next trigger and list are added, the same order used when state
        /// triggers complete.
        /// </summary>
        protected void onCameraTriggerEnd(SceneCameraTriggerPoint point, object param, bool success)
        {
            if (success && point != null && !((bool)param))
            {
                m_dataMediator.increaseNextTriggerCounter();
                m_dataMediator.addNextTrigger(point.nextTrigger, point.nextExecuteImmediately, point.nextIgnoreJudgeRoles);
                m_dataMediator.addNextTriggerList(point.getNextTriggerList(), true, true);
            }
        }

        /// <summary>
        /// Uses the same mode handling as the action version. The difference is that on exit a
        /// point in plain entry mode is passed to processSceneStateTriggerEndInner, so the effect
        /// applied on entry can be reversed.
        /// </summary>
        protected void processSceneStateTrigger(SceneStateTriggerPoint point, bool start, bool forced = false)
        {
            if (point == null)
            {
                return;
            }
            if (point.config == null)
            {
                return;
            }
            if (start)
            {
                if (point.executeOnAllEnter)
                {
                    bool pointExecuteImmediately = point.executeImmediately;
                    if (this.judgeTriggerCondition(point, forced))
                    {
                        if (point.addPlayer(this) && point.hasEnoughPlayers())
                        {
                            this.processSceneStateTriggerStartInner(point, forced);
                        }
                    }
                }
                else if (!point.executeOnLeave)
                {
                    if (this.judgeTriggerCondition(point, forced))
                    {
                        this.processSceneStateTriggerStartInner(point, forced);
                    }
                }
                else
                {
                    this.addLeaveExecuteTrigger(point);
                    if (point.executeOnAllLeave)
                    {
                        if (this.judgeTriggerCondition(point, forced))
                        {
                            point.addPlayer(this);
                        }
                    }
                }
            }
            else
            {
                if (point.executeOnAllEnter)
                {
                    if (this.judgeTriggerCondition(point, forced))
                    {
                        point.removePlayer(this);
                    }
                }
                else if (point.executeOnLeave)
                {
                    this.removeLeaveExecuteTrigger(point);
                    if (this.judgeTriggerCondition(point, forced))
                    {
                        point.removePlayer(this);
                        if (!point.executeOnAllLeave || !point.hasPlayer())
                        {
                            this.processSceneStateTriggerStartInner(point, forced);
                        }
                    }
                }
                else
                {
                    // Entry-mode points end here. processSceneStateTriggerEndInner decides from
                    // the point's flags whether anything is undone.
                    this.processSceneStateTriggerEndInner(point, forced);
                }
            }
        }

        /// <summary>
        /// Picks the effect by config subclass first, then by triggerType for the remaining
        /// configs. activate gives the default on or off direction, and toggle replaces it with the
        /// inverse of the current state. isTriggerValid records whether a branch took effect, and
        /// only then do the completion steps at the end run.
        /// </summary>
        protected void processSceneStateTriggerStartInner(SceneStateTriggerPoint point, bool forced = false, bool syncForced = false)
        {
            // syncForced runs use no trigger count here and, further down, schedule no follow-up
            // triggers.
            if (!syncForced)
            {
                point.addTriggerCount();
            }
            bool isTriggerValid = false;
            if (point.config is SceneSlideStateTriggerConfig)
            {
                isTriggerValid = true;
                SceneSlideStateTriggerConfig config = point.config as SceneSlideStateTriggerConfig;
                bool active = point.activate;
                // Toggle turns slide on when no slide speed currently exists, and off otherwise.
                // Changeup and inertia below follow the same pattern with their own mediator
                // checks.
                if (point.toggle)
                {
                    active = !m_dataMediator.existSlideSpeed();
                }
                if (active)
                {
                    this.activeSlideMove(config);
                }
                else
                {
                    this.deactiveSlideMove(config);
                }
            }
            else if (point.config is SceneChangeupStateTriggerConfig)
            {
                isTriggerValid = true;
                SceneChangeupStateTriggerConfig config = point.config as SceneChangeupStateTriggerConfig;
                bool active = point.activate;
                if (point.toggle)
                {
                    active = !m_dataMediator.existChangeupSpeed();
                }
                if (active)
                {
                    m_dataMediator.addChangeupUser(config);
                }
                else
                {
                    m_dataMediator.removeChangeupUser(config);
                }
            }
            else if (point.config is SceneInertiaStateTriggerConfig)
            {
                isTriggerValid = true;
                SceneInertiaStateTriggerConfig config = point.config as SceneInertiaStateTriggerConfig;
                bool active = point.activate;
                if (point.toggle)
                {
                    active = !m_dataMediator.existInertia();
                }
                if (active)
                {
                    m_dataMediator.addInertiaUser(config);
                }
                else
                {
                    m_dataMediator.removeInertiaUser(config);
                }
            }
            else if (point.config is SceneHurtStateTriggerConfig)
            {
                isTriggerValid = true;
                SceneHurtStateTriggerConfig config = point.config as SceneHurtStateTriggerConfig;
                bool active = point.activate;
                // Toggle counts the hurt as already on when m_hurtVOList holds a HurtVO created by
                // this config. In that case toggling removes it; otherwise a new hit is applied.
                if (point.toggle)
                {
                    active = true;
                    for (int i = 0; i < m_hurtVOList.Count; ++i)
                    {
                        if (point.config.Equals(m_hurtVOList[i].creator))
                        {
                            active = false;
                            break;
                        }
                    }
                }
                if (active)
                {
                    // Damage is applied only to a player who can be hurt and is alive or can
                    // revive. If not, nothing is applied, but isTriggerValid is already true, so
                    // the completion steps still run.
                    if (this.canBeHurt())
                    {
                        if (this.isAlive() || this.canRevive())
                        {
                            // hurtFrom is the current value of the chosen attribute and is the
                            // base for every percent below. If hurtType matches none of HP, MP or
                            // SP, it stays 0 and attr keeps its default.
                            int hurtFrom = 0;
                            HurtVO hurtVO = new HurtVO();
                            if (config.hurtType == SceneConfigEnums.TriggerHurtType.HP)
                            {
                                hurtVO.attr = kPKAttr.enmPKAttr_HP;
                                hurtFrom = m_playerData.getHP();
                            }
                            else if (config.hurtType == SceneConfigEnums.TriggerHurtType.MP)
                            {
                                hurtVO.attr = kPKAttr.enmPKAttr_MP;
                                hurtFrom = m_playerData.getMP();
                            }
                            else if (config.hurtType == SceneConfigEnums.TriggerHurtType.SP)
                            {
                                hurtVO.attr = kPKAttr.enmPKAttr_SP;
                                hurtFrom = m_playerData.getSP();
                            }
                            // Example: HP 2000 with hurtPercent 15 gives 2000*15*0.01 = 300. The
                            // int cast truncates, so HP 333 at 15% gives 49.95, which becomes 49.
                            if (config.isPercent)
                            {
                                float hurt = hurtFrom * config.hurtPercent * 0.01f;
                                hurtVO.value = (int)hurt;
                            }
                            else
                            {
                                hurtVO.value = config.hurtValue;
                            }
                            // A fixed minimum takes priority over the percent minimum, and the
                            // same holds for the maximum. Percent bounds use the same base and
                            // truncation as the hurt value.
                            if (config.keepMinValue)
                            {
                                hurtVO.needMinValue = true;
                                hurtVO.minValue = config.minValue;
                            }
                            else if (config.keepMinPercent)
                            {
                                hurtVO.needMinValue = true;
                                float hurt = hurtFrom * config.minPercent * 0.01f;
                                hurtVO.minValue = (int)hurt;
                            }
                            if (config.keepMaxValue)
                            {
                                hurtVO.needMaxValue = true;
                                hurtVO.maxValue = config.maxValue;
                            }
                            else if (config.keepMaxPercent)
                            {
                                hurtVO.needMaxValue = true;
                                float hurt = hurtFrom * config.maxPercent * 0.01f;
                                hurtVO.maxValue = (int)hurt;
                            }
                            hurtVO.needAction = config.needHurtAction;
                            hurtVO.needEffect = config.needHurtEffect;
                            hurtVO.effectId = config.hurtEffectId;
                            hurtVO.needNumber = config.needHurtNumber;
                            hurtVO.isCriticalNumber = config.isCriticalNumber;
                            hurtVO.cdTime = config.cdTime;
                            hurtVO.cdTimeCount = hurtVO.cdTime;
                            // creator links the HurtVO back to this config, so the toggle check
                            // and both removal loops can find it with Equals.
                            hurtVO.creator = point.config;
                            hurtVO.copyRate = config.copyHurtRate;
                            this.processHurtVO(hurtVO, 0, true);
                            // Only points that deactivate on leave keep the HurtVO in
                            // m_hurtVOList, where the end handler or a later deactivate removes
                            // it.
                            if (point.deactiveOnLeave)
                            {
                                m_hurtVOList.Add(hurtVO);
                            }
                        }
                    }
                }
                else
                {
                    if (m_hurtVOList.Count > 0)
                    {
                        int listCount = m_hurtVOList.Count;
                        // Walks backwards so RemoveAt does not shift entries still to be checked.
                        // Every entry from this config is removed, not just the first.
                        for (int i = listCount - 1; i >= 0; --i)
                        {
                            if (point.config.Equals(m_hurtVOList[i].creator))
                            {
                                m_hurtVOList.RemoveAt(i);
                            }
                        }
                    }
                }
            }
            else if (point.config is SceneAIStateTriggerConfig)
            {
                isTriggerValid = true;
                SceneAIStateTriggerConfig config = point.config as SceneAIStateTriggerConfig;
                if (config != null)
                {
                    bool active = point.activate;
                    if (point.toggle)
                    {
                        // Toggling stops the scripts when a listed monster runs one and starts
                        // them otherwise.
                        active = true;
                        for (int i = 0, count = config.monsterIdList.Count; i < count; ++i)
                        {
                            IPlayer monster = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(config.monsterIdList[i]);
                            if (monster != null && monster.getFighter() is SGamePlayer && (monster.getFighter() as SGamePlayer).isAIScriptTime())
                            {
                                active = false;
                                break;
                            }
                        }
                    }
                    // Starting: each listed monster that exists and has HP above 0 has its normal
                    // AI switched off and runs replaceScript. The script gets either missile or
                    // plain control data targeting this player.
                    if (active)
                    {
                        IPlayer player = null;
                        for (int i = 0, count = config.monsterIdList.Count; i < count; ++i)
                        {
                            player = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(config.monsterIdList[i]);
                            if (player == null)
                            {
                                continue;
                            }
                            if (player.getRoleData().getCurrentHP() <= 0)
                            {
                                continue;
                            }
                            ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(config.monsterIdList[i], false);
                            // A missileAimType other than None builds MissileControlVO, with
                            // behaviour and motion values copied from the config.
                            if (config.missileAimType != SceneConfigEnums.AITriggerAimType.None)
                            {
                                MissileControlVO mcVO = new MissileControlVO();
                                mcVO.target = this;
                                mcVO.canBeAttack = config.canBeAttack;
                                mcVO.doBeAttackAction = config.doBeAttackAction;
                                mcVO.breakTrigger = config.breakTrigger;
                                mcVO.aimType = config.missileAimType;
                                mcVO.curve = config.missileMoveCurve;
                                mcVO.speed = config.missileSpeed;
                                mcVO.lifeTime = config.missileLifeTime;
                                mcVO.lifeDistance = config.missileLifeDistance;
                                mcVO.faceTo = config.missileFaceTo;
                                mcVO.faceDirection = config.missileFaceDirection;
                                mcVO.lookForward = config.missileLookForward;
                                mcVO.lookBaseDirection = config.missileLookBaseDirection;
                                mcVO.xAxis = config.missileLookXAxis;
                                mcVO.yAxis = config.missileLookYAxis;
                                mcVO.zAxis = config.missileLookZAxis;
                                mcVO.hitEnd = config.missileHitEnd;
                                mcVO.hitRoleEnd = config.missileHitRoleEnd;
                                mcVO.motionEnd = config.missileMotionEnd;
                                mcVO.attackEnd = config.missileAttackEnd;
                                // The start position falls back to the config object's own
                                // transform when no start point is set.
                                mcVO.startPos = config.missileStartPoint != null ? config.missileStartPoint.transform.position : config.transform.position;
                                if (config.missileAimType == SceneConfigEnums.AITriggerAimType.Direction)
                                {
                                    mcVO.direction = config.missileDirection;
                                }
                                else
                                {
                                    // Point aim uses the end point when one is set. Any other aim
                                    // targets this player's current position. Direction is endPos
                                    // minus startPos; example: start (0,0,0), player at (3,0,4)
                                    // gives direction (3,0,4).
                                    if (config.missileAimType == SceneConfigEnums.AITriggerAimType.Point && config.missileEndPoint != null)
                                    {
                                        mcVO.endPos = config.missileEndPoint.transform.position;
                                    }
                                    else
                                    {
                                        mcVO.endPos = this.getPosition();
                                    }
                                    mcVO.direction = mcVO.endPos - mcVO.startPos;
                                }
                                // Curved paths also take the start and end handles from the
                                // config.
                                if (mcVO.curve)
                                {
                                    mcVO.startHandle = config.getStartHandle();
                                    mcVO.endHandle = config.getEndHandle();
                                }
                                player.getFighter().startAIScript(config.replaceScript, mcVO);
                            }
                            else
                            {
                                AIControlVO aiVO = new AIControlVO();
                                aiVO.target = this;
                                aiVO.canBeAttack = config.canBeAttack;
                                aiVO.doBeAttackAction = config.doBeAttackAction;
                                aiVO.breakTrigger = config.breakTrigger;
                                aiVO.keepInvisibleInLogic = config.keepInvisibleInLogic;
                                player.getFighter().startAIScript(config.replaceScript, aiVO);
                                // Plain AI control also sets this player as the monster's main
                                // attack target after the script starts.
                                player.getRoleData().setMainAttackTarget(this.getID());
                            }
                        }
                    }
                    else
                    {
                        // Stopping reverses the start for living listed monsters: the script stops
                        // and normal AI is switched back on.
                        IPlayer player = null;
                        for (int i = 0, count = config.monsterIdList.Count; i < count; ++i)
                        {
                            player = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(config.monsterIdList[i]);
                            if (player == null)
                            {
                                continue;
                            }
                            if (player.getRoleData().getCurrentHP() <= 0)
                            {
                                continue;
                            }
                            player.getFighter().stopAIScript();
                            ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(config.monsterIdList[i], true);
                        }
                    }
                }
            }
            else if (point.config.triggerType == SceneConfigEnums.StateTriggerType.FreeRotation)
            {
                // Configs not matched by subclass above are handled by triggerType from here on.
                // Free rotation sets the sprite's free-turn flag, and toggle inverts its current
                // value.
                isTriggerValid = true;
                bool allow = point.activate;
                if (point.toggle)
                {
                    allow = !m_playerSprite.getFreeTurn();
                }
                m_playerSprite.setFreeTurn(allow);
            }
            else if (point.config.triggerType == SceneConfigEnums.StateTriggerType.Empty)
            {
                // Empty changes nothing but still counts as valid, so achievements, UI,
                // notifications and follow-up triggers still run.
                isTriggerValid = true;
            }
            else if (point.config.triggerType == SceneConfigEnums.StateTriggerType.PauseBattle)
            {
                // Pause and resume take effect, and count as valid, only when a battle is in
                // progress. Outside battle, the completion steps are skipped.
                if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() != BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
                {
                    isTriggerValid = true;
                    ApplicationControllerCenter.getInstance().battleApplicationController().pauseBattle(-1);
                }
            }
            else if (point.config.triggerType == SceneConfigEnums.StateTriggerType.ResumeBattle)
            {
                if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() != BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
                {
                    isTriggerValid = true;
                    ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
                }
            }
            else if (point.config.triggerType == SceneConfigEnums.StateTriggerType.LockRun)
            {
                isTriggerValid = true;
                this.setForbitRun(true);
            }
            else if (point.config.triggerType == SceneConfigEnums.StateTriggerType.Param)
            {
                // Param configs cover several settings chosen by paramType. The Environment branch
                // does not set isTriggerValid, so activating an environment skips the completion
                // steps.
                SceneParamStateTriggerConfig config = point.config as SceneParamStateTriggerConfig;
                if (config.paramType == SceneConfigEnums.StateParamType.Environment)
                {
                    SceneEnvironmentManager.instance.activeEnvironment(config.param);
                }
                else if (config.paramType == SceneConfigEnums.StateParamType.Achievement)
                {
                    // Achievement params hold an id after the marker text. The marker is removed
                    // and the rest must parse as an int; example: "_achieve_12" gives 12. A failed
                    // parse does nothing. A refused activation shows a prompt and leaves the
                    // trigger invalid.
                    if (config.param.Contains("_achieve_"))
                    {
                        int achieveID = 0;
                        if (int.TryParse(config.param.Replace("_achieve_", string.Empty), out achieveID))
                        {
                            if (ApplicationControllerCenter.getInstance().battleApplicationController().activeBattleAchieve(achieveID))
                            {
                                isTriggerValid = true;
                            }
                            else
                            {
                                ApplicationControllerCenter.getInstance().promptApplicationController().showSimplePromptMessageBox("Not Tower Copy");
                            }
                        }
                    }
                }
                else if (config.paramType == SceneConfigEnums.StateParamType.LockCameraReset)
                {
                    isTriggerValid = true;
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_CAMERA_RESET, true);
                }
                else if (config.paramType == SceneConfigEnums.StateParamType.LockCameraProperties)
                {
                    isTriggerValid = true;
                    HostCameraBase camera = TriggerCamera.instance.getFirstAvailableCamera();
                    // The camera is frozen only when it is not following and moveTest passes. Its
                    // real-time distance, FOV, offset and rotation are copied into its current
                    // values, so the view holds after stopFollow. The trigger counts as valid
                    // either way.
                    if (camera != null && !camera.followStateNow() && camera.moveTest())
                    {
                        camera.setIgnoreRegions(true);
                        camera.stopFollow();
                        camera.setCurrentDistance(camera.getRealTimeDistance());
                        camera.setCurrentFOV(camera.getRealTimeFOV());
                        camera.setCurrentOffset(camera.getRealTimeOffset());
                        camera.setCurrentRotation(camera.getRealTimeRotation());
                    }
                }
                else if (config.paramType == SceneConfigEnums.StateParamType.LockMagic)
                {
                    // Magic ids whose state is Unknown are ignored and leave the trigger invalid.
                    // Activating switches the magic off and deactivating switches it on. Toggle
                    // activates unless the magic is already off.
                    if (MagicState.instance.getBattleMagicState(config.paramInt) != MagicState.BattleMagicState.Unknown)
                    {
                        isTriggerValid = true;
                        bool active = point.activate;
                        if (point.toggle)
                        {
                            active = MagicState.instance.getBattleMagicState(config.paramInt) == MagicState.BattleMagicState.SwitchOff ? false : true;
                        }
                        if (active)
                        {
                            MagicState.instance.setBattleMagicState(config.paramInt, MagicState.BattleMagicState.SwitchOff);
                        }
                        else
                        {
                            MagicState.instance.setBattleMagicState(config.paramInt, MagicState.BattleMagicState.SwitchOn);
                        }
                    }
                }
                else if (config.paramType == SceneConfigEnums.StateParamType.ChangeRoleGroup)
                {
                    isTriggerValid = true;
                    bool active = point.activate;
                    if (point.toggle)
                    {
                        // Toggle activates unless the player is already in the group given by
                        // paramInt.
                        active = config.paramInt == this.getPlayerData().groupID ? false : true;
                    }
                    if (active)
                    {
                        this.getPlayerData().groupID = config.paramInt;
                        if (m_headerInfo != null)
                        {
                            m_headerInfo.updateHeaderGroupInfo();
                        }
                    }
                    else
                    {
                        // Restoring a group works by role. Players take their team group, or group
                        // 1 for the local player with no team entry. Other roles return to the
                        // sprite's original group. A non-local player without team info keeps its
                        // current group.
                        if (this.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
                        {
                            TeamMemberInfo teamInfo = ApplicationControllerCenter.getInstance().teamController.getMyTeamMember(this.getID());
                            if (teamInfo != null)
                            {
                                this.getPlayerData().groupID = teamInfo.groupid;
                                if (m_headerInfo != null)
                                {
                                    m_headerInfo.updateHeaderGroupInfo();
                                }
                            }
                            else if (this.getID() == GameCommonInfo.MY_UID)
                            {
                                this.getPlayerData().groupID = 1;
                                if (m_headerInfo != null)
                                {
                                    m_headerInfo.updateHeaderGroupInfo();
                                }
                            }
                        }
                        else
                        {
                            this.getPlayerData().groupID = m_playerSprite.getOriginalGroupID();
                            if (m_headerInfo != null)
                            {
                                m_headerInfo.updateHeaderGroupInfo();
                            }
                        }
                    }
                }
                else if (config.paramType == SceneConfigEnums.StateParamType.ResetRoleGroup)
                {
                    // ResetRoleGroup always performs the same restore as deactivating
                    // ChangeRoleGroup, whatever activate or toggle say.
                    isTriggerValid = true;
                    if (this.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
                    {
                        TeamMemberInfo teamInfo = ApplicationControllerCenter.getInstance().teamController.getMyTeamMember(this.getID());
                        if (teamInfo != null)
                        {
                            this.getPlayerData().groupID = teamInfo.groupid;
                            if (m_headerInfo != null)
                            {
                                m_headerInfo.updateHeaderGroupInfo();
                            }
                        }
                        else if (this.getID() == GameCommonInfo.MY_UID)
                        {
                            this.getPlayerData().groupID = 1;
                            if (m_headerInfo != null)
                            {
                                m_headerInfo.updateHeaderGroupInfo();
                            }
                        }
                    }
                    else
                    {
                        this.getPlayerData().groupID = m_playerSprite.getOriginalGroupID();
                        if (m_headerInfo != null)
                        {
                            m_headerInfo.updateHeaderGroupInfo();
                        }
                    }
                }
            }
            // Completion steps run only for branches that marked the trigger valid. They cover
            // achievement, end UI, notification, audio, follow-ups, the battle report and the
            // layout goal.
            if (isTriggerValid)
            {
                if (point.achievementId > 0)
                {
                    SceneAchievementPoint.triggerAchieve(point.achievementId);
                }
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger(point.endUITriggers, point.endUITrigger);
                if (!string.IsNullOrEmpty(point.endNotification))
                {
                    ApplicationFacade.getInstance().SendNotification(point.endNotification);
                }
                TriggerManager.instance.processEndTriggerAudio(point);
                if (!syncForced)
                {
                    m_dataMediator.increaseNextTriggerCounter();
                    m_dataMediator.addNextTrigger(point.nextTrigger, point.nextExecuteImmediately, point.nextIgnoreJudgeRoles);
                    m_dataMediator.addNextTriggerList(point.getNextTriggerList(), true, true);
                }
                ApplicationControllerCenter.getInstance().battleApplicationController().addTriggerActionComplete(this, point.id);
                // The layout goal is tried first by point id and, only if that returns false, by
                // point name.
                if(!ApplicationControllerCenter.getInstance().terrainApplicationController().tryFinishLayoutGoalByTrigger(point.id))
                {
                    ApplicationControllerCenter.getInstance().terrainApplicationController().tryFinishLayoutGoalByTrigger(point.getPointName());
                }
                // A point with no triggers left is disabled after this completion.
                if (point.getLeftTriggerCount() == 0)
                {
                    point.setDisable();
                }
            }
        }

        /// <summary>
        /// Undoes a state point's effect on exit. Unless syncForced, it requires an active point
        /// with deactiveOnLeave that accepts this player's role and groups, and it uses a trigger
        /// count. It schedules no follow-ups and runs none of the completion steps.
        /// </summary>
        protected void processSceneStateTriggerEndInner(SceneStateTriggerPoint point, bool forced = false, bool syncForced = false)
        {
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
            // Slide is always switched off here, regardless of toggle.
            if (point.config is SceneSlideStateTriggerConfig)
            {
                this.deactiveSlideMove(point.config as SceneSlideStateTriggerConfig);
            }
            else if (point.config is SceneAIStateTriggerConfig)
            {
                SceneAIStateTriggerConfig config = point.config as SceneAIStateTriggerConfig;
                if (config != null)
                {
                    // Unlike the start path, this loop does not skip monsters at 0 HP. Every
                    // existing listed monster stops its script and has normal AI switched back on.
                    IPlayer player = null;
                    for (int i = 0, count = config.monsterIdList.Count; i < count; ++i)
                    {
                        player = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(config.monsterIdList[i]);
                        if (player == null)
                        {
                            continue;
                        }
                        player.getFighter().stopAIScript();
                        ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(config.monsterIdList[i], true);
                    }
                }
            }
            else if (point.config is SceneChangeupStateTriggerConfig)
            {
                m_dataMediator.removeChangeupUser(point.config as SceneChangeupStateTriggerConfig);
            }
            else if (point.config is SceneInertiaStateTriggerConfig)
            {
                m_dataMediator.removeInertiaUser(point.config as SceneInertiaStateTriggerConfig);
            }            
            else if (point.config.triggerType == SceneConfigEnums.StateTriggerType.FreeRotation)
            {
                m_playerSprite.setFreeTurn(false);
            }
            else if (point.config.triggerType == SceneConfigEnums.StateTriggerType.PauseBattle)
            {
                // Each battle pause state is reversed on exit: ending a pause resumes the battle,
                // and ending a resume pauses it again, both only while in battle.
                if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() != BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
                {
                    ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
                }
            }
            else if (point.config.triggerType == SceneConfigEnums.StateTriggerType.ResumeBattle)
            {
                if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() != BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
                {
                    ApplicationControllerCenter.getInstance().battleApplicationController().pauseBattle(-1);
                }
            }
            else if (point.config.triggerType == SceneConfigEnums.StateTriggerType.LockRun)
            {
                this.setForbitRun(false);
            }
            else if (point.config.triggerType == SceneConfigEnums.StateTriggerType.Hurt)
            {
                // Removes every stored HurtVO created by this config, walking backwards so
                // RemoveAt is safe to call inside the loop.
                if (m_hurtVOList.Count > 0)
                {
                    int listCount = m_hurtVOList.Count;
                    for (int i = listCount - 1; i >= 0; --i)
                    {
                        if (point.config.Equals(m_hurtVOList[i].creator))
                        {
                            m_hurtVOList.RemoveAt(i);
                        }
                    }
                }
            }
            else if (point.config.triggerType == SceneConfigEnums.StateTriggerType.Param)
            {
                // The as cast yields null for other config types, and the null check then skips
                // all param handling.
                SceneParamStateTriggerConfig config = point.config as SceneParamStateTriggerConfig;
                if (config != null)
                {
                    if (config.paramType == SceneConfigEnums.StateParamType.Environment)
                    {
                        SceneEnvironmentManager.instance.deactiveEnvironment(config.param);
                    }
                    else if (config.paramType == SceneConfigEnums.StateParamType.LockCameraReset)
                    {
                        GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_CAMERA_RESET, false);
                    }
                    else if (config.paramType == SceneConfigEnums.StateParamType.LockCameraProperties)
                    {
                        // Releasing the camera lock re-enables regions whenever the camera is not
                        // following. Values are reset only if moveTest passes, and following
                        // resumes only when param parses as an int smoothing time. Example: "300"
                        // gives startFollow(300); a non-numeric param leaves the camera reset but
                        // not following.
                        HostCameraBase camera = TriggerCamera.instance.getFirstAvailableCamera();
                        if (camera != null && !camera.followStateNow())
                        {
                            camera.setIgnoreRegions(false);
                            if (camera.moveTest())
                            {
                                camera.resetCurrentDistance();
                                camera.resetCurrentFOV();
                                camera.resetCurrentOffset();
                                camera.resetCurrentRotation();
                                int smoothTime = 0;
                                if (int.TryParse(config.param, out smoothTime))
                                {
                                    camera.startFollow(smoothTime);
                                }
                            }
                        }
                    }
                    else if (config.paramType == SceneConfigEnums.StateParamType.LockMagic)
                    {
                        // Ending LockMagic switches the magic back on, provided its state is not
                        // Unknown.
                        if (MagicState.instance.getBattleMagicState(config.paramInt) != MagicState.BattleMagicState.Unknown)
                        {
                            MagicState.instance.setBattleMagicState(config.paramInt, MagicState.BattleMagicState.SwitchOn);
                        }
                    }
                    else if (config.paramType == SceneConfigEnums.StateParamType.ChangeRoleGroup)
                    {
                        // Ending ChangeRoleGroup restores the group the same way as the start
                        // path's deactivate branch: team group, group 1 for the local player, or
                        // the sprite's original group.
                        if (this.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
                        {
                            TeamMemberInfo teamInfo = ApplicationControllerCenter.getInstance().teamController.getMyTeamMember(this.getID());
                            if (teamInfo != null)
                            {
                                this.getPlayerData().groupID = teamInfo.groupid;
                                if (m_headerInfo != null)
                                {
                                    m_headerInfo.updateHeaderGroupInfo();
                                }
                            }
                            else if (this.getID() == GameCommonInfo.MY_UID)
                            {
                                this.getPlayerData().groupID = 1;
                                if (m_headerInfo != null)
                                {
                                    m_headerInfo.updateHeaderGroupInfo();
                                }
                            }
                        }
                        else
                        {
                            this.getPlayerData().groupID = m_playerSprite.getOriginalGroupID();
                            if (m_headerInfo != null)
                            {
                                m_headerInfo.updateHeaderGroupInfo();
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
