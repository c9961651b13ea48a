/*
 * Handles in-battle server events (protection state, clear rewards, load timeouts, consume
 * shortfalls, secret-monster kills), wires the battle view's input, and builds and plays the end
 * of a copy. addEvent and removeEvent attach or detach the view's buttons and tool callbacks
 * through addBattleEvent and removeBattleEvent, and doPrepareWindow keeps pause and auto-fight
 * disabled until addBattleEvent turns them on. processCurrentPassCondition registers this mediator
 * on the current pass-condition processor and sets m_cachedBattleTimeVisible. The createEndNoti
 * family fills a copy.MessageCopyEndNoti from the controller's result info, drops and kill counts.
 * processEndBattle then either starts a win trigger or ends in onWinTriggerComplete(false).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto = global::com.bridano.v2;
using copy = global::com.bridano.v2.copy;

namespace CyviDor
{
	public partial class BattleMediator : BaseNavigationApplicationViewMediator, IUITweenWrapperEventListener, IPromptEventListener, IBattleApplicationControllerEventListener, IDayCopyPassConditionProcessorEventListener, IRandomMonsterPassConditionProcessorEventListener, ISecretPassConditionProcessorEventListener, ITimePassConditionProcessorEventListener, ITowerPassConditionProcessorEventListener, IUIButtonWrapperEventListener, IUIToggleButtonWrapperEventListener, IGlobalTimerEventListener
	{
        /// <summary>
        /// Applies a server protection update to the fighter of the matching role; a null message
        /// or an unknown role id makes it a silent no-op.
        /// </summary>
        protected void onPlayerProtected(RoleProtectedVo vo)
        {
            if (vo == null) return;
            IPlayer player = ApplicationControllerCenter.instance.battleApplicationController().getPlayerByID(vo.roleid);
            if (player == null) return;

            IFightPlayer fighter = player.getFighter();
            // State and time are passed to the fighter unchanged.
            fighter.setProtectedState(vo.state, vo.time);
        }


		/// <summary>
		/// Shows one floating item prompt per entry of msg.vattr, in list order; a null message,
		/// null list or empty list shows nothing.
		/// </summary>
		protected void showCopyEndAwards(copy.MessageCopyEndNoti msg)
		{
			if (msg != null && msg.vattr != null && msg.vattr.Count > 0)  // 通关奖励
			{
                KeyValueVO item = null;
                for (int i = 0, iLen = msg.vattr.Count; i < iLen; i++)
                {
                    // A new KeyValueVO is made for each entry, so each prompt gets its own object.
                    // Example: entries (101,3) and (102,1) give two float-up prompts with those
                    // key/value pairs.
                    item = new KeyValueVO(0, 0);
                    item.m_key = msg.vattr[i].key;
                    item.m_value = msg.vattr[i].value;
                    ApplicationControllerCenter.getInstance().promptApplicationController().showPromptItemBoxFloatUp(item, PromptDefine.AudioStyle.Item);
                }
            }
        }


        /// <summary>
        /// Marks m_loadTimeout and drops the relay-server connection before prompting, so the
        /// prompt appears with the connection already closed.
        /// </summary>
        private void onBattleLoadTimeOut()
        {
            m_loadTimeout = true;
            ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().closeConnection();
            if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
            {
                // Both branches show the same text; only the command id the prompt reports back to
                // this listener differs, built from "timeout_" plus BREAK_PVP_BATTLE for team PvP
                // or EXIT_COPY otherwise.
                string cmdContent = LanguageConfig.instance.getCommonString(855);

                AppCC.instance.promptController.showPromptAssistBox(cmdContent, StringUtils.combine("timeout_", "BREAK_PVP_BATTLE"), this, GameCommonRes.IconType.None, PromptDefine.AudioStyle.Item);
            }
            else
            {
                string cmdContent = LanguageConfig.instance.getCommonString(855);

                AppCC.instance.promptController.showPromptAssistBox(cmdContent, StringUtils.combine("timeout_", "EXIT_COPY"), this, GameCommonRes.IconType.None, PromptDefine.AudioStyle.Item);
            }
        }


        /// <summary>
        /// Only team PvP reacts to other players timing out; in any other battle type this does
        /// nothing. Unlike onBattleLoadTimeOut it leaves the relay connection open.
        /// </summary>
        private void onBattleOthersLoadTimeOut()
        {
            if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
            {
                m_loadTimeout = true;
                string cmdContent = LanguageConfig.instance.getCommonString(855);

                AppCC.instance.promptController.showPromptAssistBox(cmdContent, StringUtils.combine("timeout_", "BREAK_PVP_BATTLE"), this, GameCommonRes.IconType.None, PromptDefine.AudioStyle.Item);
            }
        }





        /// <summary>
        /// Does nothing while the IN_CITY global state is set; otherwise it closes the relay
        /// connection and shows the shortfall text with the same EXIT_COPY command id as a non-PvP
        /// load timeout, so the prompt reports that same id.
        /// </summary>
        protected void onBattleConsumeNotEnough()
        {
            if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
            {
                return;
            }

            ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().closeConnection();

            string cmdContent = LanguageConfig.instance.getCommonString(2423);

            AppCC.instance.promptController.showPromptAssistBox(cmdContent, StringUtils.combine("timeout_", "EXIT_COPY"), this, GameCommonRes.IconType.None, PromptDefine.AudioStyle.Item);
        }

        /// <summary>
        /// Forwards a kill count to the secret progress bar together with callback; if any guard
        /// returns early, this method never invokes callback.
        /// </summary>
        private void onKillSecretMonster(int num, global::EventDelegate.Callback callback)
        {
            if (m_currentCopyConfig == null) return;
            if (m_battleView == null) return;
            
            // Only copy type 13 drives the secret bar; every other copy type ignores the kill
            // count.
            if (m_currentCopyConfig.getCopyType() != 13) return;

            m_battleView.secretBarWrapper.setKillMonsterProgress(num, callback);
        }


        /// <summary>
        /// Resets snipers and locate icons and disables pause and auto-fight during preparation;
        /// addBattleEvent is what enables both again.
        /// </summary>
        protected override void doPrepareWindow()
        {
            base.doPrepareWindow();

            if (m_battleView != null)
            {
                m_battleView.resetSnipers();
                m_battleView.resetLocateIcons();

				if (m_battleView.pauseButton != null)
					m_battleView.pauseButton.isEnabled = false;

				if (m_battleView.autoFightButton != null)
					m_battleView.autoFightButton.isEnabled = false;
			}
		}


		/// <summary>
		/// Battle input is attached here only when the controller already reports the fighting
		/// state; otherwise the buttons stay disabled from doPrepareWindow until addBattleEvent is
		/// called.
		/// </summary>
		protected override void addEvent()
		{
            base.addEvent();

            if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING)
            {
                addBattleEvent();
            }
		}
		
		
		/// <summary>
		/// Detaches battle input whatever the battle state, so teardown does not depend on whether
		/// addBattleEvent ran.
		/// </summary>
		protected override void removeEvent()
		{
            base.removeEvent();
            removeBattleEvent();
		}

        /// <summary>
        /// Enables pause and auto-fight, registers this mediator on them and on the star buttons,
        /// and routes every tool's press and release (and the magic tool's click) into the shared
        /// onBattleTools handlers.
        /// </summary>
        protected void addBattleEvent()
        {
            if (m_battleView == null) return;

            if (m_battleView.pauseButton != null)
            {
                m_battleView.pauseButton.isEnabled = true;
                m_battleView.pauseButton.addListener(this);
            }

            // Only m_btnStarIn is checked, so m_btnStarOut must exist whenever m_btnStarIn does.
            if (m_battleView.m_btnStarIn != null)
            {
                m_battleView.m_btnStarIn.addListener(this);
                m_battleView.m_btnStarOut.addListener(this);
            }

            if (m_battleView.autoFightButton != null)
            {
                m_battleView.autoFightButton.isEnabled = true;
                m_battleView.autoFightButton.addListener(this);
            }

            // Big skill, call, magic skill and dodge are null-checked; attack, jump, the three
            // skills and magic are not, so any tool bar present must provide them.
            if (m_battleView.toolsBar != null)
            {
                m_battleView.toolsBar.ToolAttack.setPressedCallback(this.onBattleToolsPressed);
                m_battleView.toolsBar.ToolAttack.setReleasedCallback(this.onBattleToolsReleased);
                m_battleView.toolsBar.ToolJump.setPressedCallback(this.onBattleToolsPressed);
                m_battleView.toolsBar.ToolJump.setReleasedCallback(this.onBattleToolsReleased);
                m_battleView.toolsBar.ToolSkill1.setPressedCallback(this.onBattleToolsPressed);
                m_battleView.toolsBar.ToolSkill1.setReleasedCallback(this.onBattleToolsReleased);
                m_battleView.toolsBar.ToolSkill2.setPressedCallback(this.onBattleToolsPressed);
                m_battleView.toolsBar.ToolSkill2.setReleasedCallback(this.onBattleToolsReleased);
                m_battleView.toolsBar.ToolSkill3.setPressedCallback(this.onBattleToolsPressed);
                m_battleView.toolsBar.ToolSkill3.setReleasedCallback(this.onBattleToolsReleased);
                if (m_battleView.toolsBar.ToolBigSkill != null)
                {
                    m_battleView.toolsBar.ToolBigSkill.setPressedCallback(this.onBattleToolsPressed);
                }
                if (m_battleView.toolsBar.ToolBigSkill != null)
                {
                    m_battleView.toolsBar.ToolBigSkill.setReleasedCallback(this.onBattleToolsReleased);
                }
                m_battleView.toolsBar.ToolMagic.setClickCallback(this.onBattleToolsClick);
                if (m_battleView.toolsBar.ToolCall != null)
                {
                    m_battleView.toolsBar.ToolCall.setPressedCallback(this.onBattleToolsPressed);
                }
                if (m_battleView.toolsBar.ToolCall != null)
                {
                    m_battleView.toolsBar.ToolCall.setReleasedCallback(this.onBattleToolsReleased);
                }
                if (m_battleView.toolsBar.ToolMagicSkill != null)
                {
                    m_battleView.toolsBar.ToolMagicSkill.setPressedCallback(this.onBattleToolsPressed);
                }
                if (m_battleView.toolsBar.ToolMagicSkill != null)
                {
                    m_battleView.toolsBar.ToolMagicSkill.setReleasedCallback(this.onBattleToolsReleased);
                }
                if (m_battleView.toolsBar.ToolDodge != null)
                {
                    m_battleView.toolsBar.ToolDodge.setPressedCallback(this.onBattleToolsPressed);
                }
                if (m_battleView.toolsBar.ToolDodge != null)
                {
                    m_battleView.toolsBar.ToolDodge.setReleasedCallback(this.onBattleToolsReleased);
                }


            }

            // The acceleration gears get dedicated parkour handlers, separate from the bar-level
            // pressed and released callbacks.
            if (m_battleView.parkourToolsBar != null)
            {
                m_battleView.parkourToolsBar.ToolAccGears.setPressedCallback(this.onParkourAccToolsPressed);
                m_battleView.parkourToolsBar.ToolAccGears.setReleasedCallback(this.onParkourAccToolsReleased);
                m_battleView.parkourToolsBar.setPressedCallback( this.onParkourToolsPressed);
                m_battleView.parkourToolsBar.setReleasedCallback( this.onParkourToolsPressed);
            }
        }

        /// <summary>
        /// Undoes addBattleEvent by removing listeners and nulling callbacks, and also clears the
        /// info view and first PvP head click callbacks, which addBattleEvent does not set.
        /// </summary>
        protected void removeBattleEvent()
        {
            if (m_battleView == null) return;

            if (m_battleView.pauseButton != null)
            {
                m_battleView.pauseButton.removeListener(this);
            }
            if (m_battleView.autoFightButton != null)
            {
                m_battleView.autoFightButton.removeListener(this);
            }
            if (m_battleView.infoView != null)
            {
                m_battleView.infoView.setClickCallback(null);
            }
            if (m_battleView.pvpHeadContainer != null && m_battleView.pvpHeadContainer.P1Info != null)
            {
                m_battleView.pvpHeadContainer.P1Info.setClickCallback(null);
            }

            // Same required/optional split as in addBattleEvent: the always-present tools are
            // cleared directly, the optional ones only when non-null.
            if (m_battleView.toolsBar != null)
            {
                m_battleView.toolsBar.ToolAttack.setPressedCallback(null);
                m_battleView.toolsBar.ToolAttack.setReleasedCallback(null);
                m_battleView.toolsBar.ToolJump.setPressedCallback(null);
                m_battleView.toolsBar.ToolJump.setReleasedCallback(null);
                m_battleView.toolsBar.ToolSkill1.setPressedCallback(null);
                m_battleView.toolsBar.ToolSkill1.setReleasedCallback(null);
                m_battleView.toolsBar.ToolSkill2.setPressedCallback(null);
                m_battleView.toolsBar.ToolSkill2.setReleasedCallback(null);
                m_battleView.toolsBar.ToolSkill3.setPressedCallback(null);
                m_battleView.toolsBar.ToolSkill3.setReleasedCallback(null);
                if (m_battleView.toolsBar.ToolBigSkill != null)
                {
                    m_battleView.toolsBar.ToolBigSkill.setPressedCallback(null);
                }
                if (m_battleView.toolsBar.ToolBigSkill != null)
                {
                    m_battleView.toolsBar.ToolBigSkill.setReleasedCallback(null);
                }
                m_battleView.toolsBar.ToolMagic.setClickCallback(null);
                if (m_battleView.toolsBar.ToolCall != null)
                {
                    m_battleView.toolsBar.ToolCall.setPressedCallback(null);
                }
                if (m_battleView.toolsBar.ToolCall != null)
                {
                    m_battleView.toolsBar.ToolCall.setReleasedCallback(null);
                }
                if (m_battleView.toolsBar.ToolMagicSkill != null)
                {
                    m_battleView.toolsBar.ToolMagicSkill.setPressedCallback(null);
                }
                if (m_battleView.toolsBar.ToolMagicSkill != null)
                {
                    m_battleView.toolsBar.ToolMagicSkill.setReleasedCallback(null);
                }
                if (m_battleView.toolsBar.ToolDodge != null)
                {
                    m_battleView.toolsBar.ToolDodge.setPressedCallback(null);
                }
                if (m_battleView.toolsBar.ToolDodge != null)
                {
                    m_battleView.toolsBar.ToolDodge.setReleasedCallback(null);
                }


            }

            if (m_battleView.parkourToolsBar != null)
            {
                m_battleView.parkourToolsBar.ToolAccGears.setPressedCallback(null);
                m_battleView.parkourToolsBar.ToolAccGears.setReleasedCallback(null);
                m_battleView.parkourToolsBar.setPressedCallback(null);
                m_battleView.parkourToolsBar.setReleasedCallback(null);
            }
        }


        /// <summary>
        /// The type tests run in order and the first match wins, so a processor matching more than
        /// one type is handled by the earliest branch. Each branch registers this mediator as the
        /// matching listener.
        /// </summary>
        protected void processCurrentPassCondition()
        {
            if (m_currentPassProcessor == null) return;

            // copyType stays 0 when no copy config is loaded; 0 matches none of the special values
            // tested below.
            int copyType = 0;
            if (m_currentCopyConfig != null)
            {
                copyType = m_currentCopyConfig.getCopyType();
            }

            // Default for secret, day-copy, random-monster and unmatched processors; only the
            // tower and time branches change it.
            m_cachedBattleTimeVisible = 2;

            if (m_currentPassProcessor is SecretPassConditionProcessor)
            {
                (m_currentPassProcessor as SecretPassConditionProcessor).setSecretPassConditionProcessorEventListener(this);
                (m_currentPassProcessor as SecretPassConditionProcessor).setTimePassConditionProcessorEventListener(this);
            }
            else if (m_currentPassProcessor is TowerPassConditionProcessor)
            {
                (m_currentPassProcessor as TowerPassConditionProcessor).setTowerPassConditionProcessorEventListener(this);
                (m_currentPassProcessor as TowerPassConditionProcessor).setTimePassConditionProcessorEventListener(this);

                m_cachedBattleTimeVisible = 1;
            }
            else if (m_currentPassProcessor is DayCopyPassConditionProcessor)
            {
                (m_currentPassProcessor as DayCopyPassConditionProcessor).setDayCopyPassConditionProcessorEventListener(this);
                (m_currentPassProcessor as DayCopyPassConditionProcessor).setTimePassConditionProcessorEventListener(this);
            }
            else if (m_currentPassProcessor is RandomMonsterPassConditionProcessor)
            {
                (m_currentPassProcessor as RandomMonsterPassConditionProcessor).setRandomMonsterPassConditionEventListener(this);
            }
            else if (m_currentPassProcessor is TimePassConditionProcessor)
            {
                // A configured time (getHaveTime() > 0) turns time-cost calculation off; with none
                // it is turned on. Example: copyType 3 with no time sets cost calculation on, sets
                // 1, then the override below sets 2.
                if ((m_currentPassProcessor as TimePassConditionProcessor).getHaveTime() > 0)
                {
                    (m_currentPassProcessor as TimePassConditionProcessor).setTimePassConditionProcessorEventListener(this);
                    (m_currentPassProcessor as TimePassConditionProcessor).needCalTimeCost(false);
                    m_cachedBattleTimeVisible = 1;
                }
                else
                {
                    // Copy types 1 and 11 get the same setup as the else branch but never reach
                    // the 3/4/30/31 override, so they end at 1.
                    if (copyType == 1 || copyType == 11)
                    {
                        (m_currentPassProcessor as TimePassConditionProcessor).setTimePassConditionProcessorEventListener(this);
                        (m_currentPassProcessor as TimePassConditionProcessor).needCalTimeCost(true);
                        m_cachedBattleTimeVisible = 1;
                    }
                    else
                    {
                        (m_currentPassProcessor as TimePassConditionProcessor).setTimePassConditionProcessorEventListener(this);
                        (m_currentPassProcessor as TimePassConditionProcessor).needCalTimeCost(true);
                        m_cachedBattleTimeVisible = 1;

                        if (copyType == 3 || copyType == 4 || copyType == 30 || copyType == 31)
                            m_cachedBattleTimeVisible = 2;

                    }
                }
            }
        }

        /// <summary>
        /// success is mapped onto bWin: 1 is a win, any other value, including 0, a loss; the
        /// result info is then handed to GameFunction.createCopyEndNoti.
        /// </summary>
        protected copy.MessageCopyEndNoti createEndNoti(int id, int success)
        {
            BattleResultInfo result = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleResultInfo();
            result.bWin = (success == 1);

            copy.MessageCopyEndNoti noti = GameFunction.createCopyEndNoti(id, result);

            return noti;
        }

        /// <summary>
        /// Uses the result info as it stands, leaving bWin untouched.
        /// </summary>
        protected copy.MessageCopyEndNoti createEndNoti(int id)
        {
            BattleResultInfo result = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleResultInfo();
            copy.MessageCopyEndNoti noti = GameFunction.createCopyEndNoti(id, result);

            return noti;
        }


        /// <summary>
        /// Appends drops as given, then one kill entry per monster key whose value is the length of
        /// that key's list, in the dictionary's enumeration order. Example: {5:[a,b,c], 8:[d]} adds
        /// (5,3) and (8,1); null drops or null or empty monsters add nothing.
        /// </summary>
        protected copy.MessageCopyEndNoti createEndNoti(int id, List<proto.character.AttrKeyValue> drops, Dictionary<int, List<int>> monsters)
        {
            BattleResultInfo result = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleResultInfo();
            copy.MessageCopyEndNoti noti = GameFunction.createCopyEndNoti(id, result);

            if (drops != null)
                noti.gatedrops.AddRange(drops);

            if (monsters != null && monsters.Count > 0)
            {
                proto.character.AttrKeyValue item = null;
                foreach (var iter in monsters.Keys)
                {
                    item = new proto.character.AttrKeyValue();
                    item.key = iter;
                    item.value = monsters[iter].Count;
                    noti.killmonsters.Add(item);
                }
            }

            return noti;
        }

        /// <summary>
        /// Same kill-count conversion, without drops; the outcome is written straight into
        /// noti.sucess rather than into the result info. Parameter order is success first, then id.
        /// </summary>
        protected copy.MessageCopyEndNoti createDayCopyEndNoti(int sucess, int id, Dictionary<int, List<int>> monsters)
        {
            BattleResultInfo result = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleResultInfo();
            copy.MessageCopyEndNoti noti = GameFunction.createCopyEndNoti(id, result);

            noti.sucess = sucess;
            if (monsters != null && monsters.Count > 0)
            {
                proto.character.AttrKeyValue item = null;
                foreach (var iter in monsters.Keys)
                {
                    item = new proto.character.AttrKeyValue();
                    item.key = iter;
                    item.value = monsters[iter].Count;
                    noti.killmonsters.Add(item);
                }
            }

            return noti;
        }

        /// <summary>
        /// Adds winner and loser character ids and, for copy type 9 only, an entry keyed 9 holding
        /// the local role's current HP cast to int; with no role data that entry is skipped.
        /// </summary>
        protected copy.MessageCopyEndNoti createPkEndNoti(int id, int winner, int loser, int copyType)
        {
            copy.MessageCopyEndNoti noti = createEndNoti(id);
            noti.wincharid = winner;
            noti.losecharid = loser;

            if (copyType == 9)
            {
                RoleData role = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                if (role != null)
                {
                    proto.character.AttrKeyValue kv = new proto.character.AttrKeyValue();
                    kv.key = 9;
                    kv.value = (int)role.getCurrentHP();
                    noti.pkvkv.Add(kv);
                }
            }

            return noti;
        }


        /// <summary>
        /// Starts from GameFunction.createCopyFailedEndNoti rather than the battle result info,
        /// then adds per-monster kill counts as the success builders do.
        /// </summary>
        protected copy.MessageCopyEndNoti createFailedEndNoti(int id, Dictionary<int, List<int>> monsters)
        {
            copy.MessageCopyEndNoti noti = GameFunction.createCopyFailedEndNoti(id);

            if (monsters != null && monsters.Count > 0)
            {
                proto.character.AttrKeyValue item = null;
                foreach (var iter in monsters.Keys)
                {
                    item = new proto.character.AttrKeyValue();
                    item.key = iter;
                    item.value = monsters[iter].Count;
                    noti.killmonsters.Add(item);
                }
            }

            return noti;
        }

        /// <summary>
        /// Failure counterpart of createPkEndNoti: passing null adds no kill counts, while the
        /// winner, loser and copy-type-9 HP entry are filled the same way.
        /// </summary>
        protected copy.MessageCopyEndNoti createPkFailedEndNoti(int id, int winner, int loser, int copyType)
        {
            copy.MessageCopyEndNoti noti = createFailedEndNoti(id, null);
            noti.wincharid = winner;
            noti.losecharid = loser;

            if (copyType == 9)
            {
                RoleData role = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                if (role != null)
                {
                    proto.character.AttrKeyValue kv = new proto.character.AttrKeyValue();
                    kv.key = 9;
                    kv.value = (int)role.getCurrentHP();
                    noti.pkvkv.Add(kv);
                }
            }

            return noti;
        }

        /// <summary>
        /// Posts LOADING_REMOTE_DATA_PREPARE_END once every challenged player's data has been
        /// received; with no challenge, or while any id is missing, it returns without posting. It
        /// checks only once per call, so it must run again after each arrival.
        /// </summary>
        protected void processPkBattleData()
        {
            if (m_nChallengePlayer == 0 && m_nChallengeBand == 0) return;

            if (m_nChallengePlayer != 0)
            {
                if (m_nChallengePlayersReceived.IndexOf(m_nChallengePlayer) == -1) return;
            }
            else
            {
                // Band case: every id in m_nChallengePlayers must be received. Example: list
                // [11,12] with received [12] returns; after 11 arrives the next call posts. An
                // empty list posts at once.
                for (int i = 0, iLen = m_nChallengePlayers.Count; i < iLen; i++)
                {
                    if (m_nChallengePlayersReceived.IndexOf(m_nChallengePlayers[i]) == -1) return;
                }
            }

            sendNotification("LOADING_REMOTE_DATA_PREPARE_END");
        }

        /// <summary>
        /// Picks the ending music from m_currentCopyEndNoti.sucess; for boss or PK endings with a
        /// usable win trigger it freezes the relevant fighter and starts the trigger, returning
        /// early; every other path ends in onWinTriggerComplete(false).
        /// </summary>
        protected void processEndBattle(copy.MessageCopyEndNoti copyEnd, bool forced = false)
        {
            if (m_battleView == null) return;

            // Cleared before the branches, so every path past the view check leaves the UI state
            // at None.
            m_uiState = BattleUIState.None;

            if (m_currentCopyEndNoti.sucess == 1)
            {
                // A pending end guide takes over and ends this call unless forced is true.
                if (!forced && processBattleEndGuide())
                {
                    return;
                }

                if (m_bossBattle ||
                    m_currentPassProcessor is PKPassConditionProcessor)
                {
                    // An action processor gets the common victory music and no trigger, falling
                    // through to onWinTriggerComplete.
                    if (m_currentPassProcessor is ActionPassConditionProcessor)
                    {
                        ApplicationControllerCenter.getInstance().audioApplicationController().playBGMByScene(GameCommonRes.instance.audioId_bgmVictorCommon);
                    }
                    else if (m_battleView.winTriggers.Count > 0)
                    {
                        ApplicationControllerCenter.getInstance().audioApplicationController().playBGMByScene(GameCommonRes.instance.audioId_bgmVictorBoss);

                        IFightPlayer role = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter();
                        // winTriggers is indexed by config id minus one, so config id 1 uses index
                        // 0; an id of 0 (index -1), an index past the list or a null slot skips
                        // the trigger and falls through to onWinTriggerComplete.
                        int id = role.getPlayerData().getConfigID() - 1;
                        if (id >= 0 && id < m_battleView.winTriggers.Count && m_battleView.winTriggers[id] != null)
                        {
                            CopyPartConfigData cpcd = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() as CopyPartConfigData;
                            if (cpcd != null && cpcd.copyWinLocation != null)
                            {
                                // Moves the local player to the scene part's win location only
                                // when the current part config has one.
                                ApplicationControllerCenter.getInstance().myPlayerApplicationController().setPositionDirectly(cpcd.copyWinLocation.position);
                            }

                            // Clears sync-key mode, current state, gravity and movement so the
                            // fighter stands still on the ground while the trigger runs.
                            role.turnOffSyncKeyMode();
                            role.deactiveCurrentState();
                            role.getPlayerDataMediator().resetGravity();
                            role.setOnGround();
                            role.stopMove();
                            role.reset();

                            // The stored trigger is edited in place before starting: id becomes
                            // int.MaxValue and its start-end notification END_BATTLE_NOW, and both
                            // stay on the list element afterwards.
                            m_battleView.winTriggers[id].id = int.MaxValue;
                            m_battleView.winTriggers[id].config.startEndNotifications = "END_BATTLE_NOW";

                            TriggerManager.instance.startTriggerWith(9, m_battleView.winTriggers[id], role);

                            // Returning here leaves the end of the battle to the started trigger;
                            // this path never calls onWinTriggerComplete.
                            return;
                        }
                    }
                }
                else
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().playBGMByScene(GameCommonRes.instance.audioId_bgmVictorCommon);
                }
            }
            else
            {
                // On a PK loss the opponent's fighter plays the win trigger: its AI is destroyed
                // first, then it is frozen the same way the local fighter is on a win.
                if (m_currentPassProcessor is PKPassConditionProcessor)  // pk结果
				{
					IPlayer pkPlayer = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID((m_currentPassProcessor as PKPassConditionProcessor).getPkPlayer());
					if (pkPlayer != null && m_battleView.winTriggers.Count > 0)
					{
						ApplicationControllerCenter.getInstance().audioApplicationController().playBGMByScene(GameCommonRes.instance.audioId_bgmLose);

						// The index comes from the opponent's role data config id, while the win
						// path uses the local fighter's player data.
						int id = pkPlayer.getRoleData().getConfigID() - 1;
						if (id >= 0 && id < m_battleView.winTriggers.Count && m_battleView.winTriggers[id] != null)
						{
							ApplicationControllerCenter.getInstance().aiApplicationController().destroyAI(pkPlayer.getFighter());

							pkPlayer.getFighter().turnOffSyncKeyMode();
							pkPlayer.getFighter().deactiveCurrentState();
							pkPlayer.getFighter().getPlayerDataMediator().resetGravity();
							pkPlayer.getFighter().setOnGround();
							pkPlayer.getFighter().stopMove();
							pkPlayer.getFighter().reset();

							m_battleView.winTriggers[id].id = int.MaxValue;
							m_battleView.winTriggers[id].config.startEndNotifications = "END_BATTLE_NOW";

							TriggerManager.instance.startTriggerWith(9, m_battleView.winTriggers[id], pkPlayer.getFighter());

							return;
						}
					}
				}
				
				// Reached by non-PK losses and by PK losses with no usable trigger; the latter may
				// already have requested the lose music once above.
				ApplicationControllerCenter.getInstance().audioApplicationController().playBGMByScene(GameCommonRes.instance.audioId_bgmLose);
            }

            // Common exit for every path that did not start a win trigger.
            this.onWinTriggerComplete(false);
        }

        /// <summary>
        /// Stops all three tracks processEndBattle can have chosen, so the caller need not know
        /// which ending played.
        /// </summary>
        protected void stopEndBGMs()
        {
            ApplicationControllerCenter.getInstance().audioApplicationController().stopBGMByScene(GameCommonRes.instance.audioId_bgmVictorCommon);
            ApplicationControllerCenter.getInstance().audioApplicationController().stopBGMByScene(GameCommonRes.instance.audioId_bgmVictorBoss);
            ApplicationControllerCenter.getInstance().audioApplicationController().stopBGMByScene(GameCommonRes.instance.audioId_bgmLose);
        }
    }
}
