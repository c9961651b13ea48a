/*
 * Handles the battle screen's reactions to pass-condition events. It refreshes timers, progress
 * bars and star-condition markers as time and kills change, and flies a pooled trail effect toward
 * the day-copy progress bar. When a copy or copy gate is won or lost, it shuts down AI, input and
 * the battle timer, then builds the matching end message and sends it as COPY_END_DO. Results are
 * chosen first by battle type, so team battles report to the relay server, and then by the type of
 * m_currentPassProcessor, with a plain end message carrying drops and kills as the fallback.
 * m_currentCopyConfig and m_currentPassProcessor are read throughout and should describe the
 * running copy; arena-subtype failures may instead pause the battle and open the revive window.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.achievement;
using com.bridano.v2.copy;

namespace CyviDor
{
	public partial class BattleMediator : BaseNavigationApplicationViewMediator,
	IUITweenWrapperEventListener,
	IPromptEventListener,
	IBattleApplicationControllerEventListener,
	IDayCopyPassConditionProcessorEventListener,
	IRandomMonsterPassConditionProcessorEventListener,
	ISecretPassConditionProcessorEventListener,
	ITimePassConditionProcessorEventListener,
	ITowerPassConditionProcessorEventListener,
	IUIButtonWrapperEventListener,
    IUIToggleButtonWrapperEventListener,
    IGlobalTimerEventListener
	{
        #region IDayCopyPassConditionProcessorEventListener implementation

        /// <summary>
        /// Called as a day copy advances; pos is the world position the progress came from. Nothing
        /// is animated unless the info bar accepts the new progress and pos is non-zero, and the
        /// trail appears only when pos converts to a UI position.
        /// </summary>
        public void onDayCopyProgress (int pass, int total, Vector3 pos)
        {
            // When setProgress returns false the trail is skipped entirely, so the bar's own
            // return value decides whether this update gets an animation.
            if (!m_battleView.dayCopyInfo.setProgress(pass, total))
            {
                return;
            }
            
            // A zero vector is treated as having no source position, so the bar updates without a
            // flying trail.
            if (UtilityFunction.isVector3Zero (pos)) {
                return;
            }
            
            Vector3 uiPos = Vector3.zero;
            // The world-to-UI conversion fills uiPos by reference; if it fails the trail is
            // dropped rather than placed at the origin.
            if (UIUtility.worldToUIPosition (pos, ref uiPos, false, true)) {
                
                // Trail objects come from the shared UI pool and may be null; a reused object
                // still carries the components added on its first use.
                GameObject trailObj = PrefabPoolManager.instance.uiStuff.request(UIStuffPool.STUFF_TYPE_TRAIL);
                if (trailObj != null) {
					// Both tween ends are converted to pixel space because the tween drives
					// localPosition under the battle view.
					Vector3 abuiPos = UIWrapperLayout.instance.globalToPixel (uiPos);
					
					// Parenting under the battle view before setting scale and local position puts
					// the pooled object in this view's space wherever it was left before.
					trailObj.transform.parent = m_battleView.transform;
					trailObj.transform.localScale = Vector3.one;
					trailObj.transform.localPosition = abuiPos;
					trailObj.SetActive (true);
                    
					// One trail sound is played for each trail launched.
					m_battleView.dayCopyInfo.playTrailAudio();
                    
					// The destination is the bar's trail anchor, converted the same way as the
					// start so both ends share one coordinate space.
					Vector3 destPos = m_battleView.dayCopyInfo.trailDestination.position;
					Vector3 abdestPos = UIWrapperLayout.instance.globalToPixel (destPos);
					
					// A pooled object that already has TweenEventData was set up on an earlier
					// use, so its stored tweener is reused and no components are added again.
					TweenEventData tweenEvent = trailObj.GetComponent<TweenEventData> ();
					TweenPosition tweenPos = null;
					if (tweenEvent != null) {
						tweenPos = tweenEvent.getTweener () as TweenPosition;
					} else {
						// First use: the event component is added and tagged with the trail stuff
						// type before the tween is attached.
						tweenEvent = trailObj.AddComponent<TweenEventData> ();
						tweenEvent.setParam (UIStuffPool.STUFF_TYPE_TRAIL);
						
						// A TweenPosition already on the prefab keeps its own settings; only a
						// newly added one is set to one second and to ignore time scale.
						tweenPos = trailObj.GetComponent<TweenPosition> ();
						if (tweenPos == null) {
							tweenPos = trailObj.AddComponent<TweenPosition> ();
							tweenPos.ignoreTimeScale = true;
							tweenPos.duration = 1f;
						}
						
						// Ties the tween to the pool's recycle method, with the object tagged by
						// the trail stuff type set above.
						tweenEvent.setup (tweenPos, PrefabPoolManager.instance.uiStuff.recycle);
					}
					
					// from and to are set on every use because a reused tween still holds the
					// previous trail's endpoints.
					tweenPos.from = abuiPos;
					tweenPos.to = abdestPos;
					tweenEvent.startTween ();
                }
            }
        }
        
        #endregion
        
        #region IRandomMonsterPassConditionProcessorEventListener implementation

        /// <summary>
        /// A boss appearing in a random-monster copy is handled the same way as a player becoming
        /// ready.
        /// </summary>
        public void onRandomMonsterCopyBossShow (IPlayer player)
        {
            this.onPlayerIsReady (player);
        }
        
        /// <summary>
        /// Refreshes the kill-target display after a random monster dies; if the current processor
        /// is of any other type the display is left as it is.
        /// </summary>
        public void onRandomMonsterDead ()
        {
            if (m_currentPassProcessor is RandomMonsterPassConditionProcessor)
            {
                // Both counts come from the processor, so the display mirrors its own tally, for
                // example 3 kills of 10 needed.
                int totalkillCount = (m_currentPassProcessor as RandomMonsterPassConditionProcessor).GetNeedKillCount ();
                int progressCount = (m_currentPassProcessor as RandomMonsterPassConditionProcessor).GetKillCountProgress ();
                
                updateKillTarget (progressCount, totalkillCount);
            }
        }

        #endregion
        
		#region ITimePassConditionProcessorEventListener implementation

        /// <summary>
        /// Receives the remaining time and pushes it, truncated to whole seconds (12.8 shows as
        /// 12), to each visible countdown widget; bHurry is not read here.
        /// </summary>
        public void onPassConditionTimeLeft (float time, bool bHurry = true)
        {
            if (m_battleView != null)
            {
                if (m_battleView.timeView != null)
                {
                    // The PvP info bar gets the time only when the normal time view exists but is
                    // hidden, so at most one of the two shows it.
                    if (m_battleView.timeView.visible)
                    {
                        m_battleView.timeView.setTime((int)time);
                    }
                    else if (m_battleView.pvpBasicInfo.visible)
                    {
                        m_battleView.pvpBasicInfo.setTime((int)time);
                    }
                }
                
                // The secret bar, day-copy info and countdown view are each checked on their own,
                // so several can show the same time at once.
                if (m_battleView.secretBarWrapper  != null && m_battleView.secretBarWrapper.visible)
                {
                    m_battleView.secretBarWrapper.setTime((int)time);
                }
                
                if (m_battleView.dayCopyInfo != null && m_battleView.dayCopyInfo.visible)
                {
                    m_battleView.dayCopyInfo.setTime((int)time);
                }

                if (m_battleView.timeCountDownView != null && m_battleView.timeCountDownView.visible) {
                    m_battleView.timeCountDownView.setTime((int)time);
                }
            }
            
            // In PK score battles the remaining seconds are also broadcast as a notification, even
            // when m_battleView is null.
            if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() ==
                BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE)
            {
                this.sendNotification (ApplicationNotificationCenter.BATTLE_TIME_LEFT_COUNT_DOWN, (int)time, string.Empty);
            }
        }
        
        /// <summary>
        /// Receives elapsed battle time. When star refresh is on, it re-judges each star condition
        /// against the current battle state, then updates the team, time and day-copy time
        /// displays.
        /// </summary>
        public void onPassConditionTimeCost (float time)
        {
            if (m_battleView != null)
            {
                // m_refreshStarState gates the star re-evaluation; with it off, only the time
                // displays below change.
                if (m_refreshStarState && m_starConditions != null)
                {
                    // Without a current copy config the stars are drawn with copy ID and type 0,
                    // and the team-star branch below is never taken.
                    int copyID = 0;
                    int copyType = 0;
                    if (m_currentCopyConfig != null)
                    {
                        copyID = m_currentCopyConfig.getCopyID();
                        copyType = m_currentCopyConfig.getCopyType();
                    }
                    
                    KeyValueVO keyValue = null;
                    int count = m_starConditions.Count;
                    bool bAchieved = false;
                    // Each condition is judged afresh on every call, so a star can go from
                    // achieved back to not achieved, for example once a time limit passes or HP
                    // drops.
                    for (int i=0; i < count; i++)
                    {
                        // Reset for each condition, so a key that matches none of the branches is
                        // shown as not achieved.
                        bAchieved = false;
                        keyValue = m_starConditions[i];
                        // HP condition: the value is compared with current over maximum HP, scaled
                        // by 10000 and truncated. A value of 3000 is met while HP stays at or
                        // above 30% of maximum; a value of 0 or less is always met.
                        if (keyValue.m_key == CopyDefine.PASS_LEFT_BLOOD)
                        {
                            if (keyValue.m_value <= 0)
                            {
                                bAchieved = true;
                            }
                            else
                            {
                                int currentHP = (int)(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCurrentHP() / ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getHP() * 10000f);
                                
                                bAchieved = keyValue.m_value <= currentHP;
                            }
                        }
                        else if (keyValue.m_key == CopyDefine.PASS_IN_TIME)
                        {
                            // Time limit: met while elapsed time is within the value. A limit of
                            // 120 holds at 90 seconds and fails at 121; a value of 0 or less
                            // counts as no limit.
                            if (keyValue.m_value <= 0)
                            {
                                bAchieved = true;
                            }
                            else
                            {
                                bAchieved = keyValue.m_value >= time;
                            }
                        }
						//combin time
                        else if (keyValue.m_key == CopyDefine.PASS_IN_TIME2)
                        {
							// Unlike PASS_IN_TIME there is no shortcut for values of 0 or less, so
							// such a value is met only while elapsed time is not above it.
							bAchieved = keyValue.m_value >= time;
						}
                        else if (keyValue.m_key == CopyDefine.PASS_COMBO)
                        {
                            // Combo: met once the battle's highest combo reaches the value.
                            bAchieved = keyValue.m_value <= ApplicationControllerCenter.getInstance().battleApplicationController().getBattleMaxCombo();
                        }
                        else if (keyValue.m_key == CopyDefine.PASS_ALL_TREASURE)
                        {
                            bAchieved = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleTreasureFull();
                        }
                        else if (keyValue.m_key == CopyDefine.PASS_PASS_COPY)
                        {
                            // Clearing the copy counts as met whenever it is evaluated here.
                            bAchieved = true;
                        }
                        else if (keyValue.m_key == CopyDefine.PASS_LESS_BEATTACK)
                        {
                            // Met while the number of times the player was hit stays at or below
                            // the value.
                            bAchieved = keyValue.m_value >= ApplicationControllerCenter.getInstance().battleApplicationController().getBattleBeAttackCount();
                        }
                        else if (keyValue.m_key == CopyDefine.PASS_USE_HPBOTTLE)   // 剩余血瓶数
                        {
                            // Met while the count returned by getUseHPBottle stays at or below the
                            // value.
                            bAchieved = keyValue.m_value >= ApplicationControllerCenter.getInstance().battleApplicationController().getUseHPBottle();
                        }

                        // The star index i matches the condition's position in m_starConditions.
                        m_battleView.setSingleCopyStarAt (copyID, i, keyValue.m_key, keyValue.m_value, bAchieved);
                        
                        // Team views get the same star only for copy type 6, or for copy type 1
                        // while the battle is a team-single battle.
                        if (copyType == 6 || 
                            (copyType == 1 && ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE))
                        {
                            m_battleView.teamView.setTeamCopyStarAt (copyID, i, keyValue.m_key, keyValue.m_value, bAchieved);
                        }
                        
                    }
                }
                
                // The time displays update on every call, whether or not stars were refreshed.
                if (m_battleView.teamView != null)
                {
                    m_battleView.teamView.updateTimeCount((int)time);
                }
                
                if (m_battleView.timeView != null)
                {
                    m_battleView.timeView.setTime((int)time);
                }
                
                // The day-copy wrapper gets elapsed seconds here, while dayCopyInfo gets the
                // remaining time in onPassConditionTimeLeft.
                if (m_battleView.m_dayCopyWrapper.visible)
                {
                    m_battleView.m_dayCopyWrapper.setNowSecs((int)time);
                }
            }			
        }
        
        #endregion
        
        #region ICopyGatePassConditionProcessorEventListener implementation

        /// <summary>
        /// Ends a secret or xiuxing copy when one of its gates is cleared; other copy types, or a
        /// null config, do nothing.
        /// </summary>
        public void onCopyGatePassSuccess(CopyPartConfigData part)
        {
			if (m_currentCopyConfig != null)
			{
                if (m_currentCopyConfig.getCopyType() == CopyDefine.COPY_TYPE_SECRET)
                {
                    // AI, key input and the battle timer are stopped before any result is sent, so
                    // nothing acts after the gate is cleared.
                    ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
                    ApplicationControllerCenter.getInstance().battleApplicationController().endTime();
                    
                    // If the battle has already been left, input stays disabled but no result is
                    // sent.
                    if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() == BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
                    {
                        return;
                    }
                    
                    // The SecretComb achievement is granted when the player reached a combo and no
                    // combo break was recorded.
                    if (SceneAchievementPoint.canTriggerAchieve(SceneConfigEnums.AchievementIDs.SecretComb))
                    {
                        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                        if (roleData != null)
                        {
                            if (roleData.nMaxCombo > 0 && roleData.nComboBreak <= 0) {
                                SceneAchievementPoint.triggerAchieve(SceneConfigEnums.AchievementIDs.SecretComb);
                            }
                        }
                    }
                    
                    // The copy ID comes from the secret copy info held by the copy controller, not
                    // from m_currentCopyConfig.
                    com.bridano.v2.copy.MessageSecretCopyNoti secretCopyInfo = ApplicationControllerCenter.getInstance().copyApplicationController().getSecretCopyInfo();
                    int copyId = secretCopyInfo.copyid;
                    
                    // Drops become type/count pairs with null entries skipped; with no drops the
                    // list passed on stays null.
                    List<DropItemVO> dropItemList = ApplicationControllerCenter.getInstance().battleApplicationController().getDropItemList();
                    List<com.bridano.v2.character.AttrKeyValue> equipItemList = null;
                    if (dropItemList != null && dropItemList.Count > 0)
                    {
                        equipItemList = new List<com.bridano.v2.character.AttrKeyValue>();
                        
                        int count = dropItemList.Count;
                        DropItemVO dropItemVO = null;
                        com.bridano.v2.character.AttrKeyValue keyValue = null;
                        for (int i=0; i < count; ++i)
                        {
                            dropItemVO = dropItemList[i];
                            if (dropItemVO == null) {
                                continue;
                            }
                            
                            keyValue = new com.bridano.v2.character.AttrKeyValue();
                            
                            keyValue.key = dropItemVO.dropType;
                            keyValue.value = dropItemVO.dropCount;
                            
                            equipItemList.Add(keyValue);
                        }
                    }
                    
                    ApplicationFacade.getInstance().SendNotification (ApplicationNotificationCenter.COPY_END_DO, createEndNoti (copyId, equipItemList, ApplicationControllerCenter.getInstance().battleApplicationController().getKillMonsters()));
                }
				else if (m_currentCopyConfig.getCopyType() == CopyDefine.COPY_TYPE_XIUXING)
				{
					// Xiuxing copies also disable member key control, then post their own success
					// notification before running the general success path.
					ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
					ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
					ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableMemberKeyControl();
					ApplicationControllerCenter.getInstance().battleApplicationController().endTime();
					
					this.sendNotification (ApplicationNotificationCenter.XIUXING_COPY_PASS_SUCCESS);
					// onCopyPassSuccess repeats the AI and key shutdown and then picks the end
					// message by processor type.
					onCopyPassSuccess(m_currentCopyConfig);
				}
			}
        }
        
        /// <summary>
        /// Counterpart of onCopyGatePassSuccess for a failed gate: secret copies send a failure
        /// result at once, while xiuxing copies may first offer a revive.
        /// </summary>
        public void onCopyGatePassFailed(CopyPartConfigData part)
        {
			if (m_currentCopyConfig != null)
			{
                if (m_currentCopyConfig.getCopyType() == CopyDefine.COPY_TYPE_SECRET)
                {
                    ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
                    ApplicationControllerCenter.getInstance().battleApplicationController().endTime();
                    
                    if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() == BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
                    {
                        return;
                    }
                    
                    com.bridano.v2.copy.MessageSecretCopyNoti secretCopyInfo = ApplicationControllerCenter.getInstance().copyApplicationController().getSecretCopyInfo();
                    int copyId = secretCopyInfo.copyid;
                    
                    // Only the copy ID and kill list are sent on failure; no drops.
                    MessageCopyEndNoti endNoti = createFailedEndNoti (copyId, ApplicationControllerCenter.getInstance().battleApplicationController().getKillMonsters());
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COPY_END_DO, endNoti);
                }
				else if (m_currentCopyConfig.getCopyType() == CopyDefine.COPY_TYPE_XIUXING)
				{
					ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
					ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
					ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableMemberKeyControl();
					ApplicationControllerCenter.getInstance().battleApplicationController().endTime();
					
					// A revive is offered only outside team-single battles, in arena-subtype
					// copies whose fight config allows revives, and while fewer revives have been
					// used than allowed: 1 used of 2 opens the window, 2 of 2 does not.
					if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() != BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE &&
					    m_currentCopyConfig != null && m_currentCopyConfig.getSubType() == CopyConfigData.COPY_SUB_TYPE_ARENA)
					{
						CopyFightConfigData copyFightConfigData = ConfigDataManagerCenter.getInstance().getData (ConfigDataType.COPY_FIGHT, m_currentCopyConfig.getCopyType()) as CopyFightConfigData;
						if (copyFightConfigData != null && copyFightConfigData.getCanRevive() && ApplicationControllerCenter.getInstance().battleApplicationController().getReviveCount() < copyFightConfigData.getTotalRevive())
						{
							// The battle is paused for this player and the revive window opened;
							// this method then returns without sending any result.
							ApplicationControllerCenter.getInstance().battleApplicationController().pauseBattle(GameCommonInfo.MY_UID);
							GameFunction.showMediator(WindowMediatorNameDefine.REVIVE_MEDIATOR);
							return;
						}
					}
					
					// With no revive available, the failure is finished through
					// onCopyGatePassFailedInner.
					onCopyGatePassFailedInner();
				}
			}
        }
        
        /// <summary>
        /// Sends the failure result for the current copy config. It repeats the AI, input and timer
        /// shutdown itself, so callers need not have done it. Nothing is sent when no config is set
        /// or the battle has been left, and team battles go to processTeamCopyPassFailed.
        /// </summary>
        protected void onCopyGatePassFailedInner()
        {
            if (m_currentCopyConfig == null)
            {
                Debug.LogError("no current copy config");
                return;
            }
            
            ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableMemberKeyControl();
            ApplicationControllerCenter.getInstance().battleApplicationController().endTime();
            
            if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() == BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
            {
                return;
            }
            
            // A true return means the team path has reported the result, so the single-player end
            // message is not sent.
            if (processTeamCopyPassFailed(m_currentCopyConfig))
            {
                return;
            }
            
            MessageCopyEndNoti endNoti = createFailedEndNoti (m_currentCopyConfig.getCopyID(), ApplicationControllerCenter.getInstance().battleApplicationController().getKillMonsters());
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COPY_END_DO, endNoti);
            
            
        }
        
        public void onSubCopyPassSuccess(BaseCopyConfigData copy)
        {
            
        }
        
        public void onSubCopyPassFailed(BaseCopyConfigData copy)
        {
            
        }
        
        /// <summary>
        /// Sends the win result for copy, in order: out-of-battle and team-activity battles send
        /// nothing, team battle types report to the relay server, and only then is the end message
        /// chosen by pass processor type.
        /// </summary>
        public void onCopyPassSuccess(BaseCopyConfigData copy)
        {
            ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
            
            // AI and key control are already off when this early return is taken.
            if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() == BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
            {
                return;
            }
            
            // Team activity battles return here without any end message.
            if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY)
            {
                return;
            }
            
            if (processTeamCopyPassSuccess(copy))
            {
                return;
            }
            
            // PK: the local player is passed as the winner and the processor's opponent as the
            // loser.
            if (m_currentPassProcessor != null && m_currentPassProcessor is PKPassConditionProcessor)
            {
                int copyId = -1;
                int copyType = -1;
                
                // PK match battles use a fixed scene ID per terrain scene type (JJC, expedition,
                // ship), all with COPY_TYPE_TEAM_PK; any other scene type leaves both values at
                // -1.
                if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH)
                {
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_JJC)
                    {
                        copyId = GameCommonInfo.JJC_SCENE;
                        copyType = CopyDefine.COPY_TYPE_TEAM_PK;
                    }
                    else if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_EXPEDITION)
                    {
                        copyId = GameCommonInfo.YZ_SCENE;
                        copyType = CopyDefine.COPY_TYPE_TEAM_PK;
                    }
                    else if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_SHIP)
                    {
                        copyId = GameCommonInfo.SHIP_SCENE;
                        copyType = CopyDefine.COPY_TYPE_TEAM_PK;
                    }
                }
                else
                {
                    // Other PK battles use the copy's own ID and the current config's type, with
                    // -1 as type when there is no config.
                    copyId = copy.getId();
                    if (m_currentCopyConfig != null)
                    {
                        copyType = m_currentCopyConfig.getCopyType();
                    }
                }
                
                MessageCopyEndNoti endNoti = createPkEndNoti(copyId, GameCommonInfo.MY_UID, (m_currentPassProcessor as PKPassConditionProcessor).getPkPlayer(), copyType);
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COPY_END_DO, endNoti);
            }
            else if (m_currentPassProcessor != null && m_currentPassProcessor is GVGCopyPassConditionProcessor)
            {
                int copyId = -1;
                int copyType = -1;
                
                // GVG: PK score battles use the fixed score scene and type; the two IDs sent are
                // band IDs, the local player's band first.
                if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE)
                {
                    copyId = GameCommonInfo.PK_SCORE_SCENE;
                    copyType = CopyDefine.COPY_TYPE_PK_SCORE;
                }
                else
                {
                    copyId = copy.getId();
                    if (m_currentCopyConfig != null)
                    {
                        copyType = m_currentCopyConfig.getCopyType();
                    }
                }
                
                MessageCopyEndNoti endNoti = createPkEndNoti(copyId,
				                                             ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getRoleData().getBandID(),
				                                             (m_currentPassProcessor as GVGCopyPassConditionProcessor).getPkBandID(), copyType);
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COPY_END_DO, endNoti);
            }
            else if (m_currentPassProcessor != null && m_currentPassProcessor is DayCopyPassConditionProcessor)
            {
                // Day copies send BattleStateDefine.COPY_PASS_SUCCESS as their result code
                // together with kills.
                MessageCopyEndNoti dayCopyEndNoti = createDayCopyEndNoti(BattleStateDefine.COPY_PASS_SUCCESS, copy.getId(), ApplicationControllerCenter.getInstance().battleApplicationController().getKillMonsters());
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COPY_END_DO, dayCopyEndNoti);
            }
            else
            {
                // AlmostDead achievement: triggered when current HP is below 1% of maximum at the
                // moment of victory, for example 9 of 1000 HP.
                if (SceneAchievementPoint.canTriggerAchieve(SceneConfigEnums.AchievementIDs.AlmostDead))
                {
                    RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                    if (roleData != null)
                    {
                        float hpPercent = roleData.getCurrentHP() / roleData.getHP();
                        if (hpPercent < 0.01f)
                        {
                            SceneAchievementPoint.triggerAchieve(SceneConfigEnums.AchievementIDs.AlmostDead);
                        }
                    }
                }

                // Same drop conversion as the secret gate path: non-null drops become type/count
                // pairs, and a null or empty drop list sends null.
                List<DropItemVO> dropItemList = ApplicationControllerCenter.getInstance().battleApplicationController().getDropItemList();
                List<com.bridano.v2.character.AttrKeyValue> equipItemList = null;
                if (dropItemList != null && dropItemList.Count > 0)
                {
                    equipItemList = new List<com.bridano.v2.character.AttrKeyValue>();
                    
                    int count = dropItemList.Count;
                    DropItemVO dropItemVO = null;
                    com.bridano.v2.character.AttrKeyValue keyValue = null;
                    for (int i=0; i < count; ++i)
                    {
                        dropItemVO = dropItemList[i];
                        if (dropItemVO == null) {
                            continue;
                        }
                        
                        keyValue = new com.bridano.v2.character.AttrKeyValue();
                        
                        keyValue.key = dropItemVO.dropType;
                        keyValue.value = dropItemVO.dropCount;
                        
                        equipItemList.Add(keyValue);
                    }
                }

                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COPY_END_DO, createEndNoti(copy.getId(), equipItemList, ApplicationControllerCenter.getInstance().battleApplicationController().getKillMonsters()));
            }
        }
        
        /// <summary>
        /// Handles a lost copy. The player's role data is recorded as dead first, even if the
        /// battle has already been left; after that the same out-of-battle, team-activity and team
        /// checks as the success path apply.
        /// </summary>
        public void onCopyPassFailed(BaseCopyConfigData copy)
        {
            ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
            
            updateBattleDeadRoleData(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData());
            
            if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() == BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
            {
                return;
            }
            
            if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY)
            {
                return;
            }
            
            if (processTeamCopyPassFailed(copy))
            {
                return;
            }
            
            if (m_currentCopyConfig != null)
            {
                // Hundred-floor and hundred-meter copies treat a loss as the end of the run and go
                // through the success path instead.
                if (m_currentCopyConfig.getCopyType() == CopyDefine.COPY_TYPE_100FLOOR ||
                    m_currentCopyConfig.getCopyType() == CopyDefine.COPY_TYPE_100METER)
                {
                    onCopyPassSuccess (m_currentCopyConfig);
                    return;
                }
				//减去复活次数考虑
                else if (m_currentCopyConfig.getSubType() == CopyConfigData.COPY_SUB_TYPE_ARENA)
                {
                    // Arena-subtype copies whose fight config allows revives may open the revive
                    // window instead of ending.
                    CopyFightConfigData copyFightConfigData = ConfigDataManagerCenter.getInstance().getData (ConfigDataType.COPY_FIGHT, m_currentCopyConfig.getCopyType()) as CopyFightConfigData;
                    if (copyFightConfigData != null && copyFightConfigData.getCanRevive())
                    {
						// Single copies offer revives only for main copies; other types offer them
						// outside team-single battles. Both need fewer revives used than the fight
						// config's total.
						if (m_currentCopyConfig.getCopyType() == CopyDefine.COPY_TYPE_SINGLE)
						{
							if (CopyConfigData.isMainCopy (m_currentCopyConfig.getCopyID()) && ApplicationControllerCenter.getInstance().battleApplicationController().getReviveCount() < copyFightConfigData.getTotalRevive())
							{
								ApplicationControllerCenter.getInstance().battleApplicationController().pauseBattle(GameCommonInfo.MY_UID);
								
								GameFunction.showMediator(WindowMediatorNameDefine.REVIVE_MEDIATOR);
								return;
							}

						}
						else if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() != BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE &&
						         ApplicationControllerCenter.getInstance().battleApplicationController().getReviveCount() < copyFightConfigData.getTotalRevive())
                        {
                            ApplicationControllerCenter.getInstance().battleApplicationController().pauseBattle(GameCommonInfo.MY_UID);
                            
                            GameFunction.showMediator(WindowMediatorNameDefine.REVIVE_MEDIATOR);
                            return;
                        }
                    }
                }
            }
            
            // With no revive offered, the failure result is sent by onCopyPassFailedInner.
            onCopyPassFailedInner(copy);
        }
        
        /// <summary>
        /// Builds the failure end message by pass processor type, choosing copy ID and type the
        /// same way as onCopyPassSuccess but with the two sides swapped.
        /// </summary>
        public void onCopyPassFailedInner(BaseCopyConfigData copy)
        {
            if (m_currentPassProcessor != null && m_currentPassProcessor is PKPassConditionProcessor)
            {
                int copyId = -1;
                int copyType = -1;
                
                // Same scene-type mapping as the win case; unmatched scene types keep -1 for both
                // ID and type.
                if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH)
                {
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_JJC)
                    {
                        copyId = GameCommonInfo.JJC_SCENE;
                        copyType = CopyDefine.COPY_TYPE_TEAM_PK;
                    }
                    else if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_EXPEDITION)
                    {
                        copyId = GameCommonInfo.YZ_SCENE;
                        copyType = CopyDefine.COPY_TYPE_TEAM_PK;
                    }
                    else if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_SHIP)
                    {
                        copyId = GameCommonInfo.SHIP_SCENE;
                        copyType = CopyDefine.COPY_TYPE_TEAM_PK;
                    }
                }
                else
                {
                    copyId = copy.getId();
                    if (m_currentCopyConfig != null)
                    {
                        copyType = m_currentCopyConfig.getCopyType();
                    }
                }
                
                // Roles are reversed from the win case: the opponent goes in the first ID slot and
                // the local player in the second.
                MessageCopyEndNoti endNoti = createPkFailedEndNoti (copyId, (m_currentPassProcessor as PKPassConditionProcessor).getPkPlayer(), GameCommonInfo.MY_UID, copyType);
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COPY_END_DO, endNoti);
            }
            else if (m_currentPassProcessor != null && m_currentPassProcessor is GVGCopyPassConditionProcessor)
            {
                int copyId = -1;
                int copyType = -1;
                
                if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE)
                {
                    copyId = GameCommonInfo.PK_SCORE_SCENE;
                    copyType = CopyDefine.COPY_TYPE_PK_SCORE;
                }
                else
                {
                    copyId = copy.getId();
                    if (m_currentCopyConfig != null)
                    {
                        copyType = m_currentCopyConfig.getCopyType();
                    }
                }
                
                // GVG failure reuses createPkEndNoti with the enemy band first and the local band
                // second.
                MessageCopyEndNoti endNoti = createPkEndNoti (copyId, (m_currentPassProcessor as GVGCopyPassConditionProcessor).getPkBandID(),
				                                              ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getRoleData().getBandID(), copyType);
                
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COPY_END_DO, endNoti);
            }
            else if (m_currentPassProcessor != null && m_currentPassProcessor is DayCopyPassConditionProcessor)
            {
                // Day-copy failure uses EntityDefine.DAY_COPY_RESULT_FAILED as the result code.
                MessageCopyEndNoti dayCopyEndNoti = createDayCopyEndNoti(EntityDefine.DAY_COPY_RESULT_FAILED, copy.getId(), ApplicationControllerCenter.getInstance().battleApplicationController().getKillMonsters());
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COPY_END_DO, dayCopyEndNoti);
            }
            else
            {
                // The default failure carries the copy ID and kills but no drops.
                MessageCopyEndNoti endNoti = createFailedEndNoti(copy.getId(), ApplicationControllerCenter.getInstance().battleApplicationController().getKillMonsters());
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COPY_END_DO, endNoti);
            }
        }
        #endregion

        #region team 

        /// <summary>
        /// Reports a win to the relay server for team battle types and returns true when it did,
        /// which stops onCopyPassSuccess from sending anything more. Any other battle type returns
        /// false with nothing sent.
        /// </summary>
        protected bool processTeamCopyPassSuccess(BaseCopyConfigData copy)
        {
            // Battle types are checked in order TEAM_PVP, TEAM_SINGLE, TEAM_PVE, TEAM_GVG; the
            // first match sends its message and returns.
            if (ApplicationControllerCenter.getInstance().battleApplicationController().
                getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
            {
                // 通知服务器通关
                CrossRaceEndGameInfo info = new CrossRaceEndGameInfo();
                info.raceid = ApplicationControllerCenter.getInstance().teamController.getMyTeamID();
                // Copy configs report their copy ID; other config types fall back to getId.
                info.copyid = copy is CopyConfigData ? (copy as CopyConfigData).getCopyID() : copy.getId();
                info.sucess = 1;
                CrossRaceEndGameInfoInPK pk_info = new CrossRaceEndGameInfoInPK();
                pk_info.wincharid = GameCommonInfo.MY_UID;
                // The loser is the PK opponent when the processor is a PK processor, otherwise 0.
                if (m_currentPassProcessor is PKPassConditionProcessor) {
                    pk_info.losecharid = (m_currentPassProcessor as PKPassConditionProcessor).getPkPlayer();
                } else {
                    pk_info.losecharid = 0;
                }
                info.pk_info = pk_info;
                this.sendNotification(ApplicationNotificationCenter.RELAY_SERVER_PLAYER_END_GAME_DO, info);

                return true;
            }
            else if (ApplicationControllerCenter.getInstance().battleApplicationController().
                     getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE)
            {
                // 保存数据到cache
                int copyid = copy is CopyConfigData ? (copy as CopyConfigData).getCopyID() : copy.getId();
                // The copy data is cached before the relay server is told of the clear.
                CopyProxy.saveSIngleCopyData(copyid);

                // 通知服务器通关
                CrossRaceEndGameInfo info = new CrossRaceEndGameInfo();
                info.raceid = ApplicationControllerCenter.getInstance().teamController.getMyTeamID();
                info.copyid = copyid;
                info.sucess = 1;
                CrossRaceEndGameInfoInMPVE pveInfo = new CrossRaceEndGameInfoInMPVE();
                BattleResultInfo resultInfo = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleResultInfo();
                com.bridano.v2.character.AttrKeyValue achieveInfo = null;
                // Eight star results, keyed 1 to 8, are read from the battle result info and added
                // in that order.
                for (int i = 1; i < 9; ++i) {
                    achieveInfo = new com.bridano.v2.character.AttrKeyValue();
                    achieveInfo.key = i;
                    achieveInfo.value = resultInfo.getAchieve(i);
                    pveInfo.stars.Add(achieveInfo);
                }
                info.mpve_info = pveInfo;
                this.sendNotification(ApplicationNotificationCenter.RELAY_SERVER_PLAYER_END_GAME_DO, info);

                return true;
            }
            else if (ApplicationControllerCenter.getInstance().battleApplicationController().
                     getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE)
            {
                // 通知服务器通关
                CrossRaceEndGameInfo info = new CrossRaceEndGameInfo();
                info.raceid = ApplicationControllerCenter.getInstance().teamController.getMyTeamID();
                info.copyid = copy is CopyConfigData ? (copy as CopyConfigData).getCopyID() : copy.getId();
                info.sucess = 1;
                CrossRaceEndGameInfoInBattle pveInfo = new CrossRaceEndGameInfoInBattle();
                BattleResultInfo resultInfo = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleResultInfo();
                com.bridano.v2.character.AttrKeyValue achieveInfo = null;
                for (int i = 1; i < 9; ++i) {
                    achieveInfo = new com.bridano.v2.character.AttrKeyValue();
                    achieveInfo.key = i;
                    achieveInfo.value = resultInfo.getAchieve(i);
                    pveInfo.stars.Add(achieveInfo);
                }
                // Team PvE also sends the battle result's timeSec as left_time.
                pveInfo.left_time = resultInfo.timeSec;
                info.battle_info = pveInfo;
                this.sendNotification(ApplicationNotificationCenter.RELAY_SERVER_PLAYER_END_GAME_DO, info);
                
                return true;
            }
            else if (ApplicationControllerCenter.getInstance().battleApplicationController().
                     getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG)
            {
                // 通知服务器通关
                CrossRaceEndGameInfo info = new CrossRaceEndGameInfo();
                info.raceid = ApplicationControllerCenter.getInstance().teamController.getMyTeamID();
                info.copyid = copy is CopyConfigData ? (copy as CopyConfigData).getCopyID() : copy.getId();
                info.sucess = 1;

                RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                // Group 1 is assumed when role data is missing.
                int teamGroupID = 1;
                if (roleData != null) {
                    teamGroupID = roleData.groupID;
                }
                CrossRaceEndGameInfoInPK pk_info = new CrossRaceEndGameInfoInPK();
                pk_info.wincharid = GameCommonInfo.MY_UID;
                // The loser is taken from the other side: group 1 reports the first enemy team
                // player, any other group the first team player, and 0 is sent when the processor
                // is not a GVG processor.
                if (m_currentPassProcessor is GVGCopyPassConditionProcessor) {
                    if (teamGroupID == 1) {
                        pk_info.losecharid = (m_currentPassProcessor as GVGCopyPassConditionProcessor).getFirstEnemyTeamPlayerID();
                    } else {
                        pk_info.losecharid = (m_currentPassProcessor as GVGCopyPassConditionProcessor).getFirstTeamPlayerID();
                    }
                } else {
                    pk_info.losecharid = 0;
                }
                info.pk_info = pk_info;
                this.sendNotification(ApplicationNotificationCenter.RELAY_SERVER_PLAYER_END_GAME_DO, info);
                
                return true;
            }
            
            return false;
        }
        
        #endregion
	}
}
