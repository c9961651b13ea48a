/*
 * Drives a panel that lists path entries filtered by the selected toggle, highlights one, moves
 * the map marker to it and sends a notification when the send button is clicked. Sprite and button
 * names carry numeric suffixes that are parsed once in onInitWrapper and kept as params.
 * defalutSelect runs reset, setMap and selectToggleMagicList in that order, and the list is
 * rebuilt on each toggle change. The pooled item buttons in m_MySelectList are reused across
 * rebuilds. The chosen path ID is kept as m_btnSend's param, where the static
 * getChuanSongTargetMapNPCID reads it back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
class MagicChuanSongWrapper : UIWrapper,IUIButtonWrapperEventListener
{
	/// <summary>
	/// Current filter value; it is compared against each path's getChuanSongType() and each
	/// toggle's parsed param.
	/// </summary>
	[HideInInspector]
	public int m_curBagType;
	public UIWrapper m_leftContainer;
	//toggle
	public List<UIImageButtonWrapper> m_toggleBtList;
	/// <summary>
	/// Starts at 5 and is raised in onInitWrapper to the highest toggle localDepth, so a selected
	/// toggle drawn at this value plus one sits above every other toggle.
	/// </summary>
	protected int m_toggleDefaultLocalDepth = 5;
	public UIScrollItemGridWrapper m_Grid;
	public UIScrollViewWrapper m_taskListWrapper;
	/// <summary>
	/// Pool of list item buttons created on demand in setChuanSongList; entries are reused by index
	/// and never removed while the wrapper lives.
	/// </summary>
	protected List<UIImageButtonWrapper> m_MySelectList;
	protected int m_curSceneID = SceneConfigData.CITY_SCENE_ID;
	public MagicMapWrapper m_mapWrapper;
	public UIImageButtonWrapper m_btnSend;
	public List<UISpriteWrapper> m_spotList;
	/// <summary>
	/// Zero means nothing selected; onUIButtonWrapperClick uses it to ignore a click on the item
	/// already selected.
	/// </summary>
	protected int m_curSelectSpotID;
	public UISpriteWrapper m_zhezhaoSP;
	public UIWrapper m_islandContainer;
	public TextFieldWrapper m_cownTxt;
	public TextFieldWrapper m_boxTxt;
	public UILabelWrapper m_titleTxt;
	protected override void onDispose (bool destroy)
	{
		base.onDispose (destroy);
		UIWrapperHelper.instance.dispose (m_MySelectList, false, destroy);
		m_MySelectList = null;
		UIWrapperHelper.instance.dispose (m_islandContainer, false, destroy);
		m_islandContainer = null;
		UIWrapperHelper.instance.dispose (m_cownTxt, false, destroy);
		m_cownTxt = null;
		UIWrapperHelper.instance.dispose (m_boxTxt, false, destroy);
		m_boxTxt = null;
		UIWrapperHelper.instance.dispose (m_titleTxt, false, destroy);
		m_titleTxt = null;
		UIWrapperHelper.instance.dispose (m_leftContainer, false, destroy);
		m_leftContainer = null;
		UIWrapperHelper.instance.dispose (m_Grid, false, destroy);
		m_Grid = null;
		UIWrapperHelper.instance.dispose (m_taskListWrapper, false, destroy);
		m_taskListWrapper = null;
		UIWrapperHelper.instance.dispose (m_mapWrapper, false, destroy);
		m_mapWrapper = null;
		UIWrapperHelper.instance.dispose (m_btnSend, false, destroy);
		m_btnSend = null;
		UIWrapperHelper.instance.dispose (m_toggleBtList, false, destroy);
		m_toggleBtList = null;
		UIWrapperHelper.instance.dispose (m_zhezhaoSP, false, destroy);
		m_zhezhaoSP = null;
	}
	protected override void onInitWrapper ()
	{
		m_MySelectList = new List<UIImageButtonWrapper> ();
		m_btnSend.addListener (this);
		foreach (UISpriteWrapper tempSpotButton in m_spotList) {
			// A sprite named "spot12" gets param 12; a name without a numeric suffix makes
			// int.Parse throw.
			string spotStr = tempSpotButton.name.Substring ("spot".Length);
			int spotID = int.Parse (spotStr);
			tempSpotButton.setParam (spotID);
		}
		foreach (UIImageButtonWrapper tempButton in m_toggleBtList) {
			// A button named "btn2" gets param 2; this param is the value matched against
			// m_curBagType.
			string depthStr = tempButton.name.Substring ("btn".Length);
			int depth = int.Parse (depthStr);
			tempButton.setParam (depth);
			tempButton.addListener (this);
			int localDepth = tempButton.localDepth;
			if (localDepth > m_toggleDefaultLocalDepth) {
				m_toggleDefaultLocalDepth = localDepth;
			}
			// The key keeps the button's original localDepth as a suffix, so setToggleCheck can
			// restore the depth after raising it; onUIButtonWrapperClick routes on the "toggle"
			// prefix.
			tempButton.buttonKey = StringUtils.combine ("toggle", localDepth);
			tempButton.addListener (this);
			// The icon's starting x is saved as its param so the selected offset can be undone.
			tempButton.m_btnIconSP.setParam (tempButton.m_btnIconSP.x);
		}
	}
	private void setToggleCheck ()
	{
		foreach (UIImageButtonWrapper tempBtn in m_toggleBtList) {
			string bagTypeStr = tempBtn.buttonKey.Substring ("toggle".Length);
			int bagType = int.Parse (bagTypeStr);
			float spotX = (float)tempBtn.m_btnIconSP.getParam ();
			int myLocalDepth = (int)tempBtn.getParam ();
			// The match uses the number parsed from the button name, while the restored depth and
			// x come from the buttonKey suffix and saved icon param.
			if (myLocalDepth == m_curBagType) {
				tempBtn.m_noticeSP.show ();
				tempBtn.localDepth = m_toggleDefaultLocalDepth + 1;
				tempBtn.m_btnIconSP.x = spotX - BagView.OFFECT;
			} else {
				tempBtn.m_noticeSP.hide ();
				tempBtn.localDepth = bagType;

				tempBtn.m_btnIconSP.x = spotX;
			}
		}
	}
	
	public void selectToggleMagicList (int type)
	{
		// The value must be set before the list rebuild, because setChuanSongList filters by it.
		m_curBagType = type;
		setToggleCheck ();
		setChuanSongList ();
		// Only values 1 to 3 have a title string, and any other value leaves the previous title in
		// place.
		if (m_curBagType == 1) {
			m_titleTxt.text = LanguageConfig.instance.getCommonString (870);
		} else if (m_curBagType == 2) {
			m_titleTxt.text = LanguageConfig.instance.getCommonString (871);
		} else if (m_curBagType == 3) {
			m_titleTxt.text = LanguageConfig.instance.getCommonString (872);
		}
	}
	public void reset ()
	{
		// Value 3 is the toggle shown first after defalutSelect.
		m_curBagType = 3;
		m_curSceneID = SceneConfigData.CITY_SCENE_ID;
		m_curSelectSpotID = 0;
		resetList ();
		//重置位置
		m_mapWrapper.reset ();
		m_islandContainer.hide ();
	}
	private void resetList ()
	{
		// Deactivating every grid item first means a shorter list leaves no stale entries from the
		// last filter, and setCheck skips them because they are not visible.
		m_Grid.deactiveItems ();
		m_taskListWrapper.scrollToTop ();
	}
	public void defalutSelect ()
	{
		reset ();
		//设置地图
		setMap ();
		selectToggleMagicList (m_curBagType);
	}
	//场景降序
	//开通的情况下
	public int compare (UISpriteWrapper wrapperSpotY, UISpriteWrapper wrapperSpotX)
	{
		// List.Sort passes its two items as (wrapperSpotY, wrapperSpotX). Returning 1 when only
		// the second is available puts available paths before unavailable ones.
		int spotIDX = (int)wrapperSpotX.getParam ();
		int spotIDY = (int)wrapperSpotY.getParam ();
		PathConfigData cfgDataX = ConfigDataManagerCenter.getInstance ().getData (103, spotIDX) as PathConfigData;
		PathConfigData cfgDataY = ConfigDataManagerCenter.getInstance ().getData (103, spotIDY) as PathConfigData;
		bool expX = GameFunction.isPathAvailable (spotIDX);
		bool expY = GameFunction.isPathAvailable (spotIDY);
		if (expX && !expY) {
			return 1;
		}else if (!expX && expY) {
			return -1;
		}
		// Paths with the same availability are ordered by UtilityFunction.compareInt on the two
		// IDs in call order.
		return UtilityFunction.compareInt (spotIDY, spotIDX);
	}
	private void setChuanSongList ()
	{
		resetList ();
		int ct = 0;
		int defSelectPathId = 0;
		// Because of the sort, the first matching path picked below as the default is an available
		// one whenever any match is available.
		m_spotList.Sort (compare);
		foreach (UISpriteWrapper tempButton in m_spotList) {
			int pathID = (int)tempButton.getParam ();
			PathConfigData pathCfg = ConfigDataManagerCenter.getInstance ().getData (103, pathID) as PathConfigData;
			if (pathCfg == null) {
				continue;
			}
			int pathType = pathCfg.getChuanSongType ();
			// Paths whose type differs from the current toggle are skipped, so ct counts only
			// shown entries and also indexes the pool.
			if (pathType != m_curBagType) {
				continue;
			}
			UIImageButtonWrapper wrapperButton = null;
			GameObject itemTaskGO = null;
			// The pool only grows. For example, 5 matches after a pool of 3 reuses items 0 to 2
			// and creates items 3 and 4.
			if (ct >= m_MySelectList.Count) {
				itemTaskGO = m_Grid.createItem ();
				wrapperButton = itemTaskGO.GetComponent<UIImageButtonWrapper> ();
				wrapperButton.addListener (this);
				wrapperButton.buttonKey = "mapItem";
				m_MySelectList.Add (wrapperButton);
			} else {
				wrapperButton = m_MySelectList [ct];
			}
			if (defSelectPathId == 0) {
				defSelectPathId = pathID;
			}
			//设置数据
			setMapItemData (pathID, wrapperButton);
			m_Grid.activeItemAt (ct);
			ct++;
		}
		// m_zhezhaoSP is shown only when more than 8 entries are listed.
		if (ct > 8) {
			m_zhezhaoSP.show ();
		} else {
			m_zhezhaoSP.hide ();
		}
		// With no matching path, nothing is selected, and m_btnSend keeps the param and enabled
		// state of the previous selection.
		if (defSelectPathId != 0) {
			onSelectSpot (defSelectPathId);
		}
	}
	
	private void setMapItemData (int pathID, UIImageButtonWrapper wrapper)
	{
		PathConfigData data = ConfigDataManagerCenter.getInstance ().getData (103, pathID) as PathConfigData;
		wrapper.m_imageLabel.text = data.getName ();
		//检测是否达到开启等级
		//检测剧情
		bool canUse = GameFunction.isPathAvailable (pathID);
		// m_userLabel is shown on entries that GameFunction.isPathAvailable rejects.
		wrapper.m_userLabel.visible = !canUse;
		// The path ID stored here is what a click on this item reports.
		wrapper.setParam (pathID);
	}
	//设置选择状态
	private void setCheck (int targetSpotID)
	{
		foreach (UIImageButtonWrapper tempButton in m_MySelectList) {
			if (!tempButton.visible) {
				continue;
			}
			int mySceneID = (int)tempButton.getParam ();
			if (mySceneID == targetSpotID) {
				tempButton.m_noticeSP.show ();
			} else {
				tempButton.m_noticeSP.hide ();
			}
		}
	}
	private void onSelectSpot (int targetSpotID)
	{
		setCheck (targetSpotID);
		m_curSelectSpotID = targetSpotID;
		// The path ID is stored on m_btnSend so the send click and getChuanSongTargetMapNPCID read
		// the current selection from there.
		m_mapWrapper.updateMyPlayerMapPostion (targetSpotID);
		m_btnSend.setParam (targetSpotID);
		bool enable = GameFunction.isPathAvailable (targetSpotID);
		// Selecting an unavailable path disables the send button; selecting an available one
		// re-enables it after onChuanSongReq disabled it.
		m_btnSend.isEnabled = enable;
		PathConfigData pathCfg = ConfigDataManagerCenter.getInstance ().getData (103, targetSpotID) as PathConfigData;
		// The island panel is hidden first so it stays visible only for type 4 paths.
		m_islandContainer.hide ();
		if (pathCfg.getType () == 4) {
			m_islandContainer.show ();
			setIslandInfo (pathCfg.getParamIslandId ());
		}
	}
	private void setIslandInfo (int islandid)
	{
		// Totals are summed over every copy bag of the island and written as "earned" plus
		// "/total". For example, bags scoring (3 of 6) and (1 of 3) show 4 and "/9".
		IsLandBagConfigData cfg = ConfigDataManagerCenter.getInstance ().getData (18, islandid) as IsLandBagConfigData;
		int cown = 0;
		int cownt = 0;
		int boxall = 0;
		int magicall = 0;
		int boxOpen = 0;
		int magicOpen = 0;
		foreach (int copybagid in cfg.getCopyBagList()) {
			//classify
			CopyBagConfigData copyBagCfg = ConfigDataManagerCenter.getInstance ().getData (17, copybagid) as CopyBagConfigData;
			KeyValueVO bagStar = AppCC.instance.copyController.getCopyBagStar (copybagid);
			// Per copy bag, the key of bagStar is added to the stars earned and the value to the
			// stars available.
			cown += bagStar.m_key;
			cownt += bagStar.m_value;
			CopyConfigData copyRealCfg = ConfigDataManagerCenter.getInstance ().getData (9, copyBagCfg.getFirstCopyID ()) as CopyConfigData;
			List<int> boxList = copyRealCfg.getBoxList ();
			List<int> magicList = copyRealCfg.getMagicBoxList ();
			//箱子总量
			boxall += boxList.Count;
			//宝箱总量
			magicall += magicList.Count;
			foreach (int ii in boxList) {
				// Normal boxes are checked against the copy ID, while magic boxes below are
				// checked against the copy bag's island bag.
				bool open = AppCC.instance.copyController.isCopyBoxOpen (copyRealCfg.getId (), ii);
				if (open) {
					boxOpen ++;
				}
			}
			foreach (int kk in magicList) {
				bool open = AppCC.instance.copyController.isCopyMagicBoxOpen (copyBagCfg.getIsLandBag (), kk);
				if (open) {
					magicOpen ++;
				}
			}
		}
		m_cownTxt.m_label.text = cown.ToString ();
		m_cownTxt.m_content.text = StringUtils.combine ("/", cownt);
		// Both box kinds are merged into one count. For example, 2 of 5 normal and 1 of 2 magic
		// shows 3 and "/7".
		int all = boxOpen + magicOpen;
		int allTotal = boxall + magicall;
		m_boxTxt.m_label.text = all.ToString ();
		m_boxTxt.m_content.text = StringUtils.combine ("/",allTotal.ToString ());
	}
	public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
	{
		// Item buttons are checked by exact key, toggles by prefix, and the send button by
		// reference.
		if (wrapper.buttonKey.Equals ("mapItem")) {
			int pathID = (int)((IUIParamWrapper)wrapper).getParam ();
			// A click on the already selected item returns before the sound plays.
			if (m_curSelectSpotID == pathID) {
				return;
			}
			ApplicationControllerCenter.getInstance ().audioApplicationController ().playUISound (GameCommonRes.instance.audioId_uiItemSelect);
			onSelectSpot (pathID);
		} else if (wrapper.buttonKey.Contains ("toggle")) {
			int bagType = (int)((IUIParamWrapper)wrapper).getParam ();
			if (bagType == m_curBagType) {
				return;
			}
			selectToggleMagicList (bagType);
		} else if (wrapper.Equals (m_btnSend)) {
			int targetSpot = (int)((IUIParamWrapper)wrapper).getParam ();
			onChuanSongReq (targetSpot);
		}
	}
	//点击传送
	private void onChuanSongReq (int targetSpot)
	{
		// A completed path only shows a prompt and leaves the button enabled.
		if (GameFunction.isPathComplete (targetSpot)) {
			ApplicationControllerCenter.getInstance ().promptApplicationController ().showPromptGuideBox (LanguageConfig.instance.getCommonString (715));
			return;
		}
		// The button stays disabled until a later onSelectSpot re-enables it for an available
		// path.
		m_btnSend.isEnabled = false;
		ApplicationFacade.getInstance ().SendNotification ("OPEN_DRAW_MAGIC_BY_ID", MagicConfigData.mg_chuansong);
	}
	/// <summary>
	/// Returns 0 when the window is not visible or no path has been selected since the button was
	/// created.
	/// </summary>
	public static int getChuanSongTargetMapNPCID ()
	{
		MagicMediator magicMediator = ApplicationFacade.instance.RetrieveMediator ("MAGIC_MEDIATOR") as MagicMediator;
		if (magicMediator.isWindowVisibled ()) {
			if (magicMediator.getView ().m_chuanSongWrapper.m_btnSend.getParam () != null) {
				int mapNPCID = (int)magicMediator.getView ().m_chuanSongWrapper.m_btnSend.getParam ();
				return mapNPCID;
			}
		}
		return 0;
	}
	//设置地图
	private void setMap ()
	{
		m_mapWrapper.setMapData ();
	}
	public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
	{
	}

	public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
	{
	}

	public GameObject getMagicItemByIndex(int index)
	{
		// Out-of-range indexes give null; indexes in range may return items that are currently
		// inactive.
		if(m_MySelectList!=null && index>=0 && index<m_MySelectList.Count)
			return m_MySelectList[index].gameObject;
		return null;
	}
}
}
