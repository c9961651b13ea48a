/*
 * Shows the result of a pet draw (one award or a grid of several) and the buttons to draw again.
 * setCurConfigID picks the draw config, the daily-limit id and the times value in m_vo. setDetails
 * then resets the view, refreshes the button state, fills the award slots and records which drawn
 * pets can be fostered. Button state flows through label params: updateCD stores 1 on the
 * countdown label when a free draw is ready now. updateOneBtnState and updateTenBtnState store on
 * the cost labels whether the player can pay. The click handler reads those params and sends
 * either "WEAPON_DRAW_DO" with m_vo or "ASK_OPEN_VIP". setFosterUID relies on lists filled by
 * setDetails, so it must be called after it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.item;
using com.bridano.v2.character;

namespace CyviDor
{
	public class NPetGambleAwardWrapper : UIWrapper,IUIButtonWrapperEventListener
	{
		/// <summary>
		/// Compared with the config id stored in m_vo.m_key and m_config.
		/// </summary>
		public static int NORMAL_ONE = 1;
		public static int HIGH_ONE = 2;
		public static int HIGH_TEN = 3;

		public UIWrapper m_tenContain;
		public List<ButtonHookWrapper> m_tenAwardList;
		public List<UIEffectHookWrapper> m_effectList;
		public ButtonHookWrapper m_oneHook;
		public UIEffectHookWrapper m_oneEffect;
		public UIImageButtonWrapper m_btnClose;
		public UIImageButtonWrapper m_btnOne;
		public UIImageButtonWrapper m_btnTen;
		public TextFieldWrapper m_subNeedTxt;
		public TextFieldWrapper m_mainNeedTxt;
		public UILabelWrapper m_cdLabelTxt;
		public UIImageButtonWrapper m_btnNorOne;
		public TextFieldWrapper m_subNorNeedTxt;
		public TextFieldWrapper m_mainNorNeedTxt;
		public UILabelWrapper m_cdNorLabelTxt;
		public TextFieldWrapper m_extraTxt;

		/// <summary>
		/// Id of the first drawn pet with pet type 1 in the current result; 0 means none was drawn.
		/// </summary>
		private int m_curNeedFosterPetID;
		private string m_curNeedFosterUID;
		/// <summary>
		/// Built by setFosterUID: m_bool true marks items from the user's get list, false marks
		/// existing pet-package items matched from m_getPetVOList.
		/// </summary>
		private List<KeyValueVO> m_getPetUIDList;
		/// <summary>
		/// Filled by setDetails with drawn items whose extra id is a type-1 pet and whose count is
		/// above 5.
		/// </summary>
		private List<KeyValueVO> m_getPetVOList;

		public UISpriteWrapper m_blockSP;
		[HideInInspector]
		public bool m_needContinue = false;
		/// <summary>
		/// Draw request payload: m_key is the config id and m_value the times value; the same
		/// instance is sent with every "WEAPON_DRAW_DO".
		/// </summary>
		private KeyValueVO m_vo;
		[HideInInspector]
		public int m_gambleType;
		private int m_limitType;
		private WeaponDrawConfigData m_config;
		private List<int> m_getPetList;
		
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_effectList,false,destroy);
			m_effectList = null;
			UIWrapperHelper.instance.dispose(m_oneHook,false,destroy);
			m_oneHook = null;
			UIWrapperHelper.instance.dispose(m_oneEffect,false,destroy);
			m_oneEffect = null;
			UIWrapperHelper.instance.dispose(m_tenAwardList,false,destroy);
			m_tenAwardList = null;
			UIWrapperHelper.instance.dispose(m_btnClose,false,destroy);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_extraTxt,false,destroy);
			m_extraTxt = null;
			UIWrapperHelper.instance.dispose(m_btnOne,false,destroy);
			m_btnOne = null;
			UIWrapperHelper.instance.dispose(m_btnTen,false,destroy);
			m_btnTen = null;
			UIWrapperHelper.instance.dispose(m_subNeedTxt,false,destroy);
			m_subNeedTxt = null;
			UIWrapperHelper.instance.dispose(m_mainNeedTxt,false,destroy);
			m_mainNeedTxt = null;
			UIWrapperHelper.instance.dispose(m_cdLabelTxt,false,destroy);
			m_cdLabelTxt = null;
			UIWrapperHelper.instance.dispose(m_btnNorOne,false,destroy);
			m_btnNorOne = null;
			UIWrapperHelper.instance.dispose(m_subNorNeedTxt,false,destroy);
			m_subNorNeedTxt = null;
			UIWrapperHelper.instance.dispose(m_mainNorNeedTxt,false,destroy);
			m_mainNorNeedTxt = null;
			UIWrapperHelper.instance.dispose(m_cdNorLabelTxt,false,destroy);
			m_cdNorLabelTxt = null;
			UIWrapperHelper.instance.dispose(m_blockSP,false,destroy);
			m_blockSP = null;
			UIWrapperHelper.instance.dispose(m_tenContain,false,destroy);
			m_tenContain = null;
		}
			
		/// <summary>
		/// Listeners go only on the three draw buttons. The lists and m_vo are created here, so
		/// this must run before setCurConfigID or setDetails.
		/// </summary>
		protected override void onInitWrapper()
		{
			m_btnOne.addListener(this);
			m_btnTen.addListener(this);
			m_btnNorOne.addListener(this);
			m_getPetUIDList = new List<KeyValueVO>();
			m_getPetVOList = new List<KeyValueVO>();
			m_vo = new KeyValueVO();
		}
		
		/// <summary>
		/// If the cost label is visible and its param is 0 (the player cannot pay), the player is
		/// asked to open VIP instead of drawing. When the cost label is hidden because a free or
		/// cheaper draw is shown, the check is skipped. The button is disabled until a later state
		/// update enables it again.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(m_btnOne))
			{
				if(m_mainNeedTxt.visible)
				{
					int value = (int)m_mainNeedTxt.getParam();
					if(value == 0)
					{
						ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
						return;
					}
				}
				
				wrapper.isEnabled = false;
				m_vo.m_value = 1;
				ApplicationFacade.getInstance().SendNotification("WEAPON_DRAW_DO",m_vo);
			}	
			else if(wrapper.Equals(m_btnNorOne))
			{
				if(m_mainNorNeedTxt.visible)
				{
					int value = (int)m_mainNorNeedTxt.getParam();
					if(value == 0)
					{
						ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
						return;
					}
				}
				
				wrapper.isEnabled = false;
				m_vo.m_value = 1;
				ApplicationFacade.getInstance().SendNotification("WEAPON_DRAW_DO",m_vo);
			}	
			else if(wrapper.Equals(m_btnTen))
			{
				// This param is set to 1 or 0 by updateTenBtnState, depending on whether the
				// ten-draw cost can be paid.
				int value = (int)m_btnTen.m_userLabel.getParam();
				if(value == 0)
				{
					ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
					return;
				}
				wrapper.isEnabled = false;
				m_vo.m_value = 2;
				ApplicationFacade.getInstance().SendNotification("WEAPON_DRAW_DO",m_vo);
			}	
		}
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
			
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper,bool pressed)
		{
			
		}
		
		/// <summary>
		/// Clears every award slot and effect, and hides all draw buttons and the extra text;
		/// setDetails calls it before it fills anything.
		/// </summary>
		public void reset()
		{
			m_blockSP.hide();
			m_needContinue = false;
			m_tenContain.hide();
			foreach(ButtonHookWrapper one in m_tenAwardList)
			{
				one.reset();
				one.m_Txt.text = string.Empty;
				one.hide();
				one.m_labelTxt.setParam(0);
			}
			foreach(UIEffectHookWrapper effect in m_effectList)
			{
				effect.stop();
				effect.setParam(0);
			}
			m_btnOne.hide();
			m_btnTen.hide();
			m_btnNorOne.hide();
			m_oneHook.hide();
			m_oneHook.reset();
			m_oneEffect.stop();
			m_extraTxt.hide();
		}
		
		public void onPlayOnComplete(string notificaiton)
		{
			// Example: "PET_AWARD_3" gives index 3 and plays m_effectList[2]; indices outside
			// 1..Count are ignored, and a suffix that is not a number makes int.Parse throw.
			string index = notificaiton.Substring("PET_AWARD_".Length);
			int awardIndex = int.Parse(index);
			if(awardIndex <= 0 || awardIndex > m_effectList.Count)
			{
				return;
			}			
			UIEffectHookWrapper effectshow = m_effectList[awardIndex - 1];
			effectshow.play();
		}

		public System.Collections.Generic.List<KeyValueVO> getGetUIDs()
		{
			return m_getPetUIDList;
		}

		/// <summary>
		/// Rebuilds m_getPetUIDList from the user's get list and from m_getPetVOList.
		/// </summary>
		public void setFosterUID()
		{
			m_getPetUIDList.Clear();
			
			UserInfoProxy userInfo = ApplicationFacade.getInstance().RetrieveProxy("USER_INFO_PROXY") as UserInfoProxy;
			List<ClientItem> getList = userInfo.getGetList();
			foreach(ClientItem item in getList)
			{
				
				// If several items match, the last one scanned sets the UID.
				if(item.base_id == m_curNeedFosterPetID)
				{
					m_curNeedFosterUID = item.item_id;					
				}
				
					
				ItemConfigData configData = ConfigDataManagerCenter.getItemConfig(item.base_id);
				if(configData.getFuncType() == 11)
				{
					NPetConfigData petConfig = CDMC.instance.getData(194,configData.getId()) as NPetConfigData;
					if(petConfig != null && petConfig.getPetType() == 1 )
					{
						KeyValueVO vo = new KeyValueVO();
						vo.m_param = item.item_id;
						vo.m_bool = true;
						m_getPetUIDList.Add(vo);
					}
				}
			}
			
			foreach(KeyValueVO kv in m_getPetVOList)
			{
				ItemConfigData configData = ConfigDataManagerCenter.getItemConfig(kv.m_key);
				int petID = configData.getExtra();
				
				NPetConfigData petConfig = CDMC.instance.getData(194,petID) as NPetConfigData;
				// Only the first pet item of that id in the pet package is recorded, together with
				// the drawn count.
				List<ClientItem> petItemList = AppCC.instance.itemController.getItemListBy(com.bridano.v2.item.kPackageType.kPackageType_Pet,petID);					
				if(petItemList.Count > 0)
				{
					KeyValueVO vo = new KeyValueVO();
					vo.m_param = petItemList[0].item_id;
					vo.m_bool = false;
					vo.m_value = kv.m_value;
					m_getPetUIDList.Add(vo);
				}
			}			
		}

		/// <summary>
		/// times goes into m_vo.m_value; NORMAL_ONE uses daily limit 49 and any other config uses
		/// 50. The draw config is loaded from table 162 by configID.
		/// </summary>
		public void setCurConfigID(int times,int configID)
		{
			//高级一次：1 高级十次 2
			m_vo.m_key = configID;
			m_vo.m_value = times;
			if(configID == NORMAL_ONE)
				m_limitType = 49;
			else
				m_limitType = 50;

			m_config = CDMC.instance.getData(162,configID) as WeaponDrawConfigData;
							
		}

		/// <summary>
		/// Does nothing until setCurConfigID has loaded a config. HIGH_ONE shows the one-draw or
		/// ten-draw button depending on times, and any other config shows the normal one-draw
		/// button.
		/// </summary>
		public void updateState()
		{
			if(m_config == null)
				return;
			m_btnOne.hide();
			m_btnTen.hide();
			m_btnNorOne.hide();
			if(m_vo.m_key == HIGH_ONE)
			{
				if(m_vo.m_value == 1)
				{
					m_btnOne.show();
					updateCD();
					updateOneBtnState();
				}
				else
				{
					m_btnTen.show();
					updateCD();
					updateTenBtnState();
				}
			}
			else
			{
				m_btnNorOne.show();
				updateCD();
				updateOneBtnState();
			}
			
		}

		public void updateCD()
		{
			if(m_config == null)
				return;
			LimitInfo info = AppCC.instance.myPlayerController.getDayLimitInfo(m_limitType);
			// Remaining free draws. Example: free count 3 with 1 done leaves 2, so the countdown
			// label is shown; 0 or less hides it and stores param 0, meaning no free draw.
			int fellCount =  m_config.getFreeCount() - info.doneCount;
			if(fellCount <= 0)
			{
				m_cdLabelTxt.setParam(0);
				m_cdLabelTxt.hide();
				return;
			}
			else
			{
				m_cdLabelTxt.show();
			}
			
			com.bridano.v2.character.ClientCDInfo cdInfo = null;
			if(m_config.getId() == NORMAL_ONE)
			{
				cdInfo = 
					AppCC.instance.myPlayerController.getCDInfo(1004);
			}
			else
			{
				cdInfo = 
					AppCC.instance.myPlayerController.getCDInfo(1005);
			}
			
			// Param 1 means a free draw is ready now (no cooldown left). Param 0 means the
			// countdown text is showing; updateOneBtnState reads this param.
			int fellTime = 0;
			if(cdInfo != null)
				fellTime = (int)cdInfo.lefttime;
			if(fellTime > 0)
			{
				string nameStr = GameFunction.getCountDownStr(fellTime,true);
				m_cdLabelTxt.text = LanguageConfig.instance.getCommonString(878, new object[]{nameStr});
				m_cdLabelTxt.setParam(0);
			}
			else
			{
				m_cdLabelTxt.text = string.Empty;
				m_cdLabelTxt.setParam(1);
			}
			
			updateOneBtnState();
			
		}

		/// <summary>
		/// Shows the cost of the chosen draw and enables its button: a free draw first, then the
		/// substitute cost if the player has enough, then the main cost.
		/// </summary>
		private void updateOneBtnState()
		{
			//便宜的消耗
			KeyValueVO cheapCost = ConsumeUtility.getComsumeListFirstVO(m_config.getOneConsume().m_key,m_config.getOneConsume().m_value);
			KeyValueVO cheapSubCost = ConsumeUtility.getComsumeListSubsFirstVO(m_config.getOneConsume().m_key,m_config.getOneConsume().m_value);
			//贵的消耗
			KeyValueVO highCost = ConsumeUtility.getComsumeListFirstVO(m_config.getTenConsume().m_key,m_config.getTenConsume().m_value);
			TextFieldWrapper subObj=null;
			TextFieldWrapper mainObj=null;
			UIImageButtonWrapper btnObj=null;
			// HIGH_ONE uses the high-draw controls; every other config uses the normal-draw
			// controls.
			if(m_config.getId() == HIGH_ONE)
			{
				subObj = m_subNeedTxt;
				mainObj = m_mainNeedTxt;
				btnObj = m_btnOne;
			}
			else
			{
				subObj = m_subNorNeedTxt;
				mainObj = m_mainNorNeedTxt;
				btnObj = m_btnNorOne;
			}
			//优先用便宜的
			if(cheapSubCost != null)	//有配置
			{
				subObj.m_label.text = cheapSubCost.m_value.ToString();			//消耗的数量
				subObj.m_label.setParam(cheapSubCost.m_key);
			}
			else
			{
				subObj.m_label.setParam(0);
			}
			if(cheapCost != null)
			{
				mainObj.m_label.text = cheapCost.m_value.ToString();
				mainObj.m_label.setParam(cheapCost.m_key);
			}
			else
			{
				mainObj.m_label.setParam(0);
			}
			
			//是否有便宜的
			int subKeyID = (int)subObj.m_label.getParam();
			int keyID = (int)mainObj.m_label.getParam();
			int myCnt = ConsumeUtility.getMyCountBy(keyID);
			bool hassub = false;
			if(subKeyID > 0)
			{
				int mySubCnt = ConsumeUtility.getMyCountBy(subKeyID);
				int neSubCnt = cheapSubCost.m_value;
				// Example: the substitute needs 2 and the player has 3, so the substitute cost is
				// used.
				if(mySubCnt >= neSubCnt)		//够便宜的消耗
				{
					hassub = true;
				}
				else
				{
					hassub = false;
				}
			}
			bool has = false;
			if(myCnt >= cheapCost.m_value)
			{
				has = true;
			}
			else
			{
				has = false;
			}
			int freeTime = (int)m_cdLabelTxt.getParam();
			
			subObj.hide();
			mainObj.hide();
			// Param 1 on mainObj marks the main cost as payable; the click handler treats 0 as not
			// payable.
			mainObj.setParam(1);
			btnObj.m_imageLabel.hide();
			if(freeTime == 1)
			{			
				btnObj.m_imageLabel.show();
				btnObj.isEnabled = true;
			}
			else if(hassub)
			{
				subObj.show();
				btnObj.isEnabled = true;
			}
			else if(has)
			{
				mainObj.show();
				btnObj.isEnabled = true;
				mainObj.m_label.setOrignalColor();
			}
			else
			{
				// The player cannot pay: the main cost flashes an error and its param becomes 0.
				// Only HIGH_ONE keeps the button enabled, so a click there leads to the VIP
				// prompt.
				mainObj.show();
				if(m_config.getId() == HIGH_ONE)
				{
					btnObj.isEnabled = true;
				}
				else
				{
					btnObj.isEnabled = false;
				}
				mainObj.m_label.startErrorFlash();
				mainObj.setParam(0);
			}
		}

		private void updateTenBtnState()
		{
			KeyValueVO tenCost = ConsumeUtility.getComsumeListFirstVO(m_config.getTenConsume().m_key,m_config.getTenConsume().m_value);
			
			// The user label param first gets the consume id, then the branch below replaces it
			// with a payable flag (1 or 0); the button stays enabled either way.
			m_btnTen.m_userLabel.text = tenCost.m_value.ToString();
			m_btnTen.m_userLabel.setParam(tenCost.m_key);
			bool has = ConsumeUtility.isConsumeSatisfy(m_config.getTenConsume().m_key,m_config.getTenConsume().m_value);
			if(has)
			{
				m_btnTen.isEnabled = true;
				m_btnTen.m_userLabel.setOrignalColor();
				m_btnTen.m_userLabel.setParam(1);
			}
			else
			{
				m_btnTen.isEnabled = true;
				m_btnTen.m_userLabel.startErrorFlash();
				m_btnTen.m_userLabel.setParam(0);
			}
		}

		/// <summary>
		/// A null gambleMsg leaves only the close button visible.
		/// </summary>
		public void setDetails(MessageAwardDropNoti gambleMsg,MessageAwardDropNoti extraMsg)
		{
			reset();
			m_curNeedFosterPetID = 0;
			m_curNeedFosterUID = string.Empty;
			if(m_getPetList == null)
				m_getPetList = new List<int>();
			else
				m_getPetList.Clear();
			if(gambleMsg == null)
			{
				m_btnClose.show();
				return;
			}
			//换按钮状态
			updateState();
			m_getPetVOList.Clear();
			foreach(AttrKeyValue vo in gambleMsg.awards)
			{
				ItemConfigData item = ConfigDataManagerCenter.getItemConfig(vo.key);
				NPetConfigData petConfig = ConfigDataManagerCenter.getInstance().getData(194,vo.key) as NPetConfigData;
				if(petConfig != null)			//宠物类型
				{
					// Every award that has a pet config is recorded in m_getPetList; only the
					// first type-1 pet with function type 11 sets m_curNeedFosterPetID.
					m_getPetList.Add(vo.key);
				
					if(item.getFuncType() == 11)
					{
						NPetConfigData petConfig1 = CDMC.instance.getData(194,item.getId()) as NPetConfigData;
						if(petConfig1 != null && petConfig1.getPetType() == 1 && m_curNeedFosterPetID == 0)
						{
							m_curNeedFosterPetID = item.getId();
						}
					}
				}
				
				
				//消耗得到的
				int petID = item.getExtra();
				NPetConfigData petConfig2 = CDMC.instance.getData(194,petID) as NPetConfigData;
				// Items that map through getExtra to a type-1 pet are queued for fostering only
				// when more than 5 were drawn.
				if(petConfig2 != null && petConfig2.getPetType() == 1 && vo.value > 5)
				{
					KeyValueVO fosterVO = new KeyValueVO();
					fosterVO.m_key = vo.key;
					fosterVO.m_value = vo.value;
					m_getPetVOList.Add(fosterVO);
				}
				
				
			}
			m_btnClose.show();
			// Several awards fill the grid, up to the number of slots; the effect list is indexed
			// the same way, so it needs at least as many entries. Each effect's param holds the
			// item quality.
			if(gambleMsg.awards.Count > 1)
			{
				m_tenContain.show();
				for(int i = 0 ; i < gambleMsg.awards.Count ; i++)
				{
					if(i >= m_tenAwardList.Count)
						break;
					
					AttrKeyValue avo = gambleMsg.awards[i];
					ButtonHookWrapper item = m_tenAwardList[i];
					UIEffectHookWrapper effect = m_effectList[i];
					UIUtility.hookLazyObject(avo.key,avo.value,item);
					string name = ConfigDataManagerCenter.getKeyName(avo.key,true);
					item.m_Txt.text = name;
					
					ItemConfigData j = ConfigDataManagerCenter.getItemConfig(avo.key);
					effect.setParam(j.getQuality());
					if(j != null && j.getFuncType() == 11)
					{
						item.m_labelTxt.text = string.Empty;
					}
				}
			}		
			else
			{
				m_oneHook.show();
				AttrKeyValue vo = gambleMsg.awards[0];
				UIUtility.hookLazyObject(vo.key,vo.value,m_oneHook);
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(vo.key);
				// A single award plays its effect only at quality 5 or above.
				if(itemConfig.getQuality() >= 5)
				{
					m_oneEffect.play();
				}
				m_oneHook.m_Txt.text = itemConfig.getHtmlName(1);	
			}
			
			if(extraMsg != null && extraMsg.awards.Count > 0)
			{
				m_extraTxt.show();
				string name = ConfigDataManagerCenter.getKeyName(extraMsg.awards[0].key,false);
				int cnt = extraMsg.awards[0].value;
				// The text takes the number of drawn awards, the bonus count and the name of the
				// first bonus award.
				string value = LanguageConfig.instance.getCommonString(961, new object[]{gambleMsg.awards.Count,cnt,name});
				m_extraTxt.m_label.text = value;
			}
			
		}

		
	}
}
