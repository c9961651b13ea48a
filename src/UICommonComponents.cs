/*
 * ClickEventData invokes its callback in every frame in which the left mouse button is released,
 * wherever the pointer is, and forgets the callback when disabled. ParameterData stores one
 * untyped value, and each typed getter returns a default when the stored type does not match.
 */
using UnityEngine;

public class ClickEventData : MonoBehaviour
{
	public EventDelegate.Callback callback;

    private void Update()
    {
        if (Input.GetMouseButtonUp(0) && callback != null) callback.Invoke();
    }

	void OnDisable() {
		callback = null;
	}
}

public class ParameterData : MonoBehaviour{

    private object m_param;

    public void setParam(object value) {
            m_param = value;
    }

    public object getParam() {
            return m_param;
    }

    /// <summary>
    /// An int counts as true only when it equals 1, so 2 gives false. Any other type gives false.
    /// </summary>
    public bool getParamBool() {
        if (m_param is bool)
        {
            return (bool)m_param;
        }
        else if (m_param is int)
        {
            return (int)m_param == 1;
        }
        return false;
    }

    public int getParamInt()
    {
        if (m_param is int)
        {
            return (int)m_param;
        }
        return 0;
    }

    public float getParamFloat()
    {
        if (m_param is float)
        {
            return (float)m_param;
        }
        return 0f;
    }

    public string getParamString()
    {
        if (m_param is string)
        {
            return (string)m_param;
        }
        return string.Empty;
    }
}
