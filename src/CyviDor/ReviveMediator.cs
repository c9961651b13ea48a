/*
 * Runs the revive popup shown inside a copy, where the player picks one attribute buff and revives
 * by paying or by using a daily free revive. The attribute IDs and icon names are static lists
 * shared by all instances, read once from const config 99 and dropped on `RESET_GAME_NOTI` so the
 * next `doInitUIs` reloads them. `doInitUIs` binds each toggle child to an attribute ID.
 * `doPrepareWindow` fills `m_attrValues` per child from the revive attribute table row matching
 * the copy level, and sets up the cost display or the free button. A revive click locks the view
 * and sends `SINGLE_COPY_REVIVE_DO`. The later `SINGLE_COPY_REVIVE_END` either applies the buff
 * and closes the window, or unlocks it for another try.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;

using com.bridano.v2.enm;
using UnityEngine;

namespace CyviDor
{
    public class ReviveMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private ReviveView m_view;
        /// <summary>
        /// Parallel to `reviveAttrIDs`: the icon at index i belongs to the ID at index i.
        /// </summary>
        public static List<string> reviveAttrIcons;
        #region logic

        /// <summary>
        /// Holds one value per toggle child, in child order, rebuilt on every prepare and read back
        /// by selected index when the revive succeeds.
        /// </summary>
        private List<int> m_attrValues = new List<int>();

        public ReviveMediator()
            : base("REVIVE_MEDIATOR", "RevivePF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null, 0, 0, false, false, true)
        {

        }

        //属性复活ID列表
        public static List<int> reviveAttrIDs = null;

        /// <summary>
        /// Finds the ID's index and returns the icon at that index, for example IDs [5, 7] with
        /// icons ["12", "13"] and attrID 7 gives "13". It returns an empty string when the lists
        /// are not loaded or the ID is absent.
        /// </summary>
        public static string getReviveAttrIcon(int attrID)
        {
            if (reviveAttrIDs != null)
            {
                int index = reviveAttrIDs.IndexOf(attrID);
                if (index != -1)
                {
                    return reviveAttrIcons[index];
                }
            }
            return string.Empty;
        }
        #endregion
        #region view

        protected override void doInitUIs(GameObject view)
        {
            base.doInitUIs(view);

            // This must run before the loop below, which reads both static lists.
            initReviveAttrs();

            m_view = view.GetComponent<ReviveView>();
            //! 获得buff图标
            string strBuffIconPath = ResourcePath.BUFF_ICON_ATLAS;
            UIAtlas buffIconAtlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, strBuffIconPath, strBuffIconPath);

            UIToggleButtonWrapper attrBtn = null;
            // Child i gets icon i and, as its parameter, attribute ID i; `doPrepareWindow` and the
            // revive handler later read that parameter back. Children that are not toggle wrappers
            // are skipped.
            for (int i = 0, n = reviveAttrIDs.Count; i < n; ++i)
            {
                attrBtn = m_view.attrGroup.getChildWrapperByIndex(i) as UIToggleButtonWrapper;
                if (attrBtn != null)
                {
                    attrBtn.icon.atlas = buffIconAtlas;
                    attrBtn.icon.spriteName = reviveAttrIcons[i];
                    attrBtn.setParam(reviveAttrIDs[i]);
                }
            }
        }

        /// <summary>
        /// 抽取数据
        /// </summary>
        protected void initReviveAttrs()
        {
            // Once the lists exist they are never reloaded until `RESET_GAME_NOTI` sets them to
            // null. Because both lists are created before the config is read, a missing or empty
            // config leaves them empty but non-null, and it is not retried.
            if (reviveAttrIDs != null)
            {
                return;
            }

            reviveAttrIDs = new List<int>();

            //! 获得复活的属性数据
            reviveAttrIcons = new List<string>();

            ConstConfigData reviveAttrsData = ConfigDataManagerCenter.getConstConfig(99);
            if (reviveAttrsData == null)
            {
                return;
            }

            List<int> reviveAttrs = reviveAttrsData.getValueList();

            if (reviveAttrs == null || reviveAttrs.Count <= 0)
            {
                return;
            }

            // Entries come in pairs, an ID followed by its icon number turned into a sprite name.
            // For example [3, 101, 4, 102, 5] gives IDs [3, 4, 5] and icons ["101", "102", ""]; an
            // odd trailing ID gets an empty icon so both lists keep the same length.
            for (int i = 0, n = reviveAttrs.Count; i < n; i += 2)
            {
                reviveAttrIDs.Add(reviveAttrs[i]);
                if (i + 1 < n)
                {
                    reviveAttrIcons.Add(reviveAttrs[i + 1].ToString());
                }
                else
                {
                    reviveAttrIcons.Add(string.Empty);
                }
            }
        }

        /// <summary>
        /// Only the three buttons are listened to; toggle selection is read on demand rather than
        /// through events, and `removeEvent` mirrors this set exactly.
        /// </summary>
        protected override void addEvent()
        {
            base.addEvent();

            m_view.returnButton.addListener(this);
            m_view.reviveButton.addListener(this);
            m_view.reviveFreeButton.addListener(this);
        }

        protected override void removeEvent()
        {
            base.removeEvent();

            m_view.returnButton.removeListener(this);
            m_view.reviveButton.removeListener(this);
            m_view.reviveFreeButton.removeListener(this);
        }
        #endregion
        #region window

        protected override void doPrepareWindow()
        {
            base.doPrepareWindow();
            // Cleared first because the loop below appends once per child; without this the list
            // would grow on each prepare and indices would no longer match children.
            m_attrValues.Clear();
            //! 默认从中选中一个
            int selectIndex = UtilityFunction.rangeInt(0, m_view.attrGroup.getChildrenCount() - 1);
            m_view.attrGroup.selectChildWrapperByIndex(selectIndex);

            KeyValuePair reviveCost = null;


            //! 当前副本等级
            int copyLv = 0;

            //! 获得复活消耗
            CopyFightConfigData copyFightData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.TableFileEnum.COPY_FIGHT_TABLE, ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType()) as CopyFightConfigData;
            // The cost comes from the copy-fight table keyed by the current copy type, while the
            // level below comes from the copy table keyed by the copy ID. Either can be missing,
            // leaving the cost null or the level 0.
            if (copyFightData != null)
            {
                reviveCost = copyFightData.getReviveConsume();
            }

            CopyConfigData copyData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.TableFileEnum.COPY_TABLE, ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyID()) as CopyConfigData;
            if (copyData != null)
            {
                copyLv = copyData.getCopyLevel();
            }

            ReviveAttrConfigData reviveAttrConfigData = null;
            // With level 0 the search is skipped and every attribute value stays 0. Otherwise the
            // first row whose level range contains the copy level is used, in dictionary
            // enumeration order if ranges overlap.
            if (copyLv > 0)
            {
                Dictionary<int, BaseConfigData> reviveAttrDataMap = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataManagerCenter.TableFileEnum.REVIVE_ATTR_TABLE);

                ReviveAttrConfigData testData = null;

                foreach (KeyValuePair<int, BaseConfigData> keyData in reviveAttrDataMap)
                {
                    testData = keyData.Value as ReviveAttrConfigData;
                    if (testData == null)
                    {
                        continue;
                    }

                    //! 获取等级
                    if (testData.isInLvRange(copyLv))
                    {
                        reviveAttrConfigData = testData;
                        break;
                    }
                }
            }


            //! 刷新属性名
            int reviveAttrId = 0;
            int reviveAttrIndex = 0;
            int reviveAttrValue = 0;
            UIToggleButtonWrapper tempBtn = null;
            // The label shows the value scaled down by 10000 and then times 100, truncated; for
            // example 1250 gives 12.5 and shows 12.
            for (int i = 0, n = m_view.attrGroup.getChildrenCount(); i < n; ++i)
            {
                reviveAttrValue = 0;

                tempBtn = m_view.attrGroup.getChildWrapperByIndex(i) as UIToggleButtonWrapper;
                if (tempBtn != null)
                {
                    reviveAttrId = tempBtn.getParamInt();
                    reviveAttrIndex = reviveAttrIDs.IndexOf(reviveAttrId);


                    if (reviveAttrConfigData != null)
                    {
                        reviveAttrValue = reviveAttrConfigData.getAttrValueByID(reviveAttrId);
                    }

                    tempBtn.label.setText(ConfigDataManagerCenter.getPKAttriValueStrPecentBy(reviveAttrId, (int)(((float)reviveAttrValue / ((float)10000)) * 100)));
                }

                // A value is added even for non-toggle children (as 0), so `m_attrValues[i]`
                // always lines up with child index i and with `getSelectedIndex`.
                m_attrValues.Add(reviveAttrValue);
            }

            // In `ANNIHILATION` copies the free revives left are the total minus those done,
            // floored at 0. When any remain the free button replaces the paid one; other copy
            // types hide the free label and button and always show the paid button.
            if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType() == CopyTypeEnum.ANNIHILATION)
            {
                int timesLeft = 0;
                LimitInfo limitInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_WeaponCopyFreeReviveCount);
                if (limitInfo != null)
                    timesLeft = limitInfo.totleCount - limitInfo.doneCount;
                if (timesLeft < 0)
                    timesLeft = 0;
                m_view.freeTimesLabel.setText(LanguageConfig.instance.getCommonString(2002, timesLeft.ToString()));
                m_view.freeTimesLabel.show();

                if (timesLeft > 0)
                {
                    m_view.reviveButton.hide();
                    m_view.reviveFreeButton.show();
                }
                else
                {
                    m_view.reviveFreeButton.hide();
                    m_view.reviveButton.show();
                }
            }
            else
            {
                m_view.freeTimesLabel.hide();
                m_view.reviveFreeButton.hide();
                m_view.reviveButton.show();
            }

            if (reviveCost != null)
            {
                m_view.reviveCostIcon.spriteName = StringUtils.combine("attr", reviveCost.key);
                // The cost grows with revives already made: the base value times (revive count +
                // 1), so a base of 20 after 2 revives shows x60. The same formula is used by the
                // affordability check on click.
                int costNum = reviveCost.value * (ApplicationControllerCenter.getInstance().battleApplicationController().getReviveCount() + 1);
                m_view.reviveCostLabel.setText(StringUtils.combine("x", costNum));
            }
            else
            {
                m_view.reviveCostIcon.spriteName = string.Empty;
                m_view.reviveCostLabel.clearText();
            }
        }

        protected override void doShowWindowInner()
        {
            base.doShowWindowInner();



        }

        protected override void doHideWindowInner()
        {
            base.doHideWindowInner();
            // Unlocking on hide keeps the window from reopening with its controls still disabled
            // after a pending revive request.
            unlockView();
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            m_view = null;
        }
        #endregion
        #region other

        /// <summary>
        /// Disables the return collider, both revive buttons and every toggle collider while a
        /// revive request is pending. `unlockView` restores exactly the same set.
        /// </summary>
        protected void lockView()
        {
            m_view.returnButton.isCollideEnabled = false;
            m_view.reviveButton.isEnabled = false;
            m_view.reviveFreeButton.isEnabled = false;
            UIToggleButtonWrapper attrBtn = null;
            for (int i = 0, n = m_view.attrGroup.getChildrenCount(); i < n; ++i)
            {
                attrBtn = m_view.attrGroup.getChildWrapperByIndex(i) as UIToggleButtonWrapper;
                if (attrBtn != null)
                {
                    attrBtn.isCollideEnabled = false;
                }
            }
        }

        protected void unlockView()
        {
            m_view.returnButton.isCollideEnabled = true;
            m_view.reviveButton.isEnabled = true;
            m_view.reviveFreeButton.isEnabled = true;
            UIToggleButtonWrapper attrBtn = null;
            for (int i = 0, n = m_view.attrGroup.getChildrenCount(); i < n; ++i)
            {
                attrBtn = m_view.attrGroup.getChildWrapperByIndex(i) as UIToggleButtonWrapper;
                if (attrBtn != null)
                {
                    attrBtn.isCollideEnabled = true;
                }
            }
        }

        #endregion
        #region notify

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.RESET_GAME_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.SINGLE_COPY_REVIVE_END);
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.RESET_GAME_NOTI))
            {
                // Nulling both lists makes the guard in `initReviveAttrs` pass, so the next
                // `doInitUIs` rereads config 99.
                reviveAttrIDs = null;
                reviveAttrIcons = null;
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SINGLE_COPY_REVIVE_END))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                // The body is unboxed to bool; true means the revive went through and false means
                // it failed.
                bool isReviveEnabled = (bool)notification.Body;
                if (isReviveEnabled)
                {
                    // With no selected toggle the buff is sent as ID 0 and value 0. A selected
                    // index outside `m_attrValues` keeps the value at 0.
                    UIToggleImageButtonWrapper attrBtn = m_view.attrGroup.getSelectedChild();
                    int reviveAttrId = 0;
                    int reviveAttrValue = 0;
                    if (attrBtn != null)
                    {
                        reviveAttrId = attrBtn.getParamInt();
                        int reviveAttrIndex = m_view.attrGroup.getSelectedIndex();
                        if (reviveAttrIndex >= 0 && reviveAttrIndex < m_attrValues.Count)
                        {
                            reviveAttrValue = m_attrValues[reviveAttrIndex];
                        }
                    }
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().setReviveBuff(reviveAttrId, reviveAttrValue);
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType() == CopyTypeEnum.ANNIHILATION)
                    {
                        sendNotification(ApplicationNotificationCenter.SINGLE_COPY_PART_REVIVE_FINISH);
                    }
                    else
                    {
                        sendNotification(ApplicationNotificationCenter.SINGLE_COPY_REVIVE_FINISH);
                    }

                    // The count goes up only after a successful revive, so the next prepare and
                    // click both use the higher cost multiplier.
                    ApplicationControllerCenter.getInstance().battleApplicationController().addReviveCount();
                    hideWindow();
                }
                else
                {
                    unlockView();
                }
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.returnButton))
            {
                // Cancelling sends the partial-revive variant in `ANNIHILATION` copies and the
                // plain variant otherwise, then closes the window.
                if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType() == CopyTypeEnum.ANNIHILATION)
                {
                    sendNotification(ApplicationNotificationCenter.SINGLE_COPY_PART_REVIVE_CANCEL);
                }
                else
                {
                    sendNotification(ApplicationNotificationCenter.SINGLE_COPY_REVIVE_CANCEL);
                }

                hideWindow();
            }
            else if (wrapper.Equals(m_view.reviveButton))
            {
                int copyType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType();
                if (copyType == CopyTypeEnum.ANNIHILATION)
                {
                    int timesLeft = 0;
                    LimitInfo limitInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_WeaponCopyFreeReviveCount);
                    if (limitInfo != null)
                        timesLeft = limitInfo.totleCount - limitInfo.doneCount;
                    // The paid revive is refused while free revives remain, matching the layout
                    // where the paid button is hidden in that case.
                    if (timesLeft > 0)
                        return;
                }

                //! 检查当前消耗
                CopyFightConfigData copyFightConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.TableFileEnum.COPY_FIGHT_TABLE, copyType) as CopyFightConfigData;
                if (copyFightConfigData != null)
                {
                    // The cost key is cast to `kValueType` to read the player's matching numeric
                    // attribute, which is then compared with base value times (revive count + 1).
                    // If the player has too little, `ASK_UP_VIP` is sent with text and the view
                    // stays unlocked; a missing copy-fight row skips this check.
                    int existNum = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getNumAttriBy((kValueType)copyFightConfigData.getReviveConsume().key);
                    if (existNum < copyFightConfigData.getReviveConsume().value * (ApplicationControllerCenter.getInstance().battleApplicationController().getReviveCount() + 1))
                    {
                        //! 弹出Vip提升价格
                        string reviveNotEnoughString = LanguageConfig.instance.getCommonString(1594);
                        ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ASK_UP_VIP, reviveNotEnoughString);

                        return;
                    }
                }

                // The view is locked before sending so it cannot be clicked again until
                // `SINGLE_COPY_REVIVE_END` arrives or the window hides. The payload carries the
                // copy type and the revive count before its increment.
                lockView();
                KeyValue keyValue;
                keyValue.nKey = copyType;
                keyValue.nValue = ApplicationControllerCenter.getInstance().battleApplicationController().getReviveCount();
                sendNotification(ApplicationNotificationCenter.SINGLE_COPY_REVIVE_DO, keyValue);
            }
            else if (wrapper.Equals(m_view.reviveFreeButton))
            {
                // A free revive is only accepted in `ANNIHILATION` copies with at least one free
                // revive left, and it sends 0 in place of the revive count.
                int copyType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType();
                if (copyType != CopyTypeEnum.ANNIHILATION)
                    return;

                int timesLeft = 0;
                LimitInfo limitInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_WeaponCopyFreeReviveCount);
                if (limitInfo != null)
                    timesLeft = limitInfo.totleCount - limitInfo.doneCount;
                if (timesLeft <= 0)
                    return;

                lockView();
                KeyValue keyValue;
                keyValue.nKey = copyType;
                keyValue.nValue = 0;
                sendNotification(ApplicationNotificationCenter.SINGLE_COPY_REVIVE_DO, keyValue);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
        #endregion
    }
}
