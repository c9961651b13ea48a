using UnityEngine;

namespace CyviDor
{
    public class ExpeditionBuildingConfigPair : MonoBehaviour
    {
        /// <summary>
        /// The same building as it appears in the scene and in battle.
        /// </summary>
        public ExpeditionBuildingConfig sceneBuilding;
        public ExpeditionBuildingConfig battleBuilding;
    }
}
