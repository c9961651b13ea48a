using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 虚拟导航机器人
/// </summary>
public interface IFightAgent
{
    /// <summary>
    /// After release the agent must not be used again; active and deactive may toggle it any number
    /// of times.
    /// </summary>
    Vector3 getPosition();
    SceneTriggerOffLink getOffLink();
    
    void completeCurrentOffLink();

    /// <summary>
    /// 释放代理对象，对象将不可再使用
    /// </summary>
    void release();
    /// <summary>
    /// 激活代理对象
    /// </summary>
    /// <param name="position">对象初始位置</param>
    void active(Vector3 position);
    /// <summary>
    /// 反激活代理对象
    /// </summary>
    void deactive();

    /// <summary>
    /// Off-mesh links are scene transitions such as jumps; lockOfflink, activeCurrentOffLink and
    /// completeCurrentOffLink control the one currently being crossed.
    /// </summary>
    void lockOfflink();
    /// <summary>
    /// 更新位置
    /// </summary>
    /// <param name="position">对象位置</param>
	void updatePosition(Vector3 position, bool forced = false);

    /// <summary>
    /// dir selects the direction in which the current off-link is crossed.
    /// </summary>
    void activeCurrentOffLink(int dir);
    
    /// <summary>
    /// Callers check this before isMoveEnd; while an off-link is being crossed the agent does not
    /// move.
    /// </summary>
    bool isOfflinkMoving();
    
    /// <summary>
    /// 判断是否可以导航到目标点
    /// </summary>
    /// <param name="destination"></param>
    /// <returns></returns>
    bool canMoveTo(Vector3 destination);

    /// <summary>
    /// 判断目标点是否可以直线导航到目标点
    /// </summary>
    /// <param name="destination"></param>
    /// <returns></returns>
    bool isStraightPath(Vector3 destination);
    /// <summary>
    /// 查找最邻近目标点
    /// </summary>
    /// <param name="hit"></param>
    /// <returns></returns>
    bool findClosestEdgePoint(ref UnityEngine.NavMeshHit hit);
    /// <summary>
    /// 判断第是否到达移动终点，需要在调用此接口前，调用方使用isOfflinkMoving()判断是否在走offlink，offLink状态中不移动。
    /// </summary>
    /// <returns></returns>
    bool isMoveEnd();
    /// <summary>
    /// 获取移动的下一个缺省点，如果没有缺省点，返回的坐标为移动的终点
    /// </summary>
    /// <returns></returns>
    Vector3 getFirstPosition();
    /// <summary>
    /// Together with getFirstPosition, steps through the remaining points of the path; when no
    /// point is left the end point is returned.
    /// </summary>
    Vector3 getNextPosition();
    /// <summary>
    /// 移动对象
    /// </summary>
    /// <param name="offset">移动的偏移量</param>
    void move(Vector3 offset);
    /// <summary>
    /// 设置移动的目标点，如果稍后指定了path,则启用path
    /// </summary>
    /// <param name="destination">终点</param>
    void setDestination(Vector3 destination, List<Vector3> path = null);
    /// <summary>
    /// Resumes movement toward the destination already set.
    /// </summary>
    void moveOn();
    /// <summary>
    /// 强制移动对象到指定位置
    /// </summary>
    /// <param name="position">目的地</param>
    /// <returns>定位是否成功，当对象角色未激活时返回false</returns>
    bool warpPosition(Vector3 position);

    /// <summary>
    /// warpPosition returns false whenever this is false.
    /// </summary>
    bool isActivated();
    Vector3 getCurrentOffLinkEndPoint();
    GameObject getVisualObject();
}
/// <summary>
/// 动态角色移动事件侦听器接口
/// </summary>
public interface IFightAgentMoveEventListener
{
    /// <summary>
    /// 动态角色完成移动事件事件
    /// </summary>
    /// <param name="agent">动态角色</param>
    /// <param name="success">是否成功移动到指定目的地</param>
    void onFightAgentMoveComplete(IFightAgent agent, bool success);
}
