/*
 * Shows a scrollable list of quests of one selected task type beside a details panel, and runs the
 * quest and reset buttons. refreshTaskList loads the quests from the task controller and reuses
 * pooled grid items. It re-selects the previous quest or the first shown one, and records whether
 * a reset is allowed and the highest wanted rank among quests with status 1. Panel motion goes
 * through the "RiskPF" tween queues 5 and 6. Only one queue plays at a time, and a request made
 * mid-play is held in m_playKey until onUITweenerWrapperQueueComplete starts it. updateLimit has
 * to run first, because it stores the counts and cost that the reset click later reads back from
 * widget params.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.quest;

namespace CyviDor
{
	internal class RiskTaskWrapper : UIWrapper, IUITweenerWrapperQueuePlayerEventListener, IPromptEventListener, IUIButtonWrapperEventListener
	{
		public UILabelWrapper m_titleTxt;
		public UIScrollItemGridWrapper m_Grid;
		public UIScrollViewWrapper m_taskListWrapper;
		public TaskDetailsWrapper m_detalsWrapper;
		public UIWrapper m_leftTopContainer;
		public TextFieldWrapper m_energyTxt;
		public UIImageButtonWrapper m_btnReset;
		public UILabelWrapper m_notaskTxt;
		/// <summary>
		/// Task type passed to getTaskListBy and to the title lookup in updateTaskList.
		/// </summary>
		protected int m_curSelectType = TaskConfigData.TYPE_DAILY;
		/// <summary>
		/// Pool of item wrappers whose index matches the grid item index. Refreshes reuse it and
		/// append to it as needed, but nothing here removes entries.
		/// </summary>
		protected List<TaskItemWrapper> m_MySelectList;
		/// <summary>
		/// Quest id shown in the details panel. Zero is the value reset() sets, after which a
		/// refresh falls back to the first listed quest.
		/// </summary>
		protected int m_curTaskID = 0;
		/// <summary>
		/// Stays true unless some listed quest has status 1 or 4. While true, the reset button only
		/// shows prompt 479.
		/// </summary>
		private bool m_bCanNotReset = false;
		/// <summary>
		/// Highest wanted rank among listed quests with status 1. At 5 or more, the reset prompt
		/// uses message 866 instead of 503.
		/// </summary>
		private int m_maxStarCanAcceptTask = 0;

		private List<QuestInfoBase> m_sortList;

		/// <summary>
		/// True after queue 6 or reset(), false after queue 5.
		/// </summary>
		private bool m_bDetailsOut = false;
		/// <summary>
		/// True while a "RiskPF" queue is playing. Further requests are then parked in m_playKey.
		/// </summary>
		private bool m_bPlay = false;
		/// <summary>
		/// Queue id (5 or 6) waiting for the current queue to finish. Zero means nothing is
		/// waiting, and a newer request overwrites an older one.
		/// </summary>
		private int m_playKey = 0;

		/// <summary>
		/// Disposes each child wrapper and then nulls the field.
		/// </summary>
		protected override void onDispose( bool destroy )
		{
			base.onDispose( destroy );
			UIWrapperHelper.instance.dispose( m_titleTxt, false, destroy, true );
			m_titleTxt = null;

			UIWrapperHelper.instance.dispose( m_Grid, false, destroy, true );
			m_Grid = null;

			UIWrapperHelper.instance.dispose( m_taskListWrapper, false, destroy, true );
			m_taskListWrapper = null;

			UIWrapperHelper.instance.dispose( m_detalsWrapper, false, destroy, true );
			m_detalsWrapper = null;

			UIWrapperHelper.instance.dispose( m_leftTopContainer, false, destroy, true );
			m_leftTopContainer = null;

			UIWrapperHelper.instance.dispose( m_energyTxt, false, destroy, true );
			m_energyTxt = null;

			UIWrapperHelper.instance.dispose( m_notaskTxt, false, destroy, true );
			m_notaskTxt = null;

			UIWrapperHelper.instance.dispose( m_btnReset, false, destroy, true );
			m_btnReset = null;
		}

		/// <summary>
		/// Subscribes to the details button and the reset button so their clicks reach
		/// onUIButtonWrapperClick.
		/// </summary>
		protected override void onInitWrapper()
		{
			m_MySelectList = new List<TaskItemWrapper>();
			m_detalsWrapper.m_btnFun.addListener( this );
			m_btnReset.addListener( this );

			m_sortList = new List<QuestInfoBase>();
		}

		/// <summary>
		/// Returns the panel to its start state: no selection, an emptied grid, hidden details and
		/// no pending tween. m_bDetailsOut is set true so that the next selection plays queue 5.
		/// </summary>
		public void reset()
		{
			m_sortList.Clear();

			m_curTaskID = 0;
			resetList();
			m_detalsWrapper.reset();
			m_detalsWrapper.hide();

			m_bPlay = false;
			m_bDetailsOut = true;
			m_playKey = 0;
		}

		private void resetList()
		{
			m_Grid.deactiveItems();
			m_taskListWrapper.scrollToTop( true );
		}
	
		/// <summary>
		/// isSort is not read; the list keeps the controller's order.
		/// </summary>
		public void refreshTaskList( bool isSort )
		{
			resetList();
			m_sortList.Clear();

			List<QuestInfoBase> sortTargetList = ApplicationControllerCenter.getInstance().taskController.getTaskListBy( m_curSelectType, false );

			foreach ( var questInfo in sortTargetList )
			{
				m_sortList.Add( questInfo );
			}

			// Detects whether any quest has status 2 or 3.
			bool haveDoing = false;
			foreach ( var item in m_sortList )
			{
				if ( item.status == 2 || 
					item.status == 3 )
				{
					haveDoing = true;
					break;
				}
			}

			LimitInfo riskLimit = AppCC.instance.myPlayerController.getDayLimitInfo( (int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_FinishRoutineTaskCount );
            int curCanExecute = riskLimit.totleCount - riskLimit.doneCount;
			// When the daily finish limit is used up (for example totleCount 10, doneCount 10) and
			// no quest has status 2 or 3, the list is emptied so only the no-task text shows.
			if ( curCanExecute == 0 && !haveDoing )
			{
				m_sortList.Clear();
			}

			//从可接任务中获取最高星级
			int ilength = 0;
			QuestInfoBase firstquestInfo = null;
			QuestInfoBase curquestInfo = null;
			m_bCanNotReset = true;
			m_maxStarCanAcceptTask = 0;

			foreach ( var item in m_sortList )
			{
				// Skipped quests take no grid slot and do not affect the reset flag or the rank
				// maximum.
				bool bIgnor = TaskPanelView.isIgnorlTaskInBoard( item );
				if ( bIgnor )
				{
					continue;
				}

				TaskItemWrapper item_wrapper = null;
				GameObject item_object = null;
				// Reuses the pooled wrapper at this index, or creates a grid item and appends its
				// wrapper when the pool is too short.
				if ( ilength >= m_MySelectList.Count )
				{
					item_object = m_Grid.createItem();
					item_wrapper = item_object.GetComponent<TaskItemWrapper>();
					item_wrapper.addListener( this );
					item_wrapper.buttonKey = "taskItem";
					m_MySelectList.Add( item_wrapper );
				}
				else
				{
					item_wrapper = m_MySelectList[ilength];
				}

				if ( item.status == 4 || 
					item.status == 1 )
				{
					m_bCanNotReset = false;
				}
				if ( item.status == 1 )
				{
					TaskConfigData taskConfigData = ConfigDataManagerCenter.getInstance().getData( ConfigDataType.CONFIG_TASK, item.questid ) as TaskConfigData;
					int wantedStar = taskConfigData.getWantedRank();
					if ( wantedStar > m_maxStarCanAcceptTask )
					{
						m_maxStarCanAcceptTask = wantedStar;
					}
				}

				if ( firstquestInfo == null )
				{
					firstquestInfo = item;
				}
				if ( item.questid == m_curTaskID )
				{
					curquestInfo = item;
				}

                // ilength is both the pool index and the grid index, so the two stay aligned.
                item_wrapper.setDetails( item, string.Empty );
                m_Grid.activeItemAt( ilength );
                ilength++;
			}

			if ( ilength == 0 )
			{
                m_notaskTxt.show();
			}
			else
			{
                m_notaskTxt.hide();
				
				//增加空item用于美化
				int total = ilength;
				int minNum = 7;
				if ( total < minNum )
				{
					int add_num = minNum - total;

					int index = ilength;
					for ( int i = 0; i < add_num; i++ )
					{
						TaskItemWrapper item_wrapper = null;
						GameObject item_object = null;
						if ( index >= m_MySelectList.Count )
						{
							item_object = m_Grid.createItem();
							item_wrapper = item_object.GetComponent<TaskItemWrapper>();
							item_wrapper.addListener( this );
							item_wrapper.buttonKey = "taskItem";
							m_MySelectList.Add( item_wrapper );
						}
						else
						{
							item_wrapper = m_MySelectList[index];
						}

	                    item_wrapper.reset();
	                    
	                    m_Grid.activeItemAt( index );
						index++;
					}
				}
            }
			m_taskListWrapper.scrollToTop( true );

			// Keeps the previous selection if that quest is still listed, otherwise selects the
			// first shown quest. Queue 5 plays for the previous selection only if m_bDetailsOut is
			// set. For the first-quest case it is requested regardless. With nothing listed, queue
			// 6 plays if m_bDetailsOut is clear.
			if ( curquestInfo != null )
			{
				m_curTaskID = curquestInfo.questid;
				setCheck( curquestInfo.questid );
				m_detalsWrapper.setDetails( curquestInfo, true, string.Empty );
				if ( m_bDetailsOut )
				{
					if ( !m_bPlay )
					{
						UITweenerWrapperManager.instance.playTweenerQueue( "RiskPF", 5, null, false, this, "play", false, false );
						m_bDetailsOut = false;
						m_bPlay = true;
					}
					else
					{
						m_playKey = 5;
					}
				}
			}
			else if ( firstquestInfo != null )
			{
				m_curTaskID = firstquestInfo.questid;
				setCheck( firstquestInfo.questid );
				m_detalsWrapper.setDetails( firstquestInfo, true, string.Empty );
				if ( !m_bPlay )
				{
					UITweenerWrapperManager.instance.playTweenerQueue( "RiskPF", 5, null, false, this, "play", false, false );
					m_bDetailsOut = false;
					m_bPlay = true;
				}
				else
				{
					m_playKey = 5;
				}
			}
			else
			{
				if ( !m_bDetailsOut )
				{
					if ( !m_bPlay )
					{
						UITweenerWrapperManager.instance.playTweenerQueue( "RiskPF", 6, null, false, this, "play", false, false );
						m_bDetailsOut = true;
						m_bPlay = true;
					}
					else
					{
						m_playKey = 6;
					}
				}
			}
		}
		
        /// <summary>
        /// Completion callback for "RiskPF" queues started with the param "play". It starts any
        /// parked queue and updates m_bDetailsOut to match, or clears m_bPlay when nothing is
        /// waiting.
        /// </summary>
        public void onUITweenerWrapperQueueComplete( IUITWeenerWrapperQueuePlayer player, object param )
		{
			if ( param == null )
			{
				return;
			}

			string k = (string)param;

			if ( k.Equals( "play" ) && m_playKey > 0 )
			{
				UITweenerWrapperManager.instance.playTweenerQueue( "RiskPF", m_playKey, null, false, this, "play", false, false );
				m_bPlay = true;
				if ( m_playKey == 5 )
				{
					m_bDetailsOut = false;
				}
				else if ( m_playKey == 6 )
				{
					m_bDetailsOut = true;
				}
				m_playKey = 0;
			}
			else if ( k.Equals( "play" ) && m_playKey == 0 )
			{
				m_bPlay = false;
			}
		}

		/// <summary>
		/// Shows the notice sprite only on the enabled, visible item whose quest id matches, and
		/// hides it on the others.
		/// </summary>
		private void setCheck( int questid )
		{
			foreach ( var item in m_MySelectList )
			{
				if ( !item.isEnabled )
				{
					continue;
				}
				if ( !item.visible )
				{
					continue;
				}
				QuestInfoBase q = (QuestInfoBase)item.getParam();
				if ( q.questid == questid )
				{
					item.m_noticeSP.show();
				}
				else
				{
					item.m_noticeSP.hide();
				}
			}
		}

		public void updateDetails()
		{
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();

            int vipLvl = roleData.getVipLevel();
            VipConfigData vipData = ConfigDataManagerCenter.getInstance().getData( ConfigDataType.VIP, vipLvl ) as VipConfigData;

			string coinStr = GameFunction.formatNumberText( roleData.getCoin() );
			string goldStr = GameFunction.formatNumberText( roleData.getGold() );
		}

		/// <summary>
		/// Writes the remaining daily finish count (totleCount minus doneCount, for example 10 - 3
		/// = 7) into the energy text and its param. It then shows the reset button only while
		/// resets remain and a cost config exists.
		/// </summary>
		public void updateLimit()
		{
			LimitInfo taskLimit = AppCC.instance.myPlayerController.getDayLimitInfo( (int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_FinishRoutineTaskCount );
            int restNum = taskLimit.totleCount - taskLimit.doneCount;
			m_energyTxt.m_label.text = LanguageConfig.instance.getCommonString( 501, restNum );
            m_energyTxt.setParam( restNum );
            LimitInfo resetLimit = AppCC.instance.myPlayerController.getDayLimitInfo( (int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_ResetRoutineTaskCount );
            int restResetNum = resetLimit.totleCount - resetLimit.doneCount;
            if ( restResetNum <= 0 )
            {
                m_btnReset.hide();
                return;
            }
            else
            {
                m_btnReset.show();
            }
			
            // Cost config is looked up for the next reset: after one reset is done, the entry for
            // 2 is used. Its consume value becomes the button param that the reset click reads.
            WantedComsumeConfigData hotConfigData = ConfigDataManagerCenter.getConfig( resetLimit.doneCount + 1, 4 );
            if ( hotConfigData == null )
            {
                m_btnReset.hide();
                return;
            }
            m_btnReset.setParam( hotConfigData.getConsume() );
		}

		public void updateTaskList()
		{
			string title = TaskPanelView.getTitle( m_curSelectType );
			m_titleTxt.text = title;
			m_taskListWrapper.scrollView.ResetPosition();
			refreshTaskList( true );
		}

        /// <summary>
        /// Item clicks switch the selection and play a sound, but ignore a click on the quest
        /// already selected. The details button passes its quest id and key to onClickFunBtn. The
        /// reset button opens a cost prompt.
        /// </summary>
        public void onUIButtonWrapperClick( IUIButtonWrapper wrapper )
        {
            if ( wrapper.buttonKey.Equals( "taskItem" ) )
            {
                QuestInfoBase questInfo = (QuestInfoBase)( (IUIParamWrapper)wrapper ).getParam();

                if ( m_curTaskID == questInfo.questid )
                {
                    return;
                }
                setCheck( questInfo.questid );
                m_curTaskID = questInfo.questid;
                m_detalsWrapper.setDetails( questInfo, true, string.Empty );

                ApplicationControllerCenter.getInstance().audioApplicationController().playUISound( GameCommonRes.instance.audioId_uiItemSelect, false, false );

                if ( m_bDetailsOut )
                {
                    UITweenerWrapperManager.instance.playTweenerQueue( "RiskPF", 5, null, false, this, "play", false, false );
                    m_bDetailsOut = false;
                    m_bPlay = true;
                }
            }
            else if ( wrapper.Equals( m_detalsWrapper.m_btnFun ) )
            {
                int taskID = (int)( (IUIParamWrapper)wrapper ).getParam();

                onClickFunBtn( taskID, wrapper.buttonKey );
            }
            else if ( wrapper.Equals( m_btnReset ) )
            {
                // Checks run in order: a reset must be allowed, then the remaining count must be
                // above zero. Only then is the cost prompt built.
                if ( m_bCanNotReset )
				{
					AppCC.instance.promptController.showPromptGuideBox( LanguageConfig.instance.getCommonString( 479 ), true, PromptDefine.AudioStyle.Common );
					return;
				}
				// Reads the finish count that updateLimit stored in the energy text param.
				int restReset = (int)m_energyTxt.getParam();
				if ( restReset <= 0 )
				{
					AppCC.instance.promptController.showPromptGuideBox( LanguageConfig.instance.getCommonString( 502 ), true, PromptDefine.AudioStyle.Common );
					return;
				}

				int cost = (int)( (IUIParamWrapper)wrapper ).getParam();
				KeyValueVO kv = ConsumeUtility.getComsumeListFirstVO( cost, 1 );

				if ( m_maxStarCanAcceptTask >= 5 )
				{
					string msg = LanguageConfig.instance.getCommonString( 866, m_maxStarCanAcceptTask );
					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptCostBox( msg, kv, "reset", this, PromptDefine.AudioStyle.Confirm );
				}
				else
				{
					string msg = LanguageConfig.instance.getCommonString( 503 );
					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptCostBox( msg, kv, "reset", this, PromptDefine.AudioStyle.Confirm );
				}
            }
        }
		
		/// <summary>
		/// Acts only on Ok. The "reset" key, passed when the cost prompt was opened, sends the
		/// reset notification.
		/// </summary>
		public void onPromptResponse( PromptDefine.ButtonStyle buttonStyle, object param )
		{
			if ( buttonStyle == PromptDefine.ButtonStyle.Ok )
			{
				string key = (string)param;

				if ( key.Equals( "reset" ) )
				{
                    ApplicationFacade.getInstance().SendNotification( "RESET_RISK_TASK_DO" );
				}
			}
		}

        /// <summary>
        /// The details button's key selects the action. "accept" and "finish" send the quest id;
        /// "doing" resolves the current target's path id and requests pathfinding.
        /// </summary>
        private void onClickFunBtn( int taskID, string buttonKey )
        {
            if ( buttonKey.Equals( "accept" ) )
            {
                ApplicationFacade.getInstance().SendNotification( "ACCEPT_TASK_DO", taskID );
            }
            else if ( buttonKey.Equals( "doing" ) )
            {
                int targetid = AppCC.instance.taskController.getCurShowTargetID( taskID );
                TaskTargetConfigData configData = ConfigDataManagerCenter.getInstance().getData( ConfigDataType.CONFIG_TASK_TARGET, targetid ) as TaskTargetConfigData;
                ApplicationFacade.getInstance().SendNotification( "TRY_FIND_PATH", PathVO.createVO( configData.getPathID(), null ) );
            }
            else if ( buttonKey.Equals( "finish" ) )
            {
                ApplicationFacade.getInstance().SendNotification( "COMMIT_TASK_DO", taskID );
            }
        }

        public void onUIButtonWrapperDoubleClick( IUIButtonWrapper wrapper )
        {
        }

        public void onUIButtonWrapperPress( IUIButtonWrapper wrapper, bool pressed )
        {
        }

		/// <summary>
		/// Returns the game object of the visible item whose daily quest has the highest wanted
		/// rank. Because the comparison is strict, the earlier item wins a tie. Returns null when
		/// no item qualifies or no item has a rank above zero.
		/// </summary>
		public GameObject getMaxLevelRistTaskItem()
		{
			if ( m_MySelectList != null && m_MySelectList.Count>0 )
			{
				GameObject firstItem = null;
				int maxStar = 0;

				QuestInfoBase item = null;
				TaskConfigData taskConfigData = null;
				for ( int i = 0,length = m_MySelectList.Count; i < length; i++ )
				{
					if ( !m_MySelectList[i].visible )
					{
						continue;
					}
					item = m_MySelectList[i].getParam() as QuestInfoBase;
					if ( item == null )
					{
						continue;
					}

					taskConfigData = ConfigDataManagerCenter.getInstance().getData( ConfigDataType.CONFIG_TASK, item.questid ) as TaskConfigData;
					if ( taskConfigData.getType()==TaskConfigData.TYPE_DAILY && taskConfigData.getWantedRank() > maxStar )
					{
						maxStar = taskConfigData.getWantedRank();
						firstItem = m_MySelectList[i].gameObject;
					}
				}
				return firstItem;
			}
			return null;
		}
	}
}
