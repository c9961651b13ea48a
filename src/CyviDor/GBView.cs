/*
 * Shows a set of island buttons, each named after a contest id, plus an award button.
 * onInitWrapper attaches each button's contest config, labels it with its island's name, and
 * stores the activity config whose act type is ACT_GANG_BATTLE for getMyScore. setIslandSate hides
 * buttons whose island is missing or not shown and sends one winner request per remaining button.
 * updateislandState then writes the winner's name onto the button with the matching contest id.
 * Clicks post OPEN_GB_ISLAND with the contest id, or OPEN_GB_AWARD. setMyScore shows the sum of
 * the player's score entries.
 */
using System;
using UnityEngine;
using com.bridano.v2.copy;
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.gang;

namespace CyviDor
{
    public class GBView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        public UIImageButtonWrapper m_btnClose;
        public List<UIImageButtonWrapper> m_btnList;
        public TextFieldWrapper m_infoTxt;
        public TextFieldWrapper m_scoreTxt;
        public UIImageButtonWrapper m_btnAward;
        /// <summary>
        /// Set in onInitWrapper to the first activity whose act type is ACT_GANG_BATTLE; getMyScore
        /// reads its gang level and id, so it must be set before that call.
        /// </summary>
        private ActivityConfigData m_actConfig;


        /// <summary>
        /// Disposes each child wrapper and clears its reference so no stale widget is kept.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnList, false, destroy, true);
            m_btnList = null;
            UIWrapperHelper.instance.dispose(m_scoreTxt, false, destroy, true);
            m_scoreTxt = null;
            UIWrapperHelper.instance.dispose(m_infoTxt, false, destroy, true);
            m_infoTxt = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
        }


        protected override void onInitWrapper()
        {
            m_btnAward.addListener(this);
            foreach (UIImageButtonWrapper wrapper in m_btnList)
            {
                wrapper.addListener(this);
                // The shared key "btn" is how onUIButtonWrapperClick tells island buttons apart
                // from the award button.
                wrapper.buttonKey = "btn";
                // Each island button's GameObject name must be an integer contest id; int.Parse
                // throws on any other name.
                int id = int.Parse(wrapper.name);
                ContestConfigData data = CDMC.instance.getData(276, id) as ContestConfigData;
                if (data == null)
                {
                    continue;
                }
                // The contest config is kept as the button's param. setIslandSate,
                // updateislandState and the click handler all read it back from there.
                wrapper.setParam(data);
                GBIslandConfigData island = CDMC.instance.getData(277, data.getParam1()) as GBIslandConfigData;
                if (island == null)
                {
                    continue;
                }
                wrapper.m_imageLabel.text = island.getName();
                // The winner label stays blank until updateislandState receives winner info for
                // this contest.
                wrapper.m_userLabel.text = string.Empty;
            }

            // If the activity table is missing, m_actConfig stays null.
            Dictionary<int, BaseConfigData> dic = CDMC.instance.getDataArray(187);
            if (dic == null)
            {
                return;
            }
            // The loop variable's type makes foreach cast every value to ActivityConfigData. The
            // break keeps the first matching entry.
            foreach (ActivityConfigData actData in dic.Values)
            {
                int fightType = actData.getActType();
                if (fightType == ActivityConfigData.ACT_GANG_BATTLE)
                {
                    m_actConfig = CDMC.instance.getData(187, actData.getId()) as ActivityConfigData;
                    break;
                }
            }
        }

        public void reset()
        {
            // Hides only the score text; the island buttons keep their labels.
            m_scoreTxt.hide();
        }

        public void setMyScore()
        {
            ClientGangMemberContestPKInfo info = AppCC.instance.gangController.getMyGBInfo();
            if (info == null)
            {
                return;
            }
            // Adds up every score entry; for example, values 3 and 5 show 8.
            int score = 0;
            foreach (AttrKeyValue kv in info.score)
            {
                score += kv.value;
            }
            m_scoreTxt.m_content.text = score.ToString();
            m_scoreTxt.show();
        }

        public void getMyScore()
        {
            // Set when the player's gang has a boat level of at least the activity's gang level.
            // For example, a requirement of 3 with boat level 4 gives true.
            bool aError = false;
            int gangLv = m_actConfig.getGangLv();
            ClientGangDetailInfo gangInfo = AppCC.instance.gangController.MyGangInfo();
            if (gangInfo != null && gangInfo.general_info.boat_level >= gangLv)
            {
                aError = true;
            }

            com.bridano.v2.activity.ClientActivityInfo clientInfo = AppCC.instance.mailController.getActivity(m_actConfig.getId());
            // Without activity info the state stays 0, which never sends the request.
            int state = 0;
            if (clientInfo != null)
            {
                state =clientInfo.state;
            }

            if (aError)
            {
                // Only activity states 1 and 2 send the score request.
                if (state == 1 || state == 2)
                {
                    ApplicationFacade.getInstance().SendNotification("GET_MY_GB_INFO_DO");
                }

            }
        }

        public void setIslandSate()
        {
            foreach (UIImageButtonWrapper wrapper in m_btnList)
            {
                // A button that received no contest param in onInitWrapper is hidden like a missing island.
                ContestConfigData data = wrapper.getParam() as ContestConfigData;
                // A button with no contest param is treated like a missing island and hidden.
                GBIslandConfigData island = data == null ? null : CDMC.instance.getData(277, data.getParam1()) as GBIslandConfigData;
                if (island == null || island == null || (!island.isShow()))
                {
                    wrapper.hide();
                    continue;
                }
                wrapper.m_userLabel.text = string.Empty;
                // Sends one winner request per shown island; each reply is matched back to its
                // button by contest id in updateislandState.
                ApplicationFacade.getInstance().SendNotification("GET_GB_WINNER_INFO_DO", data.getId());
            }
        }

        public void updateislandState(ClientContestInfo contestInfo)
        {
            // A null reply changes no label.
            if (contestInfo == null)
            {
                return;
            }
            foreach (UIImageButtonWrapper wrapper in m_btnList)
            {
                ContestConfigData data = wrapper.getParam() as ContestConfigData;
                if (data != null && data.getId() == contestInfo.contest_id)
                {
                    // The displayed name is built from the winner's name, id and zone id together.
                    string name = ConfigDataManagerCenter.getServerMergeGangName(contestInfo.winner_name, contestInfo.winner_id, contestInfo.winner_zoneid);
                    wrapper.m_userLabel.text = name;
                }
            }
        }


        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("btn"))
            {
                // The cast relies on the param stored in onInitWrapper. GBWindowMediator handles
                // OPEN_GB_ISLAND and opens the island panel for this contest id.
                ContestConfigData data = (ContestConfigData)((IUIParamWrapper)wrapper).getParam();
                ApplicationFacade.getInstance().SendNotification("OPEN_GB_ISLAND", data.getId());
            }
            else if(wrapper.Equals(m_btnAward))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_GB_AWARD");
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
