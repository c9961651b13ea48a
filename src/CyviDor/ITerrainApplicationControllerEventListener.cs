/*
 * Declares the callbacks that a terrain controller listener receives. Entering and leaving cities,
 * copies, their parts and scene buildings each carry a SceneChangeType. Clicks cover NPCs, static
 * NPCs, fighters, players, terrain points and the player head title. Updates cover open cities,
 * terrain players, the show bound and NPC location.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public interface ITerrainApplicationControllerEventListener
	{
		
		void onEnterCity(SceneConfigData config, CommonEnumDefine.SceneChangeType changeType);
		
		/// <summary>
		/// Leave callbacks carry the destination as both a SceneConfigData and a CopyConfigData,
		/// next to the config being left.
		/// </summary>
		void onLeaveCity(SceneConfigData config, SceneConfigData configGoto, CopyConfigData copyGoto,
            CommonEnumDefine.SceneChangeType changeType);
		
		void onEnterCopy(CopyConfigData config,bool isInnerCopy, CommonEnumDefine.SceneChangeType changeType);
		
		void onLeaveCopy(CopyConfigData config, SceneConfigData configGoto, CopyConfigData copyGoto,
            bool isInnerCopy, CommonEnumDefine.SceneChangeType changeType);
		
		void onEnterCityPart(int which, ScenePartConfigData part, CommonEnumDefine.SceneChangeType changeType);
		
		void onEnterCopyPart(int which, CopyPartConfigData part, CommonEnumDefine.SceneChangeType changeType);
		
		void onEnterSceneBuilding(BuildingConfigData config, SceneBuildingConfig sceneConfig, 
            CommonEnumDefine.SceneChangeType changeType);
		
		void onLeaveSceneBuilding(BuildingConfigData config, CommonEnumDefine.SceneChangeType changeType);

		void onReturnScene(BaseCopyConfigData config);
		
		void onClickNPC(IPlayer player, bool byDistance = false);

        void onClickStaticNPC(ISceneNPCObject npcObj);
		
		void onClickFighter(IPlayer player);
		
		void onClickPlayer(IPlayer player);
		
		void onClickTerrainAtPoint(Vector2 localPoint);

        void onOpenCitysUpdate(List<int> list);

        void onAddTerrainPlayer(IPlayer player);
        
        void onRemoveTerrainPlayer(IPlayer player);

        void onShowBoundUpdate(Rectangle2 showBound);

        void onNPCLocationComplete();

        void onClickPlayerHeadTitle();
	}
}
