/*
 * A scene component that holds the inspector-set trigger points, draw effects and box NPCs the pet
 * draw mediator plays through, and resets or releases them on the object's lifecycle events.
 */
using UnityEngine;

namespace CyviDor
{
    public class NPetGambleScene : UIWindowScene
    {
        public SceneTriggerPoint m_bornTrigger;
        public Transform m_born;

        public SceneEffectObject m_effect1;//普通召唤神宠
        public SceneEffectObject m_effect2;//高级召唤神宠

        public SceneEffectObject m_effectSmall1;
        public SceneEffectObject m_effectSmall2;

        /// <summary>
        /// Common and advanced chains each have start, end and callback triggers, while the auto
        /// chain has only a call and a callback trigger.
        /// </summary>
        public SceneTriggerPoint nPetCommonCallStartTrigger;
        public SceneTriggerPoint nPetCommonCallEndTrigger;
        public SceneTriggerPoint nPetCommonCallBackTrigger;

        public SceneTriggerPoint nPetAdvCallStartTrigger;
        public SceneTriggerPoint nPetAdvCallEndTrigger;
        public SceneTriggerPoint nPetAdvCallBackTrigger;

        public SceneTriggerPoint nPetAutoCallTrigger;
        public SceneTriggerPoint nPetAutoCallBackTrigger;

        public SceneNPCObject boxRed;
        public SceneNPCObject boxBlue;

        protected override void onAwakeInner()
        {
            base.onAwakeInner();
            // Clears control properties on the born trigger and all eight draw triggers when the
            // object wakes, before any chain can start them.
            TriggerManager.instance.clearTriggerControlProps(m_bornTrigger);
            TriggerManager.instance.clearTriggerControlProps(nPetCommonCallStartTrigger);
            TriggerManager.instance.clearTriggerControlProps(nPetCommonCallEndTrigger);
            TriggerManager.instance.clearTriggerControlProps(nPetCommonCallBackTrigger);
            TriggerManager.instance.clearTriggerControlProps(nPetAdvCallStartTrigger);
            TriggerManager.instance.clearTriggerControlProps(nPetAdvCallEndTrigger);
            TriggerManager.instance.clearTriggerControlProps(nPetAdvCallBackTrigger);
            TriggerManager.instance.clearTriggerControlProps(nPetAutoCallTrigger);
            TriggerManager.instance.clearTriggerControlProps(nPetAutoCallBackTrigger);
        }

        void OnDisable()
        {
            // OnDisable runs when the mediator deactivates the scene object on hide, so the box
            // effect resources are released each time the window closes.
            if (boxRed != null)
            {
                boxRed.releaseEffectResource();
            }
            if (boxBlue != null)
            {
                boxBlue.releaseEffectResource();
            }
        }
    }
}
