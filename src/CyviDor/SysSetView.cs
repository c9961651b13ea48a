/*
 * Drives the system settings window, with sliders for music and effect volume, four display
 * toggles, and labels for server, ID and version. onInitWrapper must run before the other methods:
 * it creates the reusable message, registers this window for clicks on the default and
 * change-account buttons, and hooks both sliders so each change is sent out as an application
 * notification. The update methods copy the values stored in the player's RoleData into the
 * controls. The default button sends the role's default key-value set back out as one
 * notification. onDispose hands each wrapper to UIWrapperHelper and clears the field.
 */
using CyviDor;
using UnityEngine;
using com.bridano.v2.character;

namespace CyviDor
{
    //系统设置界面
    class SysSetView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        //关闭按钮
        public UIImageButtonWrapper m_btnClose;
        //音乐音量调解
        public UISliderWrapper m_pbMusic;
        //音效音量调解
        public UISliderWrapper m_pbVolume;
        //服务器
        public TextFieldWrapper m_serverTxt;
        //ID
        public TextFieldWrapper m_IDTxt;
        //版本
        public TextFieldWrapper m_versionTxt;
        //显示玩家
        public UIToggleButtonWrapper m_showPlayerCheck;
        //显示称号
        public UIToggleButtonWrapper m_showTitleCheck;
        //显示精灵
        public UIToggleButtonWrapper m_showFollowPetCheck;
        //显示灵兽
        public UIToggleButtonWrapper m_showFollowLingShouCheck;
        //默认设置
        public UIImageButtonWrapper m_btnDefault;
        //回到登陆
        public UIImageButtonWrapper m_btnChangeAcount;

        /// <summary>
        /// Reused for every default-settings send. It is built in onInitWrapper, so it stays null
        /// until that has run.
        /// </summary>
        private MessageUpdateClientData m_msg = null;
        private AttrKeyValue m_tempKv = null;
        //================Method DEFINES ================================================

        protected override void onDispose(bool destroy)
        {
            // Base cleanup runs first. Each wrapper is then released through UIWrapperHelper with
            // the same destroy flag and its field is nulled, so the window keeps no reference to a
            // released control.
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_pbMusic, false, destroy, true);
            m_pbMusic = null;

            UIWrapperHelper.instance.dispose(m_pbVolume, false, destroy, true);
            m_pbVolume = null;

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;

            UIWrapperHelper.instance.dispose(m_serverTxt, false, destroy, true);
            m_serverTxt = null;

            UIWrapperHelper.instance.dispose(m_IDTxt, false, destroy, true);
            m_IDTxt = null;

            UIWrapperHelper.instance.dispose(m_versionTxt, false, destroy, true);
            m_versionTxt = null;

            UIWrapperHelper.instance.dispose(m_btnDefault, false, destroy, true);
            m_btnDefault = null;

            UIWrapperHelper.instance.dispose(m_showPlayerCheck, false, destroy, true);
            m_showPlayerCheck = null;

            UIWrapperHelper.instance.dispose(m_showTitleCheck, false, destroy, true);
            m_showTitleCheck = null;

            UIWrapperHelper.instance.dispose(m_showFollowPetCheck, false, destroy, true);
            m_showFollowPetCheck = null;

            UIWrapperHelper.instance.dispose(m_showFollowLingShouCheck, false, destroy, true);
            m_showFollowLingShouCheck = null;

            UIWrapperHelper.instance.dispose(m_btnChangeAcount, false, destroy, true);
            m_btnChangeAcount = null;

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            m_tempKv = new AttrKeyValue();
            m_msg = new MessageUpdateClientData();

            // These two buttons send their clicks to onUIButtonWrapperClick, which tells them
            // apart with Equals.
            m_btnDefault.addListener(this);
            m_btnChangeAcount.addListener(this);

            // Each slider change calls back into this window, which forwards the new percent as a
            // notification.
            EventDelegate.Add(m_pbMusic.slider.onChange, onPBMusicChange);
            EventDelegate.Add(m_pbVolume.slider.onChange, onPBVolumeChange);
            // Both sliders span 0 to 100, which is the scale the default button relies on when it
            // sets them to 100.
            m_pbMusic.setMinValue(0);
            m_pbMusic.setMaxValue(100);
            m_pbVolume.setMinValue(0);
            m_pbVolume.setMaxValue(100);
        }

        //音乐音量调解改变
        private void onPBMusicChange()
        {
            // getCurrentPercent gives the slider position as a float, and that float is the
            // notification body, so handlers of SYSTEM_MUSIC_CHANGE receive a float.
            float data = m_pbMusic.getCurrentPercent();
            ApplicationFacade.getInstance().SendNotification("SYSTEM_MUSIC_CHANGE", data);
        }

        //音效音量调解改变
        private void onPBVolumeChange()
        {
            // Works like the music handler, but sends under SYSTEM_VOLUME_CHANGE for sound
            // effects.
            float data = m_pbVolume.getCurrentPercent();
            ApplicationFacade.getInstance().SendNotification("SYSTEM_VOLUME_CHANGE",data);
        }

        //账号
        public void setAcountInfo()
        {
            // Each label joins a prefix to a value: a LanguageConfig common string plus the server
            // name, the ID prefix plus the role's uniqueID, and Ver. plus the game version.
            m_serverTxt.m_label.text = StringUtils.combine(LanguageConfig.instance.getCommonString(1177), GameCommonInfo.SERVER_NAME);
            // The player controller must already hold role data, because roleData is used without
            // a null check.
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            m_IDTxt.m_label.text = StringUtils.combine("ID：", roleData.uniqueID.ToString());
            m_versionTxt.m_label.text = StringUtils.combine("Ver.", GameCommonInfo.GAME_VERSION);
        }

        //更新音量调解条
        public void updateMusicVoluem()
        {
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            // Stored values go straight into the sliders, whose range onInitWrapper set to 0 to
            // 100. For example, a stored 60 puts the music slider at its 60 mark.
            int music = roleData.getClientSysSetValue((int)RoleData.ClientSysSetKeyDefine.MUSIC_VOLUM);
            m_pbMusic.setCurrentValue(music);
            int effect = roleData.getClientSysSetValue((int)RoleData.ClientSysSetKeyDefine.EFFECT_VOLUM);
            m_pbVolume.setCurrentValue(effect);
        }

        public void updateShows()
        {
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            int isOpenPlayerShow = roleData.getClientSysSetValue((int)RoleData.ClientSysSetKeyDefine.SHOW_ROLE);
            // A toggle is selected only when its stored value is exactly 1. A value of 0 or any
            // other number leaves it unselected.
            m_showPlayerCheck.setSelectManually(isOpenPlayerShow == 1);
            
            int isOpenTitle = roleData.getClientSysSetValue((int)RoleData.ClientSysSetKeyDefine.SHOW_ROLE_TITLE);
            m_showTitleCheck.setSelectManually(isOpenTitle == 1);

            int isOpenFollowPet = roleData.getClientSysSetValue((int)RoleData.ClientSysSetKeyDefine.SHOW_ROLE_FOLLOW_PET);
            m_showFollowPetCheck.setSelectManually(isOpenFollowPet == 1);

            int isOpenFollowLingshou = roleData.getClientSysSetValue((int)RoleData.ClientSysSetKeyDefine.SHOW_ROLE_FOLLOW_LINGSHOU);
            m_showFollowLingShouCheck.setSelectManually(isOpenFollowLingshou == 1);
        }

        //更新他人开关
        public void updateSystemSet()
        {
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();

            int clientValue = roleData.getClientSysSetValue((int)RoleData.ClientSysSetKeyDefine.SHOW_ROLE_BUFFER);

            clientValue = roleData.getClientSysSetValue((int)RoleData.ClientSysSetKeyDefine.SHOW_BOSS_EFFECT);

            clientValue = roleData.getClientSysSetValue((int)RoleData.ClientSysSetKeyDefine.IGNORE_STRANGER_SPEAK);

            clientValue = roleData.getClientSysSetValue((int)RoleData.ClientSysSetKeyDefine.IGNORE_TEAM_REQUEST);

            clientValue = roleData.getClientSysSetValue((int)RoleData.ClientSysSetKeyDefine.ROLE_INWAR_ALLOW_REVIVE);
        }

        //================Event DEFINES ================================================
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnDefault))
            {
                RoleData roleData = AppCC.instance.myPlayerController.getRoleData();

                // m_msg is reused across clicks, so its vars are cleared first. Without this, each
                // click would append another copy of every default.
                m_msg.vars.Clear();

                // One AttrKeyValue is built for each entry of the role's default dictionary, so a
                // role with three defaults sends three pairs. The dictionary is fetched again for
                // each value lookup.
                foreach(int key in roleData.getDefaultSysSetSvList().Keys)
                {
                    int value = roleData.getDefaultSysSetSvList()[key];
                    AttrKeyValue tempKv = new AttrKeyValue();
                    tempKv.key = key;
                    tempKv.value = value;
                    m_msg.vars.Add(tempKv);
                }

                // The sliders are set to 100 directly instead of being read from the defaults.
                m_pbMusic.setCurrentValue(100);
                m_pbVolume.setCurrentValue(100);
                // The whole list of key-value pairs goes out as a single SET_CLIENT_KV_DO
                // notification.
                ApplicationFacade.getInstance().SendNotification("SET_CLIENT_KV_DO", m_msg);
            }
            else if (wrapper.Equals(m_btnChangeAcount))
            {
                // Returning to login is left to whatever handles RESET_GAME; this window only
                // sends that notification, with no body.
                ApplicationFacade.getInstance().SendNotification("RESET_GAME");
            }
        }

        /// <summary>
        /// Required by IUIButtonWrapperEventListener; double clicks and presses do nothing here.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
            
        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
            
        }

        public void reset()
        {

        }
    }
}
