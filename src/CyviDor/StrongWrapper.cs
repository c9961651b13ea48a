/*
 * Panel of navigation buttons, each of which opens another window and shows a notice marker when
 * that area has something to act on. Buttons are told apart by buttonKey. onInitWrapper subscribes
 * this wrapper to every button, and the click handler maps each key to a mediator name. reset
 * hides buttons whose system is not open and, for the rest, lights the marker from the matching
 * uiController check. It then lays out the star layout again. A key outside the handled set gets
 * no action on click and never shows a marker.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CyviDor;

namespace CyviDor
{
    public class StrongWrapper: UIWrapper
        , IUIButtonWrapperEventListener
    {
        public UIImageButtonWrapper m_btnClose;
        /// <summary>
        /// Each button carries the buttonKey used for routing and the systemId checked in reset.
        /// </summary>
        public List<NavigationButton> m_btnList;
        public LayoutWrapper m_starLayout;

        public StrongWrapper()
        {

        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose<NavigationButton>(m_btnList, false, destroy);
            this.m_btnList = null;

            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy);
            this.m_btnClose = null;

            UIWrapperHelper.instance.dispose(this.m_starLayout, false, destroy);
            this.m_starLayout = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            // m_btnList must already be assigned when onInitWrapper runs, since every button is
            // subscribed here.
            foreach (NavigationButton btnTemp in m_btnList)
            {
                btnTemp.addListener(this);
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {

            // Keys are matched with exact string equality; a key that matches none of these
            // branches does nothing.
            if(wrapper.buttonKey.Equals("role"))
            {

                GameFunction.showMediator(WindowMediatorNameDefine.ROLE_MEDIATOR);
            }
            else if(wrapper.buttonKey.Equals("stone"))
            {
                GameFunction.showMediator(WindowMediatorNameDefine.STONE_MEDIATOR);
            }
            else if (wrapper.buttonKey.Equals("pet"))
            {
                GameFunction.showMediator(WindowMediatorNameDefine.NPET_MEDIATOR);
            }
            else if (wrapper.buttonKey.Equals("weapon"))
            {
                GameFunction.showMediator(WindowMediatorNameDefine.WEAPON_MEDIATOR);
            }
            else if (wrapper.buttonKey.Equals("decorate"))
            {
                GameFunction.showMediator(WindowMediatorNameDefine.DECORATE_MEDIATOR);
            }
            else if (wrapper.buttonKey.Equals("lingshou"))
            {

                GameFunction.showMediator(WindowMediatorNameDefine.LING_SHOU_MEDIATOR);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
        
        public void reset()
        {
            foreach (NavigationButton btnTemp in m_btnList)
            {
                bool isopenflag = AppCC.instance.myPlayerController.isSysOpen(btnTemp.systemId);

                // A button for a closed system is hidden and skipped, so its notice marker is left
                // in whatever state it had.
                if (!isopenflag)
                {
                    btnTemp.hide();

                    continue;
                }

                bool isFlag = false;

                btnTemp.show();
                if (btnTemp.buttonKey.Equals("role"))
                {
                    bool isskillupgrade = AppCC.instance.uiController.canSKillDoSomeThing();

                    // The two pet-equipment checks run only when system 148 is open; otherwise
                    // biao and biaoequip stay false.
                    bool heroEquipPetOpen = AppCC.instance.myPlayerController.isSysOpen(148);

                    bool biao = false;
                    bool biaoequip = false;

                    if (heroEquipPetOpen)
                    {
                        biao = AppCC.instance.uiController.isEquipPetHasBestQuality();

                        biaoequip = AppCC.instance.uiController.hasCanEquipPet();
                    }

                    bool isroleupgrade = AppCC.instance.uiController.canRoleDoSomeThing();

                    // The role marker lights if any one of the four checks is true; for example, a
                    // true skill check alone is enough.
                    if (isroleupgrade || biao || biaoequip || isskillupgrade)
                    {
                        isFlag = true;
                    }
                }
                else if (btnTemp.buttonKey.Equals("decorate"))
                {
                    //这里检测
                    isFlag = AppCC.instance.uiController.canDecorateDoSomeThing();
                }
                else if (btnTemp.buttonKey.Equals("pet"))
                {
                    //这里检测
                    isFlag = AppCC.instance.uiController.canNPetDoSomeThing();
                }
                else if (btnTemp.buttonKey.Equals("weapon"))
                {
                    isFlag = AppCC.instance.uiController.canWeaponDoSomeThing();
                }
                else if (btnTemp.buttonKey.Equals("stone"))
                {
                    //这里检测
                    isFlag = AppCC.instance.uiController.canStoneDoSomeThing();
                }
                else if (btnTemp.buttonKey.Equals("lingshou"))
                {
                    //这里检测
                    isFlag = AppCC.instance.uiController.canLingQiDoSomeThing();
                }

                // isFlag starts false for every button, so keys without a check always hide the
                // marker.
                if (isFlag)
                {
                    btnTemp.m_noticeSP.show();
                }
                else
                {
                    btnTemp.m_noticeSP.hide();
                }
            }
            
            // Laid out after every button's visibility is set, with a 2f gap and the layout's own
            // pivot.
            this.m_starLayout.relayoutByGapWidth(2f, this.m_starLayout.m_pivot);
            this.m_starLayout.show();
        }
    }
}
