/*
 * Shows a window with one grid cell per LINGSHOU config record, and fills detail panels for the
 * selected record: name and skill, attributes, rank stars, and then either an unlock panel or an
 * enhancement panel with slot items, rank-up, level-up and follow buttons. onInitWrapper must run
 * first; it builds the cells and registers this view as listener on them and on the buttons.
 * updatePetList refreshes every cell and then reselects, and selectPet drives setSkillInfo, the
 * star layout and either setUnActiveState or setActiveState. Clicks become ApplicationFacade
 * notifications. m_isPlay blocks refreshes while an enhance animation runs, and setActiveState
 * fills oneKeyList, which tryOneKey later reads.
 */
using System.Collections.Generic;
using System;
using CyviDor;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.item;
using com.bridano.v2.copy;

namespace CyviDor
{
	/// <summary>
	/// Every grid cell, slot head and button reports back to this one instance. Hook clicks are
	/// told apart by buttonKey ("pet" or "stone"), and button clicks by Equals against the button
	/// fields.
	/// </summary>
	public class LingShouView : UIWindowWrapper, IUITweenerWrapperQueuePlayerEventListener, IPromptEventListener,  IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
	{
		public string m_clickPetItemAudio;
		
		public UIImageButtonWrapper m_btnClose;
		
		public UIWrapper m_leftBottomCon;
		public UIScrollItemGridWrapper m_MyGrid;
		public UIScrollViewWrapper m_ScrollWrapper;
		
		/// <summary>
		/// Holds one grid cell per config record, in m_Dic value order. setPetDetails stores each
		/// cell's config id as its param, and setCheck, updateCanDo and click handling read that id
		/// back.
		/// </summary>
		protected List<ButtonHookWrapper> m_mySelectList;
		
		public List<TextFieldWrapper> m_totleAttrList;
		
		public UIWrapper m_rankContain;
		public UIImageButtonWrapper m_btnRankUp;
		public UIImageButtonWrapper m_btnRankNotEnoughUp;
		public UIImageButtonWrapper m_btnAddRankItem;
		public ButtonHookWrapper m_rankNeedItemHook;
		public List<UISpriteWrapper> m_rankStarList;
		List<UISpriteWrapper> m_ShowStarList;
		
		public List<UIEffectHookWrapper> m_rankEffectList;
		
		public UILabelWrapper m_nameTxt;
		
		public UIEffectHookWrapper m_levelEffect;
		
		public UIEffectHookWrapper m_rankEffect;
				
		public UIWrapper m_petContain;
		public UIRenderHookWrapper m_petAvatar;
		
		public UIWrapper m_topBtnCon;
		public UIImageButtonWrapper m_btnSetPet;
		public UIWrapper m_skillInfoContain;
		public TextFieldWrapper m_skillInfoTxt;
		public UILabelWrapper m_skillValueTxt;
		
		public UIWrapper m_rightBottomCon;
		
		public UIWrapper m_enhanceCon;
		public List<ButtonHookWrapper> m_HeadList;
		public UIImageButtonWrapper m_btnlevelUp;
		public UIImageButtonWrapper m_btnOneKdyUp;
		public UILabelWrapper m_fullLvTxt;
		public PlusNumWrapper m_levelWrapper;
		public UIImageButtonWrapper m_btnFollow;
		public List<UIEffectHookWrapper> m_EquipEffectList;
		
		
		
		public TextFieldWrapper m_notOpenTxt;
		public UIImageButtonWrapper m_btnGoToLingQi;
		
		public UIWrapper m_activeContain;
		public List<ButtonHookWrapper> m_activeHeadList;
		public UIImageButtonWrapper m_btnActive;
		
		public TextFieldWrapper m_vipNeedTxt;
		public UIImageButtonWrapper m_btnPay;
		
		public UIWrapper m_attrContain;
		public List<TextFieldWrapper> m_attrList;
		
		[HideInInspector]
		public int m_selectID;
		
		[HideInInspector]
		public Dictionary<int, BaseConfigData> m_Dic;
		
		MessageActiveLingShouReq m_actMsg;
		
		UIAtlas m_skillIconAtlas;
		
		/// <summary>
		/// Lock that playEnhacneAnimaiton sets to true. The tween completion callback clears it for
		/// the "enhance", "rank" and "star" params, and while it is true updatePetList and
		/// selectPet return without doing anything.
		/// </summary>
		bool m_isPlay = false;
		
		/// <summary>
		/// Holds one entry per slot head, at the same index as m_HeadList. setActiveState sets an
		/// entry's key to the slot index and its value to the item id when the player owns that
		/// slot's item, and sets the key to -1 otherwise; tryOneKey skips entries with key -1.
		/// </summary>
		List<KeyValueVO> oneKeyList;
		
		/// <summary>
		/// These are the result codes of canGetItem and getItemWipeState, and setActiveState maps
		/// them to slot labels. canGetItem also tests wipe states against the literals 1 and 2,
		/// which equal CAN_WIPE and CAN_FIGHT.
		/// </summary>
		public static int CAN_WIPE = 1;
		public static int CAN_FIGHT = 2;
		
		public static int CAN_CONSUME = 3;
		public static int CAN_NOT_CONSUME = 4;
		
		public static int CAN_NOT = 0;
		
		/// <summary>
		/// Reused payload for OPEN_EQUIP_LS_SLOT, holding the selected id as key and the slot index
		/// as value. It is created on first use.
		/// </summary>
		KeyValueVO slotVO;
		
		/// <summary>
		/// tryOneKey rebuilds both per call, keyed by item id: m_needDic counts the slots wanting
		/// an item, and m_useDic counts the equip requests already sent for it.
		/// </summary>
		Dictionary<int, int> m_needDic;
		Dictionary<int, int> m_useDic;
		
		/// <summary>
		/// Releases the wrappers through UIWrapperHelper, passing the destroy flag along, and nulls
		/// each field so the view keeps no references after disposal.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			m_skillIconAtlas = null;
			UIWrapperHelper.instance.dispose(m_btnPay, false, destroy, true);
			m_btnPay = null;
			UIWrapperHelper.instance.dispose(m_attrContain, false, destroy, true);
			m_attrContain = null;
			UIWrapperHelper.instance.dispose(m_vipNeedTxt, false, destroy, true);
			m_vipNeedTxt = null;
			UIWrapperHelper.instance.dispose(m_btnActive, false, destroy, true);
			m_btnActive = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_HeadList, false, destroy, true);
			m_HeadList = null;
			UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_attrList, false, destroy, true);
			m_attrList = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_HeadList, false, destroy, true);
			m_HeadList = null;
			UIWrapperHelper.instance.dispose(m_rightBottomCon, false, destroy, true);
			m_rightBottomCon = null;
			UIWrapperHelper.instance.dispose(m_enhanceCon, false, destroy, true);
			m_enhanceCon = null;
			UIWrapperHelper.instance.dispose(m_btnlevelUp, false, destroy, true);
			m_btnlevelUp = null;
			UIWrapperHelper.instance.dispose(m_skillInfoContain, false, destroy, true);
			m_skillInfoContain = null;
			UIWrapperHelper.instance.dispose(m_skillInfoTxt, false, destroy, true);
			m_skillInfoTxt = null;
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_topBtnCon, false, destroy, true);
			m_topBtnCon = null;
			UIWrapperHelper.instance.dispose(m_btnSetPet, false, destroy, true);
			m_btnSetPet = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_mySelectList, false, destroy, true);
			m_mySelectList = null;
			UIWrapperHelper.instance.dispose(m_leftBottomCon, false, destroy, true);
			m_leftBottomCon = null;
			UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
			m_MyGrid = null;
			UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
			m_ScrollWrapper = null;
			UIWrapperHelper.instance.dispose(m_rankContain, false, destroy, true);
			m_rankContain = null;
			UIWrapperHelper.instance.dispose(m_btnRankUp, false, destroy, true);
			m_btnRankUp = null;
			UIWrapperHelper.instance.dispose(m_btnAddRankItem, false, destroy, true);
			m_btnAddRankItem = null;
			UIWrapperHelper.instance.dispose(m_rankNeedItemHook, false, destroy, true);
			m_rankNeedItemHook = null;
		
			UIWrapperHelper.instance.dispose(m_rankNeedItemHook, false, destroy, true);
			m_rankNeedItemHook = null;
		}
	
		protected override void onInitWrapper()
		{	
			base.onInitWrapper();
			// One activation request object is reused for every ACTIVE_LS_DO notification.
			m_actMsg = new MessageActiveLingShouReq();
			
			m_mySelectList = new List<ButtonHookWrapper>();
			m_Dic = CDMC.instance.getDataArray((int)ConfigDataType.LINGSHOU);
			// If the config lookup fails, the method returns before oneKeyList is created and
			// before any listener is registered.
			if (m_Dic == null)
			{
				return;
			}

			oneKeyList = new List<KeyValueVO>();
			
			foreach (UIEffectHookWrapper target in m_EquipEffectList)
			{
				// Effect object names must parse as integers, since int.Parse throws otherwise.
				// The parsed number is the slot that playEquipStoneAnimation matches against.
				int index = int.Parse(target.name);
				target.setParam(index);
				target.stop(false);
			}
			
			for (int i = 0; i < m_Dic.Count; i ++)
			{
				GameObject go = m_MyGrid.createItem();
				ButtonHookWrapper wrapper = go.GetComponent<ButtonHookWrapper>();
				wrapper.addListener(this);
				wrapper.buttonKey = "pet";
				m_mySelectList.Add(wrapper);
				// Each created cell gets this view as listener and the key "pet". Its id param is
				// filled in later by setPetDetails.
				m_MyGrid.activeItemAt(i);
			}
			m_MyGrid.resetPosition();
			
			for (int i = 0; i < m_HeadList.Count; i ++)
			{
				// Head index i doubles as the slot index: it is stored as the param and later sent
				// through onTryEquipSlot. A placeholder is added to oneKeyList in the same step,
				// so oneKeyList[i] exists for every head.
				ButtonHookWrapper wrapper = m_HeadList[i];
				wrapper.setParam(i);
				wrapper.addListener(this);
				wrapper.buttonKey = "stone";
				
				KeyValueVO vo = new KeyValueVO(0, 0);
				vo.m_key = 0;
				vo.m_value = 0;
				oneKeyList.Add(vo);
			}
			
			foreach (TextFieldWrapper wrapper in m_attrList)
			{
				// Each wrapper's name is a pk attribute type number. It picks the icon sprite
				// "icon_pkAttr_" plus that number, and it becomes the param that updateTotleAttr
				// and selectPet use to look up values.
				int type = int.Parse(wrapper.name);
				wrapper.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", type);
				wrapper.setParam(type);
			}
			
			foreach (TextFieldWrapper wrapper in m_totleAttrList)
			{
				int type = int.Parse(wrapper.name);
				wrapper.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", type);
				wrapper.setParam(type);
			}
			
			
			m_btnActive.addListener(this);
			m_btnAddRankItem.addListener(this);
			m_btnGoToLingQi.addListener(this);
			m_btnRankUp.addListener(this);
			m_btnRankNotEnoughUp.addListener(this);
			m_btnlevelUp.addListener(this);
			m_btnOneKdyUp.addListener(this);
			m_btnSetPet.addListener(this);
			m_btnFollow.addListener(this);
			m_btnPay.addListener(this);
		}
		
		/// <summary>
		/// Shows the selection filter on every cell whose id param equals selectid, and hides it on
		/// all other cells.
		/// </summary>
		void setCheck(int selectid)
		{
			foreach(ButtonHookWrapper wrapper in m_mySelectList)
			{
				int id = (int)wrapper.getParam();
				if (id == selectid)
				{
					wrapper.m_selectFilter.show();
				}
				else
				{
					wrapper.m_selectFilter.hide();
				}
			}
		}
		
		/// <summary>
		/// Returns the view to its no-selection state. Setting the avatar param to 0 makes the next
		/// selectPet reload the model, and clearing m_isPlay drops any animation lock.
		/// </summary>
		public void reset()
		{
			resetList();
			m_activeContain.hide();
			m_vipNeedTxt.hide();
			m_topBtnCon.hide();
		    m_leftBottomCon.hide();
			m_rightBottomCon.hide();	
			m_skillInfoContain.hide();
			
			m_petAvatar.setParam(0);
			m_selectID = 0;
			m_isPlay = false;
			
			judgeToggleCanDo();
			
			foreach (UIEffectHookWrapper target in m_EquipEffectList)
			{
				target.stop(false);
				target.hide();
			}
		}
		
		/// <summary>
		/// Clears per-cell text and markers before setPetDetails refills them.
		/// </summary>
		void resetList()
		{
			foreach (ButtonHookWrapper wrapper in m_mySelectList)
			{
				wrapper.reset();
				wrapper.m_Txt.hide();
				wrapper.m_userWrapper.hide();
				wrapper.m_Txt2.text = string.Empty;
				wrapper.m_selectFilter.hide();
			}
		}
		
		/// <summary>
		/// Refreshes the totals first, then fills cells in config order until either the records or
		/// the cells run out. It then updates the can-do markers and reselects the current id, or
		/// the first record's id when nothing is selected. The needScroll argument is not read.
		/// </summary>
		public void updatePetList(bool needScroll)
		{
			if (m_isPlay == true)
			{
				return;
			}
			
			updateTotleAttr();
			
			int index = 0;
			int firstId = 0;
			foreach (LingShouConfigData config in m_Dic.Values)
			{
				if (index >= m_mySelectList.Count)
				{
					break;
				}
				// The first record's id is kept only as the fallback selection.
				if (firstId == 0)
				{
					firstId = config.getId();
				}
				ButtonHookWrapper target = m_mySelectList[index];
				setPetDetails(config, target);
				index ++;
			}
			updateCanDo();		
			if (m_selectID > 0)
			{
				selectPet(m_selectID);
			}
			else if (firstId > 0)
			{
				selectPet(firstId);
			}
		}
			
		/// <summary>
		/// Effects are counted from the end of the list, matching the star layout in selectPet. For
		/// example, with 5 effects and rank 2, upIndex is 3. A rank above the effect count gives a
		/// negative index and plays nothing.
		/// </summary>
		public void playRankStarAnimation()
		{
			ClientLingShouInfo info = AppCC.instance.itemController.getLingShou(m_selectID);
			if (info == null)
			{
				return;
			}
			int needPlayRank = info.rank-1;
			int upIndex = m_rankEffectList.Count - info.rank;
			if (upIndex >= 0 && upIndex < m_rankEffectList.Count)
			{
				UIEffectHookWrapper target = m_rankEffectList[upIndex];
				target.play(string.Empty, null, false, 0);
			}
		}
		
		public void playEnhacneAnimaiton()
		{
			// The lock is set before either queue starts. Only queue 5 carries the "enhance"
			// param, whose completion clears the lock and sends OPEN_LS_LEVELUP. Queue 3 passes an
			// empty string, which the callback ignores.
			m_isPlay = true;
			UITweenerWrapperManager.instance.playTweenerQueue("LingShouPF", 3, null, false, this, string.Empty, false, false);
			UITweenerWrapperManager.instance.playTweenerQueue("LingShouPF", 5, null, false, this, "enhance", false, false);
		}
		
		public void playRankAnimaiton()
		{
			// This queue does not set m_isPlay. Its "rank" completion only clears the lock if
			// something else had set it.
			UITweenerWrapperManager.instance.playTweenerQueue("LingShouPF", 2, null, false, this, "rank", false, false);
		}
		
		public void playActiveAnimation(int actType)
		{
			// Only actType 0 plays an animation, tagged "star".
			if (actType == 0)
			{
				UITweenerWrapperManager.instance.playTweenerQueue("LingShouPF", 4, null, false, this, "star", true, false);
			}
		}
		
		public void playEquipStoneAnimation(int slot)
		{
			// Finds the effect whose param, parsed from its name at init, equals the slot. It
			// restarts that effect by hiding and stopping it before playing, and stops at the
			// first match.
			foreach (UIEffectHookWrapper target in m_EquipEffectList)
			{
				int effectSlot = (int)target.getParam();
				if (effectSlot == slot)
				{
					target.hide();
					target.stop(false);
					target.play(string.Empty, null, false, 0f);
					break;
				}
			}
		}
		
		/// <summary>
		/// Tween queue completion callback. Null and non-string params are ignored, and any of the
		/// three known tags releases the lock.
		/// </summary>
		public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
		{
			if (param == null)
			{
				return;
			}
			if (param is string)
			{
				string temp = (string)param;
				if ("enhance".Equals(temp))
				{
					m_isPlay = false;
					ApplicationFacade.getInstance().SendNotification("OPEN_LS_LEVELUP", m_selectID);
				}
				else if ("rank".Equals(temp))
				{
					m_isPlay = false;
				}
				else if ("star".Equals(temp))
				{
					m_isPlay = false;
				}
			}
		}
		
		public void updateSelect()
		{
			selectPet(m_selectID);
		}
		
		/// <summary>
		/// Hidden cells are skipped. For each visible cell, the id param decides whether its marker
		/// sprite shows.
		/// </summary>
		public void updateCanDo()
		{
			foreach (ButtonHookWrapper wrapper in m_mySelectList)
			{
				if (wrapper.visible == false)
				{
					continue;
				}
				int id = (int)wrapper.getParam();
				bool canDo = AppCC.instance.uiController.canLingQiDoSomeThingBy(id);
				if (canDo)
				{
					wrapper.m_SP.show();
				}
				else
				{
					wrapper.m_SP.hide();
				}
			}
		}

		/// <summary>
		/// A record with no client info is grayed out and shows m_Txt. KNOWED and EQUIP records
		/// show "+(level-1)" only above level 1 (level 4 gives "+3"), show the rank, and get their
		/// color back. Any other status only hides m_Txt. The id param is set in every case.
		/// </summary>
		void setPetDetails(LingShouConfigData config, ButtonHookWrapper wrapper)
		{
			ClientLingShouInfo info = AppCC.instance.itemController.getLingShou(config.getId());
			UIUtility.hookLingShouData(config.getId(), wrapper);

			wrapper.m_Txt.hide();
			if (info == null)
			{
				UIUtility.grayColorUISprite(wrapper.m_dragHookWrapper.sprite);
				wrapper.m_Txt.show();
			}
			else if (info != null && info.status == kLingShouStatus.KNOWED)
			{
				int realLV = info.level - 1;
				if (realLV > 0)
				{
					wrapper.m_labelTxt.text = StringUtils.combine("+", realLV);
				}
				wrapper.m_Txt2.text = info.rank.ToString();
				UIUtility.recoverColorUISprite(wrapper.m_dragHookWrapper.sprite);
			}
			else if (info != null && (info.status == kLingShouStatus.EQUIP))
			{
				int realLV = info.level - 1;
				if (realLV > 0)
				{
					wrapper.m_labelTxt.text = StringUtils.combine("+", realLV);
				}
				
				wrapper.m_Txt2.text = info.rank.ToString();
				UIUtility.recoverColorUISprite(wrapper.m_dragHookWrapper.sprite);
			}
		
			wrapper.setParam(config.getId());
		}
	
		/// <summary>
		/// Attribute types missing from the totals dictionary are shown as +0.
		/// </summary>
		void updateTotleAttr()
		{	
			Dictionary<int, int> totleAttrDic = AppCC.instance.itemController.getTotleLingShouAttrDic();
			
			foreach (TextFieldWrapper wrapper in m_totleAttrList)
			{
				int type = (int)wrapper.getParam();
				
				int value = 0;
				if (totleAttrDic.ContainsKey(type))
				{
					value = totleAttrDic[type];
				}
				
				string attrName = ConfigDataManagerCenter.getPkAttriName(type);
				wrapper.m_label.text = StringUtils.combine(attrName, "+", value);
			}
		}
		
		/// <summary>
		/// Ignored while the lock is set. Otherwise it records the selection, highlights the cell
		/// and redraws every detail panel for it.
		/// </summary>
		void selectPet(int selectid)
		{
			if (m_isPlay == true)
			{
				return;
			}
			m_selectID = selectid;
			setCheck(m_selectID);
			
			
			ClientLingShouInfo info = AppCC.instance.itemController.getLingShou(selectid);
			LingShouConfigData config = (CDMC.instance.getData((int)ConfigDataType.LINGSHOU, selectid)) as LingShouConfigData;
			// A record the player doesn't own gets a placeholder built from config level and rank
			// with status None. This lets skill and attribute display work, and the status check
			// below then routes it to setUnActiveState.
			if (info == null)
			{
				info = new ClientLingShouInfo();
				info.lingshou_id = selectid;
				info.level = config.getLevel();
				info.rank = config.getRank();
				info.status = kLingShouStatus.kLingShouStatus_None;
			}
			
			setSkillInfo(info);
			
			int petAvatarID = (int)m_petAvatar.getParam();
			// The model texture is reloaded only when the config id differs from the one stored on
			// the avatar, so repeated refreshes of the same record skip rendering.
			if (petAvatarID != config.getConfigID())
			{
				AppCC.instance.textureRenderApplicationController().trySetRenderTextureByModelID(config.getConfigID(), m_petAvatar, 917);
				petAvatarID = config.getConfigID();
				m_petAvatar.setParam(petAvatarID);
			}
			
			Dictionary<int, int> attrDic = AppCC.instance.itemController.getLingShouAttrDic(info);
			string norColorStr = UIUtility.getNorAttriColor();
			foreach (TextFieldWrapper wrapper in m_attrList)
			{
				int type = (int)wrapper.getParam();
				int value = 0;
				if (attrDic.ContainsKey(type))
				{
					value = attrDic[type];
				}
				
				string attrName = ConfigDataManagerCenter.getPkAttriName(type);
				// Each attribute label shows only "+value", and a type missing from the dictionary
				// shows +0.
				wrapper.m_label.text = StringUtils.combine(string.Empty, "+", value.ToString());
			}
			
			
			if (m_ShowStarList == null)
			{
				m_ShowStarList = new List<UISpriteWrapper>();
			}
			m_ShowStarList.Clear();
			
			// Every star is emptied and hidden first, so stars from the previous selection do not
			// carry over.
			for (int i = 0; i < m_rankStarList.Count; i ++)
			{
				UISpriteWrapper wrapper = m_rankStarList[i];
				wrapper.spriteName = "star_5oEmpty";
				wrapper.hide();
			}
			
			
			// Stars are walked from the last one back, with index 1, 2 and so on. A star is filled
			// when index <= rank-1, and shown when index <= max rank and index <= rank. For
			// example, with 5 stars, rank 3 and max 5, the last two stars are filled, the third
			// from the end is empty, and the first two are hidden.
			int nowRank = info.rank - 1;
			int nextRank = nowRank + 1;
			int MaxRank = config.getMaxRank();
			int showIndex = 0;
			for (int i = m_rankStarList.Count - 1; i >= 0; i --)
			{
				int index = showIndex + 1;
				UISpriteWrapper wrapper = m_rankStarList[i];
				if (nowRank >= index)
				{
					wrapper.spriteName = "star_5o";
				}
				else
				{
					wrapper.spriteName = "star_5oEmpty";
				}
				if (index <= MaxRank)
				{
					wrapper.show();
				}
				else
				{
					wrapper.hide();
				}
				if (index > nextRank)
				{
					wrapper.hide();
				}
				showIndex ++;
			}
			
			// Owned pets, KNOWED or EQUIP, get the active state.
			if (info.status == kLingShouStatus.kLingShouStatus_None)
			{
				setUnActiveState(selectid);	
			}
			else if (info.status == kLingShouStatus.KNOWED || info.status == kLingShouStatus.EQUIP)
			{
				setActiveState(selectid);
			}
		}
		
		/// <summary>
		/// Hides every panel and then shows only the one for the config's active type. VIP shows
		/// the needed VIP text, CONSUME shows the costs with the activate button, and any other
		/// type shows the unlock text.
		/// </summary>
		void setUnActiveState(int selectid)
		{
			m_rankContain.hide();
			m_enhanceCon.hide();
			m_activeContain.hide();
			m_vipNeedTxt.hide();
			m_notOpenTxt.hide();
			
			
			LingShouConfigData config = (CDMC.instance.getData((int)ConfigDataType.LINGSHOU, selectid)) as LingShouConfigData;
			if (config.getActiveType() == LingShouConfigData.VIP)
			{
				m_vipNeedTxt.show();
				m_vipNeedTxt.m_label.text = LanguageConfig.instance.getCommonString(2285, config.getNeedVip());
			}
			else if (config.getActiveType() == LingShouConfigData.CONSUME)
			{
				foreach (ButtonHookWrapper wrapper in m_activeHeadList)
				{
					wrapper.reset();
					wrapper.m_Txt.text = string.Empty;
				}
				m_activeContain.show();
				
				List<KeyValueVO> needConsumeList = ConsumeUtility.getComsumeList(config.getConsumeID(), (int)kBagType.PACK);
				int index = 0;
				bool canActive = true;
				// Costs past the last head are neither shown nor checked. Any shown cost the
				// player lacks flashes and disables activation.
				foreach (KeyValueVO vo in needConsumeList)
				{
					if (index >= m_activeHeadList.Count)
					{
						break;
					}
					int own = ConsumeUtility.getMyCountBy(vo.m_key, string.Empty);
					
					
					ButtonHookWrapper target = m_activeHeadList[index];
					UIUtility.hookLazyObject(vo.m_key, vo.m_value, target, false);
					UIUtility.setNeedFormat(target.m_labelTxt, vo.m_value, string.Empty, string.Empty);
					UIUtility.setOwnFormat(target.m_Txt, own, "none", string.Empty);
					
					
					if (own < vo.m_value)
					{
						canActive = false;
						target.m_Txt.startErrorFlash();
					}			
					else
					{
						target.m_Txt.setOrignalColor();
					}
					
					index ++;
				}
				
				m_btnActive.isEnabled = canActive;
				// The button carries the selected id. The click handler sends m_selectID rather
				// than this param.
				m_btnActive.setParam(selectid);
			}
			else 
			{
				m_notOpenTxt.show();
				int needRankLv = config.getActiveNeedLv();
				LingQLvConfigData lvConfig = (CDMC.instance.getData((int)ConfigDataType.LINGQI_LEVEL, needRankLv)) as LingQLvConfigData;
				LingQConfigData rankConfig = (CDMC.instance.getData((int)ConfigDataType.LINGQI, lvConfig.getRank())) as LingQConfigData;
				int id = AppCC.instance.itemController.getCurUnAcitveLingShou();
				
				// The go-to button and the current-target text appear only for the record the item
				// controller reports as the current one to unlock.
				if (id == selectid)
				{
					m_btnGoToLingQi.show();
					m_notOpenTxt.m_label.text = config.getCurNotGet();
				}
				else
				{
					m_btnGoToLingQi.hide();
					m_notOpenTxt.m_label.text = config.getNotGet();
				}			
			}
		}
		
		/// <summary>
		/// Builds the name as config name plus "+(level-1)" when above level 1, colored by the
		/// level config. It fills in the skill name, level text, description and value string from
		/// the level and rank, and the skill icon.
		/// </summary>
		void setSkillInfo(ClientLingShouInfo info)
		{
			LingShouConfigData config = (CDMC.instance.getData((int)ConfigDataType.LINGSHOU, info.lingshou_id)) as LingShouConfigData;
			int skillID = config.getSkill();
			
			LingShouLvConfigData levelConfig = ConfigDataManagerCenter.getLSLvConfigBy(info.lingshou_id, info.level);
			string nameColor = levelConfig.getColor();
			int realLv = info.level - 1;
			string colorName = config.getName();
			if (realLv > 0)
			{
				colorName = StringUtils.combine(colorName, "+", realLv);
			}
			
			m_nameTxt.text = ConfigDataUtility.getColorText(colorName, nameColor);
			ShouSkillConfigData skillData = (CDMC.instance.getData((int)ConfigDataType.SHOU_SKILL, skillID)) as ShouSkillConfigData;
			m_skillInfoTxt.m_label.text = skillData.getName();
			m_skillInfoTxt.m_content2.text = LanguageConfig.instance.getCommonString(873, info.level);
			string skillValue = SkillAttriWrapper.getShouAttrStr(skillID, info.level, info.rank, SkillAttriWrapper.NORMAL);
			
			string skillDesc = skillData.getDesc();
			m_skillInfoTxt.m_content.text = skillDesc;
			
			m_skillValueTxt.text = LanguageConfig.instance.getCommonString(2116, skillValue);
			
			// The atlas is loaded once and cached in the field. If loading fails, the icon is left
			// unchanged and loading is retried on the next call.
			if (m_skillIconAtlas == null)
			{
				m_skillIconAtlas = UIUtility.getAtlas(ResourcePath.LING_SHOU_SKILL_ICON_ATLAS);
			}

			ShouSkillConfigData data = (CDMC.instance.getData((int)ConfigDataType.SHOU_SKILL, skillID)) as ShouSkillConfigData;
			if (m_skillIconAtlas != null && data != null)
			{	
				m_skillInfoTxt.m_SP.atlas = m_skillIconAtlas;
				m_skillInfoTxt.m_SP.spriteName = data.getIconID().ToString();

			}
		}
		
		void setActiveState(int selectid)
		{	
			// Clearing every one-key entry to -1 first means only slots marked below in this call
			// are equipped by tryOneKey.
			foreach (KeyValueVO vo in oneKeyList)
			{
				vo.m_key = -1;
			}
			
			bool canOneKey = false;
			
			m_rankContain.show();
			m_enhanceCon.show();
			m_activeContain.hide();
			m_notOpenTxt.hide();
			m_vipNeedTxt.hide();
			
			ClientLingShouInfo info = AppCC.instance.itemController.getLingShou(selectid);
			LingShouConfigData config = (CDMC.instance.getData((int)ConfigDataType.LINGSHOU, selectid)) as LingShouConfigData;
			LingShouLvConfigData levelConfig = ConfigDataManagerCenter.getLSLvConfigBy(selectid, info.level);
			LingShouRankConfigData rankConfig = ConfigDataManagerCenter.getLSRankConfigBy(selectid, info.rank);
			string redColorStr = UIUtility.getRedAttriColor();
			string greenColorStr = UIUtility.getNorAttriColor();
		
		
			int currentRank = info.rank;
			// At max rank no rank cost is shown. Otherwise the first cost entry decides which rank
			// button shows, and both rank buttons send OPEN_LS_RANK_UP.
			if (currentRank >= config.getMaxRank())
			{
				m_rankNeedItemHook.hide();
			}
			else
			{
				m_rankNeedItemHook.show();
				KeyValueVO rankNeedVO = ConsumeUtility.getComsumeListFirstVO(rankConfig.getConsume());
				
				int own = ConsumeUtility.getMyCountBy(rankNeedVO.m_key, string.Empty);
				string colorStr = string.Empty;
				if (own >= rankNeedVO.m_value)
				{
					m_btnRankNotEnoughUp.hide();
					m_btnRankUp.show();
					m_btnAddRankItem.hide();
				}
				else
				{
					m_btnRankNotEnoughUp.show();
					m_btnRankUp.hide();
					m_btnAddRankItem.show();
				}
				UIUtility.hookLazyObjectWithWords(rankNeedVO.m_key, string.Empty, m_rankNeedItemHook);
				UIUtility.setOwnAndNeedFormat(m_rankNeedItemHook.m_labelTxt, own, rankNeedVO.m_value, greenColorStr, redColorStr);
			}
			
			
			// All slot heads are hidden and cleared, and only heads with a required item are shown
			// again below.
			foreach (ButtonHookWrapper wrapper in m_HeadList)
			{
				wrapper.reset();
				wrapper.hide();
				wrapper.m_Txt.text = string.Empty;
				wrapper.m_labelTxt.hide();
			}
			
			string greenStr = UIUtility.getNorAttriColor();
			string greenLvStr = UIUtility.getNorLvYellowColor();
			string redStr = UIUtility.getNotEnoughColor();
			List<int> tempList = levelConfig.getItemList();
			int hasEquip = 0;
			
			// For each required item, capped at the head count, the equipped item is the
			// equip_infos entry whose key equals the slot index, or 0 when there is none. A
			// matching slot is counted as equipped. Otherwise an owned item marks the slot for
			// one-key equip, and canGetItem picks the label for the rest.
			for (int i = 0; i < tempList.Count; i ++)
			{
				if (i >= m_HeadList.Count)
				{
					break;
				}
				int itemID = tempList[i];
				ButtonHookWrapper wrapper = m_HeadList[i];
				UIUtility.hookLazyObjectWithWords(itemID, string.Empty, wrapper);
				int equipItemID = 0;
				foreach (AttrKeyValue attrVO in info.equip_infos)
				{
					if (attrVO.key == i)
					{
						equipItemID = attrVO.value;
						break;
					}
				}
				if (equipItemID == itemID)
				{
					UIUtility.recoverColorUISprite(wrapper.m_dragHookWrapper.sprite);
					wrapper.m_Txt.hide();
					wrapper.m_labelTxt.setParam(1);
					hasEquip ++;
				}
				else
				{
					UIUtility.grayColorUISprite(wrapper.m_dragHookWrapper.sprite);
					int own = AppCC.instance.itemController.getTotalItemCount(itemID);
					int itemState = canGetItem(itemID);
					
					wrapper.m_Txt.show();
					if (own > 0)
					{
						KeyValueVO vo = oneKeyList[i];
						vo.m_key = i;
						vo.m_value = itemID;
						canOneKey = true;
						
						wrapper.m_labelTxt.setParam(0);
						wrapper.m_labelTxt.show();
						wrapper.m_Txt.text = ConfigDataUtility.getColorText(LanguageConfig.instance.getCommonString(1932), greenStr);
						wrapper.m_SP.show();
					}
					else if (itemState == CAN_WIPE)
					{
						wrapper.m_labelTxt.setParam(2);
						wrapper.m_labelTxt.show();
						wrapper.m_Txt.text = ConfigDataUtility.getColorText(LanguageConfig.instance.getCommonString(2147), greenLvStr);
						wrapper.m_SP.show();
					}
					else if (itemState == CAN_CONSUME)
					{
						wrapper.m_labelTxt.setParam(2);
						wrapper.m_labelTxt.show();
						wrapper.m_Txt.text = ConfigDataUtility.getColorText(LanguageConfig.instance.getCommonString(2260), greenLvStr);
						wrapper.m_SP.show();
					}
					else if (itemState == CAN_NOT_CONSUME)
					{
						wrapper.m_labelTxt.setParam(2);
						wrapper.m_labelTxt.show();
						wrapper.m_Txt.text = ConfigDataUtility.getColorText(LanguageConfig.instance.getCommonString(2260), greenLvStr);
						wrapper.m_SP.hide();
					}
					else if (itemState == CAN_FIGHT)
					{
						wrapper.m_labelTxt.setParam(2);
						wrapper.m_labelTxt.show();
						wrapper.m_Txt.text = ConfigDataUtility.getColorText(LanguageConfig.instance.getCommonString(2195), greenLvStr);
						wrapper.m_SP.hide();
					}
					else
					{
						wrapper.m_labelTxt.setParam(2);
						wrapper.m_Txt.text = ConfigDataUtility.getColorText(LanguageConfig.instance.getCommonString(1933), redStr);
						wrapper.m_SP.hide();
					}
				}
				
				wrapper.show();
				
			}
			
			// Level-up shows only when the equipped count reaches the required item count;
			// otherwise the one-key button shows. For example, 3 of 4 equipped shows one-key, with
			// its notice lit when some missing item is owned.
			if (hasEquip >= tempList.Count)
			{
				m_btnlevelUp.show();
				m_btnOneKdyUp.hide();
				m_btnlevelUp.isEnabled = true;
				if (m_btnlevelUp.m_noticeSP)
				{
					m_btnlevelUp.m_noticeSP.show();
				}
			}
			else
			{
				m_btnlevelUp.hide();
				m_btnOneKdyUp.show();
				
				if (canOneKey)
				{
					m_btnOneKdyUp.m_noticeSP.show();
				}
				else
				{
					m_btnOneKdyUp.m_noticeSP.hide();
				}
				
				m_btnlevelUp.isEnabled = false;
				if (m_btnlevelUp.m_noticeSP)
				{
					m_btnlevelUp.m_noticeSP.hide();
				}
			}
			
			m_levelWrapper.setPlusNum(info.level-1);
			
			// At max level the level-up button is hidden even when every slot is filled.
			if (info.level >= config.getMaxLevel())
			{
				m_btnlevelUp.hide();
				m_fullLvTxt.show();
			}
			else
			{
				m_fullLvTxt.hide();
			}
			
			setFollowState();			
		}

		/// <summary>
		/// Walks the item's source paths, keeping only copy-bag paths that resolve to a bag spot
		/// whose first copy is elite. The first started elite copy decides the result: 3 stars
		/// gives CAN_WIPE and fewer gives CAN_FIGHT. If none qualifies, the result is CAN_NOT.
		/// </summary>
		public static int getItemWipeState(int needItemID)
		{
			ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(needItemID);
			List<int> pathList = itemConfig.getPathList();
			foreach (int pathID in pathList)
			{
				PathConfigData pathConfig = (CDMC.instance.getData((int)ConfigDataType.PATH, pathID)) as PathConfigData;
				if (pathConfig == null)
				{
					continue;
				}
				if (pathConfig.getType() != PathConfigData.TYPE_COPY_BAG)
				{
					continue;
				}
				
				CopyBagConfigData copyBagConfig = (CDMC.instance.getData((int)ConfigDataType.CONFIG_COPY_BAG_SPOT, pathConfig.getParam1())) as CopyBagConfigData;
				
				if (copyBagConfig == null)
				{
					continue;
				}
				CopyConfigData copyConfig = (CDMC.instance.getData((int)ConfigDataType.COPY, copyBagConfig.getFirstCopyID())) as CopyConfigData;
				
				if (copyConfig == null)
				{
					continue;
				}
				
				if (CopyConfigData.isEliteCopy(copyConfig.getId()) == false)
				{
					continue;
				}
				
				int copyStar = AppCC.instance.copyController.getCopyStar(copyConfig.getId());
				int copyState = AppCC.instance.copyController.getCopyState(copyConfig.getId());				
				
				if (copyState != CopyConfigData.NOT_START && copyStar != 3)
				{
					return CAN_FIGHT;
				}
				if (copyState != CopyConfigData.NOT_START && copyStar == 3)
				{
					return CAN_WIPE;
				}
			}
			return CAN_NOT;
		}
		
		/// <summary>
		/// Items with a compose consume give CAN_CONSUME when the recipe is satisfied. Otherwise
		/// any short ingredient in item range that can be wiped gives CAN_WIPE, then any that can
		/// be fought gives CAN_FIGHT. If neither, the attribute-free check gives CAN_NOT_CONSUME or
		/// CAN_NOT. Items with no consume use their own wipe state.
		/// </summary>
		public static int canGetItem(int needItemID)
		{
			ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(needItemID);
			int consumeID = itemConfig.getDiamondComposeConsume();
			
			if (consumeID > 0)
			{
				bool hasCanWipe = false;
				bool hasCanFight = false;
				
				List<KeyValueVO> consumeList = ConsumeUtility.getComsumeList(consumeID, (int)kBagType.PACK);
				bool isSatisfy = ConsumeUtility.isConsumeSatisfy(consumeID, (int)kBagType.PACK);
				if (isSatisfy)
				{
					return CAN_CONSUME;
				}

				foreach (KeyValueVO vo in consumeList)
				{
					if (ItemConfigData.isItemRange(vo.m_key)==false)
					{
						continue;
					}
					int state = getItemWipeState(vo.m_key);
					int own = AppCC.instance.itemController.getTotalItemCount(vo.m_key);
					
					
					// Ingredients already owned in full do not affect the result.
					if (own >= vo.m_value)
					{
						continue;
					}
					
					if (state == 1)
					{
						hasCanWipe = true;
					}
					
					if (state == 2)
					{
						hasCanFight = true;
					}
				}
				
				if (hasCanWipe)
				{
					return CAN_WIPE;
				}
				
				if (hasCanFight)
				{
					return CAN_FIGHT;
				}
				
				bool hasEnough = ConsumeUtility.isConsumeSatisfyWithoutAttr(consumeID, (int)kBagType.PACK, 9);
				if (hasEnough)
				{
					return CAN_NOT_CONSUME;
				}
				else
				{
					return CAN_NOT;
				}
			}
			int id = getItemWipeState(needItemID);
			return id;
		}
		
		/// <summary>
		/// Sets the follow button's key to "unfollow" when the selected record is the one being
		/// followed and "follow" otherwise. The click handler reads this key to choose what to
		/// send.
		/// </summary>
		public void setFollowState()
		{
			RoleData data = AppCC.instance.myPlayerController.getRoleData();
			if (data.getFollowLingShouBaseID().Equals(m_selectID))
			{
				m_btnFollow.m_noticeSP.show();
				m_btnFollow.buttonKey = "unfollow";
			}
			else
			{
				m_btnFollow.m_noticeSP.hide();
				m_btnFollow.buttonKey = "follow";
			}
			m_btnFollow.setParam(m_selectID);
		}
		
		/// <summary>
		/// Required by IPromptEventListener; prompt responses change nothing here.
		/// </summary>
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			
		}
				
		/// <summary>
		/// Shows the notice dots on the go-to and set-skill buttons based on the ui controller's
		/// checks.
		/// </summary>
		public void judgeToggleCanDo()
		{
			bool canDo = AppCC.instance.uiController.canLingQiDoSomeThing();
			if (canDo == false)
			{
				m_btnGoToLingQi.m_noticeSP.hide();
			}
			else
			{
				m_btnGoToLingQi.m_noticeSP.show();
			}
			
			canDo = AppCC.instance.uiController.canLingShouSetSkill();
			if (canDo == false)
			{
				m_btnSetPet.m_noticeSP.hide();			
			}
			else
			{
				m_btnSetPet.m_noticeSP.show();
			}
		}
		
		/// <summary>
		/// Sends the selected id and the slot index to OPEN_EQUIP_LS_SLOT.
		/// </summary>
		void onTryEquipSlot(int slot)
		{
			if (slotVO == null)
			{
				slotVO = new KeyValueVO(0, 0);
			}
			slotVO.m_key = m_selectID;
			slotVO.m_value = slot;
			ApplicationFacade.getInstance().SendNotification("OPEN_EQUIP_LS_SLOT", slotVO);
		}
		
		public void onClickHookWrapper(ButtonHookWrapper wrapper)
		{
			string typeStr = wrapper.buttonKey;
			if (typeStr.Equals("pet"))
			{			
				// Equip effects are stopped before selecting, even when selectPet then ignores the
				// click because of the lock.
				foreach (UIEffectHookWrapper target in m_EquipEffectList)
				{
					target.stop(false);
					target.hide();
				}
				int id = (int) wrapper.getParam();
				
				selectPet(id);
			}
			else if (typeStr.Equals("stone"))
			{
				// A slot head's param is its slot index, set in onInitWrapper.
				int id = (int)wrapper.getParam();
				onTryEquipSlot(id);
			}
		}
		
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(m_btnActive))
			{
				// The activate button stays disabled until a later setUnActiveState enables it
				// again.
				m_btnActive.isEnabled = false;
				m_actMsg.lingshou_id = m_selectID;
				m_actMsg.active_type = 0;
				ApplicationFacade.getInstance().SendNotification("ACTIVE_LS_DO", m_actMsg);
			}
			else if (wrapper.Equals(m_btnGoToLingQi))
			{
				GameFunction.showMediator("LING_QI_MEDIATOR");
			}
			else if (wrapper.Equals(m_btnPay))
			{
				ApplicationFacade.getInstance().SendNotification("OPEN_VIP");
			}
				
			else if (wrapper.Equals(m_btnFollow))
			{
				// Follow sends the selected id, and unfollow sends 0.
				string type = wrapper.buttonKey;
				if (type.Equals("follow"))
				{
					ApplicationFacade.getInstance().SendNotification("FOLLOW_LS_DO", m_selectID);
				}
				else
				{
					ApplicationFacade.getInstance().SendNotification("FOLLOW_LS_DO", 0);
				}
			}
			else if (wrapper.Equals(m_btnSetPet))
			{
				ApplicationFacade.getInstance().SendNotification("OPEN_SET_LS_SKILL");
			}
			else if (wrapper.Equals(m_btnRankUp))
			{
				ApplicationFacade.getInstance().SendNotification("OPEN_LS_RANK_UP",m_selectID);
			}
			else if (wrapper.Equals(m_btnRankNotEnoughUp))
			{
				ApplicationFacade.getInstance().SendNotification("OPEN_LS_RANK_UP",m_selectID);
			}
			else if (wrapper.Equals(m_btnAddRankItem))
			{
			}
			else if (wrapper.Equals(m_btnOneKdyUp))
			{
				tryOneKey(true);
			}
			else if (wrapper.Equals(m_btnlevelUp))
			{	
				ApplicationFacade.getInstance().SendNotification("ENHANCE_LS_DO", m_selectID);
				// The level-up button stays disabled until setActiveState runs again and enables
				// it.
				wrapper.isEnabled = false;
			}
		}
		
		/// <summary>
		/// Reads the one-key entries marked by setActiveState, so it must run after that method for
		/// the current record. For each item it sends at most as many equip requests as the player
		/// owns. For example, slots 0 and 2 both need item 500 and one is owned, so a request goes
		/// only for slot 0. With nothing marked, it shows a prompt and returns.
		/// </summary>
		void tryOneKey(bool needNotice)
		{
			if (m_needDic == null)
			{
				m_needDic = new Dictionary<int, int>();
			}
			else
			{
				m_needDic.Clear();
			}
			if (m_useDic == null)
			{
				m_useDic = new Dictionary<int, int>();
			}
			else
			{
				m_useDic.Clear();
			}
			
			bool hasOneKey = false;
			foreach (KeyValueVO vo in oneKeyList)
			{
				if (vo.m_key == -1)
				{
					continue;
				}
				hasOneKey = true;

				int itemID = vo.m_value;
				int needCount = 0;
				if (m_needDic.ContainsKey(itemID))
				{
					needCount = m_needDic[itemID];
				}
				m_needDic[itemID] = needCount + 1;
			}

			foreach (int itemID in m_needDic.Keys)
			{
				m_useDic[itemID] = 0;
			}
			
			if (hasOneKey == false)
			{
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2194), true, PromptDefine.AudioStyle.Common);
				return;
			}

			for (int i = 0; i < oneKeyList.Count; i ++)
			{
				KeyValueVO vo = oneKeyList[i];
				if (vo.m_key == -1)
				{
					continue;
				}
				
				int itemID = vo.m_value;
				int useCount = 0;
				if (m_useDic.ContainsKey(itemID))
				{
					useCount = m_useDic[itemID];
				}
				int total = ConsumeUtility.getMyCountBy(itemID, string.Empty);
				
				if (useCount >= total)
				{
					continue;
				}
				
				int slot = vo.m_key;
				MessageEquipLingShouReq req = new MessageEquipLingShouReq();
				req.lingshou_id = m_selectID;
				req.slot_index = slot;
				ApplicationFacade.getInstance().SendNotification("EQUIP_LS_DO", req);
				useCount ++;
				m_useDic[itemID] = useCount;
				
			}
			// The button is hidden after the requests are sent and returns when setActiveState
			// next runs.
			m_btnOneKdyUp.hide();
		}
		
		/// <summary>
		/// Required by IUIButtonWrapperEventListener, along with the press handler below; neither
		/// event changes this view.
		/// </summary>
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
			
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
