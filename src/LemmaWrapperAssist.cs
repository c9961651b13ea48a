/*
 * Wraps one button as a lemma slot. It listens for the button's clicks and shows an icon and an O
 * or X label depending on whether a type is set. On click it pops up a tip built from a per-type
 * template and an accumulated value.
 */
using UnityEngine;

public class LemmaWrapperAssist : WrapperAssist, IUIButtonWrapperEventListener
{
    private UIButtonWrapper m_wrapper;
    private int m_type;
    private int m_tipsValue;
    private string m_tipsTemplateStr = string.Empty;
    private string m_tipsContentStr = string.Empty;

    public LemmaWrapperAssist()
    {
    }

    /// <summary>
    /// The listener moves only when the button changes, but the base wrapper used by the position
    /// helpers is always refreshed.
    /// </summary>
    public void bindWrapper(UIButtonWrapper item)
    {
        if (m_wrapper != item)
        {
            if (m_wrapper != null)
            {
                m_wrapper.removeListener(this);
            }
            m_wrapper = item;
            if (m_wrapper != null)
            {
                m_wrapper.addListener(this);
            }
        }
        setBaseWrapper(m_wrapper);
    }

    public override bool hasData()
    {
        // A slot counts as filled only for a positive type; setData with 0 or less clears it.
        return m_type > 0;
    }

    public bool isSameData(int type)
    {
        return m_type == type;
    }

    public void setData(int type, string name, int value, string icon, int languageID)
    {
        m_type = type;
        if (m_type > 0)
        {
            m_tipsTemplateStr = string.Empty;
            m_tipsValue = value;
            // The tip template is cached per type in a shared static map, so the first slot to see
            // a type fixes its text. Later name or languageID values for that type are ignored.
            if (!CyviDor.CopyLemmaConfigData.lemmaTypeDescMap.TryGetValue(m_type, out m_tipsTemplateStr))
            {
                m_tipsTemplateStr = StringUtils.combine(name, ":", CyviDor.LanguageConfig.instance.getCommonString(languageID));
                CyviDor.CopyLemmaConfigData.lemmaTypeDescMap.Add(m_type, m_tipsTemplateStr);
            }
            m_wrapper.m_btnIconSP.show();
            m_wrapper.m_btnIconSP.spriteName = icon;
            m_wrapper.label.setText("O");
            m_wrapper.isCollideEnabled = true;
        }
        else
        {
            clearData();
        }
    }

    public void updateData(int value)
    {
        // Values add up, so several configs of one type show their total in the tip.
        m_tipsValue += value;
    }

    public void clearData()
    {
        m_wrapper.m_btnIconSP.hide();
        m_wrapper.label.setText("X");
        m_wrapper.isCollideEnabled = false;
        m_type = 0;
        m_tipsTemplateStr = string.Empty;
        m_tipsValue = 0;
        m_tipsContentStr = string.Empty;
    }

    #region IUIButtonWrapperEventListener

    /// <summary>
    /// The tip is formatted from the template and value on the first click and kept until clearData
    /// empties it.
    /// </summary>
    public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
    {
        if (m_type > 0)
        {
            if (string.IsNullOrEmpty(m_tipsContentStr))
            {
                m_tipsContentStr = string.Format(m_tipsTemplateStr, m_tipsValue);
            }
            CyviDor.AppCC.instance.popUpController.showPopInfo(1, m_tipsContentStr);
        }
    }

    public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
    {
    }

    public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
    {
    }

    #endregion

    #region IDispose
    /// <summary>
    /// Called from WrapperAssist.dispose; removes the click listener so a disposed assist no longer
    /// reacts to the button.
    /// </summary>
    protected override void onDispose()
    {
        base.onDispose();
        if (m_wrapper != null)
        {
            m_wrapper.removeListener(this);
        }
        m_wrapper = null;
        m_type = 0;
    }
    #endregion
}
