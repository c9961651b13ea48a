/*
 * The activity window component, with a DAY and a TIME tab. showWrapper switches the visible
 * content and uses each tab button's notice sprite as the selection marker. m_showType records the
 * current tab so HuoDongMediator can decide which refreshes apply. Each tab button's user wrapper
 * is a badge: the DAY badge shows when any daily row reports its limit reached, and the TIME badge
 * shows when a listed activity is in state 1 or 2.
 */
namespace CyviDor
{
	using UnityEngine;
	using System.Collections.Generic;

	internal class HuoDongView : UIWindowWrapper,IUIButtonWrapperEventListener
	{
		public UIImageButtonWrapper m_btnClose;
		public UIImageButtonWrapper m_btnDay;
		public UIImageButtonWrapper m_btnTime;
		public HuoDongWrapper 		m_huodongWrapper;
		public ActView				m_timeWrapper;

		/// <summary>
		/// Tab ids used in m_showType and as the int body of OPEN_HUO_DONG_BY.
		/// </summary>
		public static int DAY = 1;
		public static int TIME = 2;

		private int m_showType;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_btnClose,false,destroy);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_btnDay,false,destroy);
			m_btnDay = null;
			UIWrapperHelper.instance.dispose(m_btnTime,false,destroy);
			m_btnTime=null;
			UIWrapperHelper.instance.dispose(m_huodongWrapper,false,destroy);
			m_huodongWrapper = null;
			UIWrapperHelper.instance.dispose(m_timeWrapper,false,destroy);
			m_timeWrapper = null;
		}
		
		/// <summary>
		/// The badge is hidden first and stays hidden if system 174 is closed. Otherwise it scans
		/// table 187 and skips entries that are not shown in the list. An activity with no client
		/// info counts as state 0. The scan stops at the first entry in state 1 or 2.
		/// </summary>
		public void setActState()
		{
			m_btnTime.m_userWrapper.hide();
			bool opened=AppCC.instance.myPlayerController.isSysOpen(174);
			if(opened==false)
				return;
			
			Dictionary<int,BaseConfigData> dict=CDMC.instance.getDataArray(187);
			
			bool canShow=false;
			
			foreach(ActivityConfigData config in dict.Values)
			{
				if(config.showInList()==false)
					continue;
				com.bridano.v2.activity.ClientActivityInfo info = AppCC.instance.mailController.getActivity(config.getId());
				int state=0;
				if(info!=null)
				{
					state=info.state;
				}
				if(state==1 || state==2)
				{
					canShow=true;
					break;
				}
			}
			
			if(canShow)
				m_btnTime.m_userWrapper.show();
		}
		
		protected override void onInitWrapper()
		{
			m_btnDay.addListener(this);
			m_btnTime.addListener(this);
		}
		
		/// <summary>
		/// Records the tab and hides the timed content; showWrapper then decides what becomes
		/// visible.
		/// </summary>
		public void reset(int showType)
		{
			m_showType = showType;
			m_timeWrapper.hide();
			m_timeWrapper.hide();
		}

		public int getShowType()
		{
			return m_showType;
		}
		
		public void showWrapper ( int showType)
		{
			m_showType = showType;
			if(showType==DAY)
			{
				m_btnDay.m_noticeSP.show();
				m_btnTime.m_noticeSP.hide();
				m_huodongWrapper.show();
				m_huodongWrapper.reset();
				m_huodongWrapper.setRecordList();
				// Runs after setRecordList, because HuoDongWrapper.updateLeftCount only visits
				// visible rows.
				updateLeftCount();
				m_timeWrapper.hide();
			}
			else
			{
				m_btnDay.m_noticeSP.hide();
				m_btnTime.m_noticeSP.show();
				m_huodongWrapper.hide();
				m_timeWrapper.show();
				m_timeWrapper.reset();
				m_timeWrapper.createitem();
			}
		}
		
		public void updateLeftCount()
		{
			bool reachMax=m_huodongWrapper.updateLeftCount();
			
			if(reachMax)
			{
				m_btnDay.m_userWrapper.show();
			}
			else
			{
				m_btnDay.m_userWrapper.hide();
			}
		}

		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(m_btnDay))
			{
				showWrapper(DAY);
			}
			else if(wrapper.Equals(m_btnTime))
			{
				// The timed tab opens only when system 174 is open; otherwise an open-condition
				// prompt is shown and the tab stays as it was.
				bool opened=AppCC.instance.myPlayerController.isSysOpen(174);
				if(opened==false)
				{
					string openStr=ConfigDataManagerCenter.getOpenStrWithoutSystemName(174,true);
					AppCC.instance.promptController.showPromptGuideBox(openStr,true,PromptDefine.AudioStyle.Common);
					return;
				}
				
				showWrapper(TIME);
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
