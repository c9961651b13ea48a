/*
 * Shows the player's band panel: name, ID, captain, member count, total power, ladder level, rank
 * and score, and one avatar slot per member. The owner fills it by calling setDetails, which in
 * turn calls setMemberInfo, and setTianTi; band data comes from the gang controller and score data
 * from PkMatchProxy. reset clears the online-role list, so the next setMemberInfo asks again for
 * online states, and updateOnlineState and updateCaptionState later refresh the visible slots.
 * Clicks on the panel buttons and on each slot's buttons arrive in onUIButtonWrapperClick, which
 * routes them by wrapper identity or buttonKey into notifications, prompts or a popup menu.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using com.bridano.v2.gang;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
    public class BandTotleWrapper : UIWrapper,IPromptEventListener,IUIButtonWrapperEventListener,IPopupEventListener
    {
        public TextFieldWrapper m_nameTxt;
        public TextFieldWrapper m_IDTxt;
        public TextFieldWrapper m_captainTxt;
        public TextFieldWrapper m_countTxt;
        public TextFieldWrapper m_powerTxt;
        public UIImageButtonWrapper m_btnQuit;
        public UIImageButtonWrapper m_btnTianTi;
        public TextFieldWrapper m_levelTxt;
        public TextFieldWrapper m_rankTxt;
        public TextFieldWrapper m_scoreTxt;
        public UIWrapper m_memberCon;

        /// <summary>
        /// Avatar slots filled in order by setMemberInfo; the number of slots caps how many members
        /// can be shown.
        /// </summary>
        public List<BandMemberAvatarWrapper> m_mySelectList = null;
        /// <summary>
        /// Band size limit from the GANG_CONST config, shown after the slash in m_countTxt; it
        /// stays 0 if that config is missing.
        /// </summary>
        private int m_maxmember;
        /// <summary>
        /// Role IDs sent with GET_ONLINE_STATE_DO; a non-empty list means the request was already
        /// made since the last reset.
        /// </summary>
        private List<int> m_onlineList;
        /// <summary>
        /// The key holds this player's band ID and the value holds the captain's role ID; both are
        /// rewritten on each setMemberInfo call.
        /// </summary>
        private KeyValueVO m_capVO;
  
        public BandTotleWrapper()
        {

        }

        /// <summary>
        /// Disposes each child wrapper and the slot list and nulls the references, so methods that
        /// touch these fields cannot run after this.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_captainTxt, false, destroy, true);
            m_captainTxt = null;

            UIWrapperHelper.instance.dispose(m_countTxt, false, destroy, true);
            m_countTxt = null;

            UIWrapperHelper.instance.dispose(m_powerTxt, false, destroy, true);
            m_powerTxt = null;

            UIWrapperHelper.instance.dispose(m_levelTxt, false, destroy, true);
            m_levelTxt = null;

            UIWrapperHelper.instance.dispose(m_rankTxt, false, destroy, true);
            m_rankTxt = null;

            UIWrapperHelper.instance.dispose(m_scoreTxt, false, destroy, true);
            m_scoreTxt = null;

            UIWrapperHelper.instance.dispose(m_memberCon, false, destroy, true);
            m_memberCon = null;


            UIWrapperHelper.instance.dispose(m_btnTianTi, false, destroy, true);
            m_btnTianTi = null;

            UIWrapperHelper.instance.dispose(m_btnQuit, false, destroy, true);
            m_btnQuit = null;

            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy, true);
            m_nameTxt = null;

            UIWrapperHelper.instance.dispose(m_IDTxt, false, destroy, true);
            m_IDTxt = null;

            UIWrapperHelper.instance.dispose(m_countTxt, false, destroy, true);
            m_countTxt = null;

            UIWrapperHelper.instance.dispose<BandMemberAvatarWrapper>(m_mySelectList,false, destroy, true);
            m_mySelectList = null;





        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            m_onlineList = new List<int>();

            m_btnQuit.addListener(this);
            m_btnTianTi.addListener(this);

            // A missing config returns here, before the loop below, which leaves m_maxmember at 0
            // and no slot button wired or keyed.
            GangConstConfigData t_constData = CDMC.instance.getData((int)ConfigDataType.GANG_CONST, GangConstConfigData.BAND_MAX_MEMBER) as GangConstConfigData;
            if (t_constData == null)
            {
                return;
            }

            m_maxmember = t_constData.getFirstIntValue();

            // All slots share this panel as their listener, so the buttonKey set on each button is
            // what onUIButtonWrapperClick uses to tell the four slot actions apart.
            foreach (BandMemberAvatarWrapper item in m_mySelectList)
            {
                item.m_btnCheck.addListener(this);
                item.m_btnCheck.buttonKey = "member";

                item.m_btnInvite.addListener(this);
                item.m_btnInvite.buttonKey = "invite";

                item.m_btnReplace.addListener(this);
                item.m_btnReplace.buttonKey = "replace";

                item.m_btnKick.addListener(this);
                item.m_btnKick.buttonKey = "kick";


            }


        }

        /// <summary>
        /// Releases the render texture of each slot's avatar whose param is a RoleData; slots with
        /// any other param, or none, are skipped.
        /// </summary>
        public void destory()
        {
            foreach (BandMemberAvatarWrapper item in m_mySelectList)
            {
                RoleData t_roleData = item.m_avatar.getParam() as RoleData;
                if (t_roleData != null)
                {
                    AppCC.instance.textureRenderApplicationController().tryReleaseRenderTextureByRoleData(t_roleData, item.m_avatar, false);
                }

            }
          
        }

        /// <summary>
        /// Passes the same role to every slot.
        /// </summary>
        public void setRoleDate(RoleData role)
        {
            foreach (BandMemberAvatarWrapper item in m_mySelectList)
            {
                item.setCharDetails(role);
            }

        }

        public void resetScroll()
        {
            foreach (BandMemberAvatarWrapper item in m_mySelectList)
            {
                item.reset();
            }

        }

        public void reset()
        {
            // Emptying the list makes the next setMemberInfo collect role IDs again and send a
            // fresh online-state request.
            m_onlineList.Clear();
            this.resetScroll();

        }

        /// <summary>
        /// Sort comparer that orders by job first; within the same job it compares role_id with the
        /// arguments swapped, which reverses that order relative to the job comparison.
        /// </summary>
        private int Compare(ClientGangMemberInfo x, ClientGangMemberInfo y)
        {
            if (y.job != x.job)
            {
                return UtilityFunction.compareInt((int)x.job, (int)y.job);
            }
            return UtilityFunction.compareInt(y.role_id, x.role_id);
        }

        public void setDetails()
        {
            ClientGangDetailInfo t_data = AppCC.instance.gangController.getMyBandInfo();
            // Nothing is updated when the player has no band info.
            if (t_data == null)
            {
                return;
            }

            List<ClientGangMemberInfo> t_list = AppCC.instance.gangController.getBandMemeberList(); 

            m_nameTxt.m_label.text = ConfigDataManagerCenter.getServerMergeGangName(t_data.general_info.gang_name, t_data.general_info.gang_id, -1);
            m_IDTxt.m_content.text = t_data.general_info.gang_id.ToString();

           

            ClientGangMemberInfo t_info = AppCC.instance.gangController.getBandMember(t_data.general_info.captain_id);
            ClientGangMemberInfo t_myinfo = AppCC.instance.gangController.getBandMember(GameCommonInfo.MY_UID);
            // If the captain is not found among the members, the captain text keeps its previous
            // value.
            if (t_info != null)
            {
                m_captainTxt.m_content.text = GameFunction.getServerMergeName(t_info.role_name, t_info.role_id, -1);
            }

            // Built from the member count, "/" and m_maxmember, so 3 members with a limit of 5
            // read as 3/5.
            m_countTxt.m_content.text = StringUtils.combine(t_list.Count, "/", m_maxmember);

              
            



            // Slots and total power are refreshed on every setDetails call.
            this.setMemberInfo();



        }

        public void setTianTi()
        {
            ClientPKScorePlayerInfo t_data = PkMatchProxy.getMyPKScoreInfoHelper();
            // Without score info the ladder fields keep their old values.
            if (t_data == null)
            {
                return;
            }

            // The level config is looked up by the current score; its name and icons drive the
            // level label and the two sprites, whose names get the "band" and "small_" prefixes.
            PkScoreLvConfigData conif = ConfigDataManagerCenter.getPkScoreLvConfig(t_data.score);

            m_levelTxt.m_label.text = conif.getName();
            m_levelTxt.m_bgSP.spriteName = StringUtils.combine("band", conif.getBigIcon());
            m_levelTxt.m_SP.spriteName = StringUtils.combine("small_", conif.getSmallIcon());

            m_levelTxt.m_bgSP.snap();
            m_levelTxt.m_SP.snap();

            

            m_rankTxt.m_content.text = t_data.rank.ToString();

            // A rank of zero or below is shown as a common string instead of the number.
            if (t_data.rank <= 0)
            {
                m_rankTxt.m_content.text = LanguageConfig.instance.getCommonString((int)CommonStringData.STRING_1724);
            }
            m_scoreTxt.m_content.text = t_data.score.ToString();


        }

        public void setMemberInfo()
        {
            // Every slot is reset before the fill below, so slots left unfilled start from their
            // reset state.
            this.resetScroll();
            int t_totlePower = 0;

            List<ClientGangMemberInfo> t_list = AppCC.instance.gangController.getBandMemeberList();
            
            // Sorted with Compare so that slot order follows job, then role_id.
            t_list.Sort(Compare);

            bool t_isNeedQuest = false;

            // Role IDs are collected only when the online list is empty, that is, on the first
            // call after construction or reset.
            if (m_onlineList.Count == 0)
            {
                t_isNeedQuest = true;
            }

            if (m_capVO == null)
            {
                m_capVO = new KeyValueVO(0, 0);
            }
               
            m_capVO.m_key = AppCC.instance.myPlayerController.getRoleData().getBandID();

            // Members beyond the slot count are skipped entirely. With 6 members and 5 slots, the
            // sixth member is not shown, not counted in total power and not added to the online
            // request.
            for (int i = 0; i < t_list.Count; ++i)
            {
                if (i >= m_mySelectList.Count)
                {
                    break;
                }
            
                BandMemberAvatarWrapper t_member = m_mySelectList[i];
                t_member.setDetails(t_list[i]);
                t_totlePower += t_list[i].pk_power;

                if (t_isNeedQuest)
                {
                    m_onlineList.Add(t_list[i].role_id);
                }

                // The captain's role ID goes into m_capVO.m_value; if no member has the captain
                // job, the previous value stays.
                if (t_list[i].job == kGangJobType.GangJobType_Captain)
                {
                    m_capVO.m_value = t_list[i].role_id;
                }
            }

            m_powerTxt.m_content.text = t_totlePower.ToString();

            // An empty band sends no request and leaves the list empty, so the next call tries
            // again.
            if (t_isNeedQuest && m_onlineList.Count > 0 )
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GET_ONLINE_STATE_DO, m_onlineList);
            }

           

        }

        public void updateOnlineState()
        {
            // Hidden slots are skipped; each visible slot refreshes its own online indicator.
            foreach (BandMemberAvatarWrapper item in m_mySelectList)
            {
                if (item.visible == false)
                {
                    continue;
                }
                item.updateOnlineState();
            }

        }

        public void updateCaptionState(ClientGangMemberInfo bandMember)
        {
            // Each visible slot receives the same member info and sets its own captain logout
            // display from it.
            foreach (BandMemberAvatarWrapper item in m_mySelectList)
            {
                if (item.visible == false)
                {
                    continue;
                }
                item.setCapLogoutState(bandMember);

            }
        }


        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {

            // Only Ok sends EXIT_BAND_DO, and only when the param is "quit", which the quit button
            // below supplies; Cancel does nothing.
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                string t_info = (string)param;
                if (t_info.Equals("quit"))
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.EXIT_BAND_DO);
                }
                
            }

        }


        public void onClickPopUpMenu(PopbtnInfo info)
        {

            // Only popup entries of type 1 are handled, through RoleUtility.processClickNickName.
            if(info.m_type==1){
                RoleUtility.processClickNickName(info);
                
            }


        }


        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // The two panel buttons are matched by identity before any buttonKey check, because
            // keys are set only on slot buttons.
            if (m_btnQuit.Equals(wrapper))
            {
                ClientPKScorePlayerInfo t_data = PkMatchProxy.getMyPKScoreInfoHelper();

                // Without score info no quit prompt is shown.
                if (t_data == null)
                {
                    return;
                }

                PkScoreLvConfigData t_config = ConfigDataManagerCenter.getPkScoreLvConfig(t_data.score);

                string t_msg = LanguageConfig.instance.getCommonString((int)CommonStringData.STRING_2326);

                List<ClientGangMemberInfo> t_list = AppCC.instance.gangController.getBandMemeberList();

                // The warning that names the quit score is used only when the level's quit score
                // is positive and the band has more than one member; a player alone in the band
                // always sees the plain message.
                if (t_config.getQuitScore() > 0 && t_list.Count > 1)
                {
                    t_msg = LanguageConfig.instance.getCommonString((int)CommonStringData.STRING_2325,t_config.getQuitScore());
                }


              
             


                // The "quit" string comes back as the param of onPromptResponse.
                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(
                    t_msg,
                    string.Empty,
                    "quit",
                    PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this,
                    PromptDefine.AudioStyle.Confirm);
            }
            else if (m_btnTianTi.Equals(wrapper))
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_PK_SCORE);
            }
            else if (wrapper.buttonKey.Equals("kick"))
            {
                // Slot buttons carry the target member's role ID as their param, cast here to int.
                int t_roleID = (int)wrapper.getParam();
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_KICK_BAND_MEMBER, t_roleID);
            }
            else if (wrapper.buttonKey.Equals("replace"))
            {
                int t_roleID = (int)wrapper.getParam();

                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_REPLACE_BAND_CAPTAIN, t_roleID);

            }
            else if (wrapper.buttonKey.Equals("invite"))
            {
                int t_roleID = AppCC.instance.gangController.getBandCaptainID();


                // Only the captain may invite; anyone else gets a guide message and nothing opens.
                if (t_roleID != GameCommonInfo.MY_UID)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString((int)CommonStringData.STRING_2317),
                        true, PromptDefine.AudioStyle.Common);

                    return;
                }



                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_SIMPLE_FRIEND,FriendSimpleMediator.BAND);
            }
            else if (wrapper.buttonKey.Equals("member"))
            {
                int t_roleID = (int)wrapper.getParam();
                // Opens popup menu type 3 for the member, with the role ID passed as a string; the
                // chosen entry comes back through onClickPopUpMenu.
                ApplicationControllerCenter.getInstance().popUpController.showPopupMenu(3, this, t_roleID.ToString());

            }


        }

        /// <summary>
        /// Double-clicks and presses are ignored.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
            
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
            
        }


        

    }
}
