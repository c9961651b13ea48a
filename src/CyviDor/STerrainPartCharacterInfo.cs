/*
 * Holds the characters of one terrain part: NPCs and monsters, each split into an active, a
 * waiting and a back list, plus a list of static NPC objects. Lookups by fighter ID search active,
 * then waiting, then back, and return the first match. A lazily created map keeps a role config
 * for each monster placed in the waiting or back list. The map entry is dropped when that monster
 * is added to the active list or removed by ID. The lists are public fields, so direct edits by
 * callers skip that map upkeep.
 */
using System.Collections.Generic;
using com.bridano.v2.character;

namespace CyviDor
{
	public class STerrainPartCharacterInfo
	{
        /// <summary>
        /// Null until the first addMonsterToConfigMap; every reader here checks for null first.
        /// </summary>
        public Dictionary<IPlayer, global::RoleSpriteConfig> configMap;

		/// <summary>
		/// Each character list starts empty and is never reassigned in this class.
		/// </summary>
		public List<IPlayer> npcList = new List<IPlayer>();
		public List<IPlayer> monsterList = new List<IPlayer>();
		public List<IPlayer> waitNpcList = new List<IPlayer>();
		public List<IPlayer> waitMonsterList = new List<IPlayer>();
		public List<IPlayer> backNpcList = new List<IPlayer>();
		public List<IPlayer> backMonsterList = new List<IPlayer>();

		public List<ISceneNPCObject> staticNpcList = new List<ISceneNPCObject>();

		public STerrainPartCharacterInfo()
		{

        }

        /// <summary>
        /// getFighter() is called on every entry checked, so each entry must have a fighter; an ID
        /// present in several lists resolves to the active-list entry.
        /// </summary>
        public IPlayer getNPCByID(int id)
        {
            int i = 0;
            int listSize = 0;


            if (npcList.Count > 0)
            {
                listSize = npcList.Count;
                for (i = 0; i < listSize; i++)
                {
                    if (npcList[i].getFighter().getID() == id)
                    {
                        return npcList[i];
                    }
                }
            }

            if (waitNpcList.Count > 0)
            {
                listSize = waitNpcList.Count;
                for (i = 0; i < listSize; i++)
                {
                    if (waitNpcList[i].getFighter().getID() == id)
                    {
                        return waitNpcList[i];
                    }
                }
            }

            if (backNpcList.Count > 0)
            {
                listSize = backNpcList.Count;
                for (i = 0; i < listSize; i++)
                {
                    if (backNpcList[i].getFighter().getID() == id)
                    {
                        return backNpcList[i];
                    }
                }
            }

            return null;
        }

        public IPlayer getMonsterByID(int id)
        {
            int i = 0;
            int listSize = 0;

            if (monsterList.Count > 0)
            {
                listSize = monsterList.Count;
                for (i = 0; i < listSize; i++)
                {
                    if (monsterList[i].getFighter().getID() == id)
                    {
                        return monsterList[i];
                    }
                }
            }

            if (waitMonsterList.Count > 0)
            {
                listSize = waitMonsterList.Count;
                for (i = 0; i < listSize; i++)
                {
                    if (waitMonsterList[i].getFighter().getID() == id)
                    {
                        return waitMonsterList[i];
                    }
                }
            }

            if (backMonsterList.Count > 0)
            {
                listSize = backMonsterList.Count;
                for (i = 0; i < listSize; i++)
                {
                    if (backMonsterList[i].getFighter().getID() == id)
                    {
                        return backMonsterList[i];
                    }
                }
            }

            return null;
        }

		/// <summary>
		/// npcParam of -1 acts as a wildcard: e.g. npcId 7 with -1 returns the first static NPC
		/// with ID 7, while npcParam 2 also requires getNPCParam() to be 2.
		/// </summary>
		public ISceneNPCObject getStaticNPCByID(int npcId, int npcParam = -1)
		{
			if(staticNpcList.Count > 0)
			{
				for(int i = staticNpcList.Count, j=0; j < i; ++j)
				{
					if(staticNpcList[j].getNPCID() == npcId)
					{
						if(npcParam == -1)
						{
							return staticNpcList[j];
						}
						else if(staticNpcList[j].getNPCParam() == npcParam)
						{
							return staticNpcList[j];
						}
					}
				}
			}
			
			return null;
		}

        /// <summary>
        /// Does not take the monster out of waitMonsterList or backMonsterList; it only adds it
        /// once to the active list and drops its config entry.
        /// </summary>
        public void addMonsterToList(IPlayer monster)
        {
            if (!monsterList.Contains(monster))
            {
                monsterList.Add(monster);
            }

            removeMonsterFromConfigMap(monster);
        }

        /// <summary>
        /// The Contains check prevents a duplicate entry, but the config is still overwritten with
        /// roleConfig on every call.
        /// </summary>
        public void addMonsterToWaitList(IPlayer monster, global::RoleSpriteConfig roleConfig)
        {
            if (!waitMonsterList.Contains(monster))
            {
                waitMonsterList.Add(monster);
            }

            addMonsterToConfigMap(monster, roleConfig);
        }

        public void addMonsterToBackList(IPlayer monster, global::RoleSpriteConfig roleConfig)
        {
            if (!backMonsterList.Contains(monster))
            {
                backMonsterList.Add(monster);
            }

            addMonsterToConfigMap(monster, roleConfig);
        }

        protected void addMonsterToConfigMap(IPlayer monster, global::RoleSpriteConfig roleConfig)
        {
            if (configMap == null)
            {
                configMap = new Dictionary<IPlayer, global::RoleSpriteConfig>();
            }

            // An existing entry is replaced, so the most recent wait or back registration decides
            // the monster's config.
            if (!configMap.ContainsKey(monster))
            {
                configMap.Add(monster, roleConfig);
            }
            else
            {
                configMap[monster] = roleConfig;
            }
        }

        protected void removeMonsterFromConfigMap(IPlayer monster)
        {
            if (configMap == null) return;

            if (configMap.ContainsKey(monster))
            {
                configMap.Remove(monster);
            }
        }

        /// <summary>
        /// Removes at most one match from each of the three lists; breaking right after RemoveAt
        /// also keeps the index from passing the shortened list.
        /// </summary>
        public void removeMonsterByID(int id)
        {
            IPlayer currentMonster = null;

            int i = 0;
            int listSize = 0;

            if (monsterList.Count > 0)
            {
                listSize = monsterList.Count;

                for (i = 0; i < listSize; i++)
                {
                    if (monsterList[i].getFighter().getID() == id)
                    {
                        currentMonster = monsterList[i];

                        monsterList.RemoveAt(i);
                        break;
                    }
                }
            }

            if (waitMonsterList.Count > 0)
            {
                listSize = waitMonsterList.Count;

                for (i = 0; i < listSize; i++)
                {
                    if (waitMonsterList[i].getFighter().getID() == id)
                    {
                        // currentMonster is overwritten by each later match, checked in active,
                        // waiting, back order.
                        currentMonster = waitMonsterList[i];
                        waitMonsterList.RemoveAt(i);
                        break;
                    }
                }
            }

            if (backMonsterList.Count > 0)
            {
                listSize = backMonsterList.Count;

                for (i = 0; i < listSize; i++)
                {
                    if (backMonsterList[i].getFighter().getID() == id)
                    {
                        currentMonster = backMonsterList[i];
                        backMonsterList.RemoveAt(i);
                        break;
                    }
                }
            }

            // Drops the config entry of the last monster found; if no list matched, the map is
            // left unchanged.
            if (configMap != null && currentMonster != null && configMap.ContainsKey(currentMonster))
            {
                configMap.Remove(currentMonster);
            }
        }
    }
}
