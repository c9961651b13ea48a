/*
 * Mediator for the band window, bound to the MyBandView component. When the window is prepared it
 * asks for band and PK score data, and it refreshes the view in response to notifications. Kick
 * and captain-replace requests arrive as notifications carrying a character id; the id is stored
 * in a field and an OK/Cancel prompt is shown, and onPromptResponse sends the matching action only
 * on OK. Most data notifications are ignored while the window is hidden, and hiding the window
 * calls destory on the Totle wrapper.
 */
using System.Collections.Generic;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using com.bridano.v2.gang;
using com.bridano.v2.pkmatch;
using com.bridano.v2.copy;
using com.bridano.v2.social;
using static CyviDor.CommonEnumDefine;

using CyviDor;

public class MyBandMediator : BaseFullScreenApplicationViewMediator, IPromptEventListener, IUIButtonWrapperEventListener
{
    /// <summary>
    /// Set in doInitUIs and cleared in doDestroyWindowInner; the handlers assume it is set.
    /// </summary>
    MyBandView m_view;

    /// <summary>
    /// Ids of the pending kick and replace targets, held from the moment the prompt is shown until
    /// it is answered. A second request before the answer overwrites the first id.
    /// </summary>
    int m_kickCharid;
    int m_replaceCharid;



    /// <summary>
    /// Registers under MY_BAND_MEDIATOR with the "BandPF" view on the full-screen layer; the
    /// remaining base arguments are passed as they stand.
    /// </summary>
    public MyBandMediator()
        : base(WindowMediatorNameDefine.MY_BAND_MEDIATOR
        , "BandPF"
        , WindowLayerIndex.FullScreen
        , 186, false, 0, false, true, false)
    {
    }

    protected override void doInitUIs(UnityEngine.GameObject view)
    {
        m_view = view.GetComponent<MyBandView>();
    }

    public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
    {
        if (buttonStyle == PromptDefine.ButtonStyle.Ok)
        {
            // The key is compared with "kick" and "replace", the strings that
            // handleNotificationInner passes to showPromptMessageBox. Cancel, or any other key,
            // sends nothing.
            string type = (string)param;
            if (type.Equals("kick"))
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.KICK_BAND_DO, m_kickCharid);
            }
            else if (type.Equals("replace"))
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.REPLACE_BAND_CAP_DO, m_replaceCharid);
            }
        }
    }



    #region implement Mediator's methods
    // 枚举每个mediator需要监听的事件ID
    protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
    {
        listInnerNotifies.Add(ApplicationNotificationCenter.MY_BAND_INFO_CHANGE_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.DESTORY_MY_BAND_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.ONLINE_STATE_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.MY_BAND_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.CREATE_BAND_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.SELECT_SIMPLE_FRIEND);
        listInnerNotifies.Add(ApplicationNotificationCenter.PK_SCORE_LIST_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.RECEIVE_CHAR_FIGHT_INFO);
        listInnerNotifies.Add(ApplicationNotificationCenter.HIDE_CHECK_ROLE);
        listInnerNotifies.Add(ApplicationNotificationCenter.TRY_KICK_BAND_MEMBER);
        listInnerNotifies.Add(ApplicationNotificationCenter.TRY_REPLACE_BAND_CAPTAIN);
        listInnerNotifies.Add(ApplicationNotificationCenter.GANG_MEMBER_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.REPLACE_BAND_CAPTAIN_ERROR);
    }

    // 处理每个事件，事件定义为 Notification
    protected override void handleNotificationInner(INotification notification)
    {
        // The window is closed only if it is currently open.
        if (notification.Name.Equals(ApplicationNotificationCenter.DESTORY_MY_BAND_NOTI))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            hideWindow();
        }
        else if(notification.Name == ApplicationNotificationCenter.TRY_REPLACE_BAND_CAPTAIN)
        {
            // The id is stored before the member lookup, so it stays set even when the member is
            // not found and no prompt is shown.
            m_replaceCharid = (int)notification.Body;
            ClientGangMemberInfo info = AppCC.instance.gangController.getBandMember(m_replaceCharid);

            if (info == null)
            {
                return;
            }
            // The display name comes from getServerMergeName with the member's role name and role
            // id, and is filled into common string 2404.
            string replaceName = GameFunction.getServerMergeName(info.role_name, info.role_id, -1);
            string des = LanguageConfig.instance.getCommonString(2404, new object[]{replaceName});

            ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(des, string.Empty, "replace"
                , PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
        }
        else if (notification.Name == ApplicationNotificationCenter.TRY_KICK_BAND_MEMBER)
        {
            // If the local player's PK score info is missing, no prompt is shown, but m_kickCharid
            // has already been set.
            m_kickCharid = (int)notification.Body;
            ClientPKScorePlayerInfo myInfo = PkMatchProxy.getMyPKScoreInfoHelper();
            if (myInfo == null)
            {
                return;
            }
            // The confirmation text depends on the player's PK score level. When getQuitScore is
            // above zero, string 2327 is used with that value filled in, so a quit score of 50
            // gives 2327 with 50. Otherwise string 2328 is used.
            PkScoreLvConfigData config = ConfigDataManagerCenter.getPkScoreLvConfig(myInfo.score);
            string des = LanguageConfig.instance.getCommonString(2328);
            if (config.getQuitScore() > 0)
            {
                des = LanguageConfig.instance.getCommonString(2327, new object[] { config.getQuitScore() });
            }
            
            ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(des, string.Empty, "kick"
                , PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
        }
        else if (notification.Name == ApplicationNotificationCenter.PK_SCORE_LIST_NOTI)
        {
            // Each handler from here down returns early while the window is hidden, so no view
            // update runs on a closed window.
            if (!isWindowVisibled())
            {
                return;
            }
            m_view.m_TotleWrapper.setTianTi();
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.HIDE_CHECK_ROLE))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            m_view.m_TotleWrapper.setMemberInfo();
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.RECEIVE_CHAR_FIGHT_INFO))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            MessageCharFightInfoNoti noti = (MessageCharFightInfoNoti)notification.Body;
            // The public char id from the fight info selects the first role data through
            // getFirstRole, and the Totle wrapper displays it.
            RoleData data = AppCC.instance.roleDataController.getFirstRole(noti.publicinfo.charid, 0);
            m_view.m_TotleWrapper.setRoleDate(data);
        }
        else if (notification.Name == ApplicationNotificationCenter.SELECT_SIMPLE_FRIEND)
        {
            if (!isWindowVisibled())
            {
                return;
            }
            ClientFriendInfo fri = (ClientFriendInfo)notification.Body;
            // Picking a friend while this window is open turns into a band invitation for that
            // friend's charid.
            this.sendNotification(ApplicationNotificationCenter.INVITE_JOIN_BAND_DO, fri.charid);
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.MY_BAND_NOTI))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            m_view.reset();
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.CREATE_BAND_NOTI))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            // After a band is created, the view is rebuilt from the new band info and the PK score
            // list is requested again.
            m_view.reset();

            SendNotification(ApplicationNotificationCenter.GET_PK_SCORE_LIST_DO);
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.MY_BAND_INFO_CHANGE_NOTI))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            m_view.updateDetails();
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.ONLINE_STATE_NOTI))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            m_view.m_TotleWrapper.updateOnlineState();
        }
        else if(notification.Name == ApplicationNotificationCenter.GANG_MEMBER_NOTI)
        {
            if (!isWindowVisibled())
            {
                return;
            }
            List<ClientGangMemberInfo> list = (List<ClientGangMemberInfo>)notification.Body;
            // Only the first member in the list is passed on; an empty list changes nothing.
            if (list.Count > 0)
            {
                m_view.m_TotleWrapper.updateCaptionState(list[0]);
            }
        }
        else if (notification.Name == ApplicationNotificationCenter.REPLACE_BAND_CAPTAIN_ERROR)
        {
            if (!isWindowVisibled())
            {
                return;
            }
            // A failed captain replace requests the band data again.
            SendNotification(ApplicationNotificationCenter.GET_MY_BAND_DO);
        }
    }
    #endregion

    protected override void doPrepareWindow()
    {
        // With a band id above zero, requests are sent here but the view is not reset; reset is
        // called by the MY_BAND_NOTI and CREATE_BAND_NOTI handlers. With no band, reset runs at
        // once and picks its panel from getMyBandInfo.
        RoleData selfRole = AppCC.instance.myPlayerController.getRoleData();
        if(selfRole.getBandID() > 0)
        {
            SendNotification(ApplicationNotificationCenter.GET_MY_BAND_DO);
            SendNotification(ApplicationNotificationCenter.GET_PK_SCORE_LIST_DO);
        }
        else
        {
            m_view.reset();
        }

    }

    #region window related
    protected override void doShowWindowInner()
    {
        initData();
    }

    protected override void doHideWindowInner()
    {
        // Hiding calls destory on the Totle wrapper, while m_view itself is kept until
        // doDestroyWindowInner.
        m_view.m_TotleWrapper.destory();
    }

    protected override void doDestroyWindowInner()
    {
        base.doDestroyWindowInner();
        // Removes the guide handler under the key "GET_GANG_ACT_ITEM_BY_INDEX", the same key
        // MyGangMediator registers in its doInitUIs.
        ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("GET_GANG_ACT_ITEM_BY_INDEX");
        m_view = null;
    }
    #endregion

    #region private

    protected void initData()
    {

    }

    #endregion

    protected override void addEvent()
    {
        // The listener is added here and removed in removeEvent, so clicks reach
        // onUIButtonWrapperClick only between those two calls.
        m_view.m_btnClose.addListener(this);
    }

    protected override void removeEvent()
    {
        m_view.m_btnClose.removeListener(this);
    }

    #region IUIImageButtonWrapperEventListener Members

    public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
    {
        // addEvent registers only the close button, so this is the one click that closes the
        // window.
        if (wrapper.Equals(m_view.m_btnClose))
        {
            hideWindow();
        }
        
    }

    public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
    {
    }

    public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
    {
    }

    #endregion
}
