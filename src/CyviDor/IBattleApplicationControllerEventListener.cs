using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// Declares the callbacks fired on IBattleApplicationControllerEventListener. They cover pass
	/// results, cooldown changes, combos, the battle start and exit stages, deaths and revives,
	/// drops, big-skill mode and per-player state changes. Each method is a notification with no
	/// return value. Implementers must provide every member, even when they ignore most of them.
	/// </summary>
	public interface IBattleApplicationControllerEventListener
	{
		/// <summary>
		/// Success and failure come in pairs at three levels: the copy part (gate), the sub-copy
		/// and the whole copy.
		/// </summary>
		void onCopyGatePassSuccess(CopyPartConfigData part);
		void onCopyGatePassFailed(CopyPartConfigData part);
		void onSubCopyPassSuccess(BaseCopyConfigData copy);
		void onSubCopyPassFailed(BaseCopyConfigData copy);
		void onCopyPassSuccess(BaseCopyConfigData copy);
		void onCopyPassFailed(BaseCopyConfigData copy);
		/// <summary>
		/// The normal skill callback carries a list of SkillCDInfo. The call, magic and dodge
		/// variants carry a single SkillCDInfo.
		/// </summary>
		void onSkillCDChange(IPlayer player, List<SkillCDInfo> info);
		void onUniqueSkillCDChange(IPlayer player, UniqueSkillInfo info);
		void onCallSkillCDChange(IPlayer player, SkillCDInfo info);
		void onMagicSkillCDChange(IPlayer player, SkillCDInfo info);
		void onDodgeSkillCDChange(IPlayer player, SkillCDInfo info);
		/// <summary>
		/// Buff cooldowns arrive as raw floats, time left and total, rather than an info object.
		/// </summary>
		void onWeaponBuffCDChange(IPlayer player, float cdLeft, float cdTotal);
		void onMagicSkillBuffCDChange(IPlayer player, float cdLeft, float cdTotal);
		void onMyCombo(ComboVO combo);
		void onStartBattle(BaseCopyConfigData config);
		void onExitBattle(BaseCopyConfigData config);
		void onBattleRoleDataUpdate(RoleData roleData);
		/// <summary>
		/// The processor that judges the part's pass condition arrives with the part.
		/// </summary>
		void onStartCopyPart(CopyPartConfigData copyPart, ICopyGatePassConditionProcessor processor);
		void onPlayerIsDead(IPlayer player);
		void onMyPlayerReviveCountDown(float cdTime);
		void onMyPlayerReviveEnd();
		void onLastHitPlayStart();
		void onLastHitPlayEnd();
		void onMyPlayerReleaseSkill(int skillID);
		/// <summary>
		/// Drops are announced either one at a time or as a list.
		/// </summary>
		void onBattleDrop(DropItemVO vo);
		void onBattleDrop(List<DropItemVO> voList);
		/// <summary>
		/// isInnerCopy mirrors the innerCopy flag of enterCopy and leaveCopy on the controller.
		/// </summary>
		void onEnterBattleCopy(BaseCopyConfigData config, bool isInnerCopy);
		void onLeaveBattleCopy(BaseCopyConfigData config, bool isInnerCopy);
		void onPrepareBattleData(BaseCopyConfigData config);
		void onPrepareBattleStart(BaseCopyConfigData config);
		void onEnterBigSkillMode(EventDelegate.Callback callback);
		void onLeaveBigSkillMode();
		void onPlayerIsReady(IPlayer player);
		void onTreasureCountChange(int treasureCount, int treasureTotal);
		void onPlayerInvisibleInLogicChanged(IFightPlayer fightPlayer, bool invisible);
		void onPlayerCarrierGearsChanged(IFightPlayer fightPlayer, int gears);
		void onPlayerCarrierAccGearsCDChanged(IFightPlayer fightPlayer, float cdLeft, float cdTotal);
		void onBattleLemmaActiveStateChange(int lemmaID, bool activateOrNot);
	}
}
