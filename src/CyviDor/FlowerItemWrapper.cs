/*
 * Shows one flower choice in the gift window: its name, cost and rewards, plus a send button whose
 * state follows the player's stock, VIP level and whether the target has already received a
 * flower. setDetails binds the cell to a target, storing the target id and flower id in m_vo and
 * m_charid. It also records on the send button's label parameter whether a click should send or
 * ask to open VIP. The click handler reads that parameter, checks the daily limit and the target,
 * then sends SEND_FLOWER_DO with m_vo. reset hides the controls and clears the target, so
 * setDetails must run again before a send can go out.
 */
namespace CyviDor
{
	using UnityEngine;
	using System.Collections.Generic;

	//鲜花网格
	class FlowerItemWrapper : UIWrapper, IUIButtonWrapperEventListener
	{
		//名字
		public UILabelWrapper m_nameTxt;
		//仙气数量
		public TextFieldWrapper m_award100Txt;		
		//经验数量
		public TextFieldWrapper m_award23Txt;
		//今日已赠送
		public UILabelWrapper m_sendYetTxt;	
		//需要VIP
		public UILabelWrapper m_needVipTxt;			
		//赠送按钮
		public UIImageButtonWrapper m_btnSend;
		//鲜花图标
		public UISpriteWrapper m_xiangSp;
		
		//鲜花ID
		public int m_flowerID = 0;
		//鲜花发送数据
		protected KeyValueVO m_vo;			
		/// <summary>
		/// Target character id, set by setDetails and cleared to 0 by reset; a click while it is 0
		/// shows prompt 1522 instead of sending.
		/// </summary>
		[HideInInspector]
		public int m_charid;
		
		public FlowerItemWrapper()
		{}

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			
			UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy);
			m_nameTxt = null;
			
			UIWrapperHelper.instance.dispose(m_award100Txt, false, destroy);
			m_award100Txt = null;
			
			UIWrapperHelper.instance.dispose(m_award23Txt, false, destroy);
			m_award23Txt = null;
			
			UIWrapperHelper.instance.dispose(m_sendYetTxt, false, destroy);
			m_sendYetTxt = null;
			
			UIWrapperHelper.instance.dispose(m_needVipTxt, false, destroy);
			m_needVipTxt = null;
			
			UIWrapperHelper.instance.dispose(m_btnSend, false, destroy);
			m_btnSend = null;
			
			UIWrapperHelper.instance.dispose(m_xiangSp, false, destroy);
			m_xiangSp = null;
		}
		
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			
			m_btnSend.addListener(this);
			// The icon sprite is named by the flower id, e.g. flower 3 uses sprite "3", so
			// m_flowerID must be set before init.
			m_xiangSp.spriteName = m_flowerID.ToString();
		}
		
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(m_btnSend))
			{
				// Parameter 0 is set only in setDetails when the cost key is 8 and stock is short,
				// and routes the click to the VIP-opening request; 1 goes on to the send checks.
				int iNeedVip = (int)m_btnSend.m_userLabel.getParam();
				
				if(0==iNeedVip)
				{
					ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
				}
				else
				{
					FlowerConfigData flowerConfig = ConfigDataManagerCenter.getInstance().getData(62, m_flowerID) as FlowerConfigData;

					// Daily limit 10 is the same counter the mediator checks before opening; e.g.
					// total 5 with 5 done leaves 0 and blocks sending.
					LimitInfo limitInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo(10);
					int iDiffNum = limitInfo.totleCount - limitInfo.doneCount;
					if(iDiffNum <= 0)
					{
						string limitMsg = LanguageConfig.instance.getCommonString(60);
						ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(limitMsg);	
						return;
					}
					if (m_charid == 0)
					{
						string limitMsg = LanguageConfig.instance.getCommonString(1522);
						ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(limitMsg);	
						return;
					}

					// m_vo carries key = target id and value = flower id, as filled in setDetails.
					ApplicationFacade.getInstance().SendNotification("SEND_FLOWER_DO", m_vo);
				}
			}
		}
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{}
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{}
		
		//重置数值
		public void reset()
		{
			m_sendYetTxt.hide();
			m_needVipTxt.hide();			
			m_btnSend.hide();
			m_btnSend.m_userWrapper.hide();
			m_charid = 0;
		}
		
		public void setDetails(int charid)
		{
			int flowerId = m_flowerID;
			
			// One KeyValueVO is created lazily and then overwritten on every call.
			if(null == m_vo)
			{
				m_vo = new KeyValueVO(0, 0);
			}
				
			m_vo.m_key = charid;
			m_vo.m_value = flowerId;
			
			m_charid = charid;
		
			FlowerConfigData flowerConfig = ConfigDataManagerCenter.getInstance().getData(62, flowerId) as FlowerConfigData;
			
			m_nameTxt.text = flowerConfig.getName();
			
			KeyValueVO needObject = ConsumeUtility.getComsumeListFirstVO(flowerConfig.getConsmue().m_key, flowerConfig.getConsmue().m_value);
			
			//消耗品数量
			m_btnSend.m_userLabel.text = StringUtils.combine(string.Empty, needObject.m_value);
			m_btnSend.m_noticeSP.spriteName = StringUtils.combine("attr", needObject.m_key);
			
			int iMyNum = ConsumeUtility.getMyCountBy(needObject.m_key);
			// Defaults to the send path; only the short-stock key-8 branch below switches it to 0.
			m_btnSend.m_userLabel.setParam(1);
			// Short stock disables the button and flashes the cost in error style, except for cost
			// key 8, where the button stays enabled so the click can ask for VIP instead.
			if(iMyNum < needObject.m_value)
			{
				m_btnSend.isEnabled = false;
				m_btnSend.m_userLabel.startErrorFlash();
				m_btnSend.buttonKey = "no";
				//需要VIP
				if(8 == needObject.m_key)
				{
					m_btnSend.isEnabled = true;
					m_btnSend.m_userLabel.setParam(0);
				}
			}
			else
			{
				m_btnSend.isEnabled = true;
				m_btnSend.m_userLabel.setOrignalColor();
				m_btnSend.buttonKey = "ok";
			}
			
			List<KeyValueVO> list = ConsumeUtility.getDropList(flowerConfig.getDropBag());
			int iDropExp = 0;
			//仙气
			int iDropXianqi = 0;
			
			// Only keys 100 and 23 are read; if a key repeats, the last entry wins, and a missing
			// key shows "x0".
			foreach(KeyValueVO vo in list)
			{
				if(100 == vo.m_key)
				{
					iDropXianqi = vo.m_value;
				}
				else if(23 == vo.m_key)
				{
					iDropExp = vo.m_value;
				}
			}
			
			m_award100Txt.m_label.text = StringUtils.combine("x",iDropXianqi);
			m_award23Txt.m_label.text = StringUtils.combine("x",iDropExp);
			
			// For a target not yet sent to, the button is shown only when the player's VIP level
			// reaches the flower's requirement, otherwise the requirement text replaces it; an
			// already-sent target gets the sent label and a hidden, disabled button.
			bool bSend = ApplicationControllerCenter.getInstance().friendController.isCharBeSend(charid);
			if (!bSend)
			{
				//次数
				LimitInfo limitInfo = AppCC.instance.myPlayerApplicationController().getDayLimitInfo(10);
				
				int iDiffNum = limitInfo.totleCount - limitInfo.doneCount;
				
				m_sendYetTxt.hide();
				// Recomputes the enabled state with the same rule as above, since the branch
				// before it may have changed it.
				m_btnSend.isEnabled = iMyNum >= needObject.m_value || 8 == needObject.m_key;
				m_btnSend.m_userWrapper.hide();
				
				int vipLevel = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getVipLevel();
				int iNeedVip = flowerConfig.getVipNeed();
				if (vipLevel < iNeedVip)
				{
					m_btnSend.hide();
					m_needVipTxt.show();
					m_needVipTxt.text = LanguageConfig.instance.getCommonString(170,iNeedVip);
				}
				else
				{
					m_btnSend.show();
					m_needVipTxt.hide();
					m_btnSend.m_userWrapper.show();
				}
			}
			else
			{
				m_btnSend.hide();
				m_btnSend.isEnabled = false;
				m_btnSend.m_userWrapper.hide();
				m_needVipTxt.hide();
				m_sendYetTxt.show();
			}		
		}
	}	
}
