/*
 * Panel where the player picks a band to fight in the score PK mode. A header shows the player's
 * own level, rank, score and summed role power, above a fixed set of opponent rows and a paid
 * refresh button. onInitWrapper registers this wrapper on each role button (key role), each row's
 * fight button (key fight) and the refresh button, so one click handler dispatches by buttonKey.
 * setMyBandInfo, setFightList and setLimit read from PkMatchProxy and the day-limit data. Clicks
 * send ApplicationFacade notifications that start a fight, clear PK records, refresh the list or
 * ask for a VIP upgrade.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProtoBuf;
using PureMVC.Patterns;
using com.bridano.v2.pkmatch;
using com.bridano.v2.gang;
using PureMVC.Interfaces;

namespace CyviDor
{
    public class PkScoreFightWrapper : UIWrapper, IUIButtonWrapperEventListener, IPopupEventListener
    {
        public UIImageButtonWrapper m_btnClose;
        public UIWrapper m_memberCon;
        /// <summary>
        /// Opponent rows set up beforehand; this list is never added to, so setFightList shows at
        /// most this many entries.
        /// </summary>
        public List<PkScoreFightItemWrapper> m_mySelectList;

        public UIWrapper m_myBandCon;
        /// <summary>
        /// Role buttons for the player's own band in the header.
        /// </summary>
        public List<UIImageButtonWrapper> m_myMemberList;

        public TextFieldWrapper m_levelTxt;
        public TextFieldWrapper m_rankTxt;
        public TextFieldWrapper m_scoreTxt;
        public TextFieldWrapper m_powerTxt;

        public UIImageButtonWrapper m_btnRefresh;
        public TextFieldWrapper m_costTxt;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;

            UIWrapperHelper.instance.dispose(m_myMemberList, false, destroy, true);
            m_myMemberList = null;

            UIWrapperHelper.instance.dispose(m_btnRefresh, false, destroy, true);
            m_btnRefresh = null;

            UIWrapperHelper.instance.dispose(m_levelTxt, false, destroy, true);
            m_levelTxt = null;

            UIWrapperHelper.instance.dispose(m_rankTxt, false, destroy, true);
            m_rankTxt = null;

            UIWrapperHelper.instance.dispose(m_scoreTxt, false, destroy, true);
            m_scoreTxt = null;

            UIWrapperHelper.instance.dispose(m_powerTxt, false, destroy, true);
            m_powerTxt = null;

            UIWrapperHelper.instance.dispose(m_memberCon, false, destroy, true);
            m_memberCon = null;

            UIWrapperHelper.instance.dispose(m_myBandCon, false, destroy, true);
            m_myBandCon = null;

            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
            m_mySelectList = null;
        }
        /// <summary>
        /// Listeners are attached only to buttons already in the lists when init runs, and the
        /// buttonKey tags let onUIButtonWrapperClick tell role and fight buttons apart.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            foreach(UIImageButtonWrapper btn in m_myMemberList)
            {
                btn.addListener(this);
                btn.buttonKey = "role";
            }

            m_btnRefresh.addListener(this);

            foreach (PkScoreFightItemWrapper item in m_mySelectList)
            {
                item.m_btnFight.addListener(this);
                item.m_btnFight.buttonKey = "fight";

                foreach (UIImageButtonWrapper btn in item.m_memberList)
                {
                    btn.addListener(this);
                    btn.buttonKey = "role";
                }
            }
        }

        /// <summary>
        /// Hides all opponent rows and own-member buttons; the setters show only as many as they
        /// fill, so calling reset first keeps leftovers from staying visible.
        /// </summary>
        public void reset()
        {
            foreach (PkScoreFightItemWrapper wrapper in m_mySelectList)
            {
                wrapper.hide();
            }
            foreach(UIImageButtonWrapper btn in m_myMemberList)
            {
                btn.hide();
            }
        }

        /// <summary>
        /// 设置我的帮派信息
        /// </summary>
        public void setMyBandInfo()
        {
            // Without score info the header is left as it was.
            ClientPKScorePlayerInfo MyScoreInfo = PkMatchProxy.getMyPKScoreInfoHelper();
            if(MyScoreInfo == null)
            {
                return;
            }
            PkScoreLvConfigData curLevel = ConfigDataManagerCenter.getPkScoreLvConfig(MyScoreInfo.score);
            m_levelTxt.m_label.text = curLevel.getName();
            // Both level sprites are named from the config's icon values and snapped after the
            // change.
            m_levelTxt.m_bgSP.spriteName = StringUtils.combine("band", curLevel.getBigIcon());
            m_levelTxt.m_SP.spriteName = StringUtils.combine("small_", curLevel.getSmallIcon());
            m_levelTxt.m_bgSP.snap();
            m_levelTxt.m_SP.snap();

            m_rankTxt.m_content.text = MyScoreInfo.rank.ToString();
            // A rank of zero or below shows common string 1724 instead of the number.
            if (MyScoreInfo.rank <= 0)
            {
                m_rankTxt.m_content.text = LanguageConfig.instance.getCommonString(1724);
            }

            m_scoreTxt.m_content.text = MyScoreInfo.score.ToString();

            int totalPower = 0;
            // Power is summed only over roles that have a button; extra roles are not counted.
            for (int i = 0; i < MyScoreInfo.roles.Count; i++)
            {
                if (i >= m_myMemberList.Count)
                {
                    break;
                }
                UIImageButtonWrapper btn = m_myMemberList[i];
                ClientBandRoleInfo info = MyScoreInfo.roles[i];
                totalPower += info.pkpower;
                setMemberInfo(btn, info);
                btn.show();
            }
            m_powerTxt.m_content.text = totalPower.ToString();
        }
        private void setMemberInfo(UIImageButtonWrapper btn, ClientBandRoleInfo member)
        {
            btn.setParam(member);
            btn.m_btnIconSP.spriteName = RoleData.getCareerHeadStr(member.career);
            btn.m_imageLabel.text = LanguageConfig.instance.getCommonString(873, member.level);
        }


        /// <summary>
        /// Fills rows in list order, showing one per entry up to the number of rows; rows past the
        /// entry count keep their previous visibility unless reset hid them.
        /// </summary>
        public void setFightList()
        {
            List<ClientPKScorePlayerInfo> items = PkMatchProxy.getPkScoreFightListHelper();
            int len = items.Count;
            for (int i = 0; i < len; i++)
            {
                if (i >= m_mySelectList.Count)
                {
                    break;
                }
                PkScoreFightItemWrapper item = m_mySelectList[i];
                item.setDetails(items[i]);
                item.show();
            }
        }

        /// <summary>
        /// Prices the next use from the refresh config for doneCount + 1. Example: after 2 uses
        /// today, the config for 3 decides the cost. The button is hidden when there is no limit
        /// record or no config for that count.
        /// </summary>
        public void setLimit()
        {
            LimitInfo limit = ApplicationControllerCenter.instance.myPlayerApplicationController().getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_PKScoreTimes);
            if(limit == null)
            {
                m_btnRefresh.hide();
                return;
            }

            PkScoreRefreshConfigData cfg = ConfigDataManagerCenter.getPkScoreRefreshConfig(limit.doneCount + 1);

            if (cfg == null)
            {
                m_btnRefresh.hide();
                return;
            }
            m_btnRefresh.show();
            // Only the first consume entry is priced, and its key selects which holding
            // getMyCountBy counts.
            KeyValueVO price = ConsumeUtility.getComsumeListFirstVO(cfg.getConsume());
            m_costTxt.m_label.text = price.m_value.ToString();
            int count = ConsumeUtility.getMyCountBy(price.m_key, string.Empty);
            // The result is stored as the cost text's param, 0 when the player cannot pay and 1
            // when they can, and the refresh click reads it back.
            if (count < price.m_value)
            {
                m_costTxt.m_label.startErrorFlash();
                m_costTxt.setParam(0);
            }
            else
            {
                m_costTxt.m_label.setOrignalColor();
                m_costTxt.setParam(1);
            }
        }

        /// <summary>
        /// Menu entries of type 1 go to RoleUtility; other types are ignored.
        /// </summary>
        public void onClickPopUpMenu(PopbtnInfo info)
        {
            if (info.m_type == 1)
            {
                RoleUtility.processClickNickName(info);
            }
        }
        /// <summary>
        /// Dispatches by buttonKey first, then by identity for the refresh button.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("role"))
            {
                // The param is the band role record that setMemberInfo stored; players of type 2
                // and the player's own character open no menu.
                ClientBandRoleInfo member = (ClientBandRoleInfo)wrapper.getParam();
                if (member.playertype == 2)
                {
                    return;
                }
                int onlyId = member.charid;
                if (onlyId == GameCommonInfo.MY_UID)
                {
                    return;
                }
                // Opens popup menu 1 for the character id, and the chosen entry comes back to this
                // wrapper in onClickPopUpMenu.
                ApplicationControllerCenter.getInstance().popUpController.showPopupMenu(1, this, onlyId.ToString());
            }
            else if (wrapper.buttonKey.Equals("fight"))
            {
                MessagePKScoreListNoti noti = PkMatchProxy.getPkScoreMessage();
                if(noti == null)
                {
                    return;
                }
                // A positive fight_charid that matches a member of the player's own band blocks a
                // new fight and shows common string 2318 with that member's name.
                if(noti.fight_charid > 0)
                {
                    ClientGangMemberInfo myMember = AppCC.instance.gangController.getBandMember(noti.fight_charid);
                    if(myMember != null)
                    {
                        string appendName = GameFunction.getServerMergeName(myMember.role_name, myMember.role_id);
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2318, appendName), false, PromptDefine.AudioStyle.Common);
                        return;
                    }
                }
                // The fight button's param is the band id that the row's setDetails stored.
                int bandId = (int)wrapper.getParam();

                // Sets the scene state, clears old PK records, then requests the fight with the
                // band id; the button stays disabled until a later setDetails enables it.
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_PK_SCENE, GameCommonInfo.PK_SCORE_SCENE);
                ApplicationFacade.getInstance().SendNotification("CLEAR_PK_RECORDS");
                ApplicationFacade.getInstance().SendNotification("START_PK_SCORE_DO", bandId);
                wrapper.isEnabled = false;
            }
            else if(wrapper.Equals(m_btnRefresh))
            {
                // Param 0 from setLimit means the player cannot pay, so ASK_UP_VIP is sent with
                // common string 1853 instead of a refresh.
                int free = (int)m_costTxt.getParam();
                if(free == 0)
                {
                    string str = LanguageConfig.instance.getCommonString(1853);
                    ApplicationFacade.getInstance().SendNotification("ASK_UP_VIP", str);
                    return;
                }
                ApplicationFacade.getInstance().SendNotification("REFRESH_PK_SCORE_LIST_DO");
                // The button is hidden after the request; setLimit shows it again when a refresh
                // config exists.
                wrapper.hide();
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

    }

}
