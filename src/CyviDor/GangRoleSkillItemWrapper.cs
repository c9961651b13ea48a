/*
 * Shows one gang role skill: its current level, the attribute value with the next level's gain,
 * the coin and gang-contribution cost, and an upgrade button. setDetails stores the config so
 * updateDetails can redraw it later, for example after resources change, and calls reset first to
 * hide the optional parts. Whether the button shows, is enabled, and carries image-label param 1
 * or 0 depends on the tech house level, on whether a next level exists, and on the player's
 * contribution and coin. The button's param holds the skill id; this class's own click handlers do
 * nothing.
 */
namespace CyviDor
{
	public class GangRoleSkillItemWrapper : UIParamWrapper,IUIButtonWrapperEventListener
	{
		public UILabelWrapper m_nameTxt;
		public UISpriteWrapper m_bgSp;
		public UISpriteWrapper m_iconSP;
		public UILabelWrapper m_lvTxt;
		public TextFieldWrapper m_attrTxt;
		public UIImageButtonWrapper m_btnSure;
		public UILabelWrapper m_fullTxt;
		public UILabelWrapper m_needTxt;
		public UIWrapper m_needContain;
		public TextFieldWrapper m_coinTxt;//银两
		public TextFieldWrapper m_attr30Txt;//家族功勋
		
		
		/// <summary>
		/// The last config passed to setDetails; it stays null until then, and updateDetails does
		/// nothing while it is null.
		/// </summary>
		private GangRoleSkillConfigData m_skillConfig;
		
		protected override void onDispose (bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_nameTxt,false,destroy,true);
			m_nameTxt=null;
			UIWrapperHelper.instance.dispose(m_bgSp,false,destroy,true);
			m_bgSp=null;
			UIWrapperHelper.instance.dispose(m_lvTxt,false,destroy,true);
			m_lvTxt=null;
			UIWrapperHelper.instance.dispose(m_iconSP,false,destroy,true);
			m_iconSP=null;
			UIWrapperHelper.instance.dispose(m_attrTxt,false,destroy,true);
			m_attrTxt=null;
			UIWrapperHelper.instance.dispose(m_needTxt,false,destroy,true);
			m_needTxt=null;
			UIWrapperHelper.instance.dispose(m_fullTxt,false,destroy,true);
			m_fullTxt=null;
			UIWrapperHelper.instance.dispose(m_coinTxt,false,destroy,true);
			m_coinTxt=null;
			UIWrapperHelper.instance.dispose(m_attr30Txt,false,destroy,true);
			m_attr30Txt=null;
			UIWrapperHelper.instance.dispose(m_needContain,false,destroy,true);
			m_needContain=null;
			UIWrapperHelper.instance.dispose(m_btnSure,false,destroy,true);
			m_btnSure=null;
		}
		
		protected override void onInitWrapper ()
		{
			base.onInitWrapper();
		}
				
		protected override void onWrapperInitialized ()
		{
			base.onWrapperInitialized();
		}
		public void reset()
		{
			m_needContain.hide();
			m_btnSure.hide();
			m_fullTxt.hide();
			m_needTxt.hide();
			// The button starts disabled so that only the branches below can enable it.
			m_btnSure.isEnabled=false;
		}
		
		public void updateDetails()
		{
			if(m_skillConfig!=null)
			{
				setDetails(m_skillConfig);
			}
		}
		
		public void setDetails(GangRoleSkillConfigData config)
		{
			m_skillConfig=config;
			reset();
			m_iconSP.spriteName=StringUtils.combine("icon_gang_",config.getIcon());
			m_nameTxt.text=config.getName();
			RoleData roleData=AppCC.instance.myPlayerController.getRoleData();
			int curLv=roleData.getGangRoleSkillLv(config.getId());//当前等级
			int nextLv=curLv+1;
			GangRoleSkillLvConfigData curCfg=ConfigDataManagerCenter.getGangRoleSkillConfig(config.getId(),curLv);
			GangRoleSkillLvConfigData nextCfg=ConfigDataManagerCenter.getGangRoleSkillConfig(config.getId(),nextLv);
			// A missing next-level config means max level. nextCfg then equals curCfg, which the
			// nextCfg!=curCfg check later relies on.
			if(nextCfg==null)
			{
				nextCfg=curCfg;
			}
			m_lvTxt.text=LanguageConfig.instance.getCommonString(873,curLv);
			
			int attrID=config.getAddType();
			string attrName=ConfigDataManagerCenter.getPkAttriName(attrID);
			int srcVal=0;
			int nextVal=0;
			if(curCfg!=null)
			{
				srcVal=curCfg.getAddAttri().m_value;
			}
			if(nextCfg!=null)
			{
				nextVal=nextCfg.getAddAttri().m_value;
			}
			string resName=StringUtils.combine("icon_pkAttr_",attrID);
			m_attrTxt.m_SP.spriteName=resName;
			string color=UIUtility.getNorAttriColor();
			// For example, current 100 and next 120 give diff 20, shown as current plus addon. At
			// max level diff is 0, and only the current value shows, in the normal color.
			int diff=nextVal-srcVal;
			if(diff>0)
			{
				m_attrTxt.m_content.text=UIUtility.getCurAndAddonStr(srcVal,diff);
			}
			else
			{
				m_attrTxt.m_content.text=ConfigDataUtility.getColorText(srcVal.ToString(),color);
			}
			
			//判断消耗
			int bangGong=roleData.getBangGong();
			long coin=roleData.getCoin();
			KeyValueVO  comsume=nextCfg.getConsume();
			// The consume entry expands to a list; only the coin and GangContribute amounts are
			// read, and a missing one stays 0.
			System.Collections.Generic.List<KeyValueVO> values=ConsumeUtility.getComsumeList(comsume.m_key,comsume.m_value);
			int needBangGong=0;
			int needCoin=0;
			m_attr30Txt.m_label.text=needBangGong.ToString();
			foreach(KeyValueVO  kv in values)
			{
				if(kv.m_key==(int)com.bridano.v2.enm.kValueType.enmValueType_Coin){
					needCoin=kv.m_value;
				}else if(kv.m_key==(int)com.bridano.v2.enm.kValueType.enmValueType_GangContribute){
					needBangGong=kv.m_value;
				}
			}
			m_attr30Txt.m_label.text=needBangGong.ToString();
			m_coinTxt.m_label.text=needCoin.ToString();
			
			int houseNeed=nextCfg.getHouseNeed();
			m_needTxt.text=LanguageConfig.instance.getCommonString(1544,houseNeed);
			// Defaults to 1, the direct-upgrade mode; only the coin-short case below sets 0.
			m_btnSure.m_imageLabel.setParam(1);//1点击会直接升级 0会弹出兑换窗口
			
			int cblv=AppCC.instance.gangController.getHouseLv(GangHouseConfigData.HOUSE_TECH);	
			// Below the required tech house level, only the requirement text shows, and the button
			// stays hidden and disabled.
			if(cblv<houseNeed)
			{
				m_needTxt.show();
			}
			else if(nextCfg!=curCfg)
			{
				m_needContain.show();
				m_btnSure.show();
				if(bangGong<needBangGong)
				{
					m_attr30Txt.m_label.startErrorFlash();
				}
				else
				{
					m_attr30Txt.m_label.setOrignalColor();
				}
				if(coin<needCoin)
				{
					m_coinTxt.m_label.startErrorFlash();
				}
				else
				{
					m_coinTxt.m_label.setOrignalColor();
				}
				
				m_btnSure.isEnabled=false;
				// For example, with coin 500 of 800 needed and contribution 100 of 50, the button
				// is enabled with param 0. With enough coin but too little contribution, it stays
				// disabled.
				if(bangGong>=needBangGong&&coin>=needCoin)
				{
					m_btnSure.isEnabled=true;
				}
				if(coin<needCoin)
				{
					m_btnSure.m_imageLabel.setParam(0);//1点击会直接升级 0会弹出兑换窗口
					m_btnSure.isEnabled=true;
				}
			}
			else
			{
				// At max level the cost area stays visible, but the button is hidden and the full
				// label is shown.
				m_fullTxt.show();
				m_needContain.show();
				m_btnSure.hide();
			}
			
			// The skill id is set on the button in every branch, for whatever listener handles the
			// click.
			m_btnSure.setParam(config.getId());
		}
		
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
		}
		
		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
		}
		
		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
