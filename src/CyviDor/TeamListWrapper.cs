/*
 * Drives a team lobby panel in which a row of mode toggles picks a fight type and a scrolling grid
 * lists the open teams of that type. Setting fightType reconfigures the title, the counters and
 * the create button. updateTeamList then fills a reusable pool of grid rows, highlights the first
 * row and shows that team in the create panel. Every click from the fixed buttons, the toggles and
 * each row with its join button reaches onUIButtonWrapperClick, which routes it by object identity
 * or by the buttonKey string set when the button was wired. Joins send JOIN_TEAM_DO, but the
 * XIUXING type first passes a check that may open prompts, whose answers come back through
 * onPromptResponse with the pending team id held in m_curJoinTeamID. onInitWrapper must run before
 * anything else, because it creates the row pool and tags the toggles.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using com.bridano.v2;
using com.bridano.v2.copy;
using com.bridano.v2.enm;

namespace CyviDor
{
	/// <summary>
	/// The class implements both listener interfaces so one instance takes clicks from its own
	/// buttons and grid rows, and also takes the prompt answers raised when it passes itself into
	/// the XIUXING join checks.
	/// </summary>
	public class TeamListWrapper : UIParamWrapper, IPromptEventListener ,IUIButtonWrapperEventListener {

        public TextFieldWrapper m_leftCount;//剩余副本数量
        public UIImageButtonWrapper m_btnAdd;//增加副本挑战次数

        public TextFieldWrapper m_energyTxt;//精英副本 本人体力值
        public UIImageButtonWrapper m_btnEnergyt;//购买体力
        public int m_eliteNeedEnergy = 5;//精英副本需要的体力值
        public TeamCreateItemWrapper m_createItemWrapper; // 创建面板
		public UIImageButtonWrapper m_btnCreate; // 创建按钮
        public UIWrapper m_leftContain;
		// List
		public UIScrollItemGridWrapper m_MyGrid;
		public UIScrollViewWrapper m_ScrollWrapper;
		/// <summary>
		/// Pool of row wrappers that only grows: index i matches grid item i, and rows left over
		/// from a longer earlier list stay in the pool, deactivated, for reuse.
		/// </summary>
		protected List<TeamItemWrapper> m_mySelectList;
		public TextFieldWrapper m_noTeamTxt;
		public UILabelWrapper m_teamTitleTxt;
        /// <summary>
        /// Each toggle's GameObject name must parse as an int in onInitWrapper (int.Parse throws
        /// otherwise), and that number becomes both its fight type param and the key for its system
        /// ID.
        /// </summary>
        public List<UIImageButtonWrapper> m_toggleList;
        /// <summary>
        /// The current mode, compared against the BattleConfigData fight type constants and the
        /// toggle params; it stays 0 until the fightType setter runs.
        /// </summary>
        private int m_fightType;
        private int m_eliteMainCopyID = 0;	//精英副本前置ID
		

        /// <summary>
        /// The team id whose join waits on a XIUXING prompt; canJoinWeaponCopy sets it and
        /// onPromptResponse reads it and clears it.
        /// </summary>
        private int m_curJoinTeamID = 0;	//正在加入的队伍ID
        private KeyValueVO m_joinvo=null;
		/// <summary>
		/// Releases every child wrapper and nulls each field after calling the base, so nothing
		/// here should be touched after disposal.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(m_toggleList, false, destroy, true);
            m_toggleList = null;

            UIWrapperHelper.instance.dispose(m_teamTitleTxt, false, destroy, true);
            m_teamTitleTxt=null;

            UIWrapperHelper.instance.dispose(m_btnEnergyt, false, destroy, true);
            m_btnEnergyt=null;
            UIWrapperHelper.instance.dispose(m_energyTxt, false, destroy, true);
            m_energyTxt=null;

			UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
			m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
            m_ScrollWrapper = null;
			UIWrapperHelper.instance.dispose(m_noTeamTxt, false, destroy, true);
			m_noTeamTxt = null;

			UIWrapperHelper.instance.dispose(m_btnCreate, false, destroy, true);
			m_btnCreate = null;

            UIWrapperHelper.instance.dispose(m_leftCount, false, destroy, true);
            m_leftCount = null;
            UIWrapperHelper.instance.dispose(m_btnAdd, false, destroy, true);
            m_btnAdd = null;


            UIWrapperHelper.instance.dispose(m_createItemWrapper, false, destroy, true);
            m_createItemWrapper = null;

            UIWrapperHelper.instance.dispose(m_leftContain, false, destroy, true);
            m_leftContain = null;

            UIWrapperHelper.instance.dispose<TeamItemWrapper>(m_mySelectList, false, destroy, true);
            m_mySelectList = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();

			//绑定List所需数据
			m_mySelectList = new List<TeamItemWrapper>();

			m_btnAdd.addListener(this);
			m_btnCreate.addListener(this);
            m_btnEnergyt.addListener(this);
            foreach(UIImageButtonWrapper toggle in m_toggleList)
            {
                // The parsed name is stored as the toggle's param, and the fightType setter and
                // the click handler compare it with fight types.
                int index = int.Parse(toggle.name);

                toggle.addListener(this);
                // The "toggle" key lets the click handler tell these buttons apart from the row
                // buttons, which are keyed "team" and "join".
                toggle.buttonKey = "toggle";
                toggle.setParam(index);
                // The system ID for each mode is kept on the label's param, where setSysOpen and
                // the toggle click branch read it back; toggles with other indexes keep whatever
                // param their label already had.
                if (index == 2)//冒险
                {
                    toggle.m_imageLabel.setParam(kSysID.enmSystemID_MainCopyTeam);
                }
                else if (index == 4)//修罗
                {
                    toggle.m_imageLabel.setParam(kSysID.enmSystemID_TeamSecret);
                }
                else if(index == 5)//精英
                {
                    toggle.m_imageLabel.setParam(kSysID.ELITE);
                }
                else if (index == 7)//修行
                {
                    toggle.m_imageLabel.setParam(kSysID.enmSystemID_XiuXingTeam);
                }
            }
		}


        /// <summary>
        /// Call this after onInitWrapper, because it reads the system IDs stored there; each toggle
        /// shows m_userWrapper while its system is closed and hides it once the system is open.
        /// </summary>
        public void setSysOpen()
        {
            foreach (UIImageButtonWrapper toggle in m_toggleList)
            {
                int sysID = (int)toggle.m_imageLabel.getParam();
                if (AppCC.instance.myPlayerController.isSysOpen(sysID))
                {
                    toggle.m_userWrapper.hide();
                }
                else
                {
                    toggle.m_userWrapper.show();
                }
            }

        }

        /// <summary>
        /// The setter does not rebuild the list, so the click handler calls updateTeamList right
        /// after it.
        /// </summary>
        public int fightType 
        { 
            get { return m_fightType; } 
            set 
            {
                m_fightType = value;

                // Both counters are hidden first so that only the branch for the new mode shows
                // the one it needs.
                m_leftCount.hide();
                m_energyTxt.hide();
                if (m_fightType == (int)BattleConfigData.FIGHT_TYPE_PVE)
                {
                    m_leftCount.show();
                    setLeftCount();

                    m_teamTitleTxt.text = LanguageConfig.instance.getCommonString(2375);
                }
                else if (m_fightType == (int)BattleConfigData.FIGHT_TYPE_TEAM_SECRET)
                {
                    // The create button is re-enabled here because leaving PVE with no runs left
                    // would otherwise keep it disabled from setLeftCount; a type with no branch
                    // keeps the button state from the earlier mode.
                    m_btnCreate.isEnabled = true;
                    m_leftCount.hide();

                    m_teamTitleTxt.text = LanguageConfig.instance.getCommonString(2376);
                }
                else if (m_fightType == (int)BattleConfigData.FIGHT_TYPE_XIUXING)
                {
                    setXIuXingInfo();
                    m_teamTitleTxt.text = LanguageConfig.instance.getCommonString(2418);
                }
                else if (m_fightType == (int)BattleConfigData.FIGHT_TYPE_ELITE_MAIN)
                {
                    setNumDetails();
                    m_teamTitleTxt.text = LanguageConfig.instance.getCommonString(1087);
                }


                // Only the toggle whose param equals the new type shows its marker, e.g. type 5
                // marks the toggle named "5".
                foreach (UIImageButtonWrapper toggle in m_toggleList)
                {
                    int type = (int)toggle.getParam();
                    if (type == m_fightType)
                    {
                        toggle.m_noticeSP.show();
                    }
                    else
                    {
                        toggle.m_noticeSP.hide();
                    }
                }
            } 
        } 

        /// <summary>
        /// Shows the player's energy as "current/max", e.g. 37 energy at a level whose ROLE_LEVEL
        /// row caps it at 120 gives "37/120"; a ROLE_LEVEL config row must exist for the player's
        /// level.
        /// </summary>
        public void setNumDetails()
        {
            if (m_fightType == (int)BattleConfigData.FIGHT_TYPE_ELITE_MAIN)
            {
                m_energyTxt.show();
                RoleData playerData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                int myLv = playerData.getLevel();
                int curEnergy = playerData.getEnergy();
                RoleLevelConfigData roleLevelConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ROLE_LEVEL, myLv) as RoleLevelConfigData;
                int maxEnergy = roleLevelConfigData.getMaxEnergy();

                int energyNeed = m_eliteNeedEnergy;
                m_energyTxt.m_label.text = curEnergy.ToString() + "/" + maxEnergy.ToString();

                m_btnCreate.isEnabled = true; ;
            }
            else
            {
                m_energyTxt.hide();
            }
        }

        /// <summary>
        /// Only acts in PVE mode; in any other mode the label and the create button are left as
        /// they are.
        /// </summary>
        public void setLeftCount(){


            if(m_fightType == (int)BattleConfigData.FIGHT_TYPE_PVE)
            {

                LimitInfo commonCopyInfo = AppCC.instance.myPlayerController.getDayLimitInfo(47);
                LimitInfo extCopyInfo = AppCC.instance.myPlayerController.getDayLimitInfo(48);

                // Runs done against the extra daily limit add back to the common allowance, e.g.
                // common total 5, extra done 2 and common done 6 gives 5 + 2 - 6 = 1.
                int commonLeftCount = commonCopyInfo.totleCount + extCopyInfo.doneCount - commonCopyInfo.doneCount;
                int extLeftCount = extCopyInfo.totleCount - extCopyInfo.doneCount;
                // The sum can go negative when common runs outnumber the allowance, so it is
                // clamped to 0 before it is shown.
                if (commonLeftCount < 0)
                {
                    commonLeftCount = 0;
                }

                m_leftCount.m_label.text = LanguageConfig.instance.getCommonString(916, commonLeftCount);
                
                // With no runs left the create button is disabled, and with one or more it is
                // enabled again.
                if (commonLeftCount == 0)
                {
                    m_btnCreate.isEnabled = false;
                }
                else
                {
                    m_btnCreate.isEnabled = true;
                }
            }


        }

        public void setXIuXingInfo()
        {
            m_btnCreate.isEnabled = true;
        }

		/// <summary>
		/// Scrolls back to the top, hides every row and clears the create panel, but keeps the
		/// pooled rows for the next fill.
		/// </summary>
		public void reset()
		{
            resetScroll();
			resetInfo();
			
		}

        private void resetInfo()
        {
            m_createItemWrapper.reset();
        }

		private void resetScroll()
		{
			m_noTeamTxt.hide();


			m_ScrollWrapper.scrollToTop(true);
			// Items are deactivated, not destroyed, so m_mySelectList still holds them and
			// updateTeamList reuses them by index.
			m_MyGrid.deactiveItems();
            
		}


        /// <summary>
        /// Refreshes the visible rows in place from the controller's cache, looking each one up by
        /// the team id held as its param; hidden pool rows are skipped, and a team the cache no
        /// longer has keeps its old details.
        /// </summary>
        public void updateTeamInfo(){

            foreach (TeamItemWrapper wrapper in m_mySelectList)
            {
                if (!wrapper.visible)
                {
                    continue;
                }
                int teamID =(int) wrapper.getParam();
                TeamSimpleInfo teamInfo = AppCC.instance.teamController.getTeamSimpleInfo(teamID);
                if (teamInfo == null)
                {
                    continue;
                }
                wrapper.setDetails(teamInfo);
            }
        }

		
        /// <summary>
        /// Rebuilds the list for m_fightType: it clears everything, fills rows in order for
        /// matching teams, then selects the first shown team and puts its details in the create
        /// panel.
        /// </summary>
        public void updateTeamList()
		{
            List<int> errIdxList = new List<int>();
			resetScroll();
			resetInfo();
			List<TeamSimpleInfo> teamList = ApplicationControllerCenter.instance.teamController.getTeamList();

            // i is the index of the next row, used both for the pool and for the grid slot, so the
            // pool and the grid stay in step.
            int i = 0;
            int count = teamList.Count;
            int opened = 0;
            TeamSimpleInfo firstTeam =null;
            TeamItemWrapper firstWrapper = null;

            
            for (int k = 0; k < count; k++ )
            {
                // Only teams whose status is 1 (not full) are listed.
                if (teamList[k].status != 1)//队伍状态, 0:满员; 1:不满员
                {
                    continue;
                }

                // A team is listed only if its battle config has the current fight type and allows
                // listing; a missing BATTLE row for the team's battleid would break this lookup.
                BattleConfigData battleConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.BATTLE, teamList[k].battleid) as BattleConfigData;
                if (battleConfigData.getFightType() != m_fightType || !battleConfigData.canShowInList())
                {
                    continue;
                }

                TeamItemWrapper teamItemWrapper = null;
                GameObject itemObj = null;
                // A new grid item is created only when more rows are needed than the pool holds,
                // and its listeners and keys are wired once here, so reused rows must not be wired
                // again.
                if (i >= m_mySelectList.Count)
                {
                    itemObj = this.m_MyGrid.createItem();
                    teamItemWrapper = itemObj.GetComponent<TeamItemWrapper>();
                    teamItemWrapper.addListener(this);
                    teamItemWrapper.m_btnJoin.addListener(this);
                    teamItemWrapper.m_btnJoin.buttonKey = "join";
                    teamItemWrapper.buttonKey = "team";
                    m_mySelectList.Add(teamItemWrapper);
                }
                else
                {
                    teamItemWrapper = m_mySelectList[i];
                }
                

                // Any old highlight is cleared, and setCheck marks the first row after the loop.
                teamItemWrapper.m_noticeSP.hide();

                teamItemWrapper.setDetails(teamList[k]);
                
                if (firstTeam == null)
                {
                    firstTeam = teamList[k];
                    firstWrapper = teamItemWrapper;
                }

                // Row backgrounds alternate by shown position, not by place in teamList: rows 0
                // and 2 get "create-hengB" and rows 1 and 3 get "create-hengA".
                if (i % 2 == 0)
                {
                    teamItemWrapper.m_btnIconSP.spriteName = "create-hengB";
                }
                else
                {
                    teamItemWrapper.m_btnIconSP.spriteName = "create-hengA";
                }

                //显示对象
                this.m_MyGrid.activeItemAt(i);
                i++;
                opened++;
            }
            m_ScrollWrapper.scrollToTop(true);

            //更新右侧信息
            if (opened == 0)
            {
                // With no matching team, the "no team" text shows and the create panel stays in
                // the reset state.
                m_noTeamTxt.show();
            }
            else
            {
                setDetails(firstTeam);
                setCheck(firstWrapper);
            }
		}


        /// <summary>
        /// Scans the whole pool, hidden rows included, so exactly the given row shows its marker
        /// and every other row hides it.
        /// </summary>
        private void setCheck(TeamItemWrapper wrapper)
        {
            foreach (TeamItemWrapper self in m_mySelectList)
            {
                if (self.Equals(wrapper))
                {
                    self.m_noticeSP.show();
                }
                else
                {
                    self.m_noticeSP.hide();
                }
            }
        }
        /// <summary>
        /// Fills the create panel for one team according to its battle's fight type; a null team
        /// leaves the panel as it is.
        /// </summary>
        public void setDetails(TeamSimpleInfo teamInfo)
        {
            BattleConfigData battleData = null;
            if (teamInfo != null)
            {
                int myLevel = AppCC.instance.myPlayerController.getRoleData().getLevel();
                battleData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.BATTLE, teamInfo.battleid) as BattleConfigData;
                if (battleData.getFightType() == (int)BattleConfigData.FIGHT_TYPE_PVE)
                {
                    // PVE reads the first copy in the battle's copy list, so that list must not be
                    // empty here; if the player is below that copy's open level, the level text
                    // flashes, and otherwise it shows in its normal color.
                    CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, battleData.getCopyList()[0]) as CopyConfigData;

                    if (myLevel < copyConfigData.getOpenLevel())
                    {
                        m_createItemWrapper.m_openLvTxt.m_content.startErrorFlash();
                    }
                    else
                    {
                        m_createItemWrapper.m_openLvTxt.m_content.setOrignalColor();
                    }

                    m_createItemWrapper.setDetails(battleData);
                }
                else if (battleData.getFightType() == (int)BattleConfigData.FIGHT_TYPE_ELITE_MAIN)
                {
                    m_createItemWrapper.setEliteMainDetails(teamInfo.copyid);
                }
                else if (battleData.getFightType() == (int)BattleConfigData.FIGHT_TYPE_XIUXING)
                {
                    // For XIUXING, vparam[1] is the option and defaults to 1 when the list is too
                    // short; vparam[0], the XIUXING config id, is not used here.
                    int xiuXingID = 1;
                    if (teamInfo.vparam.Count > 1)
                    {
                        xiuXingID = teamInfo.vparam[1];
                    }

                    m_createItemWrapper.setXiuXingDetails(teamInfo.copyid, xiuXingID);
                }
                else if (battleData.getFightType() == (int)BattleConfigData.FIGHT_TYPE_TEAM_SECRET)
                {
                    m_createItemWrapper.setDetails(battleData);

                }


            }
        }
        
        
        /// <summary>
        /// Picks one team to join without a choice from the player. A team is a candidate if it
        /// matches the mode, can be listed, is below the battle's member cap and passes the check
        /// for its type; the best candidate is then sent as JOIN_TEAM_DO, and if there is none a
        /// prompt shows.
        /// </summary>
        private void quickJoinTeam()
        {
            List<TeamSimpleInfo> teamList = AppCC.instance.teamController.getTeamList();
			/**
			 * 加入最佳队伍的过程
			 * 1.模式相同
			 * 2.等级满足
			 * 3.等级>担心的
			 * 4.人数满足[人多优先]
			 * **/
            int teamID = 0;
            int eliteTeamID = 0;
            int myLevel = AppCC.instance.myPlayerController.getRoleData().getLevel();//本人等级

			foreach(TeamSimpleInfo teamInfo in teamList)
			{
                BattleConfigData battleData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.BATTLE, teamInfo.battleid) as BattleConfigData;
                if (battleData.getFightType() != m_fightType || !battleData.canShowInList())
                {
                    continue;
                }

                // The battle's max count is used as the member cap, e.g. max 4 with 4 members
                // already skips the team.
                int curMemberCount = battleData.getMaxCount();

                int memeberCount = teamInfo.membercount;

                if (memeberCount >= curMemberCount)
                {
                    continue;
                }

                int copyID = 0; // 怪物集合编号
                if (battleData.getCopyList().Count > 0)
                {
                    copyID = battleData.getCopyList()[0];
                }
                CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, copyID) as CopyConfigData;

                if (battleData.getFightType() == (int)BattleConfigData.FIGHT_TYPE_PVE)
                {
                    if (myLevel < copyConfigData.getOpenLevel())
                    {
                        continue;
                    }

                    // The player's recorded count for this battle is taken from the same max
                    // count, e.g. max 3 with 3 done leaves 0, and the team is skipped.
                    int doneCount = AppCC.instance.copyController.getBattleCount(teamInfo.battleid);
                    int leftCount = battleData.getMaxCount() - doneCount;
                    if (leftCount < 0) leftCount = 0;
                    if (leftCount == 0)
                    {
                        continue;
                    }
                }
                else if (battleData.getFightType() == (int)BattleConfigData.FIGHT_TYPE_TEAM_SECRET)
                {
                    // Once a secret battle is recorded (id > 0), teams for battles with a higher
                    // id are skipped.
                    int curDoneBattleID = AppCC.instance.teamController.getCurTeamSecretBattleID();
                    if (curDoneBattleID > 0 && battleData.getId() > curDoneBattleID)
                    {
                        continue;
                    }
                }
                else if (battleData.getFightType() == (int)BattleConfigData.FIGHT_TYPE_ELITE_MAIN)
                {
                    int state = AppCC.instance.copyController.getCopyState(teamInfo.copyid);
                    if (state == 0)
                        continue;
                }
                else if (battleData.getFightType() == (int)BattleConfigData.FIGHT_TYPE_XIUXING)
                {
                    int curXiuXingID = 0;
                    // vparam[0] names the XIUXING config; a missing entry, or a level below the
                    // one that config requires, removes the team.
                    if (teamInfo.vparam.Count > 0)
                    {
                        curXiuXingID = teamInfo.vparam[0];
                    }

                    XiuXingInfoConfigData xiuXingConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.Xiuxing, curXiuXingID) as XiuXingInfoConfigData;
                    if (xiuXingConfigData == null)
                    {
                        continue;
                    }

                    if (myLevel < xiuXingConfigData.getLevel())
                    {
                        continue;
                    }
                }

                // teamID starts at 0, and while the lookup for the current best returns null the
                // candidate is taken outright and also seeds eliteTeamID.
                TeamSimpleInfo lastTeamInfo = AppCC.instance.teamController.getTeamSimpleInfo(teamID);
                if (lastTeamInfo == null)//没有队伍
                {
                    teamID = teamInfo.teamid;
                    eliteTeamID = teamInfo.teamid;
                }
                else
                {
                    BattleConfigData lastBattleData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.BATTLE, lastTeamInfo.battleid) as BattleConfigData;
                    CopyConfigData lastMonsterTypeInfo = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, lastBattleData.getCopyList().Count > 0 ? lastBattleData.getCopyList()[0] : 0) as CopyConfigData;
                    // In PVE the higher copy open level wins, and on a tie the team with more
                    // members wins.
                    if (battleData.getFightType() == (int)BattleConfigData.FIGHT_TYPE_PVE) // 冒险 [怪物集合按等级排序]
                    {

                        int lastLevel = lastMonsterTypeInfo.getOpenLevel();
                        if (copyConfigData.getOpenLevel() > lastLevel)
                        {
                            teamID = teamInfo.teamid;
                        }
                        else if (copyConfigData.getOpenLevel() == lastLevel)
                        {
                            if (memeberCount > lastTeamInfo.membercount)
                            {
                                teamID = teamInfo.teamid;
                            }
                        }
                    }
                    else if (battleData.getFightType() == (int)BattleConfigData.FIGHT_TYPE_TEAM_SECRET) // 修罗
                    {
                        // In TEAM_SECRET the lower battle id wins, and on a tie the team with more
                        // members wins.
                        if (battleData.getId() < lastBattleData.getId())
                        {
                            teamID = teamInfo.teamid;
                        }
                        else if (battleData.getId() == lastBattleData.getId())
                        {
                            if (memeberCount > lastTeamInfo.membercount)
                            {
                                teamID = teamInfo.teamid;
                            }
                        }
                       
                    }
                    else if (battleData.getFightType() == (int)BattleConfigData.FIGHT_TYPE_ELITE_MAIN)//精英
                    {
                        // In ELITE_MAIN the higher copy id wins, and on a tie the fuller team
                        // wins; eliteTeamID also tracks the fullest team on the same copy as the
                        // current eliteTeamID.
                        TeamSimpleInfo eliteTeamInfo = AppCC.instance.teamController.getTeamSimpleInfo(eliteTeamID);
                        int lastCopyID = lastTeamInfo.copyid;
                        int curCopyID = teamInfo.copyid;
                        if (curCopyID > lastCopyID)
                        {
                            teamID = teamInfo.teamid;
                        }
                        else if (curCopyID == lastCopyID)
                        {
                            if (memeberCount > lastTeamInfo.membercount)
                            {
                                teamID = teamInfo.teamid;
                            }
                        }

                        if (curCopyID == eliteTeamInfo.copyid)
                        {
                            if (memeberCount > eliteTeamInfo.membercount)
                            {
                                eliteTeamID = teamInfo.teamid;
                            }
                        }
                    }


                }

			}

            // XIUXING has no ranking branch, so its first candidate stays chosen; ELITE_MAIN
            // replaces the pick with eliteTeamID whenever that is set.
            if (teamID != 0)
            {
                if (m_fightType == (int)BattleConfigData.FIGHT_TYPE_ELITE_MAIN)
                {
                    if (eliteTeamID > 0)
                    { 
                        teamID = eliteTeamID;
                    }
                }
                else if (m_fightType == (int)BattleConfigData.FIGHT_TYPE_XIUXING)
                {
                    // A failed XIUXING check stops here, and the join may still happen later
                    // through onPromptResponse if one of its prompts is accepted.
                    if (!canJoinWeaponCopy(teamID))
                    {
                        return;
                    }
                }

                ApplicationFacade.getInstance().SendNotification("JOIN_TEAM_DO", teamID);
            }
            else
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(923), true, PromptDefine.AudioStyle.Common);
            }
        }

		/// <summary>
		/// The fixed buttons are matched by identity before any buttonKey test, so their own keys
		/// never route them; the remaining buttons are told apart by the keys set in onInitWrapper
		/// and updateTeamList.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(m_btnAdd))
			{
                ApplicationFacade.getInstance().SendNotification("TRY_ADD_PVE_COUNT");
			}
            else if (wrapper.Equals(m_btnEnergyt))
            {
                ApplicationFacade.instance.SendNotification("TRY_BUY_ENERGY");
            }
            else if (wrapper.Equals(m_btnCreate))
            {
                // The create button opens a different screen for each mode and does nothing for
                // any other fight type.
                if (m_fightType == (int)BattleConfigData.FIGHT_TYPE_PVE)
                {
                    ApplicationFacade.getInstance().SendNotification("OPEN_TEAM_VIEW", TeamView.CREATE);

                }
                else if (m_fightType == (int)BattleConfigData.FIGHT_TYPE_TEAM_SECRET)
                {
                    ApplicationFacade.getInstance().SendNotification("SHOW_TEAM_SECRET");

                }
                else if (m_fightType == (int)BattleConfigData.FIGHT_TYPE_XIUXING)
                {
                    GameFunction.showMediator("XIUXING_MEDIATOR");
                }
                else if (m_fightType == (int)BattleConfigData.FIGHT_TYPE_ELITE_MAIN)
                {
                    ApplicationFacade.getInstance().SendNotification("SHOW_TEAM_ELITE_MAIN");
                }
            }
            else if (wrapper.buttonKey.Equals("toggle"))
            {
                UIImageButtonWrapper toggle = (UIImageButtonWrapper)wrapper;
                int sysID = (int)toggle.m_imageLabel.getParam();
                // Clicking a mode whose system is closed shows its opening condition and keeps the
                // current mode.
                if (!AppCC.instance.myPlayerController.isSysOpen(sysID))
                {
                    string openTip = ConfigDataManagerCenter.getOpenStrWithoutSystemName(sysID, true);
                    AppCC.instance.promptController.showPromptGuideBox(openTip, true, PromptDefine.AudioStyle.Common);
                    return;
                }


                int type = (int)wrapper.getParam();

                // Clicking the mode already shown does nothing, so the list is not rebuilt.
                if (type == m_fightType)
                {
                    return;
                }
                fightType = type;
                updateTeamList();
            }
            else if (wrapper.buttonKey.Equals("join"))
            {
                // A join button carries the team id as its param, and XIUXING teams must pass
                // canJoinWeaponCopy before the join is sent.
                int teamID = (int)wrapper.getParam();

                if (m_fightType == (int)BattleConfigData.FIGHT_TYPE_XIUXING)
                {
                    if (!canJoinWeaponCopy(teamID))
                    {
                        return;
                    }
                }

                ApplicationFacade.getInstance().SendNotification("JOIN_TEAM_DO", teamID);
            }
            else if (wrapper.buttonKey.Equals("team"))
            {
                int teamID = (int)wrapper.getParam();
                TeamSimpleInfo teamInfo = AppCC.instance.teamController.getTeamSimpleInfo(teamID);
                // The panel is reset first, so if the team has left the cache the panel stays
                // empty and the highlight stays on the earlier row.
                resetInfo();
                if (teamInfo != null)
                {
                    setDetails(teamInfo);
                    setCheck((TeamItemWrapper)wrapper);
                }

            }
		}

		/// <summary>
		/// This method and onUIButtonWrapperPress are empty bodies required by the listener
		/// interface.
		/// </summary>
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
            
		}

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
            
        }

        #region 修行特殊处理相关

        /// <summary>
        /// Returns whether the XIUXING join can go ahead at once. A missing team or config returns
        /// true, so the caller joins; otherwise the decision goes to XiuXingMediator with this
        /// instance as the prompt listener. On a first call the team id is stored as pending, and
        /// re-checks from onPromptResponse pass ignorePackCheck and leave storing to it.
        /// </summary>
        protected bool canJoinWeaponCopy(int teamID, bool ignorePackCheck = false)
        {
            if (!ignorePackCheck)
            {
                m_curJoinTeamID = teamID;
            }

            TeamSimpleInfo teamInfo = AppCC.instance.teamController.getTeamSimpleInfo(teamID);
            if (teamInfo != null)
            {
                int curXiuXingID = 0;
                int optionID = 1;

                // vparam[0] is the XIUXING config id (default 0) and vparam[1] is the option
                // (default 1), the same layout that setDetails and quickJoinTeam read.
                if (teamInfo.vparam.Count > 0)
                {
                    curXiuXingID = teamInfo.vparam[0];
                }

                if (teamInfo.vparam.Count > 1)
                {
                    optionID = teamInfo.vparam[1];
                }

                XiuXingInfoConfigData xiuXingConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.Xiuxing, curXiuXingID) as XiuXingInfoConfigData;
                if (xiuXingConfigData != null)
                {
                    return XiuXingMediator.canJoinXiuXingCopy(xiuXingConfigData, optionID, this, ignorePackCheck);
                }
            }

            return true;
        }

        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            // Prompts whose param is not a XiuXingMediator.PromptParams are ignored, and the
            // pending id stays set.
            XiuXingMediator.PromptParams p = param as XiuXingMediator.PromptParams;
            if (p == null)
            {
                return;
            }

            // The pending team id is read and cleared before any branch runs. Only a re-check
            // that does not pass stores it again, for the prompt it may open.
            int curTeamID = m_curJoinTeamID;
            m_curJoinTeamID = 0;

            bool joinTeam = false;

            // Accepting the pack prompt re-runs the check without the pack step; it joins if that
            // passes, and otherwise restores the pending id.
            if (p.type == XiuXingMediator.PromptParams.ParamType.PackCheck)
            {
                if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                {
                    if (canJoinWeaponCopy(curTeamID, true))
                    {
                        joinTeam = true;
                    }
                    else
                    {
                        m_curJoinTeamID = curTeamID;
                    }
                }
            }
            else if (p.type == XiuXingMediator.PromptParams.ParamType.NoCoinOnce ||
                     p.type == XiuXingMediator.PromptParams.ParamType.NoCoin)
            {
                // A coin or gold shortage answered with Ok opens the matching purchase screen, and
                // no join is sent.
                if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                {
                    ApplicationFacade.getInstance().SendNotification("OPEN_BUY_ATTRI", (int)com.bridano.v2.enm.kValueType.enmValueType_Coin);
                }
            }
            else if (p.type == XiuXingMediator.PromptParams.ParamType.NoGoldOnce ||
                     p.type == XiuXingMediator.PromptParams.ParamType.NoGold)
            {
                if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                {
                    ApplicationFacade.getInstance().SendNotification("OPEN_BUY_ATTRI", (int)com.bridano.v2.enm.kValueType.enmValueType_Gold);
                }
            }
            else if (p.type == XiuXingMediator.PromptParams.ParamType.CannotFullCommonFight)
            {
                // For a common fight that cannot be fully done, Ok joins and any other answer
                // drops the join.
                joinTeam = buttonStyle == PromptDefine.ButtonStyle.Ok;
            }
            else if (p.type == XiuXingMediator.PromptParams.ParamType.CannotFullMultiFight &&
                     buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                // For multi fights, Ok re-runs the consume check for the prompt's field with the
                // team's option (default 1), and the join happens only if that check passes.
                int optionID = 1;

                TeamSimpleInfo teamInfo = AppCC.instance.teamController.getTeamSimpleInfo(curTeamID);
                if (teamInfo != null)
                {
                    if (teamInfo.vparam.Count > 1)
                    {
                        optionID = teamInfo.vparam[1];
                    }
                }

                if (XiuXingMediator.checkXiuXingCopyConsume(p.fieldID, null, false, true, false, optionID, true, this, true))
                {
                    joinTeam = true;
                }
            }


            // The join uses the id captured before the branches, since m_curJoinTeamID has already
            // been cleared or reset by then.
            if (joinTeam)
            {
                ApplicationFacade.getInstance().SendNotification("JOIN_TEAM_DO", curTeamID);
            }
        }

        #endregion
    }
}
