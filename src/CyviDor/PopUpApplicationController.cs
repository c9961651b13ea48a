/*
 * Shows and hides two kinds of popup: a menu of action buttons for another character, and info
 * panels chosen by a numeric type. Each view's prefab is loaded synchronously on first use and
 * cached, the menu in m_popUpView and the info panels in m_PopInfoDic keyed by type. showPopupMenu
 * stores the type, user object and ignore list in fields, and initPopList and
 * initTypeNickNameSubTypeList read those fields to build m_popupList before it goes to the view.
 * Showing either kind first closes any open popup of that kind, boolean flags track what is
 * visible, and hideAllPopUp closes both.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.gang;

namespace CyviDor
{
    /// <summary>
    /// Besides serving callers, the controller registers itself as a listener on the menu view, so
    /// a menu click comes back to onClickPopUpMenu.
    /// </summary>
    class PopUpApplicationController:IApplicationController,IPopUpApplicationController,IPopupEventListener
    {
        private PopUpView m_popUpView;
        /// <summary>
        /// Menu type from the last showPopupMenu call; only 1, 2 and 3 produce character buttons in
        /// initPopList.
        /// </summary>
        private int m_curType;
        private List<PopbtnInfo> m_popupList;
        /// <summary>
        /// Target of the menu, either a uid string or a boxed int uid; it is passed into each
        /// button and parsed again when the list is built.
        /// </summary>
        private object m_curUserObj;
        /// <summary>
        /// Subtypes to leave out of the current menu; showPopupMenu resets it before each build.
        /// </summary>
        private List<int> m_curIgnorList;

        /// <summary>
        /// True from a completed showPopupMenu until hidePopUpMenu; it gates hiding and
        /// setPopupCharInfo.
        /// </summary>
        private bool m_isShow;

        //popInfo
        private Dictionary<int, PopInfoBaseWrapper> m_PopInfoDic;

        private bool m_isPopInfoShow;
        /// <summary>
        /// Last info panel shown; hiding does not clear it, so isPopWrapperObject still matches its
        /// children after hidePopInfo.
        /// </summary>
        private PopInfoBaseWrapper m_curShowPopWrapper;
        public PopUpApplicationController()
	    {

	    }
        public bool doInitialize()
        {
            return true;
        }

        public void doResetController()
        {
            hideAllPopUp();
        }

        /// <summary>
        /// Reports whether an object sits under the menu view or the last info panel; Unity's
        /// Transform.IsChildOf also returns true for the transform itself, so the root objects
        /// count too.
        /// </summary>
        public bool isPopWrapperObject(GameObject obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (m_popUpView != null && obj.transform.IsChildOf(m_popUpView.gameObject.transform))
            {
                return true;
            }

            if (m_curShowPopWrapper != null && obj.transform.IsChildOf(m_curShowPopWrapper.gameObject.transform))
            {
                return true;
            }

            return false;
        }

        public void hideAllPopUp()
        {
            hidePopUpMenu();
            hidePopInfo();
        }

        //PopInfo
        public void showPopInfo(int type, object content)
        {
            // Closing the open panel first keeps only one info panel visible, including when the
            // same type is shown again.
            hidePopInfo();
            //initPopInfoDic
            if (m_PopInfoDic == null)
            {
                m_PopInfoDic = new Dictionary<int, PopInfoBaseWrapper>();
            }

            PopInfoBaseWrapper popInfo =null;
            // Only types 1 to 4 pick a panel; each init call ensures the dictionary entry exists,
            // so the indexer that follows finds it.
            if (type == 1)
            {
                initStaticPop();
                popInfo = m_PopInfoDic[1];
            }
            else if (type == 2)
            {

                // Type 2 content must be a boxed int item id, otherwise the cast throws.
                int itemId=(int)content;
                // Inside the item range some items never reach the generic panel: a notification
                // goes out and the method returns, first when the id itself resolves in table 194
                // with pet type 1, then when the item's extra value does, then when the function
                // type is 19, which sends the first function value as a title id.
                if (ItemConfigData.isItemRange(itemId))
                {
                    NPetConfigData nData = CDMC.instance.getData(194, itemId) as NPetConfigData;
                    if (nData != null && nData.getPetType() == 1)
                    {
                        ApplicationFacade.getInstance().SendNotification("SHOW_ITEM_PET_TIPS", itemId);
                        return;
                    }

                    ItemConfigData itemData = ConfigDataManagerCenter.getItemConfig(itemId);
                    // A missing item config leaves npet null, so the pet check falls through to
                    // the function type test.
                    NPetConfigData npet = itemData != null ? CDMC.instance.getData(194, itemData.getExtra()) as NPetConfigData : null;
                    if (npet != null && npet.getPetType() == 1)
                    {
                        ApplicationFacade.getInstance().SendNotification("SHOW_ITEM_PET_TIPS", itemId);
                        return;
                    }

                    if (itemData != null && itemData.getFuncType() == 19)
                    {
                        int titleId = itemData.getFunValueList()[0];
                        ApplicationFacade.getInstance().SendNotification("SHOW_TITLE_TIPS", titleId);
                        return;
                    }
                }

                initItemPop();
                popInfo = m_PopInfoDic[2];
            }else if(type==3)
            {
                initGangJobSet();
                popInfo = m_PopInfoDic[3];
            }else if(type==4)
            {
                initRobShipPop();
                popInfo = m_PopInfoDic[4];
            }

            // Positioning below reads m_bgSP after setContent, so it uses the panel size with this
            // content.
            popInfo.setContent(content);

            // The screen helper returns a position from the background width and height; showPopup
            // gets it truncated to int.
            Vector2 offset = UIRootWrapper.instance.adjustPostionWithInScreen(popInfo.m_bgSP.width, popInfo.m_bgSP.height);
            float posy = offset.y;
            float posx = offset.x;
            if (type == 2)
            {
                int itemId = (int)content;
                if (ItemConfigData.isItemRange(itemId))
                {
                    NPetConfigData nData = CDMC.instance.getData(194, itemId) as NPetConfigData;
                    if (nData != null && nData.getPetType() == 1)
                    {
                    }
                }
            }

            UIRootWrapper.instance.showPopup(popInfo.gameObject, (int)posx, (int)posy);

            // hidePopInfo and isPopWrapperObject read these two fields later.
            m_isPopInfoShow = true;
            m_curShowPopWrapper = popInfo;
        }

        /// <summary>
        /// Loads the static panel prefab once, runs initData, and caches the component under key 1;
        /// later calls stop at the ContainsKey check.
        /// </summary>
        protected void initStaticPop()
        {
            bool has = m_PopInfoDic.ContainsKey(1);
            if (has)
            {
                return;
            }

            // The load returns the instance directly, so GetComponent can run on it at once.
            GameObject go = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getUIPath("StaticPopInfoPF"), "StaticPopInfoPF", false, false, false);
            PopStaitcView popstatic = go.GetComponent<PopStaitcView>();
            popstatic.initData();

            m_PopInfoDic[1] = popstatic;
            
        }

        /// <summary>
        /// Same load-once pattern as initStaticPop, cached under key 4.
        /// </summary>
        protected void initRobShipPop()
        {
            bool has = m_PopInfoDic.ContainsKey(4);
            if(has)
            {
                return;
            }

            GameObject go = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getUIPath("ShipRobPF"), "ShipRobPF", false, false, false);
            ShipRobView popRob = go.GetComponent<ShipRobView>();
            popRob.initData();

            m_PopInfoDic[4] = popRob;
        }

        /// <summary>
        /// Same load-once pattern as initStaticPop, cached under key 2.
        /// </summary>
        protected void initItemPop()
        {
            bool has = m_PopInfoDic.ContainsKey(2);
            if (has)
            {
                return;
            }

            GameObject go = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getUIPath("ItemDetailsPF"), "ItemDetailsPF", false, false, false);
            PopItemView popitem = go.GetComponent<PopItemView>();
            popitem.initData();

            m_PopInfoDic[2] = popitem;
        }

        /// <summary>
        /// Same load-once pattern as initStaticPop, cached under key 3.
        /// </summary>
        protected void initGangJobSet()
        {
            bool has = m_PopInfoDic.ContainsKey(3);
            if (has)
            {
                return;
            }

            GameObject go = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getUIPath("PopSetGangJobPF"), "PopSetGangJobPF", false, false, false);
            PopSetGangJobView popGangJobSet = go.GetComponent<PopSetGangJobView>();
            popGangJobSet.initData();

            m_PopInfoDic[3] = popGangJobSet;
        }

        public void hidePopInfo()
        {
            // The flag clears only when the stored wrapper passes its bool conversion; otherwise
            // it stays true.
            if (m_isPopInfoShow)
            {
                if (m_curShowPopWrapper)
                {
                    UIRootWrapper.instance.hideUI(m_curShowPopWrapper.gameObject);
                    m_isPopInfoShow = false;
                }
            }

        }

        /// <summary>
        /// Callback from the menu view; any button click closes the menu.
        /// </summary>
        public void onClickPopUpMenu(PopbtnInfo info)
        {
            hidePopUpMenu();

        }

        public void hidePopUpMenu()
        {
            // removeAllListeners runs before hiding, pairing with the addPopUpEventListener call
            // made on every showPopupMenu.
            if (m_isShow && m_popUpView != null)
            {
                m_popUpView.removeAllListeners();
                UIRootWrapper.instance.hideUI(m_popUpView.gameObject);
                m_isShow = false;
            }
        }


        public void showPopupMenu(int type, IPopupEventListener listner, object userobject, List<int> ignoreSubtypelist=null )
        {
            // For types 1 to 3 the user object is a uid, parsed with int.Parse when it is a string
            // (non-numeric text throws) or unboxed otherwise; a menu for the local player's own
            // uid returns before any field changes.
            if (type == 1 || type == 2 || type == 3)
            {
                int charUid = 0;
                if (userobject is string)
                {
                    string charUidString = (string)userobject;
                    charUid = int.Parse(charUidString);
                }
                else
                {
                    charUid =(int)userobject;
                }
                if (charUid == GameCommonInfo.MY_UID)
                {
                    return;
                }
            }
            // The ignore list is reset on each call and replaced by the caller's list when one is
            // given, so ignores from the last menu do not carry over.
            if (m_curIgnorList == null)
            {
                m_curIgnorList = new List<int>();
            }
            else
            {
                m_curIgnorList.Clear();
            }
            // Type and user object must be stored before initPopList, which reads them only from
            // these fields.
            this.m_curType = type;
            this.m_curUserObj = userobject;
            if(ignoreSubtypelist!=null)
            {
                m_curIgnorList = ignoreSubtypelist;
            }


            // The menu prefab loads once; the controller adds itself as listener only at that
            // creation.
            if (m_popUpView == null)
            {
                GameObject go = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getUIPath("PopUpPF"), "PopUpPF", false, false, false);
                m_popUpView = go.GetComponent<PopUpView>();
                m_popUpView.initData();
                m_popUpView.addListener(this);
            }
            initPopList();

            // The caller's listener is added on every show.
            m_popUpView.addPopUpEventListener(listner);

            m_popUpView.setPopList(m_popupList, m_curType);


            // Placement uses the background size after setPopList has filled the view, truncated
            // to int.
            Vector2 offset = UIRootWrapper.instance.adjustPostionWithInScreen(m_popUpView.m_bgSP.width, m_popUpView.m_bgSP.height);
            float posy = offset.y;
            float posx = offset.x;

            UIRootWrapper.instance.showPopup(m_popUpView.gameObject, (int)posx, (int)posy);
            m_isShow = true;
        }

        /// <summary>
        /// Only applies while the menu is open; a role given when it is closed is dropped.
        /// </summary>
        public void setPopupCharInfo(RoleData role)
        {
            if (m_isShow && m_popUpView != null)
            {
                m_popUpView.setCharInfo(role);
            }
        }


        protected void initPopList()
        {
            // The list is reused and cleared, so types other than 1 to 3 show an empty menu.
            if (m_popupList == null)
            {
                m_popupList = new List<PopbtnInfo>();
            }
            else
            {
                m_popupList.Clear();
            }

            if (m_curType == 1
                    || m_curType == 2
                    || m_curType == 3)
            {
                initTypeNickNameSubTypeList();
            }
        }

        /// <summary>
        /// Adds buttons in display order, each from createData with first argument 1 and a subtype.
        /// For example, type 1 with no ignore list, a server outside the white list, system 197
        /// closed and no friend record gives subtypes 1, 2, 3 and 5, with 3 and 5 disabled if
        /// system 11 is closed; 4 is missing because it needs friend status 1.
        /// </summary>
        protected void initTypeNickNameSubTypeList()
        {
            PopbtnInfo info = new PopbtnInfo();

            // ToString followed by int.Parse handles both the string and boxed int forms of the
            // uid.
            string charUidString = m_curUserObj.ToString();
            int curCharUid = int.Parse(charUidString);
            ServerListData serverData =updater.GetInstance().getServerListObject();
            // isShield negates the white list check, so subtypes 100 to 102 appear only when the
            // server is in the white list.
            bool isShield = !serverData.isInWhilteList();
            if(!isShield)
            {
                info = PopUpSubyTypeDefine.createData(1, 100, m_curUserObj);
                m_popupList.Add(info);

                info = PopUpSubyTypeDefine.createData(1, 101, m_curUserObj);
                m_popupList.Add(info);

                info = PopUpSubyTypeDefine.createData(1, 102, m_curUserObj);
                m_popupList.Add(info);
            }
            
            bool show = false;
            show = isInIgnorList(1);
            if (!show)
            {
                info = PopUpSubyTypeDefine.createData(1, 1, m_curUserObj);
                m_popupList.Add(info);
            }

            //groupchat
            bool isOpenChatNewGroup = AppCC.instance.myPlayerController.isSysOpen(197);
            show = isInIgnorList(7);
            if (!show && isOpenChatNewGroup)
            {
                info = PopUpSubyTypeDefine.createData(1, 7, m_curUserObj);
                m_popupList.Add(info);
            }


            // Subtype 2 is never offered in type 2 menus; a friend record with status 2 shows it
            // disabled with other text.
            show = isInIgnorList(2);
            if(m_curType == 2)
            {
                show = true;
            }
            if (!show)
            {
				com.bridano.v2.social.ClientFriendInfo friendData =ApplicationControllerCenter.getInstance().friendController.getFriend(curCharUid);
                bool isInFriend = false;
				if (friendData != null && friendData.status==2)
                {
                    isInFriend = true;
                }

                info = PopUpSubyTypeDefine.createData(1, 2, m_curUserObj);
                m_popupList.Add(info);
                if (isInFriend)
                {
					info.m_btnContent =LanguageConfig.instance.getCommonString(737);
                    info.m_isEnable = false;
                }
            }

            bool isOpenPray = AppCC.instance.myPlayerController.isSysOpen(11);
            show = isInIgnorList(3);
            if (!show)
            {
				com.bridano.v2.social.ClientFriendInfo friendData = ApplicationControllerCenter.getInstance().friendController.getFriend(curCharUid);
                bool isInFriend = false;
				// Status 1 disables subtype 3 with other text; without it the button is still
				// disabled when system 11 is closed.
				if (friendData != null && friendData.status==1)
                {
                    isInFriend = true;
                }

                info = PopUpSubyTypeDefine.createData(1, 3, m_curUserObj);
                m_popupList.Add(info);
                if (isInFriend)
                {
					info.m_btnContent =LanguageConfig.instance.getCommonString(736);
                    info.m_isEnable = false;
                }
                else if (!isOpenPray)
                {
                    info.m_isEnable = false;
                }
            }
            bool isOpenEscort = AppCC.instance.myPlayerController.isSysOpen(25);
            show = isInIgnorList(4);
            if (!show)
            {
				com.bridano.v2.social.ClientFriendInfo  friendData =ApplicationControllerCenter.getInstance().friendController.getFriend(curCharUid);
                bool isInFriend = false;
                if (friendData != null && friendData.status == 1)
                {
                    isInFriend = true;
                }

                // Subtype 4 needs system 25 open and status 1; it is disabled with new text when
                // isCharBeSend returns true.
                if (isOpenEscort && isInFriend)
                {
                    info = PopUpSubyTypeDefine.createData(1, 4, m_curUserObj);
                    m_popupList.Add(info);
                    bool canSend = AppCC.instance.friendController.isCharBeSend(curCharUid);
                    if (canSend)
                    {
						info.m_btnContent = LanguageConfig.instance.getCommonString(1525);
                        info.m_isEnable = false;
                    }
                }

            }

            show = isInIgnorList(5);
            if (!show)
            {
                bool isSend = AppCC.instance.friendController.isCharBeSend(curCharUid);
				com.bridano.v2.social.ClientFriendInfo whisperFriend=ApplicationControllerCenter.getInstance().friendController.getFriend(curCharUid);
                bool isInFriend = false;
                if (whisperFriend != null &&whisperFriend.status==2)
                {
                    isInFriend = true;
                }

                info = PopUpSubyTypeDefine.createData(1, 5, m_curUserObj);
                m_popupList.Add(info);
                // Subtype 5 is disabled when system 11 is closed or the friend status is 2.
                if (!isOpenPray)
                {
                    info.m_isEnable = false;
                }
                else if(isInFriend)
                {
                    info.m_isEnable = false;
                }
            }

            // Type 2 reads the local player's gang membership: subtype 6 goes to captain or vice,
            // 9 to captain only, and ignoring 6 also hides 9 because the later check reuses the
            // same flag.
            if (m_curType == 2)
            {
                bool isGangLeader = false;
				com.bridano.v2.gang.ClientGangMemberInfo myMember = AppCC.instance.gangController.getGangMember(GameCommonInfo.MY_UID);
                if (myMember != null)
                {
					if (myMember.job == kGangJobType.GangJobType_Captain || myMember.job == kGangJobType.kGangJobType_Vice)
                    {
                        isGangLeader = true;
                    }
                }

                show = isInIgnorList(6);
                if (isGangLeader && !show)
                {
                    info = PopUpSubyTypeDefine.createData(1, 6, m_curUserObj);
                    m_popupList.Add(info);
                }
                //gang transfer
				if (myMember != null && myMember.job ==kGangJobType.GangJobType_Captain && !show)
                {
                    info = PopUpSubyTypeDefine.createData(1, 9, m_curUserObj);
                    m_popupList.Add(info);
                }

            }
            else if (m_curType == 3)
            {
                //GangChief
                bool isGangChief = false;
				// Type 3 reads band membership instead and adds subtype 8 only for a captain
				// there.
				com.bridano.v2.gang.ClientGangMemberInfo bandInfo = AppCC.instance.gangController.getBandMember(GameCommonInfo.MY_UID);
				if (bandInfo != null && bandInfo.job ==kGangJobType.GangJobType_Captain)
                {
                    isGangChief = true;
                }


                show = isInIgnorList(8);
                if (isGangChief && !show)
                {
                    info = PopUpSubyTypeDefine.createData(1, 8, m_curUserObj);
                    m_popupList.Add(info);
                }

            }
        }

        /// <summary>
        /// Linear scan of m_curIgnorList, which showPopupMenu sets before any build reaches here;
        /// an empty list ignores nothing.
        /// </summary>
        protected bool isInIgnorList(int subtype)
        {
            foreach (int type  in m_curIgnorList)
            {
                if (type == subtype)
                {
                    return true;
                }
            }

            return false;
        }

    }

}
