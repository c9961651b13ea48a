/*
 * Detail panel for one gang task. setDetails resets the panel and stores the QuestInfoBase as its
 * own parameter. It then fills the task name, the reward icons from the task's drop list, the gang
 * gold and a star row sized by the business house level. It also fills the current target text.
 * Finally it sets the function button's label, key and enabled state from the quest status. The
 * "accept", "doing" and "finish" keys and the quest id placed on that button are read by the
 * mediator's click handler. The delete button and a confirmed "deltask" prompt both send an
 * abandon notification for the stored quest.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.quest;


namespace CyviDor
{
    class GangTaskDetailsWrapper : UIParamWrapper, IPromptEventListener, IUIButtonWrapperEventListener
    {

        public TextFieldWrapper m_taskNameTxt;
        public TextFieldWrapper m_gangGoldTxt;
        public List<ButtonHookWrapper> m_HeadList;
        public UIImageButtonWrapper m_btnFun;
        public UIImageButtonWrapper m_btnDel;
        public UISpriteWrapper m_killSP;
        public UIWrapper m_starContainer;
        public List<UISpriteWrapper> m_starList;

        /// <summary>
        /// Disposes child wrappers through the shared helper and nulls each field, passing destroy
        /// through.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnDel, false, destroy);
            m_btnDel = null;
            UIWrapperHelper.instance.dispose(m_taskNameTxt, false, destroy);
            m_taskNameTxt = null;
            UIWrapperHelper.instance.dispose(m_killSP, false, destroy);
            m_killSP = null;
            UIWrapperHelper.instance.dispose(m_starContainer, false, destroy);
            m_starContainer = null;
            UIWrapperHelper.instance.dispose(m_starList, false, destroy);
            m_starList = null;
            UIWrapperHelper.instance.dispose(m_HeadList, false, destroy);
            m_HeadList = null;
        }

        /// <summary>
        /// Acts only on Ok with the key "deltask". param must be a non-null string here. The quest
        /// id comes from the panel parameter that setDetails stored.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, System.Object param)
        {
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                string key = param as string;
                if (key.Equals("deltask"))
                {
                    QuestInfoBase info = getParam() as QuestInfoBase;
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ABADON_TASK_DO, info.questid);
                }
            }
        }
        /// <summary>
        /// The delete button sends the abandon notification directly, without a confirmation
        /// prompt. It reads the quest id from the panel's own parameter, not from the button's.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnDel))
            {
                QuestInfoBase info = getParam() as QuestInfoBase;
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ABADON_TASK_DO, info.questid);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }


        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // Only the delete button is listened to here. The function button's listener is added
            // and removed by GangTaskMediator.
            m_btnDel.addListener(this);
        }

        private void resetHook()
        {
            foreach (ButtonHookWrapper hook in m_HeadList)
            {
                hook.reset();
            }
        }

        /// <summary>
        /// Empties the reward hooks and both name texts, and hides the kill sprite, every star and
        /// the delete button. The null check on m_btnDel guards against a call after onDispose has
        /// nulled it.
        /// </summary>
        public void reset()
        {
            resetHook();
            m_taskNameTxt.m_label.text = string.Empty;
            m_taskNameTxt.m_content.text = string.Empty;
            m_killSP.hide();
            foreach (UISpriteWrapper sp in m_starList)
            {
                sp.hide();
            }
            if (m_btnDel != null)
            {
                m_btnDel.hide();
            }
        }

        /// <summary>
        /// Must run after onInitWrapper. Starts from reset so stars, hooks and the delete button
        /// from a previously shown task do not linger.
        /// </summary>
        public void setDetails(QuestInfoBase taskInfo)
        {
            reset();
            setParam(taskInfo);
            // Task config table 53 is keyed by quest id. The same lookup is repeated in the
            // mediator and the view.
            TaskConfigData taskData = ConfigDataManagerCenter.getInstance().getData(53, taskInfo.questid) as TaskConfigData;
            m_taskNameTxt.m_label.text = taskData.getName();
            int gangGold = 0;
            int dropID = taskData.getDropID();
            List<KeyValueVO> dropList = ConsumeUtility.getDropList(dropID);
            int index = 0;
            foreach(KeyValueVO vo in dropList)
            {
                if(index >= m_HeadList.Count)
                {
                    break;
                }
                // Zero-amount drops are skipped without using a hook. Extra drops beyond
                // m_HeadList.Count are dropped silently.
                if(vo.m_value == 0)
                {
                    continue;
                }
                ButtonHookWrapper hook = m_HeadList[index];
                UIUtility.hookLazyObject(vo.m_key, vo.m_value, hook);
                index++;
            }


            int gold = taskData.getGangGold();
            m_gangGoldTxt.m_label.text = gold.ToString();
            // The number of star slots is the first parameter of the business house's current
            // level config. m_starList must hold at least that many sprites.
            int businessLv = AppCC.instance.gangController.getHouseLv(GangHouseConfigData.HOUSE_BUSINESS);
            GangHouseLvConfigData levelData = ConfigDataManagerCenter.getGangHouseConfig(GangHouseConfigData.HOUSE_BUSINESS, businessLv) as GangHouseLvConfigData;
            int total = levelData.getParamFirst();
            int realStar = taskData.getWantedRank();
            // Fills stars up to the task's wanted rank and leaves the rest empty. For example,
            // total 5 and rank 3 give stars 1–3 as "star_5o" and 4–5 as "star_5oEmpty". Slots past
            // total stay hidden from reset.
            for (int i = 0; i < total; i++)
            {
                UISpriteWrapper sp = m_starList[i] as UISpriteWrapper;
                sp.show();
                int starXu = i + 1;
                if(realStar >= starXu)
                {
                    sp.spriteName = "star_5o";
                }else
                {
                    sp.spriteName = "star_5oEmpty";
                }
                

            }
            string otherTip = string.Empty;
            // The current shown target comes from the task controller and is looked up in target
            // table 54. Its text becomes the description line.
            int curTarget = AppCC.instance.taskController.getCurShowTargetID(taskInfo.questid);
            TaskTargetConfigData targetData = ConfigDataManagerCenter.getInstance().getData(54, curTarget) as TaskTargetConfigData;   
            int value = AppCC.instance.taskController.getTargetFinishCount(taskInfo.questid, curTarget);
            m_taskNameTxt.m_content.text = GameFunction.getTargetStr(targetData, taskInfo.questid);
            m_btnFun.setParam(taskInfo.questid);
            // Status codes handled: 6 hides and disables the function button, 1 is accept, 2 is in
            // progress, 3 is finish, and 4 hides the button and shows the kill sprite. reset does
            // not touch m_btnFun, so any other status leaves the button as the previous task set
            // it.
            int status = taskInfo.status;
            if (status == 6)
            {
                m_btnFun.hide();
                m_btnFun.isEnabled = false;
            }
            else if (status == 1)
            {
                m_btnFun.show();
                m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(38);
                m_btnFun.buttonKey = "accept";
                m_btnFun.isEnabled = true;
                int startNpc = taskData.getStartNpc();
                if (startNpc > 0)
                {
                    NPCConfigData npcData = ConfigDataManagerCenter.getInstance().getData(8, startNpc) as NPCConfigData;
                    otherTip = npcData.getNpcName();
                }
            }
            else if (status == 2)
            {
                m_btnFun.show();
                m_btnFun.buttonKey = "doing";
                
                // While in progress, the button is enabled only for target types that need path
                // finding. The mediator then sends TRY_FIND_PATH for that target. Otherwise the
                // button is disabled and shows string 39.
                if (!TaskTargetConfigData.needFindPath(targetData.getType()))
                {
                    m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(39);
                    m_btnFun.isEnabled = false;
                }
                else
                {
                    m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(44);
                    m_btnFun.isEnabled = true;
                }
                otherTip = GameFunction.getTargetStr(targetData, taskInfo.questid, true);
                // The delete button is shown only for in-progress tasks. It receives the
                // TaskConfigData as its parameter, though the click handler reads the quest from
                // the panel instead.
                m_btnDel.show();
                m_btnDel.setParam(taskData);
            }
            else if (status == 3)
            {
                m_btnFun.show();
                m_btnFun.buttonKey = "finish";
                m_btnFun.isEnabled = true;
                // A positive end NPC id is looked up in NPC table 8. Without one, a real sub-task
                // uses common string 444 instead.
                int endNpc = taskData.getEndNpc();
                if (endNpc > 0)
                {
                    NPCConfigData npcData = ConfigDataManagerCenter.getInstance().getData(8, endNpc) as NPCConfigData;
                    otherTip = npcData.getNpcName();
                }
                else if (taskData.isRealSubTask())
                {
                    otherTip = LanguageConfig.instance.getCommonString(444);
                }
                m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(39);
            }
            else if (status == 4)
            {
                // Status 4 hides the function button but still sets its label and disables it, so
                // a later show would not leave it clickable.
                m_btnFun.hide();
                m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(261);
                m_btnFun.isEnabled = false;
                m_killSP.show();
                otherTip = GameFunction.getTargetStr(targetData, taskInfo.questid, true);
            }
        }

    }
}
