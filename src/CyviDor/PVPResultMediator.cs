/*
 * Shows a result popup when certain battle copies end, and sends the player back out of any
 * finished copy. A COPY_END_END notification carrying a MessageCopyEndNoti is kept in
 * m_copyEndMsg, and the window is opened only for the copy types listed in the handler. When the
 * window shows, initData looks up the copy config and fills the view. The close button and the
 * PROCESS_END_* notifications both lead to the static goBack, which picks a per-type return
 * routine. Each routine sends exit and scene notifications through the facade, and some also queue
 * a window or notification with the window controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using com.bridano.v2.copy;

namespace CyviDor
{
	/// <summary>
	/// PVP结算界面
	/// </summary>
	public class PVPResultMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
	{
		private PVPResultView m_view;
		/// <summary>
		/// Set by the COPY_END_END handler before showMediator runs, and read later by initData, so
		/// the window must not be shown any other way before a message has arrived.
		/// </summary>
		protected MessageCopyEndNoti m_copyEndMsg;
		/// <summary>
		/// Config of the copy that just ended, filled in initData; the close button passes its id
		/// to goBack.
		/// </summary>
		private CopyConfigData m_config;

        public PVPResultMediator()
            : base(WindowMediatorNameDefine.PVP_RESULT_MEDIATOR, "PvPResultPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup) {

		}
		
		/// <summary>
		/// Takes the PVPResultView component from the loaded prefab; the prepare, show and event
		/// hooks below all use m_view.
		/// </summary>
		protected override void doInitUIs (GameObject view)
		{
			m_view = view.GetComponent<PVPResultView>();
		}

        /// <summary>
        /// Registers one notification that may open the popup and five PROCESS_END notifications
        /// that skip it and go straight to goBack.
        /// </summary>
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
			listInnerNotifies.Add(ApplicationNotificationCenter.COPY_END_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.PROCESS_END_PVP_COPY);
            listInnerNotifies.Add(ApplicationNotificationCenter.PROCESS_END_BOAT_FIGHT_COPY);
            listInnerNotifies.Add(ApplicationNotificationCenter.PROCESS_END_GANG_COPY);
            listInnerNotifies.Add(ApplicationNotificationCenter.PROCESS_END_GANG_BATTLE);
            listInnerNotifies.Add(ApplicationNotificationCenter.PROCESS_END_TVT_COPY);
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.COPY_END_END))
            {
                // If the global IN_CITY state is true, the copy-end message is ignored and no
                // result window is opened.
                bool canOpen = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);
                if (canOpen)
                {
                    return;
                }
				
				MessageCopyEndNoti copyEndMsg = (MessageCopyEndNoti)notification.Body;
				// The message's copyid is looked up in the COPY config table; if no CopyConfigData
				// is found, the handler returns quietly.
				BaseConfigData copyCfgData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY,copyEndMsg.copyid);
				CopyConfigData copyCfg = copyCfgData as CopyConfigData;
				if (copyCfg == null)
				{
					return;
				}
				
				// Only these ten copy types open the result window; any other ending copy is
				// ignored here and has to be exited some other way.
				if (copyCfg.getCopyType() == CopyDefine.COPY_TYPE_TEAM_PK 
					|| copyCfg.getCopyType() == CopyDefine.COPY_TYPE_TEAM_PVP 
					|| copyCfg.getCopyType() == CopyDefine.COPY_TYPE_ROB_SHIP 
					|| copyCfg.getCopyType() == CopyDefine.COPY_TYPE_PK_SCORE 
					|| copyCfg.getCopyType() == CopyDefine.COPY_TYPE_GANG_BATTLE 
					|| copyCfg.getCopyType() == CopyDefine.COPY_TYPE_TEAM_GVG 
					|| copyCfg.getCopyType() == CopyDefine.COPY_TYPE_TEAM_PVE 
					|| copyCfg.getCopyType() == CopyDefine.COPY_TYPE_SINGLE_SCORE
                    || copyCfg.getCopyType() == CopyDefine.COPY_TYPE_BOAT
                    || copyCfg.getCopyType() == CopyDefine.COPY_TYPE_TVT
				)
				{
					// The message is saved before showMediator, because the show path reads it
					// through initData.
					this.m_copyEndMsg = (MessageCopyEndNoti)notification.Body;
					GameFunction.showMediator(WindowMediatorNameDefine.PVP_RESULT_MEDIATOR);
				}
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.PROCESS_END_PVP_COPY) || notification.Name.Equals(ApplicationNotificationCenter.PROCESS_END_GANG_COPY) 
                || notification.Name.Equals(ApplicationNotificationCenter.PROCESS_END_GANG_BATTLE) || notification.Name.Equals(ApplicationNotificationCenter.PROCESS_END_TVT_COPY)
                || notification.Name.Equals(ApplicationNotificationCenter.PROCESS_END_BOAT_FIGHT_COPY))
            {
                // For these notifications the body is the copy id as a boxed int, so no result
                // window is shown and the player is routed out at once.
                int copyid = (int)notification.Body;
                
                goBack(copyid);
            }
        }
		
		/// <summary>
		/// Clears the view before it is reused, so nothing from a previous result is left when
		/// initData fills in new details.
		/// </summary>
		protected override void doPrepareWindow ()
		{
			m_view.reset ();
		}
		
		protected override void doShowWindowInner ()
		{
			initData ();
		}
		
		protected void initData()
		{
            // Looks up the config again from the stored message rather than reusing the handler's
            // lookup, so m_config always matches m_copyEndMsg.
            m_config = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY, m_copyEndMsg.copyid) as CopyConfigData;
			m_view.setDetails (m_copyEndMsg);
		}
		
		/// <summary>
		/// addEvent and removeEvent must stay paired on the same button, or clicks would still be
		/// delivered to this listener.
		/// </summary>
		protected override void addEvent ()
		{
			m_view.m_btnClose.addListener (this);
		}
		
		protected override void removeEvent ()
		{
			m_view.m_btnClose.removeListener (this);
		}
		
		/// <summary>
		/// m_view is cleared after the base teardown; doInitUIs sets it again when the window is
		/// rebuilt.
		/// </summary>
		protected override void doDestroyWindowInner ()
		{
			base.doDestroyWindowInner ();
			m_view = null;
		}

        /// <summary>
        /// Dispatches on the copy type from config. It also handles COPY_TYPE_EXPEDITION, which the
        /// window never opens for. If a type matches no branch, nothing is sent and the player
        /// stays where they are.
        /// </summary>
        public static void goBack(int copyid)
        {
			CopyConfigData copyCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY,copyid) as CopyConfigData;
			if (copyCfg.getCopyType() == CopyDefine.COPY_TYPE_TEAM_PK)
			{
				processReturnPkmatch(copyid);
			}
			else if (copyCfg.getCopyType() == CopyDefine.COPY_TYPE_EXPEDITION)
			{
				processReturnExpedition(copyid);
			}
			else if (copyCfg.getCopyType() == CopyDefine.COPY_TYPE_TEAM_PVE)
			{
				processReturnTeamCopy(copyid);
			}
			else if (copyCfg.getCopyType() == CopyDefine.COPY_TYPE_TEAM_PVP)
			{
				processReturnPVP(copyid);
			}
			else if (copyCfg.getCopyType() == CopyDefine.COPY_TYPE_ROB_SHIP)
			{
				processReturnRobShip(copyid);
			}
            else if (copyCfg.getCopyType() == CopyDefine.COPY_TYPE_BOAT)
            {
                processReturnBoat(copyid);
            }
            else if (copyCfg.getCopyType() == CopyDefine.COPY_TYPE_TEAM_GVG)
            {
                processReturnGangCopy(copyid);
            }
			else if(copyCfg.getCopyType() == CopyDefine.COPY_TYPE_PK_SCORE)
			{
				processReturnPkScore(copyid);
			}
			else if(copyCfg.getCopyType() == CopyDefine.COPY_TYPE_SINGLE_SCORE)
			{
				processReturnSingleScore(copyid);
			}
            else if (copyCfg.getCopyType() == CopyDefine.COPY_TYPE_GANG_BATTLE)
            {
                processReturnGangBattle(copyid);
            }
            else if (copyCfg.getCopyType() == CopyDefine.COPY_TYPE_TVT)
            {
                processReturnTvT(copyid);
            }
        }

        /// <summary>
        /// Every return routine sends EXIT_BATTLE_COPY_NOTI with the copy id, then a scene-change
        /// notification.
        /// </summary>
        protected static void processReturnPVP(int copyid)
        {
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.EXIT_BATTLE_COPY_NOTI, copyid);

            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GO_BACK_LAST_SCENE);
        }

        protected static void processReturnTeamCopy(int copyid)
        {
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.EXIT_BATTLE_COPY_NOTI, copyid);

            // Unlike most routines, this one enters the main city by the role's current city id
            // instead of going back to the last scene.
            int currentCityId = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCurrentCity();
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENTER_MAIN_CITY, currentCityId);
        }

        protected static void processReturnExpedition(int copyid)
        {
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.EXIT_BATTLE_COPY_NOTI, copyid);

            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.BACK_FROM_EXPEDITION_COPY);
        }
        protected static void processReturnPkmatch(int copyid)
        {
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.EXIT_BATTLE_COPY_NOTI, copyid);

            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.BACK_FROM_PK_MATCH_COPY);
        }
        protected static void processReturnRobShip(int copyid)
        {
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.EXIT_BATTLE_COPY_NOTI, copyid);
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.BACK_FROM_SHIP_ROB_COPY);
        }

        /// <summary>
        /// After returning to the last scene, the boat window is added to the window controller's
        /// scene-append list.
        /// </summary>
        protected static void processReturnBoat(int copyid)
        {
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.EXIT_BATTLE_COPY_NOTI, copyid);
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GO_BACK_LAST_SCENE);
            AppCC.instance.windowController.addSceneAppendWindow(WindowMediatorNameDefine.BOAT_MEDIATOR);
        }

        /// <summary>
        /// Maps the finished copy to a contest entry so the gang-battle island can be opened again
        /// after the scene change.
        /// </summary>
        protected static void processReturnGangBattle(int copyid)
        {
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.EXIT_BATTLE_COPY_NOTI, copyid);
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GO_BACK_LAST_SCENE);
            // Step one scans every BATTLE config of the gang-battle fight type and compares only
            // the first copy in its copy list. For example, if copy 501 is the first entry of
            // battle 12, cid becomes 12.
            Dictionary<int, BaseConfigData> battelLst = CDMC.instance.getDataArray(ConfigDataType.BATTLE);
            int cid = 0;
            foreach (BattleConfigData battle in battelLst.Values)
            {
                if (battle.getFightType() != BattleConfigData.FIGHT_TYPE_GANG_BATTLE)
                {
                    continue;
                }
                int copyId = battle.getCopyList()[0];
                if (copyId == copyid)
                {
                    cid = battle.getId();
                    break;
                }
            }
            // cid stays 0 when no battle matched, and then nothing is queued.
            if (cid > 0)
            {
                Dictionary<int, BaseConfigData> gbLst = CDMC.instance.getDataArray(ConfigDataType.CONTEST);
                foreach (ContestConfigData gBattle in gbLst.Values)
                {
                    if (gBattle.getBattleID() == cid)
                    {
                        // Step two finds the contest whose battle id equals cid and queues
                        // OPEN_GB_ISLAND with that contest's id. With battle 12 and contest 3
                        // pointing at it, contest id 3 is passed.
                        AppCC.instance.windowController.addSceneAppendNotification(ApplicationNotificationCenter.OPEN_GB_ISLAND, string.Empty, gBattle.getId());
                        break;
                    }
                }
            }
        }

        protected static void processReturnTvT(int copyid)
        {
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.EXIT_BATTLE_COPY_NOTI, copyid);
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GO_BACK_LAST_SCENE);
            // Queues TRY_CREATE_TVT with empty arguments after going back to the last scene.
            AppCC.instance.windowController.addSceneAppendNotification(ApplicationNotificationCenter.TRY_CREATE_TVT, string.Empty, string.Empty);
        }

        protected static void processReturnGangCopy(int copyid)
        {
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.EXIT_BATTLE_COPY_NOTI, copyid);
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GO_BACK_LAST_SCENE);

            // The gang-copy window is queued only when the role belongs to a gang, meaning its
            // gang id is positive.
            int gangId = AppCC.instance.myPlayerController.getRoleData().getGangID();
            if (gangId > 0)
            {
                AppCC.instance.windowController.addSceneAppendNotification(ApplicationNotificationCenter.OPEN_GANG_COPY, string.Empty, string.Empty);
            }
        }

		/// <summary>
		/// In this routine the append notification is queued before the exit and scene-change
		/// notifications are sent, not after them.
		/// </summary>
		protected static void processReturnSingleScore(int copyid)
		{
			AppCC.instance.windowController.addSceneAppendNotification(ApplicationNotificationCenter.OPEN_SINGLE_SCORE, string.Empty, string.Empty);
			
			ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.EXIT_BATTLE_COPY_NOTI, copyid);			
			ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GO_BACK_LAST_SCENE);
		}

		protected static void processReturnPkScore(int copyid)
		{
			// OPEN_PK_SCORE is queued only when the role's band id is positive, and it is queued
			// before the exit notifications.
			int groupId = AppCC.instance.myPlayerController.getRoleData().getBandID();
			if(groupId>0)
			{
				AppCC.instance.windowController.addSceneAppendNotification(ApplicationNotificationCenter.OPEN_PK_SCORE, string.Empty, string.Empty);
			}

			ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.EXIT_BATTLE_COPY_NOTI, copyid);
			ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GO_BACK_LAST_SCENE);
		}

		
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(m_view.m_btnClose))
			{
                // Uses the config's id, not the message, to pick the return route; m_config must
                // already be set by initData.
                goBack(m_config.getId());
			}
		}
		
		/// <summary>
		/// Double-click and press are part of IUIButtonWrapperEventListener and do nothing here.
		/// </summary>
		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
		}
		
		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
