/*
 * Mediates a popup for a PK invitation between the player and one other character, driven by
 * notifications. Sending an invite while the popup is closed first checks that the target is
 * online, then fetches the target's public info, and only then opens the window. Answering an
 * invite fetches the inviter's info and marks the popup ready to start. m_waitForRole and
 * m_waitForOnline gate which incoming replies are acted on, and hiding the window clears them and
 * drops a pending PK notice.
 */
using System.Collections.Generic;
using com.bridano.v2.copy;
using PureMVC.Interfaces;

namespace CyviDor
{
	public class PkInviteMediator : BaseWindowApplicationViewMediator,IUIButtonWrapperEventListener
	{
		
		private PkInviteView m_view;

		/// <summary>
		/// Set when this side answers an invite; clearPkNotis then removes the PK notice for
		/// m_charid.
		/// </summary>
		public bool m_bInvite;
		
		public int m_charid;
		/// <summary>
		/// True between a public info request and its reply; CHAR_PUBLIC_INFO_NOTI is ignored
		/// unless it is set.
		/// </summary>
		public bool m_waitForRole;
		public bool m_readyToStart;
		public bool m_waitForOnline;
		
		/// <summary>
		/// Reused for each online check; it is cleared first, so it holds only the current target.
		/// </summary>
		private List<int> onlineList;
		
		/// <summary>
		/// Registers as "PK_INVITE_MEDIATOR" with the "PkInvitePF" prefab, centered on the popup
		/// layer.
		/// </summary>
		public PkInviteMediator():base ("PK_INVITE_MEDIATOR","PkInvitePF",UIWidget.Pivot.Center,CommonEnumDefine.WindowLayerIndex.Popup,-1,true,null,0,0,false,true,false,false,false)
		{
		}	
		
		
		
		
		
		protected override void doInitUIs(UnityEngine.GameObject view)
		{
			m_view= view.GetComponent<PkInviteView>();
		}
		
		protected override	void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("INVITE_PK_END");
			listInnerNotifies.Add("ANSWER_INVITE_PK_END");
			listInnerNotifies.Add("CHAR_PUBLIC_INFO_NOTI");
			
			listInnerNotifies.Add("ANSWER_INVITE_PK_NOTI");
			
			
			
			listInnerNotifies.Add("CANCEL_INVITE_PK_END");
			listInnerNotifies.Add("EXIT_TEAM_NOTI");
			listInnerNotifies.Add("BACK_ONLINE_NOTI");
			listInnerNotifies.Add("ONLINE_STATE_NOTI");
		}
		
		/// <summary>
		/// Each notification name is handled in its own branch, and the window close branches
		/// return early when the popup is not showing.
		/// </summary>
		protected override void handleNotificationInner(INotification notification)
		{
			if(notification.Name.Equals("ONLINE_STATE_NOTI"))
			{
				if(m_waitForOnline)
				{
					m_waitForOnline=false;
					
					bool isOnline = AppCC.instance.friendController.isCharOnLine(m_charid);
					
					// An offline target ends the flow with a prompt, and the window does not open.
					if(!isOnline)
					{
						AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(175), true, PromptDefine.AudioStyle.Common);
						return;
					}
					
					m_bInvite = false;
					m_readyToStart=false;
					
					m_waitForRole = true;
					GetCharVO getCharVO = new GetCharVO();
					getCharVO.charId = m_charid;
					
					getCharVO.zoneId = AppCC.instance.myPlayerController.getMyZoneId();
					SendNotification("GET_CHAR_PUBLIC_INFO_DO", getCharVO);
				}
			}
			
			else if(notification.Name.Equals("INVITE_PK_END"))
			{
				if(!isWindowVisibled())
				  {
				
					// invite somebody
					m_waitForOnline = true;
					// The notification body is the invited character's id.
					m_charid = (int)notification.Body;
					
					if(onlineList==null)
					{
						onlineList = new List<int>();
					}else
					{
						onlineList.Clear();
					}
					
					onlineList.Add(m_charid);
					SendNotification("GET_ONLINE_STATE_DO",onlineList);
				}else
				{
					m_bInvite = false;
					m_readyToStart=false;
					
					// While the popup is already open, cached role data for the new target is used
					// directly, and a server request is made only if none is cached.
					RoleData roleData = AppCC.instance.roleDataController.getFirstRole(m_charid, 0);
					
					if(roleData==null)
					{
						m_waitForRole = true;
						GetCharVO getCharVO = new GetCharVO();
						getCharVO.charId = m_charid;
						
						getCharVO.zoneId = AppCC.instance.myPlayerController.getMyZoneId();
						SendNotification("GET_CHAR_PUBLIC_INFO_DO", getCharVO);
					}else
					{
						initData();
					}
				}
			}
			
			
			else if(notification.Name.Equals("BACK_ONLINE_NOTI"))
			{
				if(!isWindowVisibled())
				{
					return;
				}
				
				hideWindow(false);
			}
			
			else if(notification.Name.Equals("EXIT_TEAM_NOTI"))
			{
				if(!isWindowVisibled())
				{
					return;
				}
				
				int charid = (int)notification.Body;
				if(charid==m_charid)
				{
					
					hideWindow(false);
				}
			}
			
			else if(notification.Name.Equals("CANCEL_INVITE_PK_END"))
			{
				if(!isWindowVisibled())
				{
					return;
				}
				
				hideWindow(false);
			}
			
			else if(notification.Name.Equals("ANSWER_INVITE_PK_END"))
			{
				// Answering an invite makes the popup start in the ready state once the inviter's
				// info arrives.
				int charid = (int)notification.Body;
				
				m_bInvite = true;
				m_charid = charid;
				GetCharVO getCharVO = new GetCharVO();
				getCharVO.charId = m_charid;

				getCharVO.zoneId = AppCC.instance.myPlayerController.getMyZoneId();
				
				m_waitForRole = true;
				m_readyToStart=true;
				
				SendNotification("GET_CHAR_PUBLIC_INFO_DO", getCharVO);
			}
			else if(notification.Name.Equals("CHAR_PUBLIC_INFO_NOTI"))
			{
				if(!m_waitForRole)
				{
					return;
				}
				
				// Opening the window leads to doPrepareWindow, which calls initData itself.
				if(!isWindowVisibled())
				{
					GameFunction.showMediator("PK_INVITE_MEDIATOR");
				}else
				{
					initData();
				}
			}
			else if(notification.Name.Equals("ANSWER_INVITE_PK_NOTI"))
			{
				if(!isWindowVisibled())
				{
					return;
				}
				MessageAnswerInvitePKNoti messageAnswerInvitePKNoti =(MessageAnswerInvitePKNoti)notification.Body;
				
				
				
				// The other side's reply: agreement sets the view ready, and a refusal lets the
				// view handle the cancel.
				if(messageAnswerInvitePKNoti.agree){
					m_view.m_bReadyToStart=true;
					m_view.setPkState();
				}else
				{
					m_view.onReceiveCancel();
				}
			}
		}
		
		
		

		/// <summary>
		/// Clears m_waitForRole, so a late reply for the same request is ignored once the window is
		/// prepared.
		/// </summary>
		protected override void doPrepareWindow( )
		{
			m_waitForRole = false;
			m_view.reset();
			
			initData();
		}
		
		
	
		
		
		
		protected override void doShowWindowInner()	
		{

			

		}
		
		protected override void doDestroyWindowInner()	
		{
			base.doDestroyWindowInner();
			
			clearPkNotis();
			
			m_view = null;
		}
		
		
		/// <summary>
		/// Stops both view timers and clears the wait flags so replies that arrive after closing
		/// are ignored.
		/// </summary>
		protected override void doHideWindowInner()
		{
			clearPkNotis();
			
			m_waitForRole=false;
			m_waitForOnline=false;
			
			m_view.m_timer.Stop();
			m_view.m_waittimer.Stop();
		}
		
		
		/// <summary>
		/// Only does work when a target id is set, and it removes the PK notice only when this side
		/// answered the invite.
		/// </summary>
		protected void clearPkNotis()
		{
			if(m_charid>0)
			{
				if(m_bInvite)
				{
					ApplicationControllerCenter.getInstance().copyApplicationController().removePKNoti(m_charid);
				}
				
				m_charid = 0;
				
				
				m_bInvite=false;
			}
		}
		
		/// <summary>
		/// Pushes the target id and ready flag into the view.
		/// </summary>
		protected void initData()
		{
			m_view.m_bReadyToStart=m_readyToStart;
			
			m_view.setDetails(m_charid,m_readyToStart);
		}
		
		protected override void addEvent( )
		{
			
		}
		
		protected override void removeEvent( )
		{
			
		}
		
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			
		}
		
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper,bool pressed)
		{
			
		}
	}
	
}
