/*
 * Drives a weapon-enhancement panel for the local player's career. On init it loads that career's
 * weapons from config table 48, sorted by quality, and builds one grid template per distinct buff
 * type found in table 49, pooling every template's bag buttons into one selectable list. setList
 * fills the templates and selects the first weapon. Selecting a weapon, through setList or a
 * bag-button click, highlights its button and shows its name, quality sprite, rotated icon and
 * acquisition paths. Path buttons are filled from setPathData's result and, when clicked, send a
 * TRY_FIND_PATH notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyviDor
{
    public class WeaponStrongWrapper : UIWrapper, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
    {
        public UIImageButtonWrapper m_btnClose = null;
        public UIWrapper m_LeftContainer = null;
        public UIScrollItemGridWrapper m_MyGrid = null;
        public UIScrollViewWrapper m_ScrollWrapper = null;
        /// <summary>
        /// Every bag button of every template, in template order then bag order; setCheck, reset
        /// and setList all read it, and index 0 is the first weapon slot shown.
        /// </summary>
        protected List<ButtonHookWrapper> m_mySelectList = null;
        /// <summary>
        /// One template per entry of m_buffTypeList, at the same index.
        /// </summary>
        protected List<WeaponStrongItemTemplte> m_templeteList = null;

        public UISpriteWrapper m_targetHook = null;
        public TextFieldWrapper m_nameTxt = null;
        public UIWrapper m_DetailsContaner = null;
        //强化属性
        public UIWrapper m_enhanceContainer = null;
        public List<TextFieldWrapper> m_attriList = null;
        //buff
        public UIWrapper m_buffContainer = null;
        public TextFieldWrapper m_buffTxt = null;
        //寻路
        public UIWrapper m_pathCon = null;
        public List<UIImageButtonWrapper> m_pathList = null;
        /// <summary>
        /// Weapons whose career matches the player's, ordered by Compare in onInitWrapper.
        /// </summary>
        private List<WeaponConfigData> m_WeaponConfigList = null;
        /// <summary>
        /// Distinct buff types from table 49 in the order first met; its count sets how many grid
        /// items are created.
        /// </summary>
        private List<int> m_buffTypeList = null;
        /// <summary>
        /// Set to 0 by reset, meaning no weapon is selected.
        /// </summary>
        protected int m_curWeaponID = 0;

        //缩放
        public float SCALE_DEFAULT = 0.8f;
        public float SCALE_1 = 1f;
        public float SCALE_2 = 0.8f;
        public float SCALE_3 = 0.8f;
        private bool m_bInit = false;


        [UnityEngine.HideInInspector]
        public UIAtlas m_atlas = null;
        [UnityEngine.HideInInspector]
        public UIAtlas m_iconatlas = null;
        /// <summary>
        /// Path ids for the current weapon, filled by setPathData and shown in order by
        /// setPathState.
        /// </summary>
        private List<int> m_realPathList = null;
        /// <summary>
        /// Paths to bag type 1 copy bags whose state is non-zero, sorted by compare; only some of
        /// them are copied into m_realPathList.
        /// </summary>
        private List<PathConfigData> m_singleOpenCopyBagID = null;
        public WeaponStrongWrapper() { }
        /// <summary>
        /// Releases each child wrapper through UIWrapperHelper and nulls its field so the panel
        /// keeps no reference to it.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            m_atlas = null;
            m_iconatlas = null;
            UIWrapperHelper.instance.dispose(m_buffContainer, false, destroy, true);
            m_buffContainer = null;
            UIWrapperHelper.instance.dispose(m_buffTxt, false, destroy, true);
            m_buffTxt = null;
            UIWrapperHelper.instance.dispose(m_pathCon, false, destroy, true);
            m_pathCon = null;
            UIWrapperHelper.instance.dispose(m_pathList, false, destroy, true);
            m_pathList = null;
            UIWrapperHelper.instance.dispose(m_attriList, false, destroy, true);
            m_attriList = null;
            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
            m_mySelectList = null;
            UIWrapperHelper.instance.dispose(m_templeteList, false, destroy, true);
            m_templeteList = null;
            UIWrapperHelper.instance.dispose(m_attriList, false, destroy, true);
            m_attriList = null;
            UIWrapperHelper.instance.dispose(m_LeftContainer, false, destroy, true);
            m_LeftContainer = null;
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_DetailsContaner, false, destroy, true);
            m_DetailsContaner = null;
            UIWrapperHelper.instance.dispose(m_targetHook, false, destroy, true);
            m_targetHook = null;
            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy, true);
            m_nameTxt = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_mySelectList = new List<ButtonHookWrapper>();
            m_templeteList = new List<WeaponStrongItemTemplte>();
            m_WeaponConfigList = new List<WeaponConfigData>();
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            if (roleData == null) return;
            int career = roleData.getCareer();
            Dictionary<int, BaseConfigData> dicDatas = ConfigDataManagerCenter.getInstance().getDataArray(48);
            if (dicDatas == null) return;
            // Only weapons whose career equals the player's career are kept.
            foreach (int key in dicDatas.Keys)
            {
                WeaponConfigData data = dicDatas[key] as WeaponConfigData;
                if (data.getCareer() != career)
                {
                    continue;
                }
                m_WeaponConfigList.Add(data);
            }
            m_WeaponConfigList.Sort(Compare);
            Dictionary<int, BaseConfigData> dictList = ConfigDataManagerCenter.getInstance().getDataArray(49);
            m_buffTypeList = new List<int>();
            // The Contains check keeps each buff type once; buff entries of types 2, 5, 2 give [2,
            // 5] and so two grid items.
            foreach (WeaponBuffConfigData buff in dictList.Values)
            {
                if (!m_buffTypeList.Contains(buff.getBuffType()))
                {
                    m_buffTypeList.Add(buff.getBuffType());
                }
            }
            int len = m_buffTypeList.Count;
            for (int i = 0; i < len; i++)
            {
                WeaponStrongItemTemplte item = null;
                UnityEngine.GameObject go = null;
                go = m_MyGrid.createItem();
                item = go.GetComponent<WeaponStrongItemTemplte>();
                m_templeteList.Add(item);
                // Every bag button starts with its filter hidden and param 0; 0 marks an empty
                // slot, which setList and onClickHookWrapper treat as nothing to select.
                foreach (ButtonHookWrapper x in item.m_bagList)
                {
                    x.addListener(this);
                    x.buttonKey = "bagitem";
                    x.m_selectFilter.hide();
                    x.reset();
                    x.m_labelTxt.setParam(0);
                    x.m_SP.hide();
                    m_mySelectList.Add(x);
                }
            }
            m_realPathList = new List<int>();
            m_singleOpenCopyBagID = new List<PathConfigData>();
            // The "path" key routes clicks on these buttons to onUIButtonWrapperClick.
            foreach (UIImageButtonWrapper pathBtn in m_pathList)
            {
                pathBtn.buttonKey = "path";
                pathBtn.addListener(this);
            }
        }



        /// <summary>
        /// Compares each bag button's param with id, showing the selection filter on matches and
        /// hiding it on the rest, so only buttons holding that weapon id stay highlighted.
        /// </summary>
        private void setCheck(int id)
        {
            foreach (ButtonHookWrapper x in m_mySelectList)
            {
                if (((int)x.m_labelTxt.getParam()).Equals(id))
                {
                    x.m_selectFilter.show();
                }
                else
                {
                    x.m_selectFilter.hide();
                }
            }
        }

        /// <summary>
        /// Clears every highlight and the current weapon id, and scrolls the list back to the top.
        /// </summary>
        public void reset()
        {
            m_ScrollWrapper.scrollToTop(true);
            foreach (ButtonHookWrapper x in m_mySelectList)
            {
                x.m_selectFilter.hide();
            }
            m_curWeaponID = 0;
        }

        /// <summary>
        /// Fills the templates, clears the selection, then selects the weapon on the first bag
        /// button if its param is positive; a param of 0 leaves the details as they were. Needs at
        /// least one bag button, since it reads index 0.
        /// </summary>
        public void setList()
        {
            if (!m_bInit)
            {
                this.createitem();
            }
            this.reset();
            ButtonHookWrapper btnHook = m_mySelectList[0];
            int id = (int)(btnHook.m_labelTxt.getParam());
            if (id > 0)
            {
                this.onSelectItem(id);
            }
        }

        /// <summary>
        /// Pairs buff type i with template i; both lists have the same count because onInitWrapper
        /// made one template per buff type.
        /// </summary>
        private void createitem()
        {
            for (int i = 0; i < m_buffTypeList.Count; i++)
            {
                int type = m_buffTypeList[i];
                WeaponStrongItemTemplte item = m_templeteList[i];
                item.setDetails(type, m_WeaponConfigList);
                m_MyGrid.activeItemAt(i);
            }
            m_ScrollWrapper.scrollToTop(true);
        }

        /// <summary>
        /// Passes Y before X, reversing compareInt's order on quality.
        /// </summary>
        private int Compare(WeaponConfigData itemX, WeaponConfigData itemY)
        {
            return UtilityFunction.compareInt(itemY.getQuality(), itemX.getQuality());
        }

        private void setDetails(int id)
        {
            m_curWeaponID = id;
            WeaponConfigData configData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.WEAPON_INFO, m_curWeaponID) as WeaponConfigData;
            m_nameTxt.m_label.text = configData.getHtmName();
            m_nameTxt.m_SP.spriteName = StringUtils.combine("quality-", configData.getQuality());

            // Keeps the hook's current x and y angles and replaces only z, with the weapon's own
            // UI rotation when its config asks for one, else the career default.
            UnityEngine.Vector3 rotation = m_targetHook.transform.localEulerAngles;
            rotation.z = configData.getNeedModifyUIRotation() ? configData.getUIRotation() : ConfigDataManagerCenter.getCareerDefaultUIRotation(AppCC.instance.myPlayerController.getMyCareer());
            m_targetHook.transform.eulerAngles = rotation;
            string icon = configData.getResID().ToString();
            m_targetHook.atlas = m_atlas;
            m_targetHook.spriteName = icon;
            m_targetHook.snap();
            // The attribute texts and buff container are hidden on each selection.
            foreach (TextFieldWrapper txt in m_attriList)
            {
                txt.hide();
            }
            m_buffContainer.hide();
            // The path lists are rebuilt before setPathState, which reads m_realPathList.
            this.setPathData(m_curWeaponID, ref m_realPathList, ref m_singleOpenCopyBagID);
            setPathState();
        }
        //外部也需要到该函数
        public void setPathData(int itemid, ref List<int> realList, ref List<PathConfigData> singleCopyList)
        {
            ItemConfigData itemdata = ConfigDataManagerCenter.getItemConfig(itemid);
            realList.Clear();
            singleCopyList.Clear();
            List<int> pathList = itemdata.getPathList();
            foreach (int path in pathList)
            {
                PathConfigData pathData = ConfigDataManagerCenter.getInstance().getData(103, path) as PathConfigData;
                if (pathData == null) continue;
                bool sysOpen = AppCC.instance.myPlayerController.isSysOpen(pathData.getSysID());
                if (!sysOpen) continue;
                // Type 3 paths point through param1 to a copy bag; paths of any other type are
                // kept directly.
                if (pathData.getType() != 3)
                    realList.Add(path);
                else
                {
                    CopyBagConfigData copyData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.COPYBAG_TABLE, pathData.getParam1()) as CopyBagConfigData;
                    if (copyData == null) continue;
                    // A copy bag of any type but 1 is kept directly; a type 1 bag is kept aside
                    // only when its copy bag state is non-zero.
                    if (copyData.getBagType() != 1)
                    {
                        realList.Add(path);
                    }
                    else
                    {
                        int state = AppCC.instance.copyController.getCopyBagState(pathData.getParam1());
                        if (state != 0 && copyData != null)
                        {
                            singleCopyList.Add(pathData);
                        }
                    }
                }
            }
            // Sorted by param1 in reversed order, copy-bag paths are appended only until realList
            // holds exactly two entries; with no direct paths and three copy-bag paths, the first
            // two after sorting are added and the third is dropped.
            if (singleCopyList.Count > 0)
            {
                singleCopyList.Sort(compare);
                for (int i = 0; i < singleCopyList.Count; i++)
                {
                    if (realList.Count == 2) break;
                    PathConfigData copyData = singleCopyList[i];
                    realList.Add(copyData.getId());
                }
            }
        }

        private void setPathState()
        {
            bool inCity = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);
            int curSceneType = AppCC.instance.terrainApplicationController().getCurrentSceneType();

            // The container is only ever shown here; when there are no paths or the player is not
            // in a city it keeps whatever visibility it had, and the checks below can still hide
            // it.
            if (m_realPathList.Count > 0 && inCity)
                m_pathCon.show();
            // Scene types 2, 5, 6, 7 and 8 always hide the path container.
            if (curSceneType == 2
                || curSceneType == 5
                || curSceneType == 6
                || curSceneType == 7
                || curSceneType == 8)
                m_pathCon.hide();
            // Each mediator is fetched by name and cast; if its window is visible, the path
            // container is hidden.
            SecretFightMediator secretMediator = (SecretFightMediator)ApplicationFacade.getInstance().RetrieveMediator("SECRET_FIGHT_MEDIATOR");
            if (secretMediator.isWindowVisibled()) m_pathCon.hide();
            BottleAwardMediator bottleMediator = (BottleAwardMediator)ApplicationFacade.getInstance().RetrieveMediator("BOTTLE_AWARD_MEDIATOR");
            if (bottleMediator.isWindowVisibled()) m_pathCon.hide();
            NPetGambleMediator nGMediator = (NPetGambleMediator)ApplicationFacade.getInstance().RetrieveMediator("NPET_GAMBLE_MEDIATOR");
            if (nGMediator.isWindowVisibled()) m_pathCon.hide();

            // All path buttons are hidden first, so buttons left over from a previous weapon do
            // not stay visible.
            foreach (UIImageButtonWrapper label in m_pathList)
            {
                label.hide();
            }
            // i counts only the buttons that were filled, so skipped paths leave no gaps; for
            // paths [A, B, C] with B's system closed, buttons 0 and 1 get A and C.
            int i = 0;
            foreach (int pathid in m_realPathList)
            {
                PathConfigData data = ConfigDataManagerCenter.getInstance().getData(103, pathid) as PathConfigData;
                if (i >= m_pathList.Count) break;
                UIImageButtonWrapper label = m_pathList[i];
                if (data == null) continue;
                bool sysOpen = AppCC.instance.myPlayerController.isSysOpen(data.getSysID());
                if (!sysOpen) continue;
                label.show();
                label.setParam(data.getId());
                label.m_imageLabel.text = data.getName();
                i++;
            }
        }

        /// <summary>
        /// Orders by param1 with the arguments swapped, reversing compareInt's order.
        /// </summary>
        private int compare(PathConfigData x, PathConfigData y)
        {
            return UtilityFunction.compareInt(y.getParam1(), x.getParam1());
        }

        private void onSelectItem(int id)
        {
            setCheck(id);
            setDetails(id);
        }

        /// <summary>
        /// Only bag buttons are handled here; a param of 0 is an empty slot and is ignored.
        /// </summary>
        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("bagitem"))
            {
                int value = (int)wrapper.m_labelTxt.getParam();
                if (value == 0) return;
                onSelectItem(value);
            }
        }

        /// <summary>
        /// A path button's param is the path id set in setPathState, sent in a PathVO with the
        /// TRY_FIND_PATH notification.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("path"))
            {
                int pathid = (int)((IUIParamWrapper)wrapper).getParam();
                ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH", PathVO.createVO(pathid, null));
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
