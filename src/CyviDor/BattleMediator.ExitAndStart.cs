/*
 * Ends and starts battles for this mediator. processExitBattle resets the player and the battle
 * controller, then picks one end notification from the current copy config's type and the battle
 * type. doCloseBattle, doClearCaches and the drop and PK helpers tear down view, drop and
 * challenge state. doStartBattle and doStartBattleOnServerTold start the controller's battle and
 * clock, then set up the panels that match the copy. m_currentCopyConfig and m_currentCopyEndNoti
 * are shared across these paths, and doCloseBattle nulls both. doStartBattleOnServerTold can defer
 * itself through a scene trigger whose callback calls it again with forced set, which skips sync
 * setup and the trigger.
 */
using System;
using System.Collections.Generic;
using com.bridano;
using com.bridano.v2;
using UIStatic;
using UnityEngine;

namespace CyviDor
{
    public partial class BattleMediator : BaseNavigationApplicationViewMediator, IUITweenWrapperEventListener,
        IPromptEventListener, IBattleApplicationControllerEventListener,
        IDayCopyPassConditionProcessorEventListener, IRandomMonsterPassConditionProcessorEventListener,
        ISecretPassConditionProcessorEventListener, ITimePassConditionProcessorEventListener,
        ITowerPassConditionProcessorEventListener,
        IUIButtonWrapperEventListener, IUIToggleButtonWrapperEventListener, IGlobalTimerEventListener
    {
        #region Methods

        /// <summary>
        /// Passing directly skips the early type 26 branch, the freshman guide check and the PK
        /// failure notifications, so the plain end request for the copy or scene is sent instead.
        /// </summary>
        protected void processExitBattle(bool directly = false)
        {
            // When not direct, type 26 returns before any teardown below. The battle stays
            // entered, and only AI and key control are switched off here.
            if (!directly && m_currentCopyConfig != null && m_currentCopyConfig.getCopyType() == 26)
            {
                //武道大会
                ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
                // Both the player's keys and the team members' keys are disabled, so neither can
                // act while the end is processed.
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableMemberKeyControl();

                //跳过
                if (
                    ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() ==
                    BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE)
                {
                    // In a team single battle the team exit is sent first. A copy end notice is
                    // then sent by hand instead of going through onCopyPassFailedInner.
                    sendNotification("EXIT_TEAM_DO");
                    com.bridano.v2.copy.MessageCopyEndNoti vo = new com.bridano.v2.copy.MessageCopyEndNoti();
                    // The copy id comes from the terrain controller's current copy, not from
                    // m_currentCopyConfig.
                    vo.copyid = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyID();
                    // Zero in sucess marks the notice as a failed end.
                    vo.sucess = 0;
                    sendNotification("COPY_END_NOTI", vo);
                    return;
                }

                // Any other battle type for type 26 is handed to onCopyPassFailedInner with the
                // current config.
                onCopyPassFailedInner(m_currentCopyConfig);
                return;
            }

            // A missing player is skipped. The revive buff below is reset either way.
            IPlayer lcBrotagonist = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
            if (lcBrotagonist != null)
            {
                // Clears the fighter's states so nothing carries into the next scene.
                lcBrotagonist.getFighter().resetStates();
            }

            // The revive buff is reset whether or not a player object exists.
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().resetReviveBuff();

            // Time scale goes back to 1 before the clock is paused and the battle exited, so a
            // changed speed cannot leak into later scenes.
            ApplicationControllerCenter.getInstance().timerController.setTimeScale(1);
            // pauseTime runs before exitBattle, so the battle clock is stopped before the battle
            // state is torn down.
            ApplicationControllerCenter.getInstance().battleApplicationController().pauseTime();
            ApplicationControllerCenter.getInstance().battleApplicationController().exitBattle();
            // A dummy battle skips host AI shutdown and all cache and PK cleanup, so its view,
            // drops and challenge records stay as they were.
            if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() !=
                BattleStateDefine.BattleType.BATTLE_TYPE_DUMMY)
            {
                // Turns the host AI off. The same three-argument call is used in doCloseBattle.
                ApplicationControllerCenter.getInstance().aiApplicationController().switchHostAI(false, false, true);

                //清理缓存
                doClearCaches();
                // PK records are cleared together with the caches, also only for non-dummy
                // battles.
                doClearPKRecords();
            }
            // A direct exit in freshman guide mode sends no end request at all and only returns to
            // the previous scene.
            if (directly && GlobalStateCenter.getInstance()
                .getGlobalStateBool(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE))
            {
                // No end request is sent on this path, so no copy end processing runs for this
                // battle.
                sendNotification("GO_BACK_LAST_SCENE");
            }
            else
            {
                #region 发送过关请求

                // The branches below are tested in order, and the first copy type that matches
                // decides the single notification that is sent.
                if (m_currentCopyConfig != null)
                {
                    // getCopyID is the id sent in the end requests. The PK failure path further
                    // down uses getId instead.
                    int nCopyID = m_currentCopyConfig.getCopyID();

                    // Type 1 sends a team end request with a team exit in a team single battle,
                    // and a single copy end otherwise.
                    if (m_currentCopyConfig.getCopyType() == 1)
                    {
                        //剧情本
                        if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() ==
                            BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE)
                        {
                            //跳过
                            ApplicationFacade.getInstance().SendNotification("EXIT_TEAM_DO");
                            // The team exit notification is always sent before the team end
                            // request on this path.
                            ApplicationFacade.getInstance().SendNotification("PROCESS_END_TEAM_COPY", nCopyID);
                        }
                        else
                        {
                            // Any battle type other than team single takes the single copy end for
                            // type 1.
                            ApplicationFacade.getInstance().SendNotification("PROCESS_END_SINGLE_COPY", nCopyID);
                        }
                    }
                    else if (m_currentCopyConfig.getCopyType() == 11)
                    {
                        //噩梦本
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_SINGLE_COPY", nCopyID);
                    }
                    else if (m_currentCopyConfig.getCopyType() == 13)
                    {
                        //秘境
                        SecretCopyResultMediator.processReturnSecretCopy(nCopyID);
                    }
                    else if (m_currentCopyConfig.getCopyType() == 34)
                    {
                        //组队秘境
                        SecretCopyResultMediator.processReturnTeamSecretCopy(nCopyID);
                    }
                    else if (m_currentCopyConfig.getCopyType() == 3 || m_currentCopyConfig.getCopyType() == 4)
                    {
                        //每日副本
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_DAY_COPY", nCopyID);
                    }
                    else if (m_currentCopyConfig.getCopyType() == 19 || m_currentCopyConfig.getCopyType() == 20 ||
                             m_currentCopyConfig.getCopyType() == 21)
                    {
                        //每日副本
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_DAY_FIGHT_COPY", nCopyID);
                    }
                    else if (m_currentCopyConfig.getCopyType() == 29)
                    {
                        //仙门副本
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_GANG_COPY", nCopyID);
                    }
                    else if (m_currentCopyConfig.getCopyType() == 35)
                    {
                        //帮派战
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_GANG_BATTLE", nCopyID);
                    }
                    else if (m_currentCopyConfig.getCopyType() == 36)
                    {
                        //天团战
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_TVT_COPY", nCopyID);
                    }
                    else if (m_currentCopyConfig.getCopyType() == 30)
                    {
                        //百层妖塔
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_20_COPY", nCopyID);
                    }
                    else if (m_currentCopyConfig.getCopyType() == 31)
                    {
                        //百炼塔
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_21_COPY", nCopyID);
                    }
                    else if (m_currentCopyConfig.getCopyType() == 5)
                    {
                        //精英副本
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_ELITE_COPY", nCopyID);
                    }
                    else if (m_currentCopyConfig.getCopyType() == 14)
                    {
                        //资源本
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_WANTED_COPY", nCopyID);
                    }
                    else if (m_currentCopyConfig.getCopyType() == 27)
                    {
                        //押镖战斗
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_BOAT_FIGHT_COPY", nCopyID);
                    }
                    else if (m_currentCopyConfig.getCopyType() == 17)
                    {
                        //对决 监牢
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_SINGLE_COPY", nCopyID);
                    }
                    //世界BOss
                    else if (m_currentCopyConfig.getCopyType() == 22)
                    {
                        // Types 22 and 25 each have their own end notification.
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_WORLD_BOSS_COPY", nCopyID);
                    }
                    else if (m_currentCopyConfig.getCopyType() == 25)
                    {
                        // Sent only for type 25.
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_DA_TI_COPY", nCopyID);
                    }
                    else if (m_currentCopyConfig.getCopyType() == 6 || m_currentCopyConfig.getCopyType() == 23 || m_currentCopyConfig.getCopyType() == 36 || m_currentCopyConfig.getCopyType() == 35 || m_currentCopyConfig.getCopyType() == 33)
                    {
                        //组队副本
                        ApplicationFacade.getInstance().SendNotification("EXIT_TEAM_DO");
                        // The team exit notification is always sent before the team end request on
                        // this path.
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_TEAM_COPY", nCopyID);
                    }
                    else if (m_currentCopyConfig.getCopyType() == 26)
                    {
                        //武道大会
                        if (
                            ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() ==
                            BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE)
                        {
                            // Type 26 only reaches this branch on a direct exit, because the
                            // non-direct case returned near the top.
                            ApplicationFacade.getInstance().SendNotification("EXIT_TEAM_DO");
                        }
                        // The type 26 end request is sent whether or not the team exit above was
                        // sent.
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_XIUXING_COPY", nCopyID);
                    }
                    else if (m_currentCopyConfig.getCopyType() == 28)
                    {
                        //培养 苦行
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_PET_COPY", nCopyID);
                    }
                    else {

                        // Every copy type not listed above falls through to here. A non-direct
                        // exit from a PK battle type can send a failure notice instead of the PVP
                        // end request.
                        if (!directly)
                        {
                            // The battle type is read again here, after exitBattle has already run
                            // above.
                            BattleStateDefine.BattleType battleType =
                            ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();

                            // Only PK match, team PVP and PK score battles take the failure
                            // notice.
                            if (
                                battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH ||
                                battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP ||
                                battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE)
                            {
                                // The notice also needs the pass processor to be a
                                // PKPassConditionProcessor, because it supplies the opponent
                                // through getPkPlayer.
                                if (m_currentPassProcessor as PKPassConditionProcessor != null)
                                {
                                    // Built from the config's getId and its copy type, with the
                                    // local uid as the other side.
                                    com.bridano.v2.copy.MessageCopyEndNoti vo =
                                        createPkFailedEndNoti(m_currentCopyConfig.getId(),
                                            (m_currentPassProcessor as PKPassConditionProcessor).getPkPlayer(),
                                            GameCommonInfo.MY_UID, m_currentCopyConfig.getCopyType());
                                    // COPY_END_DO replaces the PVP end request, and the early
                                    // return keeps the request from being sent as well.
                                    ApplicationFacade.getInstance().SendNotification("COPY_END_DO", vo);
                                    // Returning here means PROCESS_END_PVP_COPY below is never
                                    // sent for this exit.
                                    return;
                                }
                            }
                        }

                        // Reached on a direct exit, on any other battle type, or when the
                        // processor is not a PK one.
                        ApplicationFacade.getInstance().SendNotification("PROCESS_END_PVP_COPY", nCopyID);
                    }
                }
                else
                {
                    // Without a config, only a PK match battle sends anything. Every other battle
                    // type ends with no request.
                    BattleStateDefine.BattleType battleType =
                        ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();

                    // This is the only battle type that sends a request when there is no copy
                    // config.
                    if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH)
                    {
                        //竞剑
                        int nSceCopyId = 0;

                        // Scene types 7, 6 and 9 map to the three PK scene ids, each with PK type
                        // 8. For example, scene type 6 gives YZ_SCENE and 8. Any other scene type
                        // leaves both at 0, and the request carries copy id 0.
                        int nPkType = 0;
                        if (ApplicationControllerCenter.getInstance()
                                .terrainApplicationController()
                                .getCurrentSceneType() == 7)
                        {
                            // Scene type 7 maps to JJC_SCENE.
                            nSceCopyId = GameCommonInfo.JJC_SCENE;
                            nPkType = 8;
                        }
                        else if (ApplicationControllerCenter.getInstance()
                                .terrainApplicationController()
                                .getCurrentSceneType() == 6)
                        {
                            // Scene type 6 maps to YZ_SCENE.
                            nSceCopyId = GameCommonInfo.YZ_SCENE;
                            nPkType = 8;
                        }
                        else if (ApplicationControllerCenter.getInstance()
                                .terrainApplicationController()
                                .getCurrentSceneType() == 9)
                        {
                            // Scene type 9 maps to SHIP_SCENE.
                            nSceCopyId = GameCommonInfo.SHIP_SCENE;
                            nPkType = 8;
                        }

                        // A non-direct exit with a PK processor sends the failure notice built
                        // from the scene id and PK type. Otherwise the PVP end request goes out
                        // with the scene id.
                        if (!directly && m_currentPassProcessor as PKPassConditionProcessor != null)
                        {
                            com.bridano.v2.copy.MessageCopyEndNoti vo =
                                createPkFailedEndNoti(nSceCopyId, (m_currentPassProcessor as PKPassConditionProcessor).getPkPlayer(),
                                    GameCommonInfo.MY_UID, nPkType);
                            // This notice replaces the PVP end request in the else branch, so only
                            // one of them is sent.
                            ApplicationFacade.getInstance().SendNotification("COPY_END_DO", vo);
                        }
                        else
                        {
                            // A direct exit, or a processor that is not a PK one, sends the plain
                            // PVP end request.
                            ApplicationFacade.getInstance().SendNotification("PROCESS_END_PVP_COPY", nSceCopyId);
                        }
                    }
                }

                #endregion
            }
        }

        /// <summary>
        /// Returns true only when guide 506 fires for the current copy id. m_cachedGuideEndBattle
        /// stays true in that case and is set false in every other case, including when there is no
        /// config.
        /// </summary>
        protected bool processBattleEndGuide()
        {
            if (m_currentCopyConfig != null)
            {
                // The flag is raised before tryTriggerGuide, so it is already true while the guide
                // is being triggered.
                m_cachedGuideEndBattle = true;
                if (ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(
                    506, m_currentCopyConfig.getCopyID()))
                {
                    // The flag is left true when the guide fires.
                    return true;
                }
            }

            // Reached when there is no config or when the guide did not fire.
            m_cachedGuideEndBattle = false;
            return false;
        }

        /// <summary>
        /// Pauses the battle clock, then forwards the stored copy end notice if there is one. When
        /// m_currentCopyEndNoti is null, only the pause happens.
        /// </summary>
        protected void onWinTriggerComplete(bool forced = false)
        {
            // The clock is paused whether or not an end notice is stored.
            ApplicationControllerCenter.getInstance().battleApplicationController().pauseTime();

            if (m_currentCopyEndNoti != null)
            {
                // Sends the stored copy end notice as the payload.
                sendNotification("COPY_END_END", m_currentCopyEndNoti);
            }
        }

        /// <summary>
        /// Closes the battle for copyId. The three PK scene ids get a lighter teardown that
        /// destroys drops and all battle players instead of running doClearCaches. Every id then
        /// clears PK records, turns off host AI, exits the battle, resets time scale and nulls the
        /// current config and end notice.
        /// </summary>
        protected void doCloseBattle(int copyId)
        {
            #region 主角

            // Player cleanup only runs when a player exists.
            IPlayer lcBrotagonist = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
            if (lcBrotagonist != null)
            {
                // Clears the fighter's states before the follower is detached.
                lcBrotagonist.getFighter().resetStates();

                // Detaches the second player. Whatever it returns is removed from the battle
                // controller by its unique id, so it is no longer held as a battle player.
                IPlayer followPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController()
                    .deactiveSecondPlayer();
                if (followPlayer != null)
                {
                    // Removed by the follower's unique id.
                    ApplicationControllerCenter.getInstance().battleApplicationController()
                        .removePlayerByID(followPlayer.getRoleData().uniqueID);
                }
            }

            // The revive buff is reset whether or not a player exists.
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().resetReviveBuff();

            #endregion

            #region 清理缓存

            // Compares copyId with the scene ids used for PK matches in processExitBattle.
            if (copyId == GameCommonInfo.JJC_SCENE || copyId == GameCommonInfo.YZ_SCENE ||
                copyId == GameCommonInfo.SHIP_SCENE)
            {
                // Only the skill, sniper and weapon buff parts of the view are reset on this path.
                if (m_battleView != null)
                {
                    m_battleView.resetSkillCDs();
                    m_battleView.clearSnipers();
                    m_battleView.weaponBuffView.clearBuff();
                }

                // The battle mediator is hidden here as well, just as doClearCaches does on the
                // other path.
                GameFunction.hideMediator("BATTLE_MEDIATOR");
                // Unlike doClearCaches, drop item objects are destroyed here and not just dropped
                // from the list.
                doDestroyDropItems();
                // onLastHitPlayEnd is called on this path as well as inside doClearCaches.
                onLastHitPlayEnd();

                //重置战场数据
                ApplicationControllerCenter.getInstance().battleApplicationController().destroyAllPlayers();
            }
            else
            {
                // Any other copy id gets the full cache clear.
                doClearCaches();
            }

            // PK records are cleared after either branch.
            doClearPKRecords();

            // The host AI is switched off with the same arguments processExitBattle uses.
            ApplicationControllerCenter.getInstance().aiApplicationController().switchHostAI(false, false, true);
            // exitBattle runs after the caches and players above have been cleared.
            ApplicationControllerCenter.getInstance().battleApplicationController().exitBattle();

            // Time scale goes back to 1 on every close.
            ApplicationControllerCenter.getInstance().timerController.setTimeScale(1);

            #endregion

            // With the config null, a later processExitBattle takes the no-config path, and
            // doStartBattle skips all copy-type work.
            m_currentCopyConfig = null;
            // The end notice is dropped, so onWinTriggerComplete no longer sends anything.
            m_currentCopyEndNoti = null;

            // The boss flag is reset for the next battle.
            m_bossBattle = false;
        }

        /// <summary>
        /// Destroys every drop item wrapper and then clears the list. doClearDropItems clears the
        /// list without destroying anything.
        /// </summary>
        protected void doDestroyDropItems()
        {
            // Listening stops before the drop items are destroyed.
            unlisten();
            if (m_dropItems.Count > 0)
            {
                // The count is taken once before the loop, and the list is cleared only after
                // every item has been destroyed.
                int nDropCount = m_dropItems.Count;
                for (int i = 0; i < nDropCount; ++i)
                {
                    // Each drop item is destroyed through UIWrapperHelper with both flags set to
                    // true.
                    UIWrapperHelper.instance.destroy(m_dropItems[i], true, true);
                }
                // Cleared only after the loop, so the loop reads the full list.
                m_dropItems.Clear();
            }
        }

        /// <summary>
        /// Stops listening and empties the drop list. The item objects are left alone.
        /// </summary>
        protected void doClearDropItems()
        {
            // Stops listening the same way doDestroyDropItems does.
            unlisten();
            // The objects are not destroyed; they only leave this list.
            m_dropItems.Clear();
        }

        /// <summary>
        /// Full teardown used on normal exits. It releases copy effect data, hides the battle
        /// mediator, empties every drop collection, resets the battle view, destroys kill effects
        /// in both pools and resets the load timeout and auto fight flags.
        /// </summary>
        protected void doClearCaches()
        {
            // Copy effect data is released first, before the mediator is hidden.
            BattleEffectManger.instance.releaseCopyData();

            // Hides the battle mediator.
            GameFunction.hideMediator("BATTLE_MEDIATOR");

            // Listening stops before the drop collections are emptied.
            unlisten();
            m_dropItems.Clear();
            // The update flag is cleared together with the clip lists it goes with.
            m_dropClipUpdating = false;
            m_dropClips.Clear();
            m_dropClipRemoves.Clear();
            m_dropCache.Clear();
            m_dropTrailCache.Clear();
            m_dropGainCache.Clear();

            // The last hit playback is ended here as well as in doCloseBattle.
            onLastHitPlayEnd();

            // The view reset below is skipped entirely when there is no battle view.
            if (m_battleView != null)
            {
                // An active magic slot is cancelled with -1 before the view's skill icons are
                // disposed.
                if (MagicState.instance.isMagicNow())
                {
                    // Cancels the active magic slot with -1.
                    onCancelMagicSlot(-1);
                }
                
                // Skill CDs are reset first among the view resets.
                m_battleView.resetSkillCDs();
                m_battleView.clearSnipers();
                m_battleView.clearLocateIcons();
                m_battleView.disposeSkillIcon();
                m_battleView.disposeBigSkill();
                m_battleView.clearSecret();
                m_battleView.clearBoss();
                m_battleView.clearLemmas();
                // The monster HP bar is shown again unless the global state asks for it to stay
                // hidden.
                if (!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.MONSTER_HP_BAR_KEEP_HIDE))
                {
                    // Shown only when the keep-hidden state is off.
                    m_battleView.monsterHpBarView.show();
                }
                // The weapon buff, team data and info icons are reset last.
                m_battleView.weaponBuffView.clearBuff();
                m_battleView.teamView.clearDatas();
                m_battleView.infoView.switchToCommonIcons();
            }

            // Busy effects have their tweens killed before they are destroyed. Free pool effects
            // below are only destroyed. Both loops walk from the end and clear the list
            // afterwards.
            if (m_busySecretKillEffects.Count > 0)
            {
                int count = m_busySecretKillEffects.Count;
                // Walks from the last effect to the first.
                for (int i = count - 1; i >= 0; --i)
                {
                    // Stops the tween on the effect's game object before destroying it.
                    UITweenHelper.instance.killTween(m_busySecretKillEffects[i].gameObject);
                    UIWrapperHelper.instance.destroy(m_busySecretKillEffects[i], true, true);
                }
                // The busy list is cleared after every effect in it has been destroyed.
                m_busySecretKillEffects.Clear();
            }

            if (m_freeSecretKillEffects.Count > 0)
            {
                int count = m_freeSecretKillEffects.Count;
                for (int i = count - 1; i >= 0; --i)
                {
                    // Free pool effects are destroyed without killing any tween first.
                    UIWrapperHelper.instance.destroy(m_freeSecretKillEffects[i], true, true);
                }
                // The free list is cleared after every effect in it has been destroyed.
                m_freeSecretKillEffects.Clear();
            }

            // With this false, doStartBattle will not resume auto fight until the flag is set
            // again.
            m_cachedAutoFightState = false;

            // Reset here so the next doStartBattleOnServerTold is not stopped by a timeout left
            // over from this battle.
            m_loadTimeout = false;

            // Busy battle numbers are recycled.
            BattleNumber.recycleBusyNumbers();

            // Battle magic states are reset.
            MagicState.instance.resetBattleMagicStates();

            // End-of-battle music is stopped last.
            stopEndBGMs();
        }

        /// <summary>
        /// Resets all challenge tracking to empty: type -1, player and band 0, and the three lists
        /// cleared. The global PK score target band is set back to 0.
        /// </summary>
        protected void doClearPKRecords()
        {
            // The challenge type is set to -1.
            m_nChallengeType = -1;
            m_nChallengePlayer = 0;
            m_nChallengeBand = 0;
            // The three challenge lists are emptied here.
            m_nChallengePlayers.Clear();
            m_nChallengePlayersReceived.Clear();
            m_cachedPkPlayers.Clear();

            // The global PK score target band is reset to 0.
            GlobalStateCenter.getInstance()
                .setGlobalState(GlobalStateCenter.StateType.PK_SCORE_TARGET_BAND_ID, 0);
        }

        /// <summary>
        /// Adds id only if it is not already present, so repeated calls keep one entry per id. The
        /// lookup is a linear IndexOf.
        /// </summary>
        protected void doAddReceivedPlayer(int id)
        {
            // IndexOf returns -1 when the id is not in the list.
            if (m_nChallengePlayersReceived.IndexOf(id) == -1)
            {
                // The id is appended only when it was not found.
                m_nChallengePlayersReceived.Add(id);
            }
        }

        /// <summary>
        /// Inserts or replaces a cached PK player by roleData.uniqueID. For example, with cached
        /// ids [5, 9], a vo for 9 replaces index 1 and leaves i at 1, so nothing is appended. A vo
        /// for 7 runs the loop out to i = 2 and is appended.
        /// </summary>
        protected void doAddReceivePlayerCache(AddPlayerVO vo)
        {
            // i is declared outside the loop so its final value shows whether a match was found.
            int i;
            int count = m_cachedPkPlayers.Count;
            // Stops at the first matching entry.
            for (i = 0; i < count; ++i)
            {
                if (m_cachedPkPlayers[i].roleData.uniqueID == vo.roleData.uniqueID)
                {
                    // The matching entry is overwritten with the new vo.
                    m_cachedPkPlayers[i] = vo;
                    break;
                }
            }
            // i reaches count only when no entry matched.
            if (i >= count)
            {
                // Appended as a new entry.
                m_cachedPkPlayers.Add(vo);
            }
        }

        /// <summary>
        /// Starts the battle and its clock, then shows the control panel unless this is a PK score
        /// battle. Everything after the editor check is skipped when bGameEditor is set.
        /// </summary>
        protected void doStartBattle()
        {
            // Starts the battle, then its clock.
            ApplicationControllerCenter.getInstance().battleApplicationController().startBattle();
            ApplicationControllerCenter.getInstance().battleApplicationController().startTime();
            
            BattleStateDefine.BattleType bsdBattleType =
                ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();

            // PK score battles do not show the control panel.
            if (bsdBattleType != BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE) {

                // Shows the control panel mediator.
                GameFunction.showMediator("CONTROL_PANEL_MEDIATOR");
            }

            // In the editor, lemmas, copy panels and auto fight resume are all skipped.
            if (!GameCommonInfo.bGameEditor)
            {
                // Lemmas are shown only when the copy has them and the player is not in a team
                // inside an elite copy. They are also shown when there is no config.
                if (m_battleView != null && ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemma())
                {
                    //组队精英副本不显示铭文
                    if (ApplicationControllerCenter.getInstance().teamController.getMyTeamID() <= 0
                        || m_currentCopyConfig == null || !CopyConfigData.isEliteCopy(m_currentCopyConfig.getCopyID()))
                    {
                        // The offset stays 0 except for copy type 13, which uses the view's lemma
                        // offset.
                        float offset = 0;
                        // Only copy type 13 uses an offset.
                        if (m_currentCopyConfig != null && m_currentCopyConfig.getCopyType() == 13)
                        {
                            offset = m_battleView.lemmaOffset;
                        }
                        // The container is shown before the lemmas are added.
                        m_battleView.lemmaContainer.show();
                        // Cleared before the loop so lemmas from an earlier start are not added
                        // twice.
                        m_battleView.clearLemmas();
                        List<BattleLemmaVO> lemmaList =
                            ApplicationControllerCenter.getInstance().battleApplicationController().getCopyLemmaVOList();
                        // Each lemma is added with the same offset.
                        int count = lemmaList.Count;
                        for (int i = 0; i < count; ++i)
                        {
                            m_battleView.addLemma(lemmaList[i], offset);
                        }
                    }
                }

                // The weapon buff view is shown when it exists.
                if (m_battleView != null && m_battleView.weaponBuffView != null)
                {
                    m_battleView.weaponBuffView.show();
                }

                // Copy-specific panels need a config.
                if (m_currentCopyConfig != null)
                {
                    // Guide start is notified for every copy that has a config, before the type
                    // checks.
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart(
                        "BATTLE_REAL_START_S");

                    int nCopyType = m_currentCopyConfig.getCopyType();

                    // For copy type 1 in a single copy battle, map 11021 hides the star container
                    // only once guide 100019 is complete. Other maps hide it when system 121 is
                    // open and otherwise hide both star buttons.
                    if (nCopyType == 1 && bsdBattleType == BattleStateDefine.BattleType.BATTLE_TYPE_SINGLE_COPY)
                    {
                        int mapId = ApplicationControllerCenter.getInstance().terrainApplicationController()
                            .getCurrentScene();
                        // Map 11021 is handled on its own.
                        if (mapId == 11021)
                        {
                            if (ApplicationControllerCenter.getInstance().guideApplicationcontroller()
                                .isGuideComplete(100019))
                            {
                                // Called only after guide 100019 is complete.
                                m_battleView.waitAndHideStarContainer(); 
                            }
                        }
                        else
                        {
                            // Other maps depend on whether system 121 is open for the player.
                            bool bOpen = AppCC.instance.myPlayerController.isSysOpen(121);
                            if (bOpen)
                                m_battleView.waitAndHideStarContainer();
                            else
                            {
                                // With the system closed, both star buttons are hidden instead.
                                m_battleView.m_btnStarIn.hide();
                                m_battleView.m_btnStarOut.hide();
                            }
                        }
                    }
                    else if (nCopyType == 22)
                    {
                        // Copy type 22 shows this mediator.
                        GameFunction.showMediator("WORLD_BOSS_MEDIATOR");
                    }
                    else if (nCopyType == 25)
                    {
                        //答题
                        if (m_battleView != null && m_battleView.weaponBuffView != null)
                        {
                           // Copy type 25 hides the weapon buff view that was shown above.
                           m_battleView.weaponBuffView.hide();
                        }

                        // Shown for copy type 25.
                        GameFunction.showMediator("DA_TI_MEDIATOR");
                    }
                    else if (nCopyType == 30)
                    {
                        // Copy type 30 shows this mediator.
                        GameFunction.showMediator("FLOOR_100_MEDIATOR");
                    }
                    else if (nCopyType == 31)
                    {
                        // Copy type 31 shows this mediator.
                        GameFunction.showMediator("METER_100_MEDIATOR");
                    }
                }

                // Auto fight is resumed only when it was cached and CONTINUE_AUTO_FIGHT is set.
                // doClearCaches resets the cached flag.
                if (m_cachedAutoFightState && GlobalStateCenter.getInstance()
                    .getGlobalStateBool(GlobalStateCenter.StateType.CONTINUE_AUTO_FIGHT))
                {
                    // The second argument to switchHostAI is false only in scene type 2.
                    bool auot = !(ApplicationControllerCenter.getInstance().terrainApplicationController()
                                      .getCurrentSceneType() == 2);
                    // Switches the host AI on with the value computed above.
                    ApplicationControllerCenter.getInstance().aiApplicationController()
                        .switchHostAI(true, auot, false); //正常进入副本
                }
            }
        }

        /// <summary>
        /// Runs once the start is allowed. A load timeout blocks it. A non-forced call sets up
        /// frame sync and may hand off to the part's battle start trigger. The trigger's callback
        /// calls back in with forced set, so sync setup and the trigger run only once.
        /// </summary>
        protected void doStartBattleOnServerTold(bool forced = false)
        {
            // A timed-out load never starts the battle here. doClearCaches resets this flag.
            if (m_loadTimeout)
            {
                // Nothing is started when the load timed out.
                return;
            }
            // Sync setup and the start trigger run only on a non-forced call.
            if (!forced)
            {
                //如果强制开启战斗，就表示已退出引导，不进行服务器同步
                if (BattleSyncSettings.FrameSyncMode != BattleSyncSettings.SyncMode.None)
                {
                    // Any mode other than None turns sync on. Host mode also passes whether this
                    // player is the sync host.
                    GlobalTimer.getInstance().turnOnSyncMode();
                    if (BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Host)
                    {
                        // Host mode passes whether this player is the sync host.
                        GlobalTimer.getInstance().turnOnSyncHostMode(
                            ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost());
                    }
                    // The random index is reset so synced clients draw from the same position.
                    ApplicationControllerCenter.getInstance().battleApplicationController().resetRandomIndex();
                }

                // Any part config that is not a CopyPartConfigData casts to null, and the battle
                // then starts at once.
                CopyPartConfigData cpcdConfig =
                    ApplicationControllerCenter.getInstance().terrainApplicationController()
                        .getCurrentScenePartConfigData() as CopyPartConfigData;

                // When the part has a battle start trigger, the start waits for it.
                if (cpcdConfig != null && cpcdConfig.battleStartTrigger != null)
                {
                    // Trigger type 5 runs the battle start trigger, and its completion calls
                    // doStartBattleOnTriggerComplete.
                    TriggerManager.instance.startTrigger(5, cpcdConfig.battleStartTrigger,
                        doStartBattleOnTriggerComplete);
                    // The battle itself starts later, from the callback.
                    return;
                }
            }

            // Starts the battle, then its clock.
            ApplicationControllerCenter.getInstance().battleApplicationController().startBattle();
            ApplicationControllerCenter.getInstance().battleApplicationController().startTime();

            //层级显示
            GameFunction.showMediator("CONTROL_PANEL_MEDIATOR");

            // The weapon buff view is shown when it exists.
            if (m_battleView != null && m_battleView.weaponBuffView != null)
            {
                m_battleView.weaponBuffView.show();
            }

            //开始战斗，队伍UI更新
            if (m_battleView != null)
            {
                // Team member views are refreshed before the hint is cleared.
                updateTeamMemberView();

                //隐藏提示
                m_battleView.battleHintLabel.clearText();
                // The hint label is cleared and hidden.
                m_battleView.battleHintLabel.hide();

                //开始战斗提示
                if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() ==
                    BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE ||
                    ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() ==
                    BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE ||
                    ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() ==
                    BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG)
                {
                    // Team PVE, team single and team GVG battles play tween queue 2. All other
                    // battle types play queue 31.
                    UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 2);
                }
                else
                {
                    // Every other battle type plays queue 31.
                    UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 31);
                }
            }
        }

        /// <summary>
        /// Trigger callback. The point and param are ignored.
        /// </summary>
        protected void doStartBattleOnTriggerComplete(SceneTriggerPoint point, object param)
        {
            // Forced skips the sync setup and the trigger check, so the battle starts directly.
            doStartBattleOnServerTold(true);
        }

        #endregion
    }
}
