/*
 * Drives a crafting window with a main screen and four sub-panels (rune, weapon, food, pet). Each
 * entry button opens its panel by refreshing it, playing a numbered step of the "ComposePF"
 * tweener queue and recording the panel in m_curShopType. Each back button plays the matching exit
 * step and returns to MAIN. reset() puts the window back on the main screen without animation, and
 * judgeCanDo() refreshes the lock overlays and notice sprites on the entry buttons. Other code
 * calls the play...TweenerQueue methods to run the start and end animation steps of a craft; only
 * the rune and weapon entries are gated by a player system check.
 */
using System;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace CyviDor
{
    /// <summary>
    /// Listens to its own buttons, so every entry and back click arrives at onUIButtonWrapperClick.
    /// </summary>
    class ComposeView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Disposed with the window but not registered in onInitWrapper, so its clicks never reach
        /// this class's click handler.
        /// </summary>
        public UIImageButtonWrapper m_btnClose;


        public UIImageButtonWrapper m_btnFuWen;
        public UIImageButtonWrapper m_btnWeapon;
        public UIImageButtonWrapper m_btnFood;
        public UIImageButtonWrapper m_btnPet;
        public TextFieldWrapper m_talkInfoTxt;



        public FuWenComposeWrapper m_fuWenWrapper;
        public UIImageButtonWrapper m_btnBackFuWen;

        public WeaponComposeWrapper m_WeaponWrapper;
        public UIImageButtonWrapper m_btnBackWeapon;

        public FoodComposeWrapper m_FoodWrapper;
        public UIImageButtonWrapper m_btnBackFood;

        public NPetComposeWrapper m_NPetWrapper;
        public UIImageButtonWrapper m_btnBackPet;



        /// <summary>
        /// Only released in onDispose; the behaviors set during crafting go through each
        /// sub-panel's own m_npcAvater instead.
        /// </summary>
        public UIRoleRenderHookWrapper m_npcAvatar;

        /// <summary>
        /// The active screen, one of MAIN, FUWEN, WEAPON, FOOD or PET. The initializer reads MAIN
        /// (0) when an instance is created, and afterwards only reset() and the click handler
        /// change it.
        /// </summary>
        public int m_curShopType = MAIN;
        /// <summary>
        /// Hold the same numbers, 11, 13, 18 and 20, that the start-animation methods below pass to
        /// playTweenerQueue as literals.
        /// </summary>
        public static int Tween_index11 = 11;
        public static int Tween_index13 = 13;
        public static int Tween_index18 = 18;
        public static int Tween_index20 = 20;
        /// <summary>
        /// Codes stored in m_curShopType: 0 for the main screen, then 1 to 4 for the rune, weapon,
        /// food and pet panels as the click handler assigns them.
        /// </summary>
        public static int MAIN = 0;
        public static int FUWEN = 1;
        public static int WEAPON = 2;
        public static int FOOD = 3;
        public static int PET = 4;

        /// <summary>
        /// Base disposal runs first, then each child wrapper is disposed with the same destroy flag
        /// and its field is nulled, so no member may be used after this returns.
        /// </summary>
        protected override void  onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_btnFuWen, false, destroy, true);
            m_btnFuWen = null;
            UIWrapperHelper.instance.dispose(m_btnWeapon, false, destroy, true);
            m_btnWeapon = null;
            UIWrapperHelper.instance.dispose(m_btnFood, false, destroy, true);
            m_btnFood = null;
            UIWrapperHelper.instance.dispose(m_btnPet, false, destroy, true);
            m_btnPet = null;
            UIWrapperHelper.instance.dispose(m_talkInfoTxt, false, destroy, true);
            m_talkInfoTxt = null;
             UIWrapperHelper.instance.dispose(m_fuWenWrapper, false, destroy, true);
            m_fuWenWrapper = null;
            UIWrapperHelper.instance.dispose(m_btnBackFuWen, false, destroy, true);
            m_btnBackFuWen = null;
            UIWrapperHelper.instance.dispose(m_WeaponWrapper, false, destroy, true);
            m_WeaponWrapper = null;
            UIWrapperHelper.instance.dispose(m_btnBackWeapon, false, destroy, true);
            m_btnBackWeapon = null;
            UIWrapperHelper.instance.dispose(m_btnBackFood, false, destroy, true);
            m_btnBackFood = null;
            UIWrapperHelper.instance.dispose(m_FoodWrapper, false, destroy, true);
            m_FoodWrapper = null;
            UIWrapperHelper.instance.dispose(m_NPetWrapper, false, destroy, true);
            m_NPetWrapper = null;
            UIWrapperHelper.instance.dispose(m_btnBackPet, false, destroy, true);
            m_btnBackPet = null;

            UIWrapperHelper.instance.dispose(m_npcAvatar, false, destroy, true);
            m_npcAvatar = null;
        }

        /// <summary>
        /// Registers this view on the four entry buttons and the four back buttons; each field must
        /// already be bound, since calling addListener on a null field throws.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            m_btnFood.addListener(this);
            m_btnWeapon.addListener(this);
            m_btnPet.addListener(this);
            m_btnFuWen.addListener(this);
            m_btnBackFuWen.addListener(this);
            m_btnBackWeapon.addListener(this);
            m_btnBackFood.addListener(this);
            m_btnBackPet.addListener(this);

        }

        /// <summary>
        /// Hides all four panels and all back buttons, resets the weapon, food and pet panels, and
        /// shows the food, weapon and pet entries and the talk text. The rune panel is hidden but
        /// not reset, and the rune entry button is hidden here.
        /// </summary>
        public void reset()
        {
            m_fuWenWrapper.hide();
            m_WeaponWrapper.hide();
            m_FoodWrapper.hide();
            m_NPetWrapper.hide();
            m_FoodWrapper.reset();
            m_WeaponWrapper.reset();
            m_NPetWrapper.reset();
            m_btnBackPet.hide();
            m_btnBackFuWen.hide();
            m_btnBackWeapon.hide();
            m_btnBackFood.hide();
            m_btnFood.show();
            m_btnWeapon.show();
            m_btnPet.show();

            m_btnFuWen.hide();
             m_talkInfoTxt.show();
            m_curShopType = MAIN;

        }



        /// <summary>
        /// Every m_userWrapper on the pet, rune and weapon buttons is hidden first. Only the rune
        /// and weapon overlays are shown again, when isSysOpen reports system 166 or 165 closed, so
        /// the pet overlay always ends hidden.
        /// </summary>
        public void judgeCanDo()
        {
            m_btnPet.m_userWrapper.hide();
            m_btnFuWen.m_userWrapper.hide();
            m_btnWeapon.m_userWrapper.hide();

            //符文打造是否开启    true是开启，false是关闭              
            bool isFuWenOpen = AppCC.instance.myPlayerController.isSysOpen(166);
            if (!isFuWenOpen)
            { m_btnFuWen.m_userWrapper.show(); }
            //神兵锻造

            bool isWeaponOpen = AppCC.instance.myPlayerController.isSysOpen(165);
            if (!isWeaponOpen)
            {  m_btnWeapon.m_userWrapper.show(); }

            // Each notice sprite mirrors one readiness check on uiController; the rune button's
            // sprite follows canStoneCompose.
            bool weaponReady = AppCC.instance.uiController.canWeaponCompose();

            if (weaponReady)
            {
                m_btnWeapon.m_noticeSP.show();
            }
            else
            {
                m_btnWeapon.m_noticeSP.hide();
            }

            bool nPetReady = AppCC.instance.uiController.canNPetCompose();

            if (nPetReady)
            {
                m_btnPet.m_noticeSP.show();
            }
            else
            {
                m_btnPet.m_noticeSP.hide();
            }

            bool foodReady = AppCC.instance.uiController.canFoodCompose();

            if (foodReady)
            {
                m_btnFood.m_noticeSP.show();
            }
            else
            {
                m_btnFood.m_noticeSP.hide();
            }


            bool stoneReady = AppCC.instance.uiController.canStoneCompose();

            if (stoneReady)
            {
                m_btnFuWen.m_noticeSP.show();
            }
            else
            {
                m_btnFuWen.m_noticeSP.hide();
            }

        }

        /// <summary>
        /// Compares the clicked wrapper with each button in turn and acts on the first match; a
        /// click from any other wrapper does nothing. Entry/exit step pairs of "ComposePF" are 2/3
        /// for rune, 4/6 for weapon, 8/9 for food and 16/17 for pet.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnFuWen))
            {
                //符文打造是否开启    true是开启，false是关闭              
                bool isFuWenOpen = AppCC.instance.myPlayerController.isSysOpen(166);
                // When the system is closed, the open-condition text for 166 appears in a guide
                // prompt and the handler returns before any animation or m_curShopType change, so
                // the window stays on the main screen.
                if (!isFuWenOpen )
                {
                    String openTip = ConfigDataManagerCenter.getOpenStrWithoutSystemName(166, true);
                    AppCC.instance.promptController.showPromptGuideBox(openTip, true, PromptDefine.AudioStyle.Common);

                    return;
                }
                // The rune panel opens through showCompose rather than the reset-then-refresh
                // order the weapon, pet and food entries use.
                m_fuWenWrapper.showCompose();
                UITweenerWrapperManager.instance.playTweenerQueue("ComposePF", 2, null, false, null, null, false, false);
                m_curShopType = FUWEN;
            }
            else if (wrapper.Equals(m_btnBackFuWen ))
            {
                UITweenerWrapperManager.instance.playTweenerQueue("ComposePF", 3, null, false, null, null, false, false);
                m_curShopType = MAIN;
                m_fuWenWrapper.leaveWeaponCompose();
                
                
            }
            else if (wrapper.Equals(m_btnWeapon))
            {

                //神兵锻造是否开启    true是开启，false是关闭              
                bool isWeaponOpen = AppCC.instance.myPlayerController.isSysOpen(165);
                // Same gate as the rune entry, using system 165 and its own open text.
                if (!isWeaponOpen ){
                    String openTip = ConfigDataManagerCenter.getOpenStrWithoutSystemName(165, true);
                    AppCC.instance.promptController.showPromptGuideBox(openTip, true, PromptDefine.AudioStyle.Common);
                    
                    return;
                }

                // Example: with system 165 open, the weapon panel is reset, its list is rebuilt,
                // step 4 plays and m_curShopType becomes WEAPON (2).
                m_WeaponWrapper.reset();
                m_WeaponWrapper.refreshWeaponList();
                UITweenerWrapperManager.instance.playTweenerQueue("ComposePF", 4, null, false, null, null, false, false);
                m_curShopType = WEAPON;
            }
            else if (wrapper.Equals(m_btnPet))
            {
                // The pet entry has no system check; it resets the pet panel and rebuilds its list
                // through refreshWeaponList before step 16 plays.
                m_NPetWrapper.reset();
                m_NPetWrapper.refreshWeaponList();
                UITweenerWrapperManager.instance.playTweenerQueue("ComposePF", 16, null, false, null, null, false, false);
                m_curShopType = PET;
            }
            else if (wrapper.Equals(m_btnBackWeapon))
            {
                // Leaving the weapon or pet panel resets it before the exit step plays; leaving
                // the food or rune panel does not.
                m_WeaponWrapper.reset();
                UITweenerWrapperManager.instance.playTweenerQueue("ComposePF", 6, null, false, null, null, false, false);
                m_curShopType = MAIN;
                m_WeaponWrapper.leaveWeaponCompose();
                
            }
            else if (wrapper.Equals(m_btnBackPet))
            {
                m_NPetWrapper.reset();
                UITweenerWrapperManager.instance.playTweenerQueue("ComposePF", 17, null, false, null, null, false, false);
                m_curShopType = MAIN;
                m_NPetWrapper.leaveWeaponCompose();
               
            }
            else if (wrapper.Equals(m_btnFood))
            {
                // The food entry uses the same order as the weapon entry: reset, refresh the list,
                // play step 8, then set FOOD (3).
                m_FoodWrapper.reset();
                m_FoodWrapper.refreshList();
                UITweenerWrapperManager.instance.playTweenerQueue("ComposePF", 8, null, false, null, null, false, false);
                m_curShopType = FOOD;
            }
            else if (wrapper.Equals(m_btnBackFood))
            {
                UITweenerWrapperManager.instance.playTweenerQueue("ComposePF", 9, null, false, null, null, false, false);
                m_curShopType = MAIN;
                m_FoodWrapper.leaveFoodCompose();
                
            }
        }

        /// <summary>
        /// Double clicks and presses are required by the listener interface and ignored here.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }
        /// <summary>
        /// Each start method clears its panel's isEnterState and plays one step: food 11, weapon
        /// 13, pet 18, rune 20. Weapon, pet and rune also set the panel NPC's default behavior to
        /// 916; food does not. Each end method below sets behavior 917 and plays the next step (12,
        /// 14, 19, 21).
        /// </summary>
        public void playFoodComposeTweenerQueue()
        {
            m_FoodWrapper.isEnterState = false;
            UITweenerWrapperManager.instance.playTweenerQueue("ComposePF", 11, null, false, null, null, false, false);
        }

        public void playFoodComposeEndTweenerQueue()
        {
            m_FoodWrapper.m_npcAvater.setRoleDefaultBehavior(917);
            UITweenerWrapperManager.instance.playTweenerQueue("ComposePF", 12, null, false, null, null, false, false);
        }
        public void playWeaponComposeEndTweenerQueue()
        {
            m_WeaponWrapper.m_npcAvater.setRoleDefaultBehavior(917);
            UITweenerWrapperManager.instance.playTweenerQueue("ComposePF", 14, null, false, null, null, false, false);
        }

        public void playPetComposeEndTweenerQueue()
        {
            m_NPetWrapper.m_npcAvater.setRoleDefaultBehavior(917);
            UITweenerWrapperManager.instance.playTweenerQueue("ComposePF", 19, null, false, null, null, false, false);
        }

        public void playStoneComposeEndTweenerQueue()
        {
            m_fuWenWrapper.m_npcAvater.setRoleDefaultBehavior(917);
            UITweenerWrapperManager.instance.playTweenerQueue("ComposePF", 21, null, false, null, null, false, false);
        }

        /// <summary>
        /// Like playFoodComposeTweenerQueue, but it also switches the weapon panel's NPC to
        /// behavior 916 before step 13.
        /// </summary>
        public void playWeaponComposeTweenerQueue()
        {
            m_WeaponWrapper.isEnterState = false;
            m_WeaponWrapper.m_npcAvater.setRoleDefaultBehavior(916);
            UITweenerWrapperManager.instance.playTweenerQueue("ComposePF", 13, null, false, null, null, false, false);
        }

        public void playPetComposeTweenerQueue()
        {
            m_NPetWrapper.isEnterState = false;
            m_NPetWrapper.m_npcAvater.setRoleDefaultBehavior(916);
            UITweenerWrapperManager.instance.playTweenerQueue("ComposePF", 18, null, false, null, null, false, false);
        }

        /// <summary>
        /// Plays rune-craft step 20; the state and NPC behavior changes are applied to the rune
        /// panel (m_fuWenWrapper).
        /// </summary>
        public void playFuWenComposeTweenerQueue()
        {
            m_fuWenWrapper.isEnterState = false;
            m_fuWenWrapper.m_npcAvater.setRoleDefaultBehavior(916);
            UITweenerWrapperManager.instance.playTweenerQueue("ComposePF", 20, null, false, null, null, false, false);
        }
    }

}
