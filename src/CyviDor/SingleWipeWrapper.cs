/*
 * Sets up a normal-stage sweep. setDetails resets the item rows and shows how many attempts are
 * left. It then sums the stage drops into base exp, gold and mystical-coin values, shows the exp
 * still needed to level up and any copy-exp buff, and calls updateAwardDetails. Each
 * SingleWipeItemWrapper row gets this view as m_view. updateAwardDetails reads each row's
 * m_itemID, m_count, m_addBeiShu and m_totleCount to rebuild the request's item lists and the
 * expected-reward text. It also decides which of the wipe, Dall and decorate buttons show. The
 * request is sent when wipe is clicked.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.buff;

namespace CyviDor
{
	using com.bridano.v2.item;
	using com.bridano.v2.copy;
	public class SingleWipeWrapper : UIParamWrapper,IUIButtonWrapperEventListener
	{
		public List<SingleWipeItemWrapper> m_WipeItemList;
		public TextFieldWrapper m_attr2Txt;
		public TextFieldWrapper m_attr9Txt;
		public TextFieldWrapper m_attr20Txt;
		public TextFieldWrapper m_needExp;
		public TextFieldWrapper m_expBuffTxt;
		public UIImageButtonWrapper m_btnWipe;
		public UIImageButtonWrapper m_btnDall;
		public UIImageButtonWrapper m_btnClose;
		public UIImageButtonWrapper m_btnDecorate;
		public TextFieldWrapper m_countTxt;
		private int m_needItemID;
		/// <summary>
		/// Reused request; copyid comes from setDetails and the item lists from updateAwardDetails.
		/// </summary>
		private MessageStartWipeCopyExRequest m_msg;
		/// <summary>
		/// Per-round base rewards from this stage's drops. setDetails sets them and
		/// updateAwardDetails multiplies them.
		/// </summary>
		private int attr2BaseValue;
		private int attr9BaseValue;
		private int attr20BaseValue;
		
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose (m_expBuffTxt,false,destroy);
			m_expBuffTxt = null;
			UIWrapperHelper.instance.dispose (m_countTxt,false,destroy);
			m_countTxt = null;
			UIWrapperHelper.instance.dispose (m_needExp,false,destroy);
			m_needExp = null;
			UIWrapperHelper.instance.dispose (m_btnDecorate,false,destroy);
			m_btnDecorate = null;
			UIWrapperHelper.instance.dispose (m_btnClose,false,destroy);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose (m_btnWipe,false,destroy);
			m_btnWipe = null;
			UIWrapperHelper.instance.dispose (m_btnDall,false,destroy);
			m_btnDall = null;
			UIWrapperHelper.instance.dispose (m_attr2Txt,false,destroy);
			m_attr2Txt = null;
			UIWrapperHelper.instance.dispose (m_attr9Txt,false,destroy);
			m_attr9Txt = null;
			UIWrapperHelper.instance.dispose (m_attr20Txt,false,destroy);
			m_attr20Txt = null;
			UIWrapperHelper.instance.dispose<SingleWipeItemWrapper> (m_WipeItemList,false,destroy);
			m_WipeItemList = null;
		}
		
		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
			m_btnWipe.addListener(this);
			m_btnDall.addListener(this);
			m_btnClose.addListener(this);
			m_btnDecorate.addListener(this);
			foreach(SingleWipeItemWrapper bw in m_WipeItemList){
				// Gives each row a reference back to this view.
				bw.m_view = this;
			}
			m_msg = new MessageStartWipeCopyExRequest();
		}
		
		public void destoryAvatar(bool recycle){
			for(int i=0, length = m_WipeItemList.Count; i < length; ++i){
				m_WipeItemList[i].destoryAvatar(recycle);
			}
		}
		
		public void reset(){
			foreach(SingleWipeItemWrapper bw in m_WipeItemList){
				bw.reset();
			}
			m_btnDall.hide();
			m_btnWipe.hide();
			m_btnDecorate.hide();
			m_expBuffTxt.hide();
		}
		public void setDetails(int copyid){
			reset();
			m_msg.copyid = copyid;
			CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData(9,copyid) as CopyConfigData;
			int maxCount = copyConfig.getMaxcount();
			int doneCount = 0;
			ClientCopyDetail detail = AppCC.instance.copyController.getCopyDetailsInfo(copyConfig.getId());
			if(detail != null){
				doneCount = detail.donecount;
			}
			// Remaining attempts are clamped at zero: a max of 5 with 7 done gives 0.
			int leftCount = maxCount - doneCount;
			if(leftCount < 0){
				leftCount = 0;
			}
			m_countTxt.setParam(leftCount);
			// At or above MAX_COUNT the count text is hidden, but leftCount is still stored on its
			// param.
			if(maxCount >= CopyConfigData.MAX_COUNT){
				m_countTxt.hide();
			}else{
				m_countTxt.show();
				m_countTxt.m_content.text = LanguageConfig.instance.getCommonString(557,leftCount);
			}
			List<int> dropBagIds = null;
			// Drops are merged the same way as on the elite panel: monster drops first, then bags
			// chosen by whether the stage has stars.
			Dictionary<int,int> dropCounts = ConsumeUtility.getDropDicBy(copyConfig.getAllMonsterDropList());
			int star = AppCC.instance.copyController.getCopyStar(copyConfig.getId());
			if(star > 0){
				dropBagIds = copyConfig.getShowDropBag();
			}else{
				dropBagIds = copyConfig.getFirstShowDropBag();
			}
			foreach(int id in dropBagIds){
				List<KeyValueVO> mlist = ConsumeUtility.getDropList(id,-1,-1);
				foreach(KeyValueVO item in mlist){
					int tempCount = 0;
					if(dropCounts.ContainsKey(item.m_key)){
						tempCount = dropCounts[item.m_key];
					}
					dropCounts[item.m_key] = tempCount + item.m_value;
				}
			}
			// These base values are cleared first, so a stage without the reward shows zero for it.
			attr2BaseValue = 0;
			attr9BaseValue = 0;
			attr20BaseValue = 0;
			if(dropCounts.ContainsKey((int)AttributeType.ATT_EXP)){
				attr2BaseValue = dropCounts[(int)AttributeType.ATT_EXP];		
			}
			if(dropCounts.ContainsKey((int)AttributeType.ATT_GOLD)){
				attr9BaseValue = dropCounts[(int)AttributeType.ATT_GOLD];		
			}
			if(dropCounts.ContainsKey((int)AttributeType.ATT_MYSTICAL_COIN)){
				attr20BaseValue = dropCounts[(int)AttributeType.ATT_MYSTICAL_COIN];		
			}
			RoleData rd = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			int level = rd.getLevel();
			RoleLevelConfigData lvConfig = ConfigDataManagerCenter.getInstance().getData(25,level)as RoleLevelConfigData;
			long needTotle = lvConfig.getNeedExp();
			long curExp = rd.getCurExp();
			// For example, 1000 exp needed with 400 held shows 600.
			long leftExp = needTotle - curExp;
			m_needExp.m_label.text = leftExp.ToString();
			// This call must come after the base values are set, because it multiplies them.
			updateAwardDetails();
			ClientBuffInfo buff = AppCC.instance.myPlayerController.getBuffBy(kBuffFuncType.kBuffFuncType_CopyExpAdd);
			if(buff != null){
				m_expBuffTxt.show();
				m_expBuffTxt.setParam(buff.buffid);
				BuffConfigData  bfConfig = ConfigDataManagerCenter.getBuffConfig(buff.buffid);
				float addNum = 0;
				if(bfConfig != null){
					// The buff's add value is divided by 100 and shown with a percent sign, so
					// 2000 shows as 20%. Without a buff config the text shows 0%.
					addNum = bfConfig.getAddParamValue()/100;
				}
				m_expBuffTxt.m_label.text = StringUtils.combine(addNum.ToString(),"%");
			}
		}
		/// <summary>
		/// Total rounds chosen across all rows.
		/// </summary>
		public int getTotleRound(){
			int totle = 0;
			foreach(SingleWipeItemWrapper wiw in m_WipeItemList){
				totle += wiw.m_count;
			}
			return totle;
		}
		public void updateAwardDetails(){
			// Both lists are cleared so each call rebuilds them from the rows' current counts.
			m_msg.use_items.Clear();
			m_msg.use_items_count.Clear();
			int totle = 0;
			int haveRound = 0;
			int showTotle = 0;
			foreach(SingleWipeItemWrapper wiw in m_WipeItemList){
				int itemID = wiw.m_itemID;
				// Exp and gold scale with the sum of multiplier times count, while mystical coin
				// scales with rounds alone. For rows (multiplier 1, count 2) and (multiplier 2,
				// count 1), totle is 4 and haveRound is 3, so a base exp of 50 gives +200 and a
				// coin base of 10 gives +30.
				int beiShu = wiw.m_addBeiShu * wiw.m_count;
				totle += beiShu;
				haveRound += wiw.m_count;
				showTotle+= wiw.m_totleCount;
				// Rows with no count still add their m_totleCount to showTotle, but they are left
				// out of the request.
				if(wiw.m_count <= 0){
					continue;
				}
				m_msg.use_items.Add(itemID);
				m_msg.use_items_count.Add(wiw.m_count);
			}
			int attr2Value = attr2BaseValue * totle;
			int attr9Value = attr9BaseValue * totle;
			int attr20Value = attr20BaseValue * haveRound ;
			m_attr2Txt.m_label.text = StringUtils.combine("+",attr2Value);
			m_attr9Txt.m_label.text = StringUtils.combine("+",attr9Value);
			m_attr20Txt.m_label.text = StringUtils.combine("+",attr20Value);
			// When no row holds any item, Dall replaces wipe. Otherwise wipe shows, and it is
			// disabled until some round is chosen.
			if(showTotle <= 0){
				m_btnWipe.hide();
				m_btnDall.show();
			}else{
				m_btnWipe.show();
				m_btnDall.hide();
				if(haveRound <= 0){
					m_btnWipe.isEnabled = false;
				}else{
					m_btnWipe.isEnabled = true;
				}
			}
			PackageVolomeVO packVolume = AppCC.instance.itemController.getPackBagVolome(kPackageType.kPackageType_DecorationPack);
			// This check runs last and overrides the choice above. Once the unequipped decorations
			// reach the pack's total capacity minus MAX_SLOT, wipe and Dall hide and decorate
			// shows instead.
			int newMaxshow = packVolume.totleCount - DecorateTempleteConfigData.MAX_SLOT;
			RoleData rd = AppCC.instance.myPlayerController.getRoleData();
			int unequippedCount = packVolume.useCount - rd.getEquipDecorateCount();
			if(unequippedCount >= newMaxshow){
				m_btnWipe.hide();
				m_btnDall.hide();
				m_btnDecorate.show();
			}else{
				m_btnDecorate.hide();
			}
		}
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(m_btnWipe)){
				// Hiding the button stops a second send of the same request.
				wrapper.hide();
				ApplicationFacade.instance.SendNotification("WIPE_COPY_DO",m_msg);
			}else if(wrapper.Equals(m_btnClose)){
				GameFunction.hideMediator("WIPE_MEDIATOR");
			}else if(wrapper.Equals(m_btnDecorate)){
				GameFunction.showMediator("DECORATE_MEDIATOR");
			}else if(wrapper.Equals(m_btnDall)){
				// Opens the pocket wipe window if it is not visible; otherwise closes this panel.
				PocketWipeMediator pwMediator = ApplicationFacade.getInstance().RetrieveMediator("POCKET_WIPE_MEDIATOR") as PocketWipeMediator;
				if(!pwMediator.isWindowVisibled()){
					GameFunction.showMediator("POCKET_WIPE_MEDIATOR");	
				}else{
					GameFunction.hideMediator("WIPE_MEDIATOR");	
				}
			}
		}
		
		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
		}
		
		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
