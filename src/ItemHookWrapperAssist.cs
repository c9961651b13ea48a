/**
 * 物品模块逻辑处理 
 */

using UnityEngine;
using CyviDor;

public class ItemHookWrapperAssist : WrapperAssist
{
    private UIHookWrapper m_wrapper;
    private UIEventListener m_listener;

    private int m_itemID;
    private bool m_useQulityBg = false;
    
    /// <summary>
    /// Rebinding the same hook keeps its listener. A different hook has the old click handler
    /// detached and a new one attached. The quality flag and base wrapper are updated on every
    /// call.
    /// </summary>
    public void bindWrapper(UIHookWrapper hook,bool useQulityBg = false)
    {
        //判断是否已经绑定过相同的对象
        if (m_wrapper != hook)
        {
            //移除原来的监听
            if (m_listener != null)
            {
                // Stops clicks on the previous object from reaching this assist.
                m_listener.onClick = null;
                m_listener = null;
            }

            m_wrapper = hook;

            if (m_wrapper != null)
            {
                m_listener = UIEventListener.Get(m_wrapper.gameObject);
                m_listener.onClick = onHookWrapperClicked;
            }
        }

        m_useQulityBg = useQulityBg;
        setBaseWrapper(m_wrapper);
    }

    /// <summary>
    /// A positive id loads the item into the hook. When the flag is set and the quality is above 0,
    /// the background becomes "item_bg_" plus the quality, e.g. quality 3 gives "item_bg_3";
    /// otherwise it is "bg_item". An id of zero or less clears the hook and restores "bg_item".
    /// </summary>
    public void setData(int itemID)
    {
        m_itemID = itemID;
        if (m_itemID > 0)
        {
           UIUtility.hookWrapperLazyObject(m_itemID, m_wrapper);
           if (m_wrapper.hasBackground())
           {
               if (m_useQulityBg)
               {
                   ItemConfigData itemConfig = ConfigDataManagerCenter.getInstance().getData(32, itemID) as ItemConfigData;
                   if (itemConfig != null && itemConfig.getQuality() > 0)
                   {
                       m_wrapper.backgroundSprite = StringUtils.combine("item_bg_",itemConfig.getQuality());
                       // Returning here keeps the default background from overwriting the quality
                       // one.
                       return;
                   }
               }
               m_wrapper.backgroundSprite = "bg_item";
           }
        }
        else 
        {
            m_wrapper.clearHookData(true);
            if (m_wrapper.hasBackground())
            {
                m_wrapper.backgroundSprite = "bg_item";
            }
        }
    }

    /// <summary>
    /// Unlike setData(0), this leaves the background sprite as it was.
    /// </summary>
    public void clearData()
    {
        m_itemID = 0;
        m_wrapper.clearHookData(true);
    }

    protected void onHookWrapperClicked(GameObject go)
    {
        // Clicks on an empty slot do nothing; otherwise popup type 2 opens for the item id.
        if (m_itemID <= 0)
        {
            return;
        }
        AppCC.instance.popUpController.showPopInfo(2, m_itemID);
    }

    protected override void onDispose()
    {
        base.onDispose();

        // Detaches the click handler before releasing the hook.
        if (m_listener != null)
        {
            m_listener.onClick = null;
            m_listener = null;
        }

        if (m_wrapper != null)
        {
            m_wrapper.clearHookData(true);
            m_wrapper = null;
        }
        m_itemID = 0;
    }
}
