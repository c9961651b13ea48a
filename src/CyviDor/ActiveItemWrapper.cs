/*
 * Displays one daily-activity row and reacts to its button. setDetails resets the row, keeps the
 * config in m_config, shows the task name, current/total count and point text, then either the
 * not-open text with the open condition or, for an open task, the action button or the finished
 * sprite. onInitWrapper registers this item as the button's listener. The click handler reads the
 * status stored on the button, together with m_config, to send COMMIT_TASK_DO or TRY_FIND_PATH.
 * onDispose releases the child wrappers.
 */
using System;
using com.bridano.v2.quest;
using UnityEngine;

namespace CyviDor
{
    // 单个活动活动信息，为滚动列表的预加载而创建
	internal class ActiveItemWrapper : UIParamWrapper , IUIButtonWrapperEventListener
	{
	
        public UISpriteWrapper m_finishSP;  // 今日已完成
        public UIImageButtonWrapper m_btnFun;
	    public UILabelWrapper m_nameTxt;
	    public TextFieldWrapper m_countTxt;
	    public TextFieldWrapper m_actPointTxt;
	    public TextFieldWrapper m_notOpenTxt;
	    
		/// <summary>
		/// Set by setDetails and read by the click handler to find the task; hidden from the Unity
		/// inspector.
		/// </summary>
		[HideInInspector]
	    public AliveShowConfigData m_config; 
	    
 		public ActiveItemWrapper()
		{
		}
 	    
		/// <summary>
		/// 释放函数。以后系统释放的时候,会自动调用此函数,如果还有其它未处理的事,请在这个函数中处理.
		/// </summary>
		protected override void onDispose(bool destroy) 
		{
			base.onDispose(destroy);
		// Each child wrapper is handed to UIWrapperHelper with the destroy flag passed on, and the
		// field is nulled afterwards.
		UIWrapperHelper.instance.dispose(m_notOpenTxt, false, destroy, true);
  		m_notOpenTxt = null;
 
		UIWrapperHelper.instance.dispose(m_finishSP, false, destroy, true);
  		m_finishSP = null;
 
		UIWrapperHelper.instance.dispose(m_btnFun, false, destroy, true);
  		m_btnFun = null;
 
		UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy, true);
  		m_nameTxt = null;
 
		UIWrapperHelper.instance.dispose(m_countTxt, false, destroy, true);
  		m_countTxt = null;
 
		UIWrapperHelper.instance.dispose(m_actPointTxt, false, destroy, true);
  		m_actPointTxt = null;
	
 }
		

		protected override void onInitWrapperCreate() 
		{

 
			base.onInitWrapperCreate();
		}
 
		/// <summary>
		/// 初始化
		/// </summary>
		protected override void onInitWrapper() 
		{
			base.onInitWrapper();
			 // Without this registration, clicks on the function button never reach
			 // onUIButtonWrapperClick.
			 m_btnFun.addListener(this);

		}
 
        /// <summary>
        /// The name label is not hidden; setDetails overwrites it each time.
        /// </summary>
        public void reset()
        {
            
            m_notOpenTxt.hide();
            m_btnFun.hide();
            m_countTxt.hide();
            m_actPointTxt.hide();
            m_finishSP.hide();
        }
	    public void setDetails(AliveShowConfigData config)
	    {
	        reset();
	        m_config = config;
	        

            // Open state comes from the system named by the config; a missing quest below also
            // forces it to false.
            bool isOpen = AppCC.instance.myPlayerController.isSysOpen(config.getSys());
            TaskConfigData task = ConfigDataManagerCenter.getInstance().getData(53, 
                config.getTask()) as TaskConfigData;
            
            m_nameTxt.text = task.getName();
            //取出活动描述
            QuestInfoBase info = AppCC.instance.taskController.getTask(config.getTask());
			// A task the quest controller does not know about is shown as not open, even when its
			// system is open.
			if (info == null)
			{
				isOpen = false;
			}
            //取出target-->activity
            int targetId = AppCC.instance.taskController.getCurShowTargetID(config.getTask());
            // The target shown is the one the task controller reports as current for this task.
            TaskTargetConfigData target = ConfigDataManagerCenter.getInstance().getData(54, targetId)as TaskTargetConfigData;
                
            // The count is shown as current/total, for example 3/5.
            KeyValueVO ko = GameFunction.getTargetCurAndTotleCount(target, config.getTask());
            m_countTxt.m_content.text = StringUtils.combine(ko.m_key, "/", ko.m_value);

            // The activity-point text is language string 869 filled with the task's param value.
            m_actPointTxt.m_content.text = LanguageConfig.instance.getCommonString(869, task.getParam());
            m_countTxt.show();
            m_actPointTxt.show();
	        if (!isOpen)
	        {
	            m_notOpenTxt.show();
	            // The not-open label takes the short open-condition text of the config's system.
	            m_notOpenTxt.m_label.text = ConfigDataManagerCenter.getOpenConditonShortStr(config.getSys());
	        }
	        else
	        {
	            // The status is stored on the button so the click handler can decide between
	            // committing the task and finding a path.
	            m_btnFun.setParam(info.status);
	            // Only status 2 shows the button, captioned from the config; status 1 or any other
	            // value leaves both the button and the finished sprite hidden.
	            if (info.status == 2)
                {
	                m_btnFun.m_imageLabel.text = config.getBtnName();
	                m_btnFun.show();
	            }
	            else if( info.status == 4 ||
	                    info.status == 3)
	            {
	                m_finishSP.show();
	            }
	        }
	      
	    }

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{

			if(wrapper.Equals(m_btnFun))
			{
			    // The param holds the quest status stored by setDetails.
			    int status = (int)m_btnFun.getParam();
	       	    // Status 3 is never stored together with a visible button here, since setDetails
	       	    // only shows the button for status 2.
	       	    if (status == 3)
				{
				    //提交任务
   				    ApplicationFacade.getInstance().SendNotification("COMMIT_TASK_DO", m_config.getTask());
	      
				}
				else if(status == 2)
				{
				     //寻路
    				int targetId = AppCC.instance.taskController.getCurShowTargetID(m_config.getTask());
                    TaskTargetConfigData target = ConfigDataManagerCenter.getInstance().getData(54, targetId)as TaskTargetConfigData;
                    
                    // Some target types need the player to be in a gang; without one a prompt is
                    // shown and no path search starts.
                    bool needJudgeGang = TaskTargetConfigData.needJudgeGang(target.getType());
                    if (needJudgeGang)
                    {
                        // A gang id of zero or less is taken as having no gang.
                        int gangId = AppCC.instance.myPlayerController.getRoleData().getGangID();
                        if (gangId <= 0)
                        {
                            AppCC.instance.promptController.showPromptGuideBox(
                                        LanguageConfig.instance.getCommonString(542));
                            return;
                        }
                    }
                    // The path request carries the target's path id.
                    ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH", 
                        PathVO.createVO(target.getPathID(),null));
				}
				
			    return;
       	    }
       	    
			
		}
		
	    /// <summary>
	    /// Double-click and press are no-ops, present only to complete
	    /// IUIButtonWrapperEventListener.
	    /// </summary>
	    public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
            
        }

      
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
            
        }

	}
}
