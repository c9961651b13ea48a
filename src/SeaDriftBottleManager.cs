/*
 * Keeps a per-scene random pick of drift bottle NPCs, meaning those of NPC type 115 configured for
 * the scene. On a scene's first visit initBottles draws up to total without repeats and caches the
 * pick; on later visits it re-adds the cached NPCs. removeBottleNpc drops one from the cache, and
 * reset clears all, forcing a new draw. updateBottlesState sets the shared BottleEnabled flag from
 * the day limit.
 */
using System;
using System.Collections.Generic;

public class SeaDriftBottleManager
{
	/// <summary>
	/// True while the day limit has uses left; also passed to setDistanceViewerEnabled with id 1.
	/// </summary>
	public static bool BottleEnabled;

	private Dictionary<int, List<CyviDor.NPCConfigData>> m_npcConfigMap;

	public SeaDriftBottleManager()
	{
		this.m_npcConfigMap = new Dictionary<int, List<CyviDor.NPCConfigData>>();
	}

	public void initBottles(int sceneId, int total)
	{
		this.updateBottlesState();

		if (this.m_npcConfigMap.ContainsKey(sceneId))
		{
			List<CyviDor.NPCConfigData> configs = this.m_npcConfigMap[sceneId];
			if (configs.Count > 0)
			{
				int configCount = configs.Count;
				int i = 0;
				while (i < configCount)
				{
					this.addBottleNPC(configs[i]);
					i++;
				}
			}
		}
		else
		{
			// With total 0 or less nothing is cached, so a later call for this scene draws again.
			if (total <= 0)
			{
				return;
			}
			List<CyviDor.NPCConfigData> selectedList = new List<CyviDor.NPCConfigData>();
			List<CyviDor.NPCConfigData> totalList = new List<CyviDor.NPCConfigData>();
			// The empty list is cached before the draw, and picks are added to this same list.
			this.m_npcConfigMap.Add(sceneId, selectedList);
			CyviDor.NPCConfigData configData = null;
			Dictionary<int, CyviDor.BaseConfigData> dataArray = CyviDor.ConfigDataManagerCenter.getInstance().getDataArray(8);
			foreach (int key in dataArray.Keys)
			{
				configData = (dataArray[key] as CyviDor.NPCConfigData);
				if (configData == null)
				{
					continue;
				}
				if (configData.getType() != 115)
				{
					continue;
				}
				if (configData.getSceneId() != sceneId)
				{
					continue;
				}
				totalList.Add(configData);
			}
			// Stops at total or when candidates run out: total 3 with two candidates adds both,
			// then randomBottleNPC returns false.
			while (selectedList.Count < total)
			{
				if (!this.randomBottleNPC(totalList, selectedList))
				{
					break;
				}
			}
		}
	}

	public void updateBottlesState()
	{
		CyviDor.LimitInfo dayLimitInfo = CyviDor.AppCC.instance.myPlayerController.getDayLimitInfo(0x2B);
		// Remaining uses; for example, 5 total and 5 done give 0, which disables bottles.
		int currentCount = dayLimitInfo.totleCount - dayLimitInfo.doneCount;
		BottleEnabled = (currentCount > 0);
		DistanceViewerManagerCenter.instance.setDistanceViewerEnabled(1, BottleEnabled);
	}

	protected bool randomBottleNPC(List<CyviDor.NPCConfigData> totalConfigList, List<CyviDor.NPCConfigData> selectedConfigList)
	{
		if (totalConfigList.Count <= 0)
		{
			return false;
		}
		int index = CyviDor.UtilityFunction.rangeInt(0, totalConfigList.Count - 1);
		CyviDor.NPCConfigData config = totalConfigList[index];
		// Removing the pick from the candidate list prevents choosing the same NPC twice.
		totalConfigList.RemoveAt(index);
		selectedConfigList.Add(config);
		CyviDor.AddNPCVO vo = new CyviDor.AddNPCVO();
		vo.npcId = config.getId();
		vo.position = new UnityEngine.Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
		vo.sceneId = config.getSceneId();
		CyviDor.ApplicationFacade.getInstance().SendNotification("SCENE_ADD_NPC", vo);
		return true;
	}

	protected void addBottleNPC(CyviDor.NPCConfigData npcConfig)
	{
		CyviDor.AddNPCVO vo = new CyviDor.AddNPCVO();
		vo.npcId = npcConfig.getId();
		vo.position = new UnityEngine.Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
		vo.sceneId = npcConfig.getSceneId();
		CyviDor.ApplicationFacade.getInstance().SendNotification("SCENE_ADD_NPC", vo);
	}

	public void removeBottleNpc(int sceneId, int npcId)
	{
		if (!this.m_npcConfigMap.ContainsKey(sceneId))
		{
			return;
		}
		List<CyviDor.NPCConfigData> npcs = this.m_npcConfigMap[sceneId];
		if (npcs.Count > 0)
		{
			int npcCount = npcs.Count;
			int i = 0;
			while (i < npcCount)
			{
				if (npcs[i].getId() == npcId)
				{
					// Only the first match is removed, and that NPC is then not re-added on the
					// next visit.
					npcs.RemoveAt(i);
					break;
				}
				i++;
			}
		}
	}

	public void reset()
	{
		this.m_npcConfigMap.Clear();
	}
}
