using UnityEngine;

/// <summary>
/// 战斗攻击结果运算器
/// </summary>
public interface IFightAttackResultCalculation
{
    /// <summary>
    /// 计算攻击结果
    /// </summary>
    /// <param name="voData">攻击数据</param>
    /// <param name="attacker">攻击者</param>
    /// <param name="attackeo">攻击对象</param>
    /// <param name="vo">攻击信息</param>
    void calculationAttackResult(AttackDataVo voData, IFightPlayer attacker, IFightPlayer attackeo, HitVO vo);
}
