/*
 * Shows another player's character and weapon next to the local player's own, using two
 * CheckRoleWrapper panels: m_charWrapper for the inspected player and m_myWrapper for the local
 * player. saveCharInfo stores the incoming fight-info message, builds a RoleData from it and opens
 * the role tab. The toggle buttons switch tabs through setCheck plus setCharInfo or setWeaponInfo,
 * and m_curType remembers the open tab so that a repeat click does nothing. Weapon sprites come
 * from m_atlasDic, which initAtlas fills per career. A separate pair of buttons slides the local
 * player's panel in and out with tweener queues.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CyviDor;
using com.bridano.v2.item;
using com.bridano.v2.copy;

namespace CyviDor
{
	class CheckRoleView:UIWrapper, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
    {
		public UIImageButtonWrapper m_btnClose;
        public CheckRoleWrapper m_charWrapper;
        public CheckRoleWrapper m_myWrapper;
        /// <summary>
        /// Tab identifiers. Each toggle button's name suffix is parsed into one of these, so
        /// "btn_1" selects the role tab and "btn_2" selects the weapon tab.
        /// </summary>
        public static int TYPE_ROLE = 1;
        public static int TYPE_WEAPON = 2;
        public List<UIImageButtonWrapper> m_btnList;
        public UIImageButtonWrapper m_btnOpenMy;
        public UIImageButtonWrapper m_btnCloseMy;
        [HideInInspector]
        public MessageCharFightInfoNoti m_charInfo;//人物装备信息
        /// <summary>
        /// Stays null until initAtlas runs. Both onDispose (which calls Clear) and setWeaponInfo
        /// (which does lookups) expect initAtlas to have been called first.
        /// </summary>
        protected Dictionary<int, UIAtlas> m_atlasDic = null;//图集

        public UIWrapper m_petContain;
        /// <summary>
        /// Pet equipment slots. Each one is registered with the key "pet" in onInitWrapper.
        /// </summary>
        public List<NPetEquipItemWrapper> m_equipPetList;//星宠装备已经装备道具
		
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_charWrapper, false, destroy);
			m_charWrapper = null;
            UIWrapperHelper.instance.dispose(m_myWrapper, false, destroy);
			m_myWrapper = null;
            UIWrapperHelper.instance.dispose(m_btnOpenMy, false, destroy);
			m_btnOpenMy = null;
            UIWrapperHelper.instance.dispose(m_btnCloseMy, false, destroy);
            m_btnCloseMy = null;
            m_atlasDic.Clear();
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(m_btnList, false, destroy);
			m_btnList = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
            initView();
            // Registers this view as the listener and tags each slot "pet", which is the key
            // onClickHookWrapper checks for.
            for (int i = 0; i < m_equipPetList.Count; i++)
            {
                NPetEquipItemWrapper wrapper = m_equipPetList[i];
                wrapper.addListener(this);
                wrapper.buttonKey = "pet";
            }
		}

        /// <summary>
        /// The list is indexed in step with m_equipPetList, so it needs at least as many entries as
        /// there are slots. A shorter list throws ArgumentOutOfRangeException.
        /// </summary>
        public void updatePetEquipState(List<ClientItem> list)
        {
            for (int i = 0; i < m_equipPetList.Count; i++)
            {
                NPetEquipItemWrapper wrapper = m_equipPetList[i];
                wrapper.setOtherDetails(list[i]);
            }
        }

        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {
            // Pet slot clicks are accepted and end here without further action.
            if (wrapper.buttonKey.Equals("pet"))
            {
                return;
            }
        }

        public void initAtlas()
        {
            m_atlasDic = new Dictionary<int, UIAtlas>();
            // Careers 1 to 4 each get their own weapon icon atlas, loaded synchronously through
            // startLoadNow and keyed by career number.
            for (int i = 1; i <= 4; i++)
            {
                int key = i;
                string path = ResourcePath.getWeaponBigIconAtlasPath(key);
                UIAtlas atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, path, path, false, false, false);
                m_atlasDic[key] = atlas;
				
            }
        }

        private void initView()
        {
            foreach (UIImageButtonWrapper wrapper in m_btnList)
            {
                // Button names must be "btn_" followed by an integer. For example, "btn_2" gives
                // param 2 (TYPE_WEAPON). A non-numeric suffix makes int.Parse throw
                // FormatException.
                string name = wrapper.name.Substring("btn_".Length);
                int type = int.Parse(name);
                wrapper.setParam(type);
                wrapper.addListener(this);
                wrapper.buttonKey = "toggle";
            }
            m_btnOpenMy.addListener(this);
            m_btnCloseMy.addListener(this);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // The open and close buttons are checked before the toggle key. Opening plays tweener
            // queue 2 of "CheckRolePF" and closing plays queue 3.
            if (wrapper.Equals(m_btnOpenMy))
            {
                m_myWrapper.show();
                m_btnOpenMy.hide();
                UITweenerWrapperManager.instance.playTweenerQueue("CheckRolePF", 2);
            }
            else if (wrapper.Equals(m_btnCloseMy))
            {
                m_myWrapper.hide();
                m_btnOpenMy.show();
                UITweenerWrapperManager.instance.playTweenerQueue("CheckRolePF", 3);
            }
            else if (wrapper.buttonKey.Equals("toggle"))
            {
                int type = (int)wrapper.getParam();
                // Clicking the tab that is already open returns early, so the panels are not
                // rebuilt.
                if (type == m_curType)
                {
                    return;
                }
                setCheck(type);
                if (type == TYPE_ROLE)
                {
                    setCharInfo();
                }
                else if (type == TYPE_WEAPON)
                {
                    setWeaponInfo();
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
        /// Restores the default layout: every pet slot is reset, the local player's panel is
        /// hidden, the inspected panel is shown, the open button is visible and the tab is set back
        /// to role.
        /// </summary>
        public void reset()
        {
            foreach (NPetEquipItemWrapper wrapper in m_equipPetList)
            {
                wrapper.reset();
            }
            m_myWrapper.hide();
            m_myWrapper.reset();
            m_charWrapper.show();
            m_charWrapper.reset();
            m_btnOpenMy.show();
            m_curType = TYPE_ROLE;

             
        }

        /// <summary>
        /// Shows the highlight sprite only on the button whose stored param equals type and hides
        /// it on all the others.
        /// </summary>
        private void setCheck(int type)
        {
            foreach (UIImageButtonWrapper wrapper in m_btnList)
            {
                int key = (int)wrapper.getParam();
                if (key == type)
                {
                    wrapper.m_noticeSP.show();
                }
                else
                {
                    wrapper.m_noticeSP.hide();
                }
            }
        }

        RoleData m_roleData;
        /// <summary>
        /// Has to run before setWeaponInfo, which reads m_charInfo. The RoleData gets groupID 1 and
        /// subGroupID -1 and is then shown on the role tab.
        /// </summary>
        public void saveCharInfo(MessageCharFightInfoNoti charInfo)
        {
            m_charInfo = charInfo;
            m_roleData = new RoleData(RoleData.RoleType.TYPE_PLAYER);
            m_roleData = new RoleData(RoleData.RoleType.TYPE_PLAYER);
            m_roleData.groupID = 1;
            m_roleData.subGroupID = -1;
            m_roleData.setCharBaseinfo(charInfo.publicinfo, charInfo.publicinfo.charid);
            setCheck(TYPE_ROLE);
            setCharInfo();
        }

        int m_curType = TYPE_ROLE;
        /// <summary>
        /// The inspected panel receives m_roleData alone. The local player's panel receives its own
        /// RoleData with m_roleData as the comparison, so its attributes are coloured up or down
        /// relative to the inspected player.
        /// </summary>
        private void setCharInfo()
        {
            m_curType = TYPE_ROLE;
            m_charWrapper.m_roleContainer.show();
            m_charWrapper.m_weaponContainer.hide();
			
            m_charWrapper.setCharDetails(m_roleData);
            //自己的信息
            m_myWrapper.m_roleContainer.show();
            m_myWrapper.m_weaponContainer.hide();
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            m_myWrapper.setCharDetails(roleData, m_roleData);
        }

        private void setWeaponInfo()
        {
            m_curType = TYPE_WEAPON;
            m_charWrapper.m_roleContainer.hide();
            m_charWrapper.m_weaponContainer.show();
            // The inspected career comes from the message and the local career from the player
            // controller. If a career has no atlas entry (anything outside 1 to 4), that panel's
            // weapon details are left as they were.
            if (m_atlasDic.ContainsKey(m_charInfo.publicinfo.career))
            {
                m_charWrapper.setWeaponDetails(m_charInfo.weapon, m_atlasDic[m_charInfo.publicinfo.career], m_charInfo.publicinfo.career);
            }
            ////自己的信息
            m_myWrapper.m_roleContainer.hide();
            m_myWrapper.m_weaponContainer.show();
            int career = AppCC.instance.myPlayerController.getRoleData().getCareer();
            if (m_atlasDic.ContainsKey(career))
            {
                ClientWeapon weaponInfo = AppCC.instance.itemController.getCurEquipWeapon();
                m_myWrapper.setWeaponDetails(weaponInfo, m_atlasDic[career], career);
            }
        }

        /// <summary>
        /// Releases the render textures behind both avatars. The local player's avatar is released
        /// by avatar, while the inspected one is released by its RoleData.
        /// </summary>
        public void hideAvatars()
        {
            RankMediator m = ApplicationFacade.getInstance().RetrieveMediator("RANK_MEDIATOR") as RankMediator;
            ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseMyRenderTexture(m_myWrapper.m_avatar, true);
            ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByRoleData(m_roleData, m_charWrapper.m_avatar, false);
        }
    }
}
