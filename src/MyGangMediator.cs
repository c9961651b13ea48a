/*
 * Mediator for the gang window, bound to the MyGangNewView component. It registers a guide target
 * lookup when the UI is created and removes it on destroy. When the window is prepared it either
 * requests gang data or resets the view, and it routes gang notifications to the view's total,
 * member and log panels. A captain transfer goes through a confirmation prompt:
 * TRY_TRANS_GANG_CAPTAIN stores the member id and shows the prompt, and onPromptResponse sends a
 * captain change request on OK. Join, create and task-NPC notifications are handled even while the
 * window is hidden; every view update waits until it is visible.
 */
using System.Collections.Generic;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using com.bridano.v2.gang;
using com.bridano.v2.character;
using com.bridano.v2.social;
using static CyviDor.CommonEnumDefine;

using CyviDor;

public class MyGangMediator : BaseFullScreenApplicationViewMediator, IPromptEventListener, IUIButtonWrapperEventListener
{
    /// <summary>
    /// Set in doInitUIs and cleared in doDestroyWindowInner.
    /// </summary>
    MyGangNewView m_view;

    /// <summary>
    /// Target of a pending captain transfer, kept from the prompt until its answer and overwritten
    /// by any later request.
    /// </summary>
    int m_transCharid;

    public MyGangMediator()
        : base(WindowMediatorNameDefine.MY_GANG_MEDIATOR
        , "MyGangNewPF"
        , WindowLayerIndex.FullScreen
        , -1, false, 0, false, true, false)
    {
    }

    protected override void doInitUIs(UnityEngine.GameObject view)
    {
        m_view = view.GetComponent<MyGangNewView>();
        // The guide lookup is registered only once the view exists, since onGetGangActItemByIndex
        // reads m_view; doDestroyWindowInner removes it.
        ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("GET_GANG_ACT_ITEM_BY_INDEX", onGetGangActItemByIndex);
    }

    public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
    {
        if (buttonStyle == PromptDefine.ButtonStyle.Ok)
        {
            string type = (string)param;
            if (type.Equals("trans"))
            {
                // On OK, a position change request for m_transCharid with the captain job is sent
                // as CHANGE_CABIN_ROLE_DO.
                MessageChangePostionRequest notice = new MessageChangePostionRequest();
                notice.char_id = m_transCharid;
                notice.job = (int)kGangJobType.GangJobType_Captain;
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.CHANGE_CABIN_ROLE_DO, notice);
            }
            else if (type.Equals("replace"))
            {
            }
        }
    }

    #region implement Mediator's methods
    // 枚举每个mediator需要监听的事件ID
    protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
    {
        listInnerNotifies.Add(ApplicationNotificationCenter.MY_GANG_INFO_CHANGE_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.MY_GANG_DESTORY_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.APPLY_GANG_MEMBER_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.ONLINE_STATE_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.MY_GANG_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.GANG_LOG_DO_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.SELECT_SIMPLE_FRIEND);
        listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
        listInnerNotifies.Add(ApplicationNotificationCenter.FIND_GANG_TASK_NPC);
        listInnerNotifies.Add(ApplicationNotificationCenter.PLAYER_ME_JOIN_GANG_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.CREATE_GANG_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.DAY_LIMIT_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.TRY_TRANS_GANG_CAPTAIN);
    }

    // 处理每个事件，事件定义为 Notification
    protected override void handleNotificationInner(INotification notification)
    {
        if (notification.Name.Equals(ApplicationNotificationCenter.MY_GANG_DESTORY_NOTI))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            hideWindow();
        }
        else if (notification.Name == ApplicationNotificationCenter.TRY_TRANS_GANG_CAPTAIN)
        {
            int tranid = (int)notification.Body;
            // The id is stored before the lookup, so an unknown member leaves it set but shows no
            // prompt.
            m_transCharid = tranid;
            ClientGangMemberInfo info = AppCC.instance.gangController.getGangMember(tranid);

            if (info == null)
            {
                return;
            }
            // The display name comes from getServerMergeName with the member's role name and role
            // id, and is filled into common string 2409.
            string transName = GameFunction.getServerMergeName(info.role_name, info.role_id, -1);
            string des = LanguageConfig.instance.getCommonString(2409, new object[]{transName});

            ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(des, string.Empty, "trans"
                , PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
        }
        else if(notification.Name == ApplicationNotificationCenter.PLAYER_ME_JOIN_GANG_NOTI || notification.Name == ApplicationNotificationCenter.CREATE_GANG_NOTI)
        {
            // Joining or creating a gang requests the gang data again, whether or not the window
            // is visible.
            SendNotification(ApplicationNotificationCenter.GET_MY_GANG_DO);
        }
        else if(notification.Name == ApplicationNotificationCenter.FIND_GANG_TASK_NPC)
        {
            GangActConfigData config = CDMC.instance.getData(152, 3) as GangActConfigData;
            // Path finding starts only for a path id above zero; zero or less does nothing.
            if (config.getPath() > 0)
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_FIND_PATH_BY_PATHID, config.getPath());
            }
        }
        else if(notification.Name == ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE)
        {
            // Every handler from here down returns early while the window is hidden.
            if (!isWindowVisibled())
            {
                return;
            }
            m_view.m_TotleWrapper.updateMy();
        }
        else if(notification.Name == ApplicationNotificationCenter.DAY_LIMIT_NOTI)
        {
            if (!isWindowVisibled())
            {
                return;
            }
            m_view.m_TotleWrapper.updateList();
        }
        else if (notification.Name == ApplicationNotificationCenter.SELECT_SIMPLE_FRIEND)
        {
            if (!isWindowVisibled())
            {
                return;
            }
            ClientFriendInfo fri = (ClientFriendInfo)notification.Body;
            this.sendNotification(ApplicationNotificationCenter.INVITE_JOIN_GANG_DO, fri.charid);
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.MY_GANG_NOTI))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            m_view.reset();
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.MY_GANG_INFO_CHANGE_NOTI))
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
            m_view.m_MemberWrapper.setOnlineInfo();
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.APPLY_GANG_MEMBER_NOTI))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            m_view.setApplyList();
            m_view.setToggleState();
        }
        else if(notification.Name.Equals(ApplicationNotificationCenter.GANG_LOG_DO_NOTI))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            // Logs are passed to setLog only while the log page is the view's current page; on any
            // other page they are dropped.
            if (m_view.m_showType == MyGangNewView.LOG)
            {
                m_view.m_logWrapper.setLog((List<GangMemberLog>)notification.Body);
            }
        }
    }
    #endregion

    protected override void doPrepareWindow()
    {
        // The cached gang info decides the path. Without it, the data is requested and the view is
        // not reset here; with it, the view is reset at once. The MY_GANG_NOTI handler also calls
        // reset.
        ClientGangDetailInfo info = AppCC.instance.gangController.MyGangInfo();
        if(info == null)
        {
            SendNotification(ApplicationNotificationCenter.GET_MY_GANG_DO);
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
        
    }

    protected override void doDestroyWindowInner()
    {
        base.doDestroyWindowInner();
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
        // The listener is added here and removed in removeEvent, so close clicks arrive only
        // between those two calls.
        m_view.m_btnClose.addListener(this);
    }

    protected override void removeEvent()
    {
        m_view.m_btnClose.removeListener(this);
    }

    #region IUIImageButtonWrapperEventListener Members

    public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
    {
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

    protected GuideTarget onGetGangActItemByIndex(string targetName)
    {
        // Negative names mean "ignore rank" and are one-based. For example, "-3" becomes index 2
        // with ignoreRank true, while "2" stays index 2 with rank counted. A name that is not an
        // integer returns null.
        int index = 0;
        if (int.TryParse(targetName, out index))
        {
            bool ignoreRank = false;
            if (index < 0)
            {
                // 忽略排名
                ignoreRank = true;
                index = -index;
                index--;
            }

            // The lookup gets the index, true, and the ignoreRank flag; a null item also makes the
            // method return null.
            UnityEngine.GameObject item = m_view.m_TotleWrapper.getItemByIndex(index, true, ignoreRank);
            if (item != null)
            {
                // 找到对应的引导目标区域
                GuideTarget target = item.GetComponent<GuideTarget>();
                // An existing GuideTarget is reused and one is added only when absent, so repeated
                // lookups on the same item do not add more components.
                if (target == null)
                {
                    target = item.AddComponent<GuideTarget>();
                }

                // 如果是忽略排名的话，类型为按钮，否则为范围显示，以提示玩家选择打谁
                if (ignoreRank)
                {
                    target.targetType = GuideTarget.TargetType.Button;
                }
                else
                {
                    target.targetType = GuideTarget.TargetType.Area;
                }

                // Set on every lookup, whether the component is new or reused.
                target.updatePositionAlways = true;

                return target;
            }
        }

        return null;
    }
}
