/*
 * Fills a tooltip panel for one boat talent, based on the player's current level in that talent.
 * setDetails first clears the text labels through reset. It then reads the level from the item
 * controller and looks up the config rows for that level and the next one. When a next-level row
 * exists, it fills the upgrade text and a requirement line and sizes the background to
 * NOT_FULL_HEIGHT. Otherwise it shows m_fullTxt and uses FULL_HEIGHT. onDispose releases every
 * label and sprite wrapper, and the button-listener methods do nothing.
 */
using UnityEngine;

namespace CyviDor
{
	public class BoatTalantTipsWrapper : UIWrapper, global::IUIButtonWrapperEventListener
	{
		public global::UILabelWrapper m_nameTxt = null;
		
		public global::UILabelWrapper m_descTxt = null;

		public global::UILabelWrapper m_levelTxt = null;
		
		public global::UILabelWrapper m_curTxt = null;
		
		public global::UILabelWrapper m_nextTxt = null;
		
		public global::UILabelWrapper m_errorTxt = null;
		
		public global::UILabelWrapper m_fullTxt = null;

		public global::UISpriteWrapper m_iconSp = null;
		
		public global::UISpriteWrapper m_bgSp = null;
		
		public global::UISpriteWrapper m_clickBgSp = null;
		
		/// <summary>
		/// Background height used when a next level exists; with the defaults the panel is 330 -
		/// 280 = 50 units taller than in the no-next-level case.
		/// </summary>
		public int NOT_FULL_HEIGHT = 330;
		
		public int FULL_HEIGHT = 280;
		
		private int m_talantid = 0;

		public BoatTalantTipsWrapper()
			: base()
		{
		}

		/// <summary>
		/// Base disposal runs first, then each wrapper is disposed with the same flags and its
		/// field set to null, so the panel keeps no reference to a released wrapper.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			global::UIWrapperHelper.instance.dispose(m_clickBgSp, false, destroy, true);
			m_clickBgSp = null;
			
			global::UIWrapperHelper.instance.dispose(m_bgSp, false, destroy, true);
			m_bgSp = null;
			
			global::UIWrapperHelper.instance.dispose(m_fullTxt, false, destroy, true);
			m_fullTxt = null;
			
			global::UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy, true);
			m_nameTxt = null;
			
			global::UIWrapperHelper.instance.dispose(m_errorTxt, false, destroy, true);
			m_errorTxt = null;
			
			global::UIWrapperHelper.instance.dispose(m_curTxt, false, destroy, true);
			m_curTxt = null;
			
			global::UIWrapperHelper.instance.dispose(m_nextTxt, false, destroy, true);
			m_nextTxt = null;
			
			global::UIWrapperHelper.instance.dispose(m_descTxt, false, destroy, true);
			m_descTxt = null;
			
			global::UIWrapperHelper.instance.dispose(m_levelTxt, false, destroy, true);
			m_levelTxt = null;
			
			global::UIWrapperHelper.instance.dispose(m_iconSp, false, destroy, true);
			m_iconSp = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
		}

		/// <summary>
		/// Only these five labels are cleared because setDetails always overwrites the name, icon
		/// and level itself.
		/// </summary>
		public void reset()
		{
			m_curTxt.text = string.Empty;
			m_nextTxt.text = string.Empty;
			m_errorTxt.text = string.Empty;
			m_fullTxt.text = string.Empty;
			m_descTxt.text = string.Empty;
		}

		public void setDetails(int talantid)
		{
			// Clearing first means that when curConfig is null, the current and description labels
			// stay empty instead of keeping the previous talent's text.
			reset();
			
			m_talantid = talantid;
			
			int curLevel = AppCC.instance.itemController.getBoatTalantLevel(talantid);
			
			BoatTalantConfigData curConfig = ConfigDataManagerCenter.getBoatTalantConfigByLevel(curLevel, talantid);
			// The next level is looked up as curLevel + 1 (for example, level 3 looks up 4); a
			// null result selects the else branch below.
			BoatTalantConfigData nextConfig = ConfigDataManagerCenter.getBoatTalantConfigByLevel(curLevel + 1, talantid);
			
			m_nameTxt.text = ConfigDataManagerCenter.getTalantName(talantid);
			m_iconSp.spriteName = StringUtils.combine("spe", talantid);
			m_levelTxt.text = LanguageConfig.instance.getCommonString(873, curLevel);
			
			if (curConfig != null)
			{
				m_curTxt.text = curConfig.getDesc();
				
				m_descTxt.text = curConfig.getIntro();
			}
			
			if (nextConfig != null)
			{
				m_nextTxt.show();
				
				m_fullTxt.hide();
				
				m_nextTxt.text = nextConfig.getDesc();
				
				// The requirement line comes from a chain of lookups: the next-level row gives an
				// activation id, the activation row gives a boat id and level, and the boat model
				// row gives the name passed with that level into string 1946.
				int activeID = nextConfig.getBoatActiveID();
				
				BoatActiveConfigData cfg = CDMC.instance.getData(244, activeID) as BoatActiveConfigData;
				
				int boatID = cfg.getBoatID();
				int level = cfg.getLevel();
				
				BoatModelConfigData modelCfg = CDMC.instance.getData(133, boatID) as BoatModelConfigData;
				
				m_errorTxt.text = LanguageConfig.instance.getCommonString(1946, modelCfg.getName(), level);
				
				m_bgSp.height = NOT_FULL_HEIGHT;
			}
			else
			{
				// With no next-level row, the next-level label gives way to m_fullTxt and its
				// fixed common string.
				m_nextTxt.hide();
				
				m_fullTxt.show();
				
				m_fullTxt.text = LanguageConfig.instance.getCommonString(1947);
				
				m_bgSp.height = FULL_HEIGHT;
			}
		}

		public void onUIButtonWrapperClick (global::IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperDoubleClick (global::IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress (global::IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
