/*
 * Shows a pop-up card for one cargo ship: owner name, level, power, gang, the silver, gold and
 * gang gold a rob would yield, and a rob button. setContent receives a cargo id, looks the cargo
 * up through the friend controller and fills every field, hiding the card when no cargo is found.
 * It also stores the target character id on the state sprite, which updateFriState reads back.
 * Clicking rob sets the ship scene as the current PK scene and records the target character. It
 * then sends the clear-records and start-rob notifications with the cargo id and closes the
 * pop-up.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace CyviDor
{
    class ShipRobView : PopInfoBaseWrapper, IUIButtonWrapperEventListener
    {

        public UISpriteWrapper m_headMC;
        public UISpriteWrapper m_stateSP;
        public UIImageButtonWrapper m_btnRob;
        public TextFieldWrapper m_cargoTxt;
        public TextFieldWrapper m_gangTxt;
        public TextFieldWrapper m_powerTxt;
        public TextFieldWrapper m_rob33AwardTxt;
        public TextFieldWrapper m_rob34AwardTxt;
        public TextFieldWrapper m_robGangGoldAwardTxt;
        public UILabelWrapper m_noGangTxt;
        public UIWrapper m_battleStateWrapper;
        public UILabelWrapper m_leftStateTxt;

        /// <summary>
        /// Cargo id from the last setContent; sent with START_ROB_DO on click.
        /// </summary>
        [HideInInspector]
        public int m_cargoid;
        /// <summary>
        /// Character the rob targets, derived in setContent; 0 until a cargo is found.
        /// </summary>
        [HideInInspector]
        public int m_charid;
        public ShipRobView()
        {
        }


        public override void initData()
        {
            base.initData();
            reset();
            // Registers this view so that onUIButtonWrapperClick fires for the rob button.
            m_btnRob.addListener(this);

        }
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_battleStateWrapper, false, destroy);
            m_battleStateWrapper = null;
            UIWrapperHelper.instance.dispose(m_gangTxt, false, destroy);
            m_gangTxt = null;
            UIWrapperHelper.instance.dispose(m_rob33AwardTxt, false, destroy);
            m_rob33AwardTxt = null;
            UIWrapperHelper.instance.dispose(m_rob34AwardTxt, false, destroy);
            m_rob34AwardTxt = null;
            UIWrapperHelper.instance.dispose(m_robGangGoldAwardTxt, false, destroy);
            m_robGangGoldAwardTxt = null;
            UIWrapperHelper.instance.dispose(m_btnRob, false, destroy);
            m_btnRob = null;
            UIWrapperHelper.instance.dispose(m_cargoTxt, false, destroy);
            m_cargoTxt = null;
        }




        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {

            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_PK_SCENE, GameCommonInfo.SHIP_SCENE);
            SceneRobNPCObject.RobCharId = m_charid;
            // Records are cleared before START_ROB_DO is sent.
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.CLEAR_PK_RECORDS);
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.START_ROB_DO, m_cargoid);
            ApplicationControllerCenter.getInstance().popUpController.hidePopInfo();
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }


        protected void onHideAllWindowAndFullScreen()
        {
        }

        private void reset()
        {
        }


        public void updateFriState()
        {
            // Relies on setContent having first stored the character id as the sprite's param.
            int charID = (int)m_stateSP.getParam();

            if (m_stateSP != null)
            {

                string spName = RoleUtility.getNameIconSpriteName(charID);
                // An empty sprite name means there is no icon for this character, so the sprite is
                // hidden.
                if (!spName.Equals(string.Empty))
                {
                    m_stateSP.spriteName = spName;
                    m_stateSP.show();
                }
                else
                {
                    m_stateSP.hide();
                }

            }
        }
        /**显示希望收到实例的弹窗数据内容*/
        public override void setContent(object content)
        {
            ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiTips);
            reset();
            m_cargoid = (int)content;
            // Cleared first so that a missing cargo leaves no id from the previous cargo.
            m_charid = 0;
            com.bridano.v2.social.ClientCargoInfo cargoInfo = AppCC.instance.friendController.getCargoInfoByCargo(m_cargoid);
            if (cargoInfo == null)
            {
                this.hide();
                return;
            }

            // A positive xz_charid takes precedence over the owner charid as the rob target.
            m_charid = cargoInfo.xz_charid > 0 ? cargoInfo.xz_charid : cargoInfo.charid;
            // The local player's own cargo shows the owner name wrapped in a colour tag.
            if (cargoInfo.charid == GameCommonInfo.MY_UID)
            {
                m_cargoTxt.m_label.text = ConfigDataUtility.getColorText(cargoInfo.charname, "[00ff00]");
            }
            else
            {
                m_cargoTxt.m_label.text = cargoInfo.charname;
            }
            m_powerTxt.m_label.text = cargoInfo.power.ToString();
            m_headMC.spriteName = RoleData.getCareerHeadStr(cargoInfo.modelid);
            m_stateSP.setParam(m_charid);
            updateFriState();

            m_cargoTxt.m_content.text = LanguageConfig.instance.getCommonString(873, cargoInfo.charlevel);
            m_gangTxt.m_content.text = cargoInfo.gangname;
            if (cargoInfo.gangid > 0)
            {
                m_gangTxt.show();

            }
            else
            {
                m_gangTxt.hide();
            }

            BoatModelConfigData data = ConfigDataManagerCenter.getInstance().getData(133, cargoInfo.transportid) as BoatModelConfigData;

            int gangGold = data.getGangGold();
            // Of the drop entries, only keys 33 and 34 are read, as silver and gold; a missing key
            // leaves that reward at 0.
            Dictionary<int, int> dropDictionary = ConsumeUtility.getDropIDsDic(data.getDropID(), -1, -1);
            int silver = 0, gold = 0;
            foreach (int key in dropDictionary.Keys)
            {
                int value = dropDictionary[key];
                if (key == 33)
                {
                    silver = value;
                }
                if (key == 34)
                {
                    gold = value;
                }
            }

            ConstConfigData numData = ConfigDataManagerCenter.getConstConfig(96);
            ConstConfigData numData2 = ConfigDataManagerCenter.getConstConfig(97);
            // Const config 97 holds a whole percentage: a value of 20 gives 0.2.
            float percent_rob = numData2.getFirstIntValue() / 100.0f;

            // Each cast truncates: 1000 silver at 0.2 gives 200 per rob.
            int silverReal = (int)(silver * percent_rob);
            int goldReal = (int)(gold * percent_rob);
            int gangGoldReal = (int)(gangGold * percent_rob);
            if (cargoInfo.charid == GameCommonInfo.MY_UID)
            {
                // On the owner's own cargo the figures show what is left after earlier robs: 1000
                // - 200 × 2 robs = 600.
                silverReal = silver - silverReal * cargoInfo.robcount;
                goldReal = gold - goldReal * cargoInfo.robcount;
                gangGoldReal = gangGold - gangGoldReal * cargoInfo.robcount;
            }

            m_rob33AwardTxt.m_label.text = StringUtils.combine("+", silverReal);
            m_rob34AwardTxt.m_label.text = StringUtils.combine("+", goldReal);

            m_robGangGoldAwardTxt.m_label.text = StringUtils.combine("+", gangGoldReal);


            int gangId = AppCC.instance.myPlayerController.getRoleData().getGangID();
            // The gang-gold reward shows only when the local player belongs to a gang.
            if (gangId <= 0)
            {
                m_robGangGoldAwardTxt.hide();
                m_noGangTxt.show();
            }
            else
            {
                m_robGangGoldAwardTxt.show();
                m_noGangTxt.hide();
            }

            m_battleStateWrapper.hide();
            // State 2 shows the battle marker and hides the rob button and the status text; state
            // 3 hides only the button.
            if (cargoInfo.state == 2)
            {
                m_btnRob.hide();
                m_battleStateWrapper.show();
                m_leftStateTxt.hide();
            }
            else if (cargoInfo.state == 3)
            {
                m_btnRob.hide();
                m_leftStateTxt.show();
            }
            else
            {
                m_leftStateTxt.show();
            }


             // A cargo that has already been robbed shows string 2103 in the status text and hides
             // the button.
             if (cargoInfo.robcount > 0)
            {
                m_leftStateTxt.text = LanguageConfig.instance.getCommonString(2103);
                m_btnRob.hide();
            }
            else if (cargoInfo.charid == GameCommonInfo.MY_UID)
            {
                m_leftStateTxt.text = string.Empty;
            }
             else
            {
                m_leftStateTxt.text = LanguageConfig.instance.getCommonString(2102);
            }


            // Runs last, so for any cargo not owned by the local player the button ends up shown
            // and the status text hidden, whatever the state and rob-count branches above chose.
            if (cargoInfo.charid == GameCommonInfo.MY_UID)
            {
                m_btnRob.hide();
            }
            else
            {
                m_btnRob.show();
                m_leftStateTxt.hide();

            }

        }
    }
}
