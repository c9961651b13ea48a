/*
 * Stores one untyped parameter and reads it back through typed getters. When the stored value has
 * another type, each getter returns its default: false, 0 or an empty string.
 */
using UnityEngine;

/// <summary>
/// UI带参数包装对象
/// </summary>
public class UIParamWrapper : UIWrapper {

    #region 属性 / 函数 

    private object m_param;

    #endregion

    #region 公共方法 

    /// <summary>
    /// 设置参数
    /// </summary>
    public void setParam(object value) {
        m_param = value;
    }

    /// <summary>
    /// 获取参数
    /// </summary>
    public object getParam() {
        return m_param;
    }

    /// <summary>
    /// 获取参数Bool
    /// </summary>
    public bool getParamBool() {
        if (m_param is bool) {
            return (bool)m_param;
        } else if (m_param is int && (int)m_param == 1) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 获取参数Int
    /// </summary>
    public int getParamInt() {
        if (m_param is int) {
            return (int)m_param;
        }

        return 0;
    }

    /// <summary>
    /// 获取参数Float
    /// </summary>
    public float getParamFloat() {
        // A boxed int is not a float, so a stored 3 gives 0 here, not 3.0.
        if (m_param is float) {
            return (float)m_param;
        }

        return 0;
    }

    /// <summary>
    /// 获取参数String
    /// </summary>
    public string getParamString() {
        if (m_param is string) {
            return (string)m_param;
        }

        return string.Empty;
    }

    protected override void onDispose(bool destroy) {
        m_param = null;

        base.onDispose(destroy);
    }

    #endregion
}
