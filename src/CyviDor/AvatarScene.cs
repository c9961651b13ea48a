/*
 * Holds the avatar scene's trigger points, region data and spawn transform. On awake, after the
 * base class runs, TriggerManager clears the control properties of each of the six trigger points.
 * m_sceneRegion and m_born are not touched here.
 */
using UnityEngine;

namespace CyviDor
{
    public class AvatarScene : UIWindowScene
    {
        public SceneTriggerPoint m_bornTrigger;
        public SceneTriggerPoint m_FashionMallTrigger;
        public SceneTriggerPoint m_MyFashionTrigger;
        public SceneTriggerPoint m_FashionBackMallTrigger;
        public SceneTriggerPoint m_MyFashionBackTrigger;
        public SceneTriggerPoint m_MyTitleTrigger;
        public SceneRegionData m_sceneRegion;
        public Transform m_born;

        protected override void onAwakeInner()
        {
            base.onAwakeInner();
            TriggerManager.instance.clearTriggerControlProps(m_bornTrigger);
            TriggerManager.instance.clearTriggerControlProps(m_FashionMallTrigger);
            TriggerManager.instance.clearTriggerControlProps(m_MyFashionTrigger);
            TriggerManager.instance.clearTriggerControlProps(m_FashionBackMallTrigger);
            TriggerManager.instance.clearTriggerControlProps(m_MyFashionBackTrigger);
            TriggerManager.instance.clearTriggerControlProps(m_MyTitleTrigger);
        }
    }
}
