/*
 * Shows a scrolling list of day-by-day pay rewards from a recharge-activity config, plus a pay
 * button that opens the VIP screen. onInitWrapperCreate creates one AwardTempleteWrapper per
 * config id that resolves to consume-pay data and stores that data on the row. setAward and
 * updateAwardState read the data back from the rows, so they need that build to have run with the
 * config present. updateAwardState finds the first config id with a running activity, shows that
 * row's title in green, and sets each row's state from its activity mail. Row buttons send a
 * read-mail notification for the mail id they carry.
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
	public class DayPayWrapper : UIWrapper, IUIButtonWrapperEventListener
	{
		public UIImageButtonWrapper m_btnPay = null;
		public UIScrollItemGridWrapper m_MyGrid   = null;
		public UIScrollViewWrapper m_ScrollWrapper = null;

		protected List<AwardTempleteWrapper> m_mySelectList;

		/// <summary>
		/// Set in onInitWrapperCreate; updateAwardState reads its id list again on every call.
		/// </summary>
		private ReChargeActConfigData m_config =null;

		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);

			UIWrapperHelper.instance.dispose (m_btnPay, false, destroy, true);
			m_btnPay = null;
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

			m_btnPay.addListener (this);
		}
		
		protected override void onInitWrapperCreate ()
		{
			m_config= CDMC.instance.getData (ConfigDataType.RECHARGE_ACT, ReChargeActConfigData.RE_DAYPAY)as ReChargeActConfigData;
			if(m_config ==null)
				return ;

			List<int> aryList= m_config.getParamList ();

			m_mySelectList=new List<AwardTempleteWrapper>();
			int index= 0;

			foreach (int id in aryList)
			{
				AwardTempleteWrapper wrapper = null;
				GameObject clone = null;
				ConsumePayActConfigData data = CDMC.instance.getData (ConfigDataType.CONSUME_ACT,id) as ConsumePayActConfigData;
				if(data ==null)
					continue;

				// Items are activated as they are created, and index counts only created items, so
				// grid position and list position stay equal.
				clone = m_MyGrid.createItem();
				wrapper = clone.GetComponent<AwardTempleteWrapper>();

				wrapper.m_btnFun.addListener(this);
				wrapper.m_btnFun.buttonKey = StringUtils.combine("award");
				
				wrapper.setParam (data );
				wrapper.resest ();
				
				m_MyGrid.activeItemAt(index);

				m_mySelectList.Add (wrapper );
				index++;
			}
		}

		/// <summary>
		/// Scrolls to the top and refills each row's reward icons from the first drop of the config
		/// stored on the row.
		/// </summary>
		public void setAward()
		{
			m_ScrollWrapper.scrollToTop (true);

			foreach (AwardTempleteWrapper wrapper  in m_mySelectList)
			{
				ConsumePayActConfigData data=  (ConsumePayActConfigData)wrapper.getParam ();
				wrapper.setAward (data.getDropBy(0));
			}
		}

		public void updateAwardState()
		{
			// id becomes the first listed id, in config order, that has an activity; if none has
			// one, it keeps this starting value for the comparisons below.
			int id = 99999999;
			
			List<int> aryList= m_config.getParamList ();

			foreach (int val  in aryList)
			{
				ActivityInfo activityInfo= AppCC.instance.mailController.getGMActivity (val);
				if(activityInfo!=null)
				{
					id=val;
					break;
				}
			}		
			foreach (AwardTempleteWrapper wrapper  in m_mySelectList)
			{
				// Every row's button param is reset to 0, so only rows that get a mail id below
				// can send a read request.
				wrapper.m_btnFun.setParam (0 );
				ConsumePayActConfigData data= (ConsumePayActConfigData)wrapper.getParam ();

				int day=  data.getStartDay ();

				// Only the row whose id matches the current activity gets its title wrapped in the
				// green color tag.
				if(id == data.getId ())
				{
					string re= ConfigDataUtility.getColorText ("[00ff00]",LanguageConfig.instance.getCommonString (CommonString.Content_ByDay,day ));
					wrapper.m_titleTxt.text = re;
				}
				else
				{
					wrapper.m_titleTxt.text = LanguageConfig.instance.getCommonString (CommonString.Content_ByDay,day );
				}

				// State priority: an activity mail gives 1, a read mail gives 2, an id lower than
				// the current activity id gives 3, and anything else gives 0. Example: with ids
				// 101, 102 and 103 and 102 active, a 101 with no mail gets 3 and 103 gets 0.
				int state = 0;
			
				bool readMail = AppCC.instance.mailController.isActMailRead (data.getMailType (),data.getId ());
				ClientMailInfo clientMail = AppCC.instance.mailController.getActMailBy (data.getMailType (), data.getId ());
				if(null != clientMail)
				{
					state=1;
					wrapper.m_btnFun.setParam (clientMail.mailid);
				}
				else if(readMail)
				{
					state=2;
				}
				else if(data.getId () < id)
				{
					state=3;
				}
				
				wrapper.setState (state);

			}
		}

		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if(wrapper.buttonKey.Equals("award"))
			{
				int mailId = (int)wrapper.getParam ();
				if(0 == mailId)
				{
					return;
				}
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.READ_MAIL_DO, mailId);
				
				wrapper.isEnabled = false;
			}
			else if(wrapper.Equals (m_btnPay))
			{
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_VIP);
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
