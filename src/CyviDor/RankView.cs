/*
 * Draws a ranking list into a pooled scroll grid, together with the selected player's name, avatar
 * and rank title. Data comes in through setRankList (normal rankings) or setActiveRankList, which
 * first converts activity player entries into ClientRankInfo. Both end in createitem, which reuses
 * or creates row wrappers, fills them, works out the local player's own rank, and shows the first
 * entry's role. Clicks on rows, rank toggles, like buttons, the name button and the title button
 * are all routed through onUIButtonWrapperClick, mostly by buttonKey. Data requests and likes go
 * out as facade notifications, and the replies return through RankMediator. m_curRankType and
 * m_actid are the state the rows and those messages share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PureMVC.Interfaces;
using LitJson;
using com.bridano.v2.copy;
using com.bridano.v2.social;

namespace CyviDor
{
    internal class RankView : UIWindowWrapper, IUIButtonWrapperEventListener,IPopupEventListener
    {
        public UIImageButtonWrapper m_btnClose;

        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Pool of row wrappers indexed by position; createitem grows it only when a list is longer
        /// than any shown before, and otherwise reuses the rows.
        /// </summary>
        protected List<RankItemWrapper> m_mySelectList;

        public UILabelWrapper m_titleTxt;
        public UILabelWrapper m_myRankTxt;

        public UISpriteWrapper m_noRankSP;

        public UIWrapper m_toggleConain;
        /// <summary>
        /// The GameObject name of each toggle is its rank type; onInitWrapper parses it and stores
        /// it as the toggle's param.
        /// </summary>
        public List<UIImageButtonWrapper> m_toggleList;
        public UIWrapper m_roleContainer;
        public UIImageButtonWrapper m_nameTxt;
        public UIRoleRenderHookWrapper m_avatar;

        public UILabelWrapper m_rankNameTxt;

        /// <summary>
        /// Set only by setCheck; read by updateZanState, by the GET_RANK_DO request in getRankData,
        /// and as the rank type sent with each like.
        /// </summary>
        int m_curRankType;

        public UIImageButtonWrapper m_btnTitle;
        //可点赞的列表类型
        public List<int> m_showZanTypeList;
        /// <summary>
        /// A single buffer reused across activity updates; setActiveRankList clears it instead of
        /// allocating a new list each time.
        /// </summary>
        List<ClientRankInfo> m_activeRankList;

        /// <summary>
        /// Set by getActRank and passed to every row's setDetails in createitem.
        /// </summary>
        int m_actid = 0;//活动排行时用
        /// <summary>
        /// Each child wrapper is disposed and its field set to null, so no other method of this
        /// view may run after disposal.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_myRankTxt, false, destroy, true);
            m_myRankTxt = null;

            UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy, true);
            m_titleTxt = null;

            UIWrapperHelper.instance.dispose(m_rankNameTxt, false, destroy, true);
            m_rankNameTxt = null;

            UIWrapperHelper.instance.dispose(m_avatar, false, destroy, true);
            m_avatar = null;

            UIWrapperHelper.instance.dispose(m_noRankSP, false, destroy, true);
            m_noRankSP = null;

            UIWrapperHelper.instance.dispose(m_btnTitle, false, destroy, true);
            m_btnTitle = null;

            UIWrapperHelper.instance.dispose(m_roleContainer, false, destroy, true);
            m_roleContainer = null;

            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy, true);
            m_nameTxt = null;

            UIWrapperHelper.instance.dispose(m_avatar, false, destroy, true);
            m_avatar = null;

            UIWrapperHelper.instance.dispose(m_toggleList, false, destroy, true);
            m_toggleList = null;

            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
            m_mySelectList = null;

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;

            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
            m_MyGrid = null;

            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
            m_ScrollWrapper = null;

            UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy, true);
            m_titleTxt = null;

        }

        protected override void onInitWrapper()
        {

            base.onInitWrapper();
            m_mySelectList = new List<RankItemWrapper>();


            // int.Parse throws FormatException if a toggle's name is not a number; a toggle named
            // "3", for example, gets param 3.
            foreach (UIImageButtonWrapper wrapper in m_toggleList)
            {
                wrapper.addListener(this);
                int type = int.Parse(wrapper.name);
                wrapper.setParam(type);
                // The "toggle" key is what routes these clicks to getRankData in
                // onUIButtonWrapperClick.
                wrapper.buttonKey = "toggle";
            }
            m_nameTxt.addListener(this);
            m_btnTitle.addListener(this);
        }

        public void updateZanState()
        {
            // Only rank types in m_showZanTypeList have like buttons, so for other types there is
            // nothing to refresh.
            if (m_showZanTypeList.Contains(m_curRankType) == false)
            {
                return;
            }
            foreach (RankItemWrapper item in m_mySelectList)
            {
                if (item.visible == false)
                {
                    continue;
                }

                item.updateZan();
            }
        }

        /// <summary>
        /// Fills one grid row per entry, in list order, and works out the local player's rank. For
        /// example, with three entries where the local player is the second with rank 2, rows 0 to
        /// 2 are filled and the label shows string 1645 formatted with 2.
        /// </summary>
        void createitem(List<ClientRankInfo> list, int rankType)
        {
            int myrank = 0;
            int sum = 0;
            bool showZan = false;

            if (m_showZanTypeList.Contains(rankType))
            {
                showZan = true;
            }


            foreach (ClientRankInfo info in list)
            {

                RankItemWrapper wrapper = null;
                GameObject row = null;
                // Rows are created only when the pool runs out. With 20 pooled rows and 25
                // entries, rows 0 to 19 are reused and 5 new ones are created.
                if (sum >= m_mySelectList.Count)
                {

                    row = m_MyGrid.createItem();
                    wrapper = row.GetComponent<RankItemWrapper>();
                    // Listeners and button keys are attached only when a row is created, so
                    // reusing a row never adds a second listener.
                    wrapper.m_btnZan.addListener(this);
                    wrapper.m_btnZan.buttonKey = "zan";
                    wrapper.addListener(this);
                    wrapper.buttonKey = "rank";


                    m_mySelectList.Add(wrapper);
                }
                else
                {

                    wrapper = m_mySelectList[sum];
                }

                

                // myrank stays 0 when the local player's id is not in the list, which selects the
                // not-listed text below.
                if (info.playerid == GameCommonInfo.MY_UID)
                {
                    myrank = info.rank;
                }

                wrapper.setDetails(info, rankType, showZan, m_actid);

                // Only the first list.Count items are activated here; leftover rows from an
                // earlier, longer list are deactivated by resetList, which runs before each load.
                m_MyGrid.activeItemAt(sum);
                sum++;
            }

            m_ScrollWrapper.scrollToTop(true);
            if (myrank == 0)
            {
                //未上榜
                m_myRankTxt.text = LanguageConfig.instance.getCommonString(1646);
            }
            else
            {
                //我的排行
                m_myRankTxt.text = LanguageConfig.instance.getCommonString(1645, myrank);
            }

			// An empty list shows the no-rank sprite and hides the avatar; otherwise the first
			// entry's role is shown as if its row had been clicked.
			if (list.Count == 0)
            {
				m_noRankSP.show();
				m_avatar.hide();
			}
			else
			{
				m_noRankSP.hide();
				tryShowRole(list[0].playerid, list[0].rank);
			}
         	
             
        }

        public void reset()
        {
            resetList();
            // Clears the labels and avatar that createitem and tryShowRole fill, in addition to
            // the grid and buttons that resetList handles.
            m_rankNameTxt.text = string.Empty;
            m_myRankTxt.text = string.Empty;
            m_avatar.hide();
        }

        private void resetList()
        {
            m_MyGrid.deactiveItems();
            m_ScrollWrapper.scrollToTop(true);
            m_nameTxt.hide();
            m_noRankSP.hide();
            m_btnTitle.hide();
        }

        public void setRankTilte(int rankType)
        {
            m_toggleConain.show();
            // The copy config is looked up for every rank type but is used only by the last
            // branch.
            CopyConfigData copyData = ConfigDataManagerCenter.getInstance().getData(9, rankType) as CopyConfigData;
            
			// Each listed rank type gets its own title. The activity type and copy-based types
			// hide the toggles. Any other type leaves the previous title text in place and the
			// toggle container shown.
			if (rankType == RankDefine.TYPE_LEVEL)
				m_titleTxt.text = LanguageConfig.instance.getCommonString(731);//等级排行
			else if (rankType == RankDefine.TYPE_HERO)
				m_titleTxt.text = LanguageConfig.instance.getCommonString(730);//英雄排行
			else if (rankType == RankDefine.TYPE_HERO_HIDDEN)
				m_titleTxt.text = LanguageConfig.instance.getCommonString(1529);//武将排行
            else if (rankType == RankDefine.TYPE_MILITARY_RANK)
                m_titleTxt.text = LanguageConfig.instance.getCommonString(1555);//军衔排行
            else if (rankType == RankDefine.TYPE_ARENA)
                m_titleTxt.text = LanguageConfig.instance.getCommonString(1556);//竞技场
            else if (rankType == RankDefine.TYPE_SUPER_ARENA)
                m_titleTxt.text = LanguageConfig.instance.getCommonString(1293);//超级竞技场
            else if (rankType == RankDefine.TYPE_THUNDER)
            {
                m_titleTxt.text = LanguageConfig.instance.getCommonString(1598);
            } 
            else if(rankType == RankDefine.TYPE_ACTIVITY)
            {
                m_toggleConain.hide();
            }
			else if (copyData != null)
			{
				m_toggleConain.hide();
				
				// Copy types other than 3 and 4 hide the toggles but keep whatever title text was
				// there before.
				if(copyData.getCopyType() == 4 || copyData.getCopyType() == 3)
				{
				    m_titleTxt.text = copyData.getTitle();
				}
                
			}

        }

        public void updateFriState()
        {
            foreach (RankItemWrapper item in m_mySelectList)
            {
                if (item.visible == false)
                {
                    continue;
                }

                item.updateState();
            }
        }

        public void setActiveRankList(MessageActivityCopyAllDataInfoNoti msg, int rankType)
        {
            // The list is created on first use and cleared on later calls, so each message
            // replaces the previous rows instead of adding to them.
            if (m_activeRankList == null)
            {
                m_activeRankList = new List<ClientRankInfo>();
            }
            else
            {
                m_activeRankList.Clear();
            }

            foreach (ClientActivityCopyPlayerInfo player in msg.players)
            {
                ClientRankInfo rank = new ClientRankInfo();
                rank.playerid = player.playerid;
                rank.rank = player.rank;
                rank.name = player.name;
                rank.level = player.level;
                rank.viplevel = player.viplevel;
                rank.power = player.power;
                // The activity entry's floor is stored in the generic param field of the rank
                // info, and it goes to setDetails with the rest of the entry.
                rank.param = player.floor;
                rank.career = player.career;

                m_activeRankList.Add(rank);
            }

            int activityId = msg.activityid;
            // The title comes from the activity config of the message's own activityid, not from
            // m_actid.
            ActivityConfigData actData = CDMC.instance.getData(187, activityId) as ActivityConfigData;
            m_titleTxt.text = actData.getName();

            createitem(m_activeRankList, rankType);
        }

        public void setRankList(MessageRankNoti newHistList)
        {
            createitem(newHistList.players, newHistList.rankType);

            // GET_ZAN_DO is sent with the list's rank type only after the rows exist.
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GET_ZAN_DO, newHistList.rankType);
        }

        public void onClickPopUpMenu(PopbtnInfo info)
        {
            if (info.m_type == 1)
            {
                RoleUtility.processClickNickName(info);
            }
        }

        public void setCheck(int rankType)
        {
            // Setting the current type here is what later like messages and updateZanState depend
            // on.
            m_curRankType = rankType;
            foreach (UIImageButtonWrapper wrapper in m_toggleList)
            {
                int type = (int)wrapper.getParam();
                // The param compared here is the rank type parsed from the toggle's name in
                // onInitWrapper.
                if (type == rankType)
                {
                    wrapper.m_noticeSP.show();
                }
                else
                {
                    wrapper.m_noticeSP.hide();
                }
            }

            setRankTilte(rankType);
        }


        public void getActRank(int actid)
        {
            m_actid = actid;

            resetList();

            // The reply comes back as ACT_RANK_DATA_NOTI, which the mediator passes to
            // setActiveRankList while the window is visible.
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GET_ACT_RANK_DATA_DO, actid);
        }

        public void getRankData(int rank)
        {
            // The old rows are cleared before the request, so stale rows don't stay visible while
            // the reply is pending.
            resetList();

            setCheck(rank);
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GET_RANK_DO, m_curRankType);
            // resetList hid the title button, so it shows again only for these three types and
            // only when system 24 is open; every other type keeps it hidden.
            if (m_curRankType == RankDefine.TYPE_ARENA ||
                m_curRankType == RankDefine.TYPE_HERO_HIDDEN ||
                m_curRankType == RankDefine.TYPE_SUPER_ARENA)
            {
                bool sysOpen = AppCC.instance.myPlayerController.isSysOpen(24);
                if (sysOpen)
                {
                    //有头衔系统
                    m_btnTitle.show();
                }
            }
        }

		public void setCharDetails(RoleData roleData,int charid)
		{
            // A null role returns early and leaves whatever name and avatar were shown before.
            if (roleData == null)
            {
                return;
            }

			string roleName = roleData.getName();
			
			m_nameTxt.m_imageLabel.text = roleName ;
            m_nameTxt.setParam(charid);
            m_nameTxt.show();

            //排除自己
            if (charid <= 0)
            {
                // Ids of 0 or below are the locally built entries from tryShowRole, and the local
                // player's own id is also excluded, so the name popup is only offered for other
                // real players.
                m_nameTxt.hide();
            }
            else if (charid == GameCommonInfo.MY_UID)
            {
                m_nameTxt.hide();
            }


            // The avatar's param holds this RoleData so destory can later release the matching
            // render texture.
            m_avatar.setParam(roleData);
            m_avatar.show();
     
            ApplicationControllerCenter.getInstance().textureRenderApplicationController().
				trySetRenderTextureByRoleData(roleData, m_avatar, 917);

            int titleid = roleData.getEquipTypeTitle(TitleConfigData.TYPE_1);
            
            int titleid2 = roleData.getEquipTypeTitle(TitleConfigData.TYPE_2);
            
            m_avatar.setHeaderTitle(titleid, titleid2);
	

		}

        public void destory()
        {
            // A null param means no role was ever shown, so there is no render texture to release.
            if (m_avatar.getParam() == null)
            {
                return;
            }
            RoleData data = (RoleData)m_avatar.getParam();

            ApplicationControllerCenter.getInstance().textureRenderApplicationController().
				tryReleaseRenderTextureByRoleData(data, m_avatar, false);
        }

        void setRankCheck(int charid)
        {
            foreach (RankItemWrapper item in m_mySelectList)
            {
                if (item.visible == false)
                {
                    continue;
                }

                ClientRankInfo info = (ClientRankInfo)item.getParam();
                if (info.playerid == charid)
                {
                    // The matching visible row gets sprite "rank_2" and every other visible row
                    // gets "rank_1", so only the selected player's row stands out.
                    item.m_noticeSP.spriteName = "rank_2";
                }
                else
                {
                    item.m_noticeSP.spriteName = "rank_1";
                }
            }
        }

        void tryShowRole(int charid, int rank)
        {
			// The bold rank name comes from the config for that rank number; a rank with no config
			// clears the label.
			RankNameConfigData rankconfig = RankNameConfigData.getConfig(rank);
			if (rankconfig != null)
            {
				m_rankNameTxt.text = ConfigDataUtility.getBoldText(rankconfig.getName());
			}
			else
			{
				m_rankNameTxt.text = string.Empty;
			}
			
            setRankCheck(charid);

            // A positive id is looked up in roleDataController first, and the server is asked only
            // when no role is cached.
            if (charid > 0)
            {
                RoleData roleData = AppCC.instance.roleDataController.getFirstRole(charid, 0);
                if (roleData != null)
                {

                    setCharDetails(roleData, charid);
                }
                else
                {
                    // The reply arrives as CHAR_PUBLIC_INFO_NOTI, after which the mediator calls
                    // setCharDetails with the role it reads back.
                    GetCharVO  info = new GetCharVO();
                    info.charId = charid;
                    info.zoneId = AppCC.instance.myPlayerController.getMyZoneId();
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GET_CHAR_PUBLIC_INFO_DO, info);
                }
            }
            else
            {
                // Ids of 0 or below get role data built locally, with no request; for charid -5
                // the call is createSimulatePlayerSimpleData(-5, 5, 0).
                RoleData roleData = ApplicationControllerCenter.getInstance().playerApplicationController().createSimulatePlayerSimpleData(charid, -charid, 0);
                setCharDetails(roleData, charid);
                
            }

            
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // The name and title buttons are matched by identity before any buttonKey test, so
            // their keys never reach the branches below.
            if (wrapper.Equals(m_nameTxt))
            {
                int charid = (int)wrapper.getParam();
                ApplicationControllerCenter.getInstance().popUpController.showPopupMenu(1, this, charid.ToString());
            }
            else if (wrapper.Equals(m_btnTitle))
            {
                GameFunction.showMediator("NEW_AVATAR_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("rank"))
            {
                ClientRankInfo info = (ClientRankInfo)wrapper.getParam();
                tryShowRole(info.playerid, info.rank);
            }
            else if (wrapper.buttonKey.Equals("toggle"))
            {
                int rank = (int)wrapper.getParam();
                getRankData(rank);
            }
			else if (wrapper.buttonKey.Equals("zan"))
			{
				// The like button's param is read as the liked player's char id.
				int likedCharId = (int)wrapper.getParam();
				// The button is hidden at once, so the same row can't send a second like while the
				// list is shown.
				wrapper.hide();
				
				KeyValueVO vo = new KeyValueVO(0, 0);
				vo.m_key = likedCharId;
				vo.m_value = m_curRankType;
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ZAN_DO, vo);
				
				// The count on screen is raised locally right after sending ZAN_DO, without
				// waiting for a reply.
				updateZanCount(likedCharId);
			}

          
        }

        void updateZanCount(int charid)
        {
            foreach (RankItemWrapper item in m_mySelectList)
            {
                if (item.visible == false)
                {
                    continue;
                }
                ClientRankInfo info = (ClientRankInfo)item.getParam();
                if (info.playerid == charid)
                {
                    // The increment is made on the ClientRankInfo held as the row's param, so the
                    // new count stays on that object; the loop stops at the first matching visible
                    // row.
                    info.zancount++;
                    item.m_zanTxt.m_content.text = info.zancount.ToString();
                    break;
                }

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
