/*
 * Composes a player-to-player mail: a recipient set by setCharInfo, plus title and content typed
 * by the player. reset clears the inputs and builds a fresh MessageSendMail with the player as
 * sender, the world channel and the user-send mail type, so it must run before a send. The send
 * button checks that a recipient id is set and that the title and content are non-empty, prompting
 * with a message on the first failure. It then fills in the message and posts it as SEND_MAIL_DO.
 */
using UnityEngine;
using com.bridano.v2.mail;

namespace CyviDor
{	
	/// <summary>
	/// 邮件写信界面
	/// </summary>
	public class MailWriteWrapper : UIWrapper, IUIButtonWrapperEventListener
	{

		public TextFieldWrapper m_senderTxt;
		public UITextInputWrapper m_TitleInputWrapper;
		public UITextInputWrapper m_ContentInputWrapper;
		public UIButtonWrapper m_btnSelect;
    	public UIButtonWrapper m_btnSend;
		
		protected	string m_beSenerName;
        /// <summary>
        /// Recipient id; zero means no recipient chosen, which blocks sending.
        /// </summary>
        protected	int m_beSenderID;
		
		/// <summary>
		/// Created only in reset; a send click before any reset would dereference null.
		/// </summary>
		private MessageSendMail message;
	
		protected override void onDispose( bool destroy )
		{
            base.onDispose( destroy );
            UIWrapperHelper.instance.dispose( m_senderTxt, false, destroy, true );
            m_senderTxt = null;
			UIWrapperHelper.instance.dispose( m_TitleInputWrapper, false, destroy, true );
            m_TitleInputWrapper = null;
			UIWrapperHelper.instance.dispose( m_ContentInputWrapper, false, destroy, true );
            m_ContentInputWrapper = null;
			UIWrapperHelper.instance.dispose( m_btnSelect, false, destroy, true );
			m_btnSelect = null;
			UIWrapperHelper.instance.dispose( m_btnSend, false, destroy, true );
			m_btnSend = null;
		}

		protected override void onInitWrapper()
        {
			m_btnSelect.addListener( this );
            m_btnSend.addListener( this );
		}
        
        public void reset()
        {
			m_senderTxt.m_content.text = string.Empty;
			m_TitleInputWrapper.clearText();
			m_ContentInputWrapper.clearText();
			m_beSenerName = string.Empty;
			m_beSenderID = 0;			
			
			// A new message object per reset keeps fields from the last sent mail out of the next
			// one.
			message = new MessageSendMail();
        	message.senderid = GameCommonInfo.MY_UID;
        	message.channel = (int)com.bridano.v2.chat.kChatChannel.kChatChannel_World;
       		message.mailtype = (int)com.bridano.v2.mail.kMailType.enmGiftType_UserSend;
        }
		
		public void setCharInfo( int charid, string charname )
        {
			m_beSenderID = charid;
			// Display name is built with the server-merge naming from the name and id, and is what
			// the label shows.
			m_beSenerName = GameFunction.getServerMergeName( charname, m_beSenderID );
			m_senderTxt.m_content.text = m_beSenerName;
        }
        
		public void onUIButtonWrapperClick( IUIButtonWrapper wrapper ) 
        {
			if( wrapper.Equals(m_btnSelect) )
			{
				// Opens the simple friend list in its MAIL mode to choose a recipient.
				ApplicationFacade.getInstance().SendNotification( "OPEN_SIMPLE_FRIEND", FriendSimpleMediator.MAIL );
			}
			else if( wrapper.Equals(m_btnSend) )
			{
				m_beSenerName = m_senderTxt.m_content.getText();
				// Checks run in order (recipient, title, content) and stop at the first failure,
				// so only one prompt shows.
				if(m_beSenderID==0 )
                {
                    AppCC.instance.promptApplicationController().showPromptGuideBox( LanguageConfig.instance.getCommonString( 200 ), true, PromptDefine.AudioStyle.Common );
					return;
				}
				if( m_TitleInputWrapper.getText().Equals(string.Empty) )
                {
                    AppCC.instance.promptApplicationController().showPromptGuideBox( LanguageConfig.instance.getCommonString( 201 ), true, PromptDefine.AudioStyle.Common );
					return;
                }
				if( m_ContentInputWrapper.getText().Equals(string.Empty) )
                {
                    AppCC.instance.promptApplicationController().showPromptGuideBox( LanguageConfig.instance.getCommonString( 202 ), true, PromptDefine.AudioStyle.Common );
					return;
				}				
				// Only recipient, title and content are set here; sender, channel and type come
				// from reset.
				message.destid = m_beSenderID;
				message.title = m_TitleInputWrapper.getText();
				message.content = m_ContentInputWrapper.getText();
				ApplicationFacade.instance.SendNotification( "SEND_MAIL_DO", message );
			}			
		}
		
		public void onUIButtonWrapperDoubleClick( IUIButtonWrapper wrapper ) 
        {
			
		}
		
		public void onUIButtonWrapperPress( IUIButtonWrapper wrapper, bool pressed ) 
        {

		}
		
	}
	
}
