/*
 * Assigns spawn points to wanted-scene monster NPCs. init groups the child transforms of each
 * container under an int id parsed from the container's name, and that id is matched against an
 * NPC's island ID. For each id, m_allListMap holds the spawn transforms and m_unuseListMap holds
 * the indices still free; m_mapMonsterBornIndex records which index each NPC ID occupies.
 * setWantedMonsterBorn reuses a recorded slot, resetWantedMonsterBorn moves an NPC to a new free
 * slot and frees the old one, and unsetWantedMonsterBorn just frees the slot. When wantedTaskFlag
 * is 1, the lowest free index is chosen first, and container 11 is sorted by numeric child name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class WantedSceneOperator
    {
		/// <summary>
		/// Maps an NPC ID to an index in its island's transform list. It survives repeated init
		/// calls.
		/// </summary>
		private Dictionary<int, int> m_mapMonsterBornIndex = new Dictionary<int, int>();
	    private List<Transform> m_monsterBornContainers;
		private Dictionary<int, List<Transform>> m_allListMap = new Dictionary<int, List<Transform>>();
		private Dictionary<int, List<int>> m_unuseListMap = new Dictionary<int, List<int>>();
        /// <summary>
        /// The free-index lists are built only on the first init. Later calls rebuild the transform
        /// lists but keep free indices and assignments, so the containers should keep the same
        /// children in the same order.
        /// </summary>
        private bool m_inited;
        public int wantedTaskFlag;

        private void setNPCPos(IPlayer npcPlayer, Transform pos)
        {
            npcPlayer.setInitPosition3(pos.position, true);
        }

        private void setNPCPos(ISceneNPCObject npc, Transform pos)
        {
            npc.setPosition(pos.position);
        }

        /// <summary>
        /// With wantedTaskNow, returns 0 at once if it is free, otherwise the smallest free index:
        /// [4, 2, 7] gives 2 and [3, 0] gives 0. Otherwise returns a random free entry. In both
        /// modes an empty list gives -1.
        /// </summary>
        private int pickRandomGOIndex(List<int> unuseList, bool wantedTaskNow)
        {
            if (wantedTaskNow)
            {
                int maxid = 0;
                for (int i = 0, len = unuseList.Count; i < len; i++)
                {
                    if (unuseList[i] == 0)
                    {
                        return unuseList[i];
                    }
                    // maxid == 0 marks that nothing has been found yet, which works because a free
                    // 0 has already returned.
                    if (maxid == 0 || maxid > unuseList[i])
                    {
                        maxid = unuseList[i];
                    }
                }
                if (maxid > 0)
                {
                    return maxid;
                }

                return -1;
            }
            else
            {
                if (unuseList.Count > 0)
                {
                    int index = UtilityFunction.rangeInt(0, unuseList.Count - 1);
                    return unuseList[index];
                }
                return -1;
            }
        }

        public void init(List<Transform> containers)
        {
            m_monsterBornContainers = containers;
            if (!m_inited)
            {
                m_unuseListMap.Clear();
            }
            m_allListMap.Clear();
            if (null != m_monsterBornContainers && m_monsterBornContainers.Count > 0)
            {
                int tmpContainerId = 0;
                for (int i = 0, len = m_monsterBornContainers.Count; i < len; i++)
                {
                    // Null containers are skipped. Containers whose names parse to the same id add
                    // to the same lists.
                    if (m_monsterBornContainers[i] == null)
                    {
                        continue;
                    }
                    tmpContainerId = getContainerId(m_monsterBornContainers[i].name);
                    // Free indices are child positions 0 to childCount - 1. The sort reorders
                    // allList afterwards, so an index refers to a position in sorted order.
                    addList(m_monsterBornContainers[i], getAllList(tmpContainerId, true),
                    getUnuseList(tmpContainerId, true),
                    wantedTaskFlag == 1 && tmpContainerId == 11,
                    !m_inited);
                }
            }
            m_inited = true;
        }

        /// <summary>
        /// A name that does not parse as an int maps to id 0.
        /// </summary>
        private int getContainerId(string name)
        {
            int result = 0;
            if (int.TryParse(name, out result))
            {
                return result;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// With createIfNone false, an unknown id gives null, which the public methods use to
        /// return early.
        /// </summary>
        private List<Transform> getAllList(int id, bool createIfNone)
        {
            if (!m_allListMap.ContainsKey(id))
            {
                if (createIfNone)
                {
                    m_allListMap.Add(id, new List<Transform>());
                }
                else
                {
                    return null;
                }
            }
            return m_allListMap[id];
        }

        private List<int> getUnuseList(int id, bool createIfNone)
        {
            if (!m_unuseListMap.ContainsKey(id))
            {
                if (createIfNone)
                {
                    m_unuseListMap.Add(id, new List<int>());
                }
                else
                {
                    return null;
                }
            }
            return m_unuseListMap[id];
        }

        private void addList(Transform container, List<Transform> allList, List<int> unuseList, bool sortByNameId, bool addToUnUse)
        {
            for (int i = 0, len = container.childCount; i < len; i++)
            {
                allList.Add(container.GetChild(i));
                if (addToUnUse)
                {
                    unuseList.Add(i);
                }
            }
            if (sortByNameId)
            {
                allList.Sort(compareWantedSpot);
            }
        }

        /// <summary>
        /// Numeric names sort ascending and come before non-numeric names, which compare as equal.
        /// For example, "10", "a", "2" sort to "2", "10", "a".
        /// </summary>
        protected int compareWantedSpot(Transform spotA, Transform spotB)
        {
            string nameA = spotA.name;
            string nameB = spotB.name;
            int idA = 0;
            int idB = 0;
            bool isNumA = false;
            bool isNumB = false;
            isNumA = int.TryParse(nameA, out idA);
            isNumB = int.TryParse(nameB, out idB);
            if (isNumA && isNumB)
            {
                return idA - idB;
            }
            else if (isNumA)
            {
                return -1;
            }
            else if (isNumB)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// An NPC with a recorded slot is put back on the same transform without touching the free
        /// list. Without one, or without a list for its island, it falls through to
        /// resetWantedMonsterBorn.
        /// </summary>
        public void setWantedMonsterBorn(ISceneNPCObject npc)
        {
            if (m_mapMonsterBornIndex.ContainsKey(npc.getNPCID()))
            {
                List<Transform> allList = getAllList(npc.getIslandID(), false);
                if (null != allList)
                {
                    int index = m_mapMonsterBornIndex[npc.getNPCID()];

                    Transform tf = allList[index];
                    setNPCPos(npc, tf);
                    return;
                }
            }
            resetWantedMonsterBorn(npc);
        }

        /// <summary>
        /// The new slot is picked while the old one is still marked in use, so the NPC lands
        /// somewhere else when another slot is free. Example: holding 3 with free [5], the NPC
        /// moves to 5 and the free list becomes [3].
        /// </summary>
        public void resetWantedMonsterBorn(ISceneNPCObject npc)
        {
            List<Transform> allList = getAllList(npc.getIslandID(), false);
            List<int> unuseList = getUnuseList(npc.getIslandID(),false);
            if (null == allList)
            {
                return;
            }
            // A WantedNPCObject has its player position reset before it is moved.
            WantedNPCObject npcObj = npc as WantedNPCObject;
            if (null != npcObj)
            {
                npcObj.resetPlayerPosition();
            }

            Transform tf_old = null;
            int goIndex = -1;
            int goIndex_old = -1;
            if (m_mapMonsterBornIndex.ContainsKey(npc.getNPCID()))
            {
                goIndex_old= m_mapMonsterBornIndex[npc.getNPCID()];
                tf_old = allList[goIndex_old];
            }

            // With the task flag set, the lowest free index is tried first, and a random pick is
            // used when that yields -1.
            if (wantedTaskFlag == 1)
            {
                goIndex = pickRandomGOIndex(unuseList,true);
            }

            if (goIndex == -1)
            {
                goIndex = pickRandomGOIndex(unuseList, false);
            }

            Transform tf = null;
            if (goIndex != -1)
            {
                tf = allList[goIndex];
            }
            if (null != tf)
            {
                m_mapMonsterBornIndex[npc.getNPCID()] = goIndex;
                
                setNPCPos(npc, tf);
                unuseList.Remove(goIndex);
            }
            else
            {
                if (DebugInfo.DEBUG)
                {
                    Debug.Log("no free GameObject for pos - wanted copy");
                }
            }
            
            // The contains check keeps the old index from being listed twice.
            if (null != tf_old && !unuseList.Contains(goIndex_old))
            {
                unuseList.Add(goIndex_old);
            }
        }


        /// <summary>
        /// Frees the NPC's slot and forgets its mapping without moving the NPC. The contains check
        /// prevents duplicate free entries.
        /// </summary>
        public void unsetWantedMonsterBorn(ISceneNPCObject npc)
        {
            List<Transform> allList = getAllList(npc.getIslandID(), false);
            List<int> unuseList = getUnuseList(npc.getIslandID(), false);
            if (null == allList)
            {
                return;
            }
            if (m_mapMonsterBornIndex.ContainsKey(npc.getNPCID()))
            {
                int index = m_mapMonsterBornIndex[npc.getNPCID()];

                Transform tf = allList[index];
                if (!unuseList.Contains(index))
                {
                    unuseList.Add(index);
                }
                m_mapMonsterBornIndex.Remove(npc.getNPCID());
            }
        }
    }
}
