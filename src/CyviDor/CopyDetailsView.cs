/*
 * Shows the details panel for one copy: title, island icon, suggested and own power, star
 * conditions, drop rewards, energy, gold, remaining attempts, and the fight, team, wipe, gold and
 * energy buttons. setDetails first clears the panel with reset, then fills it. Last, it stores the
 * copy id as the param of all four fight-related buttons. setBtnState and updateCount read that id
 * back from m_btnFight, so setDetails must run before them. setNumDetails sets each fight button's
 * buttonKey to "yes" or "no" and updateCount sets m_countTxt's param to 1 or 0;
 * onUIButtonWrapperClick checks both before it sends a notification or opens the bag-space prompt,
 * whose answer comes back through onPromptResponse.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.character;

namespace CyviDor
{
	class CopyDetailsView : UIWindowWrapper,IPromptEventListener, IUIButtonWrapperEventListener
	{
		#region ui
		public UIImageButtonWrapper m_btnClose;
		public UIWrapper m_leftContainer;
		public TextFieldWrapper m_nameTxt;
		public TextFieldWrapper m_needPowerTxt;
		public TextFieldWrapper m_myPowerTxt;
		public TextFieldWrapper m_leftCountTxt;
		/// <summary>
		/// One label per pass condition; setDetails fills them in order and ignores conditions
		/// beyond the label count.
		/// </summary>
		public List<TextFieldWrapper> m_starLableList;

		public UILabelWrapper m_canWipeTxt;
		public UISpriteWrapper m_islandSp;
		public UIWrapper m_btnAwardEnergy;
		
		public UIWrapper m_awardContainer;
		/// <summary>
		/// Attribute reward slots, filled in order by setDetails; entries with a value of zero get
		/// no slot.
		/// </summary>
		public List<TextFieldWrapper> m_attrAwardList;
		public List<ButtonHookWrapper> m_itemAwardList;
		/// <summary>
		/// Shown only while the copy has no star yet, when the first-clear drop list is displayed.
		/// </summary>
		public UISpriteWrapper m_firstSP;

		public UIImageButtonWrapper m_btnWipe;
		public UIImageButtonWrapper m_btnFight;
		/// <summary>
		/// Besides showing "left/max", its param is 1 while attempts remain (or the copy has no
		/// limit) and 0 when none remain; the fight click handler reads it.
		/// </summary>
		public TextFieldWrapper m_countTxt;

		public UIWrapper m_teamCon;
		public UIImageButtonWrapper m_btnTeamFight;
		public UIImageButtonWrapper m_btnTeam;

		public UIWrapper m_leftTopContainer;
		public TextFieldWrapper m_goldTxt;
		public TextFieldWrapper m_energyTxt;
		public UIImageButtonWrapper m_btnGold;
		public UIImageButtonWrapper m_btnEnergyt;
		#endregion
		/// <summary>
		/// Minimum number of free equipment-bag slots needed to fight without the bag prompt; it is
		/// also passed into the prompt text.
		/// </summary>
		public int m_leftBagCount = 5;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);


			UIWrapperHelper.instance.dispose(m_countTxt,false, destroy,true);
			m_countTxt =null;

			UIWrapperHelper.instance.dispose(m_btnClose,false, destroy,true);
			m_btnClose =null;
			UIWrapperHelper.instance.dispose(m_leftContainer,false, destroy,true);
			m_leftContainer =null;
			UIWrapperHelper.instance.dispose(m_nameTxt,false, destroy,true);
			m_nameTxt =null;
			UIWrapperHelper.instance.dispose(m_needPowerTxt,false, destroy,true);
			m_needPowerTxt =null;
			UIWrapperHelper.instance.dispose(m_myPowerTxt,false, destroy,true);
			m_myPowerTxt =null;
			UIWrapperHelper.instance.dispose(m_leftCountTxt,false, destroy,true);
			m_leftCountTxt =null;
			UIWrapperHelper.instance.dispose(m_starLableList,false, destroy,true);
			m_starLableList =null;
			UIWrapperHelper.instance.dispose(m_awardContainer,false, destroy,true);
			m_awardContainer =null;
			UIWrapperHelper.instance.dispose(m_attrAwardList,false, destroy,true);
			m_attrAwardList =null;
			UIWrapperHelper.instance.dispose(m_itemAwardList,false, destroy,true);
			m_itemAwardList =null;
			UIWrapperHelper.instance.dispose(m_btnWipe,false, destroy,true);
			m_btnWipe =null;
			UIWrapperHelper.instance.dispose(m_btnFight,false, destroy,true);
			m_btnFight =null;
			UIWrapperHelper.instance.dispose(m_btnTeam,false,destroy,true);
			m_btnTeam = null;
			UIWrapperHelper.instance.dispose(m_btnTeamFight,false,destroy,true);
			m_btnTeamFight = null;

			UIWrapperHelper.instance.dispose(m_leftTopContainer,false, destroy,true);
			m_leftTopContainer = null;
			UIWrapperHelper.instance.dispose(m_goldTxt,false, destroy,true);
			m_goldTxt = null;
			UIWrapperHelper.instance.dispose(m_btnEnergyt,false, destroy,true);
			m_btnEnergyt = null;
			UIWrapperHelper.instance.dispose(m_energyTxt,false, destroy,true);
			m_energyTxt = null;
			UIWrapperHelper.instance.dispose(m_btnGold,false, destroy,true);
			m_btnGold = null;
        }
		
		/// <summary>
		/// Registers this view with six buttons and reads the energy rate for team play. m_rate is
		/// the first int value divided by 100. For example, 50 gives 0.5, so a copy costing 6
		/// energy costs 3 for the team button. If the config is missing, m_rate stays 0 and the
		/// team cost is 0.
		/// </summary>
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			m_btnWipe.addListener(this);
			m_btnFight.addListener(this);
			m_btnTeamFight.addListener(this);
			m_btnTeam.addListener(this);
			m_btnGold.addListener(this);
			m_btnEnergyt.addListener(this);
			m_constConfig = ConfigDataManagerCenter.getConstConfig(ConstConfigData.ENERGY);
			if(m_constConfig != null)
			{
				m_rate = m_constConfig.getFirstIntValue() / 100f;
			}
			m_constTeamConfig = ConfigDataManagerCenter.getConstConfig(ConstConfigData.TEAM_CAPY_PERCENT_ENERGY);
		}

		/// <summary>
		/// The award-energy button is shown only when its system is open and the role data reports
		/// that energy can be drawn now.
		/// </summary>
		public void setAwardEnergyState()
		{
			bool sysOpen = AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_SysDeliverEnergy);
			if(!sysOpen)
			{
				m_btnAwardEnergy.hide();
				return;
			}
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			MessageSendCanDrawPeriodEnergyInfo info =  roleData.getAwardEnergyMsg();
			if(! info.candraw)
			{
				m_btnAwardEnergy.hide();
			}
			else
			{
				m_btnAwardEnergy.show();
			}
		}

		private int m_needItemID;
		/// <summary>
		/// Refreshes energy and gold and sets buttonKey, which the click handler reads. If energy 4
		/// is below a cost of 6, both fight buttons get "no" and the energy part of the
		/// "energy/max" text is colored with the [ff0000] tag. The team button is judged on its own
		/// against the truncated team cost.
		/// </summary>
		public void setNumDetails(int copyId)
		{
			ApplicationControllerCenter app = ApplicationControllerCenter.getInstance();
			IMyPlayerApplicationController myPlayerApplicationController = app.myPlayerApplicationController();
			RoleData roleData = myPlayerApplicationController.getRoleData();
			int level = roleData.getLevel();
			int energy = roleData.getEnergy();
			
			RoleLevelConfigData roleLevelData = CDMC.instance.getData((int)ConfigDataType.ROLE_LEVEL,level) as RoleLevelConfigData;
			int maxEnergy = roleLevelData.getMaxEnergy();
			
			CopyConfigData copyData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY,copyId) as CopyConfigData;
			int needEnergy = copyData.needEnergy();
			// Same truncating formula as in setBtnState, so the checked cost matches the cost
			// shown on m_btnTeam.
			int teamNeedEnergy = (int)(needEnergy * this.m_rate);
			
			if(energy < needEnergy){
				this.m_btnFight.buttonKey = "no";
				this.m_btnTeamFight.buttonKey = "no";
				string energyText = ConfigDataUtility.getColorText(energy.ToString(), "[ff0000]");
				this.m_energyTxt.m_label.text = StringUtils.combine(energyText, "/" , maxEnergy.ToString());
			} else {
				this.m_btnFight.buttonKey = "yes";
				this.m_btnTeamFight.buttonKey = "yes";
				this.m_energyTxt.m_label.text = StringUtils.combine(energy.ToString(), "/" , maxEnergy.ToString());
			}
			if(energy < teamNeedEnergy){
				this.m_btnTeam.buttonKey = "no";
			} else {
				this.m_btnTeam.buttonKey = "yes";
			}
			m_goldTxt.m_label.text = roleData.getGold().ToString();
			m_goldTxt.setParam(roleData.getGold());
		}
		/// <summary>
		/// Clears what the previous copy left behind: item slots go back to the background sprite
		/// for id 0, and attribute labels, the wipe button and the count text are hidden.
		/// </summary>
		public void reset()
		{
			foreach(ButtonHookWrapper item in this.m_itemAwardList)
			{
				item.reset();
				item.m_bgSP.spriteName = ConfigDataManagerCenter.getItemBgSpriteName(0);
			}
			
			foreach(TextFieldWrapper item in this.m_attrAwardList)
			{
				item.hide();
			}
			m_btnWipe.hide();
			m_btnFight.isEnabled = true;
			m_countTxt.hide();
		}
		
		/// <summary>
		/// Returns at once if no copy id has been stored on m_btnFight yet.
		/// </summary>
		public void updateCount()
		{
			if(m_btnFight.getParam() == null)
			{
				return;
			}
			int id = (int)m_btnFight.getParam();
			CopyConfigData copyData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY,id) as CopyConfigData;
			int maxcount = copyData.getMaxcount();
			// A max count at or above MAX_COUNT is treated as no limit: the text is hidden and
			// fighting stays allowed.
			if(maxcount >= CopyConfigData.MAX_COUNT)
			{
				m_countTxt.hide();
                m_countTxt.setParam(1);
			}
			else
			{
				// Without detail info the done count stays 0. Remaining = max - done, clamped at
				// 0. For example, max 3 and done 5 shows "0/3" and sets param 0, which makes a
				// fight click return silently.
				int count = 0;
				com.bridano.v2.copy.ClientCopyDetail info = AppCC.instance.copyController.getCopyDetailsInfo(copyData.getId());
				if(info != null)
				{
					count = info.donecount;
				}
                int maxCount = maxcount - count;
                if (maxCount < 0)
                {
                    maxCount = 0;
                }
				m_countTxt.show();
				m_countTxt.m_content.text = StringUtils.combine(maxCount , "/" , maxcount);
				if(maxCount <= 0)
				{
					m_countTxt.setParam(0);
				}
				else
				{
					m_countTxt.setParam(1);	
				}
				m_countTxt.show();
			}
			
		}

		public void setDetails(int copyid)
		{
			reset();
			CopyConfigData copyData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, copyid) as CopyConfigData;
			m_nameTxt.m_label.text = copyData.getTitle();
			m_nameTxt.m_content.text = copyData.getCopyName();

			// The island icon is set only when the island bag config exists and its icon value is
			// above 0. The atlas for the sea bag id is loaded at once, and the sprite becomes
			// "island_" plus the island id. Otherwise the atlas is cleared and the sprite name
			// left empty.
			int island = copyData.getIslandID();
			string iconName = string.Empty;
			IsLandBagConfigData isLandData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ISLAND_BAG, island) as IsLandBagConfigData;
			if(isLandData != null){
				if(isLandData.getIcon() > 0){
					int shipId = isLandData.getSeaBagID();
					string path = ResourcePath.getIslandIconAtlasPath(shipId);
					UIAtlas atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, path, path, false, false, false);
					m_islandSp.atlas = atlas;
					iconName = StringUtils.combine("island_" , island);
				}else {
					m_islandSp.atlas = null;
				}
			} else {
				m_islandSp.atlas = null;
			}
			m_islandSp.spriteName = iconName;

			

			int pkPower = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getPKPower();
			int suggestPower = copyData.getSuggestPKPower();
			m_needPowerTxt.m_content.text = suggestPower.ToString();
			// Own power at or above the suggested power is tagged [00ff00]; below it, [ff0000].
			if(pkPower >= suggestPower)
			{
				m_myPowerTxt.m_content.text = ConfigDataUtility.getColorText(pkPower.ToString(),"[00ff00]");
			}
			else
			{
				m_myPowerTxt.m_content.text =  ConfigDataUtility.getColorText(pkPower.ToString(),"[ff0000]");
			}
			
			List<KeyValueVO> keys = copyData.getPassConditionList();
			
			int index = 0;
			foreach(KeyValueVO item in keys)
			{
				if(index >= m_starLableList.Count)
				{
					break;
				}
				TextFieldWrapper starText = m_starLableList[index];
				string name =ConfigDataManagerCenter.getPassStrValueBy(item.m_key,copyData);
				starText.m_label.text = name;
				// Movie clip frame 1 marks a star already earned for that condition, frame 0 one
				// not yet earned.
				bool geted = ApplicationControllerCenter.getInstance().copyApplicationController().isCopyStarGet(item.m_key,copyData.getID());
				if(geted)
				{
					starText.m_MovieClip.gotoAndStop(1);
				}
				else
				{
					starText.m_MovieClip.gotoAndStop(0);
				}
				index ++;
			}
			
			int itemIndex = 0;
			int attrIndex = 0;

			// Starts from the combined monster drops and then adds each listed drop bag, summing
			// values per key. For example, key 1001 with 2 from monsters and 3 from a bag ends at
			// 5.
			Dictionary<int,int> dir = ConsumeUtility.getDropDicBy(copyData.getAllMonsterDropList());
			
			List<int> keyList = null;

            int star = AppCC.instance.copyController.getCopyStar(copyData.getId());
            m_firstSP.hide();
			// With at least one star, the regular show-drop bags are listed; otherwise the
			// first-clear bags are listed and m_firstSP marks them.
			if(star > 0)
			{
				keyList = copyData.getShowDropBag();
			}
			else
			{
                m_firstSP.show();
				keyList = copyData.getFirstShowDropBag();
			}

			foreach(int key in keyList)
			{
				List<KeyValueVO> vos = ConsumeUtility.getDropList(key);
				foreach(KeyValueVO vo in vos)
				{
					int allValue = 0;
					if(dir.ContainsKey(vo.m_key))
					{
						allValue = dir[vo.m_key];
					}
					dir[vo.m_key] = allValue + vo.m_value;
				}
			}
			
			// Splits the summed drops by key. Keys in the item range fill item slots without a
			// count text, and other keys fill attribute slots with their value. When one kind runs
			// out of slots, the loop uses continue, not break, so the other kind can still fill
			// its slots. Slot order follows the dictionary's enumeration.
			foreach(int key in dir.Keys)
			{
				int value = dir[key];
				if(ItemConfigData.isItemRange(key))
				{
					if(itemIndex >= this.m_itemAwardList.Count)
					{
						continue;
					}
					ButtonHookWrapper item = this.m_itemAwardList[itemIndex];
					UIUtility.hookLazyObjectWithWords(key,string.Empty,item);
					item.m_bgSP.spriteName = ConfigDataManagerCenter.getItemBgSpriteName(key);
					itemIndex ++;
				}
				else
				{
					if(attrIndex >= m_attrAwardList.Count)
					{
						continue;
					}
					if(value == 0)
					{
						continue;
					}
					TextFieldWrapper attrItem = m_attrAwardList[attrIndex];
					attrItem.show();
					attrItem.m_label.text = value.ToString();
					attrItem.m_bgSP.spriteName = StringUtils.combine("attr" , key.ToString());
					attrIndex ++;
				}
			}

			
			// All four buttons carry the same copy id. These lines must come before setBtnState
			// and updateCount, which read the id from m_btnFight.
			m_btnFight.setParam(copyid);
			m_btnWipe.setParam(copyid);
            m_btnTeam.setParam(copyid);
            m_btnTeamFight.setParam(copyid);
			setBtnState();
			updateCount();
		}

        /// <summary>
        /// Labels the buttons with their energy cost and decides which to show. The wipe button
        /// shows at 3 stars, or at one star or more on a non-elite copy. An elite copy below 3
        /// stars shows m_canWipeTxt instead.
        /// </summary>
        public void setBtnState()
        {
            int copyid = (int)m_btnFight.getParam();
            CopyConfigData copyData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, copyid) as CopyConfigData;
            int needEnergy = copyData.needEnergy();
            int teamNeedEnergy = (int)(needEnergy * this.m_rate);

            m_btnFight.m_userLabel.text = StringUtils.combine("x" , needEnergy.ToString());
            m_btnTeamFight.m_userLabel.text = StringUtils.combine("x" , needEnergy.ToString());
            m_btnWipe.m_userLabel.text = StringUtils.combine("x" , needEnergy.ToString());
            m_btnTeam.m_userLabel.text = StringUtils.combine("x" , teamNeedEnergy.ToString());

            int starCount = AppCC.instance.copyApplicationController().getCopyStar(copyData.getID());
            if (starCount == 3)
            {
                m_canWipeTxt.hide();
                m_btnWipe.show();
            }
            else if (!CopyConfigData.isEliteCopy(copyData.getId()))
            {
                if (starCount > 0)
                {
                    m_canWipeTxt.hide();
                    m_btnWipe.show();
                }
                else
                {
                    m_canWipeTxt.hide();
                    m_btnWipe.hide();
                }
            }
            else
            {
                m_canWipeTxt.show();
                m_btnWipe.hide();
            }

			bool sysOpen = AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_MainCopyTeam);
			bool isTeamCopy = false;
			if(m_constTeamConfig != null)
			{
				if(m_constTeamConfig.getValueList().Contains(copyid))
				{
					isTeamCopy = true;
				}
			}
			// The single fight button replaces the team container when the copy is not elite, the
			// team system is closed, or the copy id is in the team config list. Only on this path
			// does a closed wipe system also hide the wipe controls. An elite copy with the team
			// system open that is not listed shows the team container instead.
			if(!CopyConfigData.isEliteCopy(copyData.getId()) || !sysOpen || isTeamCopy)
			{
				m_btnFight.show();
				m_teamCon.hide();

				bool copyWipeOpen = AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_Wipe);
				if(!copyWipeOpen)
				{
					m_canWipeTxt.hide();
					m_btnWipe.hide();
				}
			}
			else
			{
				m_btnFight.hide();
				m_teamCon.show();
			}
        }

        #region PromptController,IPromptEventListener
        /// <summary>
        /// param is the key string given to showPromptMessageBox, "bag" from the fight click.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                string key = (string)param;
                // For the low bag-space prompt, OK opens the bag screen and Cancel enters the
                // stage anyway; the click handler checked the remaining attempts before the prompt.
                if (key.Contains("bag"))
                {
                    GameFunction.showMediator("DECORATE_MEDIATOR");
                }
            }
            else if (buttonStyle == PromptDefine.ButtonStyle.Cancel)
            {
                string key = (string)param;
                if (key.Contains("bag"))
                {

                    // Uses m_btnFight's param even when the prompt came from m_btnTeamFight;
                    // setDetails gives both the same copy id.
                    int copyid = (int)this.m_btnFight.getParam();
                    ApplicationFacade.instance.SendNotification("ENTER_SINGLE_COPY_DO", copyid);
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("COPY_CLICK_FIGHT");
                }
            }
        }
        #endregion
        #region UIButton response
        /// <summary>
        /// Fight and team-fight clicks pass three checks in order: enough energy (buttonKey),
        /// attempts left (m_countTxt's param), then free bag space. Only then do they enter the
        /// copy and report the guide step.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnFight) || wrapper.Equals(m_btnTeamFight))
            {
                string key = wrapper.buttonKey;
				if(key.Equals("no"))
				{
					AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(603),true,PromptDefine.AudioStyle.Common);
					return ;
				}

                // A count of 0 blocks the fight with no message; updateCount already shows
                // "0/max".
                int count = (int)m_countTxt.getParam();
                if (count == 0)
                {
                    return;
                }

                RoleData roleData=AppCC.instance.myPlayerController.getRoleData();
                PackageVolomeVO package = AppCC.instance.itemController.getPackBagVolome(com.bridano.v2.item.kPackageType.kPackageType_EquipPack);

                // Free slots exclude MAX_SLOT from the total and the role's equipped decorate
                // count from the used count. For example, with a total 60 above MAX_SLOT and 57
                // used after that subtraction, 3 are left, below the default threshold of 5, so
                // the prompt opens.
                int freeCount = package.totleCount -DecorateTempleteConfigData.MAX_SLOT;
                int userdCount = package.useCount -roleData.getEquipDecorateCount();
                int leftCount = freeCount - userdCount;

                if (leftCount < m_leftBagCount)
                {
                    string msg=LanguageConfig.instance.getCommonString(2151, m_leftBagCount);
                    ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(msg, string.Empty, "bag", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel,this, PromptDefine.AudioStyle.Confirm);
                    return;
                }
                int copyid = (int)wrapper.getParam();
                ApplicationFacade.instance.SendNotification("ENTER_SINGLE_COPY_DO", copyid);
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("COPY_CLICK_FIGHT");
            }
			else if(wrapper.Equals(m_btnTeam))
			{
				// The team button checks only its own energy key; it checks neither attempts nor
				// bag space.
				string key = wrapper.buttonKey;
				if(key.Equals("no"))
				{
					AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(603),true,PromptDefine.AudioStyle.Common);
					return ;
				}
				int copyid = (int)wrapper.getParam();
				//发送组队请求
				ApplicationFacade.instance.SendNotification("TRY_ELITE_MAIN_TEAM_COPY",copyid);
			}
			else if(wrapper.Equals(m_btnWipe))
			{
                int copyid = (int)wrapper.getParam();
				ApplicationFacade.instance.SendNotification("OPEN_WIPE_COPY",copyid);
			}
			else if(wrapper.Equals(m_btnGold))
			{
				ApplicationFacade.instance.SendNotification("OPEN_VIP");
			}
			else if(wrapper.Equals(m_btnEnergyt))
			{
				ApplicationFacade.instance.SendNotification("TRY_BUY_ENERGY");
			}
        }

		/// <summary>
		/// Required by IUIButtonWrapperEventListener; double clicks and presses are ignored.
		/// </summary>
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper){}
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed){}
        #endregion
		#region member
		private ConstConfigData m_constConfig;
		/// <summary>
		/// Its value list holds the copy ids that setBtnState treats as team copies, so they keep
		/// the single fight button.
		/// </summary>
		private ConstConfigData m_constTeamConfig;
		/// <summary>
		/// Ratio applied to a copy's energy cost for the team button; 0 when the energy config is
		/// missing.
		/// </summary>
		private float m_rate;
        #endregion
	}
}
