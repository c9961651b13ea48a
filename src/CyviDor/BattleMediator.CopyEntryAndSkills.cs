/*
 * Reports a failed team copy to the relay server and forwards the local player's skill, combo,
 * buff and carrier cooldown events to the battle view. It also drives the battle UI as a copy is
 * entered, prepared, started and left. onPrepareBattleStart picks a path by battle type and copy
 * type. It may start the battle at once, only tell the server that loading finished, play the
 * teleport appear effect and resume in doBattleUITweenShow from its completion callback, or play a
 * tween queue right away. Big-skill mode runs as a chain of callbacks: enter camera move, camera
 * pause, resume battle and follow, then the stored callback fires once. onLeaveBigSkillMode
 * restores the controls and replays an end or exit of battle recorded in the m_cached flags; the
 * copy fields and these flags are shared by the handlers, so the order in which they are set and
 * reset matters.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.copy;
using com.bridano.v2.expedition;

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
        /// <summary>
        /// Sends one RELAY_SERVER_PLAYER_END_GAME_DO notification with sucess set to 0 and returns
        /// true when the battle type is team PvP, team single, team PvE or team GvG. For any other
        /// battle type it sends nothing and returns false, which lets the caller tell whether the
        /// failure was reported here.
        /// </summary>
        protected bool processTeamCopyPassFailed(BaseCopyConfigData copy)
        {
            // The battle type is fetched again for each else-if. The four branches share the team
            // ID, copy ID and failure flag and differ only in the extra data they attach.
            if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
            {
                CrossRaceEndGameInfo raceInfo = new CrossRaceEndGameInfo();
                raceInfo.raceid = ApplicationControllerCenter.getInstance().teamController.getMyTeamID();
                // A CopyConfigData reports its copy ID through getCopyID, and every other config
                // type falls back to getId. Every branch makes the same choice.
                raceInfo.copyid = (copy is CopyConfigData) ? (copy as CopyConfigData).getCopyID() : copy.getId();
                raceInfo.sucess = 0;
                CrossRaceEndGameInfoInPK pkInfo = new CrossRaceEndGameInfoInPK();
                // The PvP winner is the PK player held by the current pass processor. If a
                // processor of another type is active, wincharid is 0, and in both cases the local
                // player is recorded as the loser.
                if (m_currentPassProcessor is PKPassConditionProcessor)
                {
                    pkInfo.wincharid = (m_currentPassProcessor as PKPassConditionProcessor).getPkPlayer();
                }
                else
                {
                    pkInfo.wincharid = 0;
                }
                pkInfo.losecharid = GameCommonInfo.MY_UID;
                raceInfo.pk_info = pkInfo;

                sendNotification("RELAY_SERVER_PLAYER_END_GAME_DO", raceInfo);

                return true;
            }
            else if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE)
            {
                // Team single copies save the copy ID through CopyProxy before reporting and
                // attach no PK info.
                int copyid = (copy is CopyConfigData) ? (copy as CopyConfigData).getCopyID() : copy.getId();
                CopyProxy.saveSIngleCopyData(copyid);

                CrossRaceEndGameInfo raceInfo = new CrossRaceEndGameInfo();
                raceInfo.raceid = ApplicationControllerCenter.getInstance().teamController.getMyTeamID();
                raceInfo.copyid = copyid;
                raceInfo.sucess = 0;

                sendNotification("RELAY_SERVER_PLAYER_END_GAME_DO", raceInfo);

                return true;
            }
            else if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE)
            {
                // Team PvE sends only the team, the copy and the failure flag, with no PK info.
                CrossRaceEndGameInfo raceInfo = new CrossRaceEndGameInfo();
                raceInfo.raceid = ApplicationControllerCenter.getInstance().teamController.getMyTeamID();
                raceInfo.copyid = (copy is CopyConfigData) ? (copy as CopyConfigData).getCopyID() : copy.getId();
                raceInfo.sucess = 0;

                sendNotification("RELAY_SERVER_PLAYER_END_GAME_DO", raceInfo);

                return true;
            }
            else if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG)
            {
                CrossRaceEndGameInfo raceInfo = new CrossRaceEndGameInfo();
                raceInfo.raceid = ApplicationControllerCenter.getInstance().teamController.getMyTeamID();
                raceInfo.copyid = (copy is CopyConfigData) ? (copy as CopyConfigData).getCopyID() : copy.getId();
                raceInfo.sucess = 0;

                RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                // Group 1 is assumed when no role data exists. With group 1 the winner comes from
                // getFirstEnemyTeamPlayerID, and with any other group from getFirstTeamPlayerID,
                // so groupID 2 reports the first team player as the winner. A processor that is
                // not GVGCopyPassConditionProcessor gives wincharid 0.
                int myGroupIDType = 1;
                if (roleData != null)
                {
                    myGroupIDType = roleData.groupID;
                }

                CrossRaceEndGameInfoInPK pkInfo = new CrossRaceEndGameInfoInPK();
                if (m_currentPassProcessor is GVGCopyPassConditionProcessor)
                {
                    if (myGroupIDType == 1)
                    {
                        pkInfo.wincharid = (m_currentPassProcessor as GVGCopyPassConditionProcessor).getFirstEnemyTeamPlayerID();
                    }
                    else
                    {
                        pkInfo.wincharid = (m_currentPassProcessor as GVGCopyPassConditionProcessor).getFirstTeamPlayerID();
                    }
                }
                else
                {
                    pkInfo.wincharid = 0;
                }
                pkInfo.losecharid = GameCommonInfo.MY_UID;
                raceInfo.pk_info = pkInfo;

                sendNotification("RELAY_SERVER_PLAYER_END_GAME_DO", raceInfo);

                return true;
            }

            return false;
        }

        #region IBattleApplicationControllerEventListener
        /// <summary>
        /// Handles only cooldowns of the local player, matched by the role's uniqueID. It is
        /// skipped when the view, the list or the player is null, and each SkillCDInfo in the list
        /// is applied in order through setSkillCD.
        /// </summary>
        public void onSkillCDChange(IPlayer player, List<SkillCDInfo> info)
        {
            if (null != m_battleView)
            {
                if (info != null && player != null && player.getRoleData().uniqueID == GameCommonInfo.MY_UID)
                {
                    //应对一个技能按键CD由多种技能组成的情况，比如金刚不坏到期会取消血秒和十方斩
                    int _infoCount = info.Count ;
                    for(int i = 0;i < _infoCount;i ++)
                    {
                        m_battleView.setSkillCD(player, info[i]);
                    }
                }
            }
        }

        public void onUniqueSkillCDChange(IPlayer player, UniqueSkillInfo info)
        {
            // Only unique-skill states 4, 5 and 6 are passed on to setUniqueSkillCD. Every other
            // state value is dropped without touching the view.
            if (info.state == 4 ||		//使用技能瞬间+Start（第一帧的）
                info.state == 5 ||			//帧+其他时间（除去CD时间）
                info.state == 6)	    	//结束时候+一次
            {
                if (m_battleView != null && info != null)
                {
                    m_battleView.setUniqueSkillCD(player, info);
                }
            }
        }

        public void onCallSkillCDChange(IPlayer player, SkillCDInfo info)
        {
            // The local player is matched by fighter ID here, so player and its fighter must be
            // non-null; any other player's call-skill cooldown is ignored.
            if (player.getFighter().getID() != GameCommonInfo.MY_UID)
            {
                return;
            }

            if (m_battleView != null)
            {
                m_battleView.setCallSkillCD(info);
            }
        }

        /// <summary>
        /// Same local-player filter as the call-skill handler, routed to setMagicSkillCD. The view
        /// is only updated when it exists.
        /// </summary>
        public void onMagicSkillCDChange(IPlayer player, SkillCDInfo info)
        {
            if (player.getFighter().getID() != GameCommonInfo.MY_UID)
            {
                return;
            }
            if (m_battleView != null)
            {
                m_battleView.setMagicSkillCD(info);
            }
        }
        /// <summary>
        /// Dodge cooldowns follow the same filter and go to setDodgeCD.
        /// </summary>
        public void onDodgeSkillCDChange(IPlayer player, SkillCDInfo info)
        {
            if (player.getFighter().getID() != GameCommonInfo.MY_UID)
            {
                return;
            }
            if (m_battleView != null)
            {
                m_battleView.setDodgeCD(info);
            }
        }

        /// <summary>
        /// Null player or fighter is ignored here, and so is any player other than the local one or
        /// a view without a weaponBuffView.
        /// </summary>
        public void onWeaponBuffCDChange(IPlayer player, float cdLeft, float cdTotal)
        {            
            if (player == null || player.getFighter() == null)
            {
                return;
            }
            if (player.getFighter().getID() == GameCommonInfo.MY_UID && m_battleView != null && m_battleView.weaponBuffView != null)
            {
                // A negative cdLeft switches the weapon buff display off. Zero or more shows it
                // with the time left and the total, for example cdLeft 3 with cdTotal 10.
                if (cdLeft >= 0)
                {                    
                    m_battleView.weaponBuffView.activeBuff(cdLeft, cdTotal);
                }
                else
                {                    
                    m_battleView.weaponBuffView.deactiveBuff();
                }
            }
        }

        public void onMagicSkillBuffCDChange(IPlayer player, float cdLeft, float cdTotal)
        {
            if (player == null || player.getFighter() == null)
            {
                return;
            }
            if (player.getFighter().getID() == GameCommonInfo.MY_UID)
            {

            }
        }

        /// <summary>
        /// Combo updates are skipped in the game editor and when the view or its combo view does
        /// not exist. Otherwise the combo count and keep time go straight to the combo view.
        /// </summary>
        public void onMyCombo(ComboVO combo)
        {
            if (GameCommonInfo.bGameEditor)
            {
                return;
            }
            if (m_battleView == null)
            {
                return;
            }
            if (m_battleView.comboView == null)
            {
                return;
            }

            m_battleView.comboView.updateCombo(combo.comboCount, combo.keepTime);
        }
        #endregion

        #region IDungeonConditionProcessorEventListener
        /// <summary>
        /// Inner copies leave all state unchanged. Entering an outer copy resets the current
        /// config, the pending end notification and the boss flag, then starts the battle timer.
        /// </summary>
        public void onEnterBattleCopy(BaseCopyConfigData config, bool isInnerCopy)
        {
            if (isInnerCopy == false)
            {
                // The as-cast leaves m_currentCopyConfig null for a config that is not a
                // CopyConfigData. That skips the copy type 9 step below and makes the later
                // per-copy-type branches take their null fallbacks.
                m_currentCopyConfig = config as CopyConfigData;

                m_currentCopyEndNoti = null;

                m_bossBattle = false;

                // For copy type 9, the player's current HP is set from the expedition info and
                // saved as the last HP before the timer starts. If either the info or the role
                // data is missing, the HP is left as it was.
                if (m_currentCopyConfig != null && m_currentCopyConfig.getCopyType() == 9)
                {
                    MessageSendExpeditionInfoNoti expeditionInfo = ApplicationControllerCenter.getInstance().copyApplicationController().getExpeditionInfo();
                    if(expeditionInfo != null)
                    {
                        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData ();
                        if(roleData != null)
                        {
                            roleData.setCurrentHP(expeditionInfo.hp);
                            roleData.saveLastHP();
                        }
                    }
                }

                ApplicationControllerCenter.getInstance().battleApplicationController().startBattleTimer();
            }
        }

        /// <summary>
        /// Leaving an outer copy drops the key listener, sets CURRENT_PK_SCENE back to 0, forgets
        /// the current config and clears the PK records. Inner copies change none of this.
        /// </summary>
        public void onLeaveBattleCopy(BaseCopyConfigData config, bool isInnerCopy)
        {
            if (isInnerCopy == false)
            {
                m_keyListener = null;

                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_PK_SCENE, 0);

				m_currentCopyConfig = null;

                doClearPKRecords();                
            }
        }

		/// <summary>
		/// Nothing happens in the game editor. Otherwise PK-score battles pass the config on
		/// through the BATTLE_PREPARE_DATA notification, and every other battle type builds its
		/// battle UI here with initBattleUIInfo.
		/// </summary>
		public void onPrepareBattleData(BaseCopyConfigData config)
		{
			if(GameCommonInfo.bGameEditor == false)
			{
                BattleStateDefine.BattleType battleType = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();
                if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE)
                {
                    sendNotification("BATTLE_PREPARE_DATA", config);
                }
                else
                {
                    initBattleUIInfo(config);
                }
			}
		}

        public void onPrepareBattleStart(BaseCopyConfigData config)
        {
            // Dummy battles get no start sequence at all. PK-score battles start immediately with
            // no tweens, whether or not the editor is running.
            BattleStateDefine.BattleType battleType = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();
            if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_DUMMY)
            {
                return;
            }
            if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE)
            {
                doStartBattle();
                return;
            }

            // m_bossBattle is cleared before any early return below, so it becomes true only when
            // the copy type 1 branch finds a boss monster.
            m_bossBattle = false;

	        if(GameCommonInfo.bGameEditor == false)
	        {
                // An end notification that has already arrived, or a load timeout, ends the start
                // sequence here, so no tween queue plays.
                if (m_currentCopyEndNoti != null)
                {
                    return;
                }

                if (m_loadTimeout == true)
                {

                    return;
                }

                // Team PvE, team single and team GvG only tell the server, with the team ID, that
                // loading is done. None of their tween queues is played from this method.
                if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE || battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE || battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG)
                {
                    sendNotification("TELL_SERVER_ENTER_LOAD_FINISH_DO", ApplicationControllerCenter.getInstance().teamController.getMyTeamID());
                }
                else
                {
                    if (m_currentCopyConfig != null)
                    {
                        // Copy type 1 records whether a boss monster exists. When the current
                        // scene asks for custom UI, the tween step is skipped.
                        if (m_currentCopyConfig.getCopyType() == 1)
                        {                            
                            m_bossBattle = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByType(RoleData.RoleType.TYPE_MONSTER, CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS) == null ? false : true;

                            SceneConfig currentScene = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneConfig();
                            if (currentScene != null && currentScene.customUIShow == true)
                            {
                                return;
                            }
                        }
                        else if (m_currentCopyConfig.getCopyType() == 13)
                        {
                            // When doPlayerAppear starts the appear effect, the tweens run later
                            // from onPlayerAppearEffectComplete. When it returns false, they play
                            // at once below.
                            if (doPlayerAppear((object)battleType) == true)
                            {
                                return;
                            }
                        }
                        else if (m_currentCopyConfig.getCopyType() == 5)
                        {
							// Copy type 5 opens ELITE_MEDIATOR instead of playing the battle
							// tweens.
							GameFunction.showMediator("ELITE_MEDIATOR");
                            return;
                        }
                        else if (m_currentCopyConfig.getCopyType() == 26)
                        {
                            // Copy type 26 takes the same appear-effect path as type 13.
                            if (doPlayerAppear((object)battleType) == true)
                            {
                                return;
                            }
                        }
                    }

                    // Reached by every copy type without an early return, and also when
                    // m_currentCopyConfig is null.
                    doBattleUITweenShow(battleType);
                }
	        }
	        else
	        {
                // In the editor the battle starts directly, with no waiting and no UI sequence.
                doStartBattle();
	        }
        }

        /// <summary>
        /// Shows the local player, runs fighter behavior 1, and plays the end effect of the
        /// mg_chuansong magic config at the player's position while the sprite scales in over the
        /// effect time. It returns true only when the effect object has loaded; param then travels
        /// through the SceneEffectObject to onPlayerAppearEffectComplete. A missing config, effect
        /// data or loaded object returns false, and the caller goes on without waiting.
        /// </summary>
        protected bool doPlayerAppear(object param)
        {
            IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
            player.show();

            player.getFighter().doBehavior(1);

            MagicConfigData config = ConfigDataManagerCenter.getInstance().getData(115, MagicConfigData.mg_chuansong) as MagicConfigData;
            if (config != null)
            {
                MagicConfigData.MagicEffectData magicEffectData = config.getEndEffectData();
                if (magicEffectData != null)
                {
                    string effectBundleID = ResourcePath.getEffectPath(magicEffectData.effectName);

                    GameObject effectGo = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, effectBundleID, effectBundleID);
                    if (effectGo != null)
                    {
                        ParticleEffect particle = effectGo.GetComponent<ParticleEffect>();
                        if (null != particle)
                        {
                            // Any ParticleEffect component on the loaded object is destroyed
                            // before SceneEffectObject is attached and played.
                            GameObject.Destroy(particle);
                        }

                        GameObject spriteGo = player.getFighter().getPlayerSprite().getAnimationObject();

                        // An existing TweenScale on the sprite is reused. ResetToBeginning before
                        // PlayForward restarts it on each call, so x and z grow from 0 to 1 over
                        // effectTime seconds while y stays at 1.
                        TweenScale scale = spriteGo.GetComponent<TweenScale>();
                        if (scale == null)
                        {
                            scale = spriteGo.AddComponent<TweenScale>();
                        }
                        scale.from = new Vector3(0.0f, 1.0f, 0.0f);
                        scale.to = Vector3.one;
                        scale.duration = magicEffectData.effectTime;
                        scale.ResetToBeginning();
                        scale.PlayForward();

                        SceneEffectObject sceneEffect = effectGo.GetComponent<SceneEffectObject>();
                        if (sceneEffect == null)
                        {
                            sceneEffect = effectGo.AddComponent<SceneEffectObject>();
                        }
                        // The effect is placed at the player's 3D position, and its completion
                        // fires after effectTime, the same time used by the scale tween.
                        sceneEffect.transform.position = player.getPosition3();
                        sceneEffect.setParam(param);

                        sceneEffect.play(onPlayerAppearEffectComplete, magicEffectData.effectTime);

                        return true;
                    }
                }
            }

            return false;
        }

        protected void onPlayerAppearEffectComplete(SceneEffectObject obj)
        {
            // The parameter was boxed as a BattleType by onPrepareBattleStart. Unboxing through
            // int works because int is the enum's underlying type, and the value is then cast
            // back.
            doBattleUITweenShow((BattleStateDefine.BattleType)(int)obj.getParam());
        }

        /// <summary>
        /// Opens the battle window if it is not visible, then plays at most one tween queue on
        /// m_tweenKey. The queue is chosen by battle type and, for single copies, team single and
        /// team activities, by copy type and subtype. Some branches also hide the drop panel, tools
        /// bar or auto-fight button, or forbid the player from running. Battle types without a case
        /// only get the window shown.
        /// </summary>
        protected void doBattleUITweenShow(BattleStateDefine.BattleType battleType)
        {
            if (isWindowVisibled() == false)
            {
                GameFunction.showMediator("BATTLE_MEDIATOR");
            }

            switch (battleType)
            {
                case BattleStateDefine.BattleType.BATTLE_TYPE_SINGLE_COPY:
                    if (m_currentCopyConfig != null)
                    {
                        // Copy types 1 and 11 choose by subtype: subtype 1 plays queue 2, subtype
                        // 2 plays 16 and subtype 3 plays 17. The last two also forbid running, and
                        // any other subtype plays no queue.
                        if (m_currentCopyConfig.getCopyType() == 1 || m_currentCopyConfig.getCopyType() == 11)
                        {
                            if (m_currentCopyConfig.getSubType() == 1)
                            {
                                UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 2, null, false, null, null);
                                // Only elite copies among subtype 1 hide the single-copy drop
                                // panel. Other subtype 1 copies keep it visible.
                                if (CopyConfigData.isEliteCopy(m_currentCopyConfig.getCopyID()) == true)
                                {
                                    m_battleView.pveHeadContainer.singleCopyDrop.gameObject.SetActive(false);
                                }
                            }
                            else if (m_currentCopyConfig.getSubType() == 2)
                            {
                                UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 16, null, false, null, null);

                                ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().setForbitRun(true);
                            }
                            else if (m_currentCopyConfig.getSubType() == 3)
                            {
                                UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 17, null, false, null, null);

                                ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().setForbitRun(true);
                            }
                        }
                        else if (m_currentCopyConfig.getCopyType() == 4)
                        {
                            // Copy type 4 plays queue 30 for subtype 4 and 29 otherwise, and
                            // forbids running in both cases. It then shows the day-copy panel with
                            // the stored best score, or 0 when no DailyCopyInfo exists, and sets
                            // the current seconds to 0.
                            if (m_currentCopyConfig.getSubType() == 4)
                            {
                                UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 30, null, false, null, null);
                            }
                            else
                            {
                                UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 29, null, false, null, null);
                            }
                            ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().setForbitRun(true);

                            m_battleView.m_dayCopyWrapper.show();
                            DailyCopyInfo dayCopyInfo = AppCC.instance.copyController.getDayCopyInfo(m_currentCopyConfig.getId());
                            if (dayCopyInfo != null)
                            {
                                m_battleView.m_dayCopyWrapper.setBestSecs(dayCopyInfo.maxScore);
                            }
                            else
                            {
                                m_battleView.m_dayCopyWrapper.setBestSecs(0);
                            }

                            m_battleView.m_dayCopyWrapper.setNowSecs(0);
                        }
                        else if (m_currentCopyConfig.getCopyType() == 31)
                        {
                            // Copy type 31 plays queue 16 and forbids running, like subtype 2 of
                            // copy types 1 and 11, but keeps the drop panel.
                            UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 16, null, false, null, null);

                            ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().setForbitRun(true);
                        }
                        else if (m_currentCopyConfig.getCopyType() == 30)
                        {
                            UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 28, null, false, null, null);

                            m_battleView.pveHeadContainer.singleCopyDrop.gameObject.SetActive(false);
                        }
                        else if (m_currentCopyConfig.getCopyType() == 3)
                        {
							// Copy type 3 hides the tools bar and drop panel, plays queue 28, and
							// sets up the day-copy panel in the same way as copy type 4.
							m_battleView.hideToolsBar();
                            UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 28, null, false, null, null);

                            m_battleView.pveHeadContainer.singleCopyDrop.gameObject.SetActive(false);


                            m_battleView.m_dayCopyWrapper.show();
                            DailyCopyInfo dayCopyInfo = AppCC.instance.copyController.getDayCopyInfo(m_currentCopyConfig.getId());
                            if (dayCopyInfo != null)
                            {
                                m_battleView.m_dayCopyWrapper.setBestSecs(dayCopyInfo.maxScore);
                            }
                            else
                            {
                                m_battleView.m_dayCopyWrapper.setBestSecs(0);
                            }

                            m_battleView.m_dayCopyWrapper.setNowSecs(0);
                        }
                        else if (m_currentCopyConfig.getCopyType() == 14)
                        {
							// Copy type 14 plays queue 23 with the tools bar and drop panel
							// hidden.
							m_battleView.hideToolsBar();
                            UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 23, null, false, null, null);

                            m_battleView.pveHeadContainer.singleCopyDrop.gameObject.SetActive(false);
                        }
                        else if (m_currentCopyConfig.getCopyType() == 13)
                        {
                            // Copy type 13 plays queue 26 with the tools bar and drop panel
                            // hidden.
                            m_battleView.hideToolsBar();
                            UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 26, null, false, null, null);

                            m_battleView.pveHeadContainer.singleCopyDrop.gameObject.SetActive(false);
                        }
                        else if (m_currentCopyConfig.getCopyType() == 17)
                        {
                            // Copy type 17 plays queue 29 and forbids running, without the
                            // day-copy panel that copy type 4 shows.
                            UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 29, null, false, null, null);
                            ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().setForbitRun(true);
                        }
                        else if (m_currentCopyConfig.getCopyType() == 26)
                        {
                            // Copy type 26 plays the default queue 15 but also swaps the info view
                            // to its XiuXing icons.
                            UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 15, null, false, null, null);
                            m_battleView.infoView.switchToXiuXingIcons();
                            m_battleView.pveHeadContainer.singleCopyDrop.gameObject.SetActive(false);
                        }
                        else
                        {
                            // Copy types not listed above, and the null-config case below, fall
                            // back to queue 15 with the drop panel hidden.
                            UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 15, null, false, null, null);
                            m_battleView.pveHeadContainer.singleCopyDrop.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 15, null, false, null, null);
                        m_battleView.pveHeadContainer.singleCopyDrop.gameObject.SetActive(false);
                    }
                    break;

                case BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE:
                    UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 2, null, false, null, null);
                    break;
                case BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE:
                    // Team single with copy type 26 mirrors the single-copy type 26 setup. Every
                    // other team single copy plays queue 2, as team PvE does.
                    if (m_currentCopyConfig != null && m_currentCopyConfig.getCopyType() == 26)
                    {
                        UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 15, null, false, null, null);
                        m_battleView.infoView.switchToXiuXingIcons();
                        m_battleView.pveHeadContainer.singleCopyDrop.gameObject.SetActive(false);
                    }
                    else
                    {
                        UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 2, null, false, null, null);
                    }
                    break;
                case BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP:
                    UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 4, null, false, null, null);
                    break;
                case BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH:
                    // In scene type 6, a negative m_nChallengePlayer that is already in
                    // m_nChallengePlayersReceived hides the second player's info and plays queue
                    // 27 instead of queue 3. The inner break skips the queue 3 call.
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == 6)
                    {
                        if (m_nChallengePlayer < 0 && m_nChallengePlayersReceived.IndexOf(m_nChallengePlayer) != -1)
                        {
                            m_battleView.pvpHeadContainer.P2Info.m_hideContent.hide();
                            UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 27, null, false, null, null);
                            break;
                        }
                    }

                    UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 3, null, false, null, null);
                    break;
                case BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG:
                    UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 2, null, false, null, null);
                    break;
                case BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY:
                    // For team activities, copy type 25 plays queue 33 and shows the pause button.
                    // Any other copy type, or a null config, plays queue 15 and hides the drop
                    // panel, tools bar and auto-fight button.
                    if (m_currentCopyConfig != null)
                    {
                        if (m_currentCopyConfig.getCopyType() == 25)
                        {
                            UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 33, null, false, null, null);

                            m_battleView.pauseButton.show();
                        }
                        else
                        {
                            UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 15, null, false, null, null);
                            m_battleView.pveHeadContainer.singleCopyDrop.gameObject.SetActive(false);

                            m_battleView.toolsBar.hide();
                            m_battleView.autoFightButton.hide();
                        }
                    }
                    else
                    {
                        UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 15, null, false, null, null);
                        m_battleView.pveHeadContainer.singleCopyDrop.gameObject.SetActive(false);

                        m_battleView.toolsBar.hide();
                        m_battleView.autoFightButton.hide();
                    }
                    break;
            }
        }

        /// <summary>
        /// Coin and point counters restart at 0 when a battle starts and again when it exits, and
        /// the battle event subscriptions are added and removed in the same pair of calls.
        /// </summary>
        public void onStartBattle(BaseCopyConfigData config)
        {
            m_currentCoin = 0;
            m_currentPoint = 0;
            addBattleEvent();
        }

        public void onExitBattle(BaseCopyConfigData config)
        {
            m_currentCoin = 0;
            m_currentPoint = 0;
            removeBattleEvent();
        }
        #endregion

        #region IBattleApplicationControllerEventListener
        /// <summary>
        /// Stores the callback to run when the camera sequence ends, hides the control panel and
        /// normal controls, disables pause and auto-fight, and plays queue 13. With a
        /// HostCameraBase on the main camera, it also pauses the battle for the local player and
        /// moves the camera. onBigSkillEnterCameraComplete continues the chain, either from
        /// startFollow's completion or directly below.
        /// </summary>
        public void onEnterBigSkillMode(EventDelegate.Callback callback)
        {
            m_bigSkillModeCallback = callback;

            sendNotification("HIDE_CONTROLPANEL");

            if(m_battleView.toolsBar.ToolBigSkill != null)
            {
                m_battleView.toolsBar.ToolBigSkill.notifyRelease();
            }

            // The big-skill button is hidden only while GameCommonInfo.bBigSkillMode is false.
            if (GameCommonInfo.bBigSkillMode == false)
            {
                m_battleView.hideBigSkillButton();
            }

            m_battleView.hideControlView();
            m_battleView.showBigSkillView();

            m_battleView.magicToolContainer.SetActive(false);
            m_battleView.autoFightButton.hide();
            m_battleView.pauseButton.isEnabled = false;
			
			UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 13, null, false, null, null);

            HostCameraBase hostCamera = Camera.main.GetComponent<HostCameraBase>();
            if(hostCamera != null)
            {
                hostCamera.ignoreJudgeRegion = true;

                // The camera effect is cloned onto the camera the first time with zero local
                // rotation and reactivated on later entries. onBigSkillEnterCameraComplete
                // deactivates it again.
                if (null == m_bigSkillCameraEffectDummy)
                {
                    m_bigSkillCameraEffectDummy = UIWrapperHelper.instance.clone(m_battleView.bigSkillCameraEffect, hostCamera.gameObject);
                    m_bigSkillCameraEffectDummy.transform.localRotation = Quaternion.Euler(0,0,0);
                }
                else
                {
                    m_bigSkillCameraEffectDummy.gameObject.SetActive(true);
                }
                
                ApplicationControllerCenter.getInstance().battleApplicationController().pauseBattle(GameCommonInfo.MY_UID);
            
                // The current scene part must be a CopyPartConfigData, because its follow time and
                // distance are read without a null check.
                CopyPartConfigData _previousPart = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() as CopyPartConfigData;
                float _cameraFollowTime = _previousPart.battleFollowTime_new;
                float _cameraFollowDistance = _previousPart.battleFollowDistance_new;
                
                // When startFollow returns true, the completion callback passed last continues the
                // chain and this method returns. Otherwise onBigSkillEnterCameraComplete is called
                // directly below.
                if (hostCamera.startFollow(false,
                    true,
                    false,
                    false,
                    Vector3.zero,
                    _cameraFollowDistance,
                    Vector3.zero,			//基于玩家朝向的偏移量
                    0,
                    UITweener.Method.Linear,    //orthographicSize 的 Tween 曲线
                    UITweener.Method.Linear,    //distance 的 Tween 曲线
                    UITweener.Method.Linear,    //followOffset 的 Tween 曲线
                    UITweener.Method.Linear,     //followPosition 的 Tween 曲线
                    _cameraFollowTime,
                    false,
                    onBigSkillEnterCameraComplete))
                {                                       
                    return;
                }
            }

            onBigSkillEnterCameraComplete();
        }

        /// <summary>
        /// Hides the camera effect and holds the camera for the scene part's cameraPauseTime, then
        /// continues in onBigSkillActiveTweenComplete. Without a HostCameraBase it continues at
        /// once.
        /// </summary>
        protected void onBigSkillEnterCameraComplete()
        {
            if (null != m_bigSkillCameraEffectDummy)
            {
                m_bigSkillCameraEffectDummy.gameObject.SetActive(false);
            }

            HostCameraBase hostCamera = Camera.main.GetComponent<HostCameraBase>();
            if (hostCamera != null)
            {
                CopyPartConfigData _previousPart = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() as CopyPartConfigData;

                float _bigSkillCameraPauseTime = _previousPart.cameraPauseTime;

                hostCamera.pause(_bigSkillCameraPauseTime, onBigSkillActiveTweenComplete);
            }
            else
            {
                onBigSkillActiveTweenComplete();
            }			
        }

        /// <summary>
        /// Resumes the battle and sends the camera back to following over battleFollowTimeResume.
        /// Both results of startFollow, and a missing camera, lead straight to
        /// onBigSkillActiveCameraComplete, so the stored callback does not wait for the follow to
        /// finish.
        /// </summary>
        protected void onBigSkillActiveTweenComplete()
        {			
            ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();

            // Only in the editor is the big-skill view hidden here. In the game it stays until
            // onLeaveBigSkillMode.
            if (GameCommonInfo.bGameEditor == true)
            {
                m_battleView.hideBigSkillView();
            }
			
            HostCameraBase hostCamera = Camera.main.GetComponent<HostCameraBase>();
            if (hostCamera != null)
            {
                CopyPartConfigData _previousPart = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() as CopyPartConfigData;

                float _bigSkillCameraFollowTime = _previousPart.battleFollowTimeResume;

                if (hostCamera.startFollow(_bigSkillCameraFollowTime, false, null))
                {
                    onBigSkillActiveCameraComplete();
                    return;
                }
            }

            onBigSkillActiveCameraComplete();
        }

        protected void onBigSkillActiveCameraComplete()
        {
            if (m_bigSkillModeCallback != null)
            {
                // The field is cleared before the callback runs, so each stored callback fires at
                // most once, even if it re-enters big-skill mode and stores a new one.
                EventDelegate.Callback temp = m_bigSkillModeCallback;
                m_bigSkillModeCallback  = null;
                temp();
            }
        }

		/// <summary>
		/// Reverses the UI and camera changes of onEnterBigSkillMode: region judging is back on,
		/// queue 13 is stopped, the big-skill view and snipers are hidden, and the controls are
		/// shown. Magic tools return only when the current copy type is 1, auto-fight is restored
		/// from m_cachedAutoFightState, and the pause button is enabled again.
		/// </summary>
		public void onLeaveBigSkillMode()
        {
            HostCameraBase hostCamera = Camera.main.GetComponent<HostCameraBase>();
            if (hostCamera != null)
            {
                hostCamera.ignoreJudgeRegion = false;
            }

			UITweenerWrapperManager.instance.stopTweenerQueue(m_tweenKey, 13);
            m_battleView.hideBigSkillView();
            m_battleView.hideSnipers();

            sendNotification("SHOW_CONTROLPANEL");
            m_battleView.showControlView();

            int _currentCopyType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType();
            if (_currentCopyType == 1)
            {
                m_battleView.magicToolContainer.SetActive(true);
            }

            m_battleView.setAutoFightState(m_cachedAutoFightState, m_battleView.autoFightButton.isSelected);
            m_battleView.pauseButton.isEnabled = true;

            // A cached end takes priority over a cached exit. When both are set, only
            // processEndBattle runs and the exit is dropped, and all three flags are cleared
            // before it runs so a nested call cannot replay it.
            if (m_cachedEndBattle)
            {
                m_cachedEndBattle = false;
                m_cachedExitBattle = false;
                m_cachedExitBattleDirectly = false;
                processEndBattle(m_currentCopyEndNoti, false);
            }
            else if (m_cachedExitBattle)
            {
                m_cachedEndBattle = false;
                m_cachedExitBattle = false;
                // The direct-exit flag is read by processExitBattle before it is cleared.
                processExitBattle(m_cachedExitBattleDirectly);
                m_cachedExitBattleDirectly = false;
            }
        }

        public void onTreasureCountChange(int treasureCount, int treasureTotal)
        {
            // Passes the collected treasure count and the total to updateBattleDropData.
            updateBattleDropData(treasureCount, treasureTotal);
        }

        /// <summary>
        /// A player who becomes invisible loses their sniper marker. One who becomes visible
        /// regains it only while the global BIG_SKILL_ATTACK_MODE state is set.
        /// </summary>
        public void onPlayerInvisibleInLogicChanged(IFightPlayer fightPlayer, bool invisible)
        {
            if (m_battleView == null)
                return;

            if (invisible)
            {
                m_battleView.removeSniper(fightPlayer);
            }
            else
            {
                if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.BIG_SKILL_ATTACK_MODE))
                {
                    m_battleView.showSniper(fightPlayer);
                }
            }
        }

        public void onPlayerCarrierGearsChanged(IFightPlayer fightPlayer, int gears)
        {
            if (m_battleView == null)
                return;

            // Only the local player's carrier gear changes update the parkour tools bar.
            if (fightPlayer.getID() != GameCommonInfo.MY_UID)
                return;

            m_battleView.parkourToolsBar.updateGears(gears);
        }

        public void onPlayerCarrierAccGearsCDChanged(IFightPlayer fightPlayer, float cdLeft, float cdTotal)
        {
            if (m_battleView == null)
                return;

            if (fightPlayer.getID() != GameCommonInfo.MY_UID)
                return;

            // While cdLeft is above 0, the accelerate button is disabled and shows the time left
            // with one decimal and a mask at cdLeft / cdTotal. For example, 2 of 8 seconds shows
            // "2.0" and a 0.25 mask.
            if (cdLeft > 0)
            {
                m_battleView.parkourToolsBar.ToolAccGears.setSkillEnable(false);

                m_battleView.parkourToolsBar.ToolAccGears.setCDLabel(cdLeft.ToString("f1"));
                m_battleView.parkourToolsBar.ToolAccGears.showMask();
                m_battleView.parkourToolsBar.ToolAccGears.setMaskPercent(cdLeft / cdTotal);

                m_battleView.parkourToolsBar.ToolAccGears.setLastCDState(true);
            }
            else
            {
                // At 0 or below, the button is reset only on the first update after a cooldown, as
                // tracked by the last-CD state. The clear effect therefore plays once, not on
                // every later zero update.
                if (m_battleView.parkourToolsBar.ToolAccGears.getLastCDState() == true)
                {
                    m_battleView.parkourToolsBar.ToolAccGears.setLastCDState(false);

                    m_battleView.parkourToolsBar.ToolAccGears.setSkillEnable(true);

                    m_battleView.parkourToolsBar.ToolAccGears.clearCDLabel();
                    m_battleView.parkourToolsBar.ToolAccGears.hideMask();
                    m_battleView.parkourToolsBar.ToolAccGears.resetSkillEnable();

                    m_battleView.parkourToolsBar.ToolAccGears.playCDClearEffect();
                }
            }
        }
        #endregion

	}
}
