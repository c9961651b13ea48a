/*
 * Holds an elite floor scene's layout: monster markers, their recorded facing and rotation, open
 * and close spawn points, the player spawn, and the fight start and stop triggers. onInit pads the
 * facing and rotation lists, then sends DO_INIT_ELITE_COPY with this object. The receiver calls
 * back to register copies, players, faces and positions. One index i is shared by monsters,
 * monsterDirections, monsterRotations, openBorns, closeBorns and monsterPlayers. Accessors check
 * bounds and return defaults instead of throwing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class EliteScene : MonoBehaviour, ISceneCustomPartData
    {
        public SceneTriggerPoint fightStartTrigger;
        public SceneTriggerPoint fightStopTrigger;
        
        public Transform playerBorn;
        public List<RoleSpriteConfig> monsters = new List<RoleSpriteConfig>();
        [HideInInspector]
        public List<SceneConfigEnums.RoleFace> monsterDirections = new List<SceneConfigEnums.RoleFace>();
        [HideInInspector]
        public List<Vector3> monsterRotations = new List<Vector3>();

        public List<Transform> openBorns = new List<Transform>();
        public List<Transform> closeBorns = new List<Transform>();
        /// <summary>
        /// Maps a copy id to the uniqueID of its monster marker.
        /// </summary>
        private Dictionary<int, int> m_copyMonsterMap = new Dictionary<int, int>();
        /// <summary>
        /// Maps a copy id to its monster slot index.
        /// </summary>
        private Dictionary<int, int> m_copyMonsterIndexMap = new Dictionary<int, int>();
        /// <summary>
        /// Indexed by monster slot, and may hold null gaps.
        /// </summary>
        private List<IPlayer> m_monsterPlayers = new List<IPlayer>();

        public void onInit()
        {
            // The padding matters because setMonsterFace and setMonsterRotation ignore
            // out-of-range indexes, so without it recorded values would be lost.
            while (monsterDirections.Count < monsters.Count)
            {
                monsterDirections.Add(SceneConfigEnums.RoleFace.Right);
            }
            while (monsterRotations.Count < monsters.Count)
            {
                monsterRotations.Add(Vector3.zero);
            }

            // Sent last so the receiver sees fully padded lists.
            ApplicationFacade.getInstance().SendNotification("DO_INIT_ELITE_COPY", this);
        }

        public void onPrepared() 
        {
        }

        public void onUnInit() 
        {
            // Only runtime state is cleared. Inspector lists are kept.
            m_monsterPlayers.Clear();
            m_copyMonsterMap.Clear();
            m_copyMonsterIndexMap.Clear();
        }
        
        public List<IPlayer> monsterPlayers
        {
            get
            {
                return m_monsterPlayers;
            }
        }

        public void addMonsterCopy(int index, int copy)
        {
            // The first registration of a copy wins and later duplicates are ignored. Indexes with
            // no marker register nothing.
            if (!m_copyMonsterMap.ContainsKey(copy))
            {
                RoleSpriteConfig temp = getMonster(index);
                if (temp != null)
                {
                    m_copyMonsterMap.Add(copy, temp.uniqueID);
                    m_copyMonsterIndexMap.Add(copy, index);
                }
            }
        }

        public int getCopyMonster(int copy)
        {
            if (m_copyMonsterMap.ContainsKey(copy))
            {
                return m_copyMonsterMap[copy];
            }
            // Returns 0 for an unregistered copy.
            return 0;
        }

        public int getCopyMonsterIndex(int copy)
        {
            if(m_copyMonsterIndexMap.ContainsKey(copy))
            {
                return m_copyMonsterIndexMap[copy];
            }
            // Returns -1 for an unregistered copy, which doEnterEliteCopy skips.
            return-1;
        }
        
        public void addMonsterPlayer(int index, IPlayer player)
        {
            // Pads with nulls up to the index. For example, index 3 on an empty list adds four
            // entries and leaves slots 0 to 2 null.
            while (index >= m_monsterPlayers.Count)
            {
                m_monsterPlayers.Add(null);
            }
            m_monsterPlayers[index] = player;
        }

        public IPlayer getMonsterPlayer(int index)
        {
            if (index >= 0 && index < m_monsterPlayers.Count)
            {
                return m_monsterPlayers[index];
            }
            return null;
        }

        public SceneConfigEnums.RoleFace getMonsterFace(int index)
        {
            if (index >= 0 && index < monsterDirections.Count)
            {
                return monsterDirections[index];
            }
            // Out-of-range indexes fall back to Left.
            return SceneConfigEnums.RoleFace.Left;
        }

        public void setMonsterFace(int index, SceneConfigEnums.RoleFace value)
        {
            if (index >= 0 && index < monsterDirections.Count)
            {
                monsterDirections[index] = value;
            }
        }

        public Vector3 getMonsterRotation(int index)
        {
            if (index >= 0 && index < monsterRotations.Count)
            {
                return monsterRotations[index];
            }
            return Vector3.zero;
        }

        public void setMonsterRotation(int index, Vector3 value)
        {
            if (index >= 0 && index < monsterRotations.Count)
            {
                monsterRotations[index] = value;
            }
        }

        public Vector3 getOpenBornPosition(int index)
        {
            // A missing or null spawn transform yields Vector3.zero, which would place the monster
            // at the origin.
            if (index >= 0 && index < openBorns.Count && openBorns[index] != null)
            {
                return openBorns[index].position;
            }
            return Vector3.zero;
        }

        public Vector3 getCloseBornPosition(int index)
        {
            if (index >= 0 && index < closeBorns.Count && closeBorns[index] != null)
            {
                return closeBorns[index].position;
            }
            return Vector3.zero;
        }
        
        public RoleSpriteConfig getMonster(int index)
        {
            if (index >= 0 && index < monsters.Count)
            {
                return monsters[index];
            }
            return null;
        }

        /// <summary>
        /// On first entry the marker transform moves. Later the created player moves, and nothing
        /// happens if that slot has no player.
        /// </summary>
        public void moveMonterToOpenBorn(int index, bool firstEnter)
        {
            if (firstEnter)
            {
                RoleSpriteConfig temp = getMonster(index);
                if (temp != null)
                {
                    temp.transform.position = getOpenBornPosition(index);
                }
            }
            else
            {
                IPlayer player = getMonsterPlayer(index);
                if (player != null)
                {
                    player.setInitPosition3(getOpenBornPosition(index), false, false);
                }
            }
        }

        public void moveMonterToCloseBorn(int index, bool firstEnter)
        {
            if (firstEnter)
            {
                RoleSpriteConfig temp = getMonster(index);
                if (temp != null)
                {
                    temp.transform.position = getCloseBornPosition(index);
                }
            }
            else
            {
                IPlayer player = getMonsterPlayer(index);
                if (player != null)
                {
                    player.setInitPosition3(getCloseBornPosition(index), false, false);
                }
            }
        }

        public Vector3 getMonsterPosition(int index)
        {
            RoleSpriteConfig temp = getMonster(index);
            if (temp != null)
            {
                return temp.transform.position;
            }
            return Vector3.zero;
        }

        public Vector2 getMonsterSize(int index)
        {
            RoleSpriteConfig temp = getMonster(index);
            if (temp != null)
            {
                Vector2 val = new Vector2();
                // Width is the diameter and height is at least the width. For example, radius 0.5
                // with height 0.8 gives (1, 1), and with height 1.5 gives (1, 1.5).
                val.x = temp.getRadius() * 2;
                val.y = Mathf.Max(val.x, temp.getHeight());
                return val;
            }
            return Vector2.zero;
        }
    }
}
