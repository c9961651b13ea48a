/*
 * Shows the player's mailbox: a scrollable list of mails on the left and, for the selected mail,
 * its sender, title, body and attachment slots. refreshMailList pulls the mailbox from the mail
 * controller, sorts it, fills pooled list items through createitem and then triggers a click on
 * the first visible item. A click on a list item highlights it via setCheck and fills the detail
 * panel via setDetails. Buttons carry their context in params set while filling: the action button
 * holds the mail id, the tips button the sender id, and the one-key button a 1/0 flag. Clicks turn
 * these params into mail notifications or a popup menu for the sender.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.mail;
using com.bridano.v2.def;

namespace CyviDor
{
 internal class MailView : UIWindowWrapper, IUIButtonWrapperEventListener, IUILabelClickEventListner, IButtonHookWrapperEventListenr, IPopupEventListener
    {
        public UIImageButtonWrapper m_btnClose;
		
		
		public UIWrapper m_leftContainer;        
		public UIScrollItemGridWrapper m_MyGrid;
		public UIScrollViewWrapper m_ScrollWrapper;
		/// <summary>
		/// Pool of list item wrappers, grown on demand by createitem and reused across refreshes;
		/// index i always matches the grid item activated at i.
		/// </summary>
		protected List<MailItemWrapper> m_mySelectList;
		
		public UIWrapper m_DetailsContainer;
		public TextFieldWrapper m_senderTxt;		//发送人
		public UIClickableLabelWrapper m_senderNameTxt;
		public TextFieldWrapper m_titleTxt;			//标题
		public TextFieldWrapper m_contentTxt;		//内容
		public TextFieldWrapper m_fujianTxt;
		
		public UIScrollItemGridWrapper m_FuJianGrid;
		public UIScrollViewWrapper m_FuJianScrollWrapper;
		/// <summary>
		/// Pool of attachment slot wrappers; onInitWrapper pre-creates five, and createFuJianList
		/// adds more only when a mail has more attachments than the pool holds.
		/// </summary>
		protected List<ButtonHookWrapper> m_FuJianSelectList;
		
		public UIImageButtonWrapper m_btnFun;
		public UIImageButtonWrapper m_btnTips;
		
		public UIWrapper m_NoMailTxt;
		
		public UIImageButtonWrapper m_btnOneKey;
		
		public UILabelWrapper m_count;
		
		public UIWrapper m_noMailContainer;
		
		/// <summary>
		/// Loaded from const config 40 in onInitWrapper; its first int value is shown as the
		/// maximum in the mail count label.
		/// </summary>
		ConstConfigData m_config;
		//默认每页4个
        public int m_onePageCount = 4;

        public MailView()
        {
        }
		
		protected override void onDispose( bool destroy ) 
        {
            base.onDispose( destroy );
            UIWrapperHelper.instance.dispose( m_NoMailTxt, false, destroy, true );
            m_NoMailTxt = null;
            UIWrapperHelper.instance.dispose( m_btnOneKey, false, destroy, true );
            m_btnOneKey = null;
			UIWrapperHelper.instance.dispose( m_count, false, destroy, true );
            m_count = null;
            UIWrapperHelper.instance.dispose( m_btnTips, false, destroy, true );
            m_btnTips = null;
            UIWrapperHelper.instance.dispose<ButtonHookWrapper>( m_FuJianSelectList, false, destroy, true );
            m_FuJianSelectList = null;
            UIWrapperHelper.instance.dispose( m_noMailContainer, false, destroy, true );
            m_noMailContainer = null;
			UIWrapperHelper.instance.dispose( m_btnClose, false, destroy, true );
			m_btnClose = null;
            UIWrapperHelper.instance.dispose( m_MyGrid, false, destroy, true );
            m_MyGrid = null;
			UIWrapperHelper.instance.dispose( m_ScrollWrapper, false, destroy, true );
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose( m_DetailsContainer, false, destroy, true );
            m_DetailsContainer = null;
			UIWrapperHelper.instance.dispose( m_senderTxt, false, destroy, true );
            m_senderTxt = null;
			UIWrapperHelper.instance.dispose( m_senderNameTxt, false, destroy, true );
            m_senderNameTxt = null;
			UIWrapperHelper.instance.dispose( m_titleTxt, false, destroy, true );
            m_titleTxt = null;
			UIWrapperHelper.instance.dispose( m_contentTxt, false, destroy, true );
            m_contentTxt = null;
			UIWrapperHelper.instance.dispose( m_fujianTxt, false, destroy, true );
            m_fujianTxt = null;
			UIWrapperHelper.instance.dispose( m_FuJianGrid, false, destroy, true );
            m_FuJianGrid = null;
			UIWrapperHelper.instance.dispose( m_FuJianScrollWrapper, false, destroy, true );
            m_FuJianScrollWrapper = null;
			UIWrapperHelper.instance.dispose( m_btnFun, false, destroy, true );
            m_btnFun = null;
            UIWrapperHelper.instance.dispose( m_NoMailTxt, false, destroy, true );
            m_NoMailTxt = null;
            UIWrapperHelper.instance.dispose( m_btnOneKey, false, destroy, true );
            m_btnOneKey = null;
		}
		
		protected override void onInitWrapper()
        {
            base.onInitWrapper();
			// Both pools must exist before createitem or createFuJianList runs, since they index
			// into them.
			this.m_mySelectList = new List<MailItemWrapper>();	
			this.m_FuJianSelectList = new List<ButtonHookWrapper>();
			// The list is empty here, so every pass takes the create branch and five attachment
			// slots are built up front.
			for( int i = 0; i < 5; ++i )
			{
				ButtonHookWrapper wrapper = null;
				GameObject gameObj = null;
				if( i >= m_FuJianSelectList.Count )
				{
					gameObj = m_FuJianGrid.createItem();
					wrapper = gameObj.GetComponent<ButtonHookWrapper>();
					m_FuJianSelectList.Add( wrapper );
				}
				else
				{
					wrapper = m_FuJianSelectList[i];
				}
			}
            m_btnOneKey.addListener( this );
			m_btnFun.addListener( this );
			m_btnTips.addListener( this );
			m_senderNameTxt.addListener( this );
			// Must be loaded before refreshMailList, which reads it to build the count text.
			m_config = ConfigDataManagerCenter.getConstConfig( 40 );
		}
        
        /// <summary>
        /// Takes the id after the "role_" prefix, so the parameter must contain a whole number
        /// there or int.Parse throws; when the id is the player's own, the method returns early.
        /// </summary>
        public void onClickLabelUnderLine( string strParam ) 
        {
            if( strParam.Contains( "role" ) )
            {
                string strSub = strParam.Substring( "role_".Length );
                int uid = int.Parse( strSub );
                if( uid == GameCommonInfo.MY_UID )
                {
                    return;
                }
            }
        }

        public void onClickPopUpMenu( PopbtnInfo info ) 
        {
            // Type 1 is the menu id that the tips button opens in onUIButtonWrapperClick, so only
            // that menu is routed to the nickname handling.
            if( info.m_type == 1 )
            {
                RoleUtility.processClickNickName( info );
            }
        }

        /// <summary>
        /// Shows the selection highlight only on the list item equal to the clicked wrapper and
        /// hides it on every other pooled item, including inactive ones.
        /// </summary>
        void setCheck( ButtonHookWrapper wrapper )
        {
			foreach(MailItemWrapper item in m_mySelectList )
			{
				if( wrapper.Equals(item) )
                {
					item.m_selectFilter.show();
				}
				else
				{
					item.m_selectFilter.hide();
				}
			}
        }
		
		public void onUIButtonWrapperClick( IUIButtonWrapper wrapper ) 
        {
			if( wrapper.Equals(m_btnFun) )
			{
				// The param is the mail id that setDetails stored; the button hides after the
				// request so the same mail is not sent twice from this panel.
				int mailid = (int)wrapper.getParam();
				ApplicationFacade.getInstance().SendNotification( "READ_MAIL_DO", mailid );
				m_btnFun.hide();
			}
			else if( wrapper.Equals(m_btnTips) )
			{
				int roleid = (int)wrapper.getParam();
				ApplicationControllerCenter.getInstance().popUpController.showPopupMenu( 1, this, roleid.ToString(), null );
			}
			else if( wrapper.Equals(m_btnOneKey) )
			{
				// Param is 1 when createitem found any mail with attachments, else 0. Example:
				// three mails, one with two attachments, gives key 1, so only that one mail id is
				// sent; with no attachments anywhere, key 0 sends all three.
				int key = (int)wrapper.getParam();
				List<ClientMailInfo> mails = ApplicationControllerCenter.instance.mailController.getMailBoxList();
				List<int> listCanOpen = new List<int>();
				List<int> listNeedRead = new List<int>();
				foreach( ClientMailInfo mailInfo in mails )
				{
					if( mailInfo.vkv.Count > 0 )
						listCanOpen.Add(mailInfo.mailid);
					else if( mailInfo.vkv.Count == 0 )
						listNeedRead.Add(mailInfo.mailid);
				}
				if( key > 0 && listCanOpen.Count > 0 )
				{
					ApplicationFacade.getInstance().SendNotification( "READ_MAIL_LIST_DO", listCanOpen );
				}
				else if( key == 0 && listNeedRead.Count > 0 )
				{
					ApplicationFacade.getInstance().SendNotification( "READ_MAIL_LIST_DO", listNeedRead );
				}
				// Hidden whether or not a request was sent, including when the chosen list is
				// empty.
				m_btnOneKey.hide();
			}
		}
		
		public void onUIButtonWrapperDoubleClick( IUIButtonWrapper wrapper ) 
        {
			
		}
		
		public void onUIButtonWrapperPress( IUIButtonWrapper wrapper, bool pressed ) 
        {

		}
          
        public void onClickHookWrapper( ButtonHookWrapper wrapper )
        {
            //播放点击音效
            ApplicationControllerCenter.instance.audioApplicationController().playUISound( GameCommonRes.instance.audioId_uiItemSelect, false, false );

            setCheck(wrapper);
            // The item's param must be a ClientMailInfo, which wrapper.setDetails in createitem is
            // expected to supply.
            setDetails((ClientMailInfo)wrapper.getParam());
        }
        
        private void createitem( List<ClientMailInfo> list )
		{
			int i = 0;
			// Set when any mail has attachments (vkv non-empty); it decides the one-key button's
			// label and its 1/0 param.
			bool bHaveUnread = false;
            foreach( com.bridano.v2.mail.ClientMailInfo mailInfo in list )
			{  						
				if( mailInfo.vkv.Count > 0 )
				{
					bHaveUnread = true;
				}
				MailItemWrapper wrapper = null;
				GameObject gameObj = null;
				// Only indexes past the pool's end create a new grid item; new items get this view
				// as listener and the "mail" key once, at creation.
				if( i >= m_mySelectList.Count )
				{
					gameObj = m_MyGrid.createItem();
					wrapper = gameObj.GetComponent<MailItemWrapper>();
					m_mySelectList.Add( wrapper );
					wrapper.addListener( this );
                    wrapper.buttonKey = "mail";
				}
				else
				{
					wrapper = m_mySelectList[i]; 
				}
				
				wrapper.setDetails(mailInfo);
				// Reused items may still show a highlight from an earlier selection, so every
				// filled item starts unselected.
				wrapper.m_selectFilter.hide();
				m_MyGrid.activeItemAt(i);
				++i;
			}
			m_ScrollWrapper.scrollToTop(true);
			if( bHaveUnread )
			{
				m_btnOneKey.m_imageLabel.text = LanguageConfig.instance.getCommonString( 270 );
				m_btnOneKey.setParam( 1 );
			}	
			else
			{
				m_btnOneKey.m_imageLabel.text = LanguageConfig.instance.getCommonString( 271 );
				m_btnOneKey.setParam( 0 );
			}			
		}
		
		protected void setDetails( ClientMailInfo mailInfo )
		{
			m_senderNameTxt.text = GameFunction.getServerMergeName(mailInfo.sendername,mailInfo.senderid);
			m_titleTxt.m_content.text = mailInfo.title;
			m_contentTxt.m_content.text = mailInfo.content;
			// Slots from the previous mail are deactivated first, because createFuJianList
			// activates only as many as the new mail has.
			m_FuJianGrid.deactiveItems();
			m_FuJianScrollWrapper.scrollToTop(true);
			createFuJianList( mailInfo.vkv );
			if( mailInfo.vkv.Count > 0 )
			{
				m_fujianTxt.show();
				// Label text differs by whether the mail has attachments; the click path sends
				// READ_MAIL_DO either way.
				m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(198);
			}
			else
			{
				m_fujianTxt.hide();
				m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(199);
			}
			m_btnFun.setParam( mailInfo.mailid );
			m_btnFun.show();
			// The sender popup button shows only when a sender id was sent and is positive, so
			// mails without a positive sender id get no popup.
			if( mailInfo.senderidSpecified && mailInfo.senderid > 0 )
			{
				m_btnTips.show();
				m_btnTips.setParam( mailInfo.senderid );
			}
			else
			{
				m_btnTips.hide();
			}
		}
		
		private void createFuJianList( List<ProtoKeyValue> list )
		{
			int i = 0;
			foreach( ProtoKeyValue kv in list )
			{
				ButtonHookWrapper wrapper = null;
				GameObject gameObj = null;
				if( i >= m_FuJianSelectList.Count )
				{
					gameObj = m_FuJianGrid.createItem();
					wrapper = gameObj.GetComponent<ButtonHookWrapper>();
					m_FuJianSelectList.Add( wrapper );
				}
				else
				{
					wrapper = m_FuJianSelectList[i]; 
				}
				// Each slot gets the attachment key and its value turned to text by combining with
				// an empty string.
				UIUtility.hookLazyObjectWithWords( kv.key, StringUtils.combine( string.Empty, kv.value ), wrapper );
				m_FuJianGrid.activeItemAt(i);
				++i;
			}
			m_FuJianScrollWrapper.scrollToTop(true);
		}
		
		public void reset()
		{
			// Hides the panels and clears all mail content; refreshMailList does not show these
			// containers again.
			m_leftContainer.hide();
			m_DetailsContainer.hide();	
			m_NoMailTxt.hide();
            resetList();
		}
		
		/// <summary>
		/// Deactivates items but keeps them in the pools, so the next fill reuses them.
		/// </summary>
		private void resetList()
		{
			m_MyGrid.deactiveItems();
			m_ScrollWrapper.scrollToTop(true);
			m_btnOneKey.hide();
			m_senderNameTxt.text = string.Empty;
			m_titleTxt.m_content.text = string.Empty;
			m_contentTxt.m_content.text = string.Empty;
			m_FuJianGrid.deactiveItems();
			m_FuJianScrollWrapper.scrollToTop(true);
			m_btnFun.hide();
		}
		
		public void refreshMailList( )
		{
            resetList();

			List<ClientMailInfo> mails = ApplicationControllerCenter.instance.mailController.getMailBoxList();
			// Sorts the controller's list in place; Compare passes arguments as (Y, X), reversing
			// the order compareInt gives for sendtime.
			mails.Sort(Compare);			
			// Shows "count/max". Example: 12 mails and a config value of 50 give "12/50".
			m_count.text = StringUtils.combine( mails.Count, "/", m_config.getFirstIntValue().ToString() );
			createitem( mails );
			if( mails.Count > 0 )
            {
                m_btnOneKey.show();
            }
			
			MailItemWrapper selectWrapper = null;
			// Picks the first visible pooled item; with no mails none is visible, so nothing is
			// selected and the detail panel stays cleared.
			foreach( MailItemWrapper wrapper in m_mySelectList )
			{
				ClientMailInfo mailInfo = (ClientMailInfo)wrapper.getParam();
				if( selectWrapper == null && wrapper.visible )
				{
					selectWrapper = wrapper;
					break;
				}  	  					
			}
			if( selectWrapper != null )
			{
				selectWrapper.notifyClick(true);
			}
		}
        
       	private int Compare( ClientMailInfo itemX, ClientMailInfo itemY ) 
        {
            return UtilityFunction.compareInt( itemY.sendtime, itemX.sendtime );
        }
	}
}
