/*
 * Fills one member slot of a group panel. setDetails clears the slot, stores the member's char id,
 * shows the captain marker and looks up role data: the player's own, or the first cached role for
 * that id. If no role data is found, it requests the character's fight info and returns.
 * setCharDetails, called from setDetails or separately with role data, fills the avatar only when
 * the data's UID matches the stored id.
 */
using UnityEngine;
using CyviDor;
using com.bridano.v2.copy;

namespace CyviDor
{
    public class BandMemberWrapper : UIParamWrapper
    {
        public UIRoleRenderHookWrapper m_avatar;
        public UIImageButtonWrapper m_btnInvite;
        public UISpriteWrapper m_captainSP;

        /// <summary>
        /// After reset this is 0, so setCharDetails ignores role data with a nonzero UID until
        /// setDetails stores a member id.
        /// </summary>
        private int m_charid;

        public BandMemberWrapper()
            : base()
        {
        }

        override protected void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_avatar, false, destroy);
            m_avatar = null;

            UIWrapperHelper.instance.dispose(m_btnInvite, false, destroy);
            m_btnInvite = null;

            UIWrapperHelper.instance.dispose(m_captainSP, false, destroy);
            m_captainSP = null;
        }

        public void reset()
        {
            m_btnInvite.show();

            m_captainSP.hide();

            m_avatar.hide();
            m_charid = 0;
        }

        public void setCharDetails(RoleData roleData)
        {
            // Role data for any other character, such as a late reply for a previous member, is
            // dropped without changing the slot.
            if (roleData.getUID() != m_charid)
            {
                return;
            }

            m_avatar.setParam(roleData);
            m_avatar.show();

            // The player's own avatar gets its texture through a separate call from other
            // characters' avatars.
            if (m_charid == GameCommonInfo.MY_UID)
            {
                ApplicationControllerCenter.getInstance().textureRenderApplicationController().
                    trySetMyRenderTexture(m_avatar, 917);
            }
            else
            {
                ApplicationControllerCenter.getInstance().textureRenderApplicationController().
                    trySetRenderTextureByRoleData(roleData, m_avatar, 917);
            }

            int titleType1 = roleData.getEquipTypeTitle(TitleConfigData.TYPE_1);
            int titleType2 = roleData.getEquipTypeTitle(TitleConfigData.TYPE_2);

            m_avatar.setHeaderTitle(titleType1, titleType2);
        }

        public void setDetails(TeamMemberInfo member)
        {
            // Resetting first means a null member leaves an empty slot with the invite button
            // showing and no avatar.
            reset();

            if (member == null)
            {
                return;
            }

            m_btnInvite.hide();

            setParam(member);

            m_charid = member.charid;

            if (member.isCaptain)
            {
                m_captainSP.show();
            }

            //hook 角色
            RoleData roleData = null;

            if (member.charid == GameCommonInfo.MY_UID)
            {
                roleData = AppCC.instance.myPlayerController.getRoleData();
            }
            else
            {
                roleData = AppCC.instance.roleDataController.getFirstRole(member.charid);
            }

            // Until matching role data reaches setCharDetails, the avatar stays hidden, as reset
            // left it.
            if (roleData == null)
            {
                GetCharVO gcvo = new GetCharVO();
                gcvo.charId = member.charid;
                gcvo.zoneId = AppCC.instance.myPlayerController.getMyZoneId();
                ApplicationFacade.getInstance().SendNotification(
                   "GET_CHAR_FIGHT_INFO_DO",
                     gcvo);

                return;
            }

            setCharDetails(roleData);
        }
    }
}
