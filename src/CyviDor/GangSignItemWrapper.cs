/*
 * Shows one donation option of the HOUSE_GOD house: its title, the fund and reward it grants at
 * the house's current level, and its cost. It enables the donate button from the cost and the
 * remaining daily count. onInitWrapper loads the donate config for m_id, which updateDetails
 * needs. updateDetails stores a state in the cost label's param, and the click handler reads it to
 * choose between the VIP prompt and sending the donation.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace CyviDor{
public class GangSignItemWrapper : UIWrapper,IUIButtonWrapperEventListener {
	public UIImageButtonWrapper m_btnSign;
	public UILabelWrapper m_titleTxt;
	public TextFieldWrapper m_fundTxt;
	public ButtonHookWrapper m_award30Txt;
	public UISpriteWrapper m_iconSP;
	public TextFieldWrapper m_needTxt;
	/// <summary>
	/// The donate config id. It is also a 1-based index into the level data and the payload of the
	/// donation notification.
	/// </summary>
	public int m_id;
	GangDonateConfigData m_config;

	protected override void onDispose (bool destroy)
	{
		base.onDispose (destroy);
		UIWrapperHelper.instance.dispose (m_btnSign, false, destroy);
		m_btnSign = null;
		UIWrapperHelper.instance.dispose (m_titleTxt, false, destroy);
		m_titleTxt = null;
		UIWrapperHelper.instance.dispose (m_iconSP, false, destroy);
		m_iconSP = null;
		UIWrapperHelper.instance.dispose (m_needTxt,false,destroy);
		m_needTxt = null;
		UIWrapperHelper.instance.dispose (m_fundTxt,false,destroy);
		m_fundTxt = null;
		UIWrapperHelper.instance.dispose (m_award30Txt,false,destroy);
		m_award30Txt = null;
	}
	
	protected override void onInitWrapper ()
	{
		base.onInitWrapper ();
		m_btnSign.addListener(this);
		m_config = CDMC.instance.getData(145,m_id) as GangDonateConfigData;
		if(m_config==null)return;
		m_titleTxt.text=m_config.getName();
		m_btnSign.addListener(this);
	}

	public void updateDetails(){
		int lv = AppCC.instance.gangController.getHouseLv(GangHouseConfigData.HOUSE_GOD);
		GangHouseLvConfigData houseLvData = ConfigDataManagerCenter.getGangHouseConfig(GangHouseConfigData.HOUSE_GOD,lv);
		// m_id 1 reads level slot 0, m_id 2 reads slot 1, and so on.
		int index=m_id-1;
		int drop=houseLvData.getParamBy(index);
		int gold=houseLvData.getGoldBy(index);
		int gold30=0;
		List<KeyValueVO> glist = ConsumeUtility.getDropList(drop,-1,-1);
		// Only drop key 30 is shown; the last match wins, and the value is 0 if the key is absent.
		foreach(KeyValueVO avo in glist){
			if(avo.m_key==30){
				gold30=avo.m_value;
			}
		}
		m_fundTxt.m_label.text="+"+gold;
		UIUtility.hookLazyObject(30,gold30,m_award30Txt,false);

		KeyValueVO need = ConsumeUtility.getComsumeListFirstVO(m_config.getConsume().m_key,m_config.getConsume().m_value);
		m_needTxt.m_SP.spriteName="attr"+need.m_key;
		m_needTxt.m_label.text=need.m_value+"";
		LimitInfo t=AppCC.instance.myPlayerController.getDayLimitInfo(59);
		// Donations left today, so a total of 3 with 1 done leaves 2.
		int dcount=t.totleCount-t.doneCount;
		int count= ConsumeUtility.getMyCountBy(need.m_key,string.Empty);
		// Param 1 means a normal donation. It becomes 0 only when the shortfall is in cost key 8,
		// which routes the click to the VIP prompt.
		m_needTxt.m_label.setParam(1);
		// When the player is short of the cost, the button is disabled and the label flashes. For
		// key 8, the button is re-enabled while donations remain so the click can reach the VIP
		// prompt.
		if(count < need.m_value){
			m_btnSign.isEnabled=false;
			m_needTxt.m_label.startErrorFlash();
			if(need.m_key==8){
				m_needTxt.m_label.setParam(0);
				if(dcount > 0){
					m_btnSign.isEnabled=true;
				}
			}
		}else{
			m_needTxt.m_label.setOrignalColor();
			// With enough to pay, the button is enabled only while donations remain today.
			if(dcount>0){
				m_btnSign.isEnabled=true;
			}else{
				m_btnSign.isEnabled=false;
			}
		}
	}
	
	public void onUIButtonWrapperClick (IUIButtonWrapper wrapper){

		if(wrapper.Equals(m_btnSign)){
			int state = (int)m_needTxt.m_label.getParam();
			if(state==0){
				ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
			}else{
				// Disabled at once. Only a later updateDetails call re-enables it.
				wrapper.isEnabled =false;
				ApplicationFacade.getInstance().SendNotification("DONATIE_GANG_GOLD_DO",m_id);
			}
		}
	}
	
	public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper){}
	
	public void onUIButtonWrapperPress (IUIButtonWrapper wrapper,bool pressed){}
}
}
