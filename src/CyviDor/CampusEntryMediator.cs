/*
 * Drives the campus entry window. When the window is prepared, it fills the title from the scene
 * config, the grade name and score from grade config and role data, the life count from two day
 * limits, and the campus point count. While the window is visible, it refreshes the life and point
 * labels when notified. It forwards a small-game open request only while a flag is set;
 * doShowWindowInner sets the flag and removeEvent clears it. Button clicks become notifications or
 * a cost prompt, and the prompt's Ok answer sends CAMPUS_BUY_LIFE_DO. doInitUIs must run first,
 * because every other method dereferences m_view.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.enm;
using com.bridano.v2.character;
using PureMVC.Interfaces;
using UnityEngine;
using com.bridano.v2.tower;
using com.bridano.v2;
using LitJson;
using com.bridano.v2.shop;

namespace CyviDor
{
    public class CampusEntryMediator : BaseNavigationApplicationViewMediator, IPromptEventListener, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Assigned in doInitUIs and cleared in doDestroyWindowInner.
        /// </summary>
        private CampusEntryView m_view;
		/// <summary>
		/// True from doShowWindowInner until removeEvent. A TRY_CAMPUS_SMALLGAME_OPEN_REQUEST that
		/// arrives outside that span is dropped without any message.
		/// </summary>
		private bool m_bCanEnterSmallGame;

        public CampusEntryMediator()
        :base("CAMPUS_ENTRY_MEDIATOR", "CampusEntryPF", UIWidget.Pivot.Center, -1, 0, 0, true, false)
        { 
        }

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<CampusEntryView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("DAY_LIMIT_NOTI");
            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
			listInnerNotifies.Add("TRY_CAMPUS_SMALLGAME_OPEN_REQUEST");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name == "DAY_LIMIT_NOTI")
            {
                // Updates that arrive while the window is hidden are skipped. Nothing is lost,
                // because initData calls updateLifeLimit again the next time the window is
                // prepared.
                if (!isWindowVisibled())
                {
                    return;
                }
                updateLifeLimit();
            }
            else if (notification.Name == "CHAR_NUM_VALUE_CHANGE") 
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // The campus point value is re-read from role data, not taken from the
                // notification body.
                int numPoint =AppCC.instance.myPlayerController.getRoleData().getNumAttriBy((kValueType)kValueType.enmValueType_CampusPoint);
                m_view.pointLable.text = string.Format("{0}", numPoint);
            }
			else if(notification.Name == "TRY_CAMPUS_SMALLGAME_OPEN_REQUEST")
			{
				// Re-sends the request under CAMPUS_SMALLGAME_OPEN_REQUEST only while the window
				// is shown.
				if(m_bCanEnterSmallGame)
				{
					sendNotification("CAMPUS_SMALLGAME_OPEN_REQUEST", null, string.Empty);
				}
			}
			
        }

        protected override void doPrepareWindow()
        {
            base.doPrepareWindow();
            // Labels are filled after the base preparation has run.
            initData();
        }

        protected override void doShowWindowInner()
        {
            base.doShowWindowInner();
            m_bCanEnterSmallGame = true;
        }

        protected void initData()
        {
            // The title comes from config table 10 keyed by the current scene. If no row exists,
            // it is set to empty so an earlier title is not left on screen.
            int sceneid = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
            SceneConfigData sceneData = ConfigDataManagerCenter.getInstance().getData(10, sceneid) as SceneConfigData;
            if (sceneData != null)
            {
                m_view.titleLabel.text = sceneData.getName();
            }
            else
            {
                m_view.titleLabel.text = string.Empty;
            }

            int maxPlayerGradeId = ApplicationControllerCenter.getInstance().campusApplicationcontroller().getMaxPlayerGradeId();
            // Both the level name and the score range below come from the grade row for the
            // player's highest grade, not for the grade being viewed.
            CampusGradeConfigData gradeData = ConfigDataManagerCenter.getInstance().getData(93, maxPlayerGradeId) as CampusGradeConfigData;
            string title11=gradeData.getName();
            m_view.levelLabel.text = title11;

            int maxConfigGradeId = ApplicationControllerCenter.getInstance().campusApplicationcontroller().getMaxConfigGradeId();
            CampusGradeConfigData newConfigData = (CampusGradeConfigData)ConfigDataManagerCenter.getInstance().getData(93, maxPlayerGradeId);
            if (newConfigData != null)
            {
                // One is added to the configured top score to form the target shown. For example,
                // min 100, max 199 and a current score of 150 give the label "150/200" and the bar
                // 50 on a range of 0 to 100.
                int maxScore = newConfigData.getOpenScoreMax() + 1;
                int minScore = newConfigData.getOpenScoreMin();
                int curScore = ApplicationControllerCenter.getInstance().myPlayerApplicationController()
                    .getRoleData().getCampusScore();
                // A target of 99999999 or more is shown as no cap. The label carries only the
                // current score and the bar is set to its full range, 10 of 10.
                if (maxScore >= 99999999)
                {
                    m_view.scoreLabel.text = curScore.ToString();
                    if (null != m_view.scoreProgress)
                    {
                        m_view.scoreProgress.setValue(10, 0, 10, false);
                        m_view.scoreProgress.setLableText(string.Empty);
                    }
                }
                else
                {
                    int leftScore = maxScore - curScore;
                    leftScore = leftScore < 0 ? 0 : leftScore;
                    // Progress is measured from the grade's minimum score, so the bar starts empty
                    // at the grade's entry score.
                    int showScore = curScore - minScore;
                    int totalScore = maxScore - minScore;
                    m_view.scoreLabel.text = string.Format("{0}/{1}", curScore, maxScore);
                    if (null != m_view.scoreProgress)
                    {
                        m_view.scoreProgress.setValue(showScore, 0, totalScore, false);
                        m_view.scoreProgress.setLableText(string.Empty);
                    }
                }
            }
            else
            {
                // Without a grade row, only the label is set and the progress bar keeps its last
                // state.
                m_view.scoreLabel.text = "0/0";
            }

            updateLifeLimit();

            int numPoint =AppCC.instance.myPlayerController.getRoleData().getNumAttriBy((kValueType)kValueType.enmValueType_CampusPoint);
            m_view.pointLable.text = string.Format("{0}", numPoint);

            // Camera.main is looked up on each prepare. The lock is applied only if the main
            // camera carries a HostCameraBase.
            HostCameraBase hostCamera = Camera.main.GetComponent<HostCameraBase>();
            if (hostCamera != null)
            {
                hostCamera.lockCameraType = SceneConfigEnums.CameraLockType.PositionY;
            }
        }

        /// <summary>
        /// The life count is the lifeLimit total plus the payLimit purchases done, minus the
        /// lifeLimit uses done. For example, total 5, 2 bought and 3 used gives 4. The buy button's
        /// parameter holds the next purchase's cost, or -1 when none applies. The button is shown
        /// in every branch.
        /// </summary>
        private void updateLifeLimit()
        {
            LimitInfo lifeLimit = AppCC.instance.myPlayerApplicationController().getDayLimitInfo(19);
            LimitInfo payLimit = AppCC.instance.myPlayerApplicationController().getDayLimitInfo(39);
            if (lifeLimit != null && payLimit != null)
            {
                int haveLife = lifeLimit.totleCount + payLimit.doneCount - lifeLimit.doneCount;
                int leftPayLife = payLimit.totleCount - payLimit.doneCount;
                // With no purchases left, the parameter becomes -1 so the click handler has no
                // cost to show.
                if (leftPayLife <= 0)
                {
                    m_view.buyLifeButton.setParam(-1);
                    m_view.buyLifeButton.show();
                }
                else
                {
                    m_view.buyLifeButton.show();
                    // The cost row is keyed by the next purchase's index, doneCount + 1. For
                    // example, after 2 purchases row 3 is read.
                    CampusComsumeConfigData configData = ConfigDataManagerCenter.getCampusConfig(payLimit.doneCount + 1, 1);
                    if (configData != null)
                    {
                        m_view.buyLifeButton.setParam(configData.getConsume());
                        m_view.buyLifeButton.show();
                    }
                    else
                    {
                        m_view.buyLifeButton.setParam(-1);
                        m_view.buyLifeButton.show();
                    }
                }
                m_view.lifeLable.text = string.Format("{0}", haveLife);
            }
            else
            {
                // When either limit is missing, the label shows 0 and the button's parameter and
                // visibility are left as they were.
                m_view.lifeLable.text = "0";
            }
        }

        protected override void addEvent()
        {
            // The listeners here must match removeEvent one for one, so the mediator is not called
            // back after removal.
            m_view.backButton.addListener(this);
            m_view.campusStoreButton.addListener(this);
            m_view.buyLifeButton.addListener(this);
            m_view.btnRank.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.backButton.removeListener(this);
            m_view.campusStoreButton.removeListener(this);
            m_view.buyLifeButton.removeListener(this);
            m_view.btnRank.removeListener(this);
			// Clearing the flag here stops small-game requests as soon as the window's events are
			// removed.
			m_bCanEnterSmallGame=false;
        }

        protected override  void doHideWindowInner()
        {
        }

		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			// After destruction, any handler that still runs would see a null view.
			m_view=null;
		}
        #region prompt service
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                // The param is the "buy" tag given to showPromptCostTwoLineBox in the click
                // handler. Any other answer or tag does nothing.
                string gYKType = (string)param;
                if (gYKType.Equals("buy"))
                {
                    ApplicationFacade.getInstance().SendNotification("CAMPUS_BUY_LIFE_DO");
                }
            }
        }
        #endregion prompt service
        #region UI事件响应

        /// <summary>
        /// Wrappers are matched against the view's fields by Equals, so a click from any other
        /// wrapper is ignored.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.backButton))
            {
                sendNotification("GO_BACK_CITY", null, string.Empty);
            }
            else if (wrapper.Equals(m_view.campusStoreButton))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_SHOP_BY",kShopType.kShoptType_Campus);
            }
            else if (wrapper.Equals(m_view.btnRank))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_RANK", 2);
            }
            else if (wrapper.Equals(m_view.buyLifeButton))
            {
                // The paid limit is read fresh on each click instead of relying on the button
                // state set by updateLifeLimit.
                LimitInfo payLimit = AppCC.instance.myPlayerApplicationController().getDayLimitInfo(39);
                int leftPayLife = payLimit.totleCount - payLimit.doneCount;
                // With no purchases left, a guide box with common string 674 is shown and no cost
                // prompt opens.
                if (leftPayLife == 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(674), true, PromptDefine.AudioStyle.Common);
                    return;
                }
                // The cost is the parameter stored by updateLifeLimit. It can be -1 when no cost
                // row was found.
                int cost = (int)((IUIParamWrapper)wrapper).getParam();
                KeyValueVO costt = ConsumeUtility.getComsumeListFirstVO(cost, 1);
                string title1=LanguageConfig.instance.getCommonString(439);
                // Common string 299 is formatted with the number of purchases still left.
                string title11 = LanguageConfig.instance.getCommonString(299, leftPayLife);
                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptCostTwoLineBox(title1, title11, costt, "buy", this, PromptDefine.AudioStyle.Confirm);
            }
        }

        /// <summary>
        /// Double clicks and presses are ignored; only single clicks are handled.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        { 
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        { 
        }
        #endregion UI事件响应
    }
}
