/*
 * Drives a pet-strengthening panel: a scrolling grid of pet entries grouped by attribute type,
 * rank tabs, attribute readouts, a rendered pet model and acquisition-path buttons.
 * onInitWrapperCreate builds one grid template per type taken from a const config value list, and
 * registers this object as listener on the bag hooks, rank hooks and path buttons. onInitWrapper
 * collects the pet configs whose pet type is 1. setList resets state, fills the templates while
 * m_bInit is false, then selects the item on the first bag hook. Selecting an item syncs the
 * highlight across every bag hook and calls setPetDetails, which fills the rank hooks and shows
 * rank 4 by default. setRankTypeDetails shows path buttons for rank 1 and a description text for
 * every other rank.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
public class NPetStrongWrapper : UIWrapper , IUIButtonWrapperEventListener , IButtonHookWrapperEventListenr
{
	public UIImageButtonWrapper m_btnClose;
	//滚动组件相关
	public UIScrollItemGridWrapper m_MyGrid;
	public UIScrollViewWrapper m_ScrollWrapper;
	protected List<NPetExchangeTemplete> m_mySelectList;
	/// <summary>
	/// Flat list of the bag hooks from all templates, in template order; setList reads index 0, so
	/// that is the first hook of the first type's template.
	/// </summary>
	protected List<ButtonHookWrapper> m_hookList;			//包括左边和右边的itemwrapper;
	
	//信息相关
	public UIWrapper m_infoCon;
	public TextFieldWrapper m_nameTxt;
	public List<TextFieldWrapper> m_attrList;
	public UIWrapper m_pathCon;
	public List<UIImageButtonWrapper> m_pathList;
	public TextFieldWrapper m_descPathTxt;		//无法获取途径时，需要的描写;
	
	//进阶相关
	public UIWrapper m_bottomCon;
	/// <summary>
	/// Each hook's param holds its rank, numbered from 1 in list order by onInitWrapperCreate;
	/// setRankTypeDetails highlights by matching that param.
	/// </summary>
	public List<ButtonHookWrapper> m_rankPetList;		//宠物各阶段
	public UIWrapper m_petContain;					//宠物模型容器
	/// <summary>
	/// Its param holds the model id currently rendered, so setRankTypeDetails can skip re-rendering
	/// an unchanged model.
	/// </summary>
	public UIRenderHookWrapper m_petAvatar;			//宠物模型

	private Dictionary<int , BaseConfigData> m_dic;
	private List<NPetConfigData> m_petConfigList;
	private bool m_bInit;				//列表状态已经就绪了;
	
	/// <summary>
	/// Item id of the pet currently shown, read back by setRankTypeDetails when only the rank tab
	/// changes.
	/// </summary>
	private int m_curItemID;
	/// <summary>
	/// Lets onClickHookWrapper ignore clicks on the rank tab that is already shown.
	/// </summary>
	private int m_curRankType;					//当前宠物所在的阶位;
	
	/// <summary>
	/// Path ids filled by setPathData and turned into buttons by setPathState.
	/// </summary>
	private List<int> m_realPathList;		//真实可用的列表;
	private List<PathConfigData> m_singleOpenCopyBagID;
	
    private List<int> m_typeList;
    /// <summary>
    /// Preview item reused across calls; it is created on first use and its fields are overwritten
    /// each time.
    /// </summary>
    private com.bridano.v2.item.ClientItem info;

	public NPetStrongWrapper() : base()
	{
	}
	
	//UIWrapper.onDispose方法重写
	protected override void onDispose(bool destroy)
	{
		// Base cleanup runs first, then each child widget and list is disposed and its reference
		// cleared.
		base.onDispose(destroy);
		//卸载的时候才进行DISPOSE操作
		UIWrapperHelper.instance.dispose(m_petContain,false , destroy, true);
		m_petContain = null;
		
		UIWrapperHelper.instance.dispose(m_petAvatar,false , destroy, true);
		m_petAvatar = null;
		
		UIWrapperHelper.instance.dispose(m_rankPetList,false , destroy, true);
		m_rankPetList = null;
		
		UIWrapperHelper.instance.dispose(m_mySelectList,false , destroy, true);
		m_mySelectList = null;
		
		UIWrapperHelper.instance.dispose(m_hookList,false , destroy, true);
		m_hookList = null;
		
		UIWrapperHelper.instance.dispose(m_attrList,false , destroy, true);
		m_pathList = null;
		
		UIWrapperHelper.instance.dispose(m_pathList , false , destroy , true);
		m_pathList = null;
		
		UIWrapperHelper.instance.dispose(m_infoCon, false , destroy, true);
		m_infoCon = null;
		
		UIWrapperHelper.instance.dispose(m_nameTxt , false , destroy, true);
		m_nameTxt = null;
		
		UIWrapperHelper.instance.dispose(m_bottomCon, false , destroy, true);
		m_bottomCon = null;
		
		UIWrapperHelper.instance.dispose(m_pathCon , false , destroy, true);
		m_pathCon = null;		
		
		UIWrapperHelper.instance.dispose(m_btnClose , false , destroy, true);
		m_btnClose = null;
		
		UIWrapperHelper.instance.dispose(m_MyGrid , false , destroy, true);
		m_MyGrid = null;
		
		UIWrapperHelper.instance.dispose(m_ScrollWrapper , false , destroy, true);
		m_ScrollWrapper = null;
		
		UIWrapperHelper.instance.dispose(m_descPathTxt, false , destroy , true);
		m_descPathTxt = null;
	}
	
	public void releaseAvatar()
	{
		// The param is checked for null first, because unboxing a null param to int would throw;
		// only positive model ids are passed on.
		if( m_petAvatar.getParam() != null )
		{
			int modelID = (int)m_petAvatar.getParam();
			if( modelID > 0)
			{
				AppCC.instance.textureRenderApplicationController().trySetRenderTextureByModelID(modelID , m_petAvatar , 917);
			}
		}
	}
	
	//UIWrapper.onInitWrapperCreate方法重写
	protected override void onInitWrapperCreate()
	{
		// Existing lists are kept, so a repeated create call appends to them.
		if(m_mySelectList == null)
		{
			m_mySelectList = new List<NPetExchangeTemplete>();
		}
		if( m_hookList == null )
		{
			m_hookList = new List<ButtonHookWrapper>();
		}

		ConstConfigData config = ConfigDataManagerCenter.getConstConfig(69);
		// Without this const config the method returns early, so no grid items or listeners are
		// set up and the two path lists stay unassigned on a first run.
		if( config == null )
		{
			return ;
		}

		m_typeList = config.getValueList();		//宠物属性类型;

		//创建对象;
		for(int i = 0; i < m_typeList.Count ; i++)
		{
			int petType = m_typeList[i];
			NPetExchangeTemplete wrapper = null;
			GameObject itemObj = null;
			// Template i is created for m_typeList[i]; createitem later relies on this same index
			// pairing.
			itemObj = m_MyGrid.createItem();
			wrapper = itemObj.GetComponent<NPetExchangeTemplete>();
			wrapper.setAttrType(petType);
			m_mySelectList.Add(wrapper);
			
			foreach(ButtonHookWrapper hook in wrapper.m_bagList)
			{
				hook.addListener(this );
				// onClickHookWrapper routes on this key.
				hook.buttonKey = "bagitem";
				hook.m_selectFilter.hide();
				hook.m_dragHookWrapper.setParam(hook.m_dragHookWrapper.y);
				m_hookList.Add(hook);
			}
		}
		
		// Rank params start at 1, so the third rank hook carries 3.
		int rankType = 1;
		foreach(ButtonHookWrapper hook in m_rankPetList)
		{
			hook.addListener(this );
			hook.buttonKey = "ranktype";
			hook.setParam(rankType );
			rankType++;
		}
		
		foreach(UIImageButtonWrapper wrapper in m_pathList)
		{
			// onUIButtonWrapperClick routes on this key.
			wrapper.buttonKey = "path";
			wrapper.addListener(this);
		}
		
		m_realPathList = new List<int>();
		m_singleOpenCopyBagID = new List<PathConfigData>();
	}

	//设置列表选中;
	private void setCheck(ButtonHookWrapper wrapper)
	{
		foreach(ButtonHookWrapper hook in m_hookList)
		{
			if( wrapper.Equals(hook))
			{
				hook.m_selectFilter.show();
			}
			else
			{
				hook.m_selectFilter.hide();
			}
		}
	}

	/// <summary>
	/// Each rank from RANK_1 to RANK_4 fills one rank hook in list order; with only 3 hooks, ranks
	/// 1 to 3 are filled and the loop stops.
	/// </summary>
	private void setPetDetails(int itemid)
	{
		m_curItemID = itemid;

		int index = 0;
		for(int rankType = NPetRankNameConfigData.RANK_1 ; rankType <= NPetRankNameConfigData.RANK_4 ; rankType ++ )
		{
			if( index >= m_rankPetList.Count )
			{
				break;
			}
			ButtonHookWrapper hook = m_rankPetList[index];
			string rankName = ConfigDataManagerCenter.getNPetRankName(rankType );
			UIUtility.hookPetData(itemid , rankName , hook , rankType );
			index ++;
		}
		setRankTypeDetails(NPetRankNameConfigData.RANK_4 );		//默认显示4阶
	}
	
	//设置进阶模块的信息 , 宠物等级默认是1级;
	private void setRankTypeDetails(int rankType )
	{
		// Stores the rank first so a later click on the same tab is ignored.
		m_curRankType = rankType;

		//进阶选择
		foreach( ButtonHookWrapper hook in m_rankPetList )
		{
			// Every rank hook must already carry a param from onInitWrapperCreate, or this
			// unboxing fails.
			int rankParam = (int)hook.getParam();
			if( rankParam == rankType )
			{
				hook.m_selectFilter.show();
			}
			else
			{
				hook.m_selectFilter.hide();
			}
		}
		
		if( info == null )
		{
			info = new com.bridano.v2.item.ClientItem();
		}
		
		// Builds a preview item at the pet's initial enhance exp, with the level derived from that
		// exp, the rank from the minimum rank config for this tab (1 when none exists), the
		// initial star count and zero luck.
		NPetConfigData petConfig = ConfigDataManagerCenter.getInstance().getData(194 , m_curItemID ) as NPetConfigData;
		NPetEnhanceConfigData enhanceConfig = ConfigDataManagerCenter.getConfigByExp(petConfig.getEnhanceID() , petConfig.getInitEnhanceExp() );
		info.base_id = m_curItemID;
		info.pet_exp = petConfig.getInitEnhanceExp();
		info.pet_lv = enhanceConfig.getLevel();
		
		NPetRankNameConfigData minRankConfig = ConfigDataManagerCenter.getNPetRankMinConfig(rankType );
		info.pet_rank = 1;
		if( minRankConfig != null )
		{
			info.pet_rank = minRankConfig.getId();
		}
		
		info.pet_star = petConfig.getInitStar();
		info.pet_luck = 0;
			
		//计算加成的属性;&& 加强属性附加
		NPetConfigData config = CDMC.instance.getData(194 , m_curItemID ) as NPetConfigData;
		ItemConfigData itemConfig = CDMC.instance.getData(32 , m_curItemID ) as ItemConfigData;

		// All fields are hidden first, then one is shown per bonus entry; entries beyond the field
		// count are dropped, so 5 bonuses with 4 fields show only the first 4 in dictionary order.
		foreach(TextFieldWrapper wrapper in m_attrList)
		{
			wrapper.hide();
		}
		int i = 0;

		// The returned dictionary maps attribute id to value and drives both the icon name and the
		// label text.
		Dictionary<int, int> dic = AppCC.instance.itemController.getNPetAddOnBy(info );
		foreach(int key in dic.Keys )
		{
			if( i >= m_attrList.Count )
			{
				break;
			}
			int value = dic[key];
			TextFieldWrapper wrapper = m_attrList[i];
			wrapper.m_SP.spriteName = StringUtils.combine("icon_pkAttr_" , key);
			wrapper.m_label.text = ConfigDataManagerCenter.getPkAttriName(key );

			string valueStr = ConfigDataUtility.getPkAttrValueStrWithouTitle(key , value , "f1");
			wrapper.m_content.text = valueStr;
			wrapper.show();
			i ++;
		}

		//需要区分从灵气升阶获取的精灵，需要额外设置;
		int orderID = 1;
		NPetRankNameConfigData rankMinConfig = ConfigDataManagerCenter.getNPetRankMinConfig(rankType );
		if( rankMinConfig != null )
		{
			orderID = rankMinConfig.getId();
		}
		int modelID = config.getConfigID(orderID);
		// reset sets this param to 0, so after a reset any nonzero model id is rendered again.
		int currentModelId = (int )m_petAvatar.getParam();
		if( currentModelId != modelID )
		{
			AppCC.instance.textureRenderApplicationController().trySetRenderTextureByModelID(modelID , m_petAvatar , 917);
			m_petAvatar.setParam(modelID );
		}

		// Rank 1 lists the item's acquisition paths; other ranks hide the path container and show
		// that rank's description text instead.
		if( rankType == NPetRankNameConfigData.RANK_1 )
		{
			//不同品阶精灵的获取方式都不一样，最可靠的方式就是获取道具的途径列表;
			m_descPathTxt.hide();
			setPathData(m_curItemID , ref m_realPathList , ref m_singleOpenCopyBagID);		//从道具表中找出途径信息;
			setPathState();
		}
		else
		{
			string desc =ConfigDataManagerCenter.getRankPathDesc(rankType );
			m_pathCon.hide();
			m_descPathTxt.show();
			m_descPathTxt.m_content.text = desc;
		}
	}

	/// <summary>
	/// Rebuilds realList with the paths whose system is open. Type 3 paths go through the copy-bag
	/// table: non-single bags are added straight away, while single bags with a nonzero state are
	/// collected in singleCopyList. These are sorted and used to top realList up to at most 2
	/// entries. singleCopyList is cleared first, so it only holds entries from this call.
	/// </summary>
	public void setPathData(int itemid , ref List<int> realList , ref List<PathConfigData> singleCopyList)
	{
		ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(itemid);
		realList.Clear();
		singleCopyList.Clear();
		List<int> pathlist = itemConfig.getPathList();
		foreach(int index in pathlist)
		{
			PathConfigData config =  ConfigDataManagerCenter.getInstance().getData(103 , index) as PathConfigData;
			if( config == null)
			{
				continue;
			}
			
			//根据系统来判断时候开启;
			bool open = AppCC.instance.myPlayerController.isSysOpen(config.getSysID());
			if(!open)
			{
				continue;
			}

			// Only type 3 paths need a copy-bag lookup through param1; paths of any other type are
			// kept as they are.
			if( config.getType() != 3 )
			{
				realList.Add(index);
			}
			else
			{
				CopyBagConfigData bagConfig = ConfigDataManagerCenter.getInstance().getData(17 , config.getParam1() ) as CopyBagConfigData;
				if( bagConfig == null)
				{
					continue;
				}
				//是否是单人;
				if( bagConfig.getBagType() != 1 )			//只要不是单人副本，都可以组队去协同做任务;
				{
					realList.Add(index);
				}
				else
				{	
					//单人副本情况下,只找出缓存的副本进行优化排序;
					int state = AppCC.instance.copyController.getCopyBagState(config.getParam1() );
					// Single-player bags with state 0 are left out entirely.
					if( state != 0 && bagConfig != null )
					{
						singleCopyList.Add(config);
					}
				}
			}
		}
		
		if( singleCopyList.Count > 0 )
		{
			// Sorted by descending param1, see compare.
			singleCopyList.Sort( new System.Comparison<PathConfigData>(compare ));
			for(int i = 0; i < singleCopyList.Count ; i ++ )
			{
				// The cap applies only to this top-up, so when 3 direct paths were already added,
				// no single-player entries are appended and the list keeps 3.
				if( realList.Count == 2)
				{
					break;
				}
				PathConfigData config = singleCopyList[i] ;
				realList.Add(config.getId() );
			}
		}
	}

	/// <summary>
	/// The container is shown only when there are paths and the player is in a city; the checks
	/// that follow can only hide it again.
	/// </summary>
	private void setPathState()
	{
		bool inCity = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);
		int currentSceneType = AppCC.instance.terrainApplicationController().getCurrentSceneType();
		if(m_realPathList.Count > 0 && inCity )
		{
			m_pathCon.show();
		}

		// The container is hidden in scene types 2, 5, 6, 7 and 8.
		if( currentSceneType == 2 
		   || currentSceneType == 5
		   || currentSceneType == 6
		   || currentSceneType == 7
		   || currentSceneType == 8 )
		{
			m_pathCon.hide();
		}
		
		// The container is also hidden while any of these three mediator windows is visible.
		SecretFightMediator mediator = (SecretFightMediator)ApplicationFacade.getInstance().RetrieveMediator("SECRET_FIGHT_MEDIATOR");
		if( mediator.isWindowVisibled() )
		{
			m_pathCon.hide();
		}
		
		BottleAwardMediator bottleMed = (BottleAwardMediator)ApplicationFacade.getInstance().RetrieveMediator("BOTTLE_AWARD_MEDIATOR");
		if( bottleMed.isWindowVisibled() )
		{
			m_pathCon.hide();
		}
		
		NPetGambleMediator npetGambleMed = (NPetGambleMediator)ApplicationFacade.getInstance().RetrieveMediator("NPET_GAMBLE_MEDIATOR");
		if( npetGambleMed.isWindowVisibled() )
		{
			m_pathCon.hide();
		}
		
		// All buttons are hidden first, then filled from index 0; a path with no config or a
		// closed system does not use up a button, so the shown buttons stay contiguous.
		foreach(UIImageButtonWrapper wrapper in m_pathList )
		{
			wrapper.hide();
		}
		
		int index = 0;
		foreach(int pathid in m_realPathList )
		{
			PathConfigData config = ConfigDataManagerCenter.getInstance().getData(103 , pathid ) as PathConfigData;
			if( index >= m_pathList.Count )
			{
				break;
			}

			UIImageButtonWrapper wrapper = m_pathList[index];
			if( config == null )
			{
				continue;
			}

			bool open = AppCC.instance.myPlayerController.isSysOpen(config.getSysID());
			if(!open)
			{
				continue;
			}
			
			wrapper.show();
			// The path id stored here is what onUIButtonWrapperClick sends.
			wrapper.setParam(config.getId() );
			wrapper.m_imageLabel.text = config.getName();
			index ++;
		}	
	}

	/// <summary>
	/// The arguments are passed as (y, x), which reverses compareInt's ordering on param1, so
	/// params 3 and 7 sort as 7, 3.
	/// </summary>
	private int compare(PathConfigData x , PathConfigData y)
	{
		return UtilityFunction.compareInt(y.getParam1() , x.getParam1() );
	}

	//方法IButtonHookWrapperEventListenr.onClickHookWrapper实现
	public void onClickHookWrapper(ButtonHookWrapper wrapper)
	{
		// Empty bag slots (an empty key or item id 0) are ignored.
		if(wrapper.buttonKey.Equals("bagitem") )
		{
			if( wrapper.m_key.Equals(string.Empty ))
			{
				return ;
			}
			int itemid = (int)wrapper.m_labelTxt.getParam();
			if( itemid == 0)
			{
				return ;
			}
			onSelectItem(itemid );
		}
		else if(wrapper.buttonKey.Equals("ranktype") )
		{
			int rankType = (int)wrapper.getParam();
			// A click on the tab already shown causes no reload.
			if( rankType == m_curRankType )
			{
				return ;
			}
			setRankTypeDetails(rankType);
		}
	}
	
	//执行这里的操作时 , 主要是要保证左右两侧的选择列表保持同步 , 以及下方的信息显示问题
	private void onSelectItem( int id )
	{
		// The highlight is synced before the details are filled, so every hook holding this item
		// is marked.
		setCheck(id);
		setPetDetails(id);
	}
	
	/// <summary>
	/// Matches hooks by item id rather than by hook, so the same pet appearing in several templates
	/// is highlighted in all of them.
	/// </summary>
	private void setCheck( int itemID)
	{
		foreach(ButtonHookWrapper hook in m_hookList)
		{
			int val = (int)hook.m_labelTxt.getParam();
			if( val == itemID )
			{
				hook.m_selectFilter.show();
			}
			else
			{
				hook.m_selectFilter.hide();
			}
		}
	}
	
	//方法IUIButtonWrapperEventListener.onUIButtonWrapperClick实现
	public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
	{
		if( wrapper.buttonKey.Equals("path") )
		{
			int pathID = (int)wrapper.getParam() ;
			// The path id goes out as a TRY_FIND_PATH notification; this panel does no navigation
			// itself.
			ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH" , PathVO.createVO(pathID , null ) );
		}
	}
	
	//方法IUIButtonWrapperEventListener.onUIButtonWrapperDoubleClick实现
	public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
	{
	}
	
	//方法IUIButtonWrapperEventListener.onUIButtonWrapperPress实现
	public void onUIButtonWrapperPress(IUIButtonWrapper wrapper , bool pressed)
	{
	}
	
	//方法IUIWrapperInitable.onInitWrapper实现
	protected override void onInitWrapper()
	{
		base.onInitWrapper();

		if( m_hookList == null)
		{
			m_hookList = new List<ButtonHookWrapper>();
		}
		
		// The list is rebuilt on each init; if the table lookup returns null, it stays empty and
		// m_bInit is left unchanged.
		m_petConfigList = new List<NPetConfigData>();
        m_dic = CDMC.instance.getDataArray(194);
		if( m_dic == null )
		{
			return ;
		}

		foreach( NPetConfigData configData in m_dic.Values)
		{
			if( configData.getPetType() == 1)
			{
				m_petConfigList.Add(configData);
			}
		}
		
		m_bInit = false;
	}

	private void createitem()
	{
		// Pairs m_typeList[i] with template i, so it needs the templates from onInitWrapperCreate
		// in the same order and count.
		for(int i = 0 ; i < m_typeList.Count ; i ++)
		{
			int petType = m_typeList[i];
			NPetExchangeTemplete wrapper = m_mySelectList[i];
			
			wrapper.setPetStrongDetails(petType ,m_petConfigList );
			m_MyGrid.activeItemAt(i);
		}
		m_ScrollWrapper.scrollToTop(true);
	}
	
	/// <summary>
	/// Clears the selection state and the highlights; the avatar param is zeroed so the next rank
	/// view re-renders.
	/// </summary>
	public void reset()
	{
		m_petAvatar.setParam(0 );
		
		m_curItemID = 0;
		m_curRankType = NPetRankNameConfigData.RANK_1;
		m_ScrollWrapper.scrollToTop(true);
		foreach( ButtonHookWrapper wrapper in m_hookList)
		{
			wrapper.m_selectFilter.hide();
		}
	}
	
	private void resetList()
	{
		foreach(ButtonHookWrapper wrapper in m_hookList)
		{
			wrapper.reset();
		}
	}
	
	public void setList()
	{
		reset();
		if( !m_bInit )
		{
			resetList();
			createitem();
		}
		// Needs at least one bag hook; an item id of 0 or less selects nothing.
		ButtonHookWrapper bagItemHook = m_hookList[0];
		int itemid = (int )bagItemHook.m_labelTxt.getParam();
		if( itemid > 0)
		{
			onSelectItem(itemid);
		}
	}
	
	
}

}
