/*
 * Shows the result of wiping a copy one round at a time, then lets the player wipe again.
 * setDetails copies the award list, sets m_round to 1 and calls showRoundAward. That method
 * displays the summed rewards of the first m_round entries, advances m_round and replays
 * m_waitTween, whose finish calls showRoundAward again, until every round is shown. m_btnWipe's
 * param holds the energy cost, which updateMyValue compares with the player's energy to enable or
 * disable the button. A wipe click sends the shared request m_msg, with a count of 1 or the count
 * taken from m_btnCheck's name when its notice sprite is visible.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.copy;
using com.bridano.v2.character;

namespace CyviDor
{
	public class EliteResultWipeWrapper:UIParamWrapper,IUIButtonWrapperEventListener
	{
		public List<ButtonHookWrapper> m_HeadList;
		public TextFieldWrapper m_attr33Txt;
		public TextFieldWrapper m_attr9Txt;
		public UILabelWrapper m_titleTxt;
		public UIImageButtonWrapper m_btnCheck;
		public UIImageButtonWrapper m_btnWipe;
		public UIImageButtonWrapper m_btnClose;
		public UIImageButtonWrapper m_btnBuyEnergy;
		public TextFieldWrapper m_energyTxt;

		/// <summary>
		/// Reused for every request: setDetails sets copyid, and the wipe click sets wipecount.
		/// </summary>
		private MessageStartWipeCopyExRequest m_msg;

		/// <summary>
		/// Tween duration, and so the pause between rounds.
		/// </summary>
		public float m_waitSecs = 1f;
		public TweenPosition m_waitTween;
		/// <summary>
		/// One-based number of rounds summed on screen; showRoundAward increments it after each
		/// display.
		/// </summary>
		private int m_round;

		private List<ClientWipeCopyInfoEx> m_awardList;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_titleTxt,false, destroy,true);
			m_titleTxt =null;
			UIWrapperHelper.instance.dispose(m_btnCheck,false, destroy,true);
			m_btnCheck =null;
			UIWrapperHelper.instance.dispose(m_btnClose,false, destroy,true);
			m_btnClose =null;
			UIWrapperHelper.instance.dispose(m_btnWipe,false, destroy,true);
			m_btnWipe =null;

			UIWrapperHelper.instance.dispose(m_btnBuyEnergy,false, destroy,true);
			m_btnBuyEnergy =null;
			UIWrapperHelper.instance.dispose(m_energyTxt,false, destroy,true);
			m_energyTxt =null;
			UIWrapperHelper.instance.dispose(m_attr33Txt,false, destroy,true);
			m_attr33Txt =null;
			UIWrapperHelper.instance.dispose(m_attr9Txt,false, destroy,true);
			m_attr9Txt =null;
			UIWrapperHelper.instance.dispose(m_HeadList,false, destroy,true);
			m_HeadList =null;
        }
		
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			m_btnWipe.addListener(this);
			m_btnBuyEnergy.addListener(this);
			m_btnClose.addListener(this);
			m_btnCheck.addListener(this);
			// The check button's object name must be an integer; int.Parse throws otherwise. That
			// number becomes the multi-wipe count.
			int checkCount = int.Parse(m_btnCheck.name);
			m_btnCheck.setParam(checkCount);
			m_msg = new MessageStartWipeCopyExRequest();
			m_btnWipe.setParam(0);
			m_waitTween.duration = m_waitSecs;
			m_waitTween.enabled = false;
			m_waitTween.ResetToBeginning();
			
			// Each tween finish advances one round through FinishTween.
			EventDelegate.Add(m_waitTween.onFinished,FinishTween);
		}

		public void destoryAvatar()
		{

		}

		/// <summary>
		/// Clears the reward slots, turns the multi-wipe toggle off, and sets the cost param back
		/// to 0 and the count back to 1.
		/// </summary>
		public void reset()
		{
			foreach(ButtonHookWrapper item in this.m_HeadList)
			{
				item.reset();
				item.m_bgSP.spriteName = ConfigDataManagerCenter.getItemBgSpriteName(0);
			}
			m_btnCheck.m_noticeSP.hide();
			m_msg.wipecount = 1;
			m_btnWipe.setParam(0);
			m_btnWipe.show();
		}

		/// <summary>
		/// The cost comes from m_btnWipe's param. With energy 5 and cost 6, the button is disabled
		/// and its label flashes; with a param of 0 it is always enabled.
		/// </summary>
		public void updateMyValue()
		{
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			int level = roleData.getLevel();
			RoleLevelConfigData roleLevelData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ROLE_LEVEL,level) as RoleLevelConfigData;
			int energy = roleData.getEnergy();
			int maxEnergy = roleLevelData.getMaxEnergy();
			m_energyTxt.m_label.text = StringUtils.combine(energy.ToString(),"/" , maxEnergy.ToString());

			int myEnergy = roleData.getEnergy();
			int needEnergy = (int)m_btnWipe.getParam();
			m_btnWipe.m_userLabel.text = StringUtils.combine("x" , needEnergy);
			if(myEnergy < needEnergy)
			{
				m_btnWipe.isEnabled = false;
				this.m_btnWipe.m_userLabel.startErrorFlash();
			} else {
				m_btnWipe.isEnabled = true;
				this.m_btnWipe.m_userLabel.setOrignalColor();
			}
			

		}
		protected void FinishTween()
		{
			m_waitTween.enabled = false;
			showRoundAward();
		}

		private void showRoundAward(){
			// With 3 entries, rounds 1 to 3 are shown. After the third, m_round is 4, so the next
			// tween finish returns without restarting the tween.
			if(m_round > m_awardList.Count)
			{
				return ;
			}
			m_titleTxt.text = LanguageConfig.instance.getCommonString(2033,m_round);
			Dictionary<int,int> attrDic = new Dictionary<int, int>();
			// Totals are cumulative: each round sums entries 0 to m_round - 1, so the last round
			// shows the whole wipe.
			for(int index = 0 ; index < m_round ; index ++){
				ClientWipeCopyInfoEx info = m_awardList[index];
				foreach(AttrKeyValue vo in info.vattr)
				{
					int value = 0;
					if(attrDic.ContainsKey(vo.key)){
						value = attrDic[vo.key];
					}
					attrDic[vo.key] = value + vo.value;
				}
			}
			int exp = 0;
			int vip = 0;
			// Keys 33 and 9 go to their own labels and show "+0" when absent.
			if(attrDic.ContainsKey(33))
			{
				exp = attrDic[33];
			}
			if(attrDic.ContainsKey(9))
			{
				vip = attrDic[9];
			}
			m_attr33Txt.m_label.text = StringUtils.combine("+" , exp);
			m_attr9Txt.m_label.text = StringUtils.combine("+" , vip);

			int itemIndex = 0;
			foreach(int key in attrDic.Keys)
			{
				if(!ItemConfigData.isItemRange(key)){
					continue;
				}
				int value =attrDic[key];
				if(itemIndex >= m_HeadList.Count)
				{
					break;
				}
				ButtonHookWrapper item = m_HeadList[itemIndex];
				item.m_bgSP.spriteName = ConfigDataManagerCenter.getItemBgSpriteName(key);
				UIUtility.hookLazyObjectWithWords(key,value.ToString(),item);
				itemIndex ++;
			}

			m_round ++;
			m_waitTween.ResetToBeginning();
			m_waitTween.enabled = true;
			m_waitTween.PlayForward();
		}
		/// <summary>
		/// reset sets the cost param to 0, so the last updateMyValue must run after the new cost is
		/// stored. Copying the list keeps the caller's list separate from the one the tween reads
		/// later.
		/// </summary>
		public void setDetails(int copyid,List<ClientWipeCopyInfoEx> awardList){
			updateMyValue();
			reset();

			m_msg.copyid = copyid;
			// More than one entry turns the multi-wipe toggle on, so the next wipe repeats the
			// same count.
			if(awardList.Count > 1)
			{
				m_btnCheck.m_noticeSP.show();
			}
			m_round = 1;
			CopyConfigData copyData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, copyid) as CopyConfigData;
			if(m_awardList == null)
			{
				m_awardList = new List<ClientWipeCopyInfoEx>();
			}
			else
			{
				m_awardList.Clear();
			}
			m_awardList.AddRange(awardList);
			showRoundAward();
			int needEnergy = copyData.needEnergy();
			m_btnWipe.setParam(needEnergy);
			updateMyValue();
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(m_btnWipe))
			{
				// Hidden until reset, called from setDetails, shows it again, so one request is
				// sent per result.
				wrapper.hide();
				if(!m_btnCheck.m_noticeSP.visible)
				{
					m_msg.wipecount = 1;
				}
				else
				{
					int wipe = (int)m_btnCheck.getParam();
					m_msg.wipecount = wipe;
				}
				ApplicationFacade.instance.SendNotification("WIPE_COPY_DO",m_msg);
			}
			else if(wrapper.Equals(m_btnClose))
			{
				GameFunction.hideMediator("WIPE_MEDIATOR");
			}
			else if(wrapper.Equals(m_btnBuyEnergy)){
				ApplicationFacade.getInstance().SendNotification("TRY_BUY_ENERGY");
			}
			else if(wrapper.Equals(m_btnCheck))
			{
				if(m_btnCheck.m_noticeSP.visible)
				{
					m_btnCheck.m_noticeSP.hide();
				}
				else
				{
					m_btnCheck.m_noticeSP.show();
				}
			}
		}
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper){}
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed){}
	}
    
}
