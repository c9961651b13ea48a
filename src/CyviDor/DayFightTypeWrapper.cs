/*
 * Drives one clickable tile for the daily copy category in m_copyType. On init it collects that
 * category's copy configs, picks the matching cooldown type, sets the title and hooks a drop item
 * from the first config as the award preview. updateInfo reads the player's daily limit and
 * purchase counters to compute the remaining attempts. It stores that count as the param of
 * m_btnOneKey and m_countTxt, and shows or hides the one-key, buy and count widgets, or shows the
 * open condition instead. updateCD relies on m_countTxt's param to decide whether the cooldown
 * text shows, so updateInfo must run before it. Clicks send a one-key notification, open a cost
 * prompt for buying attempts, or open the copy list.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.enm;

namespace CyviDor
{
	public class DayFightTypeWrapper : UIImageButtonWrapper, IPromptEventListener, IUIButtonWrapperEventListener
	{
		public ButtonHookWrapper m_awardHook;
		public TextFieldWrapper m_titleTxt;
		public TextFieldWrapper m_countTxt;
		public UIImageButtonWrapper m_btnOneKey;
		public UIImageButtonWrapper m_btnBuy;
		public TextFieldWrapper m_cdTxt;				//中表的计时器

		/// <summary>
		/// Category id. Only 19, 20 and 21 are mapped to cooldown, limit and purchase types in this
		/// class.
		/// </summary>
		public int m_copyType;

		/// <summary>
		/// Cooldown type that updateCD compares with its argument. It is set once in onInitWrapper
		/// from m_copyType.
		/// </summary>
		private int m_cdType;

		[UnityEngine.HideInInspector]
		public List<CopyConfigData> m_configList;

		protected override void onDispose(bool destroy)
		{
			// Base cleanup runs first, then the child wrappers below are disposed and their
			// references cleared.
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(m_awardHook, false, destroy);
			m_awardHook = null;
			UIWrapperHelper.instance.dispose(m_btnOneKey, false, destroy);
			m_btnOneKey = null;
			UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy);
			m_titleTxt = null;
			UIWrapperHelper.instance.dispose(m_countTxt, false, destroy);
			m_countTxt = null;
			UIWrapperHelper.instance.dispose(m_cdTxt, false, destroy);
			m_cdTxt = null;

		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();

			// The tile itself is a button, so a click on the tile body reaches the last branch of
			// onUIButtonWrapperClick.
			this.addListener(this);
			m_btnOneKey.addListener(this);
			m_btnBuy.addListener(this);

			// The list is rebuilt on each init. If the COPY table is missing, the early return
			// leaves it empty and also skips the cooldown type, the title and the preview.
			m_configList = new List<CopyConfigData>();
			Dictionary<int, BaseConfigData> dict = CDMC.instance.getDataArray(ConfigDataType.COPY);
			if (dict == null)
			{
				return;
			}
			foreach (CopyConfigData data in dict.Values)
			{
				if (data.getCopyType() != this.m_copyType)
				{
					continue;
				}

				// Entries with an open level above 200 are excluded, so they never feed the
				// preview, the one-key pick or the copy list.
				if (data.getOpenLevel() > 200)
				{
					continue;
				}
				m_configList.Add(data);
			}

			if (m_copyType == 19)
			{
				m_cdType = (int)kCDType.enmCDType_DayCopy1;
			}
			else if (m_copyType == 20)
			{
				m_cdType = (int)kCDType.enmCDType_DayCopy2;
			}
			else if (m_copyType == 21)
			{
				m_cdType = (int)kCDType.enmCDType_DayCopy3;
			}
			string copyTypeName = ConfigDataManagerCenter.getCopyTypeName(this.m_copyType);
			this.m_titleTxt.m_label.text = copyTypeName;

			// With no matching configs, the award hook is left untouched.
			if (m_configList.Count == 0)
			{
				return;
			}
			// The preview uses the first entry in dictionary enumeration order, the first id of
			// its drop bag and the first item of that drop list.
			CopyConfigData biggsetCopyData = m_configList[0];
			int dropBagId = biggsetCopyData.getDropBag()[0];
			List<KeyValueVO> items = ConsumeUtility.getDropList(dropBagId);
			if (items.Count > 0)
			{
				KeyValueVO firstDropVO = items[0];
				string name = ConfigDataManagerCenter.getKeyHtmName(firstDropVO.m_key);
				UIUtility.hookLazyObjectWithWords(firstDropVO.m_key, name, m_awardHook);
			}
			else
			{
				// With an empty drop list the hook is not set and the copy id is logged.
				UnityEngine.Debug.LogError("Miss Drop id copy:" + biggsetCopyData.getId());
			}
		}

		/// <summary>
		/// Passes the tile's own type, so the filter in updateCD always lets it through.
		/// </summary>
		public void setCurCD()
		{
			updateCD(m_cdType);
		}

		/// <summary>
		/// Receives any cooldown type and ignores types other than this tile's. The timer shows
		/// only while the cooldown has time left and the remaining-attempt count is positive. For
		/// example, lefttime 90 with count 2 shows the countdown, while count 0 hides it.
		/// </summary>
		public void updateCD(int updateCDType)
		{
			if (updateCDType != this.m_cdType)
			{
				return;
			}

			ClientCDInfo cdInfo = AppCC.instance.myPlayerController.getCDInfo(this.m_cdType);
			int lefttime = 0;
			if (cdInfo != null)
			{
				lefttime = cdInfo.lefttime;
			}

			// This is the count written by updateInfo, or 0 after reset or when the system is
			// closed.
			int copyCount = (int)this.m_countTxt.getParam();
			if (lefttime > 0 && copyCount > 0)
			{
				//显示计时器

				string cdStr = GameFunction.getCountDownWithoutHourStr(lefttime);
				this.m_cdTxt.m_label.text = cdStr;

				// Calling show only when hidden keeps repeated updates from re-showing the label.
				if (m_cdTxt.visible == false)
				{
					m_cdTxt.show();
				}
			}
			else
			{
				m_cdTxt.hide();
			}
		}

		/// <summary>
		/// Sends the highest config id among entries whose open level the player has reached, or 0
		/// if none qualify. For example, at level 45 with open levels 30, 40 and 50 on ids 101, 102
		/// and 103, it sends 102.
		/// </summary>
		private void oneKeyHighist(int leftCount)
		{

			int maxId = 0;
			int lvl = AppCC.instance.myPlayerController.getRoleData().getLevel();
			foreach (CopyConfigData data in this.m_configList)
			{
				int openLvl = data.getOpenLevel();
				if (lvl < openLvl)
				{
					continue;
				}
				if (data.getId() > maxId)
				{
					maxId = data.getId();
				}
			}
			ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_DAY_FIGHT_ONE_KEY, maxId);
		}

		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			// Only an Ok answer to the prompt tagged "buy" in the buy branch below sends a
			// purchase request for this category.
			if (buttonStyle == PromptDefine.ButtonStyle.Ok)
			{
				string key = (string)param;
				if (key.Equals("buy"))
				{
					ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.BUY_COPY_COUNT_DO, this.m_copyType);
				}
			}
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(m_btnOneKey))
			{
				// Remaining attempts come from the param that updateInfo puts on m_btnOneKey. With
				// none left, a guide prompt is shown instead.
				int leftCount = (int)m_btnOneKey.getParam();
				if (leftCount <= 0)
				{
					AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1454), true);
					return;
				}
				oneKeyHighist(leftCount);
			}
			else if (wrapper.Equals(m_btnBuy))
			{
				// This param is the consume value that updateInfo read from the purchase config
				// for the next purchase. The first consume entry is shown as the price.
				int costCount = (int)wrapper.getParam();
				KeyValueVO consumeVO = ConsumeUtility.getComsumeListFirstVO(costCount, 1);
				string countStr = LanguageConfig.instance.getCommonString(1769);

				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptCostBox(countStr, consumeVO, "buy", this, PromptDefine.AudioStyle.Confirm);
			}
			else
			{
				// 读秒时点击无效
				if (m_cdTxt.visible)
				{
					AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2149), true);
					return;
				}

				// The attempt count is read from m_btnOneKey even here, because it holds the count
				// whether or not that button is visible.
				int leftCount = (int)m_btnOneKey.getParam();
				if (leftCount <= 0)
				{
					AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1454), true);
					return;
				}
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_DAY_FIGHT_LIST, m_configList);
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{

		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{

		}
		/// <summary>
		/// Hides one-key and zeroes the count param before updateInfo recomputes them.
		/// </summary>
		public void reset()
		{
			m_btnOneKey.hide();
			m_countTxt.setParam(0);
		}

		public void updateInfo()
		{
			this.reset();

			LimitInfo limitInfo = null;
			LimitInfo buyInfo = null;
			int openId = 0;
			int buyCountId = 0;
			if (this.m_copyType == 19)
			{
				limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)kDayLimitType.enmDayLimitType_DayCopy1);
				buyInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)kDayLimitType.enmDayLimitType_BuyDayCopy1);
				openId = (int)com.bridano.v2.enm.kSysID.enmSystemID_DayCopy1;
				buyCountId = WantedComsumeConfigData.TYPE_DAY_1;
			}
			else if (this.m_copyType == 20)
			{
				limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)kDayLimitType.enmDayLimitType_DayCopy2);
				buyInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)kDayLimitType.enmDayLimitType_BuyDayCopy2);
				openId = (int)com.bridano.v2.enm.kSysID.enmSystemID_DayCopy2;
				buyCountId = WantedComsumeConfigData.TYPE_DAY_2;
			}
			else if (this.m_copyType == 21)
			{
				limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)kDayLimitType.enmDayLimitType_DayCopy3);
				buyInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)kDayLimitType.enmDayLimitType_BuyDayCopy3);
				openId = (int)com.bridano.v2.enm.kSysID.enmSystemID_DayCopy3;
				buyCountId = WantedComsumeConfigData.TYPE_DAY_3;
			}

			// Clamping the used count to the daily total keeps over-use from pushing the base part
			// of leftCount below zero.
			if (limitInfo.doneCount > limitInfo.totleCount)
			{
				limitInfo.doneCount = limitInfo.totleCount;
			}
			// Remaining attempts are purchased extras plus the base total minus the used count.
			// For example, total 3, done 3 and bought 1 gives 1.
			int leftCount = buyInfo.doneCount + limitInfo.totleCount - limitInfo.doneCount;
			m_btnOneKey.setParam(leftCount);
			bool isSysOpen = AppCC.instance.myPlayerController.isSysOpen(openId);
			m_countTxt.setParam(0);
			if (isSysOpen)
			{
				// The label shows the remaining count over a total that includes purchases.
				int totalCount = limitInfo.totleCount + buyInfo.doneCount;
				this.m_countTxt.show();
				this.m_countTxt.m_label.text = leftCount.ToString();
				this.m_countTxt.m_content.text = totalCount.ToString();
				this.m_countTxt.setParam(leftCount);

				this.m_titleTxt.m_content2.text = string.Empty;
				this.isEnabled = true;
				ConstConfigData constConifg = ConfigDataManagerCenter.getConstConfig(ConstConfigData.DAY_ONE_KEY);
				int myLvl = AppCC.instance.myPlayerController.getRoleData().getLevel();
				int needLvl = constConifg.getValueBy(0);
				// One-key visibility changes only at or above the configured level. Below it, the
				// button stays hidden from reset.
				if (myLvl >= needLvl)
				{
					if (limitInfo.doneCount >= limitInfo.totleCount)
					{
						m_btnOneKey.hide();
					}
					else
					{
						m_btnOneKey.show();
					}
				}
				m_btnBuy.hide();
				// Buying is offered only after all base attempts are used and purchases remain.
				// The price comes from the config for purchase number doneCount + 1, so after 1 of
				// 2 purchases it reads the entry for purchase 2. If that config is missing, the
				// button is hidden again.
				int leftBuyCount = (buyInfo.totleCount - buyInfo.doneCount);
				if (leftBuyCount > 0 && limitInfo.totleCount == limitInfo.doneCount)
				{
					m_btnBuy.show();
					WantedComsumeConfigData wantData = ConfigDataManagerCenter.getConfig(buyInfo.doneCount + 1, buyCountId);
					if (wantData != null)
					{
						this.m_btnBuy.setParam(wantData.getConsume());
						m_btnBuy.show();
					}
					else
					{
						m_btnBuy.hide();
					}
				}
			}
			else
			{
				// While the system is closed, the tile shows its open condition and is disabled.
				m_btnBuy.hide();
				this.m_countTxt.hide();
				this.m_titleTxt.m_content2.text = ConfigDataManagerCenter.getOpenConditonStrWithoutColor(openId);
				this.isEnabled = false;
			}
		}
	}
}
