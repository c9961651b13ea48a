using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 战斗角色时间侦听器
/// </summary>
public interface IFightPlayerEventListener
{
    /// <summary>
    /// 攻击开始事件。
    /// </summary>
    /// <param name="fighter">攻击角色对象</param>
    void onAttackStart(IFightPlayer fighter,int nSkill,int type);

    /// <summary>
    /// Start of a unique attack, the finishing skill.
    /// </summary>
    void onUniqueAttackStart(IFightPlayer fighter,int nSkill);

    /// <summary>
    /// Start of a fate attack, identified by fate ID rather than skill ID.
    /// </summary>
    void onFateAttackStart(IFightPlayer fighter,int nFateID);

    /// <summary>
    /// 攻击进行中事件
    /// </summary>
    /// <param name="fighter">攻击角色对象</param>
    void onAttackFrame(IFightPlayer fighter, AttackDataVo vo);

    /// <summary>
    /// 当状态改变时出发
    /// </summary>
    /// <param name="fighter">角色</param>
    void onStateChange(IFightPlayer fighter, System.Object param = null);
    
    /// <summary>
    /// 追踪弹攻击事件
    /// </summary>
    /// <param name="action"></param>
    void onMissileAttack(IFightPlayer fighter,MissileAction action);

    /// <summary>
    /// 召唤攻击事件
    /// </summary>
    /// <param name="fighter"></param>
    /// <param name="action"></param>
    void onSummonAttack(IFightPlayer fighter, SummonAction action);
    /// <summary>
    /// 当角色运动时出发
    /// </summary>
    /// <param name="fighter">角色</param>
    /// <param name="destPosition">目标位置</param>
    void onMoveTo(IFightPlayer fighter, Vector2 destPosition);
    /// <summary>
    /// 当CD改变时触发
    /// </summary>
    /// <param name="info"></param>
    void onCDChange(IFightPlayer fighter, List<SkillCDInfo> info);
    /// <summary>
    /// 当必杀技CD改变时触发
    /// </summary>
    /// <param name="info"></param>
    void onUniqueCDChange(IFightPlayer fighter, UniqueSkillInfo info);
    
    /// <summary>
    /// 当召唤技CD改变时触发
    /// </summary>
    /// <param name="info"></param>
    void onCallSkillCDChange(IFightPlayer fighter, SkillCDInfo info);

    /// <summary>
    /// 当魔法技CD改变时触发
    /// </summary>
    /// <param name="info"></param>
    void onMagicSkillCDChange(IFightPlayer fighter, SkillCDInfo info);

    /// <summary>
    /// 当闪避技CD改变时触发
    /// </summary>
    /// <param name="info"></param>
    void onDodgeSkillCDChange(IFightPlayer fighter, SkillCDInfo info);

    /// <summary>
    /// cdLeft and cdTotal share one unit, so cdLeft / cdTotal gives the remaining fraction: 1.5 of
    /// 6 is 25%.
    /// </summary>
    void onWeaponBuffCDChange(IFightPlayer fighter, float cdLeft, float cdTotal);
    /// <summary>
    /// Same cdLeft and cdTotal pair, for the magic skill buff.
    /// </summary>
    void onMagicSkillBuffCDChange(IFightPlayer fighter, float cdLeft, float cdTotal);

    /// <summary>
    /// 当角色数据改变时触发
    /// </summary>
    /// <param name="fighter">角色</param>
    /// <param name="data">角色数据</param>
    void onDataChange(IFightPlayer fighter, RoleData data);
    /// <summary>
    /// 当角色连击数改变时触发
    /// </summary>
    /// <param name="fighter"></param>
    /// <param name="vo"></param>
    void onComboChange(IFightPlayer fighter , ComboVO vo);
    /// <summary>
    /// 当角色位置改变时出发
    /// </summary>
    /// <param name="fighter"></param>
    /// <param name="position"></param>
    void onPositionUpdate(IFightPlayer fighter , Vector3 position);
    /// <summary>
    /// 当角色需要播放声音时出发
    /// </summary>
    /// <param name="fighter"></param>
    /// <param name="nSound"></param>
    void onPlaySound(IFightPlayer fighter,int nSound);
    /*
     * 增加震动函数
     */
    void doShake(int nShake);
    /*
     * 增加了风力函数
     * 个参数含义
     * 风力，风时间
     */
    void doWind(float nLevel,int nTime);
    /**
    * 当玩家按键按下时出发
    * @param fightPlayer 玩家对象。
    * @param userKeyDown 按键。
    */
    void onUserKeyDown(IFightPlayer fightPlayer, int userKeyDown);
    /**
    * 当玩家按键松开时出发
    * @param fightPlayer 玩家对象。
    * @param userKeyUp 按键。
    */
    void onUserKeyUp(IFightPlayer fightPlayer, int userKeyUp);
    /**
     * 触发动作执行结束
     */
    void onTriggerActionComplete(IFightPlayer fightPlayer, int id);

    /**
     * 隐形状态改变
     */
    void onFightPlayerInvisibleInLogicChanged(IFightPlayer fightPlayer, bool invisible);

    //why:载具专属(额外和挡位相关的通知)
    void onFightPlayerCarrierGearsChanged(IFightPlayer fightPlayer, int gears);
    /// <summary>
    /// Cooldown of the carrier's boost gear; only carriers raise it.
    /// </summary>
    void onFightPlayerCarrierAccGearsCDChanged(IFightPlayer fightPlayer, float cdLeft, float cdTotal);
}
