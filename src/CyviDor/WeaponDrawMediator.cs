/*
 * Mediates the full-screen weapon draw window: on prepare it resets the view, requests draw data,
 * and renders an NPC model into the view's avatar. Notifications for draw info, cooldown ticks,
 * cooldown end, item info, reconnect and item awards are acted on only while the window is
 * visible. They refresh button states, the free cooldown text or the draw mode, or save award
 * data. Hiding and destroying both reset the view and release the avatar's render texture, keyed
 * by the same negative id the NPC was given. The close button is the only listener registered.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using com.bridano.v2.item;
namespace CyviDor
{
    class WeaponDrawMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
    {
        WeaponDrawView m_view;
        /// <summary>
        /// Registers under the weapon draw mediator name with the WeaponDrawPF prefab on the
        /// full-screen layer.
        /// </summary>
        public WeaponDrawMediator() : base(WindowMediatorNameDefine.WEAPON_DRAW_MEDIATOR, "WeaponDrawPF",
            CommonEnumDefine.WindowLayerIndex.FullScreen, -1, false, 0, false, true, false)
        {
        }
        /// <summary>
        /// Caches the view component; the later methods all work through m_view.
        /// </summary>
        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<WeaponDrawView>();
        }
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.WEAPON_DRAW_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.WEAPON_DRAW_CD_COUNTDOWN);
            listInnerNotifies.Add(ApplicationNotificationCenter.WEAPON_DRAW_CD_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.ITEM_CHANGE_SHOW_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.WEAPON_DRAW_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.ITEM_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.BACK_ONLINE_NOTI);
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.WEAPON_DRAW_INFO_NOTI))
            {
                // Each branch returns early when the window is hidden, so updates arriving then
                // are not applied to the view.
                if (!isWindowVisibled())
                    return;

                m_view.setBtnState();
                m_view.autoSwitchMode();            
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.WEAPON_DRAW_CD_COUNTDOWN))               //倒计时
            {
                if (!isWindowVisibled())
                    return;

                m_view.setFreeCdTxt();             
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.WEAPON_DRAW_CD_END))            //倒计时结束
            {
                if (!isWindowVisibled())
                    return;
   			
                m_view.setBtnState();        
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.BACK_ONLINE_NOTI))      //重连成功
            {
                if(!isWindowVisibled())
                    return;

                // After a reconnect the draw data is requested again, the same request
                // doPrepareWindow sends.
                initData();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ITEM_INFO_NOTI))
            {
                if (!isWindowVisibled())
                    return;

                m_view.setBtnState();
                m_view.autoSwitchMode();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.WEAPON_DRAW_END))
            {

            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ITEM_CHANGE_SHOW_NOTI))  //获取道具提示
            {
                if (!isWindowVisibled())
                    return;

                MessageAwardDropNoti awardInfo = (MessageAwardDropNoti)notification.Body;
                // Only award notices whose system field is 128 are kept; all others are ignored.
                if(awardInfo.system!=128){
                    return;
                }
                m_view.saveAward(awardInfo);                     

            }
        }
        protected override void doPrepareWindow()
        {
            m_view.reset();

            initData();

            //初始化人物形象
            int npcId = 30034;
            RoleData roleData = new RoleData(RoleData.RoleType.TYPE_NPC, null);
            // The unique id is the negative NPC id, -30034, which is the id the hide and destroy
            // paths pass when releasing the render texture.
            roleData.uniqueID = -npcId;
            roleData.setConfigID(npcId);
            roleData.setNpcID(npcId);
            var npcConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_ROLE, npcId) as RoleConfigData;
            roleData.setConfigData(npcConfigData);
            ApplicationControllerCenter.getInstance().textureRenderApplicationController().trySetRenderTextureByRoleData(roleData, m_view.m_avatar, PlayerBehaviorDefine.IDLE);
            // Turns the model 90 degrees about the vertical axis.
            m_view.m_avatar.setRoleRotation(new Vector3(0, 90, 0));

           
        }
        protected override void doShowWindowInner()
        {
                          
        }
        /// <summary>
        /// 初始化信息
        /// </summary>
        protected void initData()
        {
            // Only sends a notification; no view state changes here.
            this.SendNotification(ApplicationNotificationCenter.GET_WEAPON_DRAW_DO);
        }
        protected override void addEvent()
        {
            m_view.m_btnClose.addListener(this);
        }
        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }
        protected override void doHideWindowInner()
        {
            if(m_view!=null){
                // Skipped when m_view is null, which is the state doDestroyWindowInner leaves
                // behind.
                m_view.reset();
                ///重置avatar 渲染精灵hook
                ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByUID(-30034, m_view.m_avatar, true);

            }
            
        }

        #region IUIButtonWrapperEventListener 接口
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Only the close button is registered, and it hides the window rather than destroying
            // it.
            if (wrapper.Equals(m_view.m_btnClose))
            {
                hideWindow(false);
            }
        }
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            if (m_view != null)
            {
                m_view.reset();
                ///重置avatar 渲染精灵hook，不等待队列
                ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByUID(-30034, m_view.m_avatar, false);

            }
            m_view = null;
        }
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) {
           
        }
        #endregion
    }
}
