/*
 * Fills one gang member slot. An empty slot shows only the invite button. A filled slot shows the
 * member's avatar, combat power, captain mark, online label, and whichever check, kick or replace
 * buttons suit the viewer's own job. setDetails drives the flow: it resets the slot, stores the
 * member as the param and its role id in m_charid, then either draws cached role data at once or
 * sends a GET_CHAR_FIGHT_INFO_DO notification. setCharDetails takes role data that arrives later
 * and drops any whose UID no longer matches m_charid. setCapLogoutState reads the stored param, so
 * it acts only after setDetails has set it.
 */
using UnityEngine;
using com.bridano.v2.gang;

namespace CyviDor
{
    public class BandMemberAvatarWrapper : UIParamWrapper
    {
        public UIRoleRenderHookWrapper m_avatar;
        public AnimationNumberWrapper m_powerNumberWrapper;
        public UIImageButtonWrapper m_btnCheck;
        public UISpriteWrapper m_captainSP;
        public UILabelWrapper m_stateTxt;
        public UIImageButtonWrapper m_btnInvite;
        public UIImageButtonWrapper m_btnReplace;
        public UIImageButtonWrapper m_btnKick;
        /// <summary>
        /// Role id of the member shown, where 0 marks an empty slot. setCharDetails and
        /// updateOnlineState both key off it.
        /// </summary>
        private int m_charid = 0;
        /// <summary>
        /// Loaded on the first setCapLogoutState call and kept afterwards. Its first int value goes
        /// into m_descSecs, the wait that must pass after the captain logs out before the replace
        /// button is enabled.
        /// </summary>
        private ConstConfigData m_ConstConfig = null;
        private int m_descSecs = 0;
        #region 接口实现
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnReplace, false, destroy);
            m_btnReplace = null;
            UIWrapperHelper.instance.dispose(m_btnKick, false, destroy);
            m_btnKick = null;
            UIWrapperHelper.instance.dispose(m_powerNumberWrapper, false, destroy);
            m_powerNumberWrapper = null;
            UIWrapperHelper.instance.dispose(m_avatar, false, destroy);
            m_avatar = null;
            UIWrapperHelper.instance.dispose(m_btnCheck, false, destroy);
            m_btnCheck = null;
            UIWrapperHelper.instance.dispose(m_captainSP, false, destroy);
            m_captainSP = null;
            UIWrapperHelper.instance.dispose(m_btnInvite, false, destroy);
            m_btnInvite = null;
        }

        /// <summary>
        /// Returns the slot to its empty state: invite shown, everything else hidden, m_charid
        /// cleared. The state label is left alone here because updateOnlineState sets it.
        /// </summary>
        public void reset()
        {
            this.m_btnInvite.show();
            this.m_btnCheck.hide();
            this.m_captainSP.hide();
            if (m_btnReplace != null)
            {
                m_btnReplace.hide();
                m_btnKick.hide();
            }
            this.m_avatar.hide();
            this.m_powerNumberWrapper.hide();
            this.m_charid = 0;
        }

        /// <summary>
        /// The label shows for an online member, and for the player's own slot whether or not the
        /// friend list reports it online.
        /// </summary>
        public void updateOnlineState()
        {
           int uid = m_charid;
            bool isOnline = AppCC.instance.friendController.isCharOnLine(m_charid);
            if (isOnline || uid == GameCommonInfo.MY_UID)
            {
                m_stateTxt.text = LanguageConfig.instance.getCommonString(173);
                m_stateTxt.show();
            }
            else
            {
                m_stateTxt.text = string.Empty;
                m_stateTxt.hide();
            }

        }

        public void setCharDetails(RoleData roleData)
        {
            // Data whose UID differs from m_charid is ignored, so m_charid must already be set
            // when this is called.
            if (roleData.getUID() != m_charid) return;
            m_avatar.setParam(roleData);
            m_avatar.show();
            m_powerNumberWrapper.show();
            int pkpower = roleData.getPKPower();
            m_powerNumberWrapper.setNum(pkpower, pkpower, 0, 0, null, null, false);
            // The player's own avatar takes a different render-texture call from other members.
            if (m_charid == GameCommonInfo.MY_UID)
            {
                AppCC.instance.textureRenderApplicationController().trySetMyRenderTexture(m_avatar, 917, false);
            }
            else
            {
                AppCC.instance.textureRenderApplicationController().trySetRenderTextureByRoleData(roleData, m_avatar, 917);
            }
            int titleId_1 = roleData.getEquipTypeTitle(TitleConfigData.TYPE_1);
            int titleId_2 = roleData.getEquipTypeTitle(TitleConfigData.TYPE_2);
            m_avatar.setHeaderTitle(titleId_1, titleId_2);
        }

        /// <summary>
        /// Shows the replace button only when the given member is this slot's captain and the
        /// viewer is not captain. The button is enabled once server time minus the captain's
        /// logout_date reaches the configured wait. With server time 10000, logout 9000 and a wait
        /// of 600, the gap of 1000 enables it; with a wait of 1200 it stays disabled.
        /// </summary>
        public void setCapLogoutState(ClientGangMemberInfo bandMember)
        {
            // Hidden first, so a slot that does not qualify never keeps the button from an earlier
            // call.
            m_btnReplace.hide();
            ClientGangMemberInfo data = (ClientGangMemberInfo)getParam();

            if (data == null) return;
            // Only the member stored by setDetails is handled. Any other member returns with the
            // button hidden.
            if (bandMember.role_id != data.role_id)
            {
                return;
            }
            if (m_ConstConfig == null)
            {
                m_ConstConfig = ConfigDataManagerCenter.getConstConfig(ConstConfigData.CAPTAIN_OUT);

                m_descSecs = m_ConstConfig.getFirstIntValue();
            }
            ClientGangMemberInfo myInfo = AppCC.instance.gangController.getBandMember(GameCommonInfo.MY_UID);
            bool isCap = false;
            if (myInfo.job == kGangJobType.GangJobType_Captain)
            {
                isCap = true;
            }
            if (bandMember.job == kGangJobType.GangJobType_Captain && !isCap)
            {
                m_btnReplace.show();
                int serverTime = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.SERVER_TIME);
                int capLogoutTime = data.logout_date;
                int dirTime = serverTime - capLogoutTime;
                bool versable = false;
                if (dirTime >= m_descSecs)
                {
                    versable = true;
                }
                if (versable)
                {
                    m_btnReplace.isEnabled = true;
                }
                else
                {
                    m_btnReplace.isEnabled = false;
                }
            }
        }

        public void setDetails(ClientGangMemberInfo member)
        {
            // reset runs before the null check, so a null member leaves an empty invite slot.
            reset();
            if (member == null) return;
            setParam(member);
            // Set here because setCharDetails, called further down, checks the incoming UID
            // against it.
            m_charid = member.role_id;


            m_btnCheck.setParam(member.role_id);

            ClientGangMemberInfo myInfo = AppCC.instance.gangController.getBandMember(GameCommonInfo.MY_UID);

            bool isChairman = false;
            if (myInfo.job == kGangJobType.GangJobType_Captain)
            {
                isChairman = true;
            }

            bool isMemberChairman = false;
            if (member.job == kGangJobType.GangJobType_Captain)
            {
                isMemberChairman = true;
            }
            if (isMemberChairman)
            {
                m_captainSP.show();
                // A captain viewing their own slot gets no replace button. setCapLogoutState,
                // which needs the setParam above, handles every other viewer.
                if (!isChairman)
                {
                    setCapLogoutState(member);
                }
            }
            else
            {
                m_captainSP.hide();
                // Kick is offered only to a captain viewer, and never on the viewer's own slot.
                if (isChairman && member.role_id != GameCommonInfo.MY_UID)
                {
                    m_btnKick.show();
                }
            }
            m_btnKick.setParam(member.role_id);
            m_btnReplace.setParam(member.role_id);
            m_btnInvite.hide();
            m_btnCheck.show();
            RoleData roleData = null;
              if (member.role_id == GameCommonInfo.MY_UID)
            {
                roleData = AppCC.instance.myPlayerController.getRoleData();
            }
            else
            {
                roleData = AppCC.instance.roleDataController.getFirstRole(member.role_id);
            }

            // With no cached role data, the details are requested through a notification. The
            // avatar and power stay hidden until setCharDetails receives matching data.
            if (roleData == null)
            { 
                GetCharVO param = new GetCharVO();
                param.charId = member.role_id;
                param.zoneId = AppCC.instance.myPlayerController.getMyZoneId();
                ApplicationFacade.getInstance().SendNotification("GET_CHAR_FIGHT_INFO_DO", param);
            }
            else
            {
                setCharDetails(roleData);
            }
            updateOnlineState();
        }
        #endregion 接口实现
    }

}
