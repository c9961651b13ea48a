/*
 * Runs a card-flip dig panel. Rewards are first drawn on the cards, then covered and cleared when
 * the start tweens finish, and after that the player flips cards one at a time, each flip sending
 * a DIG_DO notification. setDetails starts a dig from an inventory item by sending START_DIG_DO;
 * setItemDetails handles the copy-end case and loads the given reward list at once through
 * onDigAward. The item's extra value gives the number of free flips. After those are used, each
 * further flip is priced by dig config and capped by the VIP level's extra draw count.
 * setDrawAward reveals a reward on the last clicked card and recomputes the panel through
 * setCardLeftState.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.bridano.v2.item;
using com.bridano.v2.character;

namespace CyviDor
{
	public class DigCardWrapper : UIWrapper ,IUITweenerWrapperQueuePlayerEventListener, IPromptEventListener, IUIButtonWrapperEventListener,IButtonHookWrapperEventListenr
	{
		/// <summary>
		/// When m_digUID holds this marker, dig and end requests take their unique id from the
		/// COPY_END_DIG_UID global state instead.
		/// </summary>
		public const string DIG_BY_COPY_END ="digcopy";

		public UIWrapper m_cardContain = null;
		
		/// <summary>
		/// Each card's m_labelTxt param holds its own index, set in onInitWrapper. Its m_Txt param
		/// holds the revealed reward key, or 0 while the card is covered.
		/// </summary>
		public List<ButtonHookWrapper> m_cardList = null;
		
		/// <summary>
		/// Indexed in parallel with m_cardList, so it needs at least as many entries. A param of 1
		/// marks the card as opened and 0 as unopened, and the label shows that card's extra cost.
		/// </summary>
		public List<TextFieldWrapper> m_extraNeedList = null;
		
		public TextFieldWrapper m_cardTitleTxt = null;
		public TextFieldWrapper m_cardLeftCountTxt = null;
		/// <summary>
		/// Its param holds the extra-flip cost pair. Its m_content param is 1 when a flip may go
		/// ahead and 0 when the cost can't be paid, and it is visible only while extra flips are on
		/// offer.
		/// </summary>
		public TextFieldWrapper m_cardExtraCostTxt = null;
		
		/// <summary>
		/// Indexed by the clicked card, so it needs at least as many entries as m_cardList.
		/// </summary>
		public List<UIEffectHookWrapper> m_effectList = null;
		
		public UISpriteWrapper m_blockSp = null;
		
		public UIImageButtonWrapper m_btnClose = null;
		
		public UIImageButtonWrapper m_btnStart = null;
		
		private string m_digUID = string.Empty;
		
		/// <summary>
		/// -1 after reset means no card has been clicked, and setDrawAward ignores results until a
		/// click sets it.
		/// </summary>
		private int m_curClickIndex = 0;
		private int m_curDrawCount  = 0;
		/// <summary>
		/// Free flips, read from the item config's extra value.
		/// </summary>
		private int m_totleCanDrawCount  = 0;
		
		private int m_digItemID = 0;
		
		/// <summary>
		/// Collects rewards across onDigAward calls until reset clears it; setDrawAward reads it by
		/// index.
		/// </summary>
		private List<AttrKeyValue> m_digAwardList  = null;

		private int m_curIndex = 0;

		
		/// <summary>
		/// Created on the first send and reused for every later dig request.
		/// </summary>
		private MessageDigItemTreasureRequest msg= null;
		
		protected override void onDispose(bool destroy)
		{
			base.onDispose (destroy);
			
			UIWrapperHelper.instance.dispose (m_blockSp, false, destroy, true);
			m_blockSp = null;

			UIWrapperHelper.instance.dispose (m_cardList, false, destroy, true);
			m_cardList = null;
			UIWrapperHelper.instance.dispose (m_effectList, false, destroy, true);
			m_effectList = null;
			
			UIWrapperHelper.instance.dispose (m_cardContain, false, destroy, true);
			m_cardContain = null;
			
			UIWrapperHelper.instance.dispose (m_cardTitleTxt, false, destroy, true);
			m_cardTitleTxt = null;
			UIWrapperHelper.instance.dispose (m_cardLeftCountTxt, false, destroy, true);
			m_cardLeftCountTxt = null;
			UIWrapperHelper.instance.dispose (m_cardExtraCostTxt, false, destroy, true);
			m_cardExtraCostTxt = null;
			UIWrapperHelper.instance.dispose (m_extraNeedList, false, destroy, true);
			m_extraNeedList = null;
			
			UIWrapperHelper.instance.dispose (m_btnClose, false, destroy, true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose (m_btnStart, false, destroy, true);
			m_btnStart = null;
		}
		
		/// <summary>
		/// Tags each card with its index and the key "card", and listens to every card and both
		/// buttons. m_digAwardList is created here, so reset and onDigAward depend on this having
		/// run.
		/// </summary>
		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
			
			for (int i = 0; i < m_cardList.Count; i++)
			{
				ButtonHookWrapper wrapper = m_cardList[i];
				wrapper.m_labelTxt.setParam( i);
				wrapper.addListener(this);
				wrapper.buttonKey ="card" ;
			}

			m_digAwardList =new List<AttrKeyValue>();

			m_btnClose.addListener (this );
			m_btnStart.addListener (this );
		}
		
		/// <summary>
		/// Returns the panel to its pre-start state: cards unlocked and blank, extra labels at
		/// param 0 and hidden, counters zeroed, no card clicked, and only the start button visible.
		/// </summary>
		public void reset()
		{
			
			for (int i = 0; i < m_cardList.Count; i++)
			{
				TextFieldWrapper extraWrapper = m_extraNeedList[i];
				extraWrapper.setParam (0 );
				extraWrapper.hide();
				
				ButtonHookWrapper btnHook = m_cardList[i];

				btnHook.reset ();

				btnHook.m_SP.hide();
				btnHook.m_Txt.text =string.Empty;
				btnHook.m_Txt2.hide();
				btnHook.enableWrapper = true;
			}
			
			if(null != m_blockSp)
			{
				m_blockSp.hide();
			}

			m_cardContain.hide();
			m_cardTitleTxt.hide();
			m_cardExtraCostTxt.hide();
			m_cardLeftCountTxt.hide();
			
			m_curClickIndex = -1;
			m_curDrawCount = 0;
			m_totleCanDrawCount = 0;
			
			m_digItemID = 0;
			
			m_digUID = string.Empty;
			
			m_digAwardList.Clear ();
			
			m_btnClose.hide ();
			m_btnStart.show ();
		}
		
		/// <summary>
		/// Copy-end path: no START_DIG_DO is sent, the free-flip count comes from the item's extra
		/// value, and the rewards passed in are loaded right away.
		/// </summary>
		public void setItemDetails( int itemid, List<AttrKeyValue> list)
		{
			m_digItemID = itemid;
			m_digUID = DIG_BY_COPY_END;
			
			m_totleCanDrawCount = 0;
			
			ItemConfigData data = ConfigDataManagerCenter.getItemConfig(m_digItemID);
			m_totleCanDrawCount = data.getExtra();
			
			m_cardContain.show();
			
			this.onDigAward(list);
		}
		
		/// <summary>
		/// The free count becomes 0 on every call. An unknown uid changes nothing else, and the
		/// start request goes out only for items whose function type is dig.
		/// </summary>
		public void setDetails(string uid)
		{
			m_totleCanDrawCount = 0;
			
			ClientItem itemClient = AppCC.instance.itemController.getItem(uid);
			
			if(null != itemClient)
			{
				m_digItemID = itemClient.base_id;
				m_digUID = uid;
				m_cardContain.show();
				
				ItemConfigData itemConfigData = ConfigDataManagerCenter.getItemConfig(m_digItemID);
				
				if(null != itemConfigData)
				{
					if(ItemConfigData.FUN_TYPE_DIG == itemConfigData.getFuncType())
						{
						m_totleCanDrawCount = itemConfigData.getExtra();
						
						//发送开始挖掘请求
						ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.START_DIG_DO, m_digUID);
					}
				}
			}
		}
		
		/// <summary>
		/// Unlocks every card and hides the blocker, then chooses one of three looks. While free
		/// flips remain, it shows drawn and total counts and close param 1, so closing asks first.
		/// Once they are used up, close param is 0 and the panel either shows the extra cost per
		/// flip or locks every card.
		/// </summary>
		public void setCardLeftState()
		{
			for(int i = 0; i < m_cardList.Count; i ++)
			{
				ButtonHookWrapper btnHook = m_cardList[i];
				btnHook.enableWrapper = true;
			}
			
			if(null != m_blockSp)
			{
				m_blockSp.hide();
			}
			
			if(m_curDrawCount >= m_totleCanDrawCount)
			{
				//挖出宝箱之后可以选择退出
				m_btnClose.setParam(0);
				
				m_cardLeftCountTxt.hide();
				
				//额外翻牌消耗计算
				int extraCount = m_curDrawCount - m_totleCanDrawCount;
				
				//计算额外消耗
				DigConfigData digConfigData = ConfigDataManagerCenter.getDigConfig(m_curDrawCount + 1 , m_digItemID);
				
				//最大额外翻牌
				int vipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
				VipConfigData vipData = CDMC.instance.getData(ConfigDataType.VIP, vipLevel) as VipConfigData;
				int maxExtraCount = vipData.getTeamExtraDrawCount();
				// Example: with 3 free flips, 4 drawn and a VIP allowance of 2, extraCount is 1
				// and digCardNum is 1; with 9 cards remainCard is 5, so digCardNum stays 1.
				int digCardNum = maxExtraCount - extraCount;
				int remainCard = m_cardList.Count - m_curDrawCount; 
				
				if(remainCard < digCardNum)
				{
					digCardNum = remainCard;
				}
				
				// Having no extra flips left, or no dig config for the next flip number, locks
				// every card and hides its status text.
				if(0 >= digCardNum || null == digConfigData)
				{
					m_cardTitleTxt.hide();
					m_cardExtraCostTxt.hide();
					
					for(int i = 0; i < m_cardList.Count; i ++)
					{
						ButtonHookWrapper btnHook = m_cardList[i];
						btnHook.enableWrapper = false;
						btnHook.m_Txt2.hide();
					}
					
				}
				else
				{
					m_cardTitleTxt.show();
					m_cardExtraCostTxt.show();
					
					m_cardExtraCostTxt.m_label.text =  LanguageConfig.instance.getCommonString(CommonString.CostForDrawEx,digCardNum );
					
					KeyValueVO keyValueVO = ConsumeUtility.getComsumeListFirstVO(digConfigData.getConsume().m_key, digConfigData.getConsume().m_value);
					m_cardExtraCostTxt.setParam (keyValueVO );
					m_cardExtraCostTxt.m_content.text = StringUtils.combine("x", keyValueVO.m_value);
					// The player's held count of the cost item sets m_content's param: 0 makes
					// onClickHookWrapper ask about a VIP upgrade instead of flipping, and 1 lets
					// the flip through.
					int myCount= ConsumeUtility.getMyCountBy(keyValueVO.m_key,string.Empty);
					
					if(myCount < keyValueVO.m_value )
					{
						m_cardExtraCostTxt.m_content.setParam (0);
						m_cardExtraCostTxt.m_content.startErrorFlash();
					}
					else
					{
						m_cardExtraCostTxt.m_content.setOrignalColor();
						m_cardExtraCostTxt.m_content.setParam (1);
					}
				}
			}
			else
			{
				//没有挖完的时候不允许退出
				m_btnClose.setParam(1);
				
				m_cardTitleTxt.show();
				m_cardLeftCountTxt.show();
				
				// The label shows flips drawn and the content shows total free flips, for example
				// "2" and "5".
				m_cardLeftCountTxt.m_label.text = m_curDrawCount.ToString();
				m_cardLeftCountTxt.m_content.text = m_totleCanDrawCount.ToString();
				m_cardExtraCostTxt.hide();
				
				// Resets flips to allowed while free flips remain, replacing any 0 left by an
				// earlier extra-cost check.
				m_cardExtraCostTxt.m_content.setParam (1);
			}
			
		}
		
		/// <summary>
		/// Repeats the cost-label pass that setDrawAward runs, rechecking held counts for each
		/// unopened card, but does not show card covers.
		/// </summary>
		public void updateDrawAward()
		{
			for (int i = 0; i < m_cardList.Count; i++)
			{
				
				TextFieldWrapper extraWrapper = m_extraNeedList[i];
				int isOpen = (int)extraWrapper.getParam ();
				if(m_cardExtraCostTxt.visible && 0 == isOpen )
				{
					KeyValueVO keyValueVO = (KeyValueVO)m_cardExtraCostTxt.getParam();
					int value = ConsumeUtility.getMyCountBy(keyValueVO.m_key,string.Empty);
					
					extraWrapper.m_label.text =  StringUtils.combine("x",keyValueVO.m_value);
					
					if(  value < keyValueVO.m_value)
						{
						extraWrapper.m_label.startErrorFlash();
					}
					else
					{
						extraWrapper.m_label.setOrignalColor();
						extraWrapper.m_label.setParam( 1);
					}
					
					extraWrapper.show();
				}
			}
		}
		
		/// <summary>
		/// Reveals the reward at curDrawIndex on the last clicked card. If the index is past the
		/// stored rewards, or no card has been clicked, only m_curIndex changes.
		/// </summary>
		public void setDrawAward(int curDrawIndex)
		{
			m_curIndex = curDrawIndex;
			if(curDrawIndex >= m_digAwardList.Count)
			{
				return ;
			}
			
			
			if ( m_curClickIndex < 0)
			{
				return ;
			}
			
			UIEffectHookWrapper effectWrapper = m_effectList[m_curClickIndex];
			effectWrapper.play(string.Empty, null, false, 0);
			AttrKeyValue award = m_digAwardList[curDrawIndex];
			
			// The draw count goes up before setCardLeftState so its free-or-extra decision
			// includes this flip.
			m_curDrawCount ++;
			if(m_curClickIndex >= 0)
			{
				ButtonHookWrapper btnHook = m_cardList[m_curClickIndex];
				TextFieldWrapper extraWrapper = m_extraNeedList[m_curClickIndex];
				UIUtility.hookLazyObject(award.key, award.value, btnHook, false);
				
				string name = ConfigDataManagerCenter.getKeyName(award.key, true);
				
				btnHook.m_Txt.text = name;
				btnHook.m_Txt.setParam(award.key);
				
				btnHook.m_SP.hide();
				btnHook.m_Txt2.hide();

				// Marks this card as opened so the cost labels and covers below skip it.
				extraWrapper.setParam(1);
			}

			
			setCardLeftState();
			
			// Once free flips are used up, each unopened card shows its cover again and, while
			// extra flips are on offer, its own cost label.
			if(m_curDrawCount >= m_totleCanDrawCount)
			{
				//额外翻牌消耗计算
				for (int i = 0; i < m_cardList.Count; i++)
				{
					TextFieldWrapper extraWrapper = m_extraNeedList[i];
					int isOpen = (int)extraWrapper.getParam ();
					if(m_cardExtraCostTxt.visible && 0 == isOpen )
					{
						KeyValueVO keyValueVO = (KeyValueVO)m_cardExtraCostTxt.getParam();
						int value = ConsumeUtility.getMyCountBy(keyValueVO.m_key,string.Empty);
						extraWrapper.m_label.text =  StringUtils.combine("x",keyValueVO.m_value);
						
						if(  value < keyValueVO.m_value)
							{
							extraWrapper.m_label.startErrorFlash();
						}
						else
						{
							extraWrapper.m_label.setOrignalColor();
							extraWrapper.m_label.setParam( 1);
						}
						
						extraWrapper.show();
					}
					
					if(0 == isOpen )
					{
						ButtonHookWrapper btnHook = m_cardList[i];
						btnHook.m_SP.show();
					}
					
				}
			}
		}
		
		/// <summary>
		/// The loop adds each reward before it checks the card count and then stops. So 12 rewards
		/// with 9 cards stores 10 of them (indices 0 to 9) and draws 9.
		/// </summary>
		public void onDigAward(List<AttrKeyValue> digAwardList)
		{
			for(int i = 0 ; i < digAwardList.Count ; ++i)
			{
				
				AttrKeyValue award = digAwardList[i];
				
				m_digAwardList.Add(award);
				
				if(i >= m_cardList.Count)
				{
					break ;
				}
				
				ButtonHookWrapper btnHook = m_cardList[i];
				UIUtility.hookLazyObject(award.key, award.value, btnHook, false);
				
				string name = ConfigDataManagerCenter.getKeyName(award.key, true);
				
				btnHook.m_Txt.text = name;
			}
		}
		
		/// <summary>
		/// Chains the start tweens by their string tag. After "onCardWait", every card is covered,
		/// reset and given key 0, and queue 6 plays tagged "onCardWashEnd". After that tag, cards
		/// show their status text and unlock, the blocker hides, close appears and setCardLeftState
		/// fills in the counts.
		/// </summary>
		public void onUITweenerWrapperQueueComplete( IUITWeenerWrapperQueuePlayer player, object param)
		{
			string id = (string) param;
			
			if(id.Contains("onCardWait"))
			{
				for (int i = 0; i < m_cardList.Count; i++)
				{
					ButtonHookWrapper btnHook =m_cardList[i];
					btnHook.m_SP.show ();
					btnHook.reset();
					btnHook.m_Txt.text = string.Empty;
					btnHook.m_Txt.setParam(0);
				}
				
				UITweenerWrapperManager.instance.playTweenerQueue("CommonWindowp2PF", 6, null, false, this , "onCardWashEnd",false,false);
			}
			else if(id.Contains("onCardWashEnd"))
			{
				for (int i = 0; i < m_cardList.Count; i++)
				{
					ButtonHookWrapper btnHook = m_cardList[i];
					btnHook.m_Txt2.show();
					btnHook.enableWrapper = true;
				}
				
				if(null != m_blockSp)
				{
					m_blockSp.hide();
				}
				
				m_btnClose.show ();
				m_cardTitleTxt.show ();
				
				setCardLeftState();
			}
		}


		/// <summary>
		/// Clicks are handled in order. Before start, the card's m_key opens an item popup. A
		/// revealed card opens a popup for its reward key. A blocked extra cost asks about a VIP
		/// upgrade. Otherwise the card index is stored and the dig is sent, behind an OK/Cancel
		/// prompt while the extra cost is shown.
		/// </summary>
		public void onClickHookWrapper( ButtonHookWrapper wrapper)
		{
			if(m_btnStart.visible)
			{
				int id= int.Parse(wrapper.m_key );
				AppCC.instance.popUpController.showPopInfo (PopInfoDefine.TYPE_ITEM,id);
				return;
			}
			
			int i= (int)wrapper.m_Txt.getParam ();
			if(i > 0)
			{
				AppCC.instance.popUpController.showPopInfo (PopInfoDefine.TYPE_ITEM,i);

				return;
			}

			int canOpen=(int)m_cardExtraCostTxt.m_content.getParam ();
			if(0 == canOpen)
			{   
				string content = LanguageConfig.instance.getCommonString(CommonString.Tips_Content_3);
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ASK_UP_VIP, content);
				return ;
			}
			
			m_curClickIndex = (int)wrapper.m_labelTxt.getParam();
			
			if(m_cardExtraCostTxt.visible)
			{
				string content = LanguageConfig.instance.getCommonString(CommonString.EndDig_Continue);
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(content, string.Empty, StringUtils.combine("digextra") , PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
			}
			else
			{
				dig2Server ();
			}
		}

		/// <summary>
		/// Locks every card and shows the blocker; setCardLeftState unlocks them again when
		/// setDrawAward handles the result.
		/// </summary>
		private void dig2Server()
		{
			for (int i = 0; i < m_cardList.Count; i++)
			{
				ButtonHookWrapper btnHook = m_cardList[i];
				btnHook.enableWrapper = false;
			}

			if(null != m_blockSp)
			{
				m_blockSp.show();
			}

			if(null==msg)
			{
				msg = new MessageDigItemTreasureRequest();
			}

			// The copy-end marker swaps in the unique id from global state.
			if(m_digUID.Equals(DIG_BY_COPY_END))
			{
				msg.uniqueid = (string)GlobalStateCenter.getInstance().getGlobalStateObject(GlobalStateCenter.StateType.COPY_END_DIG_UID);
			}
			else
			{
				msg.uniqueid =  m_digUID;
			}
			
			if(m_cardExtraCostTxt.visible)
			{
				msg.item_id =0;
			}
			else
			{
				msg.item_id =0;
			}
			msg.all = 0;
			ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.DIG_DO, msg);
		}
		/// <summary>
		/// Only OK is handled. "digout" ends the dig using the matching unique id and hides the
		/// common window mediator. "digextra" sends the flip for the card index that
		/// onClickHookWrapper stored before prompting.
		/// </summary>
		public void onPromptResponse( PromptDefine.ButtonStyle buttonStyle, object param)
		{
			if(buttonStyle == PromptDefine.ButtonStyle.Ok)	// 点击确定按钮后的操作
			{
				string id = (string) param;
				
				if(id.Contains("digout"))
				{
					if(m_digUID.Equals(DIG_BY_COPY_END))
					{
						string uid = (string)GlobalStateCenter.getInstance().getGlobalStateObject(GlobalStateCenter.StateType.COPY_END_DIG_UID);
						ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.END_DIG_DO, uid);
					}
					else
					{
						ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.END_DIG_DO, m_digUID);
					}
					
					GameFunction.hideMediator(WindowMediatorNameDefine.COMMON_WINDOW2_MEDIATOR);
				}
				else if(id.Contains("digextra"))
				{
					dig2Server();
				}
			}
		}
		
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(m_btnClose))
			{
				// This is the param setCardLeftState sets: above 0 while free flips remain, so
				// ending asks for confirmation first.
				int action = (int)wrapper.getParam ();
				if(action > 0)
				{
					string content = LanguageConfig.instance.getCommonString (CommonString.Dig_Out);
					ApplicationControllerCenter.getInstance ().promptApplicationController ().showPromptMessageBox(content, string.Empty, "digout", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel,this, PromptDefine.AudioStyle.Confirm);

				}
				else
				{
					// Ends the dig as the "digout" prompt's OK does.
					onPromptResponse(PromptDefine.ButtonStyle.Ok, "digout");
				}
			}
			else if(wrapper.Equals(m_btnStart))
			{
				// Hiding start also switches card clicks from popup mode to flip mode, and the
				// blocker stays up while queue 7 plays tagged "onCardWait".
				m_btnStart.hide();

				if(null != m_blockSp)
				{
					m_blockSp.show();
				}

				UITweenerWrapperManager.instance.playTweenerQueue("CommonWindowp2PF", 7, null, false, this , "onCardWait",false,false);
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
