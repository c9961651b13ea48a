/*
 * Coordinates a popup score window with three panels (fight, award and history), and m_index
 * selects which one is active. Open notifications set m_index and then either show the window or,
 * if it is already visible, reset the view and refill it through initData. Data notifications
 * update a panel only while the window is visible and m_index still names that panel. initData
 * resets the chosen panel, fills it or requests its data, and plays the window's tweener queue
 * keyed by m_index. The close buttons of all three panels hide the window.
 */
using System.Collections.Generic;
using com.bridano.v2.pkmatch;

namespace CyviDor {
    public class PkScoreWindowMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener {
	
		private PkScoreWindowView m_view;

		/// <summary>
		/// Selected panel. It is 0 until an open notification sets it, and it keeps its value while
		/// the window is hidden.
		/// </summary>
		protected int m_index;
		public static int INDEX_FIGHT = 2;
		public static int INDEX_AWARD = 3;
		public static int INDEX_HISTORY = 4;

		public PkScoreWindowMediator() : base("PK_SCORE_WINDOW_MEDIATOR", "PkScoreWindowPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null, 0, 0, false, false, true, false, false) {
		}

		protected override void doInitUIs(UnityEngine.GameObject view) {
			m_view = view.GetComponent<PkScoreWindowView>();
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies) {
			listInnerNotifies.Add("OPEN_PK_SCORE_FIGHT");
			listInnerNotifies.Add("OPEN_PK_SCORE_AWARD");
			listInnerNotifies.Add("OPEN_PK_SCORE_HISTORY");
			listInnerNotifies.Add("PK_SCORE_LIST_NOTI");
			listInnerNotifies.Add("DAY_LIMIT_NOTI");
            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
			listInnerNotifies.Add("PK_SCORE_HISTORY_NOTI");
			listInnerNotifies.Add("DESTORY_MY_BAND_NOTI");
			listInnerNotifies.Add("PK_SCORE_OTHER_FIGHT_ERROR");
		}
		

		/// <summary>
		/// Every branch except the three that open a panel does nothing while the window is hidden.
		/// </summary>
		protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification) {
			if (notification.Name.Equals("DESTORY_MY_BAND_NOTI")) {
				if (!isWindowVisibled()) {
					return;
				}
				hideWindow(false);
                return;
            }else if(notification.Name.Equals("PK_SCORE_OTHER_FIGHT_ERROR")){
				if (!isWindowVisibled()) {
					return;
				}
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2379), true, PromptDefine.AudioStyle.Common);
                return;
            }
            else if (notification.Name.Equals("OPEN_PK_SCORE_FIGHT"))
            {
                //展示面板。
                m_index = INDEX_FIGHT;
                // When the window is already visible, this does what doPrepareWindow and
                // doShowWindowInner do on showing: reset the view, then initData for the new
                // index.
                if(!isWindowVisibled())
                {
                    GameFunction.showMediator("PK_SCORE_WINDOW_MEDIATOR");
                    return;
                }

                m_view.reset();
                initData();
                return;
            }
            else if (notification.Name.Equals("OPEN_PK_SCORE_AWARD"))
            {
                m_index = INDEX_AWARD;
                if (!isWindowVisibled())
                {
                    GameFunction.showMediator("PK_SCORE_WINDOW_MEDIATOR");
                    return;
                }
                m_view.reset();
                initData();
                return;
            }
            else if (notification.Name.Equals("OPEN_PK_SCORE_HISTORY"))//打开面板
            {
                m_index = INDEX_HISTORY;
                if (!isWindowVisibled())
                {
                    GameFunction.showMediator("PK_SCORE_WINDOW_MEDIATOR");
                    return;
                }
                m_view.reset();
                initData();
                return;
            }
            else if (notification.Name.Equals("PK_SCORE_HISTORY_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // History data is applied only if the history panel is still selected. The cast
                // assumes the body is a list of single match infos.
                if (m_index == INDEX_HISTORY)
                {
                    List<ClientPKScoreSingleMatchInfo> list = (List<ClientPKScoreSingleMatchInfo>)notification.Body;
                    m_view.m_historyWrapper.setLevelAward(list);
                }
                
            }
            else if (notification.Name.Equals("PK_SCORE_LIST_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // A list notification refreshes both the own-band info and the fight list of the
                // fight panel.
                if (m_index == INDEX_FIGHT)
                {
                    m_view.m_fightWrapper.setMyBandInfo();
                    m_view.m_fightWrapper.setFightList();
                }
               
            }
            else if (notification.Name.Equals("DAY_LIMIT_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Day-limit changes and character value changes both only refresh the fight
                // panel's limit data.
                if (m_index == INDEX_FIGHT)
                {
                    m_view.m_fightWrapper.setLimit();
                }
            }
            else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                if (m_index == INDEX_FIGHT)
                {
                    m_view.m_fightWrapper.setLimit();
                }
            }
        }
        protected override void doPrepareWindow() {
			m_view.reset();
		}
		protected override void doShowWindowInner() {
            initData();
		}

		protected override void doHideWindowInner() {
		}

		protected override void doDestroyWindowInner() {
			base.doDestroyWindowInner();
			m_view = null;
		}
        /// <summary>
        /// For fight, this resets the panel, refreshes its limit and requests the list, and the
        /// panel is refilled when PK_SCORE_LIST_NOTI arrives. Award is filled locally with no
        /// request. History resets and requests its data, which is applied on
        /// PK_SCORE_HISTORY_NOTI.
        /// </summary>
        protected void initData()
        {
            if (m_index == INDEX_FIGHT)
            {
                m_view.m_fightWrapper.reset();
                m_view.m_fightWrapper.setLimit();
                ApplicationFacade.getInstance().SendNotification("GET_PK_SCORE_LIST_DO");
            }
            else if (m_index == INDEX_AWARD)
            {
                m_view.m_awardWrapper.reset();
                m_view.m_awardWrapper.setRankAward();
            }
            else if (m_index == INDEX_HISTORY)
            {
                m_view.m_historyWrapper.reset();
                ApplicationFacade.getInstance().SendNotification("GET_PK_SCORE_HISTORY_DO");
            }
            // The index values 2, 3 and 4 double as the tweener queue id, so changing the
            // constants changes which queue plays. With m_index at 0 no panel is filled, but the
            // queue call still runs.
            UITweenerWrapperManager.instance.playTweenerQueue("PkScoreWindowPF", m_index);
            
        }
		protected override void addEvent() {
            m_view.m_fightWrapper.m_btnClose.addListener(this);
            m_view.m_awardWrapper.m_btnClose.addListener(this);
            m_view.m_historyWrapper.m_btnClose.addListener(this);
		}
	
		/// <summary>
		/// Must remove exactly the three close-button listeners that addEvent registered.
		/// </summary>
		protected override void removeEvent() {
            m_view.m_fightWrapper.m_btnClose.removeListener(this);
            m_view.m_awardWrapper.m_btnClose.removeListener(this);
            m_view.m_historyWrapper.m_btnClose.removeListener(this);
        }

        /// <summary>
        /// Only the three close buttons register this listener, so every click hides the window.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper) {
            hideWindow(false);
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) {
		
		}
	
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) {

		}

	}
}
