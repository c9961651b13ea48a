/*
 * Builds and refreshes a scrolling list of daily gift rows from one recharge-activity config.
 * onInitWrapper reads the config's parameter ids, creates one grid item per id that resolves to
 * consume-pay data, and makes this object the listener for each row's button. updateAwardState
 * relies on that setup: it rewrites the rows from current activity and mail data and activates
 * only the rows it fills. A click on a row button sends a read-mail notification for the mail id
 * stored on that button, then disables it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.item;
using com.bridano.v2.mail;
using com.bridano.v2.gmactivity;

namespace CyviDor
{
	public class DayGiftWrapper : UIWrapper, IUIButtonWrapperEventListener
	{
		public UIScrollItemGridWrapper m_MyGrid   = null;
		public UIScrollViewWrapper m_ScrollWrapper = null;

		protected List<DayGiftItemWrapper> m_mySelectList;

		/// <summary>
		/// Loaded once in onInitWrapper; if the config is missing, the row list stays empty and no
		/// grid items are created.
		/// </summary>
		[HideInInspector]
		public ReChargeActConfigData m_conigAct   =null;

		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			
			UIWrapperHelper.instance.dispose (m_MyGrid, false, destroy, true);
			m_MyGrid = null;
			UIWrapperHelper.instance.dispose (m_ScrollWrapper, false, destroy, true);
			m_ScrollWrapper = null;
			UIWrapperHelper.instance.dispose (m_mySelectList, false, destroy, true);
			m_mySelectList = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper ();

			m_mySelectList = new List<DayGiftItemWrapper>();

			m_conigAct =CDMC.instance.getData (ConfigDataType.RECHARGE_ACT, ReChargeActConfigData.RE_DAY_ANY_PAY)as ReChargeActConfigData;
			if(m_conigAct ==null)
				return;

			// A missing role stops row creation here, even though the role data is not used
			// further in this method.
			RoleData myRoleData=AppCC.instance.myPlayerController.getRoleData ();
			if(myRoleData ==null)
				return;
			
			int index = 0;
			foreach (int id in m_conigAct.getParamList())
			{
				// An id with no ConsumePayActConfigData gets no grid item, so grid items and
				// m_mySelectList keep the same order.
				ConsumePayActConfigData data = CDMC.instance.getData (ConfigDataType.CONSUME_ACT,id) as ConsumePayActConfigData;
				if(data ==null)
				continue;

				DayGiftItemWrapper wrapper = null;

				GameObject clone = null;
				{
					// Each row button gets the key "award", which onUIButtonWrapperClick uses to
					// pick out row buttons.
					clone = m_MyGrid.createItem();
					wrapper = clone.GetComponent<DayGiftItemWrapper>();
					wrapper.m_btnFun.addListener (this);
					wrapper.m_btnFun.buttonKey = StringUtils.combine("award");
				}	
				m_mySelectList.Add(wrapper);
				index++;
			}
		}

		public void updateAwardState()
		{
			// All items are deactivated first, so a row stays hidden unless this pass activates it
			// again.
			m_MyGrid.deactiveItems ();
			m_ScrollWrapper.scrollToTop (true);
			int index = 0;

			foreach (int id in m_conigAct.getParamList())
			{
				ConsumePayActConfigData data = CDMC.instance.getData (ConfigDataType.CONSUME_ACT,id) as ConsumePayActConfigData;
				if(data ==null)
					continue;

				ActivityInfo act = AppCC.instance.mailController.getGMActivity (id );
				ClientMailInfo clientMail = AppCC.instance.mailController.getActMailBy (data.getMailType (), data.getId ());
				// An id is shown if it has a running activity or an activity mail; either one is
				// enough.
				if(act ==null && clientMail ==null)
					continue;      

				// The row is taken after the null-data and no-activity checks, and index only
				// advances on rows that get shown, so a skipped id leaves its row for the next
				// shown id.
				DayGiftItemWrapper btnHook = m_mySelectList[index];

				int days=data .getStartDay ();
				int moneyF= data.getFunValue ();
				
				
				// A fun value of 1 or less uses the Titile_Any_Money string; a larger value is
				// formatted into Titile_Money, for example 6 is passed in as the amount.
				if(moneyF <=1)
				{
					btnHook.m_titleTxt.text = LanguageConfig.instance.getCommonString (CommonString.Titile_Any_Money);
				}
				else{
					btnHook.m_titleTxt.text =LanguageConfig.instance.getCommonString (CommonString.Titile_Money,moneyF );
				}
				// The level sprite name is "z" plus the start day, so day 3 gives "z3".
				btnHook.m_lvSp.spriteName =StringUtils.combine("z", days);
				btnHook.setAward (data.getDropBy (0));
				
				// State is 1 when an activity mail exists, and its mail id goes on the button for
				// the click handler; otherwise 2 if that mail was read; otherwise 0.
				int state = 0;
				
				bool readMail = AppCC.instance.mailController.isActMailRead (data.getMailType (), data.getId ());
				if(null != clientMail)
				{
					state=1;
					btnHook.m_btnFun.setParam (clientMail.mailid );
				}
				else if(readMail)
				{
					state=2;
				}
				
				btnHook.setState (state);
				// The row keeps its config data as its own param.
				btnHook.setParam (data );
				m_MyGrid.activeItemAt (index );
				
				index++;
			}
		}

		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if(wrapper.buttonKey.Equals("award"))
			{
				// The param is cast straight to int, and a value of 0 sends nothing.
				int mailId = (int)wrapper.getParam ();
				if(0 == mailId)
				{
					return;
				}
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.READ_MAIL_DO, mailId);
				
				// The button is disabled after sending, so repeated clicks do not send more
				// requests before the list is refreshed.
				wrapper.isEnabled = false;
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
