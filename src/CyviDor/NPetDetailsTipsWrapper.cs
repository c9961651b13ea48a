/*
 * Builds a pet tooltip. setDetails turns an item id into a pet id, calls reset, and fills the
 * attribute rows, quality, type icon, name and rendered avatar from the pet's starting config
 * values. For a piece item that maps to a pet, it then calls setPieceState, which runs setPathList
 * and then setPathState (the two share m_realPathList, so this order is required) and fills the
 * piece hook with owned versus needed counts. Path buttons are wired in onInitWrapper, and a click
 * on one sends a notification carrying its path id. destory releases the avatar render texture
 * through the pet id kept in the avatar's param.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.item;

namespace CyviDor
{
    /// <summary>
    /// 精灵tips
    /// </summary>
    public class NPetDetailsTipsWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Rows are filled in dictionary order by setDetails. Attributes beyond the number of rows
        /// are not shown.
        /// </summary>
        public List<TextFieldWrapper> m_attrList;                           //属性列表

        public UIRenderHookWrapper m_petAvatar;                                 //精灵形象
        public UILabelWrapper m_petNameLabel;                                   //精灵名字


        /// <summary>
        /// 精灵品质
        /// </summary>
        public TextFieldWrapper m_qualityTxt;
        /// <summary>
        /// 精灵属性
        /// </summary>
        public UISpriteWrapper m_typeTxt;


        /// <summary>
        /// 碎片制作
        /// </summary>
        public ButtonHookWrapper m_hookPiece;

        /// <summary>
        /// 精灵途径容器
        /// </summary>
        public UIWrapper m_pathContainer;
        /// <summary>
        /// 图鉴途径
        /// </summary>
        public List<UIImageButtonWrapper> m_pathList;


        /// <summary>
        /// Each child wrapper is released through UIWrapperHelper and its field set to null, so
        /// this wrapper keeps no references after disposal.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_qualityTxt, false, destroy, true);
            m_qualityTxt = null;

            UIWrapperHelper.instance.dispose(m_typeTxt, false, destroy, true);
            m_typeTxt = null;

            UIWrapperHelper.instance.dispose(m_pathContainer, false, destroy, true);
            m_pathContainer = null;

            UIWrapperHelper.instance.dispose(m_petAvatar, false, destroy, true);
            m_petAvatar = null;

            UIWrapperHelper.instance.dispose(m_petNameLabel, false, destroy, true);
            m_petNameLabel = null;

            UIWrapperHelper.instance.dispose(m_hookPiece, false, destroy, true);
            m_hookPiece = null;

            UIWrapperHelper.instance.dispose(m_attrList, false, destroy, true);
            m_attrList = null;

            UIWrapperHelper.instance.dispose(m_pathList, false, destroy, true);
            m_pathList = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // Every path button gets this wrapper as its listener and the key "path", which
            // onUIButtonWrapperClick checks. m_pathList must be assigned before init, or the
            // foreach throws.
            foreach (UIImageButtonWrapper path in m_pathList)
            {
                path.addListener(this);
                path.buttonKey = "path";
            }
        }

        /// <summary>
        /// Hides everything that only some items use, including clearing the piece hook text.
        /// Without this, a tip for a non-piece item would still show the previous item's piece
        /// counts and paths.
        /// </summary>
        public void reset()
        {
            foreach (TextFieldWrapper label in m_attrList)
            {
                label.hide();
            }

            foreach (UIImageButtonWrapper btn in m_pathList)
            {
                btn.hide();
            }
            m_hookPiece.hide();
            m_hookPiece.reset();
            m_hookPiece.m_Txt.text = string.Empty;
            m_pathContainer.hide();
        }

        /// <summary>
        /// The avatar param holds the pet id written at the end of setDetails. A positive id means
        /// a texture was requested. Setting the param to 0 afterwards makes a second call do
        /// nothing.
        /// </summary>
        public void destory()
        {
            if (m_petAvatar.getParam() != null)
            {
                int id = (int)m_petAvatar.getParam();
                if (id > 0)
                {
                    ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByModelID(id, m_petAvatar, false);
                    m_petAvatar.setParam(0);
                }
            }
        }
        /// <summary>
        /// Reused on every call and created on first use. setDetails overwrites only the pet fields
        /// it needs.
        /// </summary>
        private ClientItem info;
        /// <summary>
        /// When the item's func type is 1 and its extra value resolves to an NPetConfigData, the
        /// tip shows that pet and marks the item as a special piece. Otherwise itemid itself is
        /// used as the pet id. Example: item 5001 with func type 1 and extra 301 gives petid 301
        /// and adds the piece section.
        /// </summary>
        public void setDetails(int itemid)
        {
            info = info ?? new ClientItem();
            int petid = itemid;
            bool isSpecialPiece = false;
            ItemConfigData data = ConfigDataManagerCenter.getItemConfig(itemid);
            if (data.getFuncType() == 1)
            {
                NPetConfigData pconfig = ConfigDataManagerCenter.getInstance().getData(194, data.getExtra()) as NPetConfigData;
                if (pconfig != null)
                {
                    isSpecialPiece = true;
                    petid = data.getExtra();
                }
            }
            // Runs after petid is settled and before any field is filled, so the hidden rows and
            // hook start clean.
            reset();
            NPetConfigData config = ConfigDataManagerCenter.getInstance().getData(194, petid) as NPetConfigData;
            // The pet level is derived from the enhance table using the pet's initial exp.
            NPetEnhanceConfigData enhancedata = ConfigDataManagerCenter.getConfigByExp(config.getEnhanceID(), config.getInitEnhanceExp());
            // The fields below describe a freshly obtained pet (initial exp, level, rank, star,
            // zero luck), so getNPetAddOnBy returns its base attributes.
            info.base_id = petid;
            info.pet_exp = config.getInitEnhanceExp();
            info.pet_lv = enhancedata.getLevel();
            info.pet_rank = config.getInitRank();
            info.pet_star = config.getInitStar();
            info.pet_luck = 0;
            int rank = info.pet_rank - 1;
            int star = info.pet_star;
            int i = 0;
            Dictionary<int, int> dic = AppCC.instance.itemController.getNPetAddOnBy(info);
            // The loop stops at m_attrList.Count. Rows not reached stay hidden from reset.
            foreach (int key in dic.Keys)
            {
                if (i >= m_attrList.Count)
                {
                    break;
                }
                int addValue = dic[key];
                TextFieldWrapper wrapper = m_attrList[i];
                // The icon sprite name joins the prefix with the attribute key.
                wrapper.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", key);
                wrapper.m_label.text = ConfigDataManagerCenter.getPkAttriName(key);
                string pkAttr = ConfigDataUtility.getPkAttrValueStrWithouTitle(key, addValue, "f1");
                wrapper.m_content.text = pkAttr;
                wrapper.show();
                i++;
            }

            // Quality is read from the item config stored under the pet id, so the pet id doubles
            // as an item id for this lookup.
            ItemConfigData petConfig = ConfigDataManagerCenter.getInstance().getData(32, petid) as ItemConfigData;
            m_qualityTxt.m_SP.spriteName = StringUtils.combine("pet_quality", petConfig.getQuality());
            m_qualityTxt.m_label.text = ConfigDataManagerCenter.getQualityName(petConfig.getQuality());
            m_typeTxt.spriteName = StringUtils.combine("peticon_", config.getAttrType());
            // The model comes from config.getConfigID(1). The param set just below records petid,
            // which destory reads back.
            AppCC.instance.textureRenderApplicationController().trySetRenderTextureByModelID(config.getConfigID(1), m_petAvatar, 917);
            m_petNameLabel.text = ConfigDataManagerCenter.getItemHtmlName(petid);
            m_petAvatar.setParam(petid);

            // Only special pieces show the hook and paths. For other items they stay hidden from
            // reset.
            if (isSpecialPiece)
            {
                setPieceState(itemid, petid);
            }
        }
        /// <summary>
        /// Container visibility is decided by a sequence of checks. It is first shown when there
        /// are real paths and the player is in a city. It is then hidden for scene types 2, 5, 6, 7
        /// and 8, or while any of the four listed windows is visible (the last only when its dig
        /// wrapper is visible). A later hide overrides the earlier show. m_realPathList must
        /// already be built by setPathList.
        /// </summary>
        private void setPathState()
        {
            bool inCity = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);
            int curType = AppCC.instance.terrainApplicationController().getCurrentSceneType();
            if (m_realPathList.Count > 0 && inCity)
            {
                m_pathContainer.show();
            }
            if (curType == 2 || curType == 5 || curType == 6 || curType == 7 || curType == 8)
            {
                m_pathContainer.hide();
            }
            SecretFightMediator secretMed = (SecretFightMediator)ApplicationFacade.getInstance().RetrieveMediator("SECRET_FIGHT_MEDIATOR");
            if (secretMed.isWindowVisibled())
            {
                m_pathContainer.hide();
            }
            BottleAwardMediator bottleMed = (BottleAwardMediator)ApplicationFacade.getInstance().RetrieveMediator("BOTTLE_AWARD_MEDIATOR");
            if (bottleMed.isWindowVisibled())
            {
                m_pathContainer.hide();
            }
            NPetGambleMediator gambleMed = (NPetGambleMediator)ApplicationFacade.getInstance().RetrieveMediator("NPET_GAMBLE_MEDIATOR");
            if (gambleMed.isWindowVisibled())
            {
                m_pathContainer.hide();
            }
            CommonWindow2Mediator comMed = (CommonWindow2Mediator)ApplicationFacade.getInstance().RetrieveMediator("COMMON_WINDOW2_MEDIATOR");
            if (comMed.isWindowVisibled() && comMed.getView().m_digWrapper.visible)
            {
                m_pathContainer.hide();
            }
            // All buttons are hidden, then refilled in order.
            foreach (UIImageButtonWrapper path in m_pathList)
            {
                path.hide();
            }
            // i advances only when a button is shown, so skipped paths leave no gaps. Example: for
            // paths [missing config, B, C], B goes in button 0 and C in button 1.
            int i = 0;
            foreach (int pathID in m_realPathList)
            {
                PathConfigData pathConfig = ConfigDataManagerCenter.getInstance().getData(103, pathID) as PathConfigData;
                if (i >= m_pathList.Count)
                {
                    break;
                }
                UIImageButtonWrapper pathBtn = m_pathList[i] as UIImageButtonWrapper;
                if (pathConfig == null)
                {
                    continue;
                }
                //系统功能未开启
                bool sysOpen = AppCC.instance.myPlayerController.isSysOpen(pathConfig.getSysID());
                if (!sysOpen)
                {
                    continue;
                }
                pathBtn.show();
                pathBtn.setParam(pathConfig.getId());
                pathBtn.m_imageLabel.text = pathConfig.getName();
                i++;
            }
        }
        /// <summary>
        /// Holds configs of type-3 paths whose copy bag has bag type 1 and a non-zero state. They
        /// are sorted and appended after the direct paths.
        /// </summary>
        private List<PathConfigData> m_singleOpenCopyBagID;
        /// <summary>
        /// Ids of the paths to display, which setPathState reads.
        /// </summary>
        private List<int> m_realPathList;
        /// <summary>
        /// Both lists are reused and cleared. A path is skipped if its config is missing or its
        /// system is closed. Non-type-3 paths, and type-3 paths whose copy bag type is not 1, are
        /// kept directly. Type-3 paths with bag type 1 are collected only when the copy bag state
        /// is non-zero.
        /// </summary>
        private void setPathList(ItemConfigData config)
        {
            if (m_singleOpenCopyBagID == null)
            {
                m_singleOpenCopyBagID = new List<PathConfigData>();
            }
            else
            {
                m_singleOpenCopyBagID.Clear();
            }
            if (m_realPathList == null)
            {
                m_realPathList = new List<int>();
            }
            else
            {
                m_realPathList.Clear();
            }
            List<int> pathList = config.getPathList();
            foreach (int pathid in pathList)
            {
                PathConfigData pathConfig = ConfigDataManagerCenter.getInstance().getData(103, pathid) as PathConfigData;
                if (pathConfig == null)
                {
                    continue;
                }
                //系统功能未开启
                bool sysOpen = AppCC.instance.myPlayerController.isSysOpen(pathConfig.getSysID());
                if (!sysOpen)
                {
                    continue;
                }
                if (pathConfig.getType() != 3)
                {
                    m_realPathList.Add(pathid);
                }
                else
                {
                    CopyBagConfigData bagConfig = ConfigDataManagerCenter.getInstance().getData(17, pathConfig.getParam1()) as CopyBagConfigData;
                    if (bagConfig == null)
                    {
                        continue;
                    }
                    if (bagConfig.getBagType() != 1)
                    {
                        m_realPathList.Add(pathid);
                    }
                    else
                    {
                        int state = AppCC.instance.copyController.getCopyBagState(pathConfig.getParam1());
                        if (state != 0 && bagConfig != null)
                        {
                            m_singleOpenCopyBagID.Add(pathConfig);
                        }
                    }
                }
            }
            // After sorting, candidates are appended until m_realPathList holds exactly 2.
            // Example: no direct paths and three candidates means only the first two sorted
            // candidates are added.
            if (m_singleOpenCopyBagID.Count > 0)
            {
                m_singleOpenCopyBagID.Sort(compare);
                for (int i = 0; i < m_singleOpenCopyBagID.Count; i++)
                {
                    if (m_realPathList.Count == 2)
                    {
                        break;
                    }
                    PathConfigData pathConfig = m_singleOpenCopyBagID[i];
                    m_realPathList.Add(pathConfig.getId());
                }
            }
        }
        /// <summary>
        /// The arguments are passed swapped, so the sort order is the reverse of compareInt's
        /// ordering by param1.
        /// </summary>
        private int compare(PathConfigData x, PathConfigData y)
        {
            return UtilityFunction.compareInt(y.getParam1(), x.getParam1());
        }


        /// <summary>
        /// Paths are set up first, then the hook shows the piece icon and the owned count. With no
        /// owned pet, the need is the first entry of the pet item's diamond compose consume. With
        /// an owned pet below max rank, the need is this piece's amount in the next rank's consume.
        /// At max rank, only the owned count is shown.
        /// </summary>
        private void setPieceState(int itemid, int petBaseID)
        {
            ItemConfigData config = ConfigDataManagerCenter.getItemConfig(itemid);
            setPathList(config);
            setPathState();
            m_hookPiece.show();
            int own = ConsumeUtility.getMyCountBy(itemid, string.Empty);
            string red = UIUtility.getRedAttriColor();
            string green = UIUtility.getNextAttriColor();
            UIUtility.hookLazyObjectWithWords(itemid, string.Empty, m_hookPiece);
            // Only the first owned pet with this base id is considered.
            List<ClientItem> petItems = AppCC.instance.itemController.getItemListBy(com.bridano.v2.item.kPackageType.kPackageType_Pet, petBaseID);
            ClientItem nowInfo = null;
            if (petItems.Count > 0)
            {
                nowInfo = petItems[0];
            }
            //没有精灵
            if (nowInfo == null)
            {
                m_hookPiece.m_labelTxt.text = LanguageConfig.instance.getCommonString(2306);//珍兽需求
                ItemConfigData data = ConfigDataManagerCenter.getItemConfig(petBaseID);
                KeyValueVO vo = ConsumeUtility.getComsumeListFirstVO(data.getDiamondComposeConsume());
                int need = vo.m_value;
                UIUtility.setOwnAndNeedFormat(m_hookPiece.m_Txt, own, need, green, red);
                return;
            }
            else
            {
                NPetConfigData npetConfig = ConfigDataManagerCenter.getInstance().getData(194, nowInfo.base_id) as NPetConfigData;
                int maxRank = npetConfig.getMaxRank();
                int rank = nowInfo.pet_rank;
                if (rank < maxRank)
                {
                    m_hookPiece.m_labelTxt.text = LanguageConfig.instance.getCommonString(1270);//升阶
                    NPetRankConfigData data = ConfigDataManagerCenter.getNpetConfigBy(npetConfig.getRankID(), rank + 1);
                    List<KeyValueVO> list1 = ConsumeUtility.getComsumeList(data.getConsume());
                    // If the next rank's consume does not list this piece, the hook text stays
                    // empty from reset.
                    foreach (KeyValueVO vo in list1)
                    {
                        if (vo.m_key == itemid)
                        {
                            int need = vo.m_value;
                            UIUtility.setOwnAndNeedFormat(m_hookPiece.m_Txt, own, need, green, red);
                            break;
                        }
                    }
                }
                else
                {
                    m_hookPiece.m_labelTxt.text = LanguageConfig.instance.getCommonString(1033);//可合成珍兽
                    m_hookPiece.m_Txt.text = own.ToString();
                }
            }
        }
        /// <summary>
        /// Only buttons keyed "path" react. Their param is the path id set in setPathState, and it
        /// travels with the notification.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("path"))
            {
                int pathID = (int)wrapper.getParam();
                ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH_BY_PATHID", pathID);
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
