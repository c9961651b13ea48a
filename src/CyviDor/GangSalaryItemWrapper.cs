/*
 * Shows one time slot of the HOUSE_SALARY house: its name, its time range, two reward amounts from
 * the current house level's drop, and either a claim button or an accepted marker. onInitWrapper
 * loads the house config once. updateDetails(index) combines it with the house's current level
 * data and the role's pending gang award message. Claiming sends a notification and hides the
 * button right away.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using com.bridano.v2.gang;

namespace CyviDor{
public class GangSalaryItemWrapper: UIParamWrapper,IUIButtonWrapperEventListener {
	public UIImageButtonWrapper m_btnSalary;
	public UILabelWrapper m_titleTxt;
	public UILabelWrapper m_timeTxt;
	public TextFieldWrapper m_award11Txt;
	public TextFieldWrapper m_award30Txt;
	public UISpriteWrapper m_acceptSp;

	GangHouseConfigData m_config;

	protected override void onDispose (bool destroy)
	{
		base.onDispose (destroy);
		UIWrapperHelper.instance.dispose (m_btnSalary, false, destroy);
		m_btnSalary=null;
		UIWrapperHelper.instance.dispose(m_titleTxt,false,destroy);
		m_titleTxt = null;
		UIWrapperHelper.instance.dispose(m_timeTxt,false,destroy);
		m_timeTxt = null;
		UIWrapperHelper.instance.dispose(m_award11Txt,false,destroy);
		m_award11Txt = null;
		UIWrapperHelper.instance.dispose (m_acceptSp, false, destroy);
		m_acceptSp=null;
		UIWrapperHelper.instance.dispose (m_award30Txt, false, destroy);
		m_award30Txt = null;
	}

	protected override void onInitWrapper ()
	{
		base.onInitWrapper ();
		// Loaded once here. updateDetails reads slot names and time ranges from it, so init must
		// run first.
		m_config = CDMC.instance.getData(212,GangHouseConfigData.HOUSE_SALARY) as GangHouseConfigData;
		m_btnSalary.addListener(this);
	}



	public void updateDetails(int index){
		int lv= AppCC.instance.gangController.getHouseLv(GangHouseConfigData.HOUSE_SALARY);
		GangHouseLvConfigData curData = ConfigDataManagerCenter.getGangHouseConfig(GangHouseConfigData.HOUSE_SALARY,lv);
		// The slot index picks the time range. Its key is the start and its value the end, and
		// both go into the formatted time text.
		KeyValueVO vo= m_config.getTimeRangeBy(index);
		int start=vo.m_key;
		int end=vo.m_value;
		string hname=m_config.getParamNameBy(index);
		m_titleTxt.text=hname;
		m_timeTxt.text=LanguageConfig.instance.getCommonString(1725,vo.m_key,vo.m_value);
		RoleData data= AppCC.instance.myPlayerController.getRoleData();
		MessageSendCanDrawGangFuLiInfo gfinfo= data.getAwardGangMsg();
		// The claim button appears only when the award is drawable and its time matches this slot.
		// Other slots fall through to the accepted check.
		if(gfinfo.candraw && gfinfo.time==index){
			m_btnSalary.show();
			m_acceptSp.hide();
		}else{
			m_btnSalary.hide();
			LimitInfo l=null;
			// Slot 0 checks day limit 87 and any other slot checks 88. A done count above zero
			// shows the accepted marker, and a missing limit hides it.
			if(index==0){
				l=AppCC.instance.myPlayerController.getDayLimitInfo(87);
			}else{
				l=AppCC.instance.myPlayerController.getDayLimitInfo(88);
			}
			bool isshow=false;
			if(l!=null && l.doneCount>0)isshow=true;
			if(isshow){
				m_acceptSp.show();
			}else{
				m_acceptSp.hide();
			}
		}
		
		// The current level's param for this slot is a drop id. Drop entries with keys 30 and 33
		// fill the two amounts, the last match wins, and absent keys show 0.
		int pid=curData.getParamBy(index);
		int gold30=0; int gold11=0;
		List<KeyValueVO> glist = ConsumeUtility.getDropList(pid,-1,-1);
		foreach(KeyValueVO avo in glist){
			if(avo.m_key==30){
				gold30=avo.m_value;
			}else if(avo.m_key==33){
				gold11=avo.m_value;
			}
		}
		m_award30Txt.m_label.text=gold30+"";
		m_award11Txt.m_label.text=gold11+"";
	}

	public void onUIButtonWrapperClick (IUIButtonWrapper wrapper){
		if(wrapper.Equals(m_btnSalary)){
			ApplicationFacade.getInstance().SendNotification("GAIN_AWARD_GANG_DO");
			// Hidden immediately rather than waiting for the next updateDetails.
			m_btnSalary.hide();
		}
	}
	
	public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper){}
	
	public void onUIButtonWrapperPress (IUIButtonWrapper wrapper,bool pressed){}
}
}
