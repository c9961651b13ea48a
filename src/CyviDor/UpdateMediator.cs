/*
 * Drives the client's startup update sequence and the in-game resource-pack download, showing
 * progress in two UI views it loads itself. Startup is a state machine held in m_updateStep:
 * STARTUP_UPDATE_BEGIN enters StartupCheck, then GlobalTimer ticks advance it through the version
 * check, an optional resource download, resource-dictionary init, unzipping install data and
 * loading the common asset bundle, ending with STARTUP_UPDATE_COMPLETE. Asset-loader callbacks,
 * prompt responses and other notifications also move the state, and guards at the top of most step
 * methods make repeated calls harmless. The in-game pack download is tracked in static fields so
 * other code can query it; while m_resourceLoadID is nonzero, the timer only refreshes that
 * download's view and skips the startup steps.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
	public class UpdateMediator : BaseFullScreenApplicationViewMediator,IPromptEventListener,ILoadAssetEventListener,IUIButtonWrapperEventListener,IGlobalTimerLocalListener
	{
		/// <summary>
		/// Serves two purposes: it is the default seconds between background image changes when
		/// updateBgChangeInterval is not positive, and it is the 30-point threshold for the third
		/// statistics bucket in onGlobalTimerLocal.
		/// </summary>
		public const int CHANGE_INTERVAL = 30;
		/// <summary>
		/// Registers under the name "UPDATE_MEDIATOR" on the Loading window layer; the other base
		/// arguments are passed through as given.
		/// </summary>
		public UpdateMediator()
			: base("UPDATE_MEDIATOR",string.Empty,CommonEnumDefine.WindowLayerIndex.Loading,-1,false,0)
		{}
		
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			// Besides the startup and resource notifications, this list includes
			// ON_UPDATE_RESOURE_COMPLETE, which this mediator sends itself in
			// resourceUpdateComplete, so it ends up handling its own completion signal in useItem.
			listInnerNotifies.Add(ApplicationNotificationCenter.STARTUP_UPDATE_BEGIN);
			listInnerNotifies.Add(ApplicationNotificationCenter.GAME_UPDATE_FINISH);
			listInnerNotifies.Add(ApplicationNotificationCenter.RESOURCE_UPDATE_BEGIN);
			listInnerNotifies.Add(ApplicationNotificationCenter.RESOURCE_UPDATE_TRY);
			listInnerNotifies.Add("Resource_pack_download_do");
			listInnerNotifies.Add(ApplicationNotificationCenter.RESOURCE_UPDATE_TRY_BY_ENTER_SCENE);
			listInnerNotifies.Add(ApplicationNotificationCenter.RESOURCE_UPDATE_TRY_BY_ENTER_COPY);
			listInnerNotifies.Add(ApplicationNotificationCenter.FT_INIT_SDK_SUCCESS);
			listInnerNotifies.Add(ApplicationNotificationCenter.FT_INIT_SDK_FAILED);
            listInnerNotifies.Add(ApplicationNotificationCenter.XMLCONFIG_DOWNLOAD_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.RESET_GAME_NOTI);
			listInnerNotifies.Add(ApplicationNotificationCenter.GAME_UNZIP_LOCALDATA_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.ON_UPDATE_RESOURE_COMPLETE);
            listInnerNotifies.Add(ApplicationNotificationCenter.RESOURCE_PACK_DOWNLOAD_END);
            listInnerNotifies.Add("COMMON_SDK_OPEN_APP_MARKET_DO");
		}
		
		public override void HandleNotification(INotification notification)
		{
			#region local notification

			if (notification.Name.Equals(ApplicationNotificationCenter.STARTUP_UPDATE_BEGIN))
			{
				// With the updater turned off, the view is still created so later steps can show
				// progress, and the flow skips straight to resource-dictionary init.
				if (!GameCommonInfo.turn_on_updater)
				{
					initStartupUpdateView();
					startupUpdateComplete();
					return;
				}
				
				initStartupUpdateView();
				
				m_updateStep = UpdateStep.StartupCheck;
				if (m_startupView != null)
				{
					resetStartupUpdateView("檢測更新");
				}
				// Starts timer ticks; from here onGlobalTimerLocal calls checkStartupDownload on
				// every tick until the step changes.
				listen();
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.GAME_UPDATE_FINISH))
			{
				startupUpdateComplete();
			}
            else if (notification.Name.Equals(ApplicationNotificationCenter.RESOURCE_UPDATE_BEGIN))
            {
                // Once a pack has fully loaded in this session, begin and try requests are
                // ignored. The flag is static, so it holds across instances.
                if (m_resourceLoadComplete)
                {
                    return;
                }

				StatisticsVo.sendOnce(2,2,string.Empty,0,0);

                beginResourceUpdate();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.RESOURCE_UPDATE_TRY))
            {
                if (m_resourceLoadComplete)
                {
                    return;
                }

                // A download is already running and its view exists, so the view is only shown
                // again; this keeps the current progress instead of rebuilding the view.
                if (m_resourceLoadID != 0 && m_resourceView != null)
				{
					showResourceUpdateView();
					return;
				}
				initResourceUpdateView();
				
				showResourceUpdateView();
			    
			}
            else if (notification.Name.Equals("Resource_pack_download_do"))
            {
                // This request and the two scene and copy variants below all go through the same
                // RESOURCE_UPDATE_TRY path, so they share its guards.
                sendNotification(ApplicationNotificationCenter.RESOURCE_UPDATE_TRY);
            }
			else if (notification.Name.Equals(ApplicationNotificationCenter.RESOURCE_UPDATE_TRY_BY_ENTER_SCENE))
			{
				sendNotification(ApplicationNotificationCenter.RESOURCE_UPDATE_TRY);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.RESOURCE_UPDATE_TRY_BY_ENTER_COPY))
			{
				sendNotification(ApplicationNotificationCenter.RESOURCE_UPDATE_TRY);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.XMLCONFIG_DOWNLOAD_END))
            {
                // New config data has arrived, so the cached config and function tables are
                // cleared and will be filled again from the new data.
                ConfigDataManagerCenter.getInstance().clear();
                GameFunction.clear();
            }
            else if(notification.Name.Equals(ApplicationNotificationCenter.ON_UPDATE_RESOURE_COMPLETE))
            {
                useItem();
            }
			else if (notification.Name.Equals(ApplicationNotificationCenter.RESET_GAME_NOTI))
			{
				// Stops any running pack download, resets m_resourceLoadID and hides the view, so
				// the next try starts from scratch.
				endResourceUpdate();
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.GAME_UNZIP_LOCALDATA_END))
			{
				finishUnzipInstallData();
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.RESOURCE_PACK_DOWNLOAD_END))
			{
                // The downloaded pack is loaded under the name ASSETBUNDLE_COMMON_RES_INGAME
                // rather than "assetbundle_CommonRes". onLoadAssetComplete uses that name to tell
                // this load apart from the startup one and route it to resourceUpdateComplete.
                ApplicationControllerCenter.getInstance().loadApplicationController()
                    .startBackgroundLoad(LoadApplicationController.LoadAssetType.GameObject, string.Format("{0}.kassetbundle", "assetbundle_CommonRes"), ASSETBUNDLE_COMMON_RES_INGAME, this);
			}
            else if (notification.Name.Equals("COMMON_SDK_OPEN_APP_MARKET_DO"))
            {
                this.tryOpenAppMarket(true, true);
            }

            #endregion
        }

        /// <summary>
        /// Sent after an in-game pack finishes: looks up the reward item id from the const config
        /// and asks for the first stack of it in the player's inventory to be used.
        /// </summary>
        private void useItem()
        {
            int itemId = ConfigDataManagerCenter.getConstConfig(ConstConfigData.UPDATE_AWARD_ITEM).getFirstIntValue();
            ItemConfigData itemConfigData = ConfigDataManagerCenter.getItemConfig(itemId);
            List<com.bridano.v2.item.ClientItem> stacks = AppCC.instance.itemController.getItemListBy((com.bridano.v2.item.kPackageType)itemConfigData.getPackType(), itemId);
            // If the player holds none of the item, nothing is sent. Only the first stack found is
            // used, even when there are several.
            if (stacks.Count > 0)
            {
                com.bridano.v2.item.ClientItem ci = stacks[0];

                ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.USE_ITEM_DO, ci);
            }
        }

		/// <summary>
		/// Formats a byte count with one unit. K and M round up, so 1536 bytes gives 1.5, which
		/// becomes "2K". G uses integer division and rounds down, so 1.5 GiB gives "1G". Values
		/// under 1024 are shown as exact bytes.
		/// </summary>
		protected string getSizeStr(long size)
		{
			if (size < 1024)
			{
				return StringUtils.combine(size, "B");
			}
			else if (size < (1024*1024))
			{
				int k = Mathf.CeilToInt(size / 1024f);
				return StringUtils.combine(k, "K");
			}
			else if (size < (1024 * 1024 * 1024))
			{
                int m = Mathf.CeilToInt(size / (1024f*1024f));
				return StringUtils.combine(m, "M");
			}
            else
			{
                int g = (int)(size / (1024*1024*1024));
				return StringUtils.combine(g, "G");
			}
		}

		protected void showDownloadConfirm(UpdatePromptType promptType, long totalSize=0)
		{
			// Only one update prompt may be open at a time. Without this flag, a check that runs
			// on every tick would open a new prompt on each tick; onPromptResponse clears it.
			if (m_networkCheckPause)
			{
				return;
			}
			m_networkCheckPause = true;
			if (promptType == UpdatePromptType.StartupAPKCheck)
			{
				ApplicationControllerCenter.getInstance().promptApplicationController().setButtonLabel(PromptDefine.ButtonStyle.Ok, "前往下載");
				ApplicationControllerCenter.getInstance().promptApplicationController().setButtonLabel(PromptDefine.ButtonStyle.Cancel, "退出遊戲");

                // Platform modes 1 and 2 are the ones tryOpenAppMarket sends to a store, so only
                // they get the extra store hint line.
                if(GameCommonInfo.PLATFORM_MODE == 1 || GameCommonInfo.PLATFORM_MODE == 2)
                {
                    ApplicationControllerCenter.getInstance().promptApplicationController().showFreePromptMessageBox(StringUtils.combine("檢測到新的遊戲版本，是否更新新", "\n"), "（需前往應用商店下載）", string.Empty, promptType, PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, NGUIText.Alignment.Center, UILabel.Overflow.ResizeFreely, this, PromptDefine.AudioStyle.Confirm, true, 2);
                }
                else
                {
                    ApplicationControllerCenter.getInstance().promptApplicationController().showFreePromptMessageBox("檢測到新的遊戲版本，是否更新新", string.Empty, string.Empty, promptType, PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, NGUIText.Alignment.Center, UILabel.Overflow.ResizeFreely, this, PromptDefine.AudioStyle.Confirm, true, 2);
                }   

            }
			else if (promptType == UpdatePromptType.StartupDownloadCheck)
			{
				// Sends a one-time statistics event with codes 1,1 when the startup download
				// prompt is first shown; the matching 2,1 is sent when the player accepts it.
				StatisticsVo.sendOnce(1,1,string.Empty,0,0);

                ApplicationControllerCenter.getInstance().promptApplicationController().setButtonLabel(PromptDefine.ButtonStyle.Ok, "繼續下載");
				ApplicationControllerCenter.getInstance().promptApplicationController().setButtonLabel(PromptDefine.ButtonStyle.Cancel, "退出遊戲");
				ApplicationControllerCenter.getInstance().promptApplicationController().showFreePromptMessageBox(
									StringUtils.combine(string.Format("有新資源包更新({0})，是否繼續下載", getSizeStr(totalSize)), "\n"),
									"（友情提示：建議在Wifi環境下繼續）",
									string.Empty, promptType, PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, NGUIText.Alignment.Center, UILabel.Overflow.ResizeFreely, this, PromptDefine.AudioStyle.Confirm,true,2);
			}
			else if (promptType == UpdatePromptType.StartupDownloadCheckFailed)
			{
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox("連接出錯，請檢查本地網路", string.Empty, promptType, PromptDefine.ButtonStyle.Ok, this);
			}
			else if (promptType == UpdatePromptType.StartupNullVersion)
			{
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox("版本檔異常，請嘗試重新打開用戶端", string.Empty, promptType, PromptDefine.ButtonStyle.Ok, this);
			}
		}

		/// <summary>
		/// Runs on each timer tick while the step is StartupCheck. With no network it shows the
		/// failure prompt, which stays up until dismissed because of m_networkCheckPause. While the
		/// updater is still waiting for the version file it starts that download again. Once the
		/// data is present, either a confirm prompt is shown or startup moves on.
		/// </summary>
		protected void checkStartupDownload()
		{
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				showDownloadConfirm(UpdatePromptType.StartupDownloadCheckFailed);
			}
			else if (updater.GetInstance().bWaitingNetworkForVersionXml)
			{
				// The label is forced active and visible so the player sees the version-info
				// message even if an earlier step hid it.
				updater.GetInstance().downloadVersionMd5();

				if (m_startupView != null)
				{
					if (!m_startupView.updateLabel.visible)
					{
						m_startupView.updateLabel.gameObject.SetActive(true);
					}
					m_startupView.updateLabel.setText("載入版本資訊");
				}
			}
			else
			{
				if (!GameCommonInfo.turn_on_updater)
				{
					startupUpdateComplete();
					return;
				}

				if (updater.GetInstance().hasVersionMD5Data())
				{
					// checkStartupUpdateGame always returns false, so in practice this tests only
					// whether resource updates are needed. When they are, that call sets
					// StartupResConfirm, and the tick's switch has no case for that step, so this
					// check stops repeating while the prompt waits.
					if (!checkStartupUpdateGame() && !checkStartupUpdateResources())
					{
						startupUpdateComplete();
					}
				}
				else if (updater.GetInstance().nVersionMD5DownloadCount > 5 && !bLogNull)
				{
					Debug.LogWarning("null version xml");
					bLogNull = true;
					showDownloadConfirm(UpdatePromptType.StartupNullVersion);
				}
			}
		}

        /// <summary>
        /// Called after the player accepts a prompt. It moves a Confirm step to its matching
        /// running step and starts the updater, so the tick switch then reports progress from
        /// getDownloadGameinfo. In any other step it does nothing.
        /// </summary>
        protected void beginStartupUpdate()
        {
            if (m_updateStep == UpdateStep.StartupGameConfirm)
            {
                m_updateStep = UpdateStep.StartupGame;
                resetStartupUpdateView("檢測到新的遊戲版本，更新中");
                updater.GetInstance().UpdateGame();

                listen();
            }
            else if (m_updateStep == UpdateStep.StartupResConfirm)
            {
                m_updateStep = UpdateStep.StartupRes;
                resetStartupUpdateView("更新遊戲資源包");
                updater.GetInstance().UpdateResources();

                listen();
            }
        }
		
        protected bool checkStartupUpdateGame()
        {
            return false;
        }
		
	    /// <summary>
	    /// Adds up the sizes of every resource entry that needs updating to show in the prompt; for
	    /// example, entries of 3 MB and 2 MB give 5 MB, shown as "5M". A null or empty list means
	    /// no resource update is needed.
	    /// </summary>
	    protected bool checkStartupUpdateResources()
	    {
			List<VersionConfigData> updates = updater.GetInstance().checkUpdateResources();
			if (updates != null && updates.Count > 0)
			{
				long size = 0;
				int count = updates.Count;
				for (int j = 0;j < count;++j)
				{
					size += updates[j].m_size;
				}

				m_updateStep = UpdateStep.StartupResConfirm;
				showDownloadConfirm(UpdatePromptType.StartupDownloadCheck, size);

				return true;
			}
			else
			{
				return false;
			}
	    }

		/// <summary>
		/// Ends the version and download phase and begins the local setup chain: resource
		/// dictionary, then unzip, then common bundle load. The guard stops the chain from starting
		/// twice.
		/// </summary>
		protected void startupUpdateComplete()
		{
			if (m_updateStep == UpdateStep.StartupComplete)
			{
				return;
			}

			m_updateStep = UpdateStep.StartupComplete;
			
			GameCommonInfo.bGameUpdated = true;

			// load common ui & res dic
			beginInitResDic();
		}

		/// <summary>
		/// Only sets the step and turns on ticks. The dictionary work itself runs in the next
		/// onGlobalTimerLocal tick, so the view can draw the reset label first.
		/// </summary>
		protected void beginInitResDic()
		{
			if (m_updateStep == UpdateStep.InitResDic)
			{
				return;
			}

			m_updateStep = UpdateStep.InitResDic;
			
			if (m_startupView != null)
			{
				resetStartupUpdateView("初始化資源目錄");
			}
			
			listen();
		}

		protected void initResDicComplete()
		{
			if (m_updateStep == UpdateStep.InitResDicComplete)
			{
				return;
			}

			m_updateStep = UpdateStep.InitResDicComplete;

			beginUnzipInstallData();
		}

		/// <summary>
		/// Unzipping runs inside the updater. Its end is reported by the GAME_UNZIP_LOCALDATA_END
		/// notification, which calls finishUnzipInstallData, while ticks meanwhile read
		/// getUnzipProgress.
		/// </summary>
		protected void beginUnzipInstallData()
		{
			if (m_updateStep == UpdateStep.UnzipInstallData)
			{
				return;
			}
			
			m_updateStep = UpdateStep.UnzipInstallData;
			
			if (m_startupView != null)
			{
				resetStartupUpdateView("初始化資源目錄");
			}
			
			updater.GetInstance().startUnzipAssetbundles();
		}
		
		protected void finishUnzipInstallData()
		{
			// Completion is accepted only while unzipping is the current step, so a late or
			// repeated end notification cannot push the state machine forward from another step.
			if (m_updateStep != UpdateStep.UnzipInstallData)
			{
				return;
			}
			
			m_updateStep = UpdateStep.UnzipInstallDataComplete;

			beginLoadCommonRes();
		}

		protected void beginLoadCommonRes()
		{
			// The guard checks only LoadCommonRes, so after onLoadAssetError sets
			// LoadCommonResFailed, this method runs again and restarts the bundle load.
			if (m_updateStep == UpdateStep.LoadCommonRes)
			{
				return;
			}

			// Without a downloaded resource pack there is no common bundle to load, so the step
			// completes at once.
			if (!updater.GetInstance().ResourcePackDownloaded)
			{
				loadCommonResComplete();
				return;
			}

			m_updateStep = UpdateStep.LoadCommonRes;

			if (m_startupView != null)
			{
				resetStartupUpdateView("更新本地資源");
			}

            // The load is named "assetbundle_CommonRes". The onLoadAsset callbacks match on that
            // name to drive the progress bar and to call loadCommonResComplete.
            ApplicationControllerCenter.getInstance().loadApplicationController()
                .startBackgroundLoad(LoadApplicationController.LoadAssetType.GameObject, string.Format("{0}.kassetbundle", "assetbundle_CommonRes"), "assetbundle_CommonRes", this);
		}

		protected void loadCommonResComplete()
		{
            Debug.Log("load common complete");
			if (m_updateStep == UpdateStep.LoadCommonResComplete)
			{
				return;
			}

			m_updateStep = UpdateStep.LoadCommonResComplete;

            onStartupUpdateAllComplete();
		}

		/// <summary>
		/// Final startup step: stops timer ticks, hides the startup view and frees its background
		/// texture, disposes the updater's update-type dynamic textures, then announces
		/// STARTUP_UPDATE_COMPLETE.
		/// </summary>
		protected void onStartupUpdateAllComplete()
		{
			unlisten();

			if (m_startupView != null)
			{
                UIRootWrapper.instance.hideUI(m_startupView.gameObject);
                
				m_startupView.bgImage.clearTexture();
			}

			updater.GetInstance().DisposeDynamicTextureByType(updater.DYNAMIC_IMAGE_TYPE_UPDATE);
            sendNotification(ApplicationNotificationCenter.STARTUP_UPDATE_COMPLETE);
		}

        /// <summary>
        /// A value of zero or less makes onGlobalTimerLocal use CHANGE_INTERVAL instead. Both
        /// statics are filled from outside this code; with an empty updateBgs, no background image
        /// is chosen.
        /// </summary>
        public static float updateBgChangeInterval = 0;
        public static List<string> updateBgs = new List<string>();
		
		/// <summary>
		/// Loads the startup view synchronously only once. Later calls return early, which lets
		/// both branches of STARTUP_UPDATE_BEGIN call it safely.
		/// </summary>
		protected void initStartupUpdateView()
		{
			if (m_startupView != null)
			{
				return;
			}
			
			GameObject o = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject,ResourcePath.getUIPath("StartupUpdatePF"),"StartupUpdatePF", false, false, false);
			if (o != null)
			{
				o.transform.position = Vector3.zero;
				o.transform.localScale = Vector3.one;

				m_startupView = o.GetComponent<StartupUpdateView>();

				// Fixed panel priority 9 with dynamic depth sorting turned off keeps the update
				// view in a set draw order. The resource view uses the same settings.
				m_startupView.panel.usePanelPriority = true;
				m_startupView.panel.localDepthDynamicSort = false;
				m_startupView.panel.panelPriority = 9;

                m_startupView.init();
				UIRootWrapper.instance.showStaticUI(m_startupView.gameObject, 0, 0);

				doInitLayoutChildren(m_startupView.transform);

				randomImageBackground();
			}
		}

		protected void randomImageBackground()
		{
			if (m_startupView == null)
			{
				return;
			}
			if (m_startupView.bgImage == null)
			{
				return;
			}
			
			if (updateBgs.Count <= 0)
			{
				return;
			}
			
			// The counter is reset before the load is requested, so the next change waits a full
			// interval no matter how long the texture takes to load.
			m_changeIntervalCount = 0;
			int idx = UtilityFunction.rangeInt(0,100);
			// The roll is reduced modulo the list size; for example, with three images a roll of
			// 47 picks index 2. The clamps below only guard against a roll outside the expected
			// range.
			idx = idx % updateBgs.Count;
			if (idx < 0)
			{
				idx = 0;
			}
			else if (idx >= updateBgs.Count)
			{
				idx = updateBgs.Count - 1;
			}
			string bgName = updateBgs[idx];
			
			updater.GetInstance().LoadDynamicTexture(bgName, onImageBackgroundLoadComplete);
		}
		
		/// <summary>
		/// Texture loads finish asynchronously. A texture arriving after startup has finished and
		/// the view is hidden is dropped; this depends on the order of the UpdateStep values.
		/// </summary>
		protected void onImageBackgroundLoadComplete(Texture tex)
		{
			if (m_startupView == null)
			{
				return;
			}
			if (m_updateStep >= UpdateStep.LoadCommonResComplete && !m_startupView.gameObject.activeSelf)
			{
				return;
			}
			
			m_startupView.bgImage.setTexture(tex);
			UIWrapperLayout.instance.stretchSpriteByWidth(m_startupView.bgImage, GameCommonInfo.GAME_UI_WIDTH_PROTECT);
		}
		
		protected void resetStartupUpdateView(string content)
		{
			if (m_startupView == null)
			{
				return;
			}
			
			// Clears the bar to 0 on a 0 to 100 scale before showing new text, so each stage
			// starts its progress from empty.
			m_startupView.progressBar.setValue(0, 0, 100, false);
			m_startupView.updateLabel.setText(content);
			
			m_startupView.progressBar.show();
			m_startupView.updateLabel.show();
		}

		protected void setStartupUpdateProgress(string content, int percent)
		{
			if (m_startupView == null)
			{
				return;
			}
			
			m_startupView.progressBar.setValue(percent, 0, 100, false);
			m_startupView.updateLabel.setText(content);
		}
		
		/// <summary>
		/// When the view already exists it is only reset with init and shown by the caller. A
		/// first-time build also sends a one-time statistics event, sets up the award display and
		/// shows the view before laying it out.
		/// </summary>
		protected void initResourceUpdateView()
		{
			if (m_resourceView != null)
			{
				m_resourceView.init();
				
				return;
			}

			StatisticsVo.sendOnce(1,2,string.Empty,0,0);
			
			GameObject o = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject,ResourcePath.getUIPath("ResourceUpdatePF"),"ResourceUpdatePF", false, false, false);
			if (o != null)
			{
				o.transform.position = Vector3.zero;
				o.transform.localScale = Vector3.one;

				m_resourceView = o.GetComponent<ResourceUpdateView>();

				m_resourceView.bindPanel.usePanelPriority = true;
				m_resourceView.bindPanel.localDepthDynamicSort = false;
				m_resourceView.bindPanel.panelPriority = 9;
				
				m_resourceView.initWrapperImmediate();
				m_resourceView.init();
				m_resourceView.setAward();
				
				showResourceUpdateView();

				doInitLayoutChildren(m_resourceView.transform);
			}
		}

		/// <summary>
		/// Setting m_resourceLoadID to 1 marks a download as running. The static query methods read
		/// this, and onGlobalTimerLocal switches to the pack-progress branch while it is nonzero.
		/// </summary>
		protected void beginResourceUpdate()
		{
			if (m_resourceView != null)
			{
				m_resourceView.startRotate();
			}
			
			m_resourceLoadID = 1;

			m_resourceView.updateLabel.show();
			m_resourceView.updateLabel.setText(LanguageConfig.instance.getCommonString((int)CommonString.Common1781));
			updater.GetInstance().downloadResourcePack();
			listen();
		}

		protected void endResourceUpdate()
		{
			unlisten();
			
			// stopDownload is called only when a download was started, and the id is then cleared
			// so the static queries report no update in progress.
			if (m_resourceLoadID > 0)
			{
				updater.GetInstance().stopDownload();
				m_resourceLoadID = 0;
			}
			
			hideResourceUpdateView();
		}
		
		/// <summary>
		/// Called when the downloaded pack bundle has loaded. Setting m_resourceLoadComplete makes
		/// later RESOURCE_UPDATE_BEGIN and TRY requests return early. The guide trigger is sent
		/// only when the small-map check returns false.
		/// </summary>
		protected void resourceUpdateComplete()
		{
			unlisten();
			m_resourceLoadID = 0;
			m_resourceLoadComplete = true;
			
			hideResourceUpdateView();
            sendNotification(ApplicationNotificationCenter.ON_UPDATE_RESOURE_COMPLETE);
            if (!NewSmallMapMediator.judgeFirstPop())
            {
                sendNotification(ApplicationNotificationCenter.GUIDE_TRIGGER_TYPE_FIRST_ENTER_SCENE_1);
            }
		}

		protected void showResourceUpdateView()
		{
			if (m_resourceView == null)
			{
				return;
			}
			m_resourceShowing = true;

			// Listeners are added here and removed in hideResourceUpdateView, so the show and hide
			// calls must stay paired to avoid double click handling.
			m_resourceView.closeButton.addListener(this);
			m_resourceView.retryButton.addListener(this);
			m_resourceView.m_btnUpdate.addListener(this);
			
			long sizeNeedDownload = 0;
			List<VersionConfigData> packs = updater.GetInstance().ResourcePackNeedDownloaded;
			if (packs != null && packs.Count > 0)
			{
				int count = packs.Count;
				for (int i = 0;i < count;++i)
				{
					sizeNeedDownload += packs[i].m_size;
				}
			}
			// The size line appears only when some packs still need downloading; otherwise the
			// label keeps its current text.
			if (sizeNeedDownload > 0)
			{
				m_resourceView.updateLabel.show();
				m_resourceView.updateLabel.setText(LanguageConfig.instance.getCommonString((int)CommonString.Common1789, getSizeStr(sizeNeedDownload)));
			}

			UIRootWrapper.instance.showStaticUI(m_resourceView.gameObject, 0, 0);

            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.HIDE_CONTROLPANEL);
		}

		protected void hideResourceUpdateView()
		{
			if (m_resourceView == null)
			{
				return;
			}

			m_resourceShowing = false;

			m_resourceView.closeButton.removeListener(this);
			m_resourceView.retryButton.removeListener(this);
			m_resourceView.m_btnUpdate.removeListener(this);
			
			m_resourceView.reset();

			UIRootWrapper.instance.hideUI(m_resourceView.gameObject);

			// The control panel is hidden when the view is shown, and it comes back only if the
			// window controller allows it at this moment.
			if(ApplicationControllerCenter.getInstance().windowApplicationController().isControlCanShow())
			{
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.SHOW_CONTROLPANEL);
			}
		}

		/// <summary>
		/// True only while a download is running and no pack has completed yet.
		/// </summary>
		public static bool canUpdateResourcePKG()
		{
			if (m_resourceLoadComplete)
			{
				return false;
			}
			if (m_resourceLoadID != 0)
			{
				return true;
			}
			
			return false;
		}
		
        /// <summary>
        /// Reports visibility only while a download is running; when m_resourceLoadID is 0 it
        /// returns false even if the view is on screen.
        /// </summary>
        public static bool getResourceUpdateVisible()
        {
			if (m_resourceLoadID != 0)
			{
				return m_resourceShowing;
            }
            return false;
        }
		
		/// <summary>
		/// Returns the static progress field, which starts at -1.
		/// </summary>
		public static int getUpdateResourceProgress()
		{
			return m_resourceLoadProgress;
        }

		public static bool isResourceUpdating()
		{
			return m_resourceLoadID != 0;
        }

        /// <summary>
        /// Application.Quit is called on every path. Mode 1 calls OpenAppMarket on the current
        /// Android activity, and mode 2 opens a store URL. In other modes, when ignoreAutoDownload
        /// is false, beginStartupUpdate runs just before quitting.
        /// </summary>
        public void tryOpenAppMarket(bool openOrNot, bool ignoreAutoDownload)
        {
            if (openOrNot)
            {
                if (GameCommonInfo.PLATFORM_MODE == 1)
                {
                    AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
                    activity.Call("OpenAppMarket");
                }
                else if(GameCommonInfo.PLATFORM_MODE == 2)
                {
                	string iTunesAppID = "YOUR_ITUNES_APP_ID";
					
					//?mt=8是固定參數，itms-apps://是固定的iTunes URL Scheme Prefix，主要的ID
					string AppURL="itms-apps://itunes.apple.com/cn/app/id"+iTunesAppID+"?mt=8";
                    Application.OpenURL(AppURL);
                }
                else if (!ignoreAutoDownload)
                {
                    beginStartupUpdate();
                }
               
                Application.Quit();
            }
            else
            {
                Application.Quit();
            }
        }
		
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (m_resourceView != null)
			{
				if (wrapper.Equals(m_resourceView.pauseButton))
				{
					ApplicationControllerCenter.getInstance().loadApplicationController().PausePackageLoad(m_resourceLoadID);
				}
				else if (wrapper.Equals(m_resourceView.resumeButton))
				{
					ApplicationControllerCenter.getInstance().loadApplicationController().ResumePackageLoad(m_resourceLoadID);
				}
				else if (wrapper.Equals(m_resourceView.retryButton))
				{
					beginResourceUpdate();
				}
				else if (wrapper.Equals(m_resourceView.closeButton))
				{
					Application.Quit();
				}
                else if (wrapper.Equals(m_resourceView.m_btnUpdate))
                {
                    // The listener is removed and the button hidden before the begin notification
                    // is sent, so a second tap cannot start the download twice.
                    m_resourceView.m_btnUpdate.removeListener(this);
                    m_resourceView.m_btnUpdate.hide();
                    sendNotification(ApplicationNotificationCenter.RESOURCE_UPDATE_BEGIN);
                }

			}
		}
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{}
		
		/// <summary>
		/// m_listening makes listen and unlisten idempotent, so each step can call them without
		/// registering the timer listener twice.
		/// </summary>
		protected void listen()
		{
			if (m_listening)
			{
				return;
			}
			m_listening = true;
			GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
		}
		
		protected void unlisten()
		{
			if (!m_listening)
			{
				return;
			}
			m_listening = false;
            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		}
		
		/// <summary>
		/// Called on each GlobalTimer tick while listening. A running pack download takes priority
		/// and ends the tick early; otherwise the background image timer and the current startup
		/// step are advanced. Every path returns false.
		/// </summary>
		public bool onGlobalTimerLocal(GlobalTimerParam param)
		{
			if (m_resourceLoadID > 0)
			{
				if (m_resourceView == null)
				{
					return false;
				}
				
				string sPackageURL = string.Empty;
				int iCost = 0;
				int nFileIgnored = 0;
				int nTotalSize = 0;
				int nDownloadedSize = 0;
				int nErrorCode = 0;
				int iDlGame = updater.GetInstance().getDownloadGameinfo(out sPackageURL,out iCost,out nFileIgnored,out nTotalSize,out nDownloadedSize,out nErrorCode);
				
				// iCost is the download percent, as it is also fed to the progress bar. It picks
				// one statistics bucket: 100 gives 6, 50 gives 5, 30 gives 4, 10 gives 3; for
				// example, 60 gives bucket 5. The ignored-file count is sent negated when an error
				// code is set.
				if (iCost >= 100)
				{
					StatisticsVo.sendOnce(6, 2, sPackageURL, nErrorCode > 0 ? -nFileIgnored : nFileIgnored, nTotalSize);
				}
				else if (iCost >= 50)
				{
					StatisticsVo.sendOnce(5, 2, sPackageURL, nErrorCode > 0 ? -nFileIgnored : nFileIgnored, nTotalSize);
				}
				else if (iCost >= CHANGE_INTERVAL)
				{
					StatisticsVo.sendOnce(4, 2, sPackageURL, nErrorCode > 0 ? -nFileIgnored : nFileIgnored, nTotalSize);
				}
				else if (iCost >= 10)
				{
					StatisticsVo.sendOnce(3, 2, sPackageURL, nErrorCode > 0 ? -nFileIgnored : nFileIgnored, nTotalSize);
				}
				
				// On error, the view shows the error text and swaps the progress bar for zipSpt.
				// Otherwise it shows the bar at the current percent.
				if (nErrorCode > 0)
				{
					m_resourceView.updateLabel.show();
					m_resourceView.updateLabel.setText(LanguageConfig.instance.getCommonString((int)CommonString.Common1779));
					m_resourceView.progressBar.hide();
					m_resourceView.zipSpt.show();
				}
				else
				{
					m_resourceView.updateLabel.show();
					m_resourceView.updateLabel.setText(LanguageConfig.instance.getCommonString((int)CommonString.Common1781));
					m_resourceView.progressBar.setValue(iCost, 0, 100, false);
					m_resourceView.zipSpt.hide();
				}
				
				return false;
			}
			
			// update startup update 背景
			float interval = updateBgChangeInterval;
			// The fallback makes the interval at least CHANGE_INTERVAL, so the check below always
			// passes.
			if (interval <= 0)
			{
				interval = CHANGE_INTERVAL;
			}
			if (interval > 0)
			{
				m_changeIntervalCount += param.deltaTime;
				if (m_changeIntervalCount >= interval)
				{
					randomImageBackground();
				}
			}
			
			switch (m_updateStep)
			{
                case UpdateStep.StartupCheck:
                    checkStartupDownload();
                    break;
                case UpdateStep.StartupGame:
                    string sPackageURL = string.Empty;
                    int iCost = 0;
                    int nFileIgnored = 0;
                    int nTotalSize = 0;
                    int nDownloadedSize = 0;
                    int nErrorCode = 0;
                    int iDlGame = updater.GetInstance().getDownloadGameinfo(out sPackageURL, out iCost, out nFileIgnored, out nTotalSize, out nDownloadedSize, out nErrorCode);
                    // A negative result from getDownloadGameinfo means a failed connection and
                    // shows the retry message. A positive result ends the game download and moves
                    // on to the resource check.
                    if (iDlGame < 0)
                    {
                        setStartupUpdateProgress("更新遇到問題，正在嘗試重新連接", iCost);
                    }
                    else if (iDlGame > 0)
                    {
                        checkStartupUpdateResources();
                    }
                    else
                    {
                        setStartupUpdateProgress("檢測到新的遊戲版本，更新中", iCost);
                    }
                    break;
                case UpdateStep.StartupRes:
                    string rSizeLast = string.Empty;
                    int rCost = 0;
                    int rNFileIgnored = 0;
                    int rNTotalSize = 0;
                    int rNDownloadedSize = 0;
                    int rNErrorCode = 0;
                    int iDlRes = updater.GetInstance().getDownloadGameinfo(out rSizeLast, out rCost, out rNFileIgnored, out rNTotalSize, out rNDownloadedSize, out rNErrorCode);
                    // For the resource download, a positive result leaves the step unchanged here,
                    // and a nonzero error code makes the ratio of downloaded size to error code
                    // the displayed unzip percent.
                    if (iDlRes < 0)
                    {
                        setStartupUpdateProgress("更新遇到問題，正在嘗試重新連接", rCost);
					}
                    else if (iDlRes > 0)
                    {
                    }
                    else if (rNErrorCode > 0)
                    {
                        int tprogress = (int)(((float)rNDownloadedSize / (float)rNErrorCode) * 100);
                        setStartupUpdateProgress("解壓遊戲資源包", tprogress);

                    }
					else
					{
						// Uses the same percent buckets as the in-game branch, but with 1 as the
						// second code to mark the startup download.
						if (rCost >= 100)
						{
							StatisticsVo.sendOnce(6,1,rSizeLast,rNErrorCode > 0 ? -rNFileIgnored : rNFileIgnored,rNTotalSize);
						}
						else if (rCost >= 50)
						{
							StatisticsVo.sendOnce(5,1,rSizeLast,rNErrorCode > 0 ? -rNFileIgnored : rNFileIgnored,rNTotalSize);
						}
						else if (rCost >= CHANGE_INTERVAL)
						{
							StatisticsVo.sendOnce(4,1,rSizeLast,rNErrorCode > 0 ? -rNFileIgnored : rNFileIgnored,rNTotalSize);
						}
						else if (rCost >= 10)
						{
							StatisticsVo.sendOnce(3,1,rSizeLast,rNErrorCode > 0 ? -rNFileIgnored : rNFileIgnored,rNTotalSize);
						}
						
						setStartupUpdateProgress("更新遊戲資源包", rCost);
					}
                    break;
				case UpdateStep.StartupComplete:
					unlisten();
					break;
				case UpdateStep.InitResDic:
					// The step is moved to InitResIng before the synchronous InitResourceDic call.
					// A tick that finds InitResIng still set then completes the step instead of
					// starting the dictionary init again.
					m_updateStep = UpdateStep.InitResIng;
					updater.GetInstance().InitResourceDic();
					initResDicComplete();
					break;
				case UpdateStep.InitResIng:
					initResDicComplete();
					break;
				case UpdateStep.UnzipInstallData:
					// Unzip progress is polled here because the updater does not push it. The step
					// is left by the unzip-end notification.
					setStartupUpdateProgress("初始化資源目錄", updater.GetInstance().getUnzipProgress());
					break;
				case UpdateStep.LoadCommonRes:
					break;
				default:
					break;
			}
			
			return false;
		}
		
		public void onLoadAssetStart(ILoadAsset asset)
		{
			if (asset.name.Equals("assetbundle_CommonRes"))
			{
				if (m_startupView == null)
				{
					return;
				}

				setStartupUpdateProgress("更新本地資源", 0);
			}
		}

		public void onLoadAssetProgress(ILoadAsset asset,float progress)
		{
			if (asset.name.Equals("assetbundle_CommonRes"))
			{
				if (m_startupView == null)
				{
					return;
				}

				setStartupUpdateProgress("更新本地資源", (int)(progress * 100));
			}
		}

		/// <summary>
		/// On a failed common bundle load the step is changed away from LoadCommonRes so the guard
		/// in beginLoadCommonRes lets the load start again right away. Failures keep retrying with
		/// no limit.
		/// </summary>
		public void onLoadAssetError(ILoadAsset asset)
		{
			if (asset.name.Equals("assetbundle_CommonRes"))
			{
                m_updateStep = UpdateStep.LoadCommonResFailed;
                beginLoadCommonRes();
            }
		}

        /// <summary>
        /// Load name for the in-game pack bundle. It keeps that load's completion separate from the
        /// startup load of "assetbundle_CommonRes".
        /// </summary>
        private string ASSETBUNDLE_COMMON_RES_INGAME = "ASSETBUNDLE_COMMON_RES_INGAME";
        public void onLoadAssetComplete(ILoadAsset asset)
		{
            if (asset.name.Equals(ASSETBUNDLE_COMMON_RES_INGAME))
            {
                resourceUpdateComplete();
            }
            else if (asset.name.Equals("assetbundle_CommonRes"))
			{
				loadCommonResComplete();
			}
		}
		
		/// <summary>
		/// The prompt's UpdatePromptType comes back as param. Any non-null response clears
		/// m_networkCheckPause, so a prompt can be shown again later.
		/// </summary>
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle,object param)
		{
			if (param != null)
			{
				m_networkCheckPause = false;
				
				if (param.Equals(UpdatePromptType.StartupAPKCheck))
				{
					ApplicationControllerCenter.getInstance().promptApplicationController().clearButtonLabel(PromptDefine.ButtonStyle.Ok);
					ApplicationControllerCenter.getInstance().promptApplicationController().clearButtonLabel(PromptDefine.ButtonStyle.Cancel);
					
					tryOpenAppMarket(buttonStyle == PromptDefine.ButtonStyle.Ok, false);
				}
				else if (param.Equals(UpdatePromptType.StartupDownloadCheck))
				{
					ApplicationControllerCenter.getInstance().promptApplicationController().clearButtonLabel(PromptDefine.ButtonStyle.Ok);
					ApplicationControllerCenter.getInstance().promptApplicationController().clearButtonLabel(PromptDefine.ButtonStyle.Cancel);
					if (buttonStyle == PromptDefine.ButtonStyle.Ok)
					{
						StatisticsVo.sendOnce(2,1,string.Empty,0,0);
						
						beginStartupUpdate();
					}
					else
					{
						Application.Quit();
					}
				}
				else if (param.Equals(UpdatePromptType.StartupDownloadCheckFailed))
				{
					// Dismissing the network failure prompt only clears the pause flag, so the
					// next StartupCheck tick checks the network again.
					return;
				}
				else if (param.Equals(UpdatePromptType.StartupNullVersion))
				{
					Application.Quit();
				}
			}
		}
		
		/// <summary>
		/// Passed as each prompt's parameter and compared in onPromptResponse to decide what the
		/// button press does.
		/// </summary>
		public enum UpdatePromptType
		{
			StartupAPKCheck,
			StartupDownloadCheck,
			StartupDownloadCheckFailed,
			StartupNullVersion,
		}
		
		/// <summary>
		/// The order of values matters: onImageBackgroundLoadComplete compares steps with &gt;=, so
		/// moving LoadCommonResComplete would change which texture loads are dropped.
		/// </summary>
		public enum UpdateStep
		{
			None = 0,
			
			StartupCheck,
			StartupGameConfirm,
			StartupGame,
			StartupResConfirm,
			StartupRes,
			StartupComplete,
			
			InitResDic,
			InitResIng,
			InitResDicComplete,
			
			UnzipInstallData,
			UnzipInstallDataComplete,
			
			LoadCommonRes,
			LoadCommonResFailed,
			LoadCommonResComplete,
		}
		
		private StartupUpdateView m_startupView = null;
		private ResourceUpdateView m_resourceView = null;

		/// <summary>
		/// True while this mediator is registered with GlobalTimer; only listen and unlisten change
		/// it.
		/// </summary>
		private bool m_listening = false;
		
		private UpdateStep m_updateStep = UpdateStep.None;

		/// <summary>
		/// Set while an update prompt is open, and cleared by onPromptResponse.
		/// </summary>
		private bool m_networkCheckPause = false;

		/// <summary>
		/// Seconds since the last background change, summed from each tick's deltaTime and reset in
		/// randomImageBackground.
		/// </summary>
		private float m_changeIntervalCount = 0;
		
		/// <summary>
		/// These statics are shared by every instance and read by the static query methods. A
		/// nonzero m_resourceLoadID means an in-game pack download is running.
		/// </summary>
		private static int m_resourceLoadID = 0;
		private static bool m_resourceLoadComplete = false;
		private static bool m_resourceShowing = false;
		private static int m_resourceLoadProgress = -1;

		private float m_lastProgressTime = 0;
		
		/// <summary>
		/// Static flag making the null-version warning and prompt happen only once per process.
		/// </summary>
		private static bool bLogNull = false;
	}
}
