/*
 * One row of the daily activity list, filled from a HuoDongConfigData. setDetails first clears the
 * row with reset, because rows are reused for other configs, then fills the icon, name and use-for
 * lines and stores the config as the button param. If the player has the config's system open, it
 * shows the function button and the left-count; otherwise it shows the not-open text.
 * HuoDongWrapper calls updateLeftCount again later to refresh the count and the notice sprite. Its
 * result tells whether TopView reported the system's limit as reached.
 */
namespace CyviDor
{
	using UnityEngine;
	using System.Collections.Generic;

	internal class HuoDongItemWrapper : UIImageButtonWrapper 
	{
		public UISpriteWrapper 	m_bgSP;
		public UISpriteWrapper	m_iconSP;
		public UIImageButtonWrapper m_btnFun;
		public UILabelWrapper 	m_nameTxt;
		public TextFieldWrapper	m_countTxt;
		public UILabelWrapper 	m_notOpenTxt;
		public List<TextFieldWrapper>	m_useForList;

		/// <summary>
		/// Set by setDetails and read by updateLeftCount and HuoDongWrapper.getItemBySystemID;
		/// while it is null, updateLeftCount returns false and the system lookup skips this row.
		/// </summary>
		[HideInInspector]
		public HuoDongConfigData m_config;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_bgSP,false,destroy);
			m_bgSP=null;
			UIWrapperHelper.instance.dispose(m_iconSP,false,destroy);
			m_iconSP = null;
			UIWrapperHelper.instance.dispose(m_btnFun,false,destroy);
			m_btnFun = null;
			UIWrapperHelper.instance.dispose(m_nameTxt,false,destroy);
			m_nameTxt = null;
			UIWrapperHelper.instance.dispose(m_countTxt,false,destroy);
			m_countTxt = null;
			UIWrapperHelper.instance.dispose(m_notOpenTxt,false,destroy);
			m_notOpenTxt = null;
			UIWrapperHelper.instance.dispose(m_useForList,false,destroy);
			m_useForList = null;
			m_config = null;
		}
		
		protected override void onInitWrapperCreate()
		{
			base.onInitWrapperCreate();
		}
		
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
		}

		/// <summary>
		/// Hides every optional part so that setDetails only has to show what applies to the new
		/// config.
		/// </summary>
		public void reset()
		{
			m_notOpenTxt.hide();
			m_btnFun.hide();
			m_countTxt.hide();
			m_userLabel.hide();
			foreach(TextFieldWrapper item in m_useForList)
			{
				item.hide();
			}

            m_btnFun.m_noticeSP.hide();
		}

		public void setDetails(HuoDongConfigData config)
		{
			reset();
			m_config = config;
			bool opened=AppCC.instance.myPlayerController.isSysOpen(config.getSys());

            m_iconSP.spriteName = config.getIcon();
			m_iconSP.snap();
			m_nameTxt.text= config.getName();

			// The config becomes this row's click param: HuoDongWrapper casts getParam back to
			// HuoDongConfigData on a "huodong" click and in setCheck.
			base.setParam(config);

			int i=0;
			List<string> tmpList=config.getuserFor();
			foreach(string item in tmpList)
			{
				// Extra strings are dropped; for example, 4 use-for strings with 3 labels show
				// only the first 3.
				if(i>=m_useForList.Count)
					break;

				TextFieldWrapper tmpWrapper = m_useForList[i];
				tmpWrapper.m_label.text = item;
				tmpWrapper.show();

				i++;
			}
			if(!opened)
			{
				m_notOpenTxt.show();
				m_notOpenTxt.text = config.getNotOpenDesc();
			}
			else
			{
				m_btnFun.show();
				// The button param is the path id, which HuoDongWrapper sends with
				// TRY_FIND_PATH_BY_PATHID on a "path" click.
				m_btnFun.setParam(config.getPathID());
				updateLeftCount();
			}
		}
		
		public bool updateLeftCount()
		{
			if(m_config==null || m_config.isOpen() == false)
				return false;

			bool opened=AppCC.instance.myPlayerController.isSysOpen(m_config.getSys());
			if(opened == false)
                return false;

			int sys=m_config.getSys();
			// Starts at -1; if setSystemLeftCount leaves it negative, the inherited user label is
			// shown instead of the count text.
			int count=-1;
			bool reachMax=TopView.setSystemLeftCount(sys,ref count);

			if(count>=0)
			{
				m_countTxt.show();
				m_countTxt.m_content.text = LanguageConfig.instance.getCommonString(557,count);
			}
			else
			{
				m_userLabel.show();
			}

            // 大逃杀处理
            m_btnFun.m_noticeSP.hide();
            if(sys == 193)
            {
                List<com.bridano.v2.mail.ClientMailInfo> list = AppCC.instance.mailController.getMailListBy(28);
                if (list.Count > 0)
                {
                    m_btnFun.m_noticeSP.show();
                }
            }

			return reachMax;
		}
	}
}
