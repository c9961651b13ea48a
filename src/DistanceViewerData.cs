using UnityEngine;
using CyviDor;

/**
 * @brief 按距离由近到远UI展示中使用
 */
public class DistanceViewerData {
    /// 是否可视的状态
    public bool isShown = false;
    /// 是否在视距内
    public bool isInField = false;
    /// 是否在摄像机视距内
    public bool isInCamera = false;
    /// 具体距离
    public int distanceValue = 0;
    /// 对应的UI坐标，该坐标是UI在设置了UIRoot后的实际坐标
    public Vector3 uiPosition = Vector3.zero;
}
