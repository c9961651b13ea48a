/*
 * Shows the ranking rewards of the opening-event panel, one category at a time. onInitWrapper
 * reads the category list from type config 222 (K_RANK) and labels one toggle per category. It
 * files every table 221 row under its category, builds a fixed pool of 15 reward items and writes
 * the overall date range. reset followed by defaultSelect shows the level-rank category. A toggle
 * click calls setAward and setCheck for its category, and each path sends
 * "GET_KAI_FU_RANK_NAME_DO" with it. m_rankType holds the category on screen and gates
 * updateGetPersonName, which fills in holder names.
 */
using System;
using System.Collections.Generic;
using CyviDor;

namespace CyviDor
{
public class RankKaiFuWrapper : UIWrapper,IUIButtonWrapperEventListener
{

	public TextFieldWrapper m_timeTotleTxt;
	public TextFieldWrapper m_timeRankTxt;

	public UIScrollItemGridWrapper m_MyGrid;
	public UIScrollViewWrapper m_ScrollWrapper;

	protected List<AwardTempleteWrapper> m_mySelectList;
	public List<UIImageButtonWrapper> m_toggleList;
        
	/// <summary>
	/// Keyed by the category ids from the type config's param list, each list holding that
	/// category's table 221 rows in dictionary iteration order; setAward indexes it directly, so it
	/// needs a key that was added here.
	/// </summary>
	public Dictionary<int, List<KaiFuConfigData>> m_typeDic;
	/// <summary>
	/// Selected category; written by reset and setAward, compared in updateGetPersonName.
	/// </summary>
	private int m_rankType;

	protected override void onDispose(bool destroy)
	{
		base.onDispose(destroy);
       
		UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true); 
		m_MyGrid = null;
		UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
		m_ScrollWrapper = null;
		UIWrapperHelper.instance.dispose(m_toggleList, false, destroy, true);
		m_toggleList = null;
		UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
		m_mySelectList = null;
		UIWrapperHelper.instance.dispose(m_timeTotleTxt, false, destroy, true);
		m_timeTotleTxt = null;
		UIWrapperHelper.instance.dispose(m_timeRankTxt, false, destroy, true);
		m_timeRankTxt = null;
	}
        
	protected override void onInitWrapperCreate()
	{
        
	}
        
	/// <summary>
	/// Sets the category that defaultSelect then shows; it does not change the toggle highlights or
	/// the names.
	/// </summary>
	public void reset()
	{
		m_rankType = KaiFuConfigData.LEVEL_RANK;
		
		// Clears the per-category end-date text, which setAward writes again.
		m_timeRankTxt.m_content.text = string.Empty;
		
		resetList();
	}
	
	public void defaultSelect()
	{
		setAward(m_rankType);
		setCheck(m_rankType);
		updateGetPersonName(m_rankType);
		ApplicationFacade.getInstance().SendNotification("GET_KAI_FU_RANK_NAME_DO", m_rankType);
	}

	/// <summary>
	/// Shows the marker on the toggle whose stored category equals rankType and hides it on every
	/// other toggle.
	/// </summary>
	private void setCheck(int rankType)
	{
		foreach (UIImageButtonWrapper buttonWrapper in m_toggleList)
		{
			int type = (int) buttonWrapper.getParam();
			if (type == rankType)
			{
				buttonWrapper.m_noticeSP.show();
			}
			else
			{
				buttonWrapper.m_noticeSP.hide();
			}
		}
	}
	
	/// <summary>
	/// Deactivates every grid item and scrolls to the top; setAward then reactivates one item per
	/// shown row.
	/// </summary>
	private void resetList()
	{
		m_MyGrid.deactiveItems();
		m_ScrollWrapper.scrollToTop(true);
	}

	/// <summary>
	/// Fills the pooled items in row order, tracks the earliest start day and latest end day among
	/// the shown rows, and puts the resulting end date into text 1667.
	/// </summary>
	public void setAward(int rankType)
	{
		m_rankType = rankType;
		resetList();
		
		// Sentinels: any real start day below 999 replaces minDay; with an empty list they stay
		// 999 and 0.
		int minDay = 999;
		int maxDay = 0;
		
		List<KaiFuConfigData> list = m_typeDic[rankType];
		for (int i = 0; i < list.Count; i++)
		{
			// Rows past the 15 pooled items are not shown.
			if(i >= m_mySelectList.Count)
				break;
			
			KaiFuConfigData kaiFuConfigData = list[i];
			AwardTempleteWrapper item = m_mySelectList[i];
			item.setAward(kaiFuConfigData.getFirstDrop());
			item.m_titleTxt.text = kaiFuConfigData.getName();
			// Holder name starts empty; updateGetPersonName writes it.
			item.m_accepTxt.text = string.Empty;
			// Stored so updateGetPersonName can read the row back from the item.
			item.setParam(kaiFuConfigData);
           
			m_MyGrid.activeItemAt(i);
			
			if (kaiFuConfigData.getStartDay() < minDay)
			{
				minDay = kaiFuConfigData.getStartDay();
			}

			if (kaiFuConfigData.getEndDay() > maxDay)
			{
				maxDay = kaiFuConfigData.getEndDay();
			}
		}
		
		m_ScrollWrapper.scrollToTop(true);
		
		// Without role data the date text keeps what reset or the last call left.
		RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
		if(roleData == null)
			return;

		int startMsec = -1;
		int endMsec = -1;
        
		//开服时间
		int serverSecs = roleData.getServerStartTime();
		// Day numbers are 1-based. For start day 1, minSecs is 0, so the start equals the server
		// start time. For end day 3, maxSecs is 3*86400 = 259200, added to the value
		// getZeorDateSecs returns for that start time.
		int showDataZero = (int)UtilityFunction.getZeorDateSecs(serverSecs);
		int minSecs = (minDay - 1) * 3600 * 24;
		int maxSecs = maxDay * 3600 * 24;

		int minMsec = minSecs + serverSecs;
		int maxMsec = maxSecs + showDataZero;
            
		// Both values start at -1, so these checks always take the computed values.
		if (startMsec == -1 || minMsec < startMsec)
		{
			startMsec = minMsec;
		}

		if (endMsec == -1 || maxMsec > endMsec)
		{
			endMsec = maxMsec;
		}
            
            
		string startDate = GameFunction.getDataWithYMDHMS(startMsec, false);
		string endDate = GameFunction.getDataWithYMDHMS(endMsec, false);
		// Only the end date is passed to text 1667.
		m_timeRankTxt.m_content.text = LanguageConfig.instance.getCommonString(1667, endDate);
	}

	/// <summary>
	/// Ignores results for a category that is not on screen. For each visible item, it looks up the
	/// holder by the row's fun type and id. Items with no record get an empty name.
	/// </summary>
	public void updateGetPersonName(int funcType)
	{
		if(funcType != m_rankType)
			return;
		
		foreach (AwardTempleteWrapper item in m_mySelectList)
		{
			if(!item.visible)
				continue;
			
			KaiFuConfigData config = (KaiFuConfigData)item.getParam();
			com.bridano.v2.gmactivity.RushAwardInfo rushAwardInfo = AppCC.instance.mailController.getRushNameBy(config.getFunType(), config.getId());
			string name = string.Empty;
			if (rushAwardInfo != null)
			{
				name = GameFunction.getServerMergeName(rushAwardInfo.name, rushAwardInfo.charid);
			}
            
			item.m_accepTxt.text = name;
		}
	}
        
	/// <summary>
	/// Label string id is 1675 plus the category, e.g. category 2 gives string 1677.
	/// </summary>
	public static string getName(int functype)
	{
		int startIndex = 1675;
		int minDay = startIndex + functype;
		return LanguageConfig.instance.getCommonString(minDay);
	}

	protected override void onInitWrapper()
	{
		base.onInitWrapper();
        
		m_typeDic = new Dictionary<int, List<KaiFuConfigData>>();
		// With no type config, the method returns before wiring any toggle or creating any item.
		KaiFuTypeConfigData kaiFuTypeConfigData = CDMC.instance.getData(222, KaiFuTypeConfigData.K_RANK) as KaiFuTypeConfigData;
		if(kaiFuTypeConfigData == null)
			return;

		int index = 0;
		foreach (int type in kaiFuTypeConfigData.getParamList())
		{
			// Categories beyond the number of toggles get no button and no list, so their rows are
			// skipped below.
			if(index >= m_toggleList.Count)
				break;
			
			UIImageButtonWrapper button = m_toggleList[index];
			button.addListener(this);
			button.buttonKey = "toggle";
			button.setParam(type);
            
			string name = getName(type);
			button.m_imageLabel.text = name;
			
			button.m_noticeSP.hide();

			// Empty list per category, filled by the table 221 loop below.
			List<KaiFuConfigData> list = new List<KaiFuConfigData>();
			m_typeDic[type] = list;
			
			index++;
		}
        
		Dictionary<int, BaseConfigData> dataArray = ConfigDataManagerCenter.getInstance().getDataArray(221);
		if(dataArray == null)
			return;

		int minDay = 999;
		int maxDay = 0;
        
		foreach (KaiFuConfigData configData in dataArray.Values)
		{
			int functype = configData.getFunType();
			// Rows whose category got no list above are ignored, so the lookup below
			// always finds a list.
			if(!m_typeDic.ContainsKey(functype))
				continue;
			
			// The min and max here span all kept rows of every category, for the overall range
			// text.
			if (configData.getStartDay() < minDay)
			{
				minDay = configData.getStartDay();
			}

			if (configData.getEndDay() > maxDay)
			{
				maxDay = configData.getEndDay();
			}
			
			List<KaiFuConfigData> list = m_typeDic[functype];
			list.Add(configData);
		}

		m_mySelectList = new List<AwardTempleteWrapper>();
		// Fixed pool of 15 items, so at most 15 rows per category can be shown.
		for(int i = 0; i < 15; i ++)
		{
			AwardTempleteWrapper awardWrapper = null;
			UnityEngine.GameObject item = null;
			item = this.m_MyGrid.createItem();
			awardWrapper = item.GetComponent<AwardTempleteWrapper>();
			// Activated now; resetList deactivates them when a category is selected.
			this.m_MyGrid.activeItemAt(i);
			this.m_mySelectList.Add(awardWrapper);
		}
        
		//显示开服x天可以领取
		RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
		if(roleData == null)
			return;

		int startMsec = -1;
		int endMsec = -1;
        
		//开服时间
		int serverSecs = roleData.getServerStartTime();
		int showDataZero = (int)UtilityFunction.getZeorDateSecs(serverSecs);
		// Same day-to-seconds arithmetic as in setAward, over all categories.
		int minSecs = (minDay - 1) * 3600 * 24;
		int maxSecs = maxDay * 3600 * 24;

		int minMsec = minSecs + serverSecs;
		int maxMsec = maxSecs + showDataZero;
            
		if (startMsec == -1 || minMsec < startMsec)
		{
			startMsec = minMsec;
		}

		if (endMsec == -1 || maxMsec > endMsec)
		{
			endMsec = maxMsec;
		}
            
            
		//"{0}至{1}达成后领取奖励，8点重置"
		string startDate = GameFunction.getDataWithYMDHMS(startMsec, false);
		string endDate = GameFunction.getDataWithYMDHMS(endMsec, false);
		// Text 1630 takes both the start and the end date.
		m_timeTotleTxt.m_content.text = LanguageConfig.instance.getCommonString(1630, startDate,endDate);
	}
        
	/// <summary>
	/// Toggle click: reads the category stored on the button, then shows and highlights it. Unlike
	/// defaultSelect, it does not call updateGetPersonName itself.
	/// </summary>
	public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
	{
		if (wrapper.buttonKey.Equals("toggle"))
		{
			int rankType = (int) ((IUIParamWrapper) wrapper).getParam();
			setAward(rankType);
			setCheck(rankType);
			ApplicationFacade.getInstance().SendNotification("GET_KAI_FU_RANK_NAME_DO", m_rankType);
		}
	}
        
	public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
	{
		
	}
        
	public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
	{
		
	}
}
}
