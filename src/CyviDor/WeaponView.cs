/*
 * Drives the weapon window, which has a details panel, an enhance panel, a refine (foster) panel
 * and a scrolling bag grid of weapon slots. onInitWrapper registers this view as listener on the
 * buttons and builds the grid row by row. updateDetails puts the equipped weapon on the player
 * model and main sprite, then refreshes whichever panel m_curShowType names; updateBagState fills
 * the grid slots with sorted weapons. Button clicks switch panels through showWrapper, which plays
 * tweener queues, while WEAPON_MEDIATOR global events stay disabled until the started scene
 * trigger calls back and re-enables them. setWeaponScript must run before reset, updateDetails or
 * showWrapper, because they all use the WeaponScene.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.item;
using UnityEngine;

namespace CyviDor
{
    public class WeaponView : UIWindowWrapper, IUITweenerWrapperQueuePlayerEventListener, IPromptEventListener, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
    {
        public const string KEY_ENHANCE = "judgeSys_enhance";
        public const string KEY_RANK = "judgeSys_rank";
        /// <summary>
        /// Slots per grid row; onInitWrapper divides the configured slot count by this value to get
        /// the number of rows to create.
        /// </summary>
        public static int PER_LINE_COUNT = 4;

        /// <summary>
        /// Panel identifiers stored in m_curShowType; DETAILS, ENHANCE and JING_LIAN choose which
        /// panel updateDetails refreshes and which transition showWrapper plays.
        /// </summary>
        public const int NONE       = -1;
        public const int DETAILS    = 1;
        public const int ENHANCE    = 2;
        public const int JING_LIAN  = 3;

        public UILabelWrapper m_helpTxt;
        public UIImageButtonWrapper m_btnClose;

        /// <summary>
        /// Only one of these three panels is meant to be visible at a time, and m_curShowType
        /// records which one.
        /// </summary>
        public WeaponDetailsWrapper m_detailsWrapper;
        public WeaponEnhanceWrapper m_enhanceWrapper;
        public WeaponFosterWrapper m_fosterWrapper;

        public UIWrapper m_totleContainer;
        public UIImageButtonWrapper m_btnEnhance;
        public UIImageButtonWrapper m_btnRank;

        public UIWrapper m_bagContain;
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Every slot button from every created grid row, in creation order; updateBagState fills
        /// slot i with the i-th sorted weapon.
        /// </summary>
        protected List<ButtonHookWrapper> m_mySelectList;
        public UIImageButtonWrapper m_btnOneKey;

        public UIImageButtonWrapper m_btnBag;
        public UIImageButtonWrapper m_btnCloseBag;

        /// <summary>
        /// Atlas assigned to the main weapon sprite in updateDetails before its sprite name is set.
        /// </summary>
        [HideInInspector]
        public UIAtlas m_atlas = null;
        [HideInInspector]
        public UIAtlas m_icon_atlas = null;
        // 道具atlas
        public UIAtlas m_item_icon_atlas = null;

        //view mediator状态参数
        [HideInInspector]
        public int m_curShowType;

        /// <summary>
        /// Equipped weapon read in updateDetails; reset clears it.
        /// </summary>
        protected ClientWeapon m_curWeaponInfo;
        /// <summary>
        /// Scene that holds the upgrade NPC, the main weapon UI and the enhance and refine
        /// triggers; set through setWeaponScript.
        /// </summary>
        private WeaponScene m_SceneScript = null;

        /// <summary>
        /// Reused across updateBagState calls and cleared at the start of each one.
        /// </summary>
        private List<ClientWeapon> m_sortList;

        /// <summary>
        /// Runs base.onDispose first, then drops the atlas references and hands each child wrapper
        /// to UIWrapperHelper before nulling the field.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            m_atlas = null;
            m_icon_atlas = null;
            m_item_icon_atlas = null;

            UIWrapperHelper.instance.dispose(m_bagContain, false, destroy, true);
            m_bagContain = null;
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_btnOneKey, false, destroy, true);
            m_btnOneKey = null;

            UIWrapperHelper.instance.dispose(m_btnBag, false, destroy, true);
            m_btnBag = null;
            UIWrapperHelper.instance.dispose(m_btnCloseBag, false, destroy, true);
            m_btnCloseBag = null;
            UIWrapperHelper.instance.dispose(m_btnRank, false, destroy, true);
            m_btnRank = null;
            UIWrapperHelper.instance.dispose(m_btnEnhance, false, destroy, true);
            m_btnEnhance = null;
            UIWrapperHelper.instance.dispose(m_totleContainer, false, destroy, true);
            m_totleContainer = null;

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_detailsWrapper, false, destroy, true);
            m_detailsWrapper = null;
            UIWrapperHelper.instance.dispose(m_enhanceWrapper, false, destroy, true);
            m_enhanceWrapper = null;
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
            m_ScrollWrapper = null;
        }


        

        public void setWeaponScript(WeaponScene script)
        {
            m_SceneScript = script;
        }

        public WeaponScene getWeaponScript()
        {
            return m_SceneScript;
        }

        public void destoryWeaponModel()
        {
        }

        /// <summary>
        /// Wires listeners and builds the bag grid. The row count comes from const config 72: for a
        /// first int value of 21, max is 20 and 20 / 4 gives 5 rows. Integer division drops any
        /// remainder, so a value of 23 also gives 5. If the config is missing, no rows are made,
        /// and the one-key button gets no listener, because createSingleLine is the only place it
        /// is registered.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            m_enhanceWrapper.m_btnClose.addListener(this);
            m_fosterWrapper.m_btnClose.addListener(this);

            m_detailsWrapper.m_view = this;
            m_btnRank.addListener(this);
            m_btnEnhance.addListener(this);

            m_fosterWrapper.m_view = this;

            m_btnBag.addListener(this);
            m_btnCloseBag.addListener(this);

            // Allocated before the config check, so updateBagState and getFirstUnEquipWeapon find
            // an empty list instead of null when no rows are built.
            m_mySelectList = new List<ButtonHookWrapper>();
            ConstConfigData data = ConfigDataManagerCenter.getConstConfig(72);
            if (data == null)
            {
                return;
            }
            int max = data.getFirstIntValue()-1;
            int lineCount = max / PER_LINE_COUNT;
            for (int i = 0; i < lineCount; i++)
            {
                createSingleLine();
            }
       
        }
        /// <summary>
        /// Creates one grid row from the template and appends its slots to m_mySelectList. Each
        /// slot is tagged "bagitem" so onClickHookWrapper recognises it, and its buff icon stays
        /// hidden until setHookDate fills the slot.
        /// </summary>
        protected void createSingleLine()
        {
            GameObject item = m_MyGrid.createItem();
            BagContainerTemplete temp = item.GetComponent<BagContainerTemplete>();

            int count = temp.m_bagList.Count;
            ButtonHookWrapper iitem = null;
            for (int i = 0; i < count; i++)
            {
                iitem = temp.m_bagList[i];
                m_mySelectList.Add(iitem);
                iitem.addListener(this);
                iitem.buttonKey = "bagitem";
                iitem.m_SP.hide();
                iitem.reset();
            }
            // Repositions the grid after each new row so the scroll view matches the grown
            // content.
            m_MyGrid.resetPosition();
            m_btnOneKey.addListener(this);
        }

        //检查当前武器是否可以强化
        public void judgeCanRankOrEnhance() {

            // Reads three flags from the UI controller and sets the red notice sprite on the bag,
            // enhance and refine buttons to match. Each sprite is shown or hidden on every call,
            // so a dot disappears once its condition no longer holds.
            bool canEnd       = AppCC.instance.uiController.canWeaponLevelUp();
            bool canAdvanceUp = AppCC.instance.uiController.canWeaponRankUp();
            bool hasNewHigh   = AppCC.instance.uiController.hasNewHighWeapon();

            //更新武器背包的红点状态
            if (hasNewHigh) {
                m_btnBag.m_noticeSP.show();
            } else {
                m_btnBag.m_noticeSP.hide();
            }

            //更新背包上强化按钮的红点状态
            if (canEnd) {
                m_btnEnhance.m_noticeSP.show();
            } else {
                m_btnEnhance.m_noticeSP.hide();
            }
            //更新背包上精练按钮的红点状态
            if (canAdvanceUp) {
                m_btnRank.m_noticeSP.show();
            } else {
                m_btnRank.m_noticeSP.hide();
            }
        }

        /// <summary>
        /// Returns the window to its starting state: details panel only, with help text 1671, bag
        /// and total containers hidden, no cached weapon, and the upgrade NPC scaled out of view.
        /// </summary>
        public void reset()
        {
            m_helpTxt.text = LanguageConfig.instance.getCommonString(1671);
            m_detailsWrapper.show();
            m_enhanceWrapper.hide();
            m_fosterWrapper.hide();
            m_fosterWrapper.reset();
            m_bagContain.hide();
            m_totleContainer.hide();

            m_curShowType = DETAILS;

            m_curWeaponInfo = null;

            resetUpNPC();
        }

        public void resetUpNPC() {
            // Scaling to zero hides the NPC while keeping it active; initUpNPC brings it back at
            // scale one.
            m_SceneScript.upNpc.transform.localScale = Vector3.zero;
        }

        public void initUpNPC() {
            m_SceneScript.upNpc.transform.localScale = Vector3.one;
        }
        

        /// <summary>
        /// Sort comparator that looks at quality first and breaks ties by template level from table
        /// 246. In both comparisons y's value is passed before x's, which reverses the order
        /// compareInt(x, y) would give. Both config lookups are used without a null check, so every
        /// listed weapon needs a matching entry in each table.
        /// </summary>
        private int compare(ClientWeapon itemx, ClientWeapon itemy)
        {
            WeaponConfigData xData = CDMC.instance.getData(48, itemx.weaponid) as WeaponConfigData;
            WeaponConfigData yData = CDMC.instance.getData(48, itemy.weaponid) as WeaponConfigData;
            int compareValue = UtilityFunction.compareInt(yData.getQuality(), xData.getQuality());
            if (compareValue != 0)
            {
                return compareValue;
            }
           
            WeaponTempleteConfigData xtempleData = CDMC.instance.getData(246, xData.getTemplete()) as WeaponTempleteConfigData;
			WeaponTempleteConfigData ytempleData = CDMC.instance.getData(246, yData.getTemplete()) as WeaponTempleteConfigData;
            int templeCompare = UtilityFunction.compareInt(ytempleData.getLevel(), xtempleData.getLevel());
            return templeCompare;
        }
        
        
        /// <summary>
        /// Rebuilds the bag grid. It collects every weapon except those with status 1, sorts them
        /// with compare, then walks every slot and gives slot i the i-th weapon or null. With 20
        /// slots and 7 weapons, slots 0-6 show weapons and slots 7-19 are cleared; weapons past the
        /// last slot are not shown.
        /// </summary>
        public void updateBagState()
        {
            RoleData roleTrueData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            if (m_sortList == null)
            {
                m_sortList = new List<ClientWeapon>();
            }
            else
            {
                m_sortList.Clear();
            }
            Dictionary<string, ClientWeapon> itemlist = AppCC.instance.itemController.getWeaponList();
            foreach (ClientWeapon item in itemlist.Values)
            {
                if (item.status == 1) {
                    continue;
                }
                m_sortList.Add(item);
            }
            
           
            m_sortList.Sort(compare);
            ButtonHookWrapper slot = null;
            ClientWeapon weapon = null;
            for (int i = 0, max = m_mySelectList.Count; i < max; i++)
            {
                slot = m_mySelectList[i];
                weapon = null;
                if (i < m_sortList.Count)
                {
                    weapon = m_sortList[i];
                }
                setHookDate(slot, weapon);
            }
        }

        /// <summary>
        /// Clears the slot first (empty param, quality frame, filter and better-weapon mark
        /// hidden), so a reused slot keeps nothing from its last weapon, and a null item leaves it
        /// blank. For a weapon it sets the quality frame, shows the first buff's icon when that
        /// buff config exists, stores the uniqueid as the slot param and shows the better-weapon
        /// mark when the UI controller reports one.
        /// </summary>
        private void setHookDate(ButtonHookWrapper wrapper, ClientWeapon item)
        {
            wrapper.reset();
           
            wrapper.m_bgSP.hide();
            wrapper.m_selectFilter.hide();

            wrapper.setParam(string.Empty);
            wrapper.m_SP2.hide();
            wrapper.m_userWrapper.hide();
            if (item == null)
            {
                return;
            }
            WeaponConfigData data = CDMC.instance.getData(48, item.weaponid) as WeaponConfigData;
            wrapper.m_SP2.show();
            // The sprite name is built from the quality value, so the atlas needs one frame for
            // each quality that can occur.
            wrapper.m_SP2.spriteName = StringUtils.combine("quality-", data.getQuality());

            wrapper.m_SP2.show();

            // Only the first buff gets an icon in the slot.
            if (item.buffs.Count > 0)
            {
                WeaponBuffConfigData buffData = CDMC.instance.getData(49, item.buffs[0]) as WeaponBuffConfigData;
                if (buffData != null)
                {
                    wrapper.m_selectFilter.show();
                    wrapper.m_SP.spriteName = StringUtils.combine("weapon-buff",buffData.getIcon());
                    wrapper.m_SP.show();
                }
            }

            // The stored uniqueid is what onClickHookWrapper and getFirstUnEquipWeapon later read
            // back.
            wrapper.setParam(item.uniqueid);
            UIUtility.hookLazyObjectWithWords(item.weaponid, string.Empty, wrapper);
            bool useFull = AppCC.instance.uiController.isBetterWeapon(item.uniqueid);
            if (useFull)
            {
                wrapper.m_userWrapper.show();
            }
            else {
                wrapper.m_userWrapper.hide();
            }
            
           
        }

        /// <summary>
        /// Needs an equipped weapon, since its weaponid is read at once. The weapon is put on the
        /// player model and the render texture, and the main sprite is redrawn from the config's
        /// resource ID. The sprite's z rotation comes from the config when it asks for an override
        /// and from the career default otherwise. Only the panel named by m_curShowType is
        /// refreshed, and the details panel also refreshes the bag grid.
        /// </summary>
        public void updateDetails()
        {
            m_curWeaponInfo = ApplicationControllerCenter.getInstance().itemController.getCurEquipWeapon();
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().changeWeapon(m_curWeaponInfo.weaponid);
            ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryChangeMyRenderTextureWeapon(m_curWeaponInfo.weaponid);

            m_SceneScript.mainWeaponUI.sprite.atlas = m_atlas;

            WeaponConfigData data = ConfigDataManagerCenter.getInstance().getData(48, m_curWeaponInfo.weaponid) as WeaponConfigData;
            if (data != null)
            {
                m_SceneScript.mainWeaponUI.sprite.spriteName = data.getResID().ToString();
            }
            m_SceneScript.mainWeaponUI.sprite.scale = 0.7f;
            m_SceneScript.mainWeaponUI.hideSlots();

            Vector3 angle = m_SceneScript.mainWeaponUI.transform.localEulerAngles;
            // Keeps the existing x and y rotation and replaces only z.
            angle.z = data.getNeedModifyMeshRotation() ? data.getMeshRotation() : ConfigDataManagerCenter.getCareerDefaultMeshRotation(AppCC.instance.myPlayerController.getMyCareer());
            m_SceneScript.mainWeaponUI.transform.localEulerAngles = angle;

            if (m_curShowType == DETAILS)
            {
                m_detailsWrapper.setDetails();
                updateBagState();
            }
            else if (m_curShowType == ENHANCE)
            {
                m_enhanceWrapper.onUpdateInfo();
            }
            else if (m_curShowType == JING_LIAN) {
                m_fosterWrapper.setDetails();
            }

        }

        /// <summary>
        /// Trigger callback that re-enables the WEAPON_MEDIATOR global events disabled in
        /// onUIButtonWrapperClick before the trigger started.
        /// </summary>
        protected void onEnhanceCloseEnd(SceneTriggerPoint point, object param)
        {
            UIRootWrapper.instance.enableGlobalEvent("WEAPON_MEDIATOR");
        }

        protected void onJingLianCloseEnd(SceneTriggerPoint point, object param) {
            UIRootWrapper.instance.enableGlobalEvent("WEAPON_MEDIATOR");
        }
        protected void onJingLianBtnEnd(SceneTriggerPoint point, object param)
        {
            UIRootWrapper.instance.enableGlobalEvent("WEAPON_MEDIATOR");
        }

        /// <summary>
        /// Also tells the guide controller the enhance UI is ready, so that guide step waits until
        /// the entry trigger has finished.
        /// </summary>
        protected void onEnhanceBtnEnd(SceneTriggerPoint point, object param)
        {
            UIRootWrapper.instance.enableGlobalEvent("WEAPON_MEDIATOR");
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("WEAPON_ENHANCE_UI_PREPARED_S");
        }

        /// <summary>
        /// Bag slot clicks open weapon tips for the slot's uniqueid; slots left empty by
        /// setHookDate hold string.Empty and are ignored.
        /// </summary>
        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("bagitem"))
            {
                string wrapuniqueID = (string)wrapper.getParam();
                if (wrapuniqueID.Equals(string.Empty))
                {
                    return;
                }

                ApplicationFacade.getInstance().SendNotification("OPEN_WEAPON_TIPS", wrapuniqueID);
            }
        }

        /// <summary>
        /// Picks the action by comparing the clicked wrapper with each known button in turn.
        /// Opening enhance or refine first looks up the equipped weapon's template: a template
        /// value of zero or less shows a prompt and leaves the panel unchanged. Each panel change
        /// calls showWrapper, disables global events and starts a scene trigger whose callback
        /// re-enables them, so input stays blocked for the whole transition.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_enhanceWrapper.m_btnClose))
            {
                showWrapper(DETAILS);
                UIRootWrapper.instance.disableGlobalEvent("WEAPON_MEDIATOR");
                TriggerManager.instance.startTrigger(9, m_SceneScript.enhanceLeaveTrigger, onEnhanceCloseEnd);
            }
            else if (wrapper.Equals(m_btnEnhance))
            {
                ClientWeapon itemWeapon = AppCC.instance.itemController.getCurEquipWeapon();
				WeaponConfigData data = ConfigDataManagerCenter.getInstance().getData(48, itemWeapon.weaponid) as WeaponConfigData;
				WeaponTempleteConfigData weaponTempleteData = CDMC.instance.getData(246, data.getTemplete()) as WeaponTempleteConfigData;
                if (weaponTempleteData.getEnhanceTemplete() <= 0) {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2106), true);
                    return;
                }
                showWrapper(ENHANCE);
                UIRootWrapper.instance.disableGlobalEvent("WEAPON_MEDIATOR");
                TriggerManager.instance.startTrigger(9, m_SceneScript.enhanceBornTrigger, onEnhanceBtnEnd);
            }
            else if (wrapper.Equals(m_fosterWrapper.m_btnClose))
            {
                showWrapper(DETAILS);
                UIRootWrapper.instance.disableGlobalEvent("WEAPON_MEDIATOR");
                // Closing the refine panel reuses onEnhanceCloseEnd, which does the same
                // re-enable.
                TriggerManager.instance.startTrigger(9, m_SceneScript.advanceLeaveTrigger, onEnhanceCloseEnd);
            }

            else if (wrapper.Equals(m_btnRank))
            {
                ClientWeapon itemWeapon = AppCC.instance.itemController.getCurEquipWeapon();
				WeaponConfigData data = ConfigDataManagerCenter.getInstance().getData(48, itemWeapon.weaponid) as WeaponConfigData;
				WeaponTempleteConfigData weaponTempleteData = CDMC.instance.getData(246, data.getTemplete()) as WeaponTempleteConfigData;
                if (weaponTempleteData.getRefineTemplete() <= 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2080), true);
                    return;
                }
                showWrapper(JING_LIAN);
                UIRootWrapper.instance.disableGlobalEvent("WEAPON_MEDIATOR");

                TriggerManager.instance.startTrigger(9, m_SceneScript.advanceBornTrigger, onJingLianBtnEnd);
            }
            else if (wrapper.Equals(m_btnBag))
            {
                // The "bag" param is passed back to onUITweenerWrapperQueueComplete, which starts
                // the bag guide once the opening tween ends.
                UITweenerWrapperManager.instance.playTweenerQueue("WeaponPF", 9,null,false,this,"bag");
            }
            else if (wrapper.Equals (m_btnCloseBag))
            {
                UITweenerWrapperManager.instance.playTweenerQueue("WeaponPF", 10);
            }
            else if (wrapper.Equals(m_btnOneKey)) {
                tryOneKey();
            }
        }
        /// <summary>
        /// Eat request reused across one-key attempts: tryOneKey fills it, and it is sent only from
        /// onPromptResponse.
        /// </summary>
        private MessageWeaponEatReq msg;
        /// <summary>
        /// Only the prompt id decides the action; the pressed button style is not read.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            string id = (string)param;
            if (id.Contains("onekey"))
            {
                ApplicationFacade.getInstance().SendNotification("EAT_WEAPON_DO", msg);
            }
        }

        /// <summary>
        /// Collects the uniqueids of every eatable weapon into msg, replacing any ids from an
        /// earlier try. With none it shows prompt 2024 and stops; otherwise it asks for the sell
        /// window with the id list, and the eat request waits for the prompt response.
        /// </summary>
        private void tryOneKey()
        {
            if (msg == null)
            {
                msg = new MessageWeaponEatReq();
            }
            else {
                msg.eatids.Clear();
            }

            List<ClientWeapon> weaponList = AppCC.instance.itemController.getCanEatWeaponList();
            foreach (ClientWeapon item in weaponList)
            {
                msg.eatids.Add(item.uniqueid);
            }
            if (msg.eatids.Count == 0)
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2024), true);
                return;
            }
            ApplicationFacade.getInstance().SendNotification("OPEN_WEAPON_SELL",msg.eatids);
        }

        /// <summary>
        /// Only the bag-opening queue passes "bag"; other queues pass string.Empty, "enhance" or
        /// "rank" and have no effect here, and a null param returns early.
        /// </summary>
        public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            if (param == null)
            {
                return;
            }
            string wrapuniqueID = (string)param;
            if (wrapuniqueID.Equals("bag"))
            {
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("WEAPON_BAG_UI_PREPARED");
            }

        }

        /// <summary>
        /// Stores the new type first, then plays the transition for the old and new types. Starting
        /// from DETAILS, ENHANCE plays queue 2 and JING_LIAN plays queue 3; each sets its help
        /// text, loads its panel and moves the upgrade NPC. Starting from any other panel, details
        /// content and help text are loaded whatever the target, and queue 4 or 5 plays depending
        /// on the old panel.
        /// </summary>
        protected void showWrapper(int targetShowType)
        {
            int oldType = m_curShowType;
            m_curShowType = targetShowType;
            m_SceneScript.mainWeaponUI.hideSlots();

            if (oldType == DETAILS)
            {
                if (targetShowType == ENHANCE)
                {
                    m_helpTxt.text = LanguageConfig.instance.getCommonString(1672);
                    m_enhanceWrapper.setDetails();
                    m_SceneScript.moveUpNPCToEnhance();
                    UITweenerWrapperManager.instance.playTweenerQueue("WeaponPF", 2,null, false,this, string.Empty);
                }
                if (targetShowType == JING_LIAN)
                {
                    m_helpTxt.text = LanguageConfig.instance.getCommonString(1674);
                    m_fosterWrapper.reset();
                    m_fosterWrapper.setDetails();
                    m_SceneScript.moveUpNPCToAdvance();
                    UITweenerWrapperManager.instance.playTweenerQueue("WeaponPF", 3,null, false,this, string.Empty);
                }
            }
            else
            {
                m_detailsWrapper.setDetails();
                m_helpTxt.text = LanguageConfig.instance.getCommonString(1671);
                if (oldType == ENHANCE)
                {
                    UITweenerWrapperManager.instance.playTweenerQueue("WeaponPF", 4,null, false,this,"enhance");

                }
                else if (oldType == JING_LIAN)
                {
                    UITweenerWrapperManager.instance.playTweenerQueue("WeaponPF", 5, null, false, this,"rank");
                }
            }
        }


        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }


        /// <summary>
        /// Returns the game object of the first slot, in slot order, that holds a weapon other than
        /// the equipped one. Slots whose param is null or empty are skipped, and with no equipped
        /// weapon the first filled slot wins. Null comes back when the list is missing or empty or
        /// holds only the equipped weapon.
        /// </summary>
        public GameObject getFirstUnEquipWeapon()
        {
            if (m_mySelectList != null && m_mySelectList.Count>0)
            {
                ClientWeapon curWeapon = ApplicationControllerCenter.getInstance().itemController.getCurEquipWeapon();
                string nodeUniqueID = string.Empty;
                for (int i = 0, max = m_mySelectList.Count; i < max; i++)
                {

                    // Checked before the string cast because getParam can return null.
                    if (m_mySelectList[i].getParam() == null)
                    {
                        continue;
                    }
                    nodeUniqueID = (string)m_mySelectList[i].getParam();
                    if (string.IsNullOrEmpty(nodeUniqueID))
                    {
                        continue;
                    }
                    if (curWeapon == null)
                    {
                        return m_mySelectList[i].gameObject;
                    }
                    if (curWeapon.uniqueid != nodeUniqueID)
                    {
                        return m_mySelectList[i].gameObject;
                    }
                }
            }
            return null;
        }
    }
}
