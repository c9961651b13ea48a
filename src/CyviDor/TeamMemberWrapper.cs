/*
 * Shows one team slot: a member's avatar, combat power, captain marker and kick button, plus a
 * check button and cost line that appear only in the local player's own slot. onInitWrapper must
 * run first, because it loads constant config 140 and stores a cost pair as the param of
 * m_costTxt, which updateCost reads back. setDetails resets the slot and stores the member's id in
 * m_charid. It then fills the avatar through setCharDetails from cached role data, or requests
 * fight info and leaves the avatar hidden. It finishes with updateCost, which writes a 0/1
 * affordability flag into m_costTxt.m_content; onCheckBei reads that flag on click and sends
 * SET_TEAM_SECRET_BEI_DO with either the config value or 1.
 */
using CyviDor;

using com.bridano.v2.copy;
using com.bridano.v2.item;
using com.bridano.v2;
using PureMVC.Interfaces;


namespace CyviDor
{
    public class TeamMemberWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {
        public UIRoleRenderHookWrapper m_avatar;
        public AnimationNumberWrapper m_powerNumberWrapper;
        public UIImageButtonWrapper m_btnDel;
        public UISpriteWrapper m_captainSP;
        public UIImageButtonWrapper m_btnCheck;
        public TextFieldWrapper m_costTxt;


        /// <summary>
        /// Constant config 140, loaded in onInitWrapper. Value 0 is shown in the button label and
        /// sent by updateCost and onCheckBei. Value 1 is the consume type used to build the cost
        /// pair.
        /// </summary>
        private ConstConfigData m_constConfig;

        /// <summary>
        /// UID of the member shown in this slot. reset sets it to 0, and setCharDetails compares
        /// incoming role data against it.
        /// </summary>
        private int m_charid;

        /// <summary>
        /// Set by updateCost; false when the team's best battle id is above the current battle's id
        /// or negative.
        /// </summary>
        private bool m_hasNextAward;


        protected override void onInitWrapper()
        {
            m_btnCheck.addListener(this);
            m_constConfig = ConfigDataManagerCenter.getConstConfig(140);
            // Without config 140 the method stops here, and m_costTxt gets no cost pair and no
            // label text.
            if (m_constConfig == null)
            {
                return;
            }
            int costBase = m_constConfig.getValueBy(0);
            int costBaseType = m_constConfig.getValueBy(1);
            
            // First entry of the consume list for that type with amount 1. Its key is the item
            // counted in updateCost and its value the amount required.
            KeyValueVO costPair = ConsumeUtility.getComsumeListFirstVO(costBaseType, 1);
            m_btnCheck.m_imageLabel.text = LanguageConfig.instance.getCommonString(2426, costBase);

            m_costTxt.m_content.text = LanguageConfig.instance.getCommonString(2427, costPair.m_value);
            // Stored on the text wrapper so updateCost can read the pair back without querying
            // config again.
            m_costTxt.setParam(costPair);
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_powerNumberWrapper, false, destroy);
            m_powerNumberWrapper = null;
            UIWrapperHelper.instance.dispose(m_avatar, false, destroy);
            m_avatar = null;
            UIWrapperHelper.instance.dispose(m_btnDel, false, destroy);
            m_btnDel = null;
            UIWrapperHelper.instance.dispose(m_captainSP, false, destroy);
            m_captainSP = null;
            UIWrapperHelper.instance.dispose(m_btnCheck, false, destroy);
            m_btnCheck = null;
            UIWrapperHelper.instance.dispose(m_costTxt, false, destroy);
            m_costTxt = null;
           
        }

        /// <summary>
        /// The notice dot shows only when the global TEAM_SECRET_BEI state is above 1, e.g. state 2
        /// shows it while states 0 and 1 hide it.
        /// </summary>
        public void setBeiState()
        {
            int state = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.TEAM_SECRET_BEI);
            if (state > 1)
            {
                m_btnCheck.m_noticeSP.show();
            }
            else
            {
                m_btnCheck.m_noticeSP.hide();
            }
        }

        public void updateCost()
        {
            // Hidden first so every early return below leaves the check button hidden. It is shown
            // only in the local player's slot, in a fight-type-4 battle that still has a next
            // award.
            m_btnCheck.hide();
            if (m_charid != GameCommonInfo.MY_UID)
            {
                return;
            }
            MessageMyTeamInfoChangeNoti teamInfo = AppCC.instance.teamController.getMyTeam();
            
            // Table 82 lookup by the team's battle id; a missing entry or any fight type other
            // than 4 ends the method.
            BattleConfigData curBattle = CDMC.instance.getData(82, teamInfo.battleid) as BattleConfigData;
            if (curBattle == null
                || curBattle.getFightType() != 4)
            {
                return;
            }

            m_hasNextAward = true;
            int bestBattleID = AppCC.instance.teamController.getCurTeamSecretBattleID();
            // Example: with the current battle 105, a best id of 106 clears m_hasNextAward and
            // returns. A best id of 105 or lower, but not negative, continues.
            if (bestBattleID > curBattle.getId() || bestBattleID < 0)
            {//第一名已经通关了
                m_hasNextAward = false;
                return;
            }
            m_btnCheck.show();

            // Compares the player's owned count of the pair's item key with the pair's required
            // value.
            KeyValueVO costPair = m_costTxt.getParam() as KeyValueVO;
            int curCount = ConsumeUtility.getMyCountBy(costPair.m_key,string.Empty);
            // The param of m_content becomes the flag onCheckBei reads. Owning 3 against 5 needed
            // gives 0 plus an error flash; owning enough gives 1 with the original colour.
            if (curCount < costPair.m_value)
            {
                m_costTxt.m_content.startErrorFlash();
                m_costTxt.m_content.setParam(0);
            }
            else
            {
                m_costTxt.m_content.setOrignalColor();
                m_costTxt.m_content.setParam(1);
            }

            // The config value is sent only when the state is above 1, the cost is affordable and
            // an award remains; every other case sends 1.
            int state = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.TEAM_SECRET_BEI);
            if (state > 1 && curCount >= costPair.m_value && m_hasNextAward)
            {
                int costState = m_constConfig.getValueBy(0);
                ApplicationFacade.getInstance().SendNotification("SET_TEAM_SECRET_BEI_DO", costState);
            }
            else
            {
                ApplicationFacade.getInstance().SendNotification("SET_TEAM_SECRET_BEI_DO", 1);
            }
        }

        /// <summary>
        /// Prepares the slot for reuse. With m_charid at 0, setCharDetails drops any role data
        /// until setDetails assigns a new id.
        /// </summary>
        public void reset()
        {
            this.m_btnDel.hide();
            this.m_captainSP.hide();
            this.m_avatar.hide();
            this.m_powerNumberWrapper.hide();
            m_charid = 0;

            m_btnCheck.hide();
        }

        public void setCharDetails(RoleData roleData)
        {
            // Role data for any other UID is ignored, so a reply for a character no longer in this
            // slot leaves it unchanged.
            if (roleData.getUID() != m_charid)
            {
                return;
            }
            
            this.m_avatar.setParam(roleData);
            this.m_avatar.show();
            this.m_powerNumberWrapper.show();
			int pkpower = roleData.getPKPower();
            this.m_powerNumberWrapper.setNum(pkpower,pkpower,0.0f,0.0f,null,null,false);
            // The local player's render texture comes through trySetMyRenderTexture, while other
            // players are rendered from the passed role data; both calls pass 917.
            if (m_charid == GameCommonInfo.MY_UID)
            {
                ApplicationControllerCenter.getInstance().textureRenderApplicationController().trySetMyRenderTexture(this.m_avatar, 917, false);
            }
            else
            {
                ApplicationControllerCenter.getInstance().textureRenderApplicationController().trySetRenderTextureByRoleData(roleData,this.m_avatar, 917);
            }

            // Equipped titles of both title types go to the avatar header together.
            int titleID = roleData.getEquipTypeTitle(TitleConfigData.TYPE_1);
            int titleID2 = roleData.getEquipTypeTitle(TitleConfigData.TYPE_2);
            this.m_avatar.setHeaderTitle(titleID, titleID2);
        }

        public void setDetails(TeamMemberInfo member)
        {
            // Reset runs before the null check, so a null member leaves an empty slot and nothing
            // from the previous member carries over.
            this.reset();
            if (member == null)
            {
                return;
            }
            this.setParam(member);
            m_charid = member.charid;
            this.m_btnDel.setParam(member.charid);
            
            if (member.isCaptain)
            {
                this.m_captainSP.show();
            }
            
            int captainId = ApplicationControllerCenter.instance.teamController.getTeamCaptain();
            // The kick button shows only when the local player is captain and this slot holds
            // someone else; its param is that member's char id.
            if (captainId == GameCommonInfo.MY_UID && member.charid != GameCommonInfo.MY_UID)
            {
                this.m_btnDel.show();
            }

            RoleData roleData = null;
            // The local player's data comes from the player controller; other members come from
            // the role cache, keyed by char id and zone id.
            if (member.charid == GameCommonInfo.MY_UID)
            {
                roleData = AppCC.instance.myPlayerController.getRoleData();
            }
            else
            {
                roleData = AppCC.instance.roleDataController.getFirstRole(member.charid, member.zoneid);
            }

            // On a cache miss the avatar stays hidden and a fight-info request is sent for this
            // char id and zone.
            if (roleData == null)
            {
                GetCharVO param = new GetCharVO();
                param.charId = member.charid;
                param.zoneId = member.zoneid;
                ApplicationFacade.getInstance().SendNotification("GET_CHAR_FIGHT_INFO_DO", param);
            }
            else
            {
                this.setCharDetails(roleData);
            }
            // Runs after m_charid is set, because updateCost compares it with the local UID.
            this.updateCost();
        }

        private void onCheckBei()
        {
            int state = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.TEAM_SECRET_BEI);
            int costState = m_constConfig.getValueBy(0);
            // At state 1 the click needs the updateCost flag to be above 0: a flag of 0 shows a
            // prompt with common string 243, and a flag of 1 sends the config value. Any other
            // state sends 1.
            if (state == 1)
            {
                bool costResult = false;
                // The cast expects updateCost to have stored an int flag in this param.
                int curCount = (int)m_costTxt.m_content.getParam();
                if (curCount > 0)
                {
                    costResult = true;
                }
                if (!costResult)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(243), true, PromptDefine.AudioStyle.Common);
                    return;
                }
                ApplicationFacade.getInstance().SendNotification("SET_TEAM_SECRET_BEI_DO", costState);
            }
            else
            {
                ApplicationFacade.getInstance().SendNotification("SET_TEAM_SECRET_BEI_DO", 1);
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Only m_btnCheck is handled; this class registers no listener on m_btnDel.
            if (wrapper.Equals(m_btnCheck))
            {
                onCheckBei();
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
