/*
 * A clickable list row (itself an image button) for one member of the local player's gang. It
 * shows head, VIP, level, name, power and online state from a ClientGangMemberInfo. The member's
 * role id is kept both in m_charid and as the button param, so a click listener can read it from
 * the button. updateOnlineState can be called again on its own to refresh only the state label.
 */
using UnityEngine;
using com.bridano.v2;
using com.bridano.v2.character;
using com.bridano.v2.item;
using com.bridano.v2.shop;
using com.bridano.v2.social;
using com.bridano.v2.gang;
using PureMVC.Interfaces;
using com.bridano.v2.copy;

namespace CyviDor {
	public class BandMemberItemWrapper : UIImageButtonWrapper {
		public UISpriteWrapper m_bgSp;
		public UILabelWrapper m_NameTxt;
		public UILabelWrapper m_LvTxt;
		public UILabelWrapper m_powerTxt;
		public UILabelWrapper m_stateTxt;
		public AnimationNumberWrapper m_VIPTxt;
		public UISpriteWrapper m_headMC;
		public UISpriteWrapper m_captainSP;
		[HideInInspector]
		public int m_charid;

		protected override void onDispose(bool destroy) {
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_VIPTxt, false, destroy, true); m_VIPTxt = null;
			UIWrapperHelper.instance.dispose(m_headMC, false, destroy, true); m_headMC = null;
			UIWrapperHelper.instance.dispose(m_captainSP, false, destroy, true); m_captainSP = null;
			UIWrapperHelper.instance.dispose(m_bgSp, false, destroy, true); m_bgSp = null;
			UIWrapperHelper.instance.dispose(m_stateTxt, false, destroy, true); m_stateTxt = null;
			UIWrapperHelper.instance.dispose(m_powerTxt, false, destroy, true); m_powerTxt = null;
			UIWrapperHelper.instance.dispose(m_LvTxt, false, destroy, true); m_LvTxt = null;
			UIWrapperHelper.instance.dispose(m_NameTxt, false, destroy, true); m_NameTxt = null;
		}

		protected override void onInitWrapper() {
			base.onInitWrapper();
			enableDefaultScale = false;
		}
		
		public void reset(){

		}

		/// <summary>
		/// Writes one of two common strings depending on whether the friend controller reports
		/// m_charid online, so m_charid must already hold the member's id.
		/// </summary>
		public void updateOnlineState() {
			bool online = AppCC.instance.friendController.isCharOnLine(m_charid);
			if(online) {
				m_stateTxt.text = LanguageConfig.instance.getCommonString(173);
			}else {
				m_stateTxt.text = LanguageConfig.instance.getCommonString(174);
			};
		}
		
		public void setDetails(ClientGangMemberInfo member){
			// If the local player's own entry (MY_UID) is not found in the gang, the method
			// returns before changing anything, so the row keeps whatever it showed before.
			ClientGangMemberInfo myInfo = AppCC.instance.gangController.getBandMember(GameCommonInfo.MY_UID) ;
			if(myInfo == null){
				return;
			};
			reset();
			m_charid = member.role_id;
			// Mirrors the id into the button param so click handlers can get the member without
			// reaching into this class.
			setParam(m_charid);
			m_headMC.spriteName = RoleData.getCareerHeadStr(member.role_model);
			m_VIPTxt.setNum(member.vip_level,member.vip_level);
			if(member.vip_level>0){
				m_VIPTxt.show();
			}else{
				m_VIPTxt.hide();
			};
			m_LvTxt.text = member.role_level.ToString();
			m_NameTxt.text = GameFunction.getServerMergeName(member.role_name, member.role_id, -1);
			m_powerTxt.text = member.pk_power.ToString();
			updateOnlineState();
		}
	}
}
