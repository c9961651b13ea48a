/*
 * Mediator for the notice window, registered as NOTICE_MEDIATOR with prefab NoticePF on the
 * full-screen layer. doInitUIs takes the NoticeView from the loaded object, and each time the
 * window is prepared the view is reset, refilled and its day-check marker redrawn. It listens for
 * SET_CLIENT_KV_END and redraws that marker again, but only while the window is visible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.item;
using CyviDor;

using PureMVC.Interfaces;

namespace CyviDor
{
public class NoticeMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
{

	private NoticeView m_view;
	public NoticeMediator ()
		: base ("NOTICE_MEDIATOR", "NoticePF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.FullScreen, -1, true, null, 0, 0, false, false, true, false, false)
	{
	}

	protected override void doInitUIs (UnityEngine.GameObject view)
	{
		m_view = view.GetComponent<NoticeView> ();
	}

    protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
    {
        listInnerNotifies.Add("SET_CLIENT_KV_END");
    }

    protected override void handleNotificationInner(INotification notification)
    {
        if(notification.Name.Equals("SET_CLIENT_KV_END")) {
            // Skipped while hidden, since doPrepareWindow sets the marker again on the next open.
            if (!isWindowVisibled())
            {
                return;
            }
            m_view.setCheckState();
        }
    }

	protected override void doPrepareWindow ()
	{
		m_view.reset ();
		initData ();
	}

	protected override void doShowWindowInner ()
	{

	}

	protected override void doDestroyWindowInner ()
	{
		base.doDestroyWindowInner ();
		m_view = null;
	}

	protected override void doHideWindowInner ()
	{
        // Hiding the window sends the first-scene guide trigger unless
        // NewSmallMapMediator.judgeFirstPop() returns true.
        if (!NewSmallMapMediator.judgeFirstPop())
        {
            sendNotification("GUIDE_TRIGGER_TYPE_FIRST_ENTER_SCENE_1", null, string.Empty);
        }
	}

	protected void initData ()
	{
        // updateList does not clear the grid itself, so the reset must come before it.
        m_view.reset();
        m_view.updateList();
        m_view.setCheckState();
	}


	protected override void addEvent ()
	{
        m_view.m_btnClose.addListener(this);
    }

	protected override void removeEvent ()
	{
        m_view.m_btnClose.removeListener(this);
	}

    public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
    {
        // Only the close button is registered with this mediator; the view listens to its own list
        // and check buttons.
        if (wrapper.Equals(m_view.m_btnClose))
        {
           
            hideWindow(false);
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
