/*
 * Keeps a list of LemmaWrapperAssist objects in step with a list of buttons, and fills them from
 * config ids with one slot per distinct lemma type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LemmaListWrapperAssist : IDispose
{
    private List<LemmaWrapperAssist> m_wrappers = new List<LemmaWrapperAssist>();

    public LemmaListWrapperAssist()
    {
    }

    public void bindWrappers(List<UIButtonWrapper> list)
    {
        // count starts at the longer list. Once the buttons run out, surplus assists are disposed
        // and removed, and i and count step back to stay aligned. With 5 assists and 3 buttons,
        // index 3 is removed twice and the loop ends at 3.
        for (int i = 0, count = Mathf.Max(list.Count, m_wrappers.Count); i < count; i++)
        {
            if (i < list.Count)
            {
                if (i >= m_wrappers.Count)
                {
                    m_wrappers.Add(new LemmaWrapperAssist());
                }
                m_wrappers[i].bindWrapper(list[i]);
            }
            else
            {
                m_wrappers[i].dispose(true);
                m_wrappers.RemoveAt(i);
                i--;
                count--;
            }
        }
    }

    public List<LemmaWrapperAssist> getWrapperAssists()
    {
        return m_wrappers;
    }

    public void setDatas(List<int> list)
    {
        // Every slot is emptied first, so the scan below sees filled slots only at the front.
        clearDatas();
        for (int i = 0, count = list.Count; i < count; i++)
        {
            setDataBy(CyviDor.ConfigDataManagerCenter.getInstance().getData(240, list[i]) as CyviDor.CopyLemmaConfigData);
        }
    }

    protected void setDataBy(CyviDor.CopyLemmaConfigData config)
    {
        if (config == null)
        {
            return;
        }
        // Scans from the front: the first empty slot takes the config, and a slot already holding
        // the same type adds the value instead. Ids of types 2, 5, 2 fill two slots, with the
        // second 2 added into slot 0. When every slot holds another type, the config is dropped.
        for (int i = 0, count = m_wrappers.Count; i < count; i++)
        {
            if (!m_wrappers[i].hasData())
            {
                m_wrappers[i].setData(config.getType(), config.getName(), config.getVisualValue(), config.getIcon(), config.getLanguagenID());
                break;
            }
            if (m_wrappers[i].isSameData(config.getType()))
            {
                m_wrappers[i].updateData(config.getVisualValue());
                break;
            }
        }
    }

    public void clearDatas()
    {
        for (int i = 0, count = m_wrappers.Count; i < count; i++)
        {
            m_wrappers[i].clearData();
        }
    }

    #region IDispose

    /// <summary>
    /// The list is nulled after disposal, so no other method may be called afterwards.
    /// </summary>
    public void dispose(bool destroy = false)
    {
        UIWrapperHelper.instance.dispose(m_wrappers, false, destroy);
        m_wrappers = null;
    }

    #endregion
}
