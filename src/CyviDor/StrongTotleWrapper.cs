/*
 * Fills a power summary: the player's PK power against the suggested power for their level, a
 * grade sprite and a score per property. onInitWrapper gives each info field a property id parsed
 * from its object name, and setDetails reads that id back to fetch each score.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class StrongTotleWrapper  : UIWrapper 
	{
		public TextFieldWrapper m_suggestTxt;
		public TextFieldWrapper m_myTxt;
		public TextFieldWrapper m_pingJiaTxt;
		public List<TextFieldWrapper> m_infoList;

		private bool m_bInit;

		public StrongTotleWrapper() : base()
		{
		}
		
		//UIWrapper.onDispose方法重写
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			//卸载的时候才进行DISPOSE操作
			UIWrapperHelper.instance.dispose(m_suggestTxt , false , destroy, true);
			m_suggestTxt = null;
			
			UIWrapperHelper.instance.dispose(m_myTxt , false , destroy, true);
			m_myTxt = null;
			
			UIWrapperHelper.instance.dispose(m_pingJiaTxt , false , destroy, true);
			m_pingJiaTxt = null;
			
			UIWrapperHelper.instance.dispose(m_infoList , false , destroy, true);
			m_infoList = null;
		}
		
		//方法IUIWrapperInitable.onInitWrapper实现
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			
			//从对象名称中解析出属性ID;
			foreach( TextFieldWrapper wrapper in m_infoList)
			{
				// Object names must be "Info" followed by an integer, so "Info12" yields 12; any
				// other name makes Substring or int.Parse throw.
				string idText = wrapper.name.Substring("Info".Length );
				int property = int.Parse(idText);
				wrapper.setParam(property);
			}

			m_bInit = false;
		}
		
		//方法IUIWrapperInitable.onWrapperInitialized实现
		protected override void onWrapperInitialized()
		{
			base.onWrapperInitialized();
		}
		
		public void reset()
		{
			foreach(TextFieldWrapper wrapper in m_infoList)
			{
				wrapper.m_content.text = string.Empty;
			}
		}
		
		public void setDetails()
		{
			RoleData data = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			int level = data.getLevel();
			JianCeComputeConfigData config = ConfigDataManagerCenter.getInstance().getData(193 , level ) as JianCeComputeConfigData;
			int suggestPower = config.getSuggestPower();
			
			int mypower = data.getPKPower();
			m_myTxt.m_content.text = mypower.ToString();
			m_suggestTxt.m_content.text = suggestPower.ToString();
			
			//评级
			int rank = config.getPingJi(mypower);
			m_pingJiaTxt.m_SP.spriteName = StringUtils.combine("wanted_" , rank);

			foreach( TextFieldWrapper wrapper in m_infoList )
			{
				int propertyID = (int)wrapper.getParam();
				int value = JianCeVO.getScoreBy(propertyID);
				// Each score is formatted through common string 967.
				wrapper.m_content.text = LanguageConfig.instance.getCommonString(967 , value);		//分;
			}
		}
	}
}
