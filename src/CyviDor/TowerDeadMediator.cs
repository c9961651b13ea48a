/*
 * Mediator for the rescue popup opened by OPEN_COPY_DEAD_TIME. That notification stores the copy
 * end message and copy type; when the copy type can't extend time, it sends COPY_END_DO at once
 * instead of opening the window. Once open, the show path passes the copy type to the view's
 * initDetails. While the window is visible, VIP_IS_SHOW stops the view timer and VIP_IS_HIDE
 * restarts it, char value changes refresh the button state, and item changes show award tips. A
 * time-out or give-up resumes the battle and sends COPY_END_DO with the stored message, while
 * COPY_RESCUE_END only hides the window.
 */
using System.Collections.Generic;
using CyviDor;

using com.bridano.v2.copy;
using PureMVC.Interfaces;
using com.bridano.v2;
using com.bridano.v2.item;
using UnityEngine;

namespace CyviDor
{
public class TowerDeadMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
{
    private TowerDeadView m_view;

    MessageCopyEndNoti m_msg;//救护期间的保存，以备后来结算使用
    int m_type;//1-胜利    2-失败
    /// <summary>
    /// Copy type from table 9, set on open; it is passed to initDetails and used as the key of the
    /// rescue request.
    /// </summary>
    int m_copyType;
    public TowerDeadMediator()
        : base("TOWER_DEAD_MEDIATOR", "TowerDeadPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup)
    {

    }

    protected override void doInitUIs(GameObject view)
    {
        m_view = view.GetComponent<TowerDeadView>();
    }

    protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
    {
        listInnerNotifies.Add("OPEN_COPY_DEAD_TIME");
        listInnerNotifies.Add("COPY_RESCUE_END");
        listInnerNotifies.Add("COPY_RESCUE_TIME_OUT");
        
        listInnerNotifies.Add("VIP_IS_HIDE");
        listInnerNotifies.Add("VIP_IS_SHOW");
        listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
        
        listInnerNotifies.Add("ITEM_CHANGE_SHOW_NOTI");
    }

    protected override void handleNotificationInner(INotification notification)
    {
        // Only this branch works while the window is hidden. Every other branch returns early if
        // the window is not visible, so notifications arriving after close do nothing.
        if (notification.Name.Equals("OPEN_COPY_DEAD_TIME"))
        {
            m_msg = (MessageCopyEndNoti)notification.Body;
            m_type = 2;
            CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData(9, m_msg.copyid) as CopyConfigData;
            m_copyType = copyConfig.getCopyType();
            // Rescue is offered only for copy types where the copy controller allows extending
            // time.
            bool canRescure = ApplicationControllerCenter.instance.copyController.canExtendTime(copyConfig.getCopyType());
            if (!canRescure)
            {
                SendNotification("COPY_END_DO", m_msg);
                return;
            }

            GameFunction.showMediator("TOWER_DEAD_MEDIATOR");
        }
        else if ("ITEM_CHANGE_SHOW_NOTI" == notification.Name)
        {
            if (!isWindowVisibled())
            {
                return;
            }
            MessageAwardDropNoti awardDrop = (MessageAwardDropNoti)notification.Body;
            EffectMediator.showAwardCommonTips(awardDrop.awards, null, null);
        }
        else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            m_view.setBtnState();
        }
        else if (notification.Name.Equals("VIP_IS_SHOW"))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            m_view.m_timer.Stop();
        }
        else if (notification.Name.Equals("VIP_IS_HIDE"))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            m_view.m_timer.Start();
        }
        else if (notification.Name.Equals("COPY_RESCUE_END"))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            MessageCopyRescureRequest msg = (MessageCopyRescureRequest)notification.Body;
            hideWindow(false);
        }
        else if (notification.Name.Equals("COPY_RESCUE_TIME_OUT"))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            // The battle resumes before the copy end is sent with the message saved on open.
            ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
            SendNotification("COPY_END_DO", m_msg);
            hideWindow(false);
        }
    }

    protected override void doPrepareWindow()
    {
        
    }

    protected override void doShowWindowInner()
    {
        initData();
    }

    protected void initData()
    {
        m_view.initDetails(m_copyType);
    }

    protected override void addEvent()
    {
        m_view.m_btnClose.addListener(this);
        m_view.m_btnTimeNoraml.addListener(this);
        
    }

    protected override void removeEvent()
    {
       m_view.m_btnClose.removeListener(this);
        m_view.m_btnTimeNoraml.removeListener(this);
    }

    protected override void doHideWindowInner()
    {
        // Null-checked because hiding can happen before the view has created a timer.
        if (m_view.m_timer != null)
        {
            m_view.m_timer.Stop();
        }

    }
    
    

    public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
    {
        if (wrapper.Equals(m_view.m_btnClose))//放弃救护
        {
            // Giving up stops the timer and sends COPY_RESCUE_TIME_OUT, the same notification
            // handled above when time runs out.
            m_view.stopTimer();
            sendNotification("COPY_RESCUE_TIME_OUT", null, string.Empty);
        }
        else if(wrapper.Equals(m_view.m_btnTimeNoraml))
        {
            // The coin label's param is read as an int. A value of 0 sends ASK_OPEN_VIP instead of
            // a rescue; otherwise a KeyValueVO with the copy type as key, value 2 and value2 0
            // goes out as COPY_RESCUE_DO.
            int coinValue = (int)m_view.m_btnTimeNoraml.m_userLabel.getParam();
            if (coinValue == 0)
            {
                ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
                return;
            }
            KeyValueVO vo = new KeyValueVO(0, 0);
            vo.m_key = m_copyType;
            vo.m_value = 2;
            vo.m_value2 = 0;
            SendNotification("COPY_RESCUE_DO", vo);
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
