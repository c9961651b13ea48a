/*
 * Fills one row of the main-quest list, either from a mail or from an achievement type. setDetails
 * clears the row with reset, stores the VO as its param, then branches on vo.type to setMail or
 * setTask. setMail shows the mail text, a get button tagged with the mail id, and as many
 * attachment icons as there are slots. setTask picks one achievement from the type's list, shows
 * its task text and drop items, and chooses a go-to button, not-finished text, finished sprite or
 * get button from the task status.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.mail;
using com.bridano.v2.def;
using com.bridano.v2.quest;


namespace CyviDor
{
    // 主线任务面板
	internal class AchieveItemWrapper : UIParamWrapper
	{
    	     
        public UISpriteWrapper m_bgSP;   // 道具框架背景
	    public TextFieldWrapper m_nameTxt;
	    public UIImageButtonWrapper m_btnGet;
		public TextFieldWrapper m_notFinshTxt;
		public UISpriteWrapper m_finshiSP;
		public UIWrapper m_awardCon;
	    /// <summary>
	    /// Award icon slots; their count caps how many attachments or drop items a row can show.
	    /// </summary>
	    public List<ButtonHookWrapper> m_HeadList;
	    public UIImageButtonWrapper m_btnGoTo;
	    
 		public AchieveItemWrapper()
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
		UIWrapperHelper.instance.dispose(m_btnGoTo, false, destroy, true);
  		m_btnGoTo = null;

		UIWrapperHelper.instance.dispose(m_bgSP, false, destroy, true);
  		m_bgSP = null;
 
		UIWrapperHelper.instance.dispose(m_finshiSP, false, destroy, true);
  		m_finshiSP = null;
 
		UIWrapperHelper.instance.dispose(m_notFinshTxt, false, destroy, true);
  		m_notFinshTxt = null;
 
		UIWrapperHelper.instance.dispose(m_btnGet, false, destroy, true);
  		m_btnGet = null;
 
		UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy, true);
  		m_nameTxt = null;
  
		UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_HeadList, false, destroy, true);
  		m_HeadList = null;
  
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

		}
	    /// <summary>
	    /// Hides both buttons, the state markers and the award container, and resets every icon
	    /// slot; the name text is left to be overwritten by setMail or setTask.
	    /// </summary>
	    public void reset()
	    {
	        m_btnGet.hide();
			m_btnGoTo.hide();
			m_finshiSP.hide();
			m_notFinshTxt.hide();
			m_awardCon.hide();
			foreach (ButtonHookWrapper headHook in m_HeadList)
			{
			    headHook.reset();
 			}
	    }
	    
	    private void setMail(ClientMailInfo mail)
	    {
	        m_nameTxt.m_label.text = mail.title;
	        m_nameTxt.m_content.text = mail.content;
	        m_nameTxt.m_SP.snap();
	        m_btnGet.show();
	        // The button carries the mail id, and its image label's param marks that id as a mail
	        // id, matching the TASK marker set in setTask.
	        m_btnGet.setParam(mail.mailid);
	        m_btnGet.m_imageLabel.setParam(AchieveVO.MAIL);
	        // With no attachments the award container stays hidden, as reset() left it.
	        if (mail.vkv.Count == 0) // 如果没有掉落
	        {
	            return;
	        }
	         m_awardCon.show();

            int i = 0;
            foreach (ProtoKeyValue pkv in mail.vkv)
            {
                // Attachments beyond the available icon slots are silently dropped.
                if (i >= m_HeadList.Count)
                    break;
                ButtonHookWrapper wrapper = m_HeadList[i];
                // The attachment value is turned into text through StringUtils.combine before
                // hooking the icon.
                UIUtility.hookLazyObjectWithWords(pkv.key, StringUtils.combine(string.Empty, pkv.value),wrapper);
                i++;

            }
	    }
	    
	    /// <summary>
	    /// Chooses which achievement of the type to show: the first in progress (status 3), else
	    /// the first not yet taken, else the highest id. Example: ids 101, 102, 103 with statuses
	    /// 4, 3, 1 give 102; statuses 4, 4, 2 give 103; all 4 give 103.
	    /// </summary>
	    private void setTask(AchieveTypeConfigData config)
	    {
	        TaskConfigData task = null;
	        QuestInfoBase taskInfo = null;
	        // 我们只显示可接取，接取任务，和已完成的
	        // 先从所有成就验证，当前验证成就有几个可接取,进行中的或者一个都没有被激活的
	        int inOperate = 0;  // 有没有一个已经被激活进行中的
	        // Zero means none found yet, so these trackers rely on achievement ids being positive.
	        int atLagOne = 0; // 成就配置第一个
	        int theLast = 0;	// 最后一个成就
	        for (int i = 0; i < config.getAchieveIDs().Count; i++)
	        {
	            int achieveId = config.getAchieveIDs()[i];
	            AchieveConfigData achieveConfig = CDMC.instance.getData(252, achieveId) as AchieveConfigData;
	            if (achieveConfig == null)
	            {
	                // Ids without an achievement config are skipped and never chosen.
	                continue;
	            }
	            int taskId = achieveConfig.getTaskID();
	            taskInfo = AppCC.instance.taskController.getTask(taskId);
	            bool isFirst = false;
	            // Status 1 or 2, or no quest info at all, counts as not yet taken.
	            if (taskInfo == null || taskInfo.status == 2 || taskInfo.status == 1) // 未领取和可接取的没领取
	            {
	                isFirst = true;
	            }
	            // 1没领取（默认第一个没领取的），3已经被激活，2没有被激活（默认第一个好了）
	            // 进行中的
	            if (isFirst && atLagOne == 0) // 第一个没领取
	            {
	                atLagOne = achieveId;
	            }
	            // Only the first in-progress achievement is kept; later ones are ignored.
	            if ((taskInfo !=null ) && (taskInfo.status == 3 && inOperate == 0) ) // 如果找到一个已经被激活
	            {
	                inOperate = achieveId;
	            }

	            // theLast is the highest id, not the last in config order.
	            if (achieveId > theLast)
	            {
	                theLast = achieveId;
	            }
	        }
	        
	        // With an empty or fully skipped id list, result stays 0, and the lookup below fails
	        // and logs an error.
	        int result = 0;
	        if (inOperate > 0)
	        {
	            result = inOperate;
	        }
            else if (atLagOne > 0)
            {
                result = atLagOne;
            }
            else
            {
                result = theLast;
            }
	        
	        AchieveConfigData achieve = CDMC.instance.getData(252, result) as AchieveConfigData;
	        if (achieve == null)
	        {
				UnityEngine.Debug.LogError("AchieveTypeConfigData wrong:"+config.getId());
				// On this path the row keeps the state reset left it in.
				return;
	        }
	        task = CDMC.instance.getData(53, achieve.getTaskID()) as TaskConfigData;
	        m_nameTxt.m_label.text = task.getName();
	        m_nameTxt.m_content.text = task.getDesc();
	        
	        // 这里显示掉落物品
	        int dropId = task.getDropID();
	        List<KeyValueVO> dropList = ConsumeUtility.getDropList(dropId);
	        int j = 0;
	        foreach(KeyValueVO pkv in dropList)
	        {
	            // Drop items beyond the icon slots are dropped; unlike setMail, each used slot is
	            // shown explicitly here.
	            if (j >= m_HeadList.Count)
	                break;
	            ButtonHookWrapper wrapper = m_HeadList[j];
                UIUtility.hookLazyObject(pkv.m_key, pkv.m_value, wrapper);
                wrapper.show();
                j++;
	        }
	        // The award container is shown only when the drop list is not empty.
	        if(dropList.Count > 0)
	        {
	            m_awardCon.show();
	        }
	        
	         m_btnGoTo.hide();
	        // The quest info is fetched again because the loop variable holds the last task
	        // iterated, not the chosen one.
	        taskInfo = AppCC.instance.taskController.getTask(task.getId());
	        if (taskInfo == null || taskInfo.status == 2 || taskInfo.status == 1) // 未领取和可接取的没领取
	        {
	            // Only the first target is read, since a main quest has a single target.
	            int curTargetId = task.getTargetList()[0];
    			TaskTargetConfigData curTargetConfig = CDMC.instance.
                    getData(54, curTargetId) as TaskTargetConfigData;
                // 主线任务只有一个目标
	            int target = curTargetConfig.getPathID();
	            // A positive path id shows the go-to button carrying that path id; otherwise the
	            // not-finished text is shown.
	            if(target > 0) // 如果包含路径信息，加上寻径按钮
    			{
    			    m_btnGoTo.show();
        			m_btnGoTo.setParam(target);
        			m_notFinshTxt.hide();
    			}
    			else
    			{
    			    m_btnGoTo.hide();
    			    m_notFinshTxt.show();
    			}
	        }
	        else if (taskInfo.status == 4) // 已经提交
	        {
	            m_finshiSP.show();
	        }
	        else if (taskInfo.status == 3) // 进行中的话显示提前领取按钮
	        {
                m_btnGet.show();
				// The get button carries the task id, and the TASK marker tells it apart from a
				// mail id.
				m_btnGet.setParam(task.getId());
				m_btnGet.m_imageLabel.setParam(AchieveVO.TASK);
	        }
	    }
	    
	    /// <summary>
	    /// A VO whose type is neither MAIL nor TASK leaves the row in its reset state.
	    /// </summary>
	    public void setDetails(AchieveVO vo)
	    {
            reset();
			// reset() runs first because pooled items are reused and would otherwise keep the
			// previous entry's buttons.
			base.setParam(vo);
	        if (vo.type == AchieveVO.MAIL)
			{
			    setMail(vo.mail);
			}
			else if(vo.type == AchieveVO.TASK)
			{
			    setTask(vo.achieveTypeConfig);
			}
	        
	    }
	    
	    
    }
}
