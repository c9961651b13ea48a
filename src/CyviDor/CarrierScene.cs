/*
 * Scene behind the boat window. It holds the trigger points and region used to place the player
 * and move between the boat, car and airship spots. It also shows a dummy copy of the local player
 * at m_modelHook wearing a chosen model. Model display is asynchronous: the first request loads a
 * prefab and builds the dummy player, and later requests either swap the model at once when the
 * prefab is cached or load it first. Flags track loads in flight, the latest requested id and a
 * pending hide, so requests made mid-load are applied when it completes. destroyModel clears
 * m_activated so late callbacks do nothing.
 */
using UnityEngine;

namespace CyviDor
{
    //船
    public class CarrierScene : UIWindowScene
    {
        public SceneTriggerPoint m_bornTrigger;
        public SceneTriggerPoint m_bornResetTrigger;
        public SceneTriggerPoint m_moveToBoatTrigger;
        public SceneTriggerPoint m_moveToCarTrigger;
        public SceneTriggerPoint m_moveToAirshipTrigger;
        public SceneTriggerPoint m_moveBackTrigger;
        public SceneRegionData m_sceneRegion;

        public Transform m_born;
        public Transform m_modelHook;

        IPlayer m_modelPlayer;
        bool m_creating;
        bool m_loading;
        /// <summary>
        /// Latest model id requested while a create or load was in flight; 0 means none.
        /// </summary>
        int m_nextModelId;
        GameObject m_asyncLoadDummy;
        /// <summary>
        /// Set when hideModel is called during a create or load, so the model is hidden right after
        /// that completes. A later showModel clears it.
        /// </summary>
        bool m_hideAfterCreate;
        /// <summary>
        /// Set by showModel and cleared by destroyModel. Load callbacks check it so that a
        /// completion after the window closed builds or shows nothing.
        /// </summary>
        bool m_activated;

        protected override void onAwakeInner()
        {
            base.onAwakeInner();

            TriggerManager.instance.clearTriggerControlProps(m_bornTrigger);
            TriggerManager.instance.clearTriggerControlProps(m_bornResetTrigger);
            TriggerManager.instance.clearTriggerControlProps(m_moveToBoatTrigger);
            TriggerManager.instance.clearTriggerControlProps(m_moveToCarTrigger);
            TriggerManager.instance.clearTriggerControlProps(m_moveToAirshipTrigger);
            TriggerManager.instance.clearTriggerControlProps(m_moveBackTrigger);
        }

        public void setAsyncLoadDummy(GameObject go)
        {
            m_asyncLoadDummy = go;
        }

        public void showAsyncLoadDummy()
        {
            if (m_asyncLoadDummy != null)
            {
                m_asyncLoadDummy.SetActive(true);
            }
        }

        public void hideAsyncLoadDummy()
        {
            if (m_asyncLoadDummy != null)
            {
                m_asyncLoadDummy.SetActive(false);
            }
        }

        /// <summary>
        /// During a create or load the id is only queued, with the latest request winning, and any
        /// pending hide is cancelled. Otherwise the dummy player is created on first use, an
        /// already cached prefab is swapped in at once, and an uncached one is loaded first while
        /// the loading sprite shows.
        /// </summary>
        public void showModel(int modelId)
        {
            m_activated = true;
            if (m_creating || m_loading)
            {
                m_hideAfterCreate = false;
                m_nextModelId = modelId;
                return;
            }

            // No request is pending once one starts directly.
            m_nextModelId = 0;
            if (m_modelPlayer == null)
            {
                m_creating = true;

                showAsyncLoadDummy();

                string url = ResourcePath.getModelPath(modelId);

                (ApplicationControllerCenter.instance as ApplicationControllerCenter).dynamicLoadApplicationcontroller().startLoadPrefabAsync(LoadApplicationController.LoadAssetType.GameObject, url, modelId, onCreateLoadComplete);
            }
            else if ((ApplicationControllerCenter.instance as ApplicationControllerCenter).playerApplicationController().containsModelPrefab(modelId))
            {              
                changeModel(modelId);
            }
            else
            {
                m_loading = true;

                showAsyncLoadDummy();

                string url = ResourcePath.getModelPath(modelId);

                (ApplicationControllerCenter.instance as ApplicationControllerCenter).dynamicLoadApplicationcontroller().startLoadPrefabAsync(LoadApplicationController.LoadAssetType.GameObject, url, modelId, onLoadComplete);
            }
        }

        /// <summary>
        /// Builds the dummy player once the first prefab loads. It copies config, name, avatars and
        /// weapon from the local player's role data, and uses the negated local UID as its id.
        /// </summary>
        protected void onCreateLoadComplete(string url, object param, object prefab)
        {
            // If destroyModel ran during the load, only the busy flag is cleared and no player is
            // built.
            if (!m_activated)
            {
                m_creating = false;
                return;
            }
            RoleData data = (ApplicationControllerCenter.instance as ApplicationControllerCenter).myPlayerApplicationController().getRoleData();

            RoleData playerRoleData = new RoleData(RoleData.RoleType.TYPE_DUMMY, null);
            playerRoleData.uniqueID = -GameCommonInfo.MY_UID;
            playerRoleData.groupID = 1;
            playerRoleData.subGroupID = -1;
            playerRoleData.setConfigID(data.getConfigID());
            playerRoleData.setSubType(CopyItemConfig.ItemSubType.SubType_Player_Prefer);
            playerRoleData.setConfigData(data.getRoleConfig());
            playerRoleData.setNpcID(0);
            playerRoleData.setName(data.getName());
            playerRoleData.setAvatarList(data.getAvatarList());
            playerRoleData.weaponid = data.weaponid;

            int modelId = (int)param;
            // A newer request queued during the load wins. Requesting 101 and then 102 before the
            // load completes builds the player with 102.
            if (m_nextModelId > 0)
            {
                modelId = m_nextModelId;
            }
            m_nextModelId = 0;

            m_modelPlayer = new SPlayer(playerRoleData, GameCommonInfo.SCENE_TYPE_CONYERT, 0, null, null, true, modelId);
            m_modelPlayer.asDummy(true);
            m_modelPlayer.setIgnoreDistance(true);

            m_modelPlayer.playBehavior(PlayerBehaviorDefine.IDLE, true);
            m_modelPlayer.setPosition3Directly(m_modelHook.position, 0, true);
            m_modelPlayer.turnRealDirectionByRotation(m_modelHook.eulerAngles);

            m_creating = false;
            hideAsyncLoadDummy();

            // Applies a hide that was requested during the create.
            if (m_hideAfterCreate)
            {
                m_hideAfterCreate = false;
                hideModel();
            }
        }

        /// <summary>
        /// Registers the loaded prefab with the player controller under the local player's config
        /// id before anything else, even when the scene has been deactivated.
        /// </summary>
        protected void onLoadComplete(string url, object param, object prefab)
        {          
            (ApplicationControllerCenter.instance as ApplicationControllerCenter).playerApplicationController()
                        .addModelPrefab((int)param, (ApplicationControllerCenter.instance as ApplicationControllerCenter).myPlayerApplicationController().getRoleData().getConfigID(), prefab as Object, CacheManager.CacheLevel.Host);

            m_loading = false;
            if (!m_activated)
            {
                return;
            }
            // A request queued during this load, with another id, is started once this one is shown.
            changeModel((int)param);
            if (m_nextModelId > 0)
            {
                showModel(m_nextModelId);
            }
            // If showModel above began another load, the pending hide waits for that load to
            // finish instead.
            if (m_hideAfterCreate && !m_loading)
            {
                m_hideAfterCreate = false;
                hideModel();
            }
        }

        protected void changeModel(int modelId)
        {
            m_modelPlayer.show();
            m_modelPlayer.ChangeOtherModel(modelId, false, null);
            m_modelPlayer.turnRealDirectionByRotation(m_modelHook.eulerAngles);

            // The loading sprite is hidden only when no other id is waiting. If a different id is
            // queued, the sprite stays up until that one is shown.
            if (m_nextModelId == 0 || m_nextModelId == modelId)
            {
                m_nextModelId = 0;
                hideAsyncLoadDummy();
            }
        }

        public void hideModel()
        {
            // During the first create there is no player to hide yet, so the hide is deferred to
            // onCreateLoadComplete.
            if (m_creating)
            {
                m_hideAfterCreate = true;
                return;
            }

            // During a swap load the current model is hidden now. The flag also hides it again
            // after the new model is applied, since changeModel calls show.
            if (m_loading)
            {
                m_hideAfterCreate = true;
            }

            if (m_modelPlayer != null)
            {
                m_modelPlayer.hide();
            }
        }

        public void destroyModel()
        {
            // Marks the scene inactive so in-flight load callbacks stop, then hands the dummy
            // player back to the player controller to destroy. A later showModel creates a new
            // one.
            m_activated = false;
            m_hideAfterCreate = false;
            if (m_modelPlayer != null)
            {
                (ApplicationControllerCenter.instance as ApplicationControllerCenter).playerApplicationController().destroyPlayer(m_modelPlayer, false);
                m_modelPlayer = null;
            }
        }
    }
}
