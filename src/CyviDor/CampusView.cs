/*
 * Shows one grade of the campus, with one head slot for each entrance. updateShow fills the slots
 * from the campus controller's current entrance list. Clicking a slot stores its entrance and game
 * ids in that controller and opens the small-game start mediator. The up and down buttons send
 * ENTER_CAMPUS_GRADE_DO with the neighbouring grade id. CampusMediator handles the resulting
 * ENTER_CAMPUS_GRADE_END by redrawing this view.
 */
using UnityEngine;
using System;
using com.bridano.v2.character;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace CyviDor
{
	class CampusView:UIWindowWrapper , IUIButtonWrapperEventListener
	{
		public UIImageButtonWrapper m_btnClose;
		public List<GameItemWrapper> m_HeadList;
		public List<AttrKeyValue> m_Entrances;
		public UILabelWrapper m_lableCurGrandname;
		public UILabelWrapper m_labelCurScore;
		public UILabelWrapper m_labelCenterInfo;
		public UIImageButtonWrapper m_btnUpperGrade;
		public UIImageButtonWrapper m_btnDownGrade;


		/// <summary>
		/// Both counters stay 0 and are never updated in this class. While the total is 0 the
		/// completion check is skipped, so entrance clicks proceed.
		/// </summary>
		private int m_campusTotalCount = 0;
		private int m_campusDoneCount = 0;

		public CampusView()
		{

		}

		protected override void onInitWrapper()
		{
			// Head slots are tagged with the key "item" so the click handler can tell them apart
			// from the grade buttons. The close button's listener is added by the mediator, not
			// here.
			foreach (GameItemWrapper itemWrapper in m_HeadList)
			{
				itemWrapper.buttonKey="item";
				itemWrapper.addListener(this);
            }
			m_btnUpperGrade.addListener(this);
			m_btnDownGrade.addListener(this);
        }

        public void reset()
        {
            resetTaskItemWindow();
        }

		public void resetTaskItemWindow()
        {
			foreach (GameItemWrapper itemWrapper in m_HeadList)
			{
				itemWrapper.reset();
			}
        }

        /// <summary>
        /// Resets each slot in the same way as resetTaskItemWindow.
        /// </summary>
        public void initCurList()
        {
			foreach (GameItemWrapper itemWrapper in m_HeadList)
			{
				itemWrapper.reset();
			}
        }

        #region iuibutton wrapper implements

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
			if(wrapper.buttonKey.Equals("item"))
            {
				// Clicks are blocked only once a positive total has been fully done.
				if(m_campusTotalCount>0 && m_campusDoneCount>=m_campusTotalCount)
				{
					return;
				}
				GameItemWrapper itemWrapper=(GameItemWrapper)wrapper;
                // The controller must hold both ids before the start mediator is shown, since the
                // slot is not passed along.
                AppCC.instance.campusApplicationcontroller().setEntanceId(itemWrapper.entranceId);
				AppCC.instance.campusApplicationcontroller().setGameId(itemWrapper.gameId);
				GameFunction.showMediator("CAMPUS_STARTSMALLGAME_MEDIATOR");
			}
			else if (wrapper.Equals(m_btnUpperGrade))
			{
				int curid=ApplicationControllerCenter.getInstance().campusApplicationcontroller().getCurGradeId();
                int maxPlayerGradeId = AppCC.instance.campusApplicationcontroller().getMaxPlayerGradeId();
                int maxConfigGradeId = AppCC.instance.campusApplicationcontroller().getMaxConfigGradeId();
                // The next grade must not exceed either the player's highest grade or the highest
                // configured grade. For example, current 3 with a player max of 3 gives 4, and the
                // click does nothing.
                int nextgradeid=curid+1;
				if (nextgradeid > maxPlayerGradeId)
				{
					return;
				}
				if (nextgradeid > maxConfigGradeId)
				{
					return;
				}
				ApplicationFacade.instance.SendNotification("ENTER_CAMPUS_GRADE_DO", nextgradeid);
			}
			else if (wrapper.Equals(m_btnDownGrade))
            {
                int curid = ApplicationControllerCenter.getInstance().campusApplicationcontroller().getCurGradeId();
                int nextgradeid = curid - 1;
				// Grade ids are kept at 1 or above, so at grade 1 the down button does nothing.
				if (nextgradeid<1)
				{
					return;
				}
                ApplicationFacade.instance.SendNotification("ENTER_CAMPUS_GRADE_DO", nextgradeid);
            }
        }

        public void updateShow()
        { 
            updatePlayerChange();

            List<AttrKeyValue> entranceList = AppCC.instance.campusApplicationcontroller().getCurEntranceList();
            int headIndex = 0;

            // Entries fill the slots in order from index 0, so the list must not be longer than
            // m_HeadList. Slots past the list's end keep their earlier state.
            foreach (AttrKeyValue entranceInfo in entranceList)
            {
                if (entranceInfo.key == 11)
                {
                    // Entrance key 11 always shows clip 5. Its value is still stored as the game
                    // id.
                    m_HeadList[headIndex].showMc(5);
                    m_HeadList[headIndex].gameId = entranceInfo.value;
                    m_HeadList[headIndex].entranceId = entranceInfo.key;
                }
                else
                {
                    m_HeadList[headIndex].showMc(entranceInfo.value);
                    m_HeadList[headIndex].gameId = entranceInfo.value;
                    m_HeadList[headIndex].entranceId = entranceInfo.key;
                }
                headIndex = headIndex + 1;
            }
            
        }

        /// <summary>
        /// Does nothing. It is called by updateShow and by CampusMediator on CHAR_NUM_VALUE_CHANGE.
        /// </summary>
        public void updatePlayerChange()
        { 

        }
        /// <summary>
        /// Double clicks and presses have no effect on this view.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
           
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
           
        }

        #endregion

    }
}
