/*
 * Receives events from the fight-player manager. These cover combo, skill releases and being
 * attacked for the controlled player, cooldown changes, data, position and state updates, deaths,
 * key input, auto fight and carrier gear changes. Many methods mirror IFightPlayerEventListener
 * under other names with the same argument types. For example, onCDChange corresponds to
 * onSkillCDInfoChange and onPositionUpdate to onPlayerPositionUpdate. The onMy callbacks take no
 * player argument.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗角色管理器事件监听器
/// </summary>
public interface IFightPlayerManagerEventListener
{
    /// <summary>
    /// 当前操作选手(主控选手)Combo改变
    /// </summary>
    /// <param name="vo">combo数据</param>
    void onMyCombo(ComboVO vo);

    /// <summary>
    /// Skill, unique skill and fate releases by the controlled player are reported by ID alone.
    /// </summary>
    void onMyPlayerReleaseSkill(int skillID);

    void onMyPlayerReleaseUniqueSkill(int skillID);
    void onMyPlayerReleaseFate(int fateID);
    void onMyBeAttack();

    /// <summary>
    /// 与主控选手相关玩家数据更新
    /// </summary>
    /// <param name="vo">玩家数据</param>
    void onPlayerDataUpdateRelatedMyself(HPSyncData vo);
    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="nSound">声音编码</param>
    void playSound(int nSound, int key);
    /*
        * 增加震动函数
        */
    void doShake(int nShake);
    /*
     * 增加了风力函数
     * 个参数含义
     * 风力，风时间
     */
    void onWind(float nLevel, int nTime);

    /// <summary>
    /// This takes one fighter together with a list of destination fighters.
    /// </summary>
    void onOnceAttackEventListener(IFightPlayer fighter, List<IFightPlayer> destFighters);


    /// <summary>
    /// There are seven cooldown callbacks. The weapon buff and magic skill buff ones pass a float
    /// time remaining and a float total instead of SkillCDInfo.
    /// </summary>
    void onSkillCDInfoChange(IFightPlayer fightPlayer, List<SkillCDInfo> info);
    void onUniqueSkillCDInfoChange(IFightPlayer fightPlayer, UniqueSkillInfo info);
    void onCallSkillCDInfoChange(IFightPlayer fightPlayer, SkillCDInfo info);
    void onMagicSkillCDInfoChange(IFightPlayer fightPlayer, SkillCDInfo info);
    void onDodgeSkillCDInfoChange(IFightPlayer fightPlayer, SkillCDInfo info); 
    void onWeaponBuffCDInfoChange(IFightPlayer fightPlayer, float cdLeft, float cdTotal);
    void onMagicSkillBuffCDInfoChange(IFightPlayer fightPlayer, float cdLeft, float cdTotal);

    void onPlayerDataChange(IFightPlayer fightPlayer);
    
    void onMissileAttack(IFightPlayer fightPlayer,MissileAction missileAction);
    void onSummonAttack(IFightPlayer fightPlayer, SummonAction summonAction);
    /// <summary>
    /// The attacker is passed as a second IFightPlayer alongside the player that died.
    /// </summary>
    void onPlayerIsDead(IFightPlayer fightPlayer, IFightPlayer attacker);


    void onPlayerPositionUpdate(IFightPlayer fightPlayer, Vector3 position);
	void onPlayerUserKeyDown(IFightPlayer fightPlayer, int userKeyDown);
    void onPlayerUserKeyUp(IFightPlayer fightPlayer, int userKeyUp);
    void onPlayerStateChange(IFightPlayer fighter);
    /// <summary>
    /// autoFight carries the new on/off value for the player.
    /// </summary>
    void onPlayerAutoFight(IFightPlayer player, bool autoFight);
    void onPlayerActionComplete(IFightPlayer player, IFightAction action);
    void onPlayerTriggerActionComplete(IFightPlayer player, int id);

    void onPlayerInvisibleInLogicChanged(IFightPlayer fightPlayer, bool invisible);

    /// <summary>
    /// Gear changes pass an int gear. Acceleration gear cooldowns pass a float time remaining and a
    /// float total.
    /// </summary>
    void onPlayerCarrierGearsChanged(IFightPlayer fightPlayer, int gears);
    void onPlayerCarrierAccGearsCDChanged(IFightPlayer fightPlayer, float cdLeft, float cdTotal);
}
