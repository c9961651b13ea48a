/*
 * Drives a popup map window. Each time the window is shown it looks up the current scene's config,
 * gives the scene's resource id to the view, places the local player's marker and refreshes the
 * magic-box markers. While the window exists it handles player-move and magic-box notifications,
 * which are forwarded to the view only while the window is visible. The close button hides the
 * window.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using PureMVC.Interfaces;

    public class NewMapMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private NewMapView m_view;
        private SceneConfigData m_curSceneConfig;
        /// <summary>
        /// Heading for the player marker. Only z is set, from the horizontal angle of the last move
        /// direction. It is kept between notifications so that initData can reuse the last known
        /// heading when the window reopens.
        /// </summary>
        private Vector3 m_rotation;

        public NewMapMediator()
            : base("NEW_MAP_MEDIATOR", "StMapPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null, 0, 0, false, false, true, false, false)
        {
            this.m_rotation = new Vector3();
        }

        protected override void doInitUIs(GameObject view)
        {
            // Every other method dereferences m_view, so the window prefab's root must carry a
            // NewMapView component.
            this.m_view = view.GetComponent<NewMapView>();
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("MY_PLAYER_MOVE"))
            {
                PositionNotiVO body = (PositionNotiVO) notification.Body;
                // The rotation is updated before the visibility check, so the heading stays
                // current even while the window is hidden.
                this.m_rotation = Vector3.zero;
                this.m_rotation.z = UtilityFunction.getHorizonAngle(body.direction);
                // Hidden windows skip the view update; initData redraws everything on the next
                // show.
                if (!base.isWindowVisibled())
                {
                    return;
                }
                if (this.m_view == null)
                {
                    return;
                }
                this.m_view.updateMyPlayerMapPostion(body.position, this.m_rotation);
            }
            else if (notification.Name.Equals("MAGIC_BOX_LIST_NOTI") || (notification.Name.Equals("OPEN_MAGIC_BOX_END")))
            {
                if (!base.isWindowVisibled())
                {
                    return;
                }
                this.setMagicBoxList();
            }
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            // These names must match the strings tested in handleNotificationInner, or those
            // branches never run.
            listInnerNotifies.Add("MY_PLAYER_MOVE");
            listInnerNotifies.Add("MAGIC_BOX_LIST_NOTI");
            listInnerNotifies.Add("OPEN_MAGIC_BOX_END");
        }

        protected override void doShowWindowInner()
        {
            this.initData();
        }

        protected void initData()
        {
            // Hides all pooled markers first, so that nothing from a previous scene stays visible
            // once setMapData reuses the pools.
            this.m_view.reset();
            int currentScene = AppCC.instance.myPlayerApplicationController().getRoleData().getCurrentScene();
            // The map is keyed by the scene config's resID, not by the scene id. If the scene has
            // no SceneConfigData entry, the next line dereferences null.
            this.m_curSceneConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigDataType.SceneConfigData, currentScene) as SceneConfigData;
            int mapType = this.m_curSceneConfig.getSceneType();
            int resID = this.m_curSceneConfig.resID();
            this.m_view.setMapData(resID);
            IPlayer player = AppCC.instance.myPlayerApplicationController().getPlayer();
            Vector3 position3 = player.getPosition3();
            Vector3 direction = player.getDirection();
            // The view uses the position's x and z as map coordinates.
            this.m_view.updateMyPlayerMapPostion(position3, this.m_rotation);
            // Runs after setMapData, because that call builds the box markers whose visibility is
            // set here.
            this.setMagicBoxList();
        }

        private void setMagicBoxList()
        {
            this.m_view.setMagicBoxListState();
        }

        protected override void addEvent()
        {
            this.m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            this.m_view.m_btnClose.removeListener(this);
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            // Cleared after the base teardown, so the event and notification paths see no stale
            // view.
            this.m_view = null;
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Only the close button is handled here; the view listens to its own NPC and
            // back-to-city buttons.
            if (this.m_view.m_btnClose.Equals(wrapper))
            {
                base.hideWindow(false);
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
