/*
 * Drives a tabbed activity window whose tabs come from config table 222. onInitWrapper creates one
 * grid button per entry of that table, and updateList later binds only the entries whose isOpen()
 * is true to those buttons in order, so init must run before updateList. Clicking a tab, or the
 * selection updateList makes, goes through setCheck to mark the chosen button and showWrapper to
 * switch panels. m_curShowType remembers the shown type so a repeated selection leaves the panel
 * as it is, and reset sets it back to NONE. Rank and rotate types get their own panels, and every
 * other type shares the person panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.item;
using CyviDor;
using com.bridano.v2.mail;

namespace CyviDor
{
internal class KaiFuView : UIWindowWrapper, IUITweenerWrapperQueuePlayerEventListener, IPromptEventListener, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
{
	public UIImageButtonWrapper m_btnClose;
	public UIWrapper m_leftContainer;
	public UIScrollItemGridWrapper m_MyGrid;
	public UIScrollViewWrapper m_ScrollWrapper;
	/// <summary>
	/// One button per table-222 entry, created in onInitWrapper; updateList reuses them by position
	/// and never creates more.
	/// </summary>
	protected List<UIImageButtonWrapper> m_mySelectList = null;
    /// <summary>
    /// Every panel that hideAllWrapper hides before tweenInWrapper shows one of them.
    /// </summary>
    public List<UIWrapper> m_wrapperList;


    public RankKaiFuWrapper m_rankWrapper;
    public RotateKaiFuWrapper m_rotateWrapper;
    public PeronKaiFuWrapper m_personWrapper;

    [HideInInspector]
    public int m_curShowType;

    /// <summary>
    /// Table-222 entries keyed by id, kept so updateList walks the same entries that onInitWrapper
    /// made buttons for, which keeps its button index within the list.
    /// </summary>
    Dictionary<int, BaseConfigData> m_dic;

	protected override void onDispose (bool destroy)
	{
		base.onDispose (destroy);
		UIWrapperHelper.instance.dispose (m_mySelectList, false, destroy, true);
		m_mySelectList = null;


        UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
		m_btnClose = null;
		
		
		UIWrapperHelper.instance.dispose(m_leftContainer, false, destroy, true);
		m_leftContainer = null;
		
		UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
		m_MyGrid = null;
		
		UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
		m_ScrollWrapper = null;

        UIWrapperHelper.instance.dispose(m_rotateWrapper, false, destroy, true);
        m_rotateWrapper = null;

        UIWrapperHelper.instance.dispose(m_personWrapper, false, destroy, true);
        m_personWrapper = null;

        UIWrapperHelper.instance.dispose(m_rotateWrapper, false, destroy, true);
        m_rotateWrapper = null;

    }
	
	protected override void onInitWrapper ()
	{
		base.onInitWrapper ();
        m_dic = CDMC.instance.getDataArray(222);
		m_mySelectList = new List<UIImageButtonWrapper> ();
		if (m_dic == null) {
			return;
		}

        foreach (KaiFuTypeConfigData temp in m_dic.Values)
        {
			UIImageButtonWrapper tempButton = null;
			GameObject tempObject = null;
			tempObject = m_MyGrid.createItem ();
			tempButton = tempObject.GetComponent<UIImageButtonWrapper> ();
			tempButton.addListener (this);
			tempButton.buttonKey ="act";
            // The marker and user widgets start hidden; setCheck later shows the marker only on
            // the selected button.
            tempButton.m_noticeSP.hide();
            tempButton.m_userWrapper.hide();
            m_mySelectList.Add (tempButton);
        }
    }
	
	public void onClickHookWrapper (ButtonHookWrapper wrapper)
	{
        if (wrapper.buttonKey.Equals ("buy")) {
            
        }
    }
	

	public void onPromptResponse( PromptDefine.ButtonStyle buttonStyle, object param)
	{
        if (buttonStyle == PromptDefine.ButtonStyle.Ok)
        {
			string url = (string)param;
        }
    }


    void setCheck(int curType)
    {
        foreach (UIImageButtonWrapper temp in m_mySelectList)
        {
            // Hidden buttons are skipped because their param may be unset (buttons get one only in
            // updateList) or left over from an earlier list.
            if (!temp.visible)
            {
                continue;
            }
            KaiFuTypeConfigData info = (KaiFuTypeConfigData)temp.getParam();
            if (info.getId() == curType)
            {
                temp.m_noticeSP.show();
            }
            else
            {
                temp.m_noticeSP.hide();
            }
        }
    }

    void hideAllWrapper() 
    {
        foreach (UIWrapper temp in m_wrapperList) 
        {
            temp.hide();
        }
    }

    void tweenInWrapper(int targetType) 
    {
        // All panels are hidden first so only the chosen one stays visible.
        hideAllWrapper();
        if (targetType == KaiFuTypeConfigData.K_RANK)
        {
            m_rankWrapper.reset();
            m_rankWrapper.show();
            m_rankWrapper.defaultSelect();
        }
        else if (targetType == KaiFuTypeConfigData.K_ROTATE)
        {
            m_rotateWrapper.show();
            m_rotateWrapper.reset();
            m_rotateWrapper.updateState();
        }
        else
        {
            // Any type other than K_RANK or K_ROTATE falls to the person panel, which loads its
            // reward rows for that type id and then refreshes their mail states.
            m_personWrapper.show();
            m_personWrapper.setPersonDetaisl(targetType);
            m_personWrapper.updateAwardState();
        }

    }

    public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
    {
        if (param == null) {
            return;
        }
        string directionStr = (string)param;
    }

    void showWrapper(int rechargeType) 
    {
        // A repeat selection of the shown type returns here, so the panel is not reset on every
        // click.
        if (m_curShowType == rechargeType)
        {
            return;
        }
        m_curShowType = rechargeType;
        tweenInWrapper(rechargeType);
    }

    public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
    {

        if (wrapper.buttonKey.Equals ("act"))
        {
            // The param is the KaiFuTypeConfigData bound in updateList.
            KaiFuTypeConfigData rechargeInfo = (KaiFuTypeConfigData)wrapper.getParam();
            setCheck(rechargeInfo.getId());
            showWrapper(rechargeInfo.getId()) ;
        }
    }

    public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
    {
    }

    public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
    {
    }


    public void reset()
    {
        resetList();
        hideAllWrapper();
        // Clearing the shown type makes the next showWrapper call for any type other than NONE
        // rebuild a panel instead of returning early.
        m_curShowType = KaiFuTypeConfigData.NONE;
    }

    void resetList()
    {
        m_MyGrid.deactiveItems();
        m_ScrollWrapper.scrollToTop(true);
    }
	

    public static bool isActNeedShow(KaiFuTypeConfigData config) 
    {
        bool isOpen = config.isOpen();
        if (!isOpen)
        {
            return false;
        }
        return true;
    }


    public void updateList(int targetType)
    {
        resetList();
        // index counts the open entries bound so far and serves as both the button position and
        // the grid item position.
        int index = 0;
        int firstType = -1;
        int targetTypeIndex = -1;
        int allIndex = 0;
        foreach (KaiFuTypeConfigData rechargeInfo in m_dic.Values)
        {
            bool isActOpen = isActNeedShow(rechargeInfo);

            if (!isActOpen)
            {
                continue;
            }
            UIImageButtonWrapper tempButton = m_mySelectList[index];

            tempButton.setParam(rechargeInfo);

            tempButton.m_imageLabel.text = rechargeInfo.getName();
            tempButton.m_noticeSP.hide();
            tempButton.m_userWrapper.hide();
            m_MyGrid.activeItemAt(index);
            // The first open entry is kept as the fallback selection when targetType is not among
            // the open entries.
            if (firstType == -1) {
                firstType = rechargeInfo.getId();
            }
            if (rechargeInfo.getId() == targetType)
            {
                // Holds the matched id, while allIndex keeps its button position for scrolling.
                targetTypeIndex = rechargeInfo.getId();
                allIndex = index;
            }
            index ++;
        }
        int perPageNum = 8;
        if (targetTypeIndex != -1)
        {
            setCheck(targetTypeIndex);
            showWrapper(targetTypeIndex);
            // Scroll position is the target's offset past the first page divided by the count past
            // one page, with 8 rows a page. Example: 20 open entries with the target at position
            // 14 gives (14 - 8) / (20 - 8) = 0.5.
            int cur = index;
            int temp1 = allIndex - perPageNum;
            int temp2 = cur - perPageNum;
            m_ScrollWrapper.scrollTo(0, (float)temp1 / (float)temp2, true);
        }
        else if (firstType != -1)
        {
            setCheck(firstType);
            showWrapper(firstType);
            m_ScrollWrapper.scrollToTop(true);
        }
        // With 8 or fewer open entries everything fits on one page, so this scrolls to the top
        // whatever position was set above.
        if (index <= perPageNum)
        {
            m_ScrollWrapper.scrollToTop(true);
        }

    }
	

}

}
