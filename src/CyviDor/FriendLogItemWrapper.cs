/*
 * Shows one social log entry as a row: its relative time, a message, and a function button. The
 * button's buttonKey ("add" or "send") and param (the target role id) tell a click listener what
 * to do. Only add-friend and received-flower entries are filled in. For any other type only the
 * time is written, and the button stays hidden by reset. setFriendState and the flower branch
 * query the friend controller, so the button gives way to a status text when the action no longer
 * applies.
 */
using UnityEngine;
using com.bridano.v2;
using com.bridano.v2.character;
using com.bridano.v2.item;
using com.bridano.v2.shop;
using com.bridano.v2.social;

namespace CyviDor {
	public class FriendLogItemWrapper : UIParamWrapper {
		public UILabelWrapper m_timeTxt;
		public UILabelWrapper m_logTxt;
		public UILabelWrapper m_yetTxt;
		public UIImageButtonWrapper m_btnFun;
		[HideInInspector]
		public ClientSocialLog m_log;

		protected override void onDispose(bool destroy) {
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_timeTxt, false, destroy, true); m_timeTxt = null;
			UIWrapperHelper.instance.dispose(m_logTxt, false, destroy, true); m_logTxt = null;
			UIWrapperHelper.instance.dispose(m_btnFun, false, destroy, true); m_btnFun = null;
			UIWrapperHelper.instance.dispose(m_yetTxt, false, destroy, true); m_yetTxt = null;
		}

		protected override void onInitWrapper() {
			base.onInitWrapper();
		}

		protected override void onWrapperInitialized() {
			base.onWrapperInitialized();
		}
		
		public void reset(){
			m_btnFun.hide();
		}

		public void setFriendState() {
			// The target counts as a friend only when an entry exists and its status is 1; then
			// the add button is replaced by the status text.
			ClientFriendInfo firend = ApplicationControllerCenter.getInstance().friendController.getFriend(m_log.target_charid);
			bool yet = false;
			if(firend != null && firend.status == 1) {
				yet = true;
			};
			if(yet) {
				m_btnFun.hide();
				m_yetTxt.show();
				m_yetTxt.text = LanguageConfig.instance.getCommonString(1541);
			}else {
				m_btnFun.show();
				m_yetTxt.hide();
			};
		}

		public void setDetails(ClientSocialLog log){
			reset();
			m_log = log;
			m_timeTxt.text = GameFunction.getDateFromNowOn(log.time);
			string name = GameFunction.getServerMergeName(log.target_charname, log.target_charid, -1);
			if(log.type == kSocialLogType.SocialLogType_AddFriend) {
				m_btnFun.setParam(log.target_charid);
				m_btnFun.buttonKey = "add";
				m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(814);
				m_logTxt.text = LanguageConfig.instance.getCommonString(813,name);
				setFriendState();
			}else if(log.type == kSocialLogType.SocialLogType_BeSendFlower) {
				m_btnFun.setParam(log.target_charid);
				// The flower config is looked up by log.param; when it is missing, the name and
				// drop text are empty strings rather than an error.
				FlowerConfigData send = CDMC.instance.getData(ConfigDataType.FLOWER, log.param) as FlowerConfigData;
				string flowername = string.Empty;
				if(send != null){
					flowername = send.getHtmName();
				};
				string dropstr = send != null ? ConsumeUtility.getDropBagStr(send.getFriDrop(), ",") : string.Empty;
				m_logTxt.text = LanguageConfig.instance.getCommonString(1538,new object[]{name,flowername,dropstr});
				ClientFriendInfo firend = ApplicationControllerCenter.getInstance().friendController.getFriend(log.target_charid);
				bool isfriend = false;
				if(firend != null && firend.status == 1) {
					isfriend = true;
				};
				// Non-friends get the add button through setFriendState. Friends get a send
				// button, unless isCharBeSend reports they have already been sent to, in which
				// case a status text replaces it.
				if(!isfriend) {
					m_btnFun.buttonKey = "add";
					m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(814);
					setFriendState();
				}else {
					m_btnFun.buttonKey = "send";
					m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(1539);
					bool yet = AppCC.instance.friendController.isCharBeSend(log.target_charid);
					if(yet) {
						m_yetTxt.show();
						m_btnFun.hide();
						m_yetTxt.text = LanguageConfig.instance.getCommonString(1540);
					}else {
						m_yetTxt.hide();
						m_btnFun.show();
					};
				};
			};
		}
	}
}
