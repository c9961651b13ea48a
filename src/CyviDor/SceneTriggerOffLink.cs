/*
 * Links two action trigger points through an OffMeshLink of a configured type. Awake, which also
 * runs in edit mode, makes sure the link component exists, using an assigned or attached one
 * before adding a new one.
 */
using UnityEngine;

namespace CyviDor
{
    [ExecuteInEditMode]
    public class SceneTriggerOffLink : MonoBehaviour
    {
        public SceneConfigEnums.OffLinkType offlinkType;

        public SceneActionTriggerPoint startTriggerPoint;

        public SceneActionTriggerPoint endTriggerPoint;

        public OffMeshLink offlink;        

        void Awake()
        {
            if(offlink==null)
            {
                offlink = gameObject.GetComponent<OffMeshLink>();
            }

            if (offlink == null)
            {
                offlink = gameObject.AddComponent<OffMeshLink>();
            }
        }
    }
}
