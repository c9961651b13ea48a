/*
 * Shows a popup hint for the current path-finding target. When the magic-transfer system is open
 * and the target has a transfer path, it also shows a button that teleports toward that target.
 * NPC_FIND_START sets the cached text and path config, then shows, updates or hides the window,
 * and NPC_FIND_END clears and hides it. A button click records the transfer path and the target's
 * path ID, breaks the running path-find and requests the teleport magic. USE_MAGIC_END_NOTI and
 * CLIENT_COMPLETE_MAGIC then use those IDs to start the magic and resume path-finding.
 * FIND_PATH_NOW is set true when the window shows and false when it hides or is destroyed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using com.bridano.v2.enm;
using com.bridano.v2.character;

namespace CyviDor
{
    public class NPCFindMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private NPCFindView m_view = null;
		/// <summary>
		/// Text for findLabel. When NPC_FIND_START leaves it empty, the window is hidden instead of
		/// shown.
		/// </summary>
		private string m_cachedTxt = string.Empty;
        /// <summary>
        /// Config of the current target. It is null when the target arrived as plain text, which
        /// means needFindButton returns false.
        /// </summary>
        private PathConfigData m_cachedPathConfig = null;
        /// <summary>
        /// Transfer path recorded on a teleport click. While it is above zero, each
        /// USE_MAGIC_END_NOTI is forwarded with it, until an NPC_FIND_START zeroes it.
        /// </summary>
        private int m_endCachedPathID = 0;
        /// <summary>
        /// Set from the clicked config's ID and used at most once, because it is zeroed right after
        /// it restarts path-finding.
        /// </summary>
        private int m_endCachedContinuePathID = 0; //传送之后在触发寻路

        public NPCFindMediator()
			: base("NPC_FIND_MEDIATOR", "NPCFindPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup)
        {

        }

        protected override void doInitUIs(GameObject view)
        {
			// The button starts hidden, and updateFindButtonState shows it only when
			// needFindButton allows it.
			m_view = view.GetComponent<NPCFindView>();

			(m_view.findButton.label as UILabel).text = LanguageConfig.instance.getCommonString(1605);
			m_view.findButton.hide();
        }

		protected override void doAddDisplayChildInGame()
		{
			base.doAddDisplayChildInGame();

			if (m_window != null)
			{
				// Centres the window 110 units below half the UI height. For example, a height of
				// 640 gives y = 320 - 110 = 210.
				m_window.transform.localPosition = new Vector3(0.0f, GameCommonInfo.GAME_UI_HEIGHT * 0.5f - 110.0f, 0.0f);
			}
		}

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
			listInnerNotifies.Add("NPC_FIND_START");
			listInnerNotifies.Add("NPC_FIND_END");
            listInnerNotifies.Add("PLAYER_LANDING_END");
            listInnerNotifies.Add("PLAYER_UNLANDING_END");
            listInnerNotifies.Add("USE_MAGIC_END_NOTI");
            listInnerNotifies.Add("CLIENT_COMPLETE_MAGIC");
        }

		protected override void handleNotificationInner(INotification notification)
        {
			if(notification.Name.Equals("NPC_FIND_START"))
			{
                if (notification.Body is PathHintVO)
                {
                    PathHintVO vo = notification.Body as PathHintVO;
                    if(vo.pathConfig == null)
                    {
                        m_cachedPathConfig = null;
                        m_cachedTxt = vo.text;
                    }
                    else
                    {
                        // Text is rebuilt only when the config ID changes. A second start with the
                        // same ID keeps the earlier text.
                        if(m_cachedPathConfig == null || m_cachedPathConfig.getId() != vo.pathConfig.getId())
                        {
                            m_cachedTxt = GameFunction.getFindPathText(vo.pathConfig.getType(), vo.pathConfig.getDesc(), vo.pathConfig.getParam1());
                        }
                        m_cachedPathConfig = vo.pathConfig;
                    }
                    // A new target cancels any pending teleport follow-up.
                    m_endCachedPathID = 0;
                    m_endCachedContinuePathID = 0;
                }
                else
                {
                    m_cachedPathConfig = null;
                    m_cachedTxt = (string)notification.Body;
                    m_endCachedPathID = 0;
                    m_endCachedContinuePathID = 0;
                }

                if(!string.IsNullOrEmpty(m_cachedTxt))
                {
                    // If the window is not fully shown, showing the mediator applies the cached
                    // text in doShowWindowInner; otherwise the label and button are updated in
                    // place.
                    if(!isWindowCompleteShown())
                    {
                        GameFunction.showMediator("NPC_FIND_MEDIATOR");
                    }
                    else
                    {
                        m_view.findLabel.setText(m_cachedTxt, true);
                        updateFindButtonState();
                    }
                }
                else if(isWindowVisibled())
                {
                    GameFunction.hideMediator("NPC_FIND_MEDIATOR");
                }
			}
			else if(notification.Name.Equals("NPC_FIND_END"))
			{
                // Clears the text, config, label and button before hiding. The teleport IDs are
                // left as they are.
                reset();

				GameFunction.hideMediator("NPC_FIND_MEDIATOR");
			}
            else if(notification.Name.Equals("PLAYER_LANDING_END") || notification.Name.Equals("PLAYER_UNLANDING_END"))
            {
            }
            else if(notification.Name.Equals("USE_MAGIC_END_NOTI"))
            {
                //传送天使之翼
                if(m_endCachedPathID > 0)    //天使之翼传送
                {
                    MessageConjureRequest msgRequest = notification.Body as MessageConjureRequest;
                    // Replaces the request's parameter with the cached transfer path and forwards
                    // it as CLIENT_START_MAGIC.
                    msgRequest.param = m_endCachedPathID;
                    SendNotification("CLIENT_START_MAGIC", msgRequest);
                }
            }
            else if(notification.Name.Equals("CLIENT_COMPLETE_MAGIC"))
            {
                // The body is the completed magic's ID. Completions of any magic other than the
                // teleport are ignored.
                int magicID = (int)notification.Body;
                if (magicID == MagicConfigData.mg_chuansong && m_endCachedContinuePathID > 0)
                {
                    // Resumes path-finding to the clicked target, then zeroes the ID so it resumes
                    // only once.
                    sendNotification("TRY_FIND_PATH_BY_PATHID", m_endCachedContinuePathID);
                    m_endCachedContinuePathID = 0;
                }


            }
        }
        
        /// <summary>
        /// The teleport IDs are untouched here, so a teleport already requested can still resume
        /// its path after NPC_FIND_END.
        /// </summary>
        protected void reset()
        {
            m_cachedPathConfig = null;
            m_cachedTxt = string.Empty;
            if (m_view != null)
            {
                m_view.findLabel.clearText();
                m_view.findButton.hide();
            }
        }

        protected override void doShowWindowInner()
        {
            m_view.findLabel.setText(m_cachedTxt, true);
            updateFindButtonState();
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FIND_PATH_NOW, true);
        }

        /// <summary>
        /// Positions the button just right of the label's visible edge. It reads the label's
        /// current x and width, so the text must be set first.
        /// </summary>
        protected void updateFindButtonState()
        {
            if (m_view.findButton == null)
            {
                return;
            }
            if(needFindButton())
            {
                m_view.findButton.show();

                //调整按钮位置
                float findLabelWidth = 0.0f;
                // The edge depends on the pivot: left pivots use x + width, centred pivots use x +
                // width / 2, and right pivots use x. For example, a left pivot with x = 0, width =
                // 200, gap = 10 and button width = 60 gives a button centre of 240.
                if (m_view.findLabel.pivot == UIWidget.Pivot.Left || m_view.findLabel.pivot == UIWidget.Pivot.TopLeft || m_view.findLabel.pivot == UIWidget.Pivot.BottomLeft)
                {
                    findLabelWidth = (m_view.findLabel.label.x + m_view.findLabel.label.width);
                }
                else if (m_view.findLabel.pivot == UIWidget.Pivot.Center || m_view.findLabel.pivot == UIWidget.Pivot.Top || m_view.findLabel.pivot == UIWidget.Pivot.Bottom)
                {
                    findLabelWidth = (m_view.findLabel.label.x + m_view.findLabel.label.width * 0.5f);
                }
                else
                {
                    findLabelWidth = m_view.findLabel.label.x;
                }

                m_view.findButton.x = findLabelWidth + m_view.findGap + m_view.findButton.width * 0.5f;
            }
            else
            {
                m_view.findButton.hide();
            }
        }

        protected bool needFindButton()
        {
            // The transfer path must be above zero, and the magic-transfer system must be open.
            if(ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(kSysID.enmSystemID_Magictransfer))
            {
                return m_cachedPathConfig != null && m_cachedPathConfig.getTransPath() > 0;
            }
            return false;
        }

		protected override void addEvent()
		{
			if (m_view.findButton != null)
			{
				m_view.findButton.addListener(this);
			}
        }

		protected override void removeEvent()
		{
			if (m_view.findButton != null)
			{
				m_view.findButton.removeListener(this);
			}
        }

		protected override void doHideWindowInner()
		{
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FIND_PATH_NOW, false);
        }

		protected override void doDestroyWindowInner()
		{
            base.doDestroyWindowInner();

			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FIND_PATH_NOW, false);

			m_cachedTxt = string.Empty;
            m_view = null;
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
			// needFindButton is checked again because the system or config may have changed since
			// the button was shown.
			if(m_view.findButton.Equals(wrapper))
            {
                if (needFindButton())
                {
					// Each check below shows a prompt and returns. Only the story-fairy case also
					// breaks the running path-find.
					if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.STORY_FAIRY_ON))
					{
						ApplicationControllerCenter.getInstance().promptApplicationController().showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(2229), PromptDefine.AudioStyle.Error);
						sendNotification("TRY_BREAK_PATH_FIND");
						return;
					}

					//落地寻路过程中..
					if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LANDING_NOW))
			        {
						ApplicationControllerCenter.getInstance().promptApplicationController().showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(1618), PromptDefine.AudioStyle.None);
						return;
					}

					//起飞寻路过程中..
					if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.UNLANDING_NOW))
					{
						ApplicationControllerCenter.getInstance().promptApplicationController().showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(1617), PromptDefine.AudioStyle.None);
						return;
					}

					//传送门可用检查
					string reason = string.Empty;
					// isPathAvailable may fill in a reason. When the reason is empty, the click is
					// dropped without a prompt.
					if(!GameFunction.isPathAvailable(m_cachedPathConfig.getTransPath(), ref reason))
					{
						if (!string.IsNullOrEmpty(reason))
						{
							ApplicationControllerCenter.getInstance().promptApplicationController().showSimplePromptMessageBox(reason, PromptDefine.AudioStyle.None);
						}
						return;
					}

					//攀爬过程中禁止使用天使之翼
					IPlayer myPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
					// The climb check applies only while the fighter's state is IDLE and its
					// current trigger is a Climb action.
					if (myPlayer != null && myPlayer.getFighter().getState() == PlayerStateDefine.IDLE)
					{
						DoBehaviorParams doParams = myPlayer.getFighter().getPlayerDataMediator().getDoingTrigger();
						if (doParams != null && doParams.config != null && doParams.config.triggerType == SceneConfigEnums.ActionTriggerType.Climb)
						{
							ApplicationControllerCenter.getInstance().promptApplicationController().showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(1614), PromptDefine.AudioStyle.None);
							return;
						}
					}
			
					// Both IDs are stored before the notifications below are sent, so the
					// magic-end and magic-complete handlers can find them.
					m_endCachedPathID = m_cachedPathConfig.getTransPath();
					m_endCachedContinuePathID = m_cachedPathConfig.getId();
					sendNotification("TRY_BREAK_PATH_FIND"); //中断自动寻路
					MessageConjureRequest msg = ConfigDataUtility.getUseMagicMsg(MagicConfigData.mg_chuansong, 1, m_endCachedPathID);
					
					// Sends the teleport magic with level 1 and the transfer path as its
					// parameter.
					ApplicationFacade.getInstance().SendNotification("USE_MAGIC_DO", msg);
                }
            }
        }
        
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper){}
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed){}
    }
}
