/*
 * Renders one gang in a gang list and lets a player without a gang apply to it or cancel a pending
 * application. setDetails resets the row, then fills in the name, level, rank, auto-pass marker,
 * power, captain and member count. It uses the gang info plus the boat-level config, and picks the
 * button from the player's own gang id and the controller's apply state. Clicks send the apply or
 * cancel notification with the gang id stored by setDetails.
 */
using UnityEngine;
using PureMVC.Interfaces;
using com.bridano.v2.gang;
using com.bridano.v2.character;

namespace CyviDor{
	class GangItemWrapper : UIImageButtonWrapper,IUIButtonWrapperEventListener {
		public UIImageButtonWrapper m_btnCancelApply;
		public UIImageButtonWrapper m_btnApply;

		public UILabelWrapper m_IDTxt;
		public UILabelWrapper m_NameTxt;
		public UILabelWrapper m_LevelTxt;
		public UILabelWrapper m_captainTxt;
		public UILabelWrapper m_NumberTxt;
		public UISpriteWrapper m_shenSP;
		/// <summary>
		/// Stored by setDetails so the click handler knows which gang to act on.
		/// </summary>
		int m_gangID;
		
		protected override void onDispose (bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose (m_btnCancelApply, false, destroy);
			m_btnCancelApply = null;
			UIWrapperHelper.instance.dispose (m_IDTxt, false, destroy);
			m_IDTxt = null;
			UIWrapperHelper.instance.dispose (m_NameTxt, false, destroy);
			m_NameTxt = null;
			UIWrapperHelper.instance.dispose (m_LevelTxt, false, destroy);
			m_LevelTxt = null;
			UIWrapperHelper.instance.dispose (m_NumberTxt, false, destroy);
			m_NumberTxt = null;
			UIWrapperHelper.instance.dispose (m_shenSP, false, destroy);
			m_shenSP = null;
		}

		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
			m_btnCancelApply.addListener(this);
			m_btnApply.addListener(this);
		}
		
		/// <summary>
		/// Hides the rank and action widgets so a reused row does not keep the previous gang's
		/// state.
		/// </summary>
		public void reset(){
			m_btnApply.hide();
			m_btnCancelApply.hide();
			m_IDTxt.hide();
			m_noticeSP.hide();
		}
		
		public void setDetails(ClientGangGeneralInfo gangInfo){
			reset();
			// The boat-level config supplies the member capacity shown in m_NumberTxt.
			BoatLvConfigData config = ConfigDataManagerCenter.getInstance().getData(132,gangInfo.boat_level) as BoatLvConfigData;
			string icon = LanguageConfig.instance.getCommonString(851,config.getIconName(),gangInfo.boat_level);
			
			m_gangID = gangInfo.gang_id;
			m_NameTxt.text = ConfigDataManagerCenter.getServerMergeGangName(gangInfo.gang_name,gangInfo.gang_id,-1);
			m_LevelTxt.text = gangInfo.boat_level+"";
			int rank = gangInfo.rank;
			// A rank of 0 or below shows "-" and ranks above 3 show the number as text. Ranks 1 to
			// 3 use a sprite instead, so rank 2 uses "rank2".
			if(rank<=0){
				m_IDTxt.show();
				m_IDTxt.text="-";
			}else if(rank>3){
				m_IDTxt.text=gangInfo.rank+"";
				m_IDTxt.show();
			}else{
				m_noticeSP.show();
				m_noticeSP.spriteName="rank"+rank;
			}
			int isAutoPass=0;
			int isApply=0;
			// Key 0 feeds isAutoPass. A missing key leaves 0, and a repeated key keeps its last
			// value.
			foreach(AttrKeyValue vo in gangInfo.gang_setting){
				if(vo.key==0){
					isAutoPass=vo.value;
				}else if(vo.key==1){
					isApply=vo.value;
				}
			}
			if(isAutoPass == 0){
				m_shenSP.hide();
			}else{
				m_shenSP.show();
			}
			m_userLabel.text=gangInfo.pk_power.ToString();
			m_captainTxt.text = GameFunction.getServerMergeName(gangInfo.captain_name,0,-1);

			int myGangID = AppCC.instance.myPlayerController.getRoleData().getGangID();
			// A positive own gang id means the player already has a gang, so neither button shows.
			// Otherwise the controller's pending-application check picks cancel or apply.
			if(myGangID > 0){
				m_btnCancelApply.hide();
				m_btnApply.hide();
			}else{
				bool isApply1 = AppCC.instance.gangController.isGangApply(gangInfo.gang_id);
				if(isApply1){
					m_btnCancelApply.show();
					m_btnApply.hide();
				}else{
					m_btnCancelApply.hide();
					m_btnApply.show();
				}	
			}
			
			// Shown as members over capacity, so 12 members with a capacity of 30 gives "12/30".
			m_NumberTxt.text = gangInfo.member_amount+"/"+config.getMemberCount();
		}

		/// <summary>
		/// Both notifications carry m_gangID.
		/// </summary>
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper){
			if(wrapper.Equals(m_btnCancelApply)){
				ApplicationFacade.getInstance().SendNotification("CANCEL_JOIN_GANG_DO",m_gangID);
			}else if(wrapper.Equals(m_btnApply)){
				ApplicationFacade.getInstance().SendNotification("APPLY_JOIN_GANG_DO",m_gangID);
			}
		}
		
		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper){}
		
		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper,bool pressed){}
	}
}
