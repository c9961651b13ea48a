/*
 * Shows the login-award panel: one grid item per login-award config entry, plus a reward item
 * (shown as a pet avatar) and a career icon. onInitWrapperCreate builds the items, stores each
 * entry's config on its item and keeps the items in m_mySelectList. setAward and updateAwardState
 * later walk that list to fill in drops and claim states. initAvatar and destory set up and
 * release the same render texture for the pet id stored on m_petAvatar. Button clicks come back
 * through onUIButtonWrapperClick, which either sends a claim notification or opens an item popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class LoginAwardWrapper : UIWrapper, IUIButtonWrapperEventListener
    {

        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Filled only by onInitWrapperCreate; setAward and updateAwardState iterate it and cast
        /// each item's param back to LoginAwardConfigData.
        /// </summary>
        protected List<SevenAwardTempleteWrapper> m_mySelectList;
        public UIRenderHookWrapper m_petAvatar;
        public UISpriteWrapper m_roleHook;
        public UIImageButtonWrapper m_btnTips;
        public UILabelWrapper m_weaponNameTxt;

        private int m_itemPetID;
        private int m_careerID;
        /// <summary>
        /// Loaded at most once per wrapper, because the load is skipped while this field is
        /// non-null.
        /// </summary>
        private UIAtlas m_skillIconAtlas;


        protected override void onDispose(bool destroy)
        {
            // Each child wrapper is disposed and its field nulled, so later calls on this wrapper
            // fail fast instead of using disposed widgets.
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_btnTips, false, destroy);
            m_btnTips = null;
            UIWrapperHelper.instance.dispose(m_weaponNameTxt, false, destroy);
            m_weaponNameTxt = null;

            UIWrapperHelper.instance.dispose(m_petAvatar, false, destroy);
            m_petAvatar = null;
            UIWrapperHelper.instance.dispose(m_roleHook, false, destroy);
            m_roleHook = null;

            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy);
            m_ScrollWrapper = null;

            UIWrapperHelper.instance.dispose<SevenAwardTempleteWrapper>(m_mySelectList, false, destroy);
            m_mySelectList = null;
        }



        protected override void onInitWrapperCreate()
        {

            m_mySelectList = new List<SevenAwardTempleteWrapper>();

            // If the table is missing, the method returns with an empty list, and the pet and
            // career sections are never set up.
            Dictionary<int, BaseConfigData> loginAwardDict = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.LOGIN_AWRAD);
            if (loginAwardDict == null)
            {
                return;
            }

            // Looks up entries by key idx + 1, so keys must run 1..Count without gaps; for
            // example, with 7 entries the keys 1 to 7 are read, and a missing key makes the
            // dictionary lookup throw.
            for (int idx = 0; idx < loginAwardDict.Count; idx++)
            {
                int loginType = idx + 1;
                LoginAwardConfigData loginConfig = loginAwardDict[loginType] as LoginAwardConfigData;

                SevenAwardTempleteWrapper setWrapper = null;
                GameObject createSetObj = null;
                createSetObj = m_MyGrid.createItem();
                setWrapper = createSetObj.GetComponent<SevenAwardTempleteWrapper>();

                setWrapper.m_btnFun.addListener(this);
                // Every day item shares the key "award", so onUIButtonWrapperClick tells them
                // apart only by the config id set as the button param on the next line.
                setWrapper.m_btnFun.buttonKey = StringUtils.combine("award");
                setWrapper.m_btnFun.setParam(loginConfig.getId());
                // The day sprite is named after the 1-based day number, e.g. "3" for the third
                // entry.
                setWrapper.m_daySP.spriteName = loginType.ToString();
                setWrapper.m_daySP.snap();
                

                // Setting the config as the item param is what lets setAward and updateAwardState
                // recover it later.
                setWrapper.setParam(loginConfig);
                setWrapper.resest();
                m_MyGrid.activeItemAt(idx);
                m_mySelectList.Add(setWrapper);
            }



            //宠物
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            if (roleData == null)
            {
                return;
            }


            ConstConfigData daySignConfig = ConfigDataManagerCenter.getConstConfig(ConfigDataType.CONST_CONFIG_DAY_SIGN);

            // The first int of the day-sign constant is used as the item id for the name label,
            // the tips button and the pet avatar.
            m_itemPetID = daySignConfig.getFirstIntValue();

            string petName = ConfigDataManagerCenter.getItemHtmlName(m_itemPetID);
            m_weaponNameTxt.text = petName;
            m_btnTips.setParam(m_itemPetID);
            m_btnTips.addListener(this);

            NPetConfigData npetData = CDMC.instance.getData(ConfigDataType.NPET, m_itemPetID) as NPetConfigData;
            // The avatar param is set only when the id is also a pet config, so initAvatar and
            // destory do nothing otherwise.
            if (npetData != null)
            {
                m_petAvatar.setParam(m_itemPetID);
            }

            m_careerID = (int)(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyCareer());

            if (m_skillIconAtlas == null)
            {
                // m_careerID is taken from the player's career above; the atlas path and sprite
                // name both come from it.
                string SkillIconAtlasPath = ResourcePath.getUICareerTotlePath(m_careerID);

                // The career id serves as both the atlas path key and the asset name.
                m_skillIconAtlas = ApplicationControllerCenter.getInstance().loadApplicationController().
                                                    startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, SkillIconAtlasPath,
                                                    m_careerID.ToString(), false, false, false);
            }

            // If loading returned null, the role icon keeps whatever atlas and sprite it had.
            if (m_skillIconAtlas != null)
            {
                m_roleHook.atlas = m_skillIconAtlas;
                m_roleHook.spriteName = m_careerID.ToString();
                m_roleHook.snap();
            }
        }

        public void initAvatar()
        {
            // Reads back the pet id stored by onInitWrapperCreate and draws the pet's model
            // (config id at index 1) into m_petAvatar; destory releases the same model id and
            // target.
            if (m_petAvatar.getParam() != null)
            {
                int petID = (int)m_petAvatar.getParam();
                if (petID > 0)
                {
                    NPetConfigData npetData = CDMC.instance.getData(ConfigDataType.NPET, petID) as NPetConfigData;
                    if (npetData != null)
                    {
                        AppCC.instance.textureRenderApplicationController().trySetRenderTextureByModelID(npetData.getConfigID(1), m_petAvatar, 917);
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart to initAvatar: it resolves the same model id, so the texture released is the
        /// one that was set.
        /// </summary>
        public void destory()
        {
            if (m_petAvatar.getParam() != null)
            {
                int petID = (int)m_petAvatar.getParam();
                if (petID > 0)
                {
                    NPetConfigData npetData = CDMC.instance.getData(ConfigDataType.NPET, petID) as NPetConfigData;
                    if (npetData != null)
                    {
                        ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByModelID(npetData.getConfigID(1), m_petAvatar, true);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the weapon's own UI rotation when it asks for an override, otherwise the default
        /// for the player's career; only the z Euler angle is replaced, and x and y are kept.
        /// </summary>
        protected void setCareerRotation(Transform trans, WeaponConfigData weaponConfig)
        {
            float rotation = 0.0f;
            if (weaponConfig.getNeedModifyUIRotation())
            {
                rotation = weaponConfig.getUIRotation();
            }
            else
            {
                rotation = ConfigDataManagerCenter.getCareerDefaultUIRotation(ApplicationControllerCenter
                                    .getInstance().myPlayerApplicationController().getMyCareer());
            }

            Vector3 eulerAngles = trans.localEulerAngles;
            eulerAngles.z = rotation;
            trans.localEulerAngles = eulerAngles;
        }

        /// <summary>
        ///  设置奖励道具
        /// </summary>
        public void setAward()
        {
            // Scrolls the list to the top first, then gives each day item the drop id from its
            // stored config.
            m_ScrollWrapper.scrollToTop(true);
            foreach (SevenAwardTempleteWrapper setWrapper in m_mySelectList)
            {
                LoginAwardConfigData loginConfig = (LoginAwardConfigData)(setWrapper.getParam());
                setWrapper.setAward(loginConfig.getDropID());
            }
        }
        /// <summary>
        /// 更新领取状态
        /// </summary>
        public void updateAwardState()
        {
            foreach (SevenAwardTempleteWrapper setWrapper in m_mySelectList)
            {
                LoginAwardConfigData loginConfig = (LoginAwardConfigData)(setWrapper.getParam());
                // The claim state is looked up per config id in the mail controller and passed to
                // the item unchanged.
                int loginState = AppCC.instance.mailController.getLoginStaate(loginConfig.getId());
                setWrapper.setState(loginState);
            }
        }


        protected override void onInitWrapper()
        {
            base.onInitWrapper();

        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("award"))
            {
                // The param is the login config id set in onInitWrapperCreate; it is sent with the
                // claim notification, and then the button is disabled so further clicks on it are
                // ignored.
                int mailID = (int)(wrapper.getParam());
                ApplicationFacade.getInstance().SendNotification("DRAW_LOGIN_AWARD_DO", mailID);
                wrapper.isEnabled = false;
            }
            else if (wrapper.Equals(m_btnTips))
            {
                int itemKey = (int)(wrapper.getParam());
                AppCC.instance.popUpController.showPopInfo(PopInfoDefine.TYPE_ITEM, itemKey);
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
