/*
 * Drives a gold-buying panel: how many purchases remain, the gold cost of the next one, and a
 * scrolling log of past purchases. updateState reads the player's role data and VIP config to
 * count the remaining buys and pick the text and button visibility. It then stores a state code of
 * 0, 1 or 2 on the button label's param. onUIButtonWrapperClick reads that code to send a
 * VIP-upgrade prompt, an open-VIP prompt, or the buy request. updateState therefore has to run
 * before the button can be clicked meaningfully.
 */
using UnityEngine;
using com.bridano.v2;
using com.bridano.v2.character;
using com.bridano.v2.item;
using com.bridano.v2.shop;
using com.bridano.v2.social;
using com.bridano.v2.gang;
using PureMVC.Interfaces;
using System.Collections.Generic;
using com.bridano.v2.Operating;

namespace CyviDor {
	public class BuyGoldWrapper : UIParamWrapper, IUIButtonWrapperEventListener {
		public TextFieldWrapper m_goldTxt;
		public UIImageButtonWrapper m_btnPray;
		public UIEffectHookWrapper m_pray_effect;

		public UIWrapper m_LabelContain;
		public UIScrollLabelWrapper m_LabelSystemContent;

		/// <summary>
		/// String ids for log lines; one is picked at random for each entry, so the list must not
		/// be empty.
		/// </summary>
		public List<int> m_lanids; 


		protected override void onDispose(bool destroy) {
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_LabelContain, false, destroy, true); m_LabelContain = null;
			UIWrapperHelper.instance.dispose(m_goldTxt, false, destroy, true); m_goldTxt = null;
			UIWrapperHelper.instance.dispose(m_btnPray, false, destroy, true); m_btnPray = null;
			UIWrapperHelper.instance.dispose(m_LabelSystemContent, false, destroy, true); m_LabelSystemContent = null;
			UIWrapperHelper.instance.dispose(m_pray_effect, false, destroy, true); m_pray_effect = null;
		}

		protected override void onInitWrapper() {
			base.onInitWrapper();
			m_btnPray.addListener(this);
		}

		/// <summary>
		/// Re-enabling here undoes the disable done after a buy click, because updateState calls
		/// reset first.
		/// </summary>
		public void reset(){
			m_btnPray.hide();
			m_btnPray.isEnabled = true;
		}
		public void resetHistory() {
			m_LabelSystemContent.clearScrollText();
		}

		public void updateHistory(List<ClientBuyGoldLog> infos) {
			m_LabelSystemContent.clearScrollText();

			// Entries are appended from the end of the list backwards, so the last element of
			// infos becomes the first line, and the view is then scrolled to the top.
			for(int i = infos.Count-1; i >=0; i--) {
				ClientBuyGoldLog info = infos[i];
				string name = GameFunction.getServerMergeName(info.role_name, info.role_id, -1);
				// The local player's own purchases show a common string in place of their name.
				if(info.role_id == GameCommonInfo.MY_UID) {
					name = LanguageConfig.instance.getCommonString(1644);
				};
				string time = GameFunction.getDateFromNowOn(info.time);
				// use_gold is negated before formatting, so a stored value of -50 is shown as 50.
				int price = -info.use_gold;
		
				int r = UtilityFunction.rangeInt(0, m_lanids.Count-1);
				int lid = m_lanids[r];
				string msg = LanguageConfig.instance.getCommonString(lid, time, name, price, info.get_gold);
				m_LabelSystemContent.appendScrollText(msg);
			};
			
			m_LabelSystemContent.scrollToTop();
		
		}

		public void playEffect() {
			
			// Stopping first makes repeated calls restart the effect from the beginning.
			m_pray_effect.stop();
			m_pray_effect.play();	
		}
		
		public void updateState(){
			reset();
			RoleData myRoleData = AppCC.instance.myPlayerController.getRoleData();
			int myBuy = myRoleData.getBuyGoldCount();
			VipConfigData vipCfg = CDMC.instance.getData(ConfigDataType.VIP, myRoleData.getVipLevel()) as VipConfigData;
			VipConfigData vipCfg2 = null;
			int maxNum = vipCfg.getBuyGoldCount();
			// Scans VIP ids above the player's, up to 19, for the first one that allows more buys
			// than the current max. vipCfg2 stays non-null only when such a level is found.
			// Example: VIP 3 allows 5, VIP 4 allows 5 and VIP 5 allows 8, so vipCfg2 ends as the
			// VIP 5 config.
			int idx  = vipCfg.getId()+1;
			for(int i = idx; i < 20; i++) {
				vipCfg2 = CDMC.instance.getData(ConfigDataType.VIP, i) as VipConfigData;
				if(vipCfg2 == null){
					break;
				};
				int num2 = vipCfg2.getBuyGoldCount();
				if(num2 > maxNum) {
					break;
				};
				vipCfg2 = null;
			};
			// Remaining buys are clamped at 0 when the player has bought more than the current
			// max.
			int sub = maxNum - myBuy;
			if(sub < 0) {
				sub = 0;
			};
			// The cost config is keyed by the next purchase number; after 2 buys it looks up id 3.
			// If none exists, the cost label is left untouched.
			BuyGoldConfigData buyCfg = CDMC.instance.getData(ConfigDataType.BUY_GOLD, (myBuy + 1)) as BuyGoldConfigData;
			// Three cases: buys remain, so the button shows; none remain but a higher VIP level
			// allows more, so the button shows with a different string; none remain and no higher
			// level helps, so it hides.
			if(sub > 0) {
				m_goldTxt.m_content.text = LanguageConfig.instance.getCommonString(2457, new object[]{(sub)});
				m_btnPray.show();
			} else if(sub == 0 && vipCfg2 != null ){
				m_goldTxt.m_content.text = LanguageConfig.instance.getCommonString(2458, new object[]{(sub)});
				m_btnPray.show();
			} else {
				m_goldTxt.m_content.text = LanguageConfig.instance.getCommonString(2457, new object[]{(sub)});
				m_btnPray.hide();
			};
			
			if(buyCfg != null) {
				KeyValueVO kv = ConsumeUtility.getComsumeListFirstVO(buyCfg.getConsmue());
				int myGold = myRoleData.getGold();
				int costGold = kv.m_value;
				m_btnPray.m_userLabel.text = costGold.ToString();
				// Param codes: 0 means no buys left but a higher VIP exists, 1 means gold is
				// short, 2 means the buy can go ahead. Code 0 takes precedence even when gold is
				// short.
				if(sub == 0 && vipCfg2 != null){
					m_btnPray.m_userLabel.setParam(0);
					if(myGold < costGold){
						m_btnPray.m_userLabel.startErrorFlash();
					}else{
						m_btnPray.m_userLabel.setOrignalColor();	
					};
				}else if(myGold < costGold) {
					m_btnPray.m_userLabel.startErrorFlash();
					m_btnPray.m_userLabel.setParam(1);
				} else {
					m_btnPray.m_userLabel.setParam(2);
					m_btnPray.m_userLabel.setOrignalColor();
				};
			};
		}
		
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper){
			if(wrapper.Equals(m_btnPray)){
				int state = (int)m_btnPray.m_userLabel.getParam();
				if(state == 0){
					ApplicationFacade.getInstance().SendNotification("ASK_UP_VIP",LanguageConfig.instance.getCommonString(1741));
					return;
				}else if(state == 1){
					ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
					return;
				};
				ApplicationFacade.getInstance().SendNotification("BUY_GOLD_DO");
				// Disabled until the next updateState, whose reset turns it back on.
				wrapper.isEnabled = false;
			};
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper){

		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed){

		}
		
	}
}
