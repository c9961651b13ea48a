using UnityEngine;

/// <summary>
/// 战斗角色移动事件监听器
/// </summary>
public interface IFightPlayerMoveEventListener
{
    /// <summary>
    /// 战斗角色移动结束时触发
    /// </summary>
    /// <param name="fighter">战斗角色</param>
    /// <param name="position">当前位置</param>
    void onFightPlayerMove(IFightPlayer fighter, Vector3 position, int param, int nMoveType = -1, int nParam1 = 0, int nParam2 = 0, int nParam3 = 0, int nRandom = 0);
    /// <summary>
    /// Reports the host player's position only.
    /// </summary>
    void onHostPlayerMove(Vector3 position);
}
