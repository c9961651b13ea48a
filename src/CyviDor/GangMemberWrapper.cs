/*
 * Shows the player's own gang roster, sorted by job and then activity, and handles clicks on the
 * rows, the job buttons, the invite button and the quit button. setMemberInfo builds the rows from
 * the gang controller, reusing pooled item wrappers. It then sends a notification asking for the
 * online state of every listed role id. setOnlineInfo refreshes the visible rows and writes how
 * many are online. Clicks go through onUIButtonWrapperClick, matched by button identity or by
 * buttonKey, and the quit confirmation comes back through onPromptResponse with the key "quit".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.gang;

namespace CyviDor
{
	public class GangMemberWrapper : UIWrapper,IPromptEventListener,IUIButtonWrapperEventListener,IPopupEventListener
	{
		public UIScrollItemGridWrapper m_MyGrid;
		public UIScrollViewWrapper m_ScrollWrapper;
		/// <summary>
		/// A pool of row wrappers matching grid indexes; it is only ever added to.
		/// </summary>
		protected List<GangMemberItemWrapper> m_mySelectList;
		public UIImageButtonWrapper m_btnInvite;
		public UIImageButtonWrapper m_btnQuit;
		public TextFieldWrapper m_onlineTxt;
		
		protected override void onDispose (bool destroy)
		{
			base.onDispose(destroy);
			
			UIWrapperHelper.instance.dispose(m_btnInvite,false,destroy,true);
			m_btnInvite=null;
			UIWrapperHelper.instance.dispose(m_btnQuit,false,destroy,true);
			m_btnQuit=null;
			UIWrapperHelper.instance.dispose<GangMemberItemWrapper>(m_mySelectList,false,destroy,true);
			m_mySelectList=null;
			
			UIWrapperHelper.instance.dispose(m_MyGrid,false,destroy,true);
			m_MyGrid=null;
			UIWrapperHelper.instance.dispose(m_ScrollWrapper,false,destroy,true);
			m_ScrollWrapper=null;
			UIWrapperHelper.instance.dispose(m_onlineTxt,false,destroy,true);
			m_onlineTxt=null;
		}
		
		protected override void onInitWrapper ()
		{
			base.onInitWrapper();
			m_mySelectList=new List<GangMemberItemWrapper>();
			// Registering here sends invite and quit clicks to onUIButtonWrapperClick.
			m_btnQuit.addListener(this);
			m_btnInvite.addListener(this);
		}
		
		public void reset()
		{
			resetScroll();
			m_onlineTxt.m_content.text=string.Empty;
			m_btnQuit.hide();
			m_btnInvite.hide();
		}
		
		public void resetScroll()
		{
			m_ScrollWrapper.scrollToTop();
			m_MyGrid.deactiveItems();
		}
		
		/// <summary>
		/// Job values are compared x before y, while activity is compared with the arguments
		/// swapped. So within one job, rows are ordered in reverse of the job order rule, by the
		/// active value.
		/// </summary>
		private int Compare(ClientGangMemberInfo x,ClientGangMemberInfo y)
		{
			if(y.job!=x.job)
				return UtilityFunction.compareInt((int)x.job,(int)y.job);
			else
				return UtilityFunction.compareInt(y.active,x.active);
		}
		
		public void setOnlineInfo()
		{
			int cnt=0;
			int onlineCnt=0;
			foreach(GangMemberItemWrapper item in m_mySelectList)
			{
				// Pooled but inactive rows are skipped, as are rows whose member is no longer
				// found; neither kind is counted.
				if(!item.visible)
					continue;
				int charid=(int)item.getParam();
				ClientGangMemberInfo info=AppCC.instance.gangController.getGangMember(charid);
				if(info==null)
					continue;
				item.setDetails(info);
				cnt++;
				bool isOnline=AppCC.instance.friendController.isCharOnLine(charid);
				if(isOnline)
					onlineCnt++;
			}

			m_onlineTxt.m_content.text=LanguageConfig.instance.getCommonString(713,onlineCnt);
		}
		
		public void updateMemberState()
		{
			foreach(GangMemberItemWrapper item in m_mySelectList)
			{
				if(!item.visible)
					continue;
				item.updateState();
			}
		}

		public void setMemberInfo()
		{
			ClientGangDetailInfo detail=AppCC.instance.gangController.MyGangInfo();
			if(detail==null)
				return;
			
			// Collects the role id of every listed member for the online-state request sent after
			// the loop.
			List<int> inServer=new List<int>();
			
			resetScroll();
			List<ClientGangMemberInfo> memebers=AppCC.instance.gangController.getMemeberList();
			memebers.Sort(Compare);
			int index=0;
			int count=memebers.Count;
			for(int i=0;i<count;i++)
			{
				GangMemberItemWrapper item=null;
				GameObject sourceObj=null;
				// Listeners and the buttonKeys "member" and "job" are set only when a row is
				// created; reused rows keep them.
				if(index>=m_mySelectList.Count)
				{
					sourceObj=m_MyGrid.createItem();
					item=sourceObj.GetComponent<GangMemberItemWrapper>();
					item.addListener(this);
					item.buttonKey="member";
					item.m_btnJob.addListener(this);
					item.m_btnJob.buttonKey="job";
					m_mySelectList.Add(item);
				}
				else
				{
					item=m_mySelectList[index];
				}
				// Clears any selection highlight left by setCheck before the row is refilled.
				item.m_noticeSP.hide();
				item.setDetails(memebers[i]);
				inServer.Add(memebers[i].role_id);
				if(index%2==0)
					item.m_bgSp.spriteName="create-hengB";
				else
					item.m_bgSp.spriteName="create-hengA";
				m_MyGrid.activeItemAt(index);
				index++;
			}
			m_btnQuit.show();
			m_onlineTxt.m_content.text=string.Empty;
			int captainid=AppCC.instance.gangController.getCaptainID();
			// The online state is requested here, after the rows exist, so setOnlineInfo has
			// visible rows to count.
			ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GET_ONLINE_STATE_DO,inServer);//获取在线
			
			int tanHeCount=AppCC.instance.gangController.getCaptainTanHeMembers().Count;
			// Only the captain sees the invite button.
			if(GameCommonInfo.MY_UID==captainid)
			{
				m_btnInvite.show();
			}
			else
			{
				m_btnInvite.hide();
				bool ret=AppCC.instance.gangController.isMeApplyKickYet(captainid);
			}
		}
		
		public void onClickPopUpMenu(PopbtnInfo info)
		{
			// Only popup menu type 1 is handled; other types do nothing.
			if(info.m_type==1)//查看详细资料
			{
				RoleUtility.processClickNickName(info);
			}
		}

		
		public void onPromptResponse (PromptDefine.ButtonStyle buttonStyle, object param)
		{
			if(buttonStyle==PromptDefine.ButtonStyle.Ok)
			{
				// The prompt param is the key given to showPromptMessageBox. This class raises
				// only "quit", but "dismiss" is handled too.
				string promptKey=(string)param;
				if(promptKey.Equals("quit"))//退出
				{
					ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.EXIT_GANG_DO);
				}
				else if(promptKey.Equals("dismiss"))//解散
				{
					ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.DISMISS_GANG_DO);
				}
				
			}
		}
		
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			// The invite and quit buttons are matched by identity first; row and job buttons are
			// then told apart by buttonKey.
			if(wrapper.Equals(m_btnInvite))
			{
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_SIMPLE_FRIEND,FriendSimpleMediator.GANG);
			}
			else if(wrapper.Equals(m_btnQuit))
			{
				string message=LanguageConfig.instance.getCommonString(404);	//确认退出家族？
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(message,string.Empty,"quit",PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel,this,PromptDefine.AudioStyle.Confirm);
			}
			else if(wrapper.buttonKey.Equals("member"))//查看成员信息
			{
				int charid=(int)wrapper.getParam();
				// Highlights the clicked row, then opens popup menu 2 with the role id as a
				// string.
				setCheck(charid);
				ApplicationControllerCenter.getInstance().popUpController.showPopupMenu(2,this,charid.ToString());
				
			}
			else if(wrapper.buttonKey.Equals("job"))//职位
			{
				int charid=(int)wrapper.getParam();
				AppCC.instance.popUpController.showPopInfo(PopInfoDefine.TYPE_GANG_JOB_SET,charid);
			}
		}
		
		/// <summary>
		/// Shows the notice sprite on the visible row whose param equals charid and hides it on the
		/// other visible rows.
		/// </summary>
		private void setCheck(int charid)
		{
			foreach(GangMemberItemWrapper item in m_mySelectList)
			{
				if(!item.visible)
					continue;
				int id=(int)item.getParam();
				ClientGangMemberInfo info=AppCC.instance.gangController.getGangMember(charid);
				if(info==null)
					continue;
				if(id==charid)
				{
					item.m_noticeSP.show();
				}
				else
				{
					item.m_noticeSP.hide();
				}
			}
		}
		
		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
		}
		
		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
