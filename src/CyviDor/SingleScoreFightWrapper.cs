/*
 * Drives the single-score fight panel: the player's own level, rank, score and power, a fixed set
 * of opponent slots, and the cost of the next list refresh. onInitWrapper tags each slot's buttons
 * with the keys "fight" and "role", and onUIButtonWrapperClick dispatches on those keys. A role
 * click opens a popup menu with this wrapper as its listener, and onClickPopUpMenu then handles
 * the chosen entry. A fight click records the PK scene in global state and sends
 * START_SINGLE_SCORE_DO with the slot's parameter. The setter methods read their data from
 * PkMatchProxy, configuration tables and the player controller whenever they are called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using com.bridano.v2.character;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
    public class SingleScoreFightWrapper : UIWrapper, IUIButtonWrapperEventListener, IPopupEventListener
    {
        #region UI声明
        /// <summary>
        /// The panel's buttons are set up through the wrapper's own fields. onInitWrapper attaches
        /// this listener to the refresh button and to each slot's buttons, but not to this one.
        /// </summary>
        public UIImageButtonWrapper m_btnClose;

        public UIWrapper m_memberCon;

        /// <summary>
        /// Fixed pool of opponent slots. setFightList fills them in order, and reset hides all of
        /// them.
        /// </summary>
        public List<PkScoreFightItemWrapper> m_mySelectList;

        public UIWrapper m_myBandCon;

        public TextFieldWrapper m_levelTxt;

        public TextFieldWrapper m_rankTxt;

        public TextFieldWrapper m_scoreTxt;

        public TextFieldWrapper m_powerTxt;

        public UIImageButtonWrapper m_btnRefresh;

        public TextFieldWrapper m_costTxt;

        #endregion

        /// <summary>
        /// Calls the base dispose first, then disposes every child wrapper and clears its field so
        /// nothing keeps a reference to a released object.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(this.m_costTxt, false, destroy, true);
            this.m_costTxt = null;
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            UIWrapperHelper.instance.dispose(this.m_btnRefresh, false, destroy, true);
            this.m_btnRefresh = null;

            UIWrapperHelper.instance.dispose(this.m_levelTxt, false, destroy, true);
            this.m_levelTxt = null;
            UIWrapperHelper.instance.dispose(this.m_rankTxt, false, destroy, true);
            this.m_rankTxt = null;
            UIWrapperHelper.instance.dispose(this.m_scoreTxt, false, destroy, true);
            this.m_scoreTxt = null;
            UIWrapperHelper.instance.dispose(this.m_powerTxt, false, destroy, true);
            this.m_powerTxt = null;

            UIWrapperHelper.instance.dispose(this.m_memberCon, false, destroy, true);
            this.m_memberCon = null;

            UIWrapperHelper.instance.dispose(this.m_myBandCon, false, destroy, true);
            this.m_myBandCon = null;

            UIWrapperHelper.instance.dispose(this.m_mySelectList, false, destroy, true);
            this.m_mySelectList = null;
        }

        /// <summary>
        /// Each fight button gets the key "fight" and each member button gets the key "role".
        /// onUIButtonWrapperClick tells clicks apart only by these keys.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            m_btnRefresh.addListener(this);
            foreach (PkScoreFightItemWrapper wrapper in m_mySelectList)
            {
                wrapper.m_btnFight.addListener(this);
                wrapper.m_btnFight.buttonKey = "fight";

                foreach (var button in wrapper.m_memberList)
                {
                    button.addListener(this);
                    button.buttonKey = "role";
                }
            }

        }

        /// <summary>
        /// Hides every slot. Slots that setFightList does not fill afterwards stay hidden.
        /// </summary>
        public void reset()
        {
            foreach (PkScoreFightItemWrapper wrapper in m_mySelectList)
            {
                wrapper.hide();
            }
        }

        public void setMySingleInfo()
        {
            // If there is no score info yet, the method returns before touching any field, so the
            // previous values stay on screen.
            ClientSinglePKScorePlayerInfo info = PkMatchProxy.getMySingleScoreInfoHelper();
            if (info == null)
            {
                return;
            }

            // The level row is looked up from the current score. Its sprite names are built from
            // the icon ids with the prefixes "band" and "small_".
            SingleScoreLvConfigData lvData = ConfigDataManagerCenter.getSingleScoreLvConfig(info.score);
            m_levelTxt.m_label.text = lvData.getName();
            m_levelTxt.m_bgSP.spriteName = "band" + lvData.getBigIcon();
            m_levelTxt.m_SP.spriteName = "small_" + lvData.getSmallIcon();
            m_levelTxt.m_bgSP.snap();
            m_levelTxt.m_SP.snap();

            m_rankTxt.m_content.text = info.rank.ToString();
            // A rank of zero or below replaces the number with a common language string instead.
            if (info.rank <= 0)
            {
                m_rankTxt.m_content.text = LanguageConfig.instance.getCommonString(1724);
            }

            m_scoreTxt.m_content.text = info.score.ToString();

            int power = AppCC.instance.myPlayerController.getRoleData().getPKPower();
            m_powerTxt.m_content.text = power.ToString();
        }

        /// <summary>
        /// Fills slots up to the smaller of the list length and the slot count. For example, 5
        /// entries and 3 slots show only the first 3, and the extra entries are ignored.
        /// </summary>
        public void setFightList()
        {
            List<ClientSinglePKScorePlayerInfo> list = PkMatchProxy.getSingleScoreFightListHelper();

            int size = list.Count;

            for (int k = 0; k < size; k++)
            {
                if (k >= m_mySelectList.Count)
                {
                    break;
                }

                PkScoreFightItemWrapper singleItemWrapper = m_mySelectList[k];

                singleItemWrapper.setSingleDetails(list[k]);

                singleItemWrapper.show();
            }
        }

        public void setLimit()
        {

            // Without day-limit info or a refresh config, the refresh button is hidden and the
            // cost text is left unchanged.
            LimitInfo countInfo = ApplicationControllerCenter.instance.myPlayerApplicationController().getDayLimitInfo(94);
            if (countInfo == null)
            {
                this.m_btnRefresh.hide();
                return;
            }

            // The config is keyed by the number of the next refresh. If doneCount is 2, the cost
            // of refresh 3 is shown. If no row exists for that number, the button is hidden.
            PkScoreRefreshConfigData configVO = ConfigDataManagerCenter.getPkScoreRefreshConfig(countInfo.doneCount + 1);
            if (configVO == null)
            {
                this.m_btnRefresh.hide();
                return;
            }
            else
            {
                this.m_btnRefresh.show();
            }

            // Only the first consume entry is shown and checked. If the cost is 20 and the player
            // has 15, the label flashes and the param is set to 0. If the player has 20 or more,
            // the label keeps its normal colour and the param is set to 1.
            KeyValueVO keyValue = ConsumeUtility.getComsumeListFirstVO(configVO.getConsume());
            this.m_costTxt.m_label.text = keyValue.m_value.ToString();

            int haveCount = ConsumeUtility.getMyCountBy(keyValue.m_key, "");
            if (haveCount < keyValue.m_value)
            {
                this.m_costTxt.m_label.startErrorFlash();
                this.m_costTxt.setParam(0);
            }
            else
            {
                this.m_costTxt.m_label.setOrignalColor();
                this.m_costTxt.setParam(1);
            } 

        }

        /// <summary>
        /// Called back by the popup menu opened for a role click. Only entries of type 1 are acted
        /// on.
        /// </summary>
        public void onClickPopUpMenu(PopbtnInfo info)
        {
            if (info.m_type == 1)
            {
                RoleUtility.processClickNickName(info);
            }
        }

        #region IUIButtonWrapperEventListener 成员

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("role"))
            {
                // The role button's parameter must be a ClientSingleRoleInfo. No menu opens when
                // playertype is 2 or when the role is the player's own character.
                ClientSingleRoleInfo roleData = (ClientSingleRoleInfo)wrapper.getParam();

                if (roleData.playertype == 2)
                {
                    return;
                }

                int charId = roleData.charid;
                if (charId == GameCommonInfo.MY_UID)
                {
                    return;
                }

                ApplicationControllerCenter.getInstance().popUpController.showPopupMenu(1, this, charId.ToString());

            }
            else if (wrapper.buttonKey.Equals("fight"))
            {
                // Nothing is sent until the single-score list message has arrived. The fight
                // button's parameter is cast to an int and sent as the notification body.
                MessageSinglePKScoreListNoti data = PkMatchProxy.getSingleScoreMessage();
                if (data == null)
                {
                    return;
                }

                int pos = (int)wrapper.getParam();
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_PK_SCENE, GameCommonInfo.PK_SCORE_SCENE);
                ApplicationFacade.getInstance().SendNotification("START_SINGLE_SCORE_DO", pos);
                // Disabled after the request is sent, so the same slot cannot start a second
                // fight. This method never turns it back on.
                wrapper.isEnabled = false;

            }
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
