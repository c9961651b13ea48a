/*
 * Pushes battle events into the battle view according to the current battle type and state, and
 * resets the mediator's cached fields when the window is destroyed. Role-data updates enter
 * through onBattleRoleDataUpdate. They go to the PK head panels, the team panel, the local info
 * view or the boss HP bar, chosen by the battle type the battle application controller reports.
 * Most paths return early when m_battleView is null. doDestroyWindowInner sets m_battleView to
 * null, so events that arrive after a destroy are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public partial class BattleMediator : BaseNavigationApplicationViewMediator, IUITweenWrapperEventListener, IPromptEventListener, 
		IBattleApplicationControllerEventListener, IDayCopyPassConditionProcessorEventListener,
		IRandomMonsterPassConditionProcessorEventListener, ISecretPassConditionProcessorEventListener,
		ITimePassConditionProcessorEventListener, ITowerPassConditionProcessorEventListener, 
		IUIButtonWrapperEventListener,IUIToggleButtonWrapperEventListener,IGlobalTimerEventListener
	{
		/// <summary>
		/// 战斗中活跃或者非活跃事件.
		/// </summary>
		/// <param name="lemmaID">Lemma I.</param>
		/// <param name="activateOrNot">If set to <c>true</c> activate or not.</param>
		public void onBattleLemmaActiveStateChange (int lemmaID, bool activateOrNot)
		{
			// Lemma events that arrive before the view exists, or after destroy has cleared it,
			// are dropped.
			if (m_battleView == null) {
				return;
			}
			if (activateOrNot) {
				m_battleView.activeLemma (lemmaID);
			} else {
				m_battleView.deactiveLemma (lemmaID);
			}
		}

		/// <summary>
		/// 更新PK类型的界面
		/// </summary>
		/// <param name="roleData">Role data.</param>
		private void updatePKBattleRoleData (RoleData roleData){
			// Type and state are read fresh from the controller on each call rather than cached in
			// this mediator.
			var type = ApplicationControllerCenter.getInstance ().battleApplicationController ().getBattleType ();
			var state = ApplicationControllerCenter.getInstance ().battleApplicationController ().getBattleState ();
			if (type == BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH) {
				// Head panels only change during ready or fighting states; role data received in
				// any other state is ignored here.
				if (state == BattleStateDefine.BattleState.TYPE_READY_FIGHT || state == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING)
				{
					// In a PK match the local player always fills P1 and any other role fills P2.
					// Only P1's second argument depends on the big-skill attack mode flag; P2
					// always gets true.
					if (roleData.uniqueID==GameCommonInfo.MY_UID){
						m_battleView.pvpHeadContainer.P1Info.updateDetails (roleData,!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.BIG_SKILL_ATTACK_MODE));
						updateSkillEnableState (roleData);
					} else {
						m_battleView.pvpHeadContainer.P2Info.updateDetails (roleData,true);
					}
				}
			}
			// In team PVP the side is picked by groupID (1 goes to P1, any other value to P2),
			// while skill state is still refreshed only for the local player.
			if (type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP) {
				if (state == BattleStateDefine.BattleState.TYPE_READY_FIGHT || state == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING) {
					if (roleData.groupID == 1) {
						m_battleView.pvpHeadContainer.P1Info.updateDetails (roleData,!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.BIG_SKILL_ATTACK_MODE));
					} else {
						m_battleView.pvpHeadContainer.P2Info.updateDetails (roleData,true);
					}
					if (roleData.uniqueID==GameCommonInfo.MY_UID){
						updateSkillEnableState (roleData);
					}
				}
			}
		}
		
		/// <summary>
		/// In team PVE or single battles every role, the local one included, is handed to the team
		/// view during ready or fighting states.
		/// </summary>
		private void updateTeamBattleRoleData (RoleData roleData){
			var type = ApplicationControllerCenter.getInstance ().battleApplicationController ().getBattleType ();
			var state = ApplicationControllerCenter.getInstance ().battleApplicationController ().getBattleState ();
			if (type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE || type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE ) {
				if (state == BattleStateDefine.BattleState.TYPE_READY_FIGHT || state == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING) {
					m_battleView.teamView.updateMemberData (roleData);
				}
			}
		}
		
		private void updateBattleNetState (int charid,int state){
			var bsState = ApplicationControllerCenter.getInstance ().battleApplicationController ().getBattleState ();
			// Network state changes outside ready or fighting states are discarded.
			if (bsState != BattleStateDefine.BattleState.TYPE_READY_FIGHT && bsState != BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING) {
				return;
			}
			var type = ApplicationControllerCenter.getInstance ().battleApplicationController ().getBattleType ();
			if (type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP) {
				// Both head panels receive the same charid; no side is chosen here.
				m_battleView.pvpHeadContainer.P1Info.updateNetState (charid,state);
				m_battleView.pvpHeadContainer.P2Info.updateNetState (charid,state);
			} else if (type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE || type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE ){
				// In team PVE or single battles the local player's network state goes to the info
				// view and everyone else's goes to the team view. Other battle types show nothing.
				if (charid == GameCommonInfo.MY_UID) {
					m_battleView.infoView.updateNetState (state);
				} else {
					m_battleView.teamView.updateMemberNetState (charid,state);
				}
			}
		}

		/// <summary>
		/// 更新死亡角色的界面
		/// </summary>
		/// <param name="roleData">Role data.</param>
		private void updateBattleDeadRoleData (RoleData roleData){
			if (roleData == null) {
				return;
			}
			// Only the local player's death is reflected; deaths of other roles change nothing
			// here.
			if (roleData.uniqueID == GameCommonInfo.MY_UID) {
				var type = ApplicationControllerCenter.getInstance ().battleApplicationController ().getBattleType ();
				// The PK battle types have no info-view HP bar update here, so the method returns.
				if (type == BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH ||
				    type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP ||
				    type == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE) {
					return;
				}
				if (m_battleView.infoView != null) {
					// The third argument is true here and false in the regular update path in
					// onBattleRoleDataUpdate.
					m_battleView.infoView.setHPFrom ((int)roleData.getCurrentHP (), roleData.getHP (), true);
				}
			}
		}

		/// <summary>
		/// 根据蓝量和怒气值更新技能可用状态
		/// </summary>
		/// <param name="roleData">Role data.</param>
		private void updateSkillEnableState (RoleData roleData){
			// m_tempMP and m_tempSP hold the last truncated values, so the skill buttons refresh
			// only when the integer part changes. For example, MP going from 10.7 to 10.2
			// truncates to 10 both times and causes no refresh. Because destroy resets both fields
			// to 0, a first update with 0 MP also skips the refresh.
			if (m_tempMP != (int)roleData.getCurrentMP ()) {
				m_tempMP = (int)roleData.getCurrentMP ();
				m_battleView.setSkillEnable (roleData, null);
			}
			if (m_tempSP != (int)roleData.getCurrentSP ()) {
				m_tempSP = (int)roleData.getCurrentSP ();
				m_battleView.setUniqueSkillEnalbe (roleData);
			}
		}

		/// <summary>
		/// 更新掉落数据显示
		/// </summary>
		/// <param name="treasureCount">Treasure count.</param>
		/// <param name="treasureTotal">Treasure total.</param>
		private void updateBattleDropData (int treasureCount, int treasureTotal){
			// Gold and experience come from m_currentCoin and m_currentPoint, not from the
			// arguments; only the treasure counts are passed in.
			if (m_battleView == null) {
				return;
			}
			m_battleView.infoView.setGold (m_currentCoin);
			m_battleView.infoView.setTreasure (treasureCount, treasureTotal);
			m_battleView.infoView.setExp (m_currentPoint);
		}

		/// <summary>
		/// Raises the battle role data update event.
		/// </summary>
		/// <param name="roleData">Role data.</param>
		public void onBattleRoleDataUpdate (RoleData roleData)
		{
			// In editor mode role updates are ignored entirely.
			if(GameCommonInfo.bGameEditor) return;
			// PK score battles forward the role data as a notification and skip every view update,
			// and this happens even when m_battleView is null.
			if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE) {
				sendNotification ("BATTLE_ROLE_DATA_UPDATE", roleData, string.Empty);
				return;
			}
			if (m_battleView == null) {
				return;
			}
			// Both helpers are called for every update; each one checks the battle type itself and
			// ignores types it does not handle.
			updatePKBattleRoleData(roleData);
			updateTeamBattleRoleData (roleData);
			// PK match and team PVP are fully served by the head panels, so the info view and boss
			// bar below are reached only for the other types.
			if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH || 
			    ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP) {
				return;
			}
			if (roleData.uniqueID == GameCommonInfo.MY_UID) {
				// A change in the local magic state cancels the magic slot, with -1 as the
				// argument.
				if (MagicState.instance.myMagicStateIsChange ()) {
					onCancelMagicSlot (-1);
				}
				if (m_battleView.infoView != null) {
					m_battleView.infoView.setHPFrom ((int)roleData.getCurrentHP (), roleData.getHP (), false);
					m_battleView.infoView.setMPFrom ((int)roleData.getCurrentMP (), roleData.getMP ());
				}
				bool guideOpen = GlobalStateCenter.getInstance ().getGlobalStateBool (GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE);
				// While guide mode is on and the guide ID is 100001, every local role update
				// notifies BATTLE_SKILL_MP_END.
				if (guideOpen && GlobalStateCenter.getInstance ().getGlobalStateInt (GlobalStateCenter.StateType.FRESHMAN_GUIDE_ID) == 100001) {
					ApplicationControllerCenter.getInstance ().guideApplicationcontroller ().notifyGuideComplete ("BATTLE_SKILL_MP_END");
				}
				updateSkillEnableState (roleData);

			} else if (roleData.getType() == RoleData.RoleType.TYPE_MONSTER && roleData.getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS) {
				// Only boss monsters drive the HP bar; ordinary monsters and other players change
				// nothing.
				if (m_battleView.monsterHpBarView == null) {
					return;
				}
				bool isNewMonster = false;
				// setUID's return value marks whether the bar has just switched to this boss.
				isNewMonster = m_battleView.monsterHpBarView.setUID (roleData.uniqueID);
				// The bar hides only when the same boss reaches 0 HP or below. A boss that is new
				// to the bar is still shown even at 0 HP.
				if (!isNewMonster && roleData.getCurrentHP () <= 0) {
					m_battleView.monsterHpBarView.hide ();
				} else {
					// With the keep-hide flag set the bar is not shown, but its data below is
					// still updated.
					if (!GlobalStateCenter.getInstance ().getGlobalStateBool (GlobalStateCenter.StateType.MONSTER_HP_BAR_KEEP_HIDE)) {
						m_battleView.monsterHpBarView.show ();
					}
					m_battleView.monsterHpBarView.setConfigID (roleData.getConfigID ());
					m_battleView.monsterHpBarView.setName (roleData.getName ());
					m_battleView.monsterHpBarView.setLv (roleData.getLevel ());
					m_battleView.monsterHpBarView.setHp (roleData.getHP (),true);
					if (isNewMonster) {
						// For a new boss the bar jumps straight to the current HP before the
						// animated update runs.
						m_battleView.monsterHpBarView.resetHPTo ((int)roleData.getCurrentHP ());
					}
					m_battleView.monsterHpBarView.setHPValue ((int)roleData.getCurrentHP (),roleData.getHP());
					// The bar gets both current and last HP, so it can move from the previous
					// value to the current one.
					m_battleView.monsterHpBarView.updateHp ((int)roleData.getCurrentHP (),(int)roleData.getLastHP ());
				}
			}

		}

		/// <summary>
		/// 副本内容加载成功.
		/// </summary>
		protected override void doShowWindowInner ()
		{
			// The prepare-end notification was held until the window showed. Clearing the flag
			// first makes it fire once per cache.
			if (m_cachedPrepareLocalData) {
				// 缓存的本地数据准备状态发送回去
				m_cachedPrepareLocalData = false;
				sendNotification ("LOADING_LOCAL_DATA_PREPARE_END", null,string.Empty);
			}
		}

		protected override void doHideWindowInner ()
		{
			base.doHideWindowInner ();

			if (m_battleView != null) {
				// After the base hide, the main container is switched back to active.
				m_battleView.mainContainer.SetActive (true);
			}
		}

		protected override void doDestroyWindowInner ()
		{
			// Every per-battle field goes back to its initial value here, so a later battle starts
			// without leftovers from this one.
			base.doDestroyWindowInner ();
			exist = false;
			m_cachedBattleTimeVisible = 0;
			m_cachedPrepareLocalData = false;
			m_cachedEndBattle = false;
			m_cachedExitBattle = false;
			m_cachedExitBattleDirectly = false;
			m_cachedGuideEndBattle = false;
			m_currentCopyConfig = null;
			m_currentPassProcessor = null;
			m_currentCopyEndNoti = null;
			m_currentCopyPart = null;
			m_dropCache = null;
			m_dropTrailCache = null;
			m_dropGainCache = null;
			m_uiState = BattleUIState.None;
			m_currenAnimation = null;
			m_animationEndDelay = 0;
			m_nChallengeType = -1;
			m_nChallengePlayer = 0;
			m_nChallengeBand = 0;
			// These two collections are cleared in place, while the drop and effect lists are
			// replaced with new instances.
			m_nChallengePlayers.Clear();
			m_nChallengePlayersReceived.Clear ();
			m_currentCoin = 0;
			m_currentPoint = 0;
			m_myPlayer = null;
			m_cachedPkPlayers = null;
			m_keyListener = null;
			m_dropClips = new List<IBattleDropClip>();
			m_dropClipRemoves = new List<IBattleDropClip>();
			m_dropItems = new List<BattleDropItem>();
			m_dropClipUpdating = false;
			m_listening = false;
			m_tempHP = 0;
			m_tempMP = 0;
			m_tempSP = 0;
			m_bigSkillModeCallback = null;
			m_freeSecretKillEffects = new List<GameObject> ();
			m_busySecretKillEffects = new List<GameObject> ();
			m_bossBattle = false;
			m_bigSkillCameraEffectDummy = null;
			m_lastHitCameraEffectDummy = null;
			m_angryStateCameraEffectDummy = null;
			m_refreshStarState = false;
			m_starConditions = null;
			m_cachedAutoFightState = false;
			m_loadTimeout = false;
			m_battleView = null;

			// The number and buff atlases are static, so clearing them here affects every
			// instance.
			BattleNumber.NumberAtlas = null;
			BuffUIWrapper.buffAtlas = null;

			// The drop caches were nulled above and are recreated here, so later drop handling
			// finds empty dictionaries rather than null.
			m_dropCache = new Dictionary<BattleDropItem.DropType, List<GameObject>> ();
			m_dropTrailCache = new Dictionary<BattleDropItem.DropType, List<GameObject>> ();
			m_dropGainCache = new Dictionary<BattleDropItem.DropType, List<GameObject>> ();
			m_cachedPkPlayers = new List<AddPlayerVO> ();
			skillIconAtlas = null;
			callSkillIconAtlas = null;
		}

		private void updateKillTarget (int nKillCount, int nTargetCount)
		{
			// The left label shows the kill count and the total label shows the target count; both
			// are converted with string concatenation.
			m_battleView.leftKillCount.setText(nKillCount + "");
			m_battleView.totalKillCount.setText(nTargetCount+"");
		}
	}
}
