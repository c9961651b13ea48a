/*
 * Scene part data for a stage. It holds trigger points for the entry, opening and boss-death
 * showtimes, plus lists of paired scene and battle buildings and pass configs. It has no logic;
 * other code reads these references.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class DoctorXSceneConfig : ScenePartConfigData
	{
        public SceneObjectTriggerPoint initShowTime = null;     // 进场剧情
        public SceneObjectTriggerPoint firstShowTimeSecondary = null;
        public SceneObjectTriggerPoint firstShowTimeMain = null;     // 前言剧情
        public SceneObjectTriggerPoint bossDie = null;

        public List<ExpeditionBuildingConfigPair> buildingConfigPair = new List<ExpeditionBuildingConfigPair>();
        public List<ExpeditionPassConfig> passConfig = new List<ExpeditionPassConfig>();
    }
}
