/*
 * Fills one ranking row from a ClientRankInfo and manages its like control. setDetails stores the
 * rank type for updateZan and puts the player id on m_rankSP and m_zanTxt as params. It then calls
 * updateZan and updateState, which read those params back. The title and value labels are chosen
 * by rank type, and the total power ranking swaps in NPC config data when the player id is
 * negative.
 */
using System;

namespace CyviDor
{
    public class RankItemWrapper:UIImageButtonWrapper
    {

        public UISpriteWrapper m_rankSP;
        public UILabelWrapper m_rankLB;
        public UIWrapper m_roleContain;
        public UILabelWrapper m_nameLvTxt;
        public UILabelWrapper m_nameLvTxtMy;
        public UILabelWrapper m_lvTxt;
        public UILabelWrapper m_titleTxt;
        public UILabelWrapper m_valueTxt;
        public UISpriteWrapper m_headMC;
        public UISpriteWrapper m_stateSP;
        public UIWrapper m_gangContain;
        public TextFieldWrapper m_zanTxt;
        public UIImageButtonWrapper m_btnZan;

        /// <summary>
        /// Rank type from the last setDetails; updateZan passes it to the friend controller to ask
        /// whether this player was already liked in this ranking.
        /// </summary>
        private int m_rankType;

	    public RankItemWrapper():base()
	    {
	    }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);


            UIWrapperHelper.instance.dispose(m_headMC, false, destroy);
            m_headMC = null;
            UIWrapperHelper.instance.dispose(m_valueTxt, false, destroy);
            m_valueTxt = null;
            UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy);
            m_titleTxt = null;
            UIWrapperHelper.instance.dispose(m_stateSP, false, destroy);
            m_stateSP = null;

            UIWrapperHelper.instance.dispose(m_zanTxt, false, destroy);
            m_zanTxt = null;

            UIWrapperHelper.instance.dispose(m_btnZan, false, destroy);
            m_btnZan = null;

            UIWrapperHelper.instance.dispose(m_nameLvTxt, false, destroy);
            m_nameLvTxt = null;

            UIWrapperHelper.instance.dispose(m_nameLvTxtMy, false, destroy);
            m_nameLvTxtMy = null;
           
            UIWrapperHelper.instance.dispose(m_lvTxt, false, destroy);
            m_lvTxt = null;

            UIWrapperHelper.instance.dispose(m_gangContain, false, destroy);
            m_gangContain = null;
            UIWrapperHelper.instance.dispose(m_roleContain, false, destroy);
            m_roleContain = null;

            UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy);
            m_titleTxt = null;
            UIWrapperHelper.instance.dispose(m_rankLB, false, destroy);
            m_rankLB = null;
            UIWrapperHelper.instance.dispose(m_rankSP, false, destroy);
            m_rankSP = null;

        
      
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        protected override void onInitWrapperCreate()
        {
            base.onInitWrapperCreate();

        }

        public void updateState()
        {
            // The role id comes from m_rankSP's param, which setDetails sets to the player id
            // before calling this.
            int roleid = (int)m_rankSP.getParam();
            if (m_stateSP != null)
            {

                string spname = RoleUtility.getNameIconSpriteName(roleid);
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

        public void setFlowerRank(com.bridano.v2.social.ClientFlowerRank  playerInfo)
        {
   
        }

        /// <summary>
        /// Hides both the like button and the liked marker first, then shows at most one of them.
        /// The marker shows if this player was already liked, and the button shows if the daily
        /// like limit has uses left. For example, a total of 10 with 10 done leaves 0, so neither
        /// shows. A null param returns with both hidden.
        /// </summary>
        public void updateZan() {
            if(m_zanTxt==null){
                return;
            }

             m_btnZan.hide();
             m_zanTxt.m_SP.hide();

             if (m_zanTxt.getParam() == null)
             {
                 return;
             }
            int roleid = (int)m_zanTxt.getParam();
            bool isVal =  AppCC.instance.friendController.getIsZan(roleid, m_rankType);

            if (isVal)
            {
                m_zanTxt.m_SP.show();
            }
            else
            {
                LimitInfo info= AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_DianZang);
                int leftCount = info.totleCount - info.doneCount;
                if (leftCount > 0)
                {
                    m_btnZan.show();
                    // The button carries the role id for whoever handles the like click.
                    m_btnZan.setParam(roleid);
                }

            }
          
        }

	    /// <summary>
	    /// showZan decides whether the like field appears, and actid is only read for the
	    /// kill-monster activity ranking.
	    /// </summary>
	    public void setDetails(com.bridano.v2.social.ClientRankInfo  playerInfo,int rankType,bool showZan,int actid)
	    {
            m_rankType = rankType;

            setParam(playerInfo);

            m_rankLB.text = playerInfo.rank.ToString();
            m_rankSP.spriteName = StringUtils.combine("rank", playerInfo.rank);
            // Ranks of 3 or less show a sprite named from the rank, and higher ranks show the
            // plain number label; for example, rank 4 shows the label with 4.
            if (playerInfo.rank > 3) {
                m_rankSP.hide();
                m_rankLB.show();
            }else{
                m_rankSP.show();
                m_rankLB.hide();
            }

            m_rankSP.setParam(playerInfo.playerid);

            
            // Rows without a like field skip the like logic.
            if (m_zanTxt != null)
            {
                if (showZan)
                {
                    m_zanTxt.show();
                    m_zanTxt.m_content.text = playerInfo.zancount.ToString();
                    // updateZan reads this param back, so it is set before the call.
                    m_zanTxt.setParam(playerInfo.playerid);
                    updateZan();
                }
                else
                {
                    m_zanTxt.hide();
                }

            }

            updateState();

            //对应角色的头像
            m_headMC.spriteName = RoleData.getCareerHeadStr(playerInfo.career);

            // The same name goes into two labels and only one is shown: m_nameLvTxtMy for the
            // local player's own entry and m_nameLvTxt for everyone else.
            string nameLv = GameFunction.getServerMergeName(playerInfo.name,playerInfo.playerid);
            string lvStr =  LanguageConfig.instance.getCommonString(OrderDefine.COMMON_LV,playerInfo.level);
            m_nameLvTxt.text = nameLv;
            m_lvTxt.text = lvStr;

            m_nameLvTxtMy.text = nameLv;

            if (playerInfo.playerid == GameCommonInfo.MY_UID)
            {
                m_nameLvTxt.hide();
                m_nameLvTxtMy.show();
            }
            else {
                m_nameLvTxt.show();
                m_nameLvTxtMy.hide();
            }

            // The rank type is first looked up as a copy id. When it names an event or instance
            // copy, the value is a countdown-style time string, and this check wins over every
            // rank type test below.
            CopyConfigData copyData= ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY, rankType) as CopyConfigData;
            if (copyData != null && (copyData.getCopyType()  == CopyDefine.TYPE_EVENT || copyData.getCopyType() == CopyDefine.TYPE_INSTANCE))
            {
                m_titleTxt.text = LanguageConfig.instance.getCommonString(OrderDefine.COMMON_FIND_TIME);
                string timeRank= GameFunction.getCountDownWithoutHourStr(playerInfo.param, false);

                m_valueTxt.text = ConfigDataUtility.getBoldText(timeRank);
            }
            else if (rankType == RankDefine.PLAYER_LEVEL)
	        {
                m_titleTxt.text = LanguageConfig.instance.getCommonString(OrderDefine.COMMON_LV_NAME);
                m_valueTxt.text = ConfigDataUtility.getBoldText(playerInfo.param.ToString());
            }
            else if (rankType == RankDefine.SIM_POWER)
            {
                m_titleTxt.text = LanguageConfig.instance.getCommonString(OrderDefine.COMMON_SIM_POWER);
                m_valueTxt.text = ConfigDataUtility.getBoldText(playerInfo.param.ToString());
            }
            else if (rankType == 2)
            {
                // Rank types 2, 11, 12 and 15 are matched by their plain numbers, each with its
                // own title string and the value in bold.
                m_titleTxt.text = LanguageConfig.instance.getCommonString(728);
                m_valueTxt.text = ConfigDataUtility.getBoldText(playerInfo.param.ToString());
            }
            else if (rankType == 11)
            {
                m_titleTxt.text = LanguageConfig.instance.getCommonString(1558);
                m_valueTxt.text = ConfigDataUtility.getBoldText(playerInfo.param.ToString());
            }
            else if (rankType == 12)
            {
                m_titleTxt.text = LanguageConfig.instance.getCommonString(OrderDefine.COMMON_PK_RANK_NAME);
                m_valueTxt.text = ConfigDataUtility.getBoldText(playerInfo.param.ToString());
            }
            else if (rankType == 15)
            {
                m_titleTxt.text = LanguageConfig.instance.getCommonString(1599);
                m_valueTxt.text = ConfigDataUtility.getBoldText(playerInfo.param.ToString());
            }
            else if (rankType == RankDefine.ACT_KILL_MONSTER)
            {
                // The title depends on the activity's type; an activity type with no branch keeps
                // whatever title the label already had. The value here is not bolded.
                ActivityConfigData actdata = CDMC.instance.getData( ConfigDataType.ACTIVITY, actid) as ActivityConfigData;
                if (actdata.getActType() == ActivityConfigData.ACT_UP_100)
                {
                    m_titleTxt.text = LanguageConfig.instance.getCommonString(OrderDefine.UI_UPBOSS_TITLE);
                }
                else if (actdata.getActType() == ActivityConfigData.ACT_FORWARD_100)
                {

                    m_titleTxt.text = LanguageConfig.instance.getCommonString(OrderDefine.UI_FBBOSS_TITLE);
                }
                else if (actdata.getActType() == ActivityConfigData.ACT_CAMPUS_GAME)
                {

                    m_titleTxt.text = LanguageConfig.instance.getCommonString(OrderDefine.UI_PLATFORM_TITLE);
                }
               
                m_valueTxt.text = playerInfo.param.ToString();
            }else if (rankType == RankDefine.TOTAL_POWER)
            {
                m_titleTxt.text = LanguageConfig.instance.getCommonString(OrderDefine.COMMON_PK_RANK_NAME);
                m_valueTxt.text = ConfigDataUtility.getBoldText(playerInfo.param.ToString());

                //是NPC数据
                if (playerInfo.playerid < 0)
                {
                    // The id is negated to find the NPC config, so -105 reads entry 105, whose
                    // power, name, level and head replace the player values. A missing entry
                    // returns and leaves the player values shown.
                    int roleid = - playerInfo.playerid;
                    SimulateNPCConfigData npcData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.PKMATCH_NPC, roleid) as SimulateNPCConfigData;
                    if (npcData == null)
                    {
                        return; 
                    }
                    m_valueTxt.text = npcData.getPkPower().ToString();
                    nameLv = npcData.getName();
                    lvStr = LanguageConfig.instance.getCommonString(OrderDefine.COMMON_LV, npcData.getLevel());
                    m_nameLvTxt.text = nameLv;
                    m_lvTxt.text = lvStr;

                    //对应角色的头像
                    m_headMC.spriteName = RoleData.getCareerHeadStr(npcData.getCareer());
                }

            }
	    }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        { 
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
          
        }



        public void onClickPopUpMenu(PopbtnInfo info)
        {
           
        }
    }
}
