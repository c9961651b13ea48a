/*
 * Scene for the weapon windows: it holds the main weapon UI, the buff model wrappers, the effect
 * objects and the scene triggers. On awake, the background and the upgrade NPC start hidden and
 * each listed trigger has its control props cleared. Two helpers place the NPC at one of two
 * anchor transforms, and dispose releases the main UI and every buff wrapper.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    public class WeaponScene : UIWindowScene
    {
		public SceneTriggerPoint m_EnhanceSureBtnTrigger;//开火之力界面上点击确认按钮装置的触发器
		public SceneTriggerPoint m_AdvanceSureBtnTrigger;//崔化战灵界面上点击确认按钮装置的触发器
        public Transform m_born;
        public SceneRegionData m_sceneRegion;
        public SceneTriggerPoint m_bornTrigger;

		public WeaponModelMainWrapper mainWeaponUI;
		public List<WeaponModelBuffWrapper> buffs = new List<WeaponModelBuffWrapper>();
		public GameObject buffContainer;
		public BoxCollider buffModelLineRoute;

		public GameObject upNpc;
		public SceneEffectObject upSuccessEffect1;
		public SceneEffectObject upSuccessEffect2;
		public SceneEffectObject upSuccessEffect3;
		public SceneEffectObject jinjieSmallEffect;
		public SceneEffectObject jinjieBigEffect;
		public Transform enhanceLoc;
		public Transform advanceLoc;

		public GameObject background;

		public Transform bottleLoc;
		public Transform weaponLoc;
		public Transform bottleTopLoc;

		public SceneTriggerPoint detailsBornTrigger;
		public SceneTriggerPoint buffBornTrigger;
		public SceneTriggerPoint buffLeaveTrigger;
		public SceneTriggerPoint changeBornTrigger;
		public SceneTriggerPoint upBornTrigger;
		public SceneTriggerPoint enhanceBornTrigger;
		public SceneTriggerPoint enhanceLeaveTrigger;
		public SceneTriggerPoint advanceBornTrigger;
		public SceneTriggerPoint advanceLeaveTrigger;
		public SceneTriggerPoint gotoEnhanceTrigger;
		public SceneTriggerPoint gotoAdvanceTrigger;


		/// <summary>
		/// The base awake runs first, then the background and the NPC start hidden until the scene
		/// shows them.
		/// </summary>
		protected override void onAwakeInner() {
			base.onAwakeInner();
			background.SetActive(false);
			upNpc.SetActive(false);

			// Clears the control props of all fourteen triggers declared above, including the born
			// trigger and the two confirm-button triggers.
			TriggerManager.instance.clearTriggerControlProps(m_bornTrigger);
			TriggerManager.instance.clearTriggerControlProps(m_EnhanceSureBtnTrigger);
			TriggerManager.instance.clearTriggerControlProps(m_AdvanceSureBtnTrigger);
			TriggerManager.instance.clearTriggerControlProps(detailsBornTrigger);
			TriggerManager.instance.clearTriggerControlProps(buffBornTrigger);
			TriggerManager.instance.clearTriggerControlProps(buffLeaveTrigger);
			TriggerManager.instance.clearTriggerControlProps(changeBornTrigger);
			TriggerManager.instance.clearTriggerControlProps(upBornTrigger);
			TriggerManager.instance.clearTriggerControlProps(enhanceBornTrigger);
			TriggerManager.instance.clearTriggerControlProps(enhanceLeaveTrigger);
			TriggerManager.instance.clearTriggerControlProps(advanceBornTrigger);
			TriggerManager.instance.clearTriggerControlProps(advanceLeaveTrigger);
			TriggerManager.instance.clearTriggerControlProps(gotoEnhanceTrigger);
			TriggerManager.instance.clearTriggerControlProps(gotoAdvanceTrigger);
		}

		/// <summary>
		/// Moves upNpc to enhanceLoc's world position with its local rotation, and does nothing
		/// when either one is unassigned.
		/// </summary>
		public void moveUpNPCToAdvance() {
			if (upNpc == null) {
				return;
			}

			if (enhanceLoc == null) {
				return;
			}

			upNpc.transform.position = enhanceLoc.position;
			upNpc.transform.localRotation = enhanceLoc.localRotation;
		}

		/// <summary>
		/// Moves upNpc to advanceLoc's world position with its local rotation, and does nothing
		/// when either one is unassigned.
		/// </summary>
		public void moveUpNPCToEnhance() {
			if (upNpc == null) {
				return;
			}
			
			if (advanceLoc == null) {
				return;
			}
			
			upNpc.transform.position = advanceLoc.position;
			upNpc.transform.localRotation = advanceLoc.localRotation;
		}
        
        /// <summary>
        /// The base dispose runs before this scene's own wrappers are released and their references
        /// set to null.
        /// </summary>
        public override void dispose(bool destroy) {
            base.dispose(destroy);
			UIWrapperHelper.instance.dispose(mainWeaponUI , false , destroy , true);
			mainWeaponUI = null;
			UIWrapperHelper.instance.dispose<WeaponModelBuffWrapper>(buffs , false , destroy , true);
			buffs = null;
		}
    }
}
