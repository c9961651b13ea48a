/*
 * Shows one weapon-buff entry: its icon, level text, description and an exp bar filling toward a
 * bless value. setDetails stores the config as the param, so updateDetails can redraw the same
 * entry later and does nothing while no config is set. A buff with no item info is drawn grey and
 * uses level 1 configs with zero exp; otherwise the info's level and luck are used.
 */
using UnityEngine;

namespace CyviDor
{
	class WeaponBuffItemWrapper  : UIParamWrapper 
	{
		public UISpriteWrapper m_iconSP;
		public UILabelWrapper m_levelLabel;
		public UILabelWrapper m_descLabel;
		public UIProgressBarWrapper PB_Exp;
		public UISpriteWrapper m_selectSp;
		
		public WeaponBuffItemWrapper() : base()
		{
		}
		
		//方法IUIWrapperInitable.onInitWrapper实现
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
		}
		
		//UIWrapper.onDispose方法重写
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			//卸载的时候才进行DISPOSE操作
			UIWrapperHelper.instance.dispose(m_iconSP , false , destroy, true);
			m_iconSP = null;
			
			UIWrapperHelper.instance.dispose(m_levelLabel , false , destroy, true);
			m_levelLabel = null;
			
			UIWrapperHelper.instance.dispose(m_descLabel , false , destroy, true);
			m_descLabel = null;
			
			UIWrapperHelper.instance.dispose(PB_Exp , false , destroy , true);
			PB_Exp = null;
			
			UIWrapperHelper.instance.dispose(m_selectSp , false , destroy, true);
			m_selectSp = null;
		}
		
		public void reset()
		{
		}
		
		public void updateDetails()
		{
			if( getParam() == null )
			{
				return ;
			}
			
			WeaponBuffConfigData config = (WeaponBuffConfigData)getParam();
			setDetails(config);
		}
		
		public void setDetails(WeaponBuffConfigData config)
		{
			reset();
			// The config is kept as the param so updateDetails can redraw this entry without it
			// being passed again.
			setParam(config);
			com.bridano.v2.item.ClientWeaponBuff info = AppCC.instance.itemController.getWeaponBuffInfo(config.getId());

			m_iconSP.spriteName = StringUtils.combine("weapon-buff" , config.getIcon() );
			
			m_iconSP.snap();
			
			int curExp = 0;
			int bless = 0;
			WeaponBuffLvTemplete4ConfigData templete4 = null;
			WeaponBuffLvConfigData lvConfig = null;
			// No item info for this buff means it is not active: grey icon, level 1 configs and 0
			// exp.
			if( info == null )
			{
				UIUtility.grayColorUISprite(m_iconSP);	//置灰色;
				m_levelLabel.text = LanguageConfig.instance.getCommonString(510 );			//未激活
				templete4 = WeaponBuffLvTemplete4ConfigData.getConfig(config.getTemplete() , 1);
				lvConfig = WeaponBuffLvConfigData.getWeaponBuffLvConfigBy(config.getId() , 1 , 1 , 1 );
			}
			else
			{
				m_levelLabel.text = LanguageConfig.instance.getCommonString(873 , info.level );			//1级
				UIUtility.recoverColorUISprite(m_iconSP);
				templete4 = WeaponBuffLvTemplete4ConfigData.getConfig(config.getTemplete() , info.level);
				curExp = info.luck;
				lvConfig = WeaponBuffLvConfigData.getWeaponBuffLvConfigBy(config.getId() , info.level , 1 , 1);
			}
			
			bless = templete4.getBless();
			// The bar runs from 0 to bless and the label shows "current/bless", so luck 30 with
			// bless 100 reads "30/100".
			PB_Exp.setValue(curExp , 0 , bless , false );
			PB_Exp.setLableText(curExp.ToString() + "/" + bless.ToString());	
			m_descLabel.text = lvConfig.getDesc();
		}
	}
}
