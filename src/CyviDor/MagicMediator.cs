/*
 * Runs the full-screen magic window as a PureMVC mediator: open requests arrive as notifications
 * that store which magic to select, whether to use locate mode, and which box or NPC is involved,
 * then show the window. When shown, doPrepareWindow resets the view and initData picks the list
 * tab from the selected magic. USE_MAGIC_END turns that stored state into the conjure request,
 * hides the window and sends CLIENT_START_MAGIC. Hiding reports an unfinished box unlock as failed
 * and clears the selection state. Refresh notifications only act while the window is visible, and
 * the guide lookups registered in doInitUIs are unregistered on destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using CD = com.bridano.v2.character;

namespace CyviDor
{
    class MagicMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Set in doInitUIs and set to null in doDestroyWindowInner.
        /// </summary>
        private MagicView m_view;

        /// <summary>
        /// Magic chosen by the latest open request; 0 means none, in which case initData selects
        /// list 1.
        /// </summary>
        public int m_selectMgID;
        /// <summary>
        /// True after OPEN_MAGIC_LOCATE_BY_ID or an OPEN_MAGIC_BY_VO whose value is 0 or less;
        /// other code reads it through isLocateMagic.
        /// </summary>
        public bool m_locateMagic = false;
        /// <summary>
        /// Box being unlocked directly. A nonzero value when the window hides sends
        /// TRY_MAGIC_UNLOCK_BOX_FAILED, so USE_MAGIC_END sets it to 0 before it hides the window
        /// after a cast.
        /// </summary>
        public int m_unlockMagicBoxID;
        /// <summary>
        /// Nonzero when the unlock magic was reached by talking to an NPC; casting mg_unlock then
        /// opens OPEN_MAGIC_BOX_NPC for that NPC instead of sending a conjure request.
        /// </summary>
        public int m_unlockMagicBoxNPCID;
        /// <summary>
        /// Set only by TRY_NPC_TALK_MAGIC and not reset in doHideWindowInner, so it keeps the last
        /// NPC across hides and is also copied into direct box-unlock requests.
        /// </summary>
        public int m_talkNpcID;

        /// <summary>
        /// "MAGIC_MEDIATOR" is the name that the static accessors and the show and hide calls use
        /// to find this mediator.
        /// </summary>
        public MagicMediator()
            : base("MAGIC_MEDIATOR", "MagicPF", CommonEnumDefine.WindowLayerIndex.FullScreen, -1, false)
        {
        }

        protected override bool showPromptIfSystenClosed()
        {
            return true;
        }

        /// <summary>
        /// Links the task wrapper back to this mediator and registers the two guide lookups;
        /// doDestroyWindowInner removes both.
        /// </summary>
        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<MagicView>();
            m_view.m_taskWrapper.m_mediator = this;
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("MAGIC_BY_ID", onGetGuideMagicByID);
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("MAGIC_CHUANSONG_BY_INDEX", onGetMagicChuanSongByIndex);
        }

        /// <summary>
        /// Returns 0 when no mediator with this name is registered.
        /// </summary>
        public static int getTalkNpcID()
        {
            MagicMediator mediator = ApplicationFacade.instance.RetrieveMediator("MAGIC_MEDIATOR") as MagicMediator;
            if (mediator != null)
            {
                return mediator.m_talkNpcID;
            }
            return 0;
        }

        public MagicView getView()
        {
            return m_view;
        }

        /// <summary>
        /// Only the notification names added here reach handleNotificationInner.
        /// </summary>
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.TRY_MAGIC_UNLOCK_BOX);
            listInnerNotifies.Add(ApplicationNotificationCenter.TRY_NPC_TALK_MAGIC);
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_GET_COIN);
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_MAGIC_BY_ID);
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_MAGIC_LOCATE_BY_ID);
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_MAGIC_BY_VO);
            listInnerNotifies.Add(ApplicationNotificationCenter.SET_MAGIC_CHUAN_SONG_DATE);
            listInnerNotifies.Add(ApplicationNotificationCenter.USE_MAGIC_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
            listInnerNotifies.Add(ApplicationNotificationCenter.CD_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.MAGIC_USE_TIMES_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.ROLE_BUFF_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.ROLE_BUFF_DELETE_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.SKIP_DAY_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.END_CD_COUNT_DONW);
        }

        /// <summary>
        /// Returns false when no mediator with this name is registered.
        /// </summary>
        public static bool isLocateMagic()
        {
            MagicMediator mediator = ApplicationFacade.getInstance().RetrieveMediator("MAGIC_MEDIATOR") as MagicMediator;
            if (mediator != null)
            {
                return mediator.m_locateMagic;
            }

            return false;
        }

        /// <summary>
        /// Picks which coin-buying magic to open in locate mode. The normal one is chosen when the
        /// trumpet cooldown is over and uses remain. Otherwise the strong one is chosen if uses
        /// remain under its own limit. Both limits are compared against the use count of
        /// mg_buycoin. Example: buy limit 3, strong limit 5, 3 used, so the normal path has 0 left
        /// and the strong path has 2 left, giving mg_strong_buycoin. With 5 used, mgID stays
        /// mg_buycoin.
        /// </summary>
        private void tryOpenBuyCoin()
        {
            int vipLv = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getVipLevel();
            int level = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getLevel();
            VipConfigData vipData = ConfigDataManagerCenter.getInstance().getData(56, vipLv) as VipConfigData;
            int mgID = MagicConfigData.mg_buycoin;

            int useCount = AppCC.instance.myPlayerController.getMagicUseTime(MagicConfigData.mg_buycoin);
            int maxCount = 0;
            int leftCount = 0;

            int leftCdTime = 0;
            // With no cooldown info, leftCdTime stays 0 and the cooldown counts as over.
            CD.ClientCDInfo info = AppCC.instance.myPlayerController.getCDInfo((int)CD.CDType.TRUMPETCD);
            if (info != null)
            {
                leftCdTime = info.lefttime;
            }

            maxCount = vipData.getBuyCoinCount();
            leftCount = maxCount - useCount;
            if (leftCdTime <= 0 && leftCount > 0)
            {
                mgID = MagicConfigData.mg_buycoin;
            }
            else
            {
                maxCount = vipData.getStrongBuyCoinCount();
                leftCount = maxCount - useCount;
                if (leftCount > 0)
                {
                    mgID = MagicConfigData.mg_strong_buycoin;
                }
            }

            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_MAGIC_LOCATE_BY_ID, mgID);
        }

        /// <summary>
        /// Compares the notification name against each branch in turn, so only the first matching
        /// branch runs.
        /// </summary>
        protected override void handleNotificationInner(INotification notification)
        {
            if (ApplicationNotificationCenter.OPEN_MAGIC_BY_ID == notification.Name)
            {
                // The body is parsed through ToString, so it can be a boxed int or a numeric
                // string. A non-numeric body throws FormatException.
                m_selectMgID = int.Parse(notification.Body.ToString());
                m_locateMagic = false;
                MagicConfigData magicData = CDMC.instance.getData(115, m_selectMgID) as MagicConfigData;
                bool open = AppCC.instance.myPlayerController.isSysOpen(magicData.getSystemID());
                // When the system is closed the window is not shown, but m_selectMgID and
                // m_locateMagic have already been overwritten.
                if (!open)
                {
                    string conditionText = ConfigDataManagerCenter.getOpenConditonStr(magicData.getSystemID());
                    return;
                }

                GameFunction.showMediator("MAGIC_MEDIATOR");
            }
            else if (ApplicationNotificationCenter.OPEN_MAGIC_LOCATE_BY_ID == notification.Name)
            {
                m_selectMgID = int.Parse(notification.Body.ToString());
                m_locateMagic = true;
                MagicConfigData magicData = CDMC.instance.getData(115, m_selectMgID) as MagicConfigData;
                bool open = AppCC.instance.myPlayerController.isSysOpen(magicData.getSystemID());
                if (!open)
                {
                    string conditionText = ConfigDataManagerCenter.getOpenConditonStr(magicData.getSystemID());
                    return;
                }

                GameFunction.showMediator("MAGIC_MEDIATOR");
            }
            else if (ApplicationNotificationCenter.OPEN_GET_COIN == notification.Name)
            {
            }
            else if (ApplicationNotificationCenter.OPEN_MAGIC_BY_VO == notification.Name)
            {
                KeyValueVO keyValue = notification.Body as KeyValueVO;
                m_selectMgID = keyValue.m_key;
                // The value chooses the mode. For example {key 12, value 1} opens magic 12
                // normally, and {key 12, value 0} opens it in locate mode.
                if (keyValue.m_value > 0)
                {
                    m_locateMagic = false;
                }
                else
                {
                    m_locateMagic = true;
                }
                GameFunction.showMediator("MAGIC_MEDIATOR");
            }
            else if (ApplicationNotificationCenter.TRY_MAGIC_UNLOCK_BOX == notification.Name)
            {
                // Direct box unlock: clearing the NPC ID makes USE_MAGIC_END put the box ID into
                // the request instead of opening the NPC box flow. The body is unboxed as int, so
                // any other type throws InvalidCastException.
                m_unlockMagicBoxNPCID = 0;
                m_unlockMagicBoxID = (int)notification.Body;
                m_selectMgID = MagicConfigData.mg_unlock;
                GameFunction.showMediator("MAGIC_MEDIATOR");
            }
            else if (ApplicationNotificationCenter.TRY_NPC_TALK_MAGIC == notification.Name)
            {
                // The key carries the NPC ID and the value carries the magic to select.
                KeyValueVO keyValue = notification.Body as KeyValueVO;
                m_talkNpcID = keyValue.m_key;
                m_selectMgID = keyValue.m_value;
                m_locateMagic = false;

                if (m_selectMgID == MagicConfigData.mg_unlock)
                {
                    m_unlockMagicBoxNPCID = m_talkNpcID;
                }

                GameFunction.showMediator("MAGIC_MEDIATOR");
            }
            else if (ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE == notification.Name)
            {
                // This and the refresh branches below skip work while the window is hidden,
                // because they only update the view.
                if (!isWindowVisibled())
                {
                    return;
                }

                    m_view.m_taskWrapper.updateDetails();

            }
            else if (ApplicationNotificationCenter.SET_MAGIC_CHUAN_SONG_DATE == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                m_view.setChuanSong();
            }
            else if (ApplicationNotificationCenter.SKIP_DAY_NOTI == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.m_taskWrapper.m_detalsWrapper.updateLeftCount();
            }
            else if (ApplicationNotificationCenter.USE_MAGIC_END == notification.Name)
            {
                // While hidden, the cast result is passed on unchanged as USE_MAGIC_END_NOTI, and
                // none of the steps below run.
                if (!isWindowVisibled())
                {
                    sendNotification(ApplicationNotificationCenter.USE_MAGIC_END_NOTI, notification.Body);
                    return;
                }

                com.bridano.v2.character.MessageConjureRequest msg = notification.Body as com.bridano.v2.character.MessageConjureRequest;

                // Casting a magic other than the selected one is refused with common prompt 553
                // when judgeMagicCanUseWithoutSpecify returns true. The window stays open and no
                // request is sent.
                if (m_selectMgID > 0 && m_selectMgID != msg.magicId)
                {
                    MagicConfigData newMagicData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.MAGIC, msg.magicId) as MagicConfigData;
                    bool spe = newMagicData.judgeMagicCanUseWithoutSpecify();
                    if (spe)
                    {
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(553), false);
                        return;
                    }
                }


                // Fills the request parameters by magic type. mg_chuansong and IDs of 0 or less
                // are sent unchanged.
                if (msg.magicId == MagicConfigData.mg_unlock)
                {
                    //宝箱开锁
                    if (m_unlockMagicBoxNPCID != 0)
                    {
                        // NPC box path: the window closes and OPEN_MAGIC_BOX_NPC goes out instead
                        // of CLIENT_START_MAGIC.
                        GameFunction.hideMediator("MAGIC_MEDIATOR");
                        SendNotification(ApplicationNotificationCenter.OPEN_MAGIC_BOX_NPC, m_unlockMagicBoxNPCID);
                        return;
                    }
                    else
                    {
                        // param carries the box ID for a direct unlock.
                        msg.param = m_unlockMagicBoxID;
                        msg.talknpcid = m_talkNpcID;
                    }
                }
                else if (msg.magicId == MagicConfigData.mg_chuansong)
                {
                  
                }
                else if (msg.magicId > 0)
                {
                    //交谈NPC
                    msg.param = m_talkNpcID;
                    // For any other positive magic, both param and talknpcid carry the NPC that
                    // was talked to.
                    msg.talknpcid = m_talkNpcID;
                }

                // Cleared before hiding so that the failure check in doHideWindowInner does not
                // report a box that is now being cast on.
                m_unlockMagicBoxID = 0;
                GameFunction.hideMediator("MAGIC_MEDIATOR");
                // The request is sent only after the window has been hidden.
                SendNotification(ApplicationNotificationCenter.CLIENT_START_MAGIC, msg);
            }
            else if (ApplicationNotificationCenter.CD_INFO_NOTI == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.m_taskWrapper.m_detalsWrapper.updateCdInfo();
            }
            else if (ApplicationNotificationCenter.END_CD_COUNT_DONW == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Only the end of the trumpet cooldown refreshes the notice; other cooldown types
                // are ignored.
                var info = notification.Body as CD.ClientCDInfo;
                if (info.cdtype != (int) CD.CDType.TRUMPETCD)
                {
                    return;
                }
                m_view.m_taskWrapper.updateMagicNotice();
            }
            else if (ApplicationNotificationCenter.MAGIC_USE_TIMES_NOTI == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.m_taskWrapper.m_detalsWrapper.updateLeftCount();
                m_view.m_taskWrapper.updateMagicNotice();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ROLE_BUFF_NOTI) || notification.Name.Equals(ApplicationNotificationCenter.ROLE_BUFF_DELETE_NOTI))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.m_taskWrapper.m_detalsWrapper.updateCdInfo();
            }
        }

        /// <summary>
        /// Resets the view before initData applies the new selection.
        /// </summary>
        protected override void doPrepareWindow()
        {
            m_view.reset();
            initData();
        }

        protected override void doShowWindowInner()
        {
            // A pending NPC box unlock starts guide 2002 first. The direct-unlock guide 2023
            // starts only when task 10002 is accepted and the current scene is 11011.
            if (m_unlockMagicBoxNPCID != 0)
            {
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(2002);
            }
            else if (m_selectMgID == MagicConfigData.mg_unlock
                && m_unlockMagicBoxID != 0)
            {
                if (ApplicationControllerCenter.getInstance().taskController.getTaskState(10002) == TaskController.STATE_ACCEPTED
                    && ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene() == 11011)
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(2023);
                }
            }
        }

        /// <summary>
        /// Refreshes details, then opens the list tab that matches the selected magic's function
        /// type.
        /// </summary>
        protected void initData()
        {
            m_view.m_taskWrapper.updateDetails();
            if (m_selectMgID > 0)
            {
                MagicConfigData magicData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.MAGIC, m_selectMgID) as MagicConfigData;
                m_view.m_taskWrapper.selectToggleMagicList(magicData.getFunType());
            }
            else
            {
                m_view.m_taskWrapper.selectToggleMagicList(1);
            }

        }

        /// <summary>
        /// Paired with removeEvent, so the close button keeps at most this one listener
        /// registration from here.
        /// </summary>
        protected override void addEvent()
        {
            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }

        /// <summary>
        /// Reports a still-pending box as failed before clearing it, then resets the view and every
        /// selection field except m_talkNpcID.
        /// </summary>
        protected override void doHideWindowInner()
        {
            if (m_unlockMagicBoxID > 0)
            {
                sendNotification(ApplicationNotificationCenter.TRY_MAGIC_UNLOCK_BOX_FAILED, m_unlockMagicBoxID);
            }

            m_view.reset();
            m_selectMgID = 0;
            m_locateMagic = false;
            m_unlockMagicBoxID = 0;
            m_unlockMagicBoxNPCID = 0;
            m_view.m_taskWrapper.reset();
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("MAGIC_BY_ID");
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("MAGIC_CHUANSONG_BY_INDEX");
            m_view = null;
        }

        /*IUIButtonWrapperEventListener*/
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Re-enables the teleport send button before closing, so the next open starts with it
            // enabled.
            if (wrapper.Equals(m_view.m_btnClose))
            {
                m_view.m_chuanSongWrapper.m_btnSend.isEnabled = true;
                hideWindow();
            }
        }

        /// <summary>
        /// Required by IUIButtonWrapperEventListener; double clicks are ignored.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        /// <summary>
        /// Required by IUIButtonWrapperEventListener; press state is ignored.
        /// </summary>
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }

        /// <summary>
        /// Guide lookup for "MAGIC_BY_ID": the target name is a magic ID. It returns null for a
        /// non-numeric name or a missing item. Otherwise it reuses or adds a GuideTarget, marks it
        /// as a button and has it follow the item's position.
        /// </summary>
        protected GuideTarget onGetGuideMagicByID(string targetName)
        {
            int id = 0;
            if (int.TryParse(targetName, out id))
            {
                GameObject guideTargetObj = m_view.m_taskWrapper.getMagicItemByID(id);
                if (guideTargetObj != null)
                {
                    GuideTarget target = guideTargetObj.GetComponent<GuideTarget>();
                    if (target == null)
                    {
                        target = guideTargetObj.AddComponent<GuideTarget>();
                    }
                    target.targetType = GuideTarget.TargetType.Button;
                    target.updatePositionAlways = true;
                    return target;
                }
            }

            return null;
        }

        /// <summary>
        /// Same as onGetGuideMagicByID, but the name is an index into the teleport list rather than
        /// a magic ID.
        /// </summary>
        protected GuideTarget onGetMagicChuanSongByIndex(string targetName)
        {
            int index = 0;
            if (int.TryParse(targetName, out index))
            {
                GameObject guideTargetObj = m_view.m_chuanSongWrapper.getMagicItemByIndex(index);
                if (guideTargetObj != null)
                {
                    GuideTarget target = guideTargetObj.GetComponent<GuideTarget>();
                    if (target == null)
                    {
                        target = guideTargetObj.AddComponent<GuideTarget>();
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
