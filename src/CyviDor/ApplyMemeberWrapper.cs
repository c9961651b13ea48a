/*
 * Shows one pending request to join a gang as a list row, filling its labels and sprites from a
 * ClientApplyMemberInfo and keeping the applicant's role id. Clicks are turned into actions keyed
 * by that id. The head button opens a popup menu, which later calls back onClickPopUpMenu on this
 * same instance. The OK and No buttons send agree or refuse notifications through the application
 * facade. setDetails must run before any click, or the id sent is the default 0.
 */
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.copy;
using com.bridano.v2.gang;
using com.bridano.v2.item;
using com.bridano.v2.Operating;
using com.bridano.v2.shop;
using com.bridano.v2.social;
using com.bridano.v2;
using PureMVC.Interfaces;

namespace CyviDor{
	public class ApplyMemeberWrapper : UIParamWrapper, IUIButtonWrapperEventListener, IPopupEventListener{
		public UISpriteWrapper m_bgSp;
		public UIImageButtonWrapper m_btnHead;
		public UIImageButtonWrapper m_btnOK;
		public UIImageButtonWrapper m_btnNo;
		public UISpriteWrapper m_headSP;
		public UILabelWrapper m_LvTxt;
		public UILabelWrapper m_NameTxt;
		public UILabelWrapper m_powerTxt;
		public UISpriteWrapper m_stateSP;
		public AnimationNumberWrapper m_VIPTxt;

		/// <summary>
		/// Applicant role id, written only by setDetails and used as the payload of the popup menu
		/// and of both gang notifications.
		/// </summary>
		private int m_charid;
		
		/// <summary>
		/// Each child wrapper is released through UIWrapperHelper and its field nulled, so any
		/// later use fails with a null reference instead of reaching a released object.
		/// </summary>
		protected override void onDispose(bool destroy){
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_VIPTxt, false, destroy, true); m_VIPTxt = null;
			UIWrapperHelper.instance.dispose(m_stateSP, false, destroy, true); m_stateSP = null;
			UIWrapperHelper.instance.dispose(m_powerTxt, false, destroy, true); m_powerTxt = null;
			UIWrapperHelper.instance.dispose(m_NameTxt, false, destroy, true); m_NameTxt = null;
			UIWrapperHelper.instance.dispose(m_LvTxt, false, destroy, true); m_LvTxt = null;
			UIWrapperHelper.instance.dispose(m_btnNo, false, destroy, true); m_btnNo = null;
			UIWrapperHelper.instance.dispose(m_btnOK, false, destroy, true); m_btnOK = null;
			UIWrapperHelper.instance.dispose(m_bgSp, false, destroy, true); m_bgSp = null;
			UIWrapperHelper.instance.dispose(m_btnHead, false, destroy, true); m_btnHead = null;
			UIWrapperHelper.instance.dispose(m_headSP, false, destroy, true); m_headSP = null;
			UIWrapperHelper.instance.dispose(m_LvTxt, false, destroy, true); m_LvTxt = null;
			UIWrapperHelper.instance.dispose(m_NameTxt, false, destroy, true); m_NameTxt = null;
			UIWrapperHelper.instance.dispose(m_powerTxt, false, destroy, true); m_powerTxt = null;
		}

		/// <summary>
		/// Registering this instance on the three buttons is what routes their clicks into
		/// onUIButtonWrapperClick below.
		/// </summary>
		protected override void onInitWrapper(){
			base.onInitWrapper();
			
			m_btnHead.addListener(this);
			m_btnNo.addListener(this);
			m_btnOK.addListener(this);
		}
		
		public void reset(){
			
		}
		
		public void setDetails(ClientApplyMemberInfo member){
			reset();
			m_charid = member.role_id;
			m_headSP.spriteName = RoleData.getCareerHeadStr(member.role_model);
			m_LvTxt.text = StringUtils.combine(string.Empty,member.role_level);
			m_NameTxt.text = GameFunction.getServerMergeName(member.role_name, member.role_id, -1);
			m_powerTxt.text = member.pk_power.ToString();
			// The VIP level is passed as both arguments of setNum, and the number is shown only
			// for levels above 0, so level 0 hides it.
			m_VIPTxt.setNum(member.vip_level,member.vip_level);
			if(member.vip_level>0){
				m_VIPTxt.show();
			}else{
				m_VIPTxt.hide();
			};
			// The state sprite may be absent from the row; when it is present, an empty icon name
			// from RoleUtility hides it instead of assigning a blank sprite.
			if(m_stateSP !=null){
				string iconstr = RoleUtility.getNameIconSpriteName(member.role_id);
				if(!iconstr.Equals(string.Empty)){
					m_stateSP.spriteName = iconstr;
					m_stateSP.show();
				}else{
					m_stateSP.hide();
				};
			};
		}

		/// <summary>
		/// Only popup entries with m_type 1 are handled, by handing them to RoleUtility; all other
		/// entry types are ignored.
		/// </summary>
		public void onClickPopUpMenu(PopbtnInfo info){
			if(info.m_type == 1){
				RoleUtility.processClickNickName(info);
			};
		}

		/// <summary>
		/// Buttons are matched by Equals against the stored fields first. Only a wrapper that
		/// matches none of them reaches the buttonKey check, and that branch casts its param to
		/// AttrKeyValue, so a "skill" button must carry that type or the cast throws.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper){
			if(wrapper.Equals(m_btnHead)){
				// The role id is sent as a string, with this row as the listener that receives the
				// menu choice.
				ApplicationControllerCenter.getInstance().popUpController.showPopupMenu(1, this, m_charid.ToString(), null);
			}else if(wrapper.Equals(m_btnOK)){
				ApplicationFacade.getInstance().SendNotification("AGREE_JOIN_GANG_DO", m_charid);
			}else if(wrapper.Equals(m_btnNo)){
				ApplicationFacade.getInstance().SendNotification("REFUSE_JOIN_GANG_DO", m_charid);
			}else if(wrapper.buttonKey.Equals("skill")){
				AttrKeyValue o = (AttrKeyValue)wrapper.getParam();
				ApplicationFacade.getInstance().SendNotification("SHOW_CABIN_SKILL_TIPS",o);
			};
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper){

		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed){

		}
	}
}
