/*
 * Keeps a list of terrain item processors and forwards scene, building, part and character calls
 * to whichever one is current. The list holds one default processor created at construction, plus
 * any processors created for sub-scenes. processEnterSubCopy selects or creates a processor by
 * sub-scene ID. processLeaveScene tears down every non-default processor and switches back to the
 * default. Most queries and additions go only to the current processor, but removal by ID is sent
 * to every processor, and the inner-copy flag is passed into each processor's leave-scene call.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.character;

namespace CyviDor
{
	public class STerrainItemProcessorContainer
	{
		//可以拥有多level场景的processor
		protected List<STerrainItemProcessor> m_processorList; 
		//当前使用中的
		protected STerrainItemProcessor m_currentProcessor; 
		/// <summary>
		/// Created once in the constructor and never replaced; current falls back to it for a
		/// sub-scene ID of -1 and whenever a scene is left.
		/// </summary>
		protected STerrainItemProcessor m_defaultProcessor;

		/// <summary>
		/// Set by set2InnerCopyState, cleared by cancelInnerCopyState, and handed to each
		/// processor's processLeaveScene.
		/// </summary>
		protected bool m_innerCopyState;
		/// <summary>
		/// Always reset together with m_innerCopyState in cancelInnerCopyState.
		/// </summary>
		protected bool m_isBack;


		/// <summary>
		/// Creates, registers and selects the default processor in that order, so
		/// m_currentProcessor is non-null before any forwarding method runs.
		/// </summary>
		public STerrainItemProcessorContainer()
		{
			m_innerCopyState = false;
			m_isBack = false;
			m_defaultProcessor = createTerrainItemProcessor();
			
			m_processorList = new List<STerrainItemProcessor>();

			m_processorList.Add(m_defaultProcessor);

			set2DefaultTerrainItemProcessor();
		}

		public int getCopyPartIDByCopyID(int copyID)
		{
			if(m_innerCopyState)
			{
				foreach(STerrainItemProcessor terrainItemProcessor in m_processorList)
				{
					if(terrainItemProcessor.getCurrentCopyConfigID() == copyID)
					{
						return 1;
					}
				}
				return 1;
			}

			return 1;

		}

		/// <summary>
		/// isBack defaults to false, so calling without an argument also clears a back flag set
		/// earlier.
		/// </summary>
		public void set2InnerCopyState(bool isBack = false)
		{
			m_innerCopyState = true;
			m_isBack = isBack;
		}

		public void cancelInnerCopyState()
		{
			m_innerCopyState = false;
			m_isBack = false;
		}

		public bool isBack()
		{
			return m_isBack;
		}

		public bool isInnerCopyState()
		{
			return m_innerCopyState;
		}

        /// <summary>
        /// Goes to whichever processor is current, so an earlier processEnterSubCopy decides who
        /// receives the scene; the third argument is always false here.
        /// </summary>
        public void processEnterScene(BaseCopyConfigData config, SceneConfig sceneConfig)
        {
            m_currentProcessor.processEnterScene(config, sceneConfig, false);
        }

        public void processEnterSubCopy(BaseCopyConfigData config, SceneConfig sceneConfig)
        {
            // A null sceneConfig returns without changing the current processor.
            if (sceneConfig == null) return;

            if (sceneConfig.subSceneId == -1)
            {
                // The default becomes current, but its processEnterSubCopy is not called on this
                // path.
                set2DefaultTerrainItemProcessor();
            }
            else
            {
                STerrainItemProcessor singleProcessor = null;

                if (m_processorList.Count > 0)
                {
                    // No break, so if several processors report the same sub-scene ID the last one
                    // wins; e.g. list [default, A reporting 3] with subSceneId 3 selects A, while
                    // subSceneId 5 finds nothing.
                    for (int i = 0; i < m_processorList.Count; i++)
                    {
                        if (m_processorList[i].getCurrentSubSceneID() == sceneConfig.subSceneId)
                        {
                            singleProcessor = m_processorList[i];
                        }
                    }
                }

                if (singleProcessor == null)
                {
                    // No match: a fresh processor is appended and made current, where a later
                    // search for the same sub-scene ID can find it.
                    m_currentProcessor = createTerrainItemProcessor();
                    m_processorList.Add(m_currentProcessor);
                }
                else
                {
                    m_currentProcessor = singleProcessor;
                }

                m_currentProcessor.processEnterSubCopy(config, sceneConfig);
            }
        }

        public void processEnterBuilding(SceneBuildingConfig config)
        {
            m_currentProcessor.processEnterBuilding(config);
        }

        public void processLeaveBuilding(int type)
        {
            m_currentProcessor.processLeaveBuilding(type);
        }

        /// <summary>
        /// Calls processLeaveScene on every non-default processor and drops them from the list,
        /// then makes the default current and calls processLeaveScene on it last.
        /// </summary>
        public void processLeaveScene(BaseCopyConfigData config)
        {
            //帮front处理掉剩余的STerrainItemProcessor
            if (m_processorList.Count > 0)
            {
                // Removals are collected and applied after the loop because removing inside the
                // index loop would shift entries and the cached listSize would run past the end.
                List<STerrainItemProcessor> removeList = null;

                int i = 0;
                int listSize = m_processorList.Count;

                for (i = 0; i < listSize; i++)
                {
                    // Matched with Equals so the default survives every scene exit and stays at
                    // index 0.
                    if (m_processorList[i].Equals(m_defaultProcessor))
                    {
                        continue;
                    }
                    else
                    {
                        m_processorList[i].processLeaveScene(config, isInnerCopyState());

                        if (removeList == null)
                        {
                            removeList = new List<STerrainItemProcessor>();
                        }
                        removeList.Add(m_processorList[i]);
                    }
                }

                if (removeList != null && removeList.Count > 0)
                {
                    listSize = removeList.Count;
                    for (i = 0; i < listSize; i++)
                    {
                        m_processorList.Remove(removeList[i]);
                    }
                    removeList.Clear();
                }
            }

            set2DefaultTerrainItemProcessor();
            m_currentProcessor.processLeaveScene(config, isInnerCopyState());
        }

		public void tryProcessLeaveScene()
		{
		}

		//part内进入
		public void processEnterCopyPart(int which, CopyPartConfigData part, bool directly =false)
		{
			m_currentProcessor.processEnterCopyPart(which, part, directly);
		}

		//part内切换场景
		public void processEnterCityPart(ScenePartConfigData part, bool directly = false)
		{
			m_currentProcessor.processEnterCityPart(part, directly);
		}

		public void processMove2CopyPart(CopyPartConfigData part, bool directly = false)
		{
		}

		public void removeAllItems()
		{
		}

		public void removeAllDeadMonsters()
		{
        }

		public void removeMonsterByID(int id)
		{
			int i = 0;
			int listSize = m_processorList.Count;
			
			for(i = 0; i < listSize; i++)
			{
				// Sent to every processor, not only the current one, so a monster held by a
				// sub-scene processor is removed as well.
				m_processorList[i].removeMonsterItemByID(id);
			}
		}
		
		public void removeNPCByID(int id)
		{
			int i = 0;
			int listSize = m_processorList.Count;
			
			for(i = 0; i < listSize; i++)
			{
				// Like removeMonsterByID, reaches every processor in the list.
				m_processorList[i].removeNPCItemByID(id);
			}

		}

		public void addStaticNPC(ISceneNPCObject npc)
		{
			// Static NPCs go only to the current processor, so one added before a processor switch
			// stays with the earlier processor.
			m_currentProcessor.addStaticNPC(npc);
		}

		public void removeStaticNPC(ISceneNPCObject npc)
		{
			m_currentProcessor.removeStaticNPC(npc);
		}

		//得到怪物
		public List<IPlayer> getMonsterList()
		{
			// Reads the current processor only; after processLeaveScene this is the default
			// processor's list.
			return m_currentProcessor.getMonsterList();
		}

		public List<IPlayer> getNPCList()
		{
			return m_currentProcessor.getNPCList();
		}

		public List<ISceneNPCObject> getStaticNPCList()
		{
			return m_currentProcessor.getStaticNPCList();
		}

		public IPlayer getNPC(int npcId)
		{
			return m_currentProcessor.getNPC(npcId);
		}

		public IPlayer getNPCByUID(int uid)
		{
			return m_currentProcessor.getNPCByUID(uid);
		}

		public ISceneNPCObject getStaticNPC(int npcId)
		{
			return m_currentProcessor.getStaticNPC(npcId);
		}

		public List<int> getMainCitySceneIds()
		{
			return m_currentProcessor.getMainCitySceneIds();
		}

		public List<int> getSeaSceneIds()
		{
			return m_currentProcessor.getSeaSceneIds();
		}

		private void update(float delta)
		{
		}

		protected STerrainItemProcessor getDefaultTerrainItemProcessor()
		{
			return m_defaultProcessor;
		}

		protected STerrainItemProcessor createTerrainItemProcessor()
		{
			STerrainItemProcessor processor;
			
			processor = new STerrainItemProcessor();
			
			return processor;
		}

		protected void set2DefaultTerrainItemProcessor()
		{
			// Only repoints m_currentProcessor; the default is neither notified nor reset.
			m_currentProcessor = m_defaultProcessor;
		}

		//添加单场景动态怪物
		public IPlayer addMonsterDynamic(global::RoleSpriteConfig roleConfig, int copyID, bool needShowTime, int energyLevel, List<com.bridano.v2.character.AttrKeyValue> attrs)
		{
			// Dynamic monsters go to the current processor, whereas removeMonsterByID searches all
			// processors.
			return m_currentProcessor.addMonsterDynamic(roleConfig, copyID, needShowTime, energyLevel, attrs);
		}

		public void tryProcessAddTerrainItem(global::RoleSpriteConfig.ShowCondition condition, object[] values)
		{
			m_currentProcessor.tryProcessAddTerrainItem(condition, values);
		}

        public void tryProcessInitScenePart(ScenePartConfigData partConfig)
        {
            m_currentProcessor.tryProcessInitScenePart(partConfig);
        }

        public bool getSceneBuildingExitPoint(int buildingType, ref Vector3 point)
        {
            // point is passed by ref so the current processor can fill it; the bool result comes
            // straight from that processor.
            return m_currentProcessor.getSceneBuildingExitPoint(buildingType, ref point);
        }
    }
}
