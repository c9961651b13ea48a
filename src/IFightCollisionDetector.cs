/**
* 战斗碰撞检测器。
*/
using UnityEngine;

/// <summary>
/// Checks hits in 2D rectangles, with an optional Z depth range; collideZ of 0 is the default.
/// </summary>
public interface IFightCollisionDetector
{
    /// <summary>
    /// 碰撞检测
    /// </summary>
    /// <param name="sourceAttacker">主动攻击玩家</param>
    /// <param name="destAttacker">被动攻击玩家</param>
    /// <param name="attackRectangle">攻击范围</param>
    /// <param name="collideZ">攻击Z轴范围</param>
    /// <returns></returns>
    bool isCollide(IFightPlayer sourceAttacker, IFightPlayer destAttacker, Rectangle2 attackRectangle, int collideZ = 0);
    /// <summary>
    /// Tests a rectangle already computed, rather than one taken from the attacker's skill.
    /// </summary>
    bool isCollideRect(Rectangle2 sourceRect, IFightPlayer destAttacker);
}
