/*
 * Shows the PvP timer as a raw count of seconds, so 75 appears as "75", and clearTime empties the
 * label. Apart from disposal, nothing here uses the unlimited sprite.
 */
using UnityEngine;
using CyviDor;

namespace CyviDor
{
public class PvPBasicInfoUIView : UIWrapper
{
    public UILabelWrapper		m_timeLabel;
    public UISpriteWrapper		m_unlimitSP;

    #region UIWrapper
    
    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);
        UIWrapperHelper.instance.dispose(m_timeLabel, false, destroy, true);
        m_timeLabel             = null;
        UIWrapperHelper.instance.dispose(m_unlimitSP, false, destroy, true);
        m_unlimitSP             = null;
    }

    #endregion
    public void setTime(int seconds)
    {
        m_timeLabel.text = seconds.ToString();
    }
    
    public void clearTime()
    {   
        m_timeLabel.text = string.Empty;
    }
}
}
