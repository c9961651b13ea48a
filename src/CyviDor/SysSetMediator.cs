/*
 * Runs the full-screen system settings window and saves its changes back as client key-value
 * settings. Opening the window resets the view and fills it from the stored role settings. While
 * the window is visible, a SET_CLIENT_KV_END notification redraws the settings, the display
 * toggles and the volume. On hide, each control is compared with its stored value and any
 * differences are sent. Every method uses m_view, so doInitUIs must assign it before any other
 * callback runs.
 */
using CyviDor;
using com.bridano.v2.character;
using System;
using System.Collections.Generic;

namespace CyviDor
{
    //系统设置调解器
    public class SysSetMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Assigned from the SysSetView component in doInitUIs and null before that, so each method
        /// here assumes that step has already run.
        /// </summary>
        SysSetView m_view = null;

        /// <summary>
        /// Created on the first hide and reused afterwards. The same instance is passed with
        /// SET_CLIENT_KV_DO each time.
        /// </summary>
        private MessageUpdateClientData m_msg = null;
        public SysSetMediator() : base("SYS_SET_MEDIATOR", "SysSetPF", CommonEnumDefine.WindowLayerIndex.FullScreen, -1, true, 0.3f, false, false, false)
        {

        }

        protected override void doInitUIs(UnityEngine.GameObject view)
        {
            m_view = view.GetComponent<SysSetView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            // This is the only registered notification, so handleNotificationInner checks this one
            // name and ignores everything else.
            listInnerNotifies.Add("SET_CLIENT_KV_END");
        }

        protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
        {
            if (notification.Name.Equals("SET_CLIENT_KV_END"))
            {
                // A settings update that arrives while the window is hidden is not drawn;
                // doPrepareWindow redraws everything the next time the window opens.
                if (!isWindowVisibled())
                {
                    return;
                }

                // The view reloads its setting controls, display toggles and volume control from
                // stored data, so anything an edit changed is redrawn from the stored values.
                m_view.updateSystemSet();
                m_view.updateShows();
                m_view.updateMusicVoluem();
            }
        }

        protected override void doPrepareWindow()
        {
            // reset runs before initData loads the stored values, so the fill starts from the
            // view's reset state.
            m_view.reset();
            initData();
        }

        protected override void doShowWindowInner()
        {

        }

        /// <summary>
        /// Changes are only saved when the window closes: each value is compared with the stored
        /// one, and only the ones that differ are sent together in one SET_CLIENT_KV_DO.
        /// </summary>
        protected override void doHideWindowInner()
        {
            if (m_msg == null)
            {
                m_msg = new MessageUpdateClientData();
            }
            else
            {
                // The message object is reused, so the changes from the previous close must be
                // cleared first.
                m_msg.vars.Clear();
            }

            //检测音乐
            int setVolum = (int)m_view.m_pbMusic.getCurrentValue();
            int clintVolum = AppCC.instance.myPlayerController.getRoleData().getClientSysSetValue((int)RoleData.ClientSysSetKeyDefine.MUSIC_VOLUM);
            // The int cast drops any fraction of the slider value. If the slider reads 42.9 and 42
            // is stored, 42.9 becomes 42, the two match, and nothing is sent.
            if (setVolum != clintVolum)
            {
                AttrKeyValue tempKv = new AttrKeyValue();
                tempKv.key = (int)RoleData.ClientSysSetKeyDefine.MUSIC_VOLUM;
                tempKv.value = setVolum;
                m_msg.vars.Add(tempKv);
            }

            //检测音效
            setVolum = (int)m_view.m_pbVolume.getCurrentValue();
            clintVolum = AppCC.instance.myPlayerController.getRoleData().getClientSysSetValue((int)RoleData.ClientSysSetKeyDefine.EFFECT_VOLUM);
            if (setVolum != clintVolum)
            {
                AttrKeyValue tempKv = new AttrKeyValue();
                tempKv.key = (int)RoleData.ClientSysSetKeyDefine.EFFECT_VOLUM;
                tempKv.value = setVolum;
                m_msg.vars.Add(tempKv);
            }

            //检测是否显示玩家
            int clientValue = AppCC.instance.myPlayerController.getRoleData().getClientSysSetValue((int)RoleData.ClientSysSetKeyDefine.SHOW_ROLE);
            // A selected toggle maps to 1 and an unselected one to 0. Any stored value other than
            // 0 or 1 never matches, so that key is always sent.
            int setValue = m_view.m_showPlayerCheck.isSelected ? 1 : 0;

            if (clientValue != setValue)
            {
                AttrKeyValue tempKv = new AttrKeyValue();
                tempKv.key = (int)RoleData.ClientSysSetKeyDefine.SHOW_ROLE;
                tempKv.value = setValue;
                m_msg.vars.Add(tempKv);
                // Display toggles are also written to local role data at once, so the refresh
                // notification sent next already sees the new value; volume changes wait for the
                // server reply.
                AppCC.instance.myPlayerController.getRoleData().setClientValue(tempKv);

                // This is sent after setClientValue, so listeners that read the role data see the
                // new SHOW_ROLE value.
                this.sendNotification("REFRESH_OTHER_PLAYER_VISUAL");
            }

            //是否显示玩家称号
            clientValue = AppCC.instance.myPlayerController.getRoleData().getClientSysSetValue((int)RoleData.ClientSysSetKeyDefine.SHOW_ROLE_TITLE);
            // The title, follow-pet and follow-lingshou checks below follow the same pattern:
            // compare with the stored value, queue the change, write it locally, then send that
            // key's refresh notification.
            setValue = m_view.m_showTitleCheck.isSelected ? 1 : 0;
            if (clientValue != setValue)
            {
                AttrKeyValue tempKv = new AttrKeyValue();
                tempKv.key = (int)RoleData.ClientSysSetKeyDefine.SHOW_ROLE_TITLE;
                tempKv.value = setValue;
                m_msg.vars.Add(tempKv);
                AppCC.instance.myPlayerController.getRoleData().setClientValue(tempKv);

                this.sendNotification("REFRESH_TITLE_VISUAL");
            }

            //是否显示玩家跟随精灵
            clientValue = AppCC.instance.myPlayerController.getRoleData().getClientSysSetValue((int)RoleData.ClientSysSetKeyDefine.SHOW_ROLE_FOLLOW_PET);
            setValue = m_view.m_showFollowPetCheck.isSelected ? 1 : 0;
            if (clientValue != setValue)
            {
                AttrKeyValue tempKv = new AttrKeyValue();
                tempKv.key = (int)RoleData.ClientSysSetKeyDefine.SHOW_ROLE_FOLLOW_PET;
                tempKv.value = setValue;
                m_msg.vars.Add(tempKv);
                AppCC.instance.myPlayerController.getRoleData().setClientValue(tempKv);

                this.sendNotification("REFRESH_FOLLOW_PET_VISUAL");
            }

            //是否显示玩家跟随灵兽
            clientValue = AppCC.instance.myPlayerController.getRoleData().getClientSysSetValue((int)RoleData.ClientSysSetKeyDefine.SHOW_ROLE_FOLLOW_LINGSHOU);
            setValue = m_view.m_showFollowLingShouCheck.isSelected ? 1 : 0;
            if (clientValue != setValue)
            {
                AttrKeyValue tempKv = new AttrKeyValue();
                tempKv.key = (int)RoleData.ClientSysSetKeyDefine.SHOW_ROLE_FOLLOW_LINGSHOU;
                tempKv.value = setValue;
                m_msg.vars.Add(tempKv);
                AppCC.instance.myPlayerController.getRoleData().setClientValue(tempKv);
                this.sendNotification("REFRESH_FOLLOW_LINGSHOU_VISUAL");
            }

            // Nothing is sent when no value has changed.
            if (m_msg.vars.Count > 0)
            {
                // One message carries every changed key. The volume keys reach the role data only
                // through this path, because the display keys were already written locally above.
                ApplicationFacade.getInstance().SendNotification("SET_CLIENT_KV_DO", m_msg);
            }
        }

        /// <summary>
        /// Fills the view from stored data. It is called from doPrepareWindow after reset.
        /// </summary>
        protected void initData()
        {
            m_view.updateSystemSet();
            m_view.setAcountInfo();
            m_view.updateMusicVoluem();
            m_view.updateShows();
        }
        protected override void addEvent()
        {
            // Paired with removeEvent, so the close button notifies this mediator only while the
            // listener is registered.
            m_view.m_btnClose.addListener(this);
        }
        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }


        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // The close button is the only wrapper registered in addEvent, so this is the only
            // click that has an effect.
            if( wrapper.Equals(m_view.m_btnClose) )
            {
                this.hideWindow(false);
            }
        }

        /// <summary>
        /// Left empty because the IUIButtonWrapperEventListener interface requires it; double
        /// clicks do nothing.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
            
        }

        /// <summary>
        /// Left empty as well; press and release events are ignored.
        /// </summary>
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
            
        }
    }
}
