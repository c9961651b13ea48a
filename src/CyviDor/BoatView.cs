/*
 * Boat window view that holds the close button, the category menu and the buy panel, and links the
 * CarrierScene triggers to menu clicks. Each category click checks that type's system is open. If
 * it is closed, the view prompts the open condition; if it is open, it starts that type's move
 * trigger in the scene, then resets the buy panel for that type. The view also counts owned versus
 * total shop avatars per type for the menu labels, and plays the equip animation on the worn item.
 * It signals the guide when the boat move trigger finishes. setSceneScript must run before a click
 * or defaultMoveIn, since both read trigger fields from m_scene.
 */
using System.Collections.Generic;
using CyviDor;
using UnityEngine;
using UnityEngine.UI;
using com.bridano.v2.character;

namespace CyviDor
{
    //船界面
    class BoatView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        public UIImageButtonWrapper m_btnClose;


        public BoatMainWrapper m_mainWrapper;
        public BoatBuyWrapper m_buyWrapper;

        public UISpriteWrapper m_asyncLoadSprite;

        /// <summary>
        /// Also handed to the buy panel by setSceneScript. Its triggers are read without a null
        /// check.
        /// </summary>
        CarrierScene m_scene;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;

            UIWrapperHelper.instance.dispose(m_mainWrapper, false, destroy, true);
            m_mainWrapper = null;



            UIWrapperHelper.instance.dispose(m_buyWrapper, false, destroy, true);
            m_buyWrapper = null;

            UIWrapperHelper.instance.dispose(m_asyncLoadSprite, false, destroy, true);
            m_asyncLoadSprite = null;
        }


        protected override void onInitWrapper()
        {
            base.onInitWrapper();


            // The view listens to every category button; the click handler filters by the "boat"
            // key that BoatMainWrapper assigns.
            foreach (UIImageButtonWrapper btn in m_mainWrapper.m_btnList)
            {
                btn.addListener(this);
            }





        }

        public void reset()
        {
            m_mainWrapper.hide();
            m_buyWrapper.hide();
            if (m_asyncLoadSprite != null)
            {
                m_asyncLoadSprite.hide();
            }

            foreach (UIImageButtonWrapper btn in m_mainWrapper.m_btnList)
            {
                btn.isEnabled = false;
            }
        }

        public void setSceneScript(CarrierScene scene)
        {
            m_scene = scene;
            m_buyWrapper.setSceneScript(scene);
        }

        public void playEquipAnimation()
        {

            // Scans the buy grid for the item whose id matches the currently worn key and plays
            // its equip animation. Items with an id of 0 or less are skipped, and the scan stops
            // at the first match.
            int itemCount = m_buyWrapper.m_MyGrid.getItemCount();

            for (int i = 0; i < itemCount; i++)
            {
                GameObject item = m_buyWrapper.m_MyGrid.getItemAt(i);
                // Every grid item is expected to carry a BoatBuyItemWrapper; a missing one makes
                // the next line throw.
                BoatBuyItemWrapper itemWrapper = item.GetComponent<BoatBuyItemWrapper>();
                int itemID = itemWrapper.m_itemID;
                if (itemID <= 0)
                {
                    continue;
                }
                if (m_buyWrapper.m_curWearKey == itemID)
                {
                    itemWrapper.playEquipAnimation();
                    break;
                }
            }

        }

        public void updateBoatNum()
        {
            foreach (TextFieldWrapper text in m_mainWrapper.m_btnTextList)
            {

                //绑定类型
                int type = (int)text.getParam();

                //功能开放ID
                int id = (int)text.m_label.getParam();
                // The label's parameter is the system id set by BoatMainWrapper. A closed system
                // hides that type's whole count text.
                bool isOpen = AppCC.instance.myPlayerController.isSysOpen(id);
                if (!isOpen)
                {
                    text.hide();
                    continue;
                }
                // The owned count goes into the label, and the total goes into the content field
                // through StringUtils.combine with "/".
                KeyValueVO voInfo = getOwnAndTotle(type);  //该类型拥有数量和总数
                ((UILabel)text.m_label).text = voInfo.m_key.ToString();  //拥有数量
                ((UILabel)text.m_content).text = StringUtils.combine("/", voInfo.m_value);     //总数


            }
        }

        /// <summary>
        /// A single cached instance reused by every getOwnAndTotle call, so each call overwrites
        /// the value the previous call returned. Read the result before calling again.
        /// </summary>
        KeyValueVO m_numVO;    //该类型总数量和拥有数量
        /// <summary>
        /// Counts avatar-shop entries whose avatar config has the given type. Each counts toward
        /// the total, and toward owned when the player holds at least one of its item. For example,
        /// three boat entries with item counts 1, 0 and 2 give key 2 and value 3. Entries without
        /// an avatar config are skipped.
        /// </summary>
        public KeyValueVO getOwnAndTotle(int boattype)
        {
            if (m_numVO == null)
            {
                m_numVO = new KeyValueVO(0, 0);
            }
            List<AttrKeyValue> idList = ApplicationControllerCenter.instance.itemController.getMgShopList((int)global::com.bridano.v2.shop.kShopType.kShoptType_Avatar);
            int ownNum = 0;
            int totleNum = 0;
            foreach (AttrKeyValue kv in idList)
        {
            // mg is used without a null check, so every shop key needs a magic-shop config.
            MagicShopItemInfoConfigData mg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.MAGIC_SHOP_ITEM, kv.key) as MagicShopItemInfoConfigData;
            RoleClothConfigData cfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.AVATAR, mg.getItemID()) as RoleClothConfigData;
            if (cfg == null)
            {
                continue;
            }
            if (cfg.getAvatarType() != boattype)
            {
                continue;
                       
            }
            int count = AppCC.instance.itemController.getTotalItemCount(mg.getItemID());
            if (count > 0)
            {
                ownNum = ownNum + 1;
            }
            totleNum = totleNum + 1;
        }

            m_numVO.m_key = ownNum;
            m_numVO.m_value = totleNum;
            return m_numVO;
}

        public void defaultMoveIn()
        {
            // Opens on the boat category by default and starts the boat move trigger. Its
            // completion notifies the guide that the buy UI is ready.
            m_buyWrapper.reset(); 
            m_buyWrapper.updateAvatarTap((int)global::com.bridano.v2.character.kAvatarType.enmAvatar_Boat);
            TriggerManager.instance.startTrigger((int)CommonEnumDefine.SceneCommonNPCType.Boat, m_scene.m_moveToBoatTrigger, onMoveToBoatTriggerComplete, null, false, false, false);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Only buttons tagged "boat" by BoatMainWrapper get past this check. Their parameter
            // is the name-suffix index, which is compared against the avatar type values.
            if (wrapper.buttonKey.Equals("boat"))
            {
                int i =(int)wrapper.getParam();
                if (i == (int)global::com.bridano.v2.character.kAvatarType.enmAvatar_Boat)
                {

                    // A closed system shows its open condition and returns before the trigger
                    // starts and before the buy panel refresh.
                    bool isOpenBoat = AppCC.instance.myPlayerController.isSysOpen((int)global::com.bridano.v2.enm.kSysID.enmSystemID_BoatBuy);
                    if (!isOpenBoat)
                    {
                        string conditionStr = ConfigDataManagerCenter.getOpenConditonStr((int)global::com.bridano.v2.enm.kSysID.enmSystemID_BoatBuy, true);
                        AppCC.instance.promptController.showPromptGuideBox(conditionStr, true);
                        return;

                    }
                    TriggerManager.instance.startTrigger((int)CommonEnumDefine.SceneCommonNPCType.Boat, m_scene.m_moveToBoatTrigger, onMoveToBoatTriggerComplete, null, false, false, false);
                }
                else if (i == (int)global::com.bridano.v2.character.kAvatarType.enmAvatar_Car)
                {

                    bool isOpenCar = AppCC.instance.myPlayerController.isSysOpen((int)global::com.bridano.v2.enm.kSysID.enmSystemID_CarBuy);
                    if (!isOpenCar)
                    {
                        string conditionStr = ConfigDataManagerCenter.getOpenConditonStr((int)global::com.bridano.v2.enm.kSysID.enmSystemID_CarBuy, true);
                        AppCC.instance.promptController.showPromptGuideBox(conditionStr, true);
                        return;

                    }
                    // The car and fly moves pass no completion callback, so only the boat move
                    // notifies the guide.
                    TriggerManager.instance.startTrigger((int)CommonEnumDefine.SceneCommonNPCType.Boat, m_scene.m_moveToCarTrigger, null, null, false, false, false);

                }
                else if (i == (int)global::com.bridano.v2.character.kAvatarType.enmAvatar_Fly)
                {

                    bool isOpenAir = AppCC.instance.myPlayerController.isSysOpen((int)global::com.bridano.v2.enm.kSysID.enmSystemID_FlyBuy);
                    if (!isOpenAir)
                    {
                        string conditionStr = ConfigDataManagerCenter.getOpenConditonStr((int)global::com.bridano.v2.enm.kSysID.enmSystemID_FlyBuy, true);
                        AppCC.instance.promptController.showPromptGuideBox(conditionStr, true);
                        return;

                    }
                    TriggerManager.instance.startTrigger((int)CommonEnumDefine.SceneCommonNPCType.Boat, m_scene.m_moveToAirshipTrigger, null, null, false, false, false);

                }


                // Runs for any tagged parameter that passed the checks. That includes one matching
                // no avatar type, which starts no trigger but still refreshes the panel with that
                // value.
                m_buyWrapper.reset();
                m_buyWrapper.updateAvatarTap(i);
                
                
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }
        /// <summary>
        /// Completion callback of the boat move trigger, started from defaultMoveIn or a boat
        /// click; point and param are not used.
        /// </summary>
        protected void onMoveToBoatTriggerComplete(SceneTriggerPoint point, object param)
        {
            (ApplicationControllerCenter.instance as ApplicationControllerCenter).guideApplicationcontroller().notifyGuideStart(GuideNotifications.BOAT_BUY_UI_PREPARED);
        }

        /// <summary>
        /// Used by the mediator's guide lookup; returns null when the buy panel is gone.
        /// </summary>
        public GameObject getBuyItemByIndex(int index)
        {
            if (m_buyWrapper!=null)
            {
            return m_buyWrapper.getItemByIndex(index);
            }
            return null;
        }
    }
}
