/*
 * Fills a reward grid and a date range for one activity type and shows each reward's mail state.
 * KaiFuView calls setPersonDetaisl and then updateAwardState: the first looks up the type in
 * config table 222, gathers every table-221 entry whose fun type equals the type's first param,
 * binds them to the pre-made rows through setAward and writes the period text; the second asks the
 * mail controller about each visible row. A row's button holds a mail id, and clicking it sends
 * READ_MAIL_DO for that id and disables the button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CyviDor;
using com.bridano.v2.character;
using com.bridano.v2.mail;

namespace CyviDor
{
public class PeronKaiFuWrapper : UIWrapper, IUIButtonWrapperEventListener
{
	public UIScrollItemGridWrapper m_MyGrid;
	public UIScrollViewWrapper m_ScrollWrapper;
    protected List<AwardTempleteWrapper> m_mySelectList = null;
    public TextFieldWrapper m_timeTotleTxt;

    /// <summary>
    /// Entries of table 221 matching the current type, in dictionary order; rebuilt on each
    /// setPersonDetaisl call.
    /// </summary>
    public List<KaiFuConfigData> m_kaiFuList;

    int m_curKaiFuType;

    protected override void onDispose(bool destroy)
	{
		base.onDispose (destroy);

        UIWrapperHelper.instance.dispose(m_timeTotleTxt, false, destroy, true);
		m_timeTotleTxt = null;



        UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
		m_MyGrid = null;
		
		UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
		m_ScrollWrapper = null;

        UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
        m_mySelectList = null;

    }

    protected override void onInitWrapperCreate()
    {
        m_mySelectList = new List<AwardTempleteWrapper>();
        // A fixed pool of 20 rows is created once; setAward shows at most this many entries.
        for (int index = 0; index < 20; index ++)
        {

            AwardTempleteWrapper tempButton = null;
            GameObject tempObject = null;
            tempObject = m_MyGrid.createItem();
            tempButton = tempObject.GetComponent<AwardTempleteWrapper>();
            tempButton.m_btnFun.addListener(this);
            tempButton.m_btnFun.buttonKey = "award";

            m_mySelectList.Add(tempButton);
        }

    }
	
	protected override void onInitWrapper ()
	{
		base.onInitWrapper ();

    }

    void resetList()
    {
        m_MyGrid.deactiveItems();
        m_ScrollWrapper.scrollToTop(true);
    }

    public void setPersonDetaisl(int kaifuType) 
    {

        m_curKaiFuType = kaifuType;

        // The list is replaced before the lookups, so an unknown type leaves an empty list rather
        // than the previous type's entries.
        m_kaiFuList = new List<KaiFuConfigData>();
        KaiFuTypeConfigData curKaiFuTypeConfigData = CDMC.instance.getData(222, kaifuType) as KaiFuTypeConfigData;
        if (curKaiFuTypeConfigData == null)
        {
            return;
        }

        int targetFunType = curKaiFuTypeConfigData.getParamList()[0];

        Dictionary<int, BaseConfigData> kaifuDic = ConfigDataManagerCenter.getInstance().getDataArray(221);
        if (kaifuDic == null)
        {
            return;
        }
        // maxDay ends as the smallest start day among matches and endDay as the largest end day;
        // with no match they stay 999 and 0.
        int maxDay = 999;
        int endDay = 0;
        foreach (KaiFuConfigData config in kaifuDic.Values)
        {
            int tempFunType = config.getFunType();
            if (targetFunType != tempFunType)
            {
                continue;
            }
            if (config.getStartDay() < maxDay)
            {
                maxDay = config.getStartDay();
            }
            if (config.getEndDay() > endDay)
            {
                endDay = config.getEndDay();
            }
            m_kaiFuList.Add(config);
        }

        setAward();

        RoleData data = AppCC.instance.myPlayerController.getRoleData();
        if (data == null)
        {
            return;
        }
        int startTime = -1;
        int endTime = -1;
        // Both ends come from the server start time in seconds: the start from that time itself,
        // the end from the value getZeorDateSecs returns for it.
        int nowTime = data.getServerStartTime();
        int zeroTime = UtilityFunction.getZeorDateSecs(nowTime);


        // Example: a smallest start day of 1 and an end day of 7 give a start of nowTime + 0 and
        // an end of zeroTime + 7 * 86400 = zeroTime + 604800.
        int leftTimeNum = (maxDay - 1) * 3600 * 24 ;
        int rightTimeNum = endDay * 3600 * 24;

        int tempLeft = leftTimeNum + nowTime;
        int tempRight = rightTimeNum + zeroTime;

        // startTime and endTime begin at -1, so these branches always take tempLeft and tempRight.
        if (startTime == -1 || tempLeft < startTime)
        {
            startTime = tempLeft;
        }
        if (endTime == -1 || tempRight > endTime)
        {
            endTime = tempRight;
        }
        string startStr = GameFunction.getDataWithYMDHMS(startTime, false);
        string endStr = GameFunction.getDataWithYMDHMS(endTime, false);
        m_timeTotleTxt.m_content.text = LanguageConfig.instance.getCommonString(1630, startStr, endStr);

    }

    public void setAward()
    {
        
        resetList();
        // Rows past the entry count stay deactivated from resetList, and entries beyond the 20
        // rows are not shown.
        for (int index = 0; index < m_kaiFuList.Count ; index ++) {
            if (index >= m_mySelectList.Count)
            {
                break;
            }
            KaiFuConfigData dataConfig = m_kaiFuList[index];
            AwardTempleteWrapper awardWrapper = m_mySelectList[index];
            awardWrapper.setAward(dataConfig.getFirstDrop());
            awardWrapper.m_titleTxt.text = dataConfig.getName();
            // Accept text is cleared here; updateAwardState sets the row state afterwards.
            awardWrapper.m_accepTxt.text = string.Empty;

            awardWrapper.setParam(dataConfig);
            m_MyGrid.activeItemAt(index);

        }
        m_ScrollWrapper.scrollToTop(true);
    }

    //更新按钮状态
    public void updateAwardState() 
    {
        int roleLevel = AppCC.instance.myPlayerApplicationController().getRoleData().getLevel();
        foreach (AwardTempleteWrapper tempWrapper in m_mySelectList) {
            if (!tempWrapper.visible)
            {
                continue;
            }
            // Every visible row's button param is reset to 0 first, which the click handler treats
            // as nothing to read.
            tempWrapper.m_btnFun.setParam(0);
            // The param is the KaiFuConfigData bound by setAward; only visible rows are read
            // because the others may hold none or old data.
            KaiFuConfigData dataConfig = (KaiFuConfigData)tempWrapper.getParam();
            int state = 0 ;
            int templateId = dataConfig.getId();
            bool isRead = AppCC.instance.mailController.isActMailRead(dataConfig.getMailType(),dataConfig.getId());
            ClientMailInfo info = AppCC.instance.mailController.getActMailBy(dataConfig.getMailType(), dataConfig.getId());
            // State 1 when an activity mail exists, whose id goes on the button; 2 when no mail is
            // found but isActMailRead is true; 0 otherwise.
            if (info != null)
            {
                state = 1;
                tempWrapper.m_btnFun.setParam(info.mailid);
            }
            else 
            {
                if (isRead)
                {
                    state = 2;
                }
            }
            tempWrapper.setState(state);

        }
    
    }
	
    public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
    {
        if (wrapper.buttonKey.Equals("award"))
        {

            int mailId = (int)wrapper.getParam();
            // 0 means the row has no mail to read.
            if (mailId == 0) {
                return;
            }
            ApplicationFacade.getInstance().SendNotification("READ_MAIL_DO", mailId);
            wrapper.isEnabled = false;

            

        }

    }

    public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
    {

    }

    public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
    {
    }


}

}
