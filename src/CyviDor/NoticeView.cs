/*
 * Shows the notices in XMLNoticeVO.noticeList with one button per notice and a detail area for the
 * selected notice's title, time text and body. updateList reuses buttons by position, creates more
 * only when the list outgrows them, then selects the first notice. m_curShowType holds the shown
 * notice id so repeat clicks do nothing, and reset clears it to -1. m_btnCheckNotice toggles
 * client setting key 8 by sending SET_CLIENT_KV_DO, and setCheckState, which the mediator calls
 * again on SET_CLIENT_KV_END, shows its marker when the stored value equals today's day of week.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.item;
using CyviDor;

namespace CyviDor
{
internal class NoticeView : UIWindowWrapper, IUIButtonWrapperEventListener
{
	public UIImageButtonWrapper m_btnClose;
	public UIWrapper m_leftContainer;
	public UIScrollItemGridWrapper m_MyGrid;
	public UIScrollViewWrapper m_ScrollWrapper;
	/// <summary>
	/// Grows across updateList calls and is never shrunk; buttons past the current notice count
	/// stay deactivated after resetList.
	/// </summary>
	protected List<UIImageButtonWrapper> m_mySelectList = null;
    public TextFieldWrapper m_titleTxt;
    public TextFieldWrapper m_timeTxt;
    public ScrollTxtWrapper m_LabelSystemContent;


    public UIImageButtonWrapper m_btnCheckNotice;

    [HideInInspector]
    public int m_curShowType;

    /// <summary>
    /// Reused for every check-button request; its vars list is cleared before each send.
    /// </summary>
    MessageUpdateClientData m_msg;

	protected override void onDispose (bool destroy)
	{
		base.onDispose (destroy);
		UIWrapperHelper.instance.dispose (m_mySelectList, false, destroy, true);
		m_mySelectList = null;


        UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
		m_btnClose = null;

        UIWrapperHelper.instance.dispose(m_btnCheckNotice, false, destroy, true);
        m_btnCheckNotice = null;

        UIWrapperHelper.instance.dispose(m_leftContainer, false, destroy, true);
		m_leftContainer = null;
		
		UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
		m_MyGrid = null;
		
		UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
		m_ScrollWrapper = null;

        UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy, true);
        m_titleTxt = null;

        UIWrapperHelper.instance.dispose(m_timeTxt, false, destroy, true);
        m_timeTxt = null;

        UIWrapperHelper.instance.dispose(m_LabelSystemContent, false, destroy, true);
        m_LabelSystemContent = null;
    }
	
	protected override void onInitWrapper ()
	{
		base.onInitWrapper ();
        m_btnCheckNotice.addListener(this);
		m_mySelectList = new List<UIImageButtonWrapper> ();
        m_msg = new MessageUpdateClientData();
    }
	

	public void setCheckState()
	{
        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
        int tmp = UtilityFunction.getDayOfWeek();

        // This code writes key 8 as a day-of-week value or 0. Example: stored 3 with
        // getDayOfWeek() returning 3 shows the marker, while stored 0 hides it.
        int state = roleData.getClientSysSetValue(8);
        if (state == tmp) {
            m_btnCheckNotice.m_noticeSP.show();
        }
        else {
            m_btnCheckNotice.m_noticeSP.hide();
        }
        // The stored value is kept on the button so the click handler compares against the same
        // value the marker was drawn from.
        m_btnCheckNotice.setParam(state);
    }


    void setCheck(int curType)
    {
        foreach (UIImageButtonWrapper temp in m_mySelectList)
        {
            // Buttons left hidden by resetList are skipped, so their earlier params are not read.
            if (!temp.visible)
            {
                continue;
            }
            XMLNoticeVO info = (XMLNoticeVO)temp.getParam();
            if (info.id == curType)
            {
                temp.m_noticeSP.show();
            }
            else
            {
                temp.m_noticeSP.hide();
            }
        }
    }

    XMLNoticeVO getInfo(int rectype) {

        foreach (XMLNoticeVO temp in XMLNoticeVO.noticeList)
        {
            if (temp.id == rectype)
            {
                return temp;
            }
        }

        // An unmatched id yields a new XMLNoticeVO rather than null.
        return new XMLNoticeVO();
    }

    void showWrapper(int rechargeType)
    {
        if (m_curShowType == rechargeType)
        {
            return;
        }
        m_curShowType = rechargeType;

        XMLNoticeVO noticeInfo = getInfo(rechargeType);

        m_titleTxt.m_label.text = noticeInfo.noticeName;
        m_timeTxt.m_content.text = noticeInfo.timeDesc;

        m_LabelSystemContent.reset();
        m_LabelSystemContent.addText(noticeInfo.noticeDesc);

        // The time line is hidden only when timeDesc is exactly empty.
        if (noticeInfo.timeDesc.Equals(string.Empty)) {
            m_timeTxt.hide();
        }else{
            m_timeTxt.show();    
        }

    }

    public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
    {

        if (wrapper.buttonKey.Equals("act"))
        {
            XMLNoticeVO rechargeInfo = (XMLNoticeVO)wrapper.getParam();
            setCheck(rechargeInfo.id);
            showWrapper(rechargeInfo.id);
        }
        else if (wrapper.Equals(m_btnCheckNotice))
        {
            // A stored value equal to today's is cleared to 0. Otherwise today's day-of-week is stored.
            int state = (int)m_btnCheckNotice.getParam();

            // The request carries a single key-value pair; the marker is not changed here but
            // redrawn by setCheckState when the mediator receives SET_CLIENT_KV_END.
            AttrKeyValue clientKv = new AttrKeyValue();
            m_msg.vars.Clear();

            clientKv.key = 8;
            int tmp = UtilityFunction.getDayOfWeek();

            if (state == tmp)
            {
                clientKv.value = 0;
            }
            else
            {
                clientKv.value = tmp;
            }
            m_msg.vars.Add(clientKv);
            ApplicationFacade.getInstance().SendNotification("SET_CLIENT_KV_DO", m_msg);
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
        // -1 lets the next showWrapper call fill the detail area for any notice id other than -1.
        m_curShowType = -1;
        resetList();
        m_LabelSystemContent.reset();
    }

    void resetList()
    {
        m_MyGrid.deactiveItems();
        m_ScrollWrapper.scrollToTop(true);
    }


    public void updateList()
    {
        // Does not clear the grid itself; callers reset first so items beyond the new count stay
        // deactivated.
        int index = 0;
        int firstType = -1;

        List<XMLNoticeVO> infoList = XMLNoticeVO.noticeList;
        
        UIImageButtonWrapper tempButton ;
        GameObject tempObject;
        foreach (XMLNoticeVO temp in infoList)
        {
            tempButton = null;
            tempObject = null;
            // A new grid item is made only when there are more notices than buttons created so
            // far.
            if (index >= m_mySelectList.Count)
            {
                tempObject = m_MyGrid.createItem();
                tempButton = tempObject.GetComponent<UIImageButtonWrapper>();
                tempButton.addListener(this);
                tempButton.buttonKey = "act";
                m_mySelectList.Add(tempButton);
            }
            else
            {
                tempButton = m_mySelectList[index];
            }
            


            tempButton.setParam(temp);

            tempButton.m_imageLabel.text = temp.noticeName;
            tempButton.m_noticeSP.hide();
            m_MyGrid.activeItemAt(index);
            if (firstType == -1)
            {
                firstType = temp.id;
            }
            
            index++;
        }

        // With an empty notice list nothing is selected and the detail area keeps what reset left.
        if (firstType != -1)
        {
            setCheck(firstType);
            showWrapper(firstType);
        }
        m_ScrollWrapper.scrollToTop(true);

    }

}

}
