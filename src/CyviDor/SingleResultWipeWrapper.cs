/*
 * Plays sweep results back one round at a time. setDetails copies the per-round results, sets the
 * round to 1 and shows it. After that, the timer built from m_waitSecs and onTimeCount goes
 * through FinishTween back into showRoundAward, one round per tick. When the rounds run out, the
 * close button appears and the timer stops. Each round shows running totals for rounds 1 to
 * m_round: exp, gold and mystical coin in the text fields, business items of three qualities
 * counted into the m_shitList labels, and other items in the head slots. A tip shows that round's
 * own rewards.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.copy;
namespace CyviDor
{
	public class SingleResultWipeWrapper : UIParamWrapper,IUIButtonWrapperEventListener
	{
		public float m_waitSecs = 1.0f;
		public TextFieldWrapper m_attr2Txt;
		public TextFieldWrapper m_attr9Txt;
		public TextFieldWrapper m_attr20Txt;
		public UILabelWrapper m_titleTxt;
		public List<ButtonHookWrapper> m_HeadList;
		/// <summary>
		/// Holds the m_shitList buttons. It is shown only while the PaoShang system is open for the
		/// player.
		/// </summary>
		public UIWrapper m_shitContain;
		/// <summary>
		/// Each button's object name must parse as an integer, which becomes its param.
		/// showRoundAward writes to indexes 0, 1 and 2, so at least three buttons are needed.
		/// </summary>
		public List<UIImageButtonWrapper> m_shitList;
		public UIImageButtonWrapper m_btnClose;
		public TweenPosition m_waitTween;
		
		private STTimer m_timer;
		public List<AttrKeyValue> m_showAwardList;
		/// <summary>
		/// One-based number of the round to show next. showRoundAward sums rounds up to it, then
		/// increments it.
		/// </summary>
		private int m_round;
		private List<ClientWipeCopyInfoEx> m_awardList;
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose (m_attr2Txt,false,destroy);
			m_attr2Txt = null;
			UIWrapperHelper.instance.dispose (m_attr9Txt,false,destroy);
			m_attr9Txt = null;
			UIWrapperHelper.instance.dispose (m_attr20Txt,false,destroy);
			m_attr20Txt = null;
			UIWrapperHelper.instance.dispose (m_titleTxt,false,destroy);
			m_titleTxt = null;
			UIWrapperHelper.instance.dispose (m_shitContain,false,destroy);
			m_shitContain = null;
			UIWrapperHelper.instance.dispose (m_btnClose,false,destroy);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose<UIImageButtonWrapper> (m_shitList,false,destroy);
			m_shitList = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper> (m_HeadList,false,destroy);
			m_HeadList = null;
		}
		
		public void stopTimer(){
			if(m_timer != null){
				m_timer.Stop();
			}
		}
		
		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
			m_btnClose.addListener(this);
			foreach(UIImageButtonWrapper bw in m_shitList){
				int dest = int.Parse(bw.name);
				bw.setParam(dest);
			}
			m_showAwardList = new List<AttrKeyValue>();
			// The timer is created stopped; showRoundAward starts it after the first round.
			m_timer = new STTimer(m_waitSecs,onTimeCount);
			m_timer.Stop();	
			m_waitTween.duration = m_waitSecs;
			m_waitTween.enabled = false;
			m_waitTween.ResetToBeginning();
		}
		
		public void reset(){
			m_btnClose.hide();
			foreach(UIImageButtonWrapper shitbw in m_shitList){
				int shitNum = (int) shitbw.getParam();
				// The label string id comes from the button's param: param 1 gives 2016, the same
				// id showRoundAward uses for the first button.
				int id = 2015 + shitNum;
				shitbw.m_userLabel.text = LanguageConfig.instance.getCommonString(id,0);
			}
			foreach(ButtonHookWrapper bw in m_HeadList){
				bw.reset();
				bw.m_bgSP.spriteName = ConfigDataManagerCenter.getItemBgSpriteName(0);
			}
			stopTimer();
			bool open = AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_PaoShang);
			if(open){
				m_shitContain.show();
			}else{
				m_shitContain.hide();
			}
		}
		
		protected void onTimeCount(){
			FinishTween();
		}
		
		protected void FinishTween(){
			showRoundAward();	
		}
		
		private void showRoundAward(){
			m_showAwardList.Clear();
			// Stops once m_round passes the number of rounds: with 3 rounds, calls show rounds 1,
			// 2 and 3, and the fourth call shows close.
			if(m_round > m_awardList.Count ){
				m_btnClose.show();
				stopTimer();
				return;
			}
			m_titleTxt.text = LanguageConfig.instance.getCommonString(2033,m_round);
			Dictionary<int,int> dict = new Dictionary<int, int>();
			// Totals add up every round so far. At round 2, gold of 100 and then 150 shows as
			// +250.
			for(int i = 0; i < m_round; i++){
				ClientWipeCopyInfoEx tempClientWipeInfo = m_awardList[i];
				foreach(AttrKeyValue kvo in tempClientWipeInfo.vattr){
					int tempCount = 0;
					if(dict.ContainsKey(kvo.key)){
						tempCount = dict[kvo.key];
					}
					dict[kvo.key] = tempCount + kvo.value;
				}
			}
			// The tip lists only the latest round's rewards, not the running totals.
			int index = m_round -1;
			if(index >= 0 && index < m_awardList.Count){
				m_showAwardList.Clear();
				m_showAwardList.AddRange(m_awardList[index].vattr);
				EffectMediator.showAwardCommonTips(m_showAwardList,null,null);
			}
			int attr2Value = 0;
			int attr9Value = 0;
			int attr20Value = 0 ;
			if(dict.ContainsKey((int)AttributeType.ATT_EXP)){
				attr2Value = dict[(int)AttributeType.ATT_EXP];		
			}
			if(dict.ContainsKey((int)AttributeType.ATT_GOLD)){
				attr9Value = dict[(int)AttributeType.ATT_GOLD];		
			}
			if(dict.ContainsKey((int)AttributeType.ATT_MYSTICAL_COIN)){
				attr20Value = dict[(int)AttributeType.ATT_MYSTICAL_COIN];		
			}
			m_attr2Txt.m_label.text = StringUtils.combine("+",attr2Value);
			m_attr9Txt.m_label.text = StringUtils.combine("+",attr9Value);
			m_attr20Txt.m_label.text = StringUtils.combine("+",attr20Value);
			int blueShitNum = 0;
			int purpleShitNum = 0;
			int goldShitNum = 0;
			int count = 0;
			foreach(int itemID in dict.Keys){
				int itemCount = dict[itemID];
				if(!ItemConfigData.isItemRange(itemID)){
					continue;
				}
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(itemID);
				if(itemConfig == null){
					continue;
				}
				// Business items of quality 3, 4 or 6 go into the three counters instead of slots.
				// Business items of other qualities fall through to the slots.
				if(itemConfig.getFuncType() == ItemConfigData.FUN_TYPE_BUSINESS){
					if(itemConfig.getQuality() == QualityDefine.QUALITY_3){
							blueShitNum += itemCount;
							continue;
					}else if(itemConfig.getQuality() == QualityDefine.QUALITY_4){
							purpleShitNum += itemCount;
							continue;
					}else if(itemConfig.getQuality() == QualityDefine.QUALITY_6){
							goldShitNum += itemCount;
							continue;
					}
				}
				// This uses continue rather than break, so items after the slots are full still
				// reach the business counters above.
				if(count >= m_HeadList.Count){
					continue;
				}
				ButtonHookWrapper bw = m_HeadList[count];
				bw.m_bgSP.spriteName = ConfigDataManagerCenter.getItemBgSpriteName(itemID);
				UIUtility.hookLazyObjectWithWords(itemID,itemCount.ToString(),bw);
				count++;
			}
			UIImageButtonWrapper tempBW = m_shitList[0];
			tempBW.m_userLabel.text = LanguageConfig.instance.getCommonString(2016,blueShitNum);
			UIImageButtonWrapper tempBW2 = m_shitList[1];
			tempBW2.m_userLabel.text = LanguageConfig.instance.getCommonString(2017,purpleShitNum);
			UIImageButtonWrapper tempBW3 = m_shitList[2];
			tempBW3.m_userLabel.text = LanguageConfig.instance.getCommonString(2018,goldShitNum);
			// Moves to the next round and starts the timer on the first pass only.
			m_round++;
			if(!m_timer.isStart()){
					m_timer.Start();
			}
		}
		public void setDetails(List<ClientWipeCopyInfoEx> awardList){
			reset();
			m_round = 1;
			// The list is reused and cleared rather than replaced, so it holds a copy and not the
			// caller's list.
			if(m_awardList == null){
				m_awardList = new List<ClientWipeCopyInfoEx>();
			}else{
				m_awardList.Clear();
			}
			m_awardList.AddRange(awardList);
			showRoundAward();
		}
		
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(m_btnClose)){
				GameFunction.hideMediator("WIPE_MEDIATOR");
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
