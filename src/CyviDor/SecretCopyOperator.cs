/*
 * Draws scene IDs and scene part indices at random without repeats. The scene ID pool is filled,
 * only when empty, from config entries whose open level the player's level meets. Each draw
 * removes the chosen ID, so every eligible scene comes up once before the pool refills. Part
 * indices are pooled per scene by initCurrentSceneConfig and drawn the same way, but they are not
 * refilled once used up.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class SecretCopyOperator
	{
		private SceneConfig m_currentSceneConfig;
		public int currentSceneID = -1;
		public int currentScenePartIndex = -1;

		private List<int> m_scenePartIndexList = new List<int>();
		private List<int> m_sceneIDList = new List<int>();

		/// <summary>
		/// Because the pool is refilled only when empty, scenes that open after a level-up appear
		/// only after the pool drains or resetData runs. Returns -1 when no scene meets the
		/// player's level.
		/// </summary>
		public int generateCurrentSceneID()
		{
			if (m_sceneIDList.Count == 0)
			{
				int selfLevel = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getLevel();
				Dictionary<int, BaseConfigData> dic = ConfigDataManagerCenter.getInstance().getDataArray(130);
				foreach (BaseConfigData data in dic.Values)
				{
					SecretCopyBagConfigData bagData = data as SecretCopyBagConfigData;
					if (selfLevel >= bagData.getOpenLevel())
					{
						m_sceneIDList.Add(bagData.getSceneID());
					}
				}
			}
			
			if (m_sceneIDList.Count == 0)
			{
				if (DebugInfo.DEBUG)
				{
					UnityEngine.Debug.LogError("can use secret copy is zero!");
				}
				return -1;	
			}
			// Example: if index 1 is picked from [5, 8, 9], 8 is returned and the pool becomes [5,
			// 9].
			int index = UtilityFunction.rangeInt(0, m_sceneIDList.Count - 1);
			currentSceneID = m_sceneIDList[index];
			m_sceneIDList.RemoveAt(index);
			return currentSceneID;
		}

		/// <summary>
		/// Returns -1 once every part has been drawn, leaving currentScenePartIndex at its last
		/// value.
		/// </summary>
		public int generateCurrentScenePartIndex()
		{
			if (m_scenePartIndexList.Count == 0)
			{
				return -1;
			}
			int index = UtilityFunction.rangeInt(0, m_scenePartIndexList.Count - 1);
			currentScenePartIndex = m_scenePartIndexList[index];
			m_scenePartIndexList.RemoveAt(index);
			return currentScenePartIndex;
		}

		/// <summary>
		/// Rebuilds the part pool as 0 to partConfigs.Count - 1; for example, four parts give [0,
		/// 1, 2, 3].
		/// </summary>
		public void initCurrentSceneConfig(SceneConfig config)
		{
			m_currentSceneConfig = config;
			m_scenePartIndexList.Clear();
			for (int i = 0, len = config.partConfigs.Count; i < len; i++)
			{
				m_scenePartIndexList.Add(i);
			}
		}

		public void gotoCurrentScenePart()
		{
			// The terrain controller receives the index plus one, so part 0 is passed as 1.
			ApplicationControllerCenter.getInstance().terrainApplicationController().gotoCurrentPart(currentScenePartIndex + 1, true, true);
		}

		/// <summary>
		/// The part pool is left alone here; initCurrentSceneConfig rebuilds it for the next scene.
		/// </summary>
		public void resetData()
		{
			currentSceneID = -1;
			currentScenePartIndex = -1;
			m_sceneIDList.Clear();
		}
	}
}
