/*
 * Renders one row of the gang activity list from a GangActConfigData and keeps its counter, lock
 * state and notice marker in step with the player's data. setDetails stores the config as the
 * action button's parameter, and every later method reads it back from there, so setDetails must
 * run before updateState, setLeftCount, setCanDoState or a click. updateState chooses locked or
 * unlocked from the gang's boat level, then calls setLeftCount and setCanDoState in that order;
 * the copy list that id 8 needs is built lazily in setLeftCount and only read in setCanDoState. A
 * click either asks to open the gang boss activity or sends a path-finding notification.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class GangTypeItemWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        public UIImageButtonWrapper m_btnFun;
        public UILabelWrapper m_descTxt;
        public UISpriteWrapper m_iconSP;
        /// <summary>
        /// Cached id of the first activity config whose type is ACT_WORLD_BOSS. 0 means it has not
        /// been looked up or nothing matched, so the search runs again on each qualifying click
        /// until a match is found.
        /// </summary>
        private int m_gangBossActID;
        public UILabelWrapper m_leftCountTxt;
        public UILabelWrapper m_openTxt;
        public UISpriteWrapper m_bg;
        private Dictionary<int, BaseConfigData> m_dic;
        /// <summary>
        /// Copy configs that pass isShowInList. initCopyList builds this list once, and the id 8
        /// branches of setLeftCount and setCanDoState both read it.
        /// </summary>
        private List<GangCopyConfigData> m_copyList;
        public UILabelWrapper m_timeTxt;
        public UILabelWrapper m_titleTxt;

        /// <summary>
        /// Builds m_copyList only on the first call. Later calls keep the existing list even if the
        /// config table has changed since.
        /// </summary>
        private void initCopyList()
        {
            if (this.m_copyList == null)
            {
                Dictionary<int, BaseConfigData> dataArray = ConfigDataManagerCenter.getInstance().getDataArray(0x105);
                this.m_copyList = new List<GangCopyConfigData>();
                // The foreach casts every value in this table to GangCopyConfigData, so an entry
                // of any other type would throw here.
                foreach (GangCopyConfigData data in dataArray.Values)
                {
                    if (!data.isShowInList())
                    {
                        continue;
                    }
                    this.m_copyList.Add(data);
                }
            }
        }

        /// <summary>
        /// Base cleanup runs first. Each child wrapper is then disposed and its field cleared, so
        /// nothing later reaches a disposed widget through this row.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_btnFun, false, destroy, true);
            this.m_btnFun = null;
            UIWrapperHelper.instance.dispose(this.m_titleTxt, false, destroy, true);
            this.m_titleTxt = null;
            UIWrapperHelper.instance.dispose(this.m_iconSP, false, destroy, true);
            this.m_iconSP = null;
            UIWrapperHelper.instance.dispose(this.m_openTxt, false, destroy, true);
            this.m_openTxt = null;
            UIWrapperHelper.instance.dispose(this.m_leftCountTxt, false, destroy, true);
            this.m_leftCountTxt = null;
            UIWrapperHelper.instance.dispose(this.m_descTxt, false, destroy, true);
            this.m_descTxt = null;
            UIWrapperHelper.instance.dispose(this.m_timeTxt, false, destroy, true);
            this.m_timeTxt = null;
            UIWrapperHelper.instance.dispose(this.m_bg, false, destroy, true);
            this.m_bg = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // Without this registration onUIButtonWrapperClick would never receive clicks from
            // m_btnFun.
            this.m_btnFun.addListener(this);
            this.m_dic = ConfigDataManagerCenter.getInstance().getDataArray(0x94);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_btnFun))
            {
                GangActConfigData param = (GangActConfigData) wrapper.getParam();
                // Id 10 gets special handling only while no gang boss activity is alive: the row
                // then asks to open the activity instead of walking somewhere. When an activity is
                // alive, the click falls through to the path check below like any other id.
                if (param.getId() == 10)
                {
                    com.bridano.v2.activity.ClientActivityInfo info = AppCC.instance.mailController.getAliveActivityBy(com.bridano.v2.activity.kActivityType.enmActivityType_GangBoss);
                    if (info == null)
                    {
                        if (this.m_gangBossActID == 0)
                        {
                            foreach (ActivityConfigData actConfig in CDMC.instance.getDataArray(0xbb).Values)
                            {
                                if (actConfig.getActType() == ActivityConfigData.ACT_WORLD_BOSS)
                                {
                                    this.m_gangBossActID = actConfig.getId();
                                    break;
                                }
                            }
                        }
                        // If no config matched, the id sent here is 0.
                        ApplicationFacade.getInstance().SendNotification("TRY_OPEN_ACTIVITY", this.m_gangBossActID);
                        return;
                    }
                }
                // A path of 0 or less means the row has no destination, so the click does nothing.
                if (param.getPath() > 0)
                {
                    ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH_BY_PATHID", param.getPath());
                }
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Shows the button's notice marker when the activity can be done now. Ids not handled
        /// below leave canDo false, so their marker is always hidden.
        /// </summary>
        public void setCanDoState()
        {
            GangActConfigData param = (GangActConfigData) this.m_btnFun.getParam();
            bool canDo = false;
            if (param.getId() == 2)
            {
                canDo = AppCC.instance.uiController.canGangRoleSkillUpGrade();
            }
            else if (param.getId() == 5)
            {
                RoleData data = AppCC.instance.myPlayerController.getRoleData();
                com.bridano.v2.gang.MessageSendCanDrawGangFuLiInfo awardGangMsg = data.getAwardGangMsg();
                if ((awardGangMsg != null) && awardGangMsg.candraw)
                {
                    canDo = true;
                }
            }
            else if (param.getId() == 3)
            {
                // For ids 3, 4 and 9 the marker depends on one daily limit each. For example, done
                // 2 of 3 shows the marker, while 3 of 3 hides it.
                LimitInfo dayLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(0x3d);
                if (dayLimitInfo.doneCount < dayLimitInfo.totleCount)
                {
                    canDo = true;
                }
            }
            else if (param.getId() == 4)
            {
                LimitInfo dayLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(0x3b);
                if (dayLimitInfo.doneCount < dayLimitInfo.totleCount)
                {
                    canDo = true;
                }
            }
            else if (param.getId() == 9)
            {
                LimitInfo dayLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(0x51);
                int leftCount = dayLimitInfo.totleCount - dayLimitInfo.doneCount;
                if (leftCount > 0)
                {
                    canDo = true;
                }
            }
            else if (param.getId() == 10)
            {
                com.bridano.v2.activity.ClientActivityInfo bossActivity = AppCC.instance.mailController.getAliveActivityBy(com.bridano.v2.activity.kActivityType.enmActivityType_GangBoss);
                if (bossActivity != null)
                {
                    canDo = true;
                }
            }
            else if (param.getId() == 8)
            {
                int dayOfWeek = UtilityFunction.getDayOfWeek();
                // Reads m_copyList without calling initCopyList. The list is filled by
                // setLeftCount, which updateState runs just before this method, so for id 8 that
                // order has to be kept.
                foreach (GangCopyConfigData copyConfig in this.m_copyList)
                {
                    int doneCount;
                    int boughtCount;
                    LimitInfo doneInfo = AppCC.instance.myPlayerController.getDayLimitInfo(copyConfig.getDayLimitType());
                    if (doneInfo != null)
                    {
                        doneCount = doneInfo.doneCount;
                    }
                    else
                    {
                        doneCount = 0;
                    }
                    LimitInfo buyInfo = AppCC.instance.myPlayerController.getDayLimitInfo(copyConfig.getDayBuyLimitType());
                    if (buyInfo != null)
                    {
                        boughtCount = buyInfo.doneCount;
                    }
                    else
                    {
                        boughtCount = 0;
                    }
                    // Purchases add to the base allowance, and a missing limit record counts as 0.
                    // For example, base 2, bought 1 and done 2 leave 1, which shows the marker if
                    // the copy is open today; one such copy is enough.
                    int totalCount = boughtCount + copyConfig.getTotleCount();
                    int leftCount = totalCount - doneCount;
                    bool isOpenToday = copyConfig.isOpen(dayOfWeek);
                    if (isOpenToday && (leftCount > 0))
                    {
                        canDo = true;
                    }
                }
            }
            if (canDo)
            {
                this.m_btnFun.m_noticeSP.show();
            }
            else
            {
                this.m_btnFun.m_noticeSP.hide();
            }
        }

        public void setDetails(GangActConfigData config)
        {
            // The icon's sprite name is the activity id as text, so the atlas needs a sprite with
            // each id's name.
            this.m_iconSP.spriteName = config.getId().ToString();
            this.m_iconSP.snap();
            // Storing the config as the button's parameter is how clicks, updateState and the
            // counter methods find it later.
            this.m_btnFun.setParam(config);
            this.m_titleTxt.text = config.getName();
            this.m_descTxt.text = config.getDesc();
            this.m_timeTxt.text = config.getTimeDesc();
            this.m_btnFun.m_imageLabel.text = config.getBtnTxt();
            // Looks up the house that gates this activity. The lock text shows the house's
            // required level, or is left empty when no house config exists.
            GangHouseConfigData data = CDMC.instance.getData(0xd4, config.getHouse()) as GangHouseConfigData;
            if (data != null)
            {
                this.m_openTxt.text = LanguageConfig.instance.getCommonString(0x5e4, new object[] { data.getNeedLv() });
            }
            else
            {
                this.m_openTxt.text = string.Empty;
            }
            // The lock text starts hidden; updateState shows it only when the gang's boat level is
            // below the house's level.
            this.m_openTxt.hide();
        }

        public void setLeftCount()
        {
            GangActConfigData param = (GangActConfigData) this.m_btnFun.getParam();
            // -1 marks ids that have no counter, and those get an empty label below. Ids 1, 3, 4
            // and 9 each read one daily limit as total minus done; id 8 sums over its copies.
            int leftCount = -1;
            if (param.getId() == 1)
            {
                LimitInfo dayLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(0x44);
                leftCount = dayLimitInfo.totleCount - dayLimitInfo.doneCount;
            }
            else if (param.getId() == 3)
            {
                LimitInfo dayLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(0x3d);
                leftCount = dayLimitInfo.totleCount - dayLimitInfo.doneCount;
            }
            else if (param.getId() == 4)
            {
                LimitInfo dayLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(0x3b);
                leftCount = dayLimitInfo.totleCount - dayLimitInfo.doneCount;
            }
            else if (param.getId() == 9)
            {
                LimitInfo dayLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(0x51);
                leftCount = dayLimitInfo.totleCount - dayLimitInfo.doneCount;
            }
            else if (param.getId() == 8)
            {
                // Starts from 0 and adds the remaining count of each copy open today. For example,
                // copy A with base 3, bought 1 and done 2 adds 2, a closed copy adds nothing, and
                // the label shows 2. This branch is also where m_copyList is first built.
                leftCount = 0;
                this.initCopyList();
                int dayOfWeek = UtilityFunction.getDayOfWeek();
                foreach (GangCopyConfigData copyConfig in this.m_copyList)
                {
                    int doneCount;
                    int boughtCount;
                    LimitInfo doneInfo = AppCC.instance.myPlayerController.getDayLimitInfo(copyConfig.getDayLimitType());
                    if (doneInfo != null)
                    {
                        doneCount = doneInfo.doneCount;
                    }
                    else
                    {
                        doneCount = 0;
                    }
                    LimitInfo buyInfo = AppCC.instance.myPlayerController.getDayLimitInfo(copyConfig.getDayBuyLimitType());
                    if (buyInfo != null)
                    {
                        boughtCount = buyInfo.doneCount;
                    }
                    else
                    {
                        boughtCount = 0;
                    }
                    int totalCount = boughtCount + copyConfig.getTotleCount();
                    int copyLeftCount = totalCount - doneCount;
                    if (copyConfig.isOpen(dayOfWeek))
                    {
                        leftCount += copyLeftCount;
                    }
                }
            }
            if (leftCount != -1)
            {
                this.m_leftCountTxt.text = LanguageConfig.instance.getCommonString(0x12b, new object[] { leftCount });
            }
            else
            {
                this.m_leftCountTxt.text = string.Empty;
            }
        }

        public void updateState()
        {
            GangActConfigData param = (GangActConfigData) this.m_btnFun.getParam();
            // Compares the gang's boat level with the level the house needs. A row whose house has
            // no config is always treated as unlocked.
            int boat_level = AppCC.instance.gangController.MyGangInfo().general_info.boat_level;
            GangHouseConfigData data = CDMC.instance.getData(0xd4, param.getHouse()) as GangHouseConfigData;
            // For example, boat level 3 against a needed level of 5 locks the row: the lock text
            // appears, and the time, button and counter are hidden.
            if ((data != null) && (boat_level < data.getNeedLv()))
            {
                this.m_openTxt.show();
                this.m_timeTxt.hide();
                this.m_btnFun.hide();
                this.m_leftCountTxt.hide();
            }
            else
            {
                this.m_openTxt.hide();
                this.m_timeTxt.show();
                this.m_btnFun.show();
                this.m_leftCountTxt.show();
            }
            // The counters refresh after visibility is set. setLeftCount must come first because
            // it builds the copy list that setCanDoState reads.
            this.setLeftCount();
            this.setCanDoState();
        }

        /// <summary>
        /// When a background exists, the row reports the background's size, so layout spaces rows
        /// by the visible panel. The setter still writes only the base value.
        /// </summary>
        public override int height
        {
            get
            {
                if (this.m_bg != null)
                {
                    return this.m_bg.height;
                }
                return base.height;
            }
            set
            {
                base.height = value;
            }
        }

        public override int width
        {
            get
            {
                if (this.m_bg != null)
                {
                    return this.m_bg.width;
                }
                return base.width;
            }
            set
            {
                base.width = value;
            }
        }
    }
}
