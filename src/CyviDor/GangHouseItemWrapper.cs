/*
 * Displays one gang house row with its name, icon, level, description and upgrade cost, and lets
 * captains request an upgrade. setDetails has to run first because it loads the house config that
 * updateDetails reads for the unlock level. updateDetails hides the button and unlock hint, then
 * rebuilds the row from the controller's house level, the gang's boat level and the local member's
 * job. A click sends an upgrade notification carrying m_houseid, so that id must be set before any
 * of these run.
 */
using UnityEngine;
using PureMVC.Interfaces;
using com.bridano.v2.gang;

namespace CyviDor{
public class GangHouseItemWrapper : UIWrapper,IUIButtonWrapperEventListener {
	public UIImageButtonWrapper m_btnUpgrade;
	public UILabelWrapper m_titleTxt;
	public TextFieldWrapper m_levelTxt;
	public UISpriteWrapper m_iconSP;
	public UILabelWrapper m_openLvTxt;
	public UILabelWrapper m_descTxt;
	public UILabelWrapper m_captainTxt;
	public TextFieldWrapper m_noneCostTxt;

	/// <summary>
	/// Set from outside before setDetails. It selects the house config, forms the icon sprite name
	/// and is the payload of the upgrade notification.
	/// </summary>
	[HideInInspector] public int m_houseid;

	/// <summary>
	/// Filled by setDetails and read by updateDetails for the house's required gang level.
	/// </summary>
	GangHouseConfigData m_config;
	
	protected override void onDispose (bool destroy)
	{
		base.onDispose (destroy);
		UIWrapperHelper.instance.dispose (m_btnUpgrade, false, destroy);
		m_btnUpgrade = null;
		UIWrapperHelper.instance.dispose (m_titleTxt, false, destroy);
		m_titleTxt = null;
		UIWrapperHelper.instance.dispose (m_iconSP, false, destroy);
		m_iconSP = null;
		UIWrapperHelper.instance.dispose (m_levelTxt,false,destroy);
		m_levelTxt = null;
		UIWrapperHelper.instance.dispose (m_noneCostTxt,false,destroy);
		m_noneCostTxt = null;
		UIWrapperHelper.instance.dispose (m_descTxt,false,destroy);
		m_descTxt = null;
		UIWrapperHelper.instance.dispose (m_captainTxt,false,destroy);
		m_captainTxt = null;
	}
	
	protected override void onInitWrapper ()
	{
		base.onInitWrapper ();
		m_btnUpgrade.addListener (this);
	}

	public void setDetails(){
		m_config=CDMC.instance.getData(212,m_houseid) as GangHouseConfigData;
		if(m_config==null)return;
		m_titleTxt.text = m_config.getName();
		// The sprite name is built from the house id, so house 3 uses "h3".
		m_iconSP.spriteName="h"+m_houseid;
		m_iconSP.snap();
	}

	public void updateDetails(){
		int lv = AppCC.instance.gangController.getHouseLv(m_houseid);
		m_levelTxt.m_content.text=lv+"";
		// Starts with the button and unlock hint hidden so the branches below show only what
		// applies. With no gang info the row stops here, showing only the level.
		m_btnUpgrade.hide();
		m_openLvTxt.hide();

		ClientGangDetailInfo info = AppCC.instance.gangController.MyGangInfo();
		if(info==null)return;
		int m_needGangLv = m_config.getNeedLv();
		int gangBoatLv = info.general_info.boat_level;
		// The house is still locked while the gang's boat level is below the house's required
		// level, so only the unlock requirement is shown.
		if (gangBoatLv < m_needGangLv){
			m_openLvTxt.show();
			m_openLvTxt.text=LanguageConfig.instance.getCommonString(1508,m_config.getNeedLv());
			m_descTxt.hide();
			m_levelTxt.hide();
			m_captainTxt.hide();
			m_noneCostTxt.hide();
		}else{
			m_levelTxt.show();
			GangHouseLvConfigData curLvData=ConfigDataManagerCenter.getGangHouseConfig(m_houseid,lv);
			GangHouseLvConfigData nextHouse=ConfigDataManagerCenter.getGangHouseConfig(m_houseid,lv+1);
			m_descTxt.text=curLvData.getDesc();
			m_descTxt.show();

			int m_captainID = AppCC.instance.gangController.getCaptainID();
			ClientGangMemberInfo mem = AppCC.instance.gangController.getGangMember(GameCommonInfo.MY_UID);
			// Captain and big captain jobs get the enabled upgrade button. Other members see the
			// captain text and the cost instead.
			if(mem.job == kGangJobType.GangJobType_Captain || mem.job ==kGangJobType.kGangJobBigCaptain){
				m_captainTxt.hide();
				m_noneCostTxt.hide();
				m_btnUpgrade.show();
				m_btnUpgrade.isEnabled = true;
			}else{
				m_captainTxt.show();
				m_noneCostTxt.show();
				m_btnUpgrade.hide();
			}

			int fund=0;
			// At the top level there is no next-level data, so the current level is reused. The
			// cost can still be read, and the id comparison below then matches.
			if(nextHouse==null)nextHouse=ConfigDataManagerCenter.getGangHouseConfig(m_houseid,lv);
			fund=nextHouse.getNeedGangGold();
			m_noneCostTxt.m_label.text="x"+fund;
			m_noneCostTxt.m_label.setOrignalColor();
			m_btnUpgrade.m_userLabel.text=fund+"";
			m_btnUpgrade.m_userLabel.setOrignalColor();
			int tfund = info.fund;
			m_btnUpgrade.buttonKey="ok";	
			bool isNeedOpenHouse = false;
			// When the next level exceeds the boat level (for example, next level 5 with boat
			// level 4), only the captain id sees the button, and it is disabled. isNeedOpenHouse
			// keeps the later branch from re-enabling it.
			if(nextHouse.getLevel()>gangBoatLv){
				if(m_captainID == GameCommonInfo.MY_UID){
					m_btnUpgrade.show();
					m_btnUpgrade.isEnabled=false;
					isNeedOpenHouse = true;
				}else{
					m_btnUpgrade.hide();
				}
				m_openLvTxt.show();
				m_openLvTxt.text=LanguageConfig.instance.getCommonString(1829,nextHouse.getLevel());
			}
			// Matching ids mean max level: the button is relabelled and disabled regardless of
			// funds.
			if(nextHouse.getId()==curLvData.getId()){
				m_btnUpgrade.isEnabled=false;
				m_btnUpgrade.m_imageLabel.text=LanguageConfig.instance.getCommonString(165);
				m_btnUpgrade.show();
				m_btnUpgrade.isEnabled=false;
				m_noneCostTxt.hide();
				m_captainTxt.hide();
			}else{
				if(!isNeedOpenHouse){
					m_btnUpgrade.isEnabled=true;
				}
				m_btnUpgrade.m_imageLabel.text=LanguageConfig.instance.getCommonString(1359);
				// Funds short of the cost disable the button even for captains, mark it "no" and
				// flash both cost labels. For example, a fund of 300 against a cost of 500.
				if (tfund < fund){
					m_btnUpgrade.isEnabled=false;
					m_btnUpgrade.buttonKey="no";		
					m_btnUpgrade.m_userLabel.startErrorFlash();
					m_noneCostTxt.m_label.startErrorFlash();
				}
			}
		}
	}

	public void onUIButtonWrapperClick (IUIButtonWrapper wrapper){
		if (wrapper.Equals(m_btnUpgrade)){
			ApplicationFacade.getInstance().SendNotification("UPGRADE_GANG_HOUSE_DO", m_houseid);
		}
	}

	public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper){}

	public void onUIButtonWrapperPress (IUIButtonWrapper wrapper,bool pressed){}
}
}
