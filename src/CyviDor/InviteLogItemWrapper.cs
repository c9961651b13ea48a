/*
 * Fills one row of the invite log list from a server invite record and keeps the row's accept,
 * refuse and check buttons in step with what the local player may do. setDetails first calls
 * reset, then writes the common fields, then shows extra widgets and may disable the accept button
 * according to the invite type. Last, it switches between the buttons and the already-handled
 * label according to has_accept. The ids it stores are read back later: the button params by the
 * list's click handler, m_charid by updateState, and m_inviteid by the list when it refreshes
 * rows.
 */
using System;

namespace CyviDor
{
    public class InviteLogItemWrapper : UIParamWrapper
    {

        public UISpriteWrapper m_bgSp;
        public UIImageButtonWrapper m_btnOK;
        public UIImageButtonWrapper m_btnRefuse;
        public UIWrapper m_powerContainer;
        public  AnimationNumberWrapper  m_powerNumberWrapper;
        public TextFieldWrapper m_gangTxt;
        public TextFieldWrapper m_bandTxt;
        public UILabelWrapper m_bottomTxt;
        public UILabelWrapper m_assitYetTxt;
        public TextFieldWrapper m_nameTxt;
        public UISpriteWrapper m_inviteSP;
        public UILabelWrapper m_descTxt;
        public UIImageButtonWrapper m_btnCheck;
        public UISpriteWrapper m_stateSP;
        public UISpriteWrapper m_headSP;
        /// <summary>
        /// Id of the invite shown in this row, copied from the record in setDetails; the owning
        /// list reads it to fetch the current record again when refreshing.
        /// </summary>
        [UnityEngine.HideInInspector]
        public int m_inviteid;
        /// <summary>
        /// Target character id from the record; updateState uses it to pick the state icon.
        /// </summary>
        [UnityEngine.HideInInspector]
        public int m_charid;


        /// <summary>
        /// Hands each child wrapper to the shared helper with the same destroy flag and then clears
        /// the field, so the row no longer holds the reference.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_bgSp, false, destroy);
            m_bgSp = null;
            UIWrapperHelper.instance.dispose(m_btnOK, false, destroy);
            m_btnOK = null;
            UIWrapperHelper.instance.dispose(m_btnRefuse, false, destroy);
            m_btnRefuse = null;
            UIWrapperHelper.instance.dispose(m_powerNumberWrapper, false, destroy);
            m_powerNumberWrapper = null;
            UIWrapperHelper.instance.dispose(m_powerContainer, false, destroy);
            m_powerContainer = null;
            UIWrapperHelper.instance.dispose(m_bottomTxt, false, destroy);
            m_bottomTxt = null;
            UIWrapperHelper.instance.dispose(m_assitYetTxt, false, destroy);
            m_assitYetTxt = null;
            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy);
            m_nameTxt = null;
            UIWrapperHelper.instance.dispose(m_inviteSP, false, destroy);
            m_inviteSP = null;
            UIWrapperHelper.instance.dispose(m_descTxt, false, destroy);
            m_descTxt = null;
            UIWrapperHelper.instance.dispose(m_btnCheck, false, destroy);
            m_btnCheck = null;
            UIWrapperHelper.instance.dispose(m_stateSP, false, destroy);
            m_stateSP = null;
            UIWrapperHelper.instance.dispose(m_headSP, false, destroy);
            m_headSP = null;

        }

        protected override void  onInitWrapper()
        {
 	        base.onInitWrapper();
        }

        /// <summary>
        /// Hides the widgets that only some invite types use and blanks the bottom text. Rows are
        /// reused for different records, so without this a row could keep a gang name or power box
        /// from the record it showed before.
        /// </summary>
        public void reset()
        {
            m_powerContainer.hide();
            m_gangTxt.hide();
            m_bandTxt.hide();
            m_bottomTxt.text = string.Empty;
        }

        /// <summary>
        /// Shows the icon named by RoleUtility for m_charid, or hides the icon when that name is
        /// empty. The null check lets the row work when no state sprite is bound.
        /// </summary>
        public void updateState()
        {
            if (m_stateSP != null)
            {
                string spname = RoleUtility.getNameIconSpriteName(m_charid);
                if (!spname.Equals(string.Empty))
                {
                    m_stateSP.spriteName = spname;
                    m_stateSP.show();
                }
                else
                {
                    m_stateSP.hide();
                }

            }
           
        }



        /// <summary>
        /// Order matters: reset runs first, and the OK button and bottom text colour are put back
        /// to their defaults before the type branches, because a branch may disable OK or start an
        /// error flash on a reused row. The has_accept block runs after the branches and only
        /// changes visibility, so a branch's isEnabled value stays in force when the buttons are
        /// shown.
        /// </summary>
        public void setDetails(com.bridano.v2.social.ClientInviteLog member)
        {
            reset();
            m_charid = member.target_charid;
            m_inviteid = member.invite_id;
            // The label part of the name field holds the target level and the content part the
            // server-merged name.
            m_nameTxt.m_label.text = StringUtils.combine(string.Empty, member.target_charlevel);

            m_nameTxt.m_content.text = GameFunction.getServerMergeName(member.target_charname, member.target_charid);
            m_powerNumberWrapper.setNum(member.target_power, member.target_power);
            m_descTxt.text = member.desc;
            // The sprite name is built from the prefix and the invite type, so each type shown
            // needs its own sprite.
            m_inviteSP.spriteName = StringUtils.combine("invite", member.type);

            // The list's click handler casts these params back to int: the check button carries
            // the character id, and OK and refuse carry the invite id.
            m_btnCheck.setParam(m_charid);
            m_btnOK.setParam(m_inviteid);
            m_btnRefuse.setParam(m_inviteid);
            m_bottomTxt.setOrignalColor();
            m_btnOK.isEnabled = true;

            if (member.type == com.bridano.v2.social.kInviteLogType.InviteLogType_Campus)
            {
                // A missing grade entry leaves the grade name empty, but the prompt text is still
                // formatted with it.
                CampusGradeConfigData gradeInfo = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CAMPUS_GRADE, member.target_campusgrade) as CampusGradeConfigData;
                string gradeName = string.Empty;
                if(gradeInfo!=null){
                    gradeName = gradeInfo.getName();
                }

                m_bottomTxt.text = LanguageConfig.instance.getCommonString(OrderDefine.COMMON_CAMPUS_GRADE_INVITE, gradeName);
            }
            else if (member.type == com.bridano.v2.social.kInviteLogType.InviteLogType_PVE)
            {
                BattleConfigData battleData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.BATTLE, member.battle_id) as BattleConfigData;
                CopyConfigData copyData = null;
                // Elite main battles read the first copy in the battle's copy list and always show
                // the level it needs. For example, an open level of 30 against a player at level
                // 25 disables OK and flashes the text, while level 30 or more leaves it enabled.
                if (battleData.getFightType() == BattleConfigData.FIGHT_TYPE_ELITE_MAIN)
                {
                    copyData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY, battleData.getCopyList()[0]) as CopyConfigData;
                    string levelSTR = LanguageConfig.instance.getCommonString(OrderDefine.COMMON_NEED_LEVEL_START, copyData.getOpenLevel());
                    m_bottomTxt.text = levelSTR;
                    int myRoleLV = AppCC.instance.myPlayerController.getRoleData().getLevel();
                    if (myRoleLV < copyData.getOpenLevel())
                    {
                        m_btnOK.isEnabled = false;
                        m_bottomTxt.startErrorFlash();
                    }
                }
               else if (battleData.getFightType() == BattleConfigData.FIGHT_TYPE_TEAM_SECRET)
                {
                    // Team secret rows clear the bottom text and keep OK enabled.
                    copyData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY, battleData.getCopyList()[0]) as CopyConfigData;
                    m_bottomTxt.text = string.Empty;

                    m_btnOK.isEnabled = true;

                }
                else if (battleData.getFightType() == BattleConfigData.FIGHT_TYPE_TEAM_SECRET)
                {
                    int id= AppCC.instance.teamController.getCurTeamSecretBattleID();
                    if (id < battleData.getId() && id != -1) {
                        m_btnOK.isEnabled = false;
                        m_bottomTxt.text = LanguageConfig.instance.getCommonString(OrderDefine.COMMON_SECRET_NO_CHALLENGE);
                        m_bottomTxt.startErrorFlash();
                    }

                }
                else if (battleData.getFightType() == BattleConfigData.FIGHT_TYPE_PVE)
                {
                    // Plain PVE battles use the record's copy id rather than the battle's copy
                    // list; a copy whose state is NOT_START blocks accepting.
                    copyData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY, member.copy_id) as CopyConfigData;
                    int copyState =  AppCC.instance.copyController.getCopyState(member.copy_id);
                    if (copyState == CopyConfigData.NOT_START) {
                        m_btnOK.isEnabled = false;
                        string errorStr = LanguageConfig.instance.getCommonString(OrderDefine.COMMON_CF_NO_OPEN);
                        m_bottomTxt.text = errorStr;
                        m_bottomTxt.startErrorFlash();
                    }

                }
                else if (battleData.getFightType() == BattleConfigData.FIGHT_TYPE_XIUXING)
                {
                    // XiuXing battles compare the player's level with the level from the XiuXing
                    // config for the record's copy id; below it, OK is disabled and the needed
                    // level is shown with an error flash.
                    XiuXingInfoConfigData xiuxingData = ConfigDataManagerCenter.getXiuXingConfig(member.copy_id);
                    int myRoleLV = AppCC.instance.myPlayerController.getRoleData().getLevel();
                    if (myRoleLV < xiuxingData.getLevel()) {
                        m_btnOK.isEnabled = false;
                        string levelSTR = LanguageConfig.instance.getCommonString(OrderDefine.COMMON_NEED_LEVEL_START, xiuxingData.getLevel());
                        m_bottomTxt.text = levelSTR;
                        m_bottomTxt.startErrorFlash();
                    }
                }


            }
            else if (member.type == com.bridano.v2.social.kInviteLogType.InviteLogType_CargoAssist)
            {

                // Cargo assist and QieCuo rows only add the power box; the power value itself was
                // already set above for every type.
                m_powerContainer.show();
            }
            else if (member.type == com.bridano.v2.social.kInviteLogType.InviteLogType_JoinGang)
            {
                // Gang invites show the gang level in the label part and the server-merged gang
                // name in the content part.
                m_gangTxt.show();
                m_gangTxt.m_label.text = member.ganglevel.ToString();


                m_gangTxt.m_content.text = ConfigDataManagerCenter.getServerMergeGangName(member.gangname, member.gangid);
                BoatLvConfigData gangLvData=  ConfigDataManagerCenter.getInstance().getData(ConfigDataType.BOAT_LEVEL,member.ganglevel) as BoatLvConfigData;

            }
            else if (member.type == com.bridano.v2.social.kInviteLogType.InviteLogType_Band)
            {

                m_bandTxt.show();
                m_bandTxt.m_content.text = ConfigDataManagerCenter.getServerMergeGangName(member.gangname, member.gangid);
            }
            else if (member.type == com.bridano.v2.social.kInviteLogType.InviteLogType_QieCuo)
            {
                m_powerContainer.show();

               
            }

            // An invite already accepted shows the done label in place of both buttons.
            if (member.has_accept)
            {

                m_btnOK.hide();
                m_btnRefuse.hide();
                m_assitYetTxt.show();
            }
            else
            {
                m_btnOK.show();
                m_btnRefuse.show();
                m_assitYetTxt.hide();
            }

            m_headSP.spriteName =RoleData.getCareerHeadStr(member.target_charcareer);

            // Runs last so the state icon matches m_charid as set from this record.
            updateState();

        }

    }
}
