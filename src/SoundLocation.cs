/*
 * Holds a Transform and a height from which a sound position is derived. getLocation reports no
 * position once the Transform is null or destroyed.
 */
using UnityEngine;

/// <summary>
/// 音频组位置
/// </summary>
public class SoundLocation {

    #region 方法

    /// <summary>
    /// 类型
    /// </summary>
    public enum Type {
        None,     // 无
        Vector,   // 位置
        Location, // 组件
    }

    /// <summary>
    /// 组件位置数据
    /// </summary>
    public Transform transform;

    public float height;

    /// <summary>
    /// 顶部位置
    /// </summary>
    private Vector3 m_top = Vector3.zero;

    /// <summary>
    /// 摄像机顶部位置
    /// </summary>
    private Vector3 m_cameraTop = Vector3.zero;

    public SoundLocation(Transform vTrans, float vHeight = 0) {
        transform = vTrans;
        height = vHeight;
    }

    public void setLocation (Transform vTrans, float vHeight = 0) {
        transform = vTrans;
        height = vHeight;
    }

    public bool getLocation (ref Vector3 location) {
        if (transform == null) {
            return false;
        }

        // A positive height lifts the point to the middle of the object: position y 2 with height
        // 1.8 gives y 2.9.
        if (height > 0) {
            location = transform.position;
            location.y = location.y + (height * 0.5f);
        } else {
            location = transform.position;
        }
        return true;
    }

    public void dispose () {
        transform = null;
    }

    #endregion
}
