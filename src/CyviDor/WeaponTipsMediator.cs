/*
 * A PureMVC mediator for the "WeaponTipsPF" popup, which serves three modes: weapon tips, sell,
 * and refine. Each open notification stores a mode index and its payload in fields. If the window
 * is hidden, showMediator opens it and doShowWindowInner then calls initData. If the window is
 * already visible, initData runs at once, so the same window is refilled in place.
 * CHAR_NUM_VALUE_CHANGE refreshes only the refine cost, and only while the window is visible in
 * refine mode.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.item;
using PureMVC.Interfaces;
using UnityEngine;


namespace CyviDor
{
    class WeaponTipsMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Mode values stored in m_index and checked by initData to choose which view method runs.
        /// </summary>
        public static int INDEX_WEAPON = 3;
        public static int INDEX_SELL = 4;
        public static int INDEX_REFINE = 5;

        private int m_index;
        private WeaponTipsView m_view;

        private string m_weaponuid;
        /// <summary>
        /// Uids for the sell view, taken from the notification body.
        /// </summary>
        private List<string> sellList;
        /// <summary>
        /// 1 for OPEN_WEAPON_SELL and 2 for OPEN_DECORATE_SELL; passed to the view's setSell.
        /// </summary>
        private int sellType;
        public WeaponTipsMediator() : base("WEAPON_TIPS_MEDIATOR", "WeaponTipsPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1)
        {
            // Sets the alpha of the popup's backdrop to 0.2.
            m_modeAlpha = 0.2f;
        }

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<WeaponTipsView>();

            string path = ResourcePath.getItemIconAtlasPath();
            // The item icon atlas is assigned before any setDetails call, because
            // WeaponTipsContain passes it to both tip panels.
            m_view.m_weaponWrapper.m_stoneAtlas = UIUtility.getAtlas(path);
        }

        public WeaponTipsView getView() {
            return m_view;
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("OPEN_WEAPON_TIPS");
            listInnerNotifies.Add("OPEN_WEAPON_SELL");
            listInnerNotifies.Add("OPEN_DECORATE_SELL");
            listInnerNotifies.Add("OPEN_REFINE_WEAPON");
            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            // 显示武器tips提示
            if (notification.Name.Equals("OPEN_WEAPON_TIPS"))
            {
                // The mode is set before the weapon lookup, so an unknown uid returns with m_index
                // already changed but the window untouched.
                m_index = INDEX_WEAPON;

                m_weaponuid = (string)notification.Body;

                ClientWeapon info = AppCC.instance.itemController.getWeaponInfo(m_weaponuid);
                if (null == info)
                {
                    return;
                }
                if (!isWindowVisibled())
                {
                    GameFunction.showMediator("WEAPON_TIPS_MEDIATOR");
                }
                else
                {
                    initData();
                }

            }
            else if (notification.Name.Equals("OPEN_WEAPON_SELL")) {
                m_index = INDEX_SELL;
                this.sellList = (List<string>)notification.Body;
                this.sellType = 1;

                if (!isWindowVisibled())
                {
                    GameFunction.showMediator("WEAPON_TIPS_MEDIATOR");
                }
                else
                {
                    initData();
                }
            }
			else if (notification.Name.Equals("OPEN_DECORATE_SELL"))
			{
				m_index = INDEX_SELL;
				this.sellList = (List<string>)notification.Body;
				this.sellType = 2;
				
				if (!isWindowVisibled())
				{
					GameFunction.showMediator("WEAPON_TIPS_MEDIATOR");
				}
				else
				{
					initData();
				}
			}
            else if (notification.Name.Equals("OPEN_REFINE_WEAPON"))
            {
                m_index = INDEX_REFINE;

                // No lookup is done for refine; the uid goes straight to the refine view.
                m_weaponuid = (string)notification.Body;
                
                if (!isWindowVisibled())
                {
                    GameFunction.showMediator("WEAPON_TIPS_MEDIATOR");
                }
                else
                {
                    initData();
                }
            }
            else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
            {
                if (!isWindowVisibled()) {
                    return;
                }

                if (m_index == INDEX_REFINE)
                {
                    m_view.m_refineWrapper.setCost();
                }
            }

        }

        /// <summary>
        /// Hides every sub-panel before the window appears.
        /// </summary>
        protected override void doPrepareWindow() {
            m_view.reset();
        }

        protected override void doShowWindowInner()
        {
            initData();
        }

        /// <summary>
        /// Hides all sub-panels and then fills only the one for m_index; any other value leaves the
        /// window empty.
        /// </summary>
        protected void initData()
        {
            m_view.reset();

            if (m_index == INDEX_WEAPON)
            {
                m_view.setWeaponTips(m_weaponuid);
            }
            else if (m_index == INDEX_SELL)
            {
                m_view.setSell(this.sellList, this.sellType);
            }
            else if (m_index == INDEX_REFINE)
            {
                m_view.setWeaponRefine(m_weaponuid);
            }
            
        }

        protected override void addEvent()
        {
        }
        protected override void removeEvent()
        {
        }

        protected override void doHideWindowInner()
        {
            // Plays the cancel sound on every hide, including a hide triggered by a background
            // click.
            AppCC.instance.audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiBtnCancel, false, false);
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();

            m_view = null;
        }

        #region IUIWrapperEventListener implementation

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
        }
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        #endregion
    }
}
