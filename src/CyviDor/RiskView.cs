/*
 * Hub window for the risk and wanted boards. reset puts it on MAIN, hides both sub-boards and the
 * entry and close buttons, then refreshes the entry counts through setLimit. An entry click first
 * checks that its system is open and otherwise shows the open condition and stays put. When open,
 * it records the shown board, prepares it and plays a "RiskPF" tween step (2 for risk, 9 for
 * wanted). Each close button plays its own step (3, 8 or 10), returns to MAIN and recounts, so the
 * badges reflect runs used inside.
 */
using Object = UnityEngine.Object;

namespace CyviDor
{
	/// <summary>
	/// Hub window that opens the risk or wanted board and shows daily runs left on each entry
	/// button.
	/// </summary>
	internal class RiskView : UIWindowWrapper, IUIButtonWrapperEventListener
	{
		/// <summary>
		/// Values of m_curShowType; SHOP is only ever set through its close button, which returns
		/// to MAIN.
		/// </summary>
		public const int MAIN = 1;
		public const int SHOP = 2;
		public const int WANTED = 3;
		public const int RISK_TASK = 4;

		public RiskTaskWrapper m_taskWrapper;
		public WantedTaskView m_wantedWrapper;

		public UIImageButtonWrapper m_btnTask;
		public UIImageButtonWrapper m_btnWanted;

		public UIImageButtonWrapper m_btnClose;
		public UIImageButtonWrapper m_btnCloseTask;
        public UIImageButtonWrapper m_btnCloseShop;
        public UIImageButtonWrapper m_btnCloseWanted;

		/// <summary>
		/// Hidden from the Unity inspector and set only in code: MAIN on reset and on every close,
		/// RISK_TASK or WANTED when an entry opens.
		/// </summary>
		[UnityEngine.HideInInspector]
		public int m_curShowType;
		
		protected override void onDispose( bool destroy )
		{
			base.onDispose( destroy );
			UIWrapperHelper.instance.dispose( m_taskWrapper, false, destroy, true );
			m_taskWrapper = null;
			UIWrapperHelper.instance.dispose( m_wantedWrapper, false, destroy, true );
			m_wantedWrapper = null;

			UIWrapperHelper.instance.dispose( m_btnTask, false, destroy, true );
			m_btnTask = null;
			UIWrapperHelper.instance.dispose( m_btnWanted, false, destroy, true );
			m_btnWanted = null;

			UIWrapperHelper.instance.dispose( m_btnClose, false, destroy, true );
			m_btnClose = null;
			UIWrapperHelper.instance.dispose( m_btnCloseTask, false, destroy, true );
			m_btnCloseTask = null;
            UIWrapperHelper.instance.dispose( m_btnCloseShop, false, destroy, true );
            m_btnCloseShop = null;
            UIWrapperHelper.instance.dispose( m_btnCloseWanted, false, destroy, true );
            m_btnCloseWanted = null;
		}

		/// <summary>
		/// Registers the two entry buttons and the three close buttons, so all five reach
		/// onUIButtonWrapperClick.
		/// </summary>
		protected override void onInitWrapper()
		{
			//添加按钮监听
            m_btnTask.addListener( this );
            m_btnWanted.addListener( this );
			m_btnCloseTask.addListener( this );
			m_btnCloseShop.addListener( this );
            m_btnCloseWanted.addListener( this );
		}

		//能否使用该界面限制
		public void setLimit()
		{
            // Each entry is handled the same way: a closed system gets an empty label and a hidden
            // badge, and an open one gets its count and a shown badge.
            bool isSysOpen = AppCC.instance.myPlayerController.isSysOpen( (int)global::com.bridano.v2.enm.kSysID.enmSystemID_Wanted );
            if ( !isSysOpen )
            {
                m_btnWanted.m_noticeSP.hide();
                m_btnWanted.m_userLabel.text = string.Empty;
            }
            else
            {
                LimitInfo wantLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo( (int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_FinishWantedTaskCount );
                LimitInfo wantFreeInfo = AppCC.instance.myPlayerController.getDayLimitInfo( (int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyWantedWantedTaskCount );
                // Wanted count adds free runs used to the paid runs left; e.g. 2 free used, 5
                // total, 3 done gives 4.
                int wantedLeft = wantFreeInfo.doneCount + wantLimitInfo.totleCount - wantLimitInfo.doneCount;
                m_btnWanted.m_userLabel.text = wantedLeft.ToString();
                m_btnWanted.m_noticeSP.show();
            }

            isSysOpen = AppCC.instance.myPlayerController.isSysOpen( (int)global::com.bridano.v2.enm.kSysID.enmSystemID_RishTask );
            if ( !isSysOpen )
            {
                m_btnTask.m_noticeSP.hide();
                m_btnTask.m_userLabel.text = string.Empty;
            }
            else
            {
                // Risk runs left are total minus done; e.g. 10 total and 4 done shows 6. This is
                // the same count RiskTaskWrapper.updateLimit prints on its energy text.
                LimitInfo riskLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo( (int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_FinishRoutineTaskCount );
                int taskLeft = riskLimitInfo.totleCount - riskLimitInfo.doneCount;
                m_btnTask.m_userLabel.text = taskLeft.ToString();
                m_btnTask.m_noticeSP.show();
            }
		}

		/// <summary>
		/// Hides every sub-board and button so the window starts from MAIN, then recomputes the
		/// entry counts.
		/// </summary>
		public void reset()
		{
			m_curShowType = MAIN;
            m_taskWrapper.hide();
            m_wantedWrapper.hide();
            
			m_btnTask.hide();
            m_btnWanted.hide();
			m_btnCloseShop.hide();
			m_btnCloseTask.hide();
            m_btnCloseWanted.hide();

			setLimit();
		}

        public void onUIButtonWrapperClick( IUIButtonWrapper wrapper )
        {
            if ( wrapper.Equals( m_btnTask ) )
            {
                // A locked system shows its open condition as a prompt and returns before
                // m_curShowType changes.
                bool isSysOpen = AppCC.instance.myPlayerController.isSysOpen(  (int)global::com.bridano.v2.enm.kSysID.enmSystemID_RishTask );
                if ( !isSysOpen )
                {
					string openCondition = ConfigDataManagerCenter.getOpenConditonStr( (int)global::com.bridano.v2.enm.kSysID.enmSystemID_RishTask, true );
					AppCC.instance.promptController.showPromptGuideBox( openCondition, true, PromptDefine.AudioStyle.Common );
					return;
                }
                m_curShowType = RISK_TASK;
                // reset runs before updateLimit and updateTaskList so the panel-out state and the
                // stored run count are in place when the list is built.
                m_taskWrapper.reset();
				m_taskWrapper.updateLimit();
                m_taskWrapper.updateTaskList();

				// Step 2 is played with no listener or tag, so it leaves RiskTaskWrapper's play
				// flags and parked step untouched; only steps 5 and 6 started there are tracked.
				UITweenerWrapperManager.instance.playTweenerQueue( "RiskPF", 2, null, false, null, null, false, false );
            }
            else if ( wrapper.Equals( m_btnWanted ) )
            {
                // Same lock check as the risk entry, using the wanted system id.
                bool isSysOpen = AppCC.instance.myPlayerController.isSysOpen( (int)global::com.bridano.v2.enm.kSysID.enmSystemID_Wanted );
                if ( !isSysOpen )
                {
					string openCondition = ConfigDataManagerCenter.getOpenConditonStr( (int)global::com.bridano.v2.enm.kSysID.enmSystemID_Wanted, true );
					AppCC.instance.promptController.showPromptGuideBox( openCondition, true, PromptDefine.AudioStyle.Common );
					return;
                }

                // The wanted board is reset, then given setRankTask(true) and setTapBanState,
                // before tween step 9 plays.
                m_curShowType = WANTED;
                m_wantedWrapper.reset();
				m_wantedWrapper.setRankTask( true );
				m_wantedWrapper.setTapBanState();

				UITweenerWrapperManager.instance.playTweenerQueue( "RiskPF", 9, null, false, null, null, false, false );
            }
			else if ( wrapper.Equals( m_btnCloseTask ) )
			{
				// Leaving the risk board goes back to MAIN before the close tween runs.
				m_curShowType = MAIN;
                // The details panel is hidden right away, since the close tween has no listener to
                // do it.
                m_taskWrapper.m_detalsWrapper.hide();
				UITweenerWrapperManager.instance.playTweenerQueue( "RiskPF", 3, null, false, null, null, false, false );

				// Recounted after closing so the risk badge shows runs accepted or finished while
				// the board was open.
				setLimit();
			}
            else if ( wrapper.Equals( m_btnCloseShop ) )
            {
                // Returns to MAIN through step 8.
                m_curShowType = MAIN;
				UITweenerWrapperManager.instance.playTweenerQueue( "RiskPF", 8, null, false, null, null, false, false );

                setLimit();
            }
            else if ( wrapper.Equals( m_btnCloseWanted ) )
            {
                // Closing the wanted board plays step 10 and recounts, as the other close buttons
                // do.
                m_curShowType = MAIN;
				UITweenerWrapperManager.instance.playTweenerQueue( "RiskPF", 10, null, false, null, null, false, false );

                setLimit();
            }
        }

        /// <summary>
        /// Double clicks and presses do nothing; only single clicks act in this window.
        /// </summary>
        public void onUIButtonWrapperDoubleClick( IUIButtonWrapper wrapper )
        {
        }

        public void onUIButtonWrapperPress( IUIButtonWrapper wrapper, bool pressed )
        {
        }
	}
}
