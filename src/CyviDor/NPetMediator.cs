/*
 * Mediator for the full-screen pet window: it owns the NPetView, routes game notifications to it,
 * and handles closing, guide lookups and release of the avatar texture. Most notifications are
 * ignored while the window is hidden, but a follow-pet change still updates the player controller
 * and SET_FOLLOW_PET is handled either way. Attribute gains from ROLE_ATTR_CHANGE are buffered,
 * the power part in m_addPower and the rest in m_attrvoList, and playPowerNum shows them either at
 * once or after the enhance or rank-up animation completes. An OPEN_NPET body is held in
 * m_selectUID until doPrepareWindow passes it to the view and clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using com.bridano.v2.item;

namespace CyviDor
{
    class NPetMediator : BaseFullScreenApplicationViewMediator, IPromptEventListener, IUIButtonWrapperEventListener
    {
        NPetView m_view;
        /// <summary>
        /// Award message read by showAward; while it is null nothing is shown.
        /// </summary>
        MessageAwardDropNoti m_msg;

        /// <summary>
        /// Non-power attribute changes from the latest ROLE_ATTR_CHANGE, shown as floating prompts
        /// by playPowerNum.
        /// </summary>
        List<KeyValueVO> m_attrvoList;
        /// <summary>
        /// Power gain waiting to be shown; playPowerNum sets it back to 0 so each gain is announced
        /// once.
        /// </summary>
        int m_addPower;

        public NPetMediator()
            : base("NPET_MEDIATOR", "NPetPF", CommonEnumDefine.WindowLayerIndex.FullScreen, 148) { }
        /// <summary>
        /// Pet uid to select on the next open; set by OPEN_NPET, then used and cleared in
        /// doPrepareWindow.
        /// </summary>
        string m_selectUID = string.Empty;
        protected override bool showPromptIfSystenClosed()
        {
            return true;
        }
        public NPetView getNpetVie()
        {
            return m_view;
        }
        protected override void doInitUIs(GameObject view)
        {
            m_attrvoList = new List<KeyValueVO>();
            m_view = view.GetComponent<NPetView>();
            // Guide handlers are registered when the UI is built and unregistered in
            // doDestroyWindowInner; NPET_BY_INDEX resolves by item id and NPET_BY_INDEX_POS by
            // list index.
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("NPET_BY_QUALITY", onGetGuideNPetByQuality);
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("NPET_BY_INDEX", onGetGuideNPetByItemID);
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("NPET_BY_INDEX_POS", onGetGuideNPetByIndex);
        }
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("PET_INFO_CHANCE_NOTI");
            listInnerNotifies.Add("FOLLOW_PET_CHANCE_NOTI");
            listInnerNotifies.Add("EQUIP_PET_CHANCE_NOTI");
            listInnerNotifies.Add("ADD_PET_SHIT");
            listInnerNotifies.Add("REMOVE_PET_SHIT");
            listInnerNotifies.Add("OPEN_NPET");
            listInnerNotifies.Add("HIDE_PET_TIPS");
            listInnerNotifies.Add("ITEM_CHANGE_SHOW_NOTI");
            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
            listInnerNotifies.Add("ENHANCE_PET_END");
            listInnerNotifies.Add("RANK_UP_PET_END");
            listInnerNotifies.Add("EHANCE_PET_ANI_COMPLETE");
            listInnerNotifies.Add("RANK_PET_ANI_COMPLETE");
            listInnerNotifies.Add("ON_SELECT_PET");
            listInnerNotifies.Add("SET_FOLLOW_PET");
            listInnerNotifies.Add("ROLE_ATTR_CHANGE");
            listInnerNotifies.Add("RANK_UP_PET_DO");
        }
        public List<string> getEnhanceShitList()
        {
            return m_view.m_enhanceWrapper.getShitIDList();
        }
        private void playPowerNum()
        {
            // With no power change nothing is shown, including any buffered non-power attributes.
            if (m_addPower == 0)
            {
                return;
            }
            SendNotification("ADD_PK_POWER", m_addPower);
            AppCC.instance.promptController.showAttrArtPromptFloatUpBox(m_attrvoList, PromptDefine.AudioStyle.Item);
            // Clearing stops a second completion notification from replaying the same gain.
            m_addPower = 0;
        }
        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_NPET"))
            {
                // The uid is only stored here; the window then opens by name and doPrepareWindow
                // applies it.
                m_selectUID = (string)notification.Body;
                GameFunction.showMediator("NPET_MEDIATOR");

            }
            else if (notification.Name.Equals("ROLE_ATTR_CHANGE"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Each change replaces the attribute buffer rather than adding to it, while
                // m_addPower is overwritten only when the power key is present, so an earlier
                // unplayed gain stays.
                m_attrvoList.Clear();
                List<KeyValueVO> kvList = (List<KeyValueVO>)notification.Body;
                foreach (KeyValueVO kv in kvList)
                {
                    if (kv.m_key == UserInfoProxy.POWER_KEY)
                    {
                        m_addPower = kv.m_value;
                    }
                    else
                    {
                        m_attrvoList.Add(kv);
                    }
                }
                //只有升阶的时候，需要在动画播放后录入，其他都在变化的时候立刻录入
                if (m_view.m_detailsWrapper.visible)
                {
                    playPowerNum();
                }
            }
            else if (notification.Name.Equals("ON_SELECT_PET"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                //升阶开关始终是开的
                if (m_view.m_enhanceWrapper.visible)
                {
                    ClientItem param =(ClientItem) notification.Body;
                    m_view.m_enhanceWrapper.addOrRemoveShit(param.item_id);
                    //添加或删除完了
                    SendNotification("ADD_OR_REMOVE_PET_SHIT_FINISH");
                }
            }
            else if (notification.Name.Equals("PET_INFO_CHANCE_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.judgeCanComposeTap();
                // Show type 1 gets a full refresh; other modes only get judgeCanComposeTap.
                if (m_view.getCurShowType() == 1)
                {
                    m_view.updateWrapper();
                }
            }
            else if (notification.Name.Equals("RANK_UP_PET_DO"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Also sent by NPetRankUpWrapper when its rank-up button is pressed; here it
                // starts the rank star animation on the details panel.
                m_view.m_detailsWrapper.playRankStarAnimation();
            }
            else if (notification.Name.Equals("ENHANCE_PET_END"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.m_enhanceWrapper.onEnhanceUpNoti();
            }
            else if (notification.Name.Equals("RANK_UP_PET_END"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                UITweenerWrapperManager.instance.playTweenerQueueDX("NPetPF", 7);
            }
            else if (notification.Name.Equals("FOLLOW_PET_CHANCE_NOTI"))
            {
                // Runs before the visibility check so the follow pet changes even while this
                // window is closed; only the view refresh needs it open.
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().changeFollowPet();
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.updateFollowState();
            }
            else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                BuyAttrMediator bam = ApplicationFacade.getInstance().RetrieveMediator("BUY_ATTR_MEDIATOR") as BuyAttrMediator;
                // Also returns unless the BUY_ATTR_MEDIATOR window is visible, so this refresh
                // runs only while both windows are shown.
                if (!bam.isWindowVisibled())
                {
                    return;
                }
                m_view.judgeCanComposeTap();
                // With the enhance panel open only its exp info is refreshed; otherwise the whole
                // view is.
                if (m_view.m_enhanceWrapper.visible)
                {
                    //这里有进阶的数目变了,更新数目
                    m_view.m_enhanceWrapper.updateEnhanceExpInfo();
                }
                else
                {
                    m_view.updateWrapper();
                }
            }
            else if (notification.Name.Equals("EHANCE_PET_ANI_COMPLETE") || notification.Name.Equals("RANK_PET_ANI_COMPLETE"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Refreshes the view first, then shows the power and attribute gains buffered by
                // ROLE_ATTR_CHANGE.
                m_view.updateWrapper();
                playPowerNum();
            }
            else if (notification.Name.Equals("EQUIP_PET_CHANCE_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                //改变了穿戴的状态
                m_view.updateWrapper();
            }
            else if (notification.Name.Equals("ADD_PET_SHIT"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                string curuid = (string)notification.Body;
                // Materials are added or removed only in show type 2.
                if (m_view.getCurShowType() == 2)
                {
                    m_view.m_enhanceWrapper.addShit(curuid);
                }
            }
            else if (notification.Name.Equals("REMOVE_PET_SHIT"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                string curuid = (string)notification.Body;
                if (m_view.getCurShowType() == 2)
                {
                    m_view.m_enhanceWrapper.removeShit(curuid);
                }
            }
            else if (notification.Name.Equals("ITEM_CHANGE_SHOW_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

            }
            else if (notification.Name.Equals("SET_FOLLOW_PET"))
            {
                // No visibility check, so this can set the follow pet with the window closed. A
                // body of 0 picks the first pet of getPetSortList(1); any other value picks the
                // first owned pet with that base id; with no pets nothing is sent.
                int baseid = (int)notification.Body;
                if (baseid == 0)
                {
                    List<ClientItem> pets = AppCC.instance.itemController.getPetSortList(1);
                    if (pets.Count == 0)
                    {
                        return;
                    }
                    ApplicationFacade.getInstance().SendNotification("FOLLOW_PET_DO", pets[0].item_id);

                }
                else
                {
                    List<ClientItem> pets = AppCC.instance.itemController.getItemListBy(kPackageType.kPackageType_Pet, baseid);
                    if (pets.Count == 0)
                    {
                        return;
                    }
                    ApplicationFacade.getInstance().SendNotification("FOLLOW_PET_DO", pets[0].item_id);
                }
            }
        }
        void showAward()
        {
            if (m_msg == null)
            {
                return;
            }
            EffectMediator.showAwardCommonTips(m_msg.awards);
        }
        protected override void doPrepareWindow()
        {
            // Order matters: the view is reset with the pending uid before the pet list is filled,
            // and the uid is cleared afterwards so a later open without OPEN_NPET does not reuse
            // it.
            m_view.reset(m_selectUID);
            initData();
            m_selectUID = string.Empty;
        }
        protected override void doShowWindowInner()
        {
          
            // Re-enables the close button that onUIButtonWrapperClick disables when closing.
            m_view.m_btnClose.isCollideEnabled = true;
        }
        protected void initData()
        {
            m_view.setPetList();
            m_view.judgeCanComposeTap();
        }
        protected override void addEvent()
        {
            m_view.m_btnClose.addListener(this);
        }
        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }
        protected override void doHideWindowInner()
        {
            // The avatar render texture is released on each hide and again on destroy.
            releaseAvatars();
        }
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();

            // Must run before m_view is set to null, since releaseAvatars does nothing without a
            // view.
            releaseAvatars();

            m_msg = null;
            m_view = null;
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("NPET_BY_QUALITY");
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("NPET_BY_INDEX");
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("NPET_BY_INDEX_POS");
        }

        protected void releaseAvatars()
        {
            if (m_view != null)
            {
                //这里要释放2D资源
                int modelID = (int)m_view.m_petAvatar.getParam();
                if (modelID > 0)
                {
                    ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByModelID(modelID, m_view.m_petAvatar, true);
                }
            }
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            //点击关闭按钮
            if (wrapper.Equals(m_view.m_btnClose))
            {
                // Collisions are turned off so repeated clicks can't start another hide;
                // doShowWindowInner turns them back on.
                m_view.m_btnClose.isCollideEnabled = false;
                hideWindow(false);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) { }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) { }

        #region IPromptEventListener Members

        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            string key = (string)param;
            if (key.Equals("jinjie-big"))
            {
                
            }
        }

        #endregion

        public override void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            base.onUITweenerWrapperQueueComplete(player, param);
        }
        /// <summary>
        /// Each guide handler parses targetName as an integer, finds the matching pet item in the
        /// view and returns its GuideTarget, adding one if absent, set as a button whose position
        /// is tracked continuously; a non-numeric name or no match gives null. This one looks up by
        /// quality, e.g. "3" asks the view for an item of quality 3.
        /// </summary>
        protected GuideTarget onGetGuideNPetByQuality(string targetName)
        {
            int qulityid = 0;
            if (int.TryParse(targetName, out qulityid))
            {
                GameObject go = m_view.getNPetItemByQuality(qulityid);
                if (go != null)
                {
                    GuideTarget target = go.GetComponent<GuideTarget>();
                    if (target == null)
                    {
                        target = go.AddComponent<GuideTarget>();
                    }
                    target.targetType = GuideTarget.TargetType.Button;
                    target.updatePositionAlways = true;
                    return target;
                }
            }
            return null;
        }
        /// <summary>
        /// Same pattern, with the number used as an index into the view's pet items.
        /// </summary>
        protected GuideTarget onGetGuideNPetByIndex(string targetName)
        {
            int index = 0;
            if (int.TryParse(targetName, out index))
            {
                GameObject go = m_view.getNPetItemByIndex(index);
                if (go != null)
                {
                    GuideTarget target = go.GetComponent<GuideTarget>();
                    if (target == null)
                    {
                        target = go.AddComponent<GuideTarget>();
                    }
                    target.targetType = GuideTarget.TargetType.Button;
                    target.updatePositionAlways = true;
                    return target;
                }
            }
            return null;
        }
        /// <summary>
        /// Same pattern, with the number resolved as an item id.
        /// </summary>
        protected GuideTarget onGetGuideNPetByItemID(string targetName)
        {
            int itemid = 0;
            if (int.TryParse(targetName, out itemid))
            {
                GameObject go = m_view.getNPetItemByItemID(itemid);
                if (go != null)
                {
                    GuideTarget target = go.GetComponent<GuideTarget>();
                    if (target == null)
                    {
                        target = go.AddComponent<GuideTarget>();
                    }
                    target.targetType = GuideTarget.TargetType.Button;
                    target.updatePositionAlways = true;
                    return target;
                }
            }
            return null;
        }
    }
}
