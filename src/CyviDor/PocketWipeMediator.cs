/*
 * Drives a full-screen window that shows doll item counts, a pack total against a level cap, a
 * daily buy allowance and a cooldown bar, and lets the player buy, call or open another mediator.
 * PureMVC notifications arrive in handleNotificationInner, and most are ignored while the window
 * is hidden. Count changes are deferred to the global timer, which also fires the calls queued
 * after a buy. The buy path locks the two action buttons, confirms through a prompt, sends the
 * request and unlocks on the send result or on the buy-end notification. A static model id list is
 * shared by every instance and is rebuilt only after a game reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using com.bridano.v2;
using com.bridano.v2.character;
using com.bridano.v2.enm;
using CyviDor;

namespace CyviDor
{
public class PocketWipeMediator : BaseFullScreenApplicationViewMediator, IPromptEventListener, IMessageSendEventListener, IUIButtonWrapperEventListener, IUIWindowWrapperEventListener, IGlobalTimerLocalListener
{	
	/// <summary>
	/// Binds this mediator to the prefab named PocketWipePF on the full-screen window layer.
	/// </summary>
	public PocketWipeMediator() : base("POCKET_WIPE_MEDIATOR", "PocketWipePF", CommonEnumDefine.WindowLayerIndex.FullScreen, -1, false, 0, false, true, false)
	{
		
	}
	
	/// <summary>
	/// Model ids from const config 101, static so every instance shares one list. Null means not
	/// yet built, and an empty list stays empty until a reset sets it back to null.
	/// </summary>
	public static List<int> dollIDs = null;
	
	private PocketWipeView m_view = null;
	/// <summary>
	/// True while registered with GlobalTimer; listen and unlisten check it so registration never
	/// doubles.
	/// </summary>
	private bool m_listening = false;
	/// <summary>
	/// True when held items plus the wine attribute reach the level cap; while true the cooldown
	/// methods return without touching the bar.
	/// </summary>
	private bool m_dollPackIsFull = false;
	/// <summary>
	/// Set when m_dollPackIsFull flips or the window is prepared, and consumed by
	/// doRefreshCDTimeVisual, so the cooldown widgets are reshuffled only on a change.
	/// </summary>
	private bool m_dollPackIsChangedRightNow = false;
	/// <summary>
	/// True when held doll items alone reach the level cap, set in doRefreshPackNums.
	/// </summary>
	private bool m_dollItemIsFull = false;
	/// <summary>
	/// Calls still queued after a buy; the timer issues one per interval until this reaches zero.
	/// </summary>
	private int m_autoDollCallCount = 0;
    /// <summary>
    /// Seconds left before the next queued call; starting at zero makes the first call fire on the
    /// first tick.
    /// </summary>
    private float m_autoDollCallInterval = 0f;
    /// <summary>
    /// Frame on which a deferred refresh was requested, or 0 when none is pending.
    /// </summary>
    private int m_refreshFrameCount = 0;
	
	protected override void doInitUIs(GameObject view)
	{
		base.doInitUIs(view);
		
		// Runs before the view is fetched because it needs only config data; once the list exists,
		// later calls return at once.
		initDolls();
		
		m_view = view.GetComponent<PocketWipeView>();
		string npcAtlasPath = ResourcePath.getUINpcTalkPath("1");
		// startLoadNow returns the atlas directly, so it can be assigned to the NPC sprite right
		// away.
		UIAtlas npcImageAtlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, npcAtlasPath, npcAtlasPath, false, false);
		((UISprite)m_view.npcImage).atlas = npcImageAtlas;
	}
	
	protected void initDolls()
	{
		// Returning on any non-null list, even an empty one, keeps the first build until
		// RESET_GAME_NOTI clears it.
		if(dollIDs != null)
		{
			return;
		}
		
		// Created before the config checks, so a missing or empty config leaves an empty list
		// rather than null, and doPrepareWindow then loops zero times.
		dollIDs = new List<int>();
		
		ConstConfigData constConfig = ConfigDataManagerCenter.getConstConfig(101);
		if(constConfig == null)
		{
			return;
		}
		List<int> models = constConfig.getValueList();
		if(models == null || models.Count <= 0)
		{
			return;
		}
		
		for(int i = 0, count = models.Count; i < count; ++i)
		{
			dollIDs.Add(models[i]);
		}
	}
	
	protected override void addEvent()
	{
		base.addEvent();
		// Registers on the window for close and help clicks, then on each button. removeEvent
		// mirrors this list, so a button added here must also be removed there.
		m_view.addListener(this);
		m_view.buyButton.addListener(this);
		m_view.rndCallButton.addListener(this);
		m_view.gotoWipeButton.addListener(this);
		for(int i = 0, count = m_view.dollButtons.Count; i < count; ++i)
		{
			m_view.dollButtons[i].addListener(this);
		}
	}
	
	protected override void removeEvent()
	{
		base.removeEvent();
		m_view.removeListener(this);
		m_view.buyButton.removeListener(this);
		m_view.rndCallButton.removeListener(this);
		m_view.gotoWipeButton.removeListener(this);
		for(int i = 0, count = m_view.dollButtons.Count; i < count; ++i)
		{
			m_view.dollButtons[i].removeListener(this);
		}
	}
	
	protected override void doPrepareWindow()
	{
		base.doPrepareWindow();
		// Marking the pack as changed forces doRefreshCDTimeVisual below to lay out the cooldown
		// widgets on every open, even if the full state did not flip.
		m_view.autoCDNoneLabel.hide();
		m_dollPackIsChangedRightNow = true;
		
		// The button to the other screen is shown only when this system id is open for the player.
		bool isOpenPermit = AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_Wipe);
		if(!isOpenPermit)
		{
			m_view.gotoWipeButton.hide();
		}
		else
		{
			m_view.gotoWipeButton.show();
		}
		
		int buttonIndex = 0;
		ItemConfigData itemConfig = null;
		// Walks model ids and item ids in parallel by index i, skipping indices with no item id or
		// no config. buttonIndex advances only for shown items, so names fill buttons from the
		// first one without gaps; if index 1 has no config, item 2's name lands on button 1.
		// Renders are picked by i.
		for(int i = 0, count = dollIDs.Count; i < count; ++i)
		{
			if(i >= ItemConfigData.wipeDollItems.Count)
			{
				continue;
			}
			itemConfig = ConfigDataManagerCenter.getItemConfig(ItemConfigData.wipeDollItems[i]);
			if(itemConfig == null)
			{
				continue;
			}
			if(buttonIndex >= m_view.dollButtons.Count)
			{
				continue;
			}
			AppCC.instance.textureRenderApplicationController().trySetRenderTextureByModelID(dollIDs[i], m_view.dollRenders[i], 917);
			m_view.dollButtons[buttonIndex].m_imageLabel.setText(itemConfig.getNameWithQulityColor());
			buttonIndex++;
		}

        // Counts are refreshed first because doRefreshPackNums may set m_dollPackIsFull, which
        // both cooldown calls read.
        doRefreshAllNums();
        doRefreshCDTimeVisual();
        doRefreshCDTime(null);
    }
	
	protected override void doShowWindowInner()
	{
		base.doShowWindowInner();
	}
	
	protected override void doHideWindowInner()
	{
		base.doHideWindowInner();
		// Stops the timer, so queued calls and a pending refresh are dropped along with the
		// counters reset below.
		unlisten();
		unlockView();
		m_dollPackIsFull = false;
		m_dollPackIsChangedRightNow = false;
		m_dollItemIsFull = false;
		m_autoDollCallCount = 0;
		m_autoDollCallInterval = 0;
		m_refreshFrameCount = 0;
        // Renders are released on every hide, and doPrepareWindow sets them again on the next
        // open.
        destroyDollRenders(false);
	}
	
	protected override void doDestroyWindowInner()
	{
		base.doDestroyWindowInner();
		m_dollPackIsFull = false;
		m_dollPackIsChangedRightNow = false;
		m_dollItemIsFull = false;
		// Released before m_view is nulled, since destroyDollRenders returns early when there is
		// no view.
		destroyDollRenders(false);
        m_view = null;
	}
	
	/// <summary>
	/// Releases one render per model id, stopping at whichever is shorter, dollIDs or dollRenders.
	/// After a reset the list is gone and the renders were released with it.
	/// </summary>
	protected void destroyDollRenders(bool recycle)
	{
		if(m_view == null || dollIDs == null)
		{
			return;
		}
		
		for(int i = 0, count = dollIDs.Count; i < count; ++i)
		{
			if(i >= m_view.dollRenders.Count)
			{
				break;
			}
			
			AppCC.instance.textureRenderApplicationController().tryReleaseRenderTextureByModelID(dollIDs[i], m_view.dollRenders[i], recycle);
		}
	}
	
	protected void lockView()
	{
		// Disables only buy and call; the other buttons stay usable while a purchase is pending.
		m_view.buyButton.isEnabled = false;
		m_view.rndCallButton.isEnabled = false;
	}
	
	protected void unlockView()
	{
		// Called on prompt cancel, on send success or failure, on the buy-end notification and on
		// hide, so any of these ends a lock.
		m_view.buyButton.isEnabled = true;
		m_view.rndCallButton.isEnabled = true;
	}

    protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
    {
        listInnerNotifies.Add(ApplicationNotificationCenter.RESET_GAME_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.ITEM_INFO_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.DOLL_ITEM_CHANGE_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.WINE_LIMIT_CHANGE_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.WINE_ATTR_CHANGE_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.VIP_LEVEL_UP);
        listInnerNotifies.Add(ApplicationNotificationCenter.BUY_WINE_END);
        listInnerNotifies.Add(ApplicationNotificationCenter.DRAW_WINE_END);
        listInnerNotifies.Add(ApplicationNotificationCenter.CD_INFO_NOTI);
        listInnerNotifies.Add(ApplicationNotificationCenter.CD_COUNT_DONW);
        listInnerNotifies.Add(ApplicationNotificationCenter.END_CD_COUNT_DONW);
    }
    protected override void handleNotificationInner(INotification notification)
    {
        // Handled even while hidden: renders are released and the static list is cleared, so the
        // next doInitUIs rebuilds it from config.
        if(notification.Name.Equals(ApplicationNotificationCenter.RESET_GAME_NOTI))
        {
            destroyDollRenders(false);
            dollIDs = null;
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.ITEM_INFO_NOTI))
        {
            // Every branch below returns while the window is hidden; the refresh on the next open
            // comes from doPrepareWindow instead.
            if (!isWindowVisibled())
            {
                return;
            }
            // Deferred rather than run here, so several item, limit, attribute or VIP
            // notifications in one frame cause a single refresh.
            tryRefreshOnNextFrame();
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.DOLL_ITEM_CHANGE_NOTI))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            // The body is the doll index, which doDollBehvior bounds against the render list.
            doDollBehvior((int)notification.Body);
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.WINE_LIMIT_CHANGE_NOTI))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            tryRefreshOnNextFrame();
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.WINE_ATTR_CHANGE_NOTI))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            tryRefreshOnNextFrame();
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.VIP_LEVEL_UP))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            tryRefreshOnNextFrame();
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.BUY_WINE_END))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            // Unlocks the buttons, then queues as many calls as the first value of const config
            // 102, which doJudgeBuyDoll also shows in its prompt. With that config missing,
            // nothing is queued.
            onBuyDollEnd();
            ConstConfigData constConfig = ConfigDataManagerCenter.getConstConfig(102);
            if(constConfig != null)
            {
                m_autoDollCallCount += constConfig.getFirstIntValue();
                listen();
            }
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.DRAW_WINE_END))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            onCallDollEnd();
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.CD_INFO_NOTI))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            // Passing null makes doRefreshCDTime read the current wine cooldown itself.
            doRefreshCDTime(null);
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.CD_COUNT_DONW))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            // Per-tick updates touch only the label and the bar; the as-cast yields null for a
            // body of another type, which doRefreshCDTimeValue ignores.
            doRefreshCDTimeValue(notification.Body as ClientCDInfo);
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.END_CD_COUNT_DONW))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            // The final update takes the full path, which clears the label once lefttime is zero
            // or less.
            doRefreshCDTime(notification.Body as ClientCDInfo);
        }
    }

    protected void tryRefreshOnNextFrame()
    {
        // Stores the request frame; onGlobalTimerLocal refreshes once the frame count is at least
        // two past it, and a later request pushes that point forward.
        m_refreshFrameCount = Time.frameCount;
        listen();
    }
	
	protected void doRefreshAllNums()
	{
		// Pack counts go first since they update m_dollPackIsFull.
		doRefreshPackNums();
		doRefreshCallNums();
		doRefreshBuyNums();
	}
	
	protected void doRefreshPackNums()
	{
		int totalMaxItemNum = 0;
		int curLevel = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLevel();
		// With no config for the level the cap stays 0, so any count, including 0, counts as full.
		RoleLevelConfigData levelConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigType.CONFIG_ROLE_LEVEL, curLevel) as RoleLevelConfigData;
		if(levelConfig != null)
		{
			totalMaxItemNum = levelConfig.getMaxWine();
		}
		
		int totalCurItemNum = 0;
		int curItemCount = 0;
		// One label per slot; slots past the item list show the zero string and add nothing to the
		// total.
		for(int i = 0, count = m_view.dollNumLabels.Count; i < count; ++i)
		{
			if(i >= 0 && i < ItemConfigData.wipeDollItems.Count)
			{
				curItemCount = ApplicationControllerCenter.getInstance().itemController.getTotalItemCount(ItemConfigData.wipeDollItems[i]);
				totalCurItemNum += curItemCount;
				m_view.dollNumLabels[i].setText(curItemCount.ToString());
			}
			else
			{
				m_view.dollNumLabels[i].setText(GameFunction.NumberStrings[0]);
			}
		}
		m_dollItemIsFull = totalCurItemNum >= totalMaxItemNum;
		
		int callNum = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getNumAttriBy(kValueType.enmValueType_Wine);
		// The pack total adds the wine attribute to held items: 3 items and 2 wine against a cap
		// of 5 is full, while m_dollItemIsFull above uses the 3 items alone.
		int totalCurNum = totalCurItemNum + callNum;
		m_view.packCountLabels[0].setText(totalCurNum.ToString());
		m_view.packCountLabels[1].setText(totalMaxItemNum.ToString());
		
		// Only a change of state sets m_dollPackIsChangedRightNow, so the cooldown widgets are not
		// rebuilt on every refresh.
		if(totalCurNum >= totalMaxItemNum)
		{
			if(!m_dollPackIsFull)
			{
				m_dollPackIsFull = true;
				m_dollPackIsChangedRightNow = true;
			}
		}
		else
		{
			if(m_dollPackIsFull)
			{
				m_dollPackIsFull = false;
				m_dollPackIsChangedRightNow = true;
			}
		}
	}
	
	protected void doRefreshCallNums()
	{
		int currentNum = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getNumAttriBy(kValueType.enmValueType_Wine);
		// Zero or less hides the call container; the label is still reset to the zero string.
		if(currentNum <= 0)
		{
			m_view.rndCallNumLabel.setText(GameFunction.NumberStrings[0]);
			m_view.rndCallContainer.hide();
		}
		else
		{
			m_view.rndCallNumLabel.setText("x" + currentNum);
			m_view.rndCallContainer.show();
		}
	}
	
	protected void doRefreshBuyNums()
	{
		LimitInfo limitInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_WineBuyCount);
		int leftCount = 0;
		if(limitInfo != null)
		{
			// totleCount minus doneCount, clamped to 0 below; a missing record counts as none
			// left.
			leftCount = limitInfo.totleCount - limitInfo.doneCount;
		}
		if(leftCount < 0)
		{
			leftCount = 0;
		}
		// Counts 0 to 9 use the NumberStrings table, so that table needs at least ten entries;
		// larger counts use plain digits.
		if(leftCount <= 9)
		{
			m_view.buyLeftLabel.setText(GameFunction.NumberStrings[leftCount]);
		}
		else
		{
			m_view.buyLeftLabel.setText(leftCount.ToString());
		}
		if(leftCount <= 0)
        {
            m_view.buyLeftContainer.hide();
        }
        else
        {
            m_view.buyLeftContainer.show();
        }
	}
	
	protected void doRefreshCDTimeVisual()
	{
		// Returns unless the full state just changed or the window was prepared, and clears the
		// flag so repeated calls do nothing.
		if(!m_dollPackIsChangedRightNow)
		{
			return;
		}
		m_dollPackIsChangedRightNow = false;
		
		if (m_dollPackIsFull)
		{
			// When full, the countdown label and prefix give way to the none label and the bar is
			// cleared; doRefreshCDTime then stays out until the pack drops below the cap.
			m_view.autoCDProgressLabel.clearText();
			m_view.autoCDPrefixLabel.hide();
			m_view.autoCDProgressLabel.hide();
			m_view.autoCDNoneLabel.show();
			m_view.autoCDProgressBar.clearValue();
		}
		else
		{
			m_view.autoCDNoneLabel.hide();
			m_view.autoCDProgressLabel.clearText();
			m_view.autoCDPrefixLabel.show();
			m_view.autoCDProgressLabel.show();
			// Fills the bar right away instead of waiting for the next countdown notification.
			doRefreshCDTime(null);
		}
	}
	
	protected void doRefreshCDTime(ClientCDInfo cdInfo)
	{
		// No cooldown display while full; doRefreshCDTimeVisual has already cleared it.
		if(m_dollPackIsFull)
		{
			return;
		}
		// A null argument means read the current state; a passed info for another cooldown type is
		// ignored.
		if(cdInfo == null)
		{
			cdInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getCDInfo((int)kCDType.enmCDType_Wine);
		}
		else if(cdInfo.cdtype != (int)kCDType.enmCDType_Wine)
		{
			return;
		}
		
		if (cdInfo == null || cdInfo.lefttime <= 0)
		{
			m_view.autoCDProgressLabel.clearText();
			m_view.autoCDProgressBar.setValue(0, 0, 100);
		}
		else
		{
			// lefttime is the fallback total, which yields 0%. With a configured total of 600 s
			// and 150 s left, the bar gets (600 - 150) / 600 * 100 = 75.
			int totalSec = cdInfo.lefttime;
			CDTimeConfigData cdTimeConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.DataType.cdTimeList, cdInfo.cdtype) as CDTimeConfigData;
			if (cdTimeConfigData != null)
			{
				totalSec = cdTimeConfigData.getTotleSces();
			}
			int percent = (int)(((float)totalSec - (float)(cdInfo.lefttime)) / totalSec * 100);
			m_view.autoCDProgressBar.setValue(percent, 0, 100);
			string cdText = GameFunction.getCountDownWithoutHourStr(cdInfo.lefttime);
			m_view.autoCDProgressLabel.setText(cdText);
		}
	}
	
	protected void doRefreshCDTimeValue(ClientCDInfo cdInfo)
	{
		if(m_dollPackIsFull)
		{
			return;
		}
		if(cdInfo == null)
		{
			return;
		}
		else if(cdInfo.cdtype != (int)kCDType.enmCDType_Wine)
		{
			return;
		}
		
		// Same percent arithmetic as doRefreshCDTime, but here a null info is ignored and the
		// label is set first, with no zero-time branch.
		string cdText = GameFunction.getCountDownWithoutHourStr(cdInfo.lefttime);
		m_view.autoCDProgressLabel.setText(cdText);
		
		int totalSec = cdInfo.lefttime;
		CDTimeConfigData cdTimeConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.DataType.cdTimeList, cdInfo.cdtype) as CDTimeConfigData;
		if (cdTimeConfigData != null)
		{
			totalSec = cdTimeConfigData.getTotleSces();
		}
		int percent = (int)(((float)totalSec - (float)(cdInfo.lefttime)) / totalSec * 100);
		m_view.autoCDProgressBar.setValue(percent, 0, 100);
	}
	
	protected void doJudgeBuyDoll()
	{
		LimitInfo limitInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_WineBuyCount);
		// leftCount stays 0 with no limit record, so limitInfo is dereferenced below only when it
		// exists.
		int leftCount = 0;
		if(limitInfo != null)
		{
			leftCount = limitInfo.totleCount - limitInfo.doneCount;
		}
		if(leftCount > 0)
		{
			// The buy_attri row is keyed by the next purchase number: after 2 buys today, row 3
			// gives the consume entry.
			int nextBuyCount = limitInfo.doneCount + 1;
			BuyAttriConfigData buyAttriConfig = ConfigDataManagerCenter.getInstance().getData((int)CommonEnumDefine.ConfigDataType.buy_attri, nextBuyCount) as BuyAttriConfigData;
			if(buyAttriConfig == null)
			{
				return;
			}
			KeyValueVO keyValueVO = buyAttriConfig.getConsumeBy(kValueType.enmValueType_Wine);
			if(keyValueVO == null)
			{
				return;
			}
			
			// Locked before the prompt so the buttons cannot be pressed again while it is open;
			// onPromptResponse either buys or unlocks.
			lockView();
			
			int doubleRate = 0;
			ConstConfigData constConfig = ConfigDataManagerCenter.getConstConfig(102);
			if(constConfig != null)
			{
				doubleRate = constConfig.getFirstIntValue();
			}
			
			string numUnitStr = ConfigDataManagerCenter.getNumAttriName(keyValueVO.m_key);
			// String 1977 gets the consume value with its unit name and the const 102 value;
			// string 1978 gets the remaining count for the confirm button.
			string msgContent = LanguageConfig.instance.getCommonString(1977, keyValueVO.m_value + numUnitStr, doubleRate) + "\n";
			string okString = LanguageConfig.instance.getCommonString(1978, leftCount);
            ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(msgContent, okString, string.Empty, null, PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
		}
		else
		{
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			int curVipLevel = roleData.getVipLevel();
			VipConfigData curVipConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigType.CONFIG_VIP, curVipLevel) as VipConfigData;
			int curVipCanBuy = curVipConfig.getWineBuy();
			VipConfigData nextVipConfig = null;
			// Looks upward from the next VIP level for one that raises the buy count, stopping at
			// the first missing config.
			for(int i = curVipLevel + 1; i < VipConfigData.MAX_VIP; ++i)
			{
				nextVipConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigType.CONFIG_VIP, i) as VipConfigData;
				if(nextVipConfig == null)
				{
					break;
				}
				if(nextVipConfig.getWineBuy() > curVipCanBuy)
				{
					break;
				}
			}
			
			// A config left after the loop sends ASK_UP_VIP. When the loop never ran or hit a
			// missing level, a guide box is shown instead.
			if(nextVipConfig != null)
			{
				string msgContent = LanguageConfig.instance.getCommonString(1741);
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ASK_UP_VIP, msgContent);
			}
			else
			{
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(LanguageConfig.instance.getCommonString(219));
			}
		}
	}
	
	protected void doCallDoll()
	{
		// The request goes out as a notification; DRAW_WINE_END later refreshes the call count.
		sendNotification(ApplicationNotificationCenter.DRAW_WINE_DO, null, string.Empty);
	}
	
	protected void onCallDollEnd()
	{
		doRefreshCallNums();
	}
	
	protected void doBuyDoll()
	{
		lockView();
		// Registered before sending, so onMessageSendSuccess or onMessageSendFailed can unlock the
		// buttons.
		ApplicationControllerCenter.getInstance().keepConnectionApplicationController().registerMsgSendEventListener((int)kChar.kMessageChar_BuyWineRequest_C, this);
		sendNotification(ApplicationNotificationCenter.BUY_WINE_DO, null, string.Empty);
	}
	
	protected void onBuyDollEnd()
	{
		unlockView();
	}
	
	protected void doDollBehvior(int index)
	{
		if(index < 0)
		{
			return;
		}
		// dollGainEffects is indexed with the same value, so it must be at least as long as
		// dollRenders.
		if(index >= m_view.dollRenders.Count)
		{
			return;
		}
		
		m_view.dollRenders[index].playBehaviorScript();
		
		// A gain effect that is already running is left alone, so rapid changes do not restart it.
		if(!m_view.dollGainEffects[index].isPlaying())
		{
			m_view.dollGainEffects[index].hide();
			m_view.dollGainEffects[index].play(string.Empty, onGainEffectComplete, false);
		}
	}
	
	protected void onGainEffectComplete(UIAbstractEffectHookWrapper wrapper)
	{
		// The finished effect's position in dollGainEffects selects the back effect, so the two
		// lists must line up by doll.
		int index = m_view.dollGainEffects.IndexOf(wrapper as UIEffectHookWrapper);
		if(index != -1)
		{
			m_view.dollBackEffects[index].hide();
			m_view.dollBackEffects[index].play(string.Empty, onBackEffectComplete, false);
		}
	}
	
	protected void onBackEffectComplete(UIAbstractEffectHookWrapper wrapper)
	{
		// While the repeat call button is held the count tween is skipped, so a held press does
		// not replay it on every call.
		if((m_view.rndCallButton as UIRepeatImageButtonWrapper).isPressing())
		{
			return;
		}
		int index = m_view.dollBackEffects.IndexOf(wrapper as UIEffectHookWrapper);
		if(index != -1)
		{
			// Reset, then play forward, replays the count tween from its start each time.
			m_view.dollNumTweeners[index].ResetToBeginning();
			m_view.dollNumTweeners[index].PlayForward();
		}
	}
	
	protected void doShowTips(int index)
	{
		// index is the clicked button's position in dollButtons and selects the item id at the
		// same position.
		if(index >= 0 && index < ItemConfigData.wipeDollItems.Count)
		{
			ItemConfigData itemConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigDataType.ITEM, ItemConfigData.wipeDollItems[index]) as ItemConfigData;
			if(itemConfig != null)
			{
				AppCC.instance.popUpController.showPopInfo(2, itemConfig.getId());
			}
		}
	}
	
	protected void doGotoWipe()
	{
		GameFunction.showMediator("WIPE_COPY_LIST_MEDIATOR");
	}

	public void onUIWindowWrapperCloseClick(UIWindowWrapper wrapper)
	{
		hideWindow(false);
	}
	public void onUIWindowWrapperHelpClick(UIWindowWrapper wrapper)
	{
		
	} 
	
	public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
	{
		// Buy goes through doJudgeBuyDoll for the limit check and prompt; any other wrapper is
		// looked up in dollButtons to show a tip.
		if(wrapper.Equals(m_view.buyButton))
		{
			doJudgeBuyDoll();
		}
		else if(wrapper.Equals(m_view.rndCallButton))
		{
			doCallDoll();
		}
		else if(wrapper.Equals(m_view.gotoWipeButton))
		{
			doGotoWipe();
		}
		else
		{
			int index = m_view.dollButtons.IndexOf(wrapper as UIImageButtonWrapper);
			if(index != -1)
			{
				doShowTips(index);
			}
		}
		
	}
	public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
	{
		
	}
	public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
	{
		
	}
	
	public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
	{
		// Any response other than Ok, including Cancel, unlocks the buttons locked in
		// doJudgeBuyDoll.
		if(buttonStyle == PromptDefine.ButtonStyle.Ok)
		{
			doBuyDoll();
		}
		else
		{
			unlockView();
		}
	}
	
	protected void listen()
	{
		if(m_listening)
		{
			return;
		}
		m_listening = true;
		GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
	}
	protected void unlisten()
	{
		if(!m_listening)
		{
			return;
		}
		m_listening = false;
		GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
	}
	
	/// <summary>
	/// Returns false on every tick; removal happens through unlisten once neither queued calls nor
	/// a pending refresh remain.
	/// </summary>
	public bool onGlobalTimerLocal(GlobalTimerParam param)
	{
		bool canRemoveListener = true;
		if(m_autoDollCallCount > 0)
		{
			canRemoveListener = false;
			// With a count of 3, calls fire on the first tick and then about every 0.15 s; the
			// tick after the last call finds the count at 0 and unlistens if no refresh is
			// pending.
			m_autoDollCallInterval -= param.deltaTime;
			if(m_autoDollCallInterval <= 0)
			{
				m_autoDollCallInterval = 0.15f;
				m_autoDollCallCount--;
				doCallDoll();
			}
		}
		
		if(m_refreshFrameCount > 0)
		{
			canRemoveListener = false;
			// Waits until the frame count is more than one past the request: requested on frame
			// 100, refreshed on frame 102 or later.
			if(Time.frameCount > (m_refreshFrameCount + 1))
			{
				doRefreshAllNums();
                doRefreshCDTimeVisual();
                // Clearing to 0 lets the next tick unlisten when no calls are queued.
                m_refreshFrameCount = 0;
			}
		}
		
		if(canRemoveListener)
		{
			unlisten();
		}
		return false;
	}
	
	/// <summary>
	/// Either send result ends the lock set in doBuyDoll; msgId is not checked.
	/// </summary>
	public void onMessageSendSuccess(int msgId)
	{
		unlockView();
	}
	
	public void onMessageSendFailed(int msgId)
	{
		unlockView();
	}
}
}
