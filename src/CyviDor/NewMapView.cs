/*
 * Draws a scrollable minimap for one scene resource. setMapData loads the map config, sizes the
 * panel clip region and scroll direction, and computes world-to-UI scale factors and the UI
 * position of the world origin. It then lays out NPC buttons, NPC icons and magic-box markers, and
 * sets the borders that clamp the local player's marker. Marker wrappers are pooled: each list
 * grows by cloning a hidden template, and later maps reuse entries by index, after reset has
 * hidden them all. Every world position goes through transferPostion, so setMapData must run
 * before any marker is placed.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class NewMapView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Clip-region widths applied in setMapData, normalWidth for city maps and seaWidth for sea
        /// maps.
        /// </summary>
        public int normalWidth = 620;
        public int seaWidth = 955;
        public UIImageButtonWrapper m_btnClose;
        public TextFieldWrapper m_codinateTxt;
        public UISpriteWrapper m_UIZeroSP;
        public UISpriteWrapper m_uiToMapSP;
        public UIHookWrapper m_MapHookSP;
        public UIPanel m_mapPanel;
        public UIScrollView m_scrollVIew;
        public UIOutlineWrapper m_outLineWrapper;
        public UIWrapper m_playerContainer;
        public MapPlayerWrapper m_spTemplate;
        /// <summary>
        /// Pool of markers for other players. Only the first m_totlePlayerNum entries have been
        /// handed out since the last reset.
        /// </summary>
        protected List<MapPlayerWrapper> m_playerSPList;
        public MapPlayerWrapper m_myPlayer;
        public UIWrapper m_npcContainer;
        public MapNpcWrapper m_npcTemplate;
        protected List<MapNpcWrapper> m_npcSPList;
        public UIImageButtonWrapper m_btnBackCity;
        /// <summary>
        /// Pool of magic-box markers. Entries past m_magicBoxNum are left over from a map with more
        /// boxes.
        /// </summary>
        protected List<MapNpcWrapper> m_magicBoxList;
        public UIWrapper m_uiNpcContainer;
        /// <summary>
        /// Fixed set of NPC buttons assigned on the object. NPC entries past its count get no
        /// button.
        /// </summary>
        public List<UIImageButtonWrapper> m_uiNpcList;
        public UIWrapper m_seaTapContainer;
        public MapSeaTapWrapper m_seaTapTemplate;
        protected List<MapSeaTapWrapper> m_seaTapList;
        private MapConfigData m_mapConfig;
        /// <summary>
        /// Panel position of world (0, 0), built by setMapData. transferPostion adds it to the
        /// scaled position.
        /// </summary>
        private Vector2 m_uiToMapZeroVec2;
        /// <summary>
        /// World units per UI unit. For example, a scene 2000 wide drawn 1000 wide gives 2.
        /// </summary>
        private float m_xRate;
        private float m_yRate;
        /// <summary>
        /// Number of pooled player markers in use; it is the next slot addOnePlayer will take.
        /// </summary>
        private int m_totlePlayerNum;
        private Vector4 m_maskRange;
        /// <summary>
        /// Clamp limits for the local player's marker, half the UI map size on each side of the
        /// centre.
        /// </summary>
        private float maxLeftBorderX;
        private float maxRightBorderX;
        private float maxTopBorderY;
        private float maxBottomBorderY;
        /// <summary>
        /// Clip region captured in onInitWrapper. setMapData starts from it on every map, so width
        /// and height changes from a previous map do not carry over.
        /// </summary>
        private Vector4 m_defaultClipRegion;
        /// <summary>
        /// Number of box markers configured by the last initMagicBoxList; setMagicBoxListState
        /// hides the rest.
        /// </summary>
        private int m_magicBoxNum;

        protected override void onDispose(bool destroy)
        {
            // Releases each wrapper and list through the helper and nulls the field, so later
            // calls cannot reach destroyed objects.
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_seaTapContainer, false, destroy, true);
            this.m_seaTapContainer = null;
            UIWrapperHelper.instance.dispose(this.m_seaTapTemplate, false, destroy, true);
            this.m_seaTapTemplate = null;
            UIWrapperHelper.instance.dispose<MapSeaTapWrapper>(this.m_seaTapList, false, destroy, true);
            this.m_seaTapList = null;
            UIWrapperHelper.instance.dispose<MapPlayerWrapper>(this.m_playerSPList, false, destroy, true);
            this.m_playerSPList = null;
            UIWrapperHelper.instance.dispose<MapNpcWrapper>(this.m_npcSPList, false, destroy, true);
            this.m_npcSPList = null;
            UIWrapperHelper.instance.dispose<MapNpcWrapper>(this.m_magicBoxList, false, destroy, true);
            this.m_magicBoxList = null;
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(this.m_uiNpcList, false, destroy, true);
            this.m_uiNpcList = null;
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            UIWrapperHelper.instance.dispose(this.m_codinateTxt, false, destroy, true);
            this.m_codinateTxt = null;
            UIWrapperHelper.instance.dispose(this.m_UIZeroSP, false, destroy, true);
            this.m_UIZeroSP = null;
            UIWrapperHelper.instance.dispose(this.m_uiToMapSP, false, destroy, true);
            this.m_uiToMapSP = null;
            UIWrapperHelper.instance.dispose(this.m_MapHookSP, false, destroy, true);
            this.m_MapHookSP = null;
            UIWrapperHelper.instance.dispose(this.m_scrollVIew, false, destroy, true);
            this.m_scrollVIew = null;
            UIWrapperHelper.instance.dispose(this.m_outLineWrapper, false, destroy, true);
            this.m_outLineWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_playerContainer, false, destroy, true);
            this.m_playerContainer = null;
            UIWrapperHelper.instance.dispose(this.m_spTemplate, false, destroy, true);
            this.m_spTemplate = null;
            UIWrapperHelper.instance.dispose(this.m_myPlayer, false, destroy, true);
            this.m_myPlayer = null;
            UIWrapperHelper.instance.dispose(this.m_npcContainer, false, destroy, true);
            this.m_npcContainer = null;
            UIWrapperHelper.instance.dispose(this.m_npcTemplate, false, destroy, true);
            this.m_npcTemplate = null;
            UIWrapperHelper.instance.dispose(this.m_uiNpcContainer, false, destroy, true);
            this.m_uiNpcContainer = null;
            UIWrapperHelper.instance.dispose(this.m_seaTapContainer, false, destroy, true);
            this.m_seaTapContainer = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            this.m_playerSPList = new System.Collections.Generic.List<MapPlayerWrapper>();
            // Templates stay hidden; clones made from them are activated with SetActive(true) as
            // they are added to a pool.
            this.m_spTemplate.hide();
            this.m_npcSPList = new System.Collections.Generic.List<MapNpcWrapper>();
            this.m_magicBoxList = new System.Collections.Generic.List<MapNpcWrapper>();
            this.m_npcTemplate.hide();
            this.m_seaTapList = new System.Collections.Generic.List<MapSeaTapWrapper>();
            this.m_seaTapTemplate.hide();
            this.m_uiToMapZeroVec2 = new Vector2();
            this.m_UIZeroSP.hide();
            this.m_uiToMapSP.hide();
            // Must be read before any setMapData call, because setMapData overwrites
            // baseClipRegion.
            this.m_defaultClipRegion = this.m_mapPanel.baseClipRegion;
            using (List<UIImageButtonWrapper>.Enumerator enumerator = this.m_uiNpcList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    UIImageButtonWrapper npcButton = enumerator.Current;
                    npcButton.addListener(this);
                    // The "npc" key is how onUIButtonWrapperClick tells these buttons apart from
                    // the back-to-city button.
                    npcButton.buttonKey = "npc";
                }
            }
            this.m_btnBackCity.addListener(this);
            // The local player's marker is created once here, at the origin, and is later only
            // moved and rotated.
            this.m_myPlayer.initPlayer(GameCommonInfo.MY_UID, 0f, 0f);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("npc"))
            {
                // The guide step is reported on every NPC click, whether or not its system is
                // open.
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("AUTO_PATH_AT_MAP");
                // The param is the MapNpcConfigData that initNpcSp stored on the button.
                MapNpcConfigData param = (MapNpcConfigData) wrapper.getParam();
                // A locked system shows its opening-condition text; an open one sends the NPC's
                // path id for pathfinding.
                if (!AppCC.instance.myPlayerController.isSysOpen(param.getSysID()))
                {
                    string conditionText = ConfigDataManagerCenter.getOpenConditonStr(param.getSysID(), true);
                    AppCC.instance.promptController.showPromptGuideBox(conditionText, true, PromptDefine.AudioStyle.Common);
                }
                else
                {
                    ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH", PathVO.createVO(param.getPathID(), null));
                }
            }
            else if (wrapper.Equals(this.m_btnBackCity))
            {
                ApplicationFacade.getInstance().SendNotification("GOTO_CURRENT_MAIN_CITY_OR_SEA");
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        public void setMapData(int sceneResID)
        {
            this.m_mapConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigDataType.MapConfigData, sceneResID) as MapConfigData;
            // An unknown resource id returns early and leaves the panel, rates and markers as they
            // were.
            if (this.m_mapConfig == null)
            {
                return;
            }
            string mapPath = ResourcePath.getUIMapPath(sceneResID);
            this.m_MapHookSP.setHookData(mapPath, sceneResID.ToString(), 1);
            this.m_codinateTxt.m_label.text = this.m_mapConfig.getName();
            float sceneWidth = this.m_mapConfig.getSceneWidth();
            float sceneHeight = this.m_mapConfig.getSceneHeight();
            // Starts from the panel's original clip region. Only the width is replaced for sea and
            // city maps.
            this.m_maskRange = this.m_defaultClipRegion;
            if (this.m_mapConfig.getmapType() == MapConfigData.TYPE_SEA)
            {
                this.m_maskRange.z = this.seaWidth;
                this.m_outLineWrapper.scaleX = this.seaWidth;
                this.m_scrollVIew.enabled = true;
            }
            if (this.m_mapConfig.getmapType() == MapConfigData.TYPE_CITY)
            {
                this.m_maskRange.z = this.normalWidth;
                this.m_outLineWrapper.scaleX = this.normalWidth;
                this.m_scrollVIew.enabled = true;
            }
            // The panel clip region must be written before the width and height checks, which
            // compare against the panel size.
            this.m_mapPanel.baseClipRegion = this.m_maskRange;
            // A map position is the world position divided by these rates.
            this.m_xRate = sceneWidth / this.m_mapConfig.getUIWidht();
            this.m_yRate = sceneHeight / this.m_mapConfig.getUIHeight();
            // Picks the scroll direction from the UI map size against the panel size. For example,
            // a 1200×500 map in a 955×560 panel takes the second branch: the clip height shrinks
            // to 500 and scrolling is horizontal. If the map is smaller on both axes, the movement
            // setting is left unchanged.
            if ((this.m_mapConfig.getUIWidht() >= this.m_mapPanel.width) && (this.m_mapConfig.getUIHeight() >= this.m_mapPanel.height))
            {
                this.m_scrollVIew.movement = UIScrollView.Movement.Unrestricted;
            }
            else if ((this.m_mapConfig.getUIWidht() >= this.m_mapPanel.width) && (this.m_mapConfig.getUIHeight() < this.m_mapPanel.height))
            {
                Vector4 baseClipRegion = this.m_mapPanel.baseClipRegion;
                baseClipRegion.w = this.m_mapConfig.getUIHeight();
                this.m_mapPanel.baseClipRegion = baseClipRegion;
                this.m_scrollVIew.movement = UIScrollView.Movement.Horizontal;
            }
            else if ((this.m_mapConfig.getUIWidht() < this.m_mapPanel.width) && (this.m_mapConfig.getUIHeight() >= this.m_mapPanel.height))
            {
                Vector4 clipRegion = this.m_mapPanel.baseClipRegion;
                clipRegion.z = this.m_mapConfig.getUIWidht();
                this.m_mapPanel.baseClipRegion = clipRegion;
                this.m_scrollVIew.movement = UIScrollView.Movement.Vertical;
            }
            // The configured top-left world corner, converted into UI units.
            float topLeftX = this.m_mapConfig.getTopLeft().x / this.m_xRate;
            float topLeftY = this.m_mapConfig.getTopLeft().y / this.m_yRate;
            this.m_UIZeroSP.x = 0f;
            this.m_UIZeroSP.y = 0f;
            float mapLeft = -this.m_mapConfig.getUIWidht() / 2f;
            float mapTop = this.m_mapConfig.getUIHeight() / 2f;
            // The offset is chosen so that the top-left world corner lands on the map's top-left
            // UI corner (-w/2, h/2). For example, with UI 1000×800, rates 2 and top-left (100,
            // 200), the offset is (-500-50, 400-100) = (-550, 300), and transferPostion maps (100,
            // 200) to (-500, 400).
            float x = mapLeft - topLeftX;
            float y = mapTop - topLeftY;
            this.m_uiToMapZeroVec2.x = x;
            this.m_uiToMapZeroVec2.y = y;
            // The hidden m_uiToMapSP sprite is kept at the same origin point.
            this.m_uiToMapSP.x = x;
            this.m_uiToMapSP.y = y;
            // Markers are placed only after the offset and rates are set, because placing them
            // goes through transferPostion.
            this.initNpcSp();
            this.initMagicBoxList();
            // The NPC buttons and the name label are shown only for sea and city maps; any other
            // type leaves them as they were.
            if (this.m_mapConfig.getmapType() == MapConfigData.TYPE_SEA)
            {
                this.m_uiNpcContainer.show();
                this.m_codinateTxt.show();
            }
            else if (this.m_mapConfig.getmapType() == MapConfigData.TYPE_CITY)
            {
                this.m_uiNpcContainer.show();
                this.m_codinateTxt.show();
            }
            // The clamp borders depend only on the UI size, so they can be computed last.
            this.initTransData();
        }

        /// <summary>
        /// Hides the first visible marker whose charid matches. m_totlePlayerNum is not
        /// decremented, so the slot stays counted until reset.
        /// </summary>
        public void removeOnePlayer(int charid)
        {
            using (List<MapPlayerWrapper>.Enumerator enumerator = this.m_playerSPList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    MapPlayerWrapper playerMarker = enumerator.Current;
                    if (playerMarker.visible && (playerMarker.m_playerData.m_charid == charid))
                    {
                        playerMarker.hide();
                        break;
                    }
                }
            }
        }

        public void setMagicBoxListState()
        {
            // A box is shown only when box display is on for the player and that box is still
            // unopened.
            bool isBoxShown = AppCC.instance.myPlayerController.isShowMagicBoxInMap();
            int count = 0;
            using (List<MapNpcWrapper>.Enumerator enumerator = this.m_magicBoxList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    MapNpcWrapper boxMarker = enumerator.Current;
                    // The post-increment compares the current index before counting it. With
                    // m_magicBoxNum 2 and three pooled markers, indices 0 and 1 are checked and
                    // index 2 is hidden.
                    if (count++ >= this.m_magicBoxNum)
                    {
                        boxMarker.hide();
                        continue;
                    }
                    // The param holds the magic-box id stored by initMagicBoxList, and is unboxed
                    // here.
                    int boxId = (int) boxMarker.getParam();
                    bool isNotOpen = AppCC.instance.myPlayerController.isBoxNotOpen(boxId);
                    if (!isBoxShown || !isNotOpen)
                    {
                        boxMarker.hide();
                    }
                    else
                    {
                        boxMarker.show();
                    }
                }
            }
        }

        public void reset()
        {
            // The local player's marker returns to the origin until the next position update.
            this.m_myPlayer.moveToNewPostion(0f, 0f);
            // Resetting the counter lets addOnePlayer reuse pooled markers from index 0.
            this.m_totlePlayerNum = 0;
            using (List<MapPlayerWrapper>.Enumerator enumerator = this.m_playerSPList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.hide();
                }
            }
            using (List<MapNpcWrapper>.Enumerator enumerator2 = this.m_npcSPList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    enumerator2.Current.hide();
                }
            }
            using (List<MapNpcWrapper>.Enumerator enumerator3 = this.m_magicBoxList.GetEnumerator())
            {
                while (enumerator3.MoveNext())
                {
                    enumerator3.Current.hide();
                }
            }
            using (List<MapSeaTapWrapper>.Enumerator enumerator4 = this.m_seaTapList.GetEnumerator())
            {
                while (enumerator4.MoveNext())
                {
                    enumerator4.Current.hide();
                }
            }
            using (List<UIImageButtonWrapper>.Enumerator enumerator5 = this.m_uiNpcList.GetEnumerator())
            {
                while (enumerator5.MoveNext())
                {
                    enumerator5.Current.hide();
                }
            }
        }

        /// <summary>
        /// Places sea-tap markers for the map's NPC entries of sea-tap type. Index counts only
        /// placed entries, so it also works as the pool slot.
        /// </summary>
        private void initSeaTapSp()
        {
            System.Collections.Generic.List<int> npcIDs = this.m_mapConfig.getNPCList();
            int index = 0;
            using (List<int>.Enumerator enumerator = npcIDs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    MapNpcConfigData mapNpc = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigDataType.MapNpcConfigData, enumerator.Current) as MapNpcConfigData;
                    if (mapNpc.getMapNpcType() != MapNpcConfigData.TYPE_SEATAP)
                    {
                        continue;
                    }
                    MapSeaTapWrapper item = null;
                    if (index < this.m_seaTapList.Count)
                    {
                        item = this.m_seaTapList[index];
                    }
                    else
                    {
                        item = UIWrapperHelper.instance.clone(this.m_seaTapTemplate.gameObject, this.m_seaTapContainer.gameObject).GetComponent<MapSeaTapWrapper>();
                        item.gameObject.SetActive(true);
                        this.m_seaTapList.Add(item);
                    }
                    item.show();
                    item.setSeaTapState(enumerator.Current);
                    float x = item.getRealPosX();
                    float y = item.getRealPosY();
                    this.transferPostion(ref x, ref y);
                    item.moveToPostion(x, y);
                    index++;
                }
            }
        }

        /// <summary>
        /// Builds box markers from the map's box list, reusing pool slots by index. The markers are
        /// left hidden for setMagicBoxListState to decide.
        /// </summary>
        private void initMagicBoxList()
        {
            int index = 0;
            System.Collections.Generic.List<int> boxList = this.m_mapConfig.getBoxList();
            using (List<int>.Enumerator enumerator = boxList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    MapNpcConfigData mapNpc = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigDataType.MapNpcConfigData, enumerator.Current) as MapNpcConfigData;
                    if (mapNpc.getMapNpcType() != MapNpcConfigData.TYPE_MAGIC_BOX)
                    {
                        continue;
                    }
                    MapNpcWrapper item = null;
                    if (index < this.m_magicBoxList.Count)
                    {
                        item = this.m_magicBoxList[index];
                    }
                    else
                    {
                        item = UIWrapperHelper.instance.clone(this.m_npcTemplate.gameObject, this.m_npcContainer.gameObject).GetComponent<MapNpcWrapper>();
                        item.gameObject.SetActive(true);
                        this.m_magicBoxList.Add(item);
                    }
                    // The box id is reached through the path's first parameter, which names an NPC
                    // config holding the magic-box id.
                    PathConfigData pathConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigDataType.PathConfigData, mapNpc.getPathID()) as PathConfigData;
                    NPCConfigData npcConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigDataType.NpcConfigData, pathConfig.getParam1()) as NPCConfigData;
                    // A missing NPC config logs the id and skips without advancing index, so the
                    // next box takes the same slot.
                    if (npcConfig == null)
                    {
                        Debug.LogError("configNpc ID:" + pathConfig.getParam1());
                        continue;
                    }
                    item.setParam(npcConfig.getMagicBoxID());
                    item.hide();
                    item.initNpc(enumerator.Current);
                    float x = item.getRealPosX();
                    float y = item.getRealPosY();
                    this.transferPostion(ref x, ref y);
                    item.moveToPostion(x, y);
                    index++;
                }
            }
            // Counts only configured boxes. Pool entries past this number belong to an earlier map
            // and are hidden by setMagicBoxListState.
            this.m_magicBoxNum = index;
        }

        /// <summary>
        /// Fills the remaining-count badge of an NPC button from the MapNpcConfigData stored as its
        /// param. A locked system hides the badge.
        /// </summary>
        private void setLeftCount(UIImageButtonWrapper uiNpcWrapper)
        {
            MapNpcConfigData param = (MapNpcConfigData) uiNpcWrapper.getParam();
            if (!AppCC.instance.myPlayerApplicationController().isSysOpen(param.getSysID()))
            {
                uiNpcWrapper.m_userWrapper.hide();
            }
            else
            {
                int leftCount = 0;
                if (param.getSysID() == 0x25)
                {
                    LimitInfo dayLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(0x24);
                    LimitInfo info2 = AppCC.instance.myPlayerController.getDayLimitInfo(0x1d);
                    LimitInfo info3 = AppCC.instance.myPlayerController.getDayLimitInfo(30);
                    // The first limit's remaining count is the default. The alternative count is
                    // the third limit's done count plus the second limit's remaining count, and it
                    // wins only when the extra system is open and the value is larger. For
                    // example, totals and dones of 3/1 give 2, and 5/4 with 2 done gives 3, so the
                    // badge shows 3.
                    int firstLeft = dayLimitInfo.totleCount - dayLimitInfo.doneCount;
                    int combinedLeft = (info3.doneCount + info2.totleCount) - info2.doneCount;
                    leftCount = firstLeft;
                    bool isExtraOpen = AppCC.instance.myPlayerApplicationController().isSysOpen(0x72);
                    if (isExtraOpen && (combinedLeft > leftCount))
                    {
                        leftCount = combinedLeft;
                    }
                }
                else if (param.getSysID() == 0x22)
                {
                    Dictionary<int, BaseConfigData> dataArray = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataManagerCenter.ConfigDataType.ExpeditionConfigData);
                    int gateCount = dataArray.Count;
                    int passedGate = 1;
                    int gateStatus = -1;
                    com.bridano.v2.expedition.MessageSendExpeditionInfoNoti expeditionInfo = AppCC.instance.copyController.getExpeditionInfo();
                    if (expeditionInfo != null)
                    {
                        passedGate = expeditionInfo.passgate;
                        gateStatus = expeditionInfo.gatestatus;
                    }
                    if (gateStatus < 2)
                    {
                        passedGate--;
                    }
                    leftCount = (gateCount - passedGate) + 1;
                    leftCount = 0;
                }
                else if (param.getSysID() == 0x21)
                {
                    LimitInfo info5 = AppCC.instance.myPlayerController.getDayLimitInfo(0x13);
                    // Remaining count is the total minus the done count for that daily limit.
                    leftCount = info5.totleCount - info5.doneCount;
                }
                else if (param.getSysID() == 0x1b)
                {
                    LimitInfo info6 = AppCC.instance.myPlayerController.getDayLimitInfo(0x0d);
                    LimitInfo info7 = AppCC.instance.myPlayerController.getDayLimitInfo(0x0e);
                    leftCount = (info7.doneCount + info6.totleCount) - info6.doneCount;
                }
                else if (param.getSysID() == 0x6d)
                {
                    com.bridano.v2.copy.MessageSecretCopyNoti secretCopyInfo = AppCC.instance.copyController.getSecretCopyInfo();
                    Dictionary<int, BaseConfigData> secretCopyConfigs = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataManagerCenter.ConfigDataType.SecretCopyConfigData);
                    int floorCount = secretCopyConfigs.Count;
                    if (secretCopyInfo.copyid > 0)
                    {
                        SecretCopyConfigData secretCopyConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigDataType.SecretCopyConfigData, secretCopyInfo.copyid) as SecretCopyConfigData;
                        int floor = secretCopyConfig.getFloor();
                        leftCount = (floorCount - floor) + 1;
                    }
                    leftCount = 0;
                }
                // The label text is always written, but the badge shows only for a positive count.
                uiNpcWrapper.m_userLabel.text = leftCount.ToString();
                if (leftCount <= 0)
                {
                    uiNpcWrapper.m_userWrapper.hide();
                }
                else
                {
                    uiNpcWrapper.m_userWrapper.show();
                }
            }
        }

        /// <summary>
        /// Makes two passes over the map's NPC list. The first fills the fixed NPC buttons in list
        /// order; the second places map icons for NPCs flagged to show in the map.
        /// </summary>
        private void initNpcSp()
        {
            System.Collections.Generic.List<int> npcIDs = this.m_mapConfig.getNPCList();
            int index = 0;
            using (List<int>.Enumerator enumerator = npcIDs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    MapNpcConfigData mapNpc = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigDataType.MapNpcConfigData, enumerator.Current) as MapNpcConfigData;
                    if (mapNpc.getMapNpcType() != MapNpcConfigData.TYPE_NORMAL)
                    {
                        continue;
                    }
                    // Entries with no path config are skipped without advancing index, so later
                    // NPCs move up one button.
                    PathConfigData pathConfig = CDMC.instance.getData(ConfigDataManagerCenter.ConfigDataType.PathConfigData, mapNpc.getPathID()) as PathConfigData;
                    if (pathConfig == null)
                    {
                        continue;
                    }
                    // Entries whose path is of type 4 and whose island config has island type 1
                    // are skipped while that island's state is 0, again without advancing index.
                    if (pathConfig.getType() == 4)
                    {
                        int param1 = pathConfig.getParam1();
                        IsLandBagConfigData islandConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigDataType.IslandConfigData, param1) as IsLandBagConfigData;
                        if ((islandConfig != null) && (islandConfig.getIslandType() == 1))
                        {
                            int islandState = AppCC.instance.copyController.getIslandState(islandConfig.getID());
                            if (islandState == 0)
                            {
                                continue;
                            }
                        }
                    }
                    // Index advances even when no button is left, so NPCs past m_uiNpcList.Count
                    // are counted but not drawn. Buttons not filled stay hidden from reset.
                    if (index < this.m_uiNpcList.Count)
                    {
                        UIImageButtonWrapper uiNpcWrapper = this.m_uiNpcList[index];
                        uiNpcWrapper.m_imageLabel.text = mapNpc.getName();
                        uiNpcWrapper.m_noticeSP.spriteName = mapNpc.getIcon().ToString();
                        uiNpcWrapper.m_noticeSP.snap();
                        uiNpcWrapper.show();
                        // Locked systems show a greyed icon; open ones have the normal colour
                        // restored, because buttons are reused across maps.
                        if (!AppCC.instance.myPlayerApplicationController().isSysOpen(mapNpc.getSysID()))
                        {
                            UIUtility.grayColorUISprite(uiNpcWrapper.m_noticeSP);
                        }
                        else
                        {
                            UIUtility.recoverColorUISprite(uiNpcWrapper.m_noticeSP);
                        }
                        // The param must be set before setLeftCount, which reads it.
                        uiNpcWrapper.setParam(mapNpc);
                        this.setLeftCount(uiNpcWrapper);
                    }
                    index++;
                }
            }
            // The second pass restarts index for the icon pool. The path and island filters above
            // do not apply to icons.
            index = 0;
            using (List<int>.Enumerator enumerator2 = npcIDs.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    MapNpcConfigData markerNpc = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigDataType.MapNpcConfigData, enumerator2.Current) as MapNpcConfigData;
                    if (markerNpc.getMapNpcType() != MapNpcConfigData.TYPE_NORMAL)
                    {
                        continue;
                    }
                    if (!markerNpc.isIconShowInMap())
                    {
                        continue;
                    }
                    MapNpcWrapper item = null;
                    if (index < this.m_npcSPList.Count)
                    {
                        item = this.m_npcSPList[index];
                    }
                    else
                    {
                        item = UIWrapperHelper.instance.clone(this.m_npcTemplate.gameObject, this.m_npcContainer.gameObject).GetComponent<MapNpcWrapper>();
                        item.gameObject.SetActive(true);
                        this.m_npcSPList.Add(item);
                    }
                    item.enableDefaultScale = false;
                    item.show();
                    item.initNpc(enumerator2.Current);
                    float x = item.getRealPosX();
                    float y = item.getRealPosY();
                    this.transferPostion(ref x, ref y);
                    item.moveToPostion(x, y);
                    index++;
                }
            }
        }

        public void addOnePlayer(int charid, Vector3 vec3)
        {
            // The local player is never added here; its marker is m_myPlayer.
            if (charid != GameCommonInfo.MY_UID)
            {
                MapPlayerWrapper item = null;
                // Takes the next unused pool slot, cloning a new marker once the pool is
                // exhausted.
                if (this.m_totlePlayerNum < this.m_playerSPList.Count)
                {
                    item = this.m_playerSPList[this.m_totlePlayerNum];
                }
                else
                {
                    item = UIWrapperHelper.instance.clone(this.m_spTemplate.gameObject, this.m_playerContainer.gameObject).GetComponent<MapPlayerWrapper>();
                    item.gameObject.SetActive(true);
                    this.m_playerSPList.Add(item);
                }
                if (charid == GameCommonInfo.MY_UID)
                {
                    item.m_iconMC.spriteName = "me";
                }
                else
                {
                    item.m_iconMC.spriteName = "other";
                }
                item.m_iconMC.snap();
                // The marker must be visible and initialised with charid before
                // updatePlayerMapPostion, which searches only visible markers by charid.
                item.show();
                this.m_totlePlayerNum++;
                item.initPlayer(charid, vec3.x, vec3.z);
                this.updatePlayerMapPostion(charid, vec3);
            }
        }

        /// <summary>
        /// Clamp borders are half the UI map size. A 1000×800 map gives x in [-500, 500] and y in
        /// [-400, 400]. Negative sizes collapse to 0.
        /// </summary>
        public void initTransData()
        {
            float halfWidth = this.m_mapConfig.getUIWidht() / 2f;
            this.maxRightBorderX = halfWidth;
            if (this.maxRightBorderX < 0f)
            {
                this.maxRightBorderX = 0f;
            }
            this.maxLeftBorderX = -this.maxRightBorderX;
            float halfHeight = this.m_mapConfig.getUIHeight() / 2f;
            this.maxTopBorderY = halfHeight;
            if (this.maxTopBorderY < 0f)
            {
                this.maxTopBorderY = 0f;
            }
            this.maxBottomBorderY = -this.maxTopBorderY;
        }

        public void updateMyPlayerMapPostion(Vector3 vec3, Vector3 rotate)
        {
            // Refreshes the working clip-region copy from the panel.
            this.m_maskRange = new Vector4(this.m_mapPanel.baseClipRegion.x, this.m_mapPanel.baseClipRegion.y, this.m_mapPanel.baseClipRegion.z, this.m_mapPanel.baseClipRegion.w);
            if (!this.m_myPlayer.visible)
            {
                this.m_myPlayer.show();
            }
            this.m_myPlayer.updateRealPos(vec3.x, vec3.z);
            // Applies the heading passed in by the mediator.
            this.m_myPlayer.transform.localEulerAngles = rotate;
            this.m_myPlayer.updateRealPos(vec3.x, vec3.z);
            float x = vec3.x;
            float y = vec3.z;
            this.transferPostion(ref x, ref y);
            // The map image is pinned at the panel origin, and only the player marker moves.
            this.m_MapHookSP.x = 0f;
            this.m_MapHookSP.y = 0f;
            // Clamps the marker inside the map. With a left border of -500, a position of -620
            // draws at -500.
            if (x < this.maxLeftBorderX)
            {
                this.m_myPlayer.x = this.maxLeftBorderX;
            }
            else if (x > this.maxRightBorderX)
            {
                this.m_myPlayer.x = this.maxRightBorderX;
            }
            else
            {
                this.m_myPlayer.x = x;
            }
            if (y > this.maxTopBorderY)
            {
                this.m_myPlayer.y = this.maxTopBorderY;
            }
            else if (y < this.maxBottomBorderY)
            {
                this.m_myPlayer.y = this.maxBottomBorderY;
            }
            else
            {
                this.m_myPlayer.y = y;
            }
        }

        public void updatePlayerMapPostion(int charid, Vector3 vec3)
        {
            // Own id is ignored. Among other players only the first visible marker with a matching
            // charid moves; hidden markers are skipped.
            if (charid != GameCommonInfo.MY_UID)
            {
                using (List<MapPlayerWrapper>.Enumerator enumerator = this.m_playerSPList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        MapPlayerWrapper playerMarker = enumerator.Current;
                        if (playerMarker.visible)
                        {
                            if (playerMarker.m_playerData.m_charid != charid)
                            {
                                continue;
                            }
                            playerMarker.updateRealPos(vec3.x, vec3.z);
                            float realPosX = playerMarker.getRealPosX();
                            float realPosY = playerMarker.getRealPosY();
                            this.transferPostion(ref realPosX, ref realPosY);
                            playerMarker.moveToNewPostion(realPosX, realPosY);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts a world x/z pair in place into panel coordinates: divide by the rates, then add
        /// the origin offset. With rates 2 and offset (-550, 300), world (300, -200) becomes (-400,
        /// 200).
        /// </summary>
        private void transferPostion(ref float x, ref float y)
        {
            float mapX = x / this.m_xRate;
            float mapY = y / this.m_yRate;
            x = this.m_uiToMapZeroVec2.x + mapX;
            y = this.m_uiToMapZeroVec2.y + mapY;
        }
    }
}
