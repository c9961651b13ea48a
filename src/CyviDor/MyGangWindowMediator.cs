/*
 * Drives a popup gang window that shows one panel at a time, picked by an integer window code from
 * MyGangView. An OPEN_MYGANG_WINDOW notification stores that code in m_type. If the window is
 * hidden, it is shown through GameFunction, and doShowWindowInner then asks the view for the
 * matching panel; if it is already visible, the view is reset and the new panel is shown in place.
 * Some notifications check the gang building level and then forward to OPEN_MYGANG_WINDOW. Most
 * others refresh or close the current panel and return early while the window is hidden. Every
 * panel's close button routes to hideWindow.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using com.bridano.v2.gang;
using System.Runtime.CompilerServices;
using com.bridano.v2.social;
using LitJson;
using com.bridano.v2.character;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Integer codes sent as the body of OPEN_MYGANG_WINDOW and compared in
    /// MyGangWindowView.showWrapper to choose the panel; a code with no branch there leaves every
    /// panel hidden.
    /// </summary>
    public class MyGangView
    {
        /// <summary>
        /// With WINDOW_ASSIST, one of the two codes for which MY_GANG_DESTORY_NOTI closes the
        /// window.
        /// </summary>
        public const int WINDOW_INTRO = 1;

        // 帮派仓库
        public const int WINDOW_LOG_WAREHOUSE = 2;

        public const int WINDOW_TANHE = 3;

        // 祭拜海神
        public const int WINDOW_DONATE = 6;

        public const int WINDOW_BUSINESS = 7;

        // 科技研发
        public const int WINDOW_GANG_TECH = 8;

        // 创建帮派
        public const int WINDOW_CREATE = 9;

        // 帮派救助
        public const int WINDOW_ASSIST = 10;

        // 帮派邀请记录
        public const int WINDOW_INVITE_LOG = 11;

        // 工资
        public const int WINDOW_SALARY = 14;

        // 周领取
        public const int WINDOW_WEEK_AWARD = 15;

        /// <summary>
        /// Sent by this mediator itself when AUTO_JOIN_GANG_NOTI arrives.
        /// </summary>
        public const int WINDOW_AUTO = 16;
    }

    /// <summary>
    /// Also acts as the click listener for every panel's close button, registered in addEvent.
    /// </summary>
    public class MyGangWindowMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// The prefab key "MyGangWindowpPF" given here is the same key the view uses when it starts
        /// tweener queues.
        /// </summary>
        public MyGangWindowMediator() : base("GANG_WINDOW_MEDIATOR", "MyGangWindowpPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup)
        {
        }

        /// <summary>
        /// Gets the view from the created object, creates the attribute list, and gives the view a
        /// back-reference; handlers that touch m_view or m_attrvoList depend on this having run.
        /// </summary>
        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<MyGangWindowView>();
            this.m_attrvoList = new List<KeyValueVO>();
            m_view.setMediator(this);
        }

        private MyGangWindowView m_view;
        /// <summary>
        /// Last window code received; initData, the destroy-notification check and
        /// doHideWindowInner all read it, and hiding does not clear it.
        /// </summary>
        private int m_type;

        protected string m_salaryMsg;

        protected bool m_playPetAnimation;
        /// <summary>
        /// Non-power attribute changes from the latest ROLE_ATTR_CHANGE, passed to the float-up
        /// prompt.
        /// </summary>
        private List<KeyValueVO> m_attrvoList;
        /// <summary>
        /// Power change taken from the same notification; zero means there is nothing to announce.
        /// </summary>
        private int m_addPower;

        /// <summary>
        /// A name has an effect only if it is added here and also matched by a branch in
        /// handleNotificationInner.
        /// </summary>
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("OPEN_MYGANG_WINDOW");
            listInnerNotifies.Add("MY_GANG_DESTORY_NOTI");
            listInnerNotifies.Add("CREATE_GANG_END");
            listInnerNotifies.Add("AUTO_JOIN_GANG_NOTI");
            listInnerNotifies.Add("START_CARGO_END");
            listInnerNotifies.Add("CARGO_APPLY_NOTI");
            listInnerNotifies.Add("CD_COUNT_DONW");
            listInnerNotifies.Add("END_CD_COUNT_DONW");
            listInnerNotifies.Add("FRIEND_INFO_NOTI");
            listInnerNotifies.Add("FRIEND_LOG_NOTI");
            listInnerNotifies.Add("SINGLE_INVITE_LOG_NOTI");
            listInnerNotifies.Add("REMOVE_INVITE_LOG_NOTI");
            listInnerNotifies.Add("ANSWER_INVITE_LOG_END");
            listInnerNotifies.Add("SHOW_PET_DRAW_AWARD");
            listInnerNotifies.Add("PET_DRAW_AWARD_COMPLETE");
            listInnerNotifies.Add("AWARD_GANG_INFO_NOTI");
            listInnerNotifies.Add("GAIN_AWARD_GANG_END");
            listInnerNotifies.Add("DAY_LIMIT_NOTI");
            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
            listInnerNotifies.Add("GANG_ROLE_SKILL_CHANGE");
            listInnerNotifies.Add("MAIL_NOTI");
            listInnerNotifies.Add("MY_GANG_INFO_CHANGE_NOTI");
            listInnerNotifies.Add("OPEN_GANG_TECH");
            listInnerNotifies.Add("OPEN_GANG_SALARY");
            listInnerNotifies.Add("OPEN_GANG_SIGN");
            listInnerNotifies.Add("OPEN_GANG_WEEK_AWARD");
            listInnerNotifies.Add("SERVER_TIME_NOTI");
            listInnerNotifies.Add("PET_AWARD_1");
            listInnerNotifies.Add("PET_AWARD_2");
            listInnerNotifies.Add("PET_AWARD_3");
            listInnerNotifies.Add("PET_AWARD_4");
            listInnerNotifies.Add("PET_AWARD_5");
            listInnerNotifies.Add("PET_AWARD_6");
            listInnerNotifies.Add("PET_AWARD_7");
            listInnerNotifies.Add("PET_AWARD_8");
            listInnerNotifies.Add("PET_AWARD_9");
            listInnerNotifies.Add("PET_AWARD_10");
            listInnerNotifies.Add("ROLE_ATTR_CHANGE");
        }

        /// <summary>
        /// Reads the house config for houseid and compares its required level with the gang's
        /// boat_level. Example: needLv 5 with boat_level 3 shows a prompt built from common string
        /// 1607, the level and the house name, then returns false. With boat_level 5 it returns
        /// true. The open-tech, open-salary and open-sign handlers use it as a gate.
        /// </summary>
        public static bool judegeOpen(int houseid)
        {
            // 需要筑场等级
            GangHouseConfigData configData = CDMC.instance.getData(212, houseid) as GangHouseConfigData;
            int needLv = configData.getNeedLv();
            int boat_level = AppCC.instance.gangController.MyGangInfo().general_info.boat_level;
            if (boat_level < needLv)
            {
                string hint = LanguageConfig.instance.getCommonString(1607, new object[] { needLv, configData.getName() });
                AppCC.instance.promptController.showPromptGuideBox(hint, true, PromptDefine.AudioStyle.Common);
                return false;
            }

            return true;
        }

        private void playPowerNum()
        {
            // A zero power change also skips the attribute prompt, even when m_attrvoList has
            // entries.
            if (m_addPower == 0)
            {
                return;
            }
            this.SendNotification("ADD_PK_POWER", m_addPower);
            AppCC.instance.promptController.showAttrArtPromptFloatUpBox(m_attrvoList, PromptDefine.AudioStyle.Item);
            // Cleared so a second call does not announce the same change again.
            m_addPower = 0;
        }

        /// <summary>
        /// Dispatches on the notification name. Branches that refresh a panel first return if the
        /// window is hidden, then act only on a panel whose visible flag is set.
        /// </summary>
        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_MYGANG_WINDOW"))
            {
                // The body must be an int window code; it is stored before showing so the show
                // path's initData reads the new value.
                m_type = (int)notification.Body;
                if (!this.isWindowVisibled())
                {
                    GameFunction.showMediators("GANG_WINDOW_MEDIATOR");
                }
                else
                {
                    // Already visible: reset hides every panel, then initData shows the one for
                    // the new m_type, switching panels without reopening the window.
                    m_view.reset();
                    this.initData();
                }
            }
            else if (notification.Name.Equals("AUTO_JOIN_GANG_NOTI"))
            {
                this.SendNotification("OPEN_MYGANG_WINDOW", MyGangView.WINDOW_AUTO);
            }
            else if (notification.Name.Equals("ROLE_ATTR_CHANGE"))
            {
                // 技能里弄提升技能
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // Attribute prompts appear only while the skill panel is up.
                if (m_view.m_skillWrapper.visible)
                {
                    // Cleared on every notification so the prompt lists only this change; if
                    // several POWER_KEY entries come in, the last one wins.
                    this.m_attrvoList.Clear();
                    List<KeyValueVO> listKeyVOs = (List<KeyValueVO>)notification.Body;
                    foreach (KeyValueVO item in listKeyVOs)
                    {
                        if (item.m_key == UserInfoProxy.POWER_KEY)
                        {
                            m_addPower = item.m_value;
                        }
                        else
                        {
                            this.m_attrvoList.Add(item);
                        }
                    }
                    // Example: a body of [{POWER_KEY,120},{other key,15}] gives m_addPower 120 and
                    // a one-item list, which sends ADD_PK_POWER 120 and shows that one item.
                    playPowerNum();
                }
            }
            else if (notification.Name.Equals("OPEN_GANG_TECH"))
            {
                // 打开科技研发
                bool ret = judegeOpen(GangHouseConfigData.HOUSE_TECH);
                // judegeOpen has already shown the level prompt, so a failure just returns.
                if (ret == false)
                {
                    return;
                }
                this.SendNotification("OPEN_MYGANG_WINDOW", MyGangView.WINDOW_GANG_TECH);
            }
            else if (notification.Name.Equals("OPEN_GANG_SALARY"))
            {
                // 打开工资
                bool ret = judegeOpen(GangHouseConfigData.HOUSE_SALARY);
                // Same building-level gate as the tech branch, for the salary house.
                if (ret == false)
                {
                    return;
                }
                this.SendNotification("OPEN_MYGANG_WINDOW", MyGangView.WINDOW_SALARY);
            }

            else if (notification.Name.Equals("OPEN_GANG_SIGN"))
            {
                // 打开祭拜海神
                bool ret = judegeOpen(GangHouseConfigData.HOUSE_GOD);
                // Same building-level gate, for the house behind the donate panel.
                if (ret == false)
                {
                    return;
                }
                this.SendNotification("OPEN_MYGANG_WINDOW", MyGangView.WINDOW_DONATE);
            }

            else if (notification.Name.Equals("OPEN_GANG_WEEK_AWARD"))
            {
                // Unlike the other open-* branches, the weekly award panel has no building-level
                // check.
                this.SendNotification("OPEN_MYGANG_WINDOW", MyGangView.WINDOW_WEEK_AWARD);
            }

            else if (notification.Name.Equals("START_CARGO_END"))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // Starting a cargo run closes the window if it is open.
                this.hideWindow();
            }
            else if (notification.Name.Equals("SERVER_TIME_NOTI"))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }

                if (m_view.m_salaryWrapper.visible)
                {
                }
            }
            else if (notification.Name.Equals("MAIL_NOTI"))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                if (m_view.m_weekWrapper.visible)
                {
                    // New mail only updates the weekly award panel's mail state.
                    m_view.m_weekWrapper.setMailState();
                }
            }

            else if (notification.Name.Equals("MY_GANG_INFO_CHANGE_NOTI"))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                if (m_view.m_weekWrapper.visible)
                {
                    // A change in gang info refreshes the weekly award panel's own values.
                    m_view.m_weekWrapper.setMyValue();
                }
            }
            else if (notification.Name.Equals("AWARD_GANG_INFO_NOTI") || notification.Name.Equals("GAIN_AWARD_GANG_END"))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                if (m_view.m_salaryWrapper.visible)
                {
                    m_view.m_salaryWrapper.setSalaryState();
                }
            }
            else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                // The else-if chain refreshes only the first visible panel among sign, create and
                // skill.
                if (m_view.m_signWrapper.visible)
                {
                    m_view.m_signWrapper.updateDetails();
                }
                else if (m_view.m_createWrapper.visible)
                {
                    // 可帮贡的时候更新创建界面的几个数值
                    m_view.m_createWrapper.updateMyValue();
                }
                else if (m_view.m_skillWrapper.visible)
                {
                    m_view.m_skillWrapper.updateSkillInfo();
                }
            }
            else if (notification.Name == "GANG_ROLE_SKILL_CHANGE")
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                if (m_view.m_skillWrapper.visible)
                {
                    m_view.m_skillWrapper.updateSkillInfo();
                }
            }
            else if (notification.Name.Equals("DAY_LIMIT_NOTI"))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // Daily limit changes go to the sign panel if it is visible, otherwise to the
                // salary panel.
                if (m_view.m_signWrapper.visible)
                {
                    m_view.m_signWrapper.updateLimit();
                }
                else if (m_view.m_salaryWrapper.visible)
                {
                    m_view.m_salaryWrapper.setSalaryState();
                }
            }
            else if (notification.Name.Equals("SINGLE_INVITE_LOG_NOTI"))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                if (m_view.m_inviteWrapper.visible)
                {
                    // A single invite log change refreshes log states; a removal (below) rebuilds
                    // the whole panel with setDetails.
                    m_view.m_inviteWrapper.refreshLogState();
                }
            }
            else if (notification.Name.Equals("REMOVE_INVITE_LOG_NOTI"))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                if (m_view.m_inviteWrapper.visible)
                {
                    m_view.m_inviteWrapper.setDetails();
                }
            }
            else if (notification.Name.Equals("ANSWER_INVITE_LOG_END"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                if (m_view.m_inviteWrapper.visible)
                {
                    // The body must be MessageAnswerInviteLogRequet. The invite is looked up by
                    // id, and a missing log or a refusal leaves the window open.
                    MessageAnswerInviteLogRequet recv = (MessageAnswerInviteLogRequet)notification.Body;
                    ClientInviteLog curLog = AppCC.instance.friendController.getInviteLog(recv.invite_id);

                    if (curLog == null)
                    {
                        return;
                    }
                    if (recv.agree == false)
                    {
                        return;
                    }
                    // Accepting a join-gang, band or QieCuo invite closes the window.
                    if (curLog.type == kInviteLogType.InviteLogType_JoinGang || curLog.type == kInviteLogType.InviteLogType_Band || curLog.type == kInviteLogType.InviteLogType_QieCuo)
                    {
                        hideWindow();
                    }
                }
            }
            else if (notification.Name.Equals("FRIEND_INFO_NOTI"))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // Friend info goes to the first visible panel among assist, warehouse and invite.
                if (m_view.m_assitWrapper.visible)
                {
                    m_view.m_assitWrapper.refreshFriendState();
                }
                else if (m_view.m_wareHouseWrapper.visible)
                {
                    m_view.m_wareHouseWrapper.refreshLogFriendState();
                }
                else if (m_view.m_inviteWrapper.visible)
                {
                    m_view.m_inviteWrapper.refreshFriendState();
                }
            }
            else if (notification.Name.Equals("CD_COUNT_DONW") || notification.Name.Equals("END_CD_COUNT_DONW"))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                ClientCDInfo info = (ClientCDInfo)notification.Body;
                // Only cooldowns of type 1001 matter here; all other cooldown ticks and ends are
                // ignored.
                if (info.cdtype != 1001)
                {
                    return;
                }
                if (m_view.m_assitWrapper.visible)
                {
                    // 更新条目的cd描述
                    m_view.m_assitWrapper.judgeRefreshBtn();
                }
            }
            else if (notification.Name.Equals("CREATE_GANG_END"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // 消费后关闭界面
                hideWindow();
            }
            else if (notification.Name.Equals("MY_GANG_DESTORY_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // The choice rests on the code the window was opened with, not on which panel is
                // visible.
                if (m_type == MyGangView.WINDOW_INTRO || m_type == MyGangView.WINDOW_ASSIST)
                {
                    hideWindow();
                }
            }
            else if (notification.Name.Equals("CARGO_APPLY_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                if (m_view.m_assitWrapper.visible)
                {
                    // A cargo application refreshes the assist panel's log.
                    m_view.m_assitWrapper.setLog();
                }
            }
            else if (notification.Name.Equals("DONATIE_GANG_GOLD_END"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
            }
            else if (notification.Name.Equals("FRIEND_LOG_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                if (m_view.m_wareHouseWrapper.visible)
                {
                    // Warehouse log refresh; doInternal hide of the warehouse view also sends
                    // FRIEND_LOG_NOTI, but that arrives after hiding and is dropped by the
                    // visibility check.
                    m_view.m_wareHouseWrapper.setLog();
                }
            }
        }

        protected override void doPrepareWindow()
        {
            // Every panel is hidden before the window appears, so no panel from an earlier session
            // stays up.
            m_view.reset();
        }

        protected override void doShowWindowInner()
        {
            // Shows the panel for the m_type stored by the open handler.
            this.initData();
        }

        protected override void doHideWindowInner()
        {
            // Leaving the warehouse view calls addNewFriendLog(false) and broadcasts
            // FRIEND_LOG_NOTI so other listeners can update.
            if (m_type == MyGangView.WINDOW_LOG_WAREHOUSE)
            {
                AppCC.instance.friendController.addNewFriendLog(false);
                ApplicationFacade.getInstance().SendNotification("FRIEND_LOG_NOTI");
            }
        }

        protected override void doDestroyWindowInner()
        {
            // Base cleanup runs first; then the view reference is dropped.
            base.doDestroyWindowInner();
            m_view = null;
        }

        protected void initData()
        {
            // Hands the stored code to the view, which hides all panels and sets up one.
            m_view.showWrapper(m_type);
        }

        #region 外部事件
        // 监听面板上的关闭按钮
        protected override void addEvent()
        {
            // Registers for all ten close buttons; removeEvent must unregister the same set.
            m_view.m_introWrapper.m_btnClose.addListener(this);
            m_view.m_wareHouseWrapper.m_btnClose.addListener(this);
            m_view.m_createWrapper.m_btnClose.addListener(this);
            m_view.m_assitWrapper.m_btnClose.addListener(this);
            m_view.m_inviteWrapper.m_btnClose.addListener(this);
            m_view.m_signWrapper.m_btnClose.addListener(this);
            m_view.m_skillWrapper.m_btnClose.addListener(this);
            m_view.m_salaryWrapper.m_btnClose.addListener(this);
            m_view.m_weekWrapper.m_btnClose.addListener(this);
            m_view.m_autoWrapper.m_btnClose.addListener(this);
        }


        protected override void removeEvent()
        {
            m_view.m_introWrapper.m_btnClose.removeListener(this);
            m_view.m_wareHouseWrapper.m_btnClose.removeListener(this);
            m_view.m_createWrapper.m_btnClose.removeListener(this);
            m_view.m_assitWrapper.m_btnClose.removeListener(this);
            m_view.m_inviteWrapper.m_btnClose.removeListener(this);
            m_view.m_signWrapper.m_btnClose.removeListener(this);
            m_view.m_skillWrapper.m_btnClose.removeListener(this);
            m_view.m_salaryWrapper.m_btnClose.removeListener(this);
            m_view.m_weekWrapper.m_btnClose.removeListener(this);
            m_view.m_autoWrapper.m_btnClose.removeListener(this);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Every close button does the same thing, so the wrapper argument is not checked.
            this.hideWindow();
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
