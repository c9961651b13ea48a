/*
 * Holds a copy part's spawn and trigger references, and runs its special triggers as one-shot
 * events. onInit copies the non-null entries of specialTriggerList into a private working list.
 * activeTrigger then scans that working list for triggers matching an event, starts each match
 * through TriggerManager and removes it, so a later call does not fire it again.
 * getSpecialTriggerCacheList returns the same working list object, so callers see those removals.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    public class CopyPartCharacterData : ScenePartCharacterData
    {
        public List<RoleSpriteConfig> monsterList = new List<RoleSpriteConfig>();
        public List<SceneTriggerBase> specialTriggerList = new List<SceneTriggerBase>();
        public List<SceneTriggerBase> sceneTriggerList = new List<SceneTriggerBase>();
        public List<SceneObject> sceneObjectList = new List<SceneObject>();
        public List<ShowTimeScriptBase> scriptShowTimeList = new List<ShowTimeScriptBase>();
        public List<int> scriptMonsterBagList = new List<int>();
        public List<Transform> scriptAgentList = new List<Transform>(); 
        public List<Transform> bornPositions2P = new List<Transform>(); 
        public List<MagicAssistBase> magicAssistList = new List<MagicAssistBase>(); 
        public List<SubRandomPartCharacterData> randomPartData = new List<SubRandomPartCharacterData>();

        /// <summary>
        /// Working copy of the special triggers that shrinks as they fire; specialTriggerList
        /// itself is never altered here.
        /// </summary>
        List<SceneTriggerBase> m_cachedSystemTriggerList = new List<SceneTriggerBase>();

        public List<SceneTriggerBase> getSpecialTriggerCacheList()
        {
            return m_cachedSystemTriggerList;
        }

        /// <summary>
        /// Base init runs first. The cache is appended to and never cleared here, so this relies on
        /// onInit running once per instance.
        /// </summary>
        protected override void onInit()
        {
            base.onInit();

            if (specialTriggerList.Count > 0)
            {
                for (int iMax = specialTriggerList.Count, i = 0; i < iMax; ++i)
                {
                    if (specialTriggerList[i] == null)
                    {
                        continue;
                    }

                    m_cachedSystemTriggerList.Add(specialTriggerList[i]);
                }
            }
        }

        /// <summary>
        /// Fires any cached trigger whose triggerBase equals the passed event. A trigger with
        /// TriggerBase.None fires on any call. A MonsterDead trigger with a monsterCondition feeds
        /// values into that condition and fires only once the condition reports complete. Without a
        /// condition it fires at once. Each fired trigger is started with player as its source and
        /// then dropped from the cache.
        /// </summary>
        public void activeTrigger( IFightPlayer player, SceneConfigEnums.TriggerBase triggerBase, object[] values = null)
        {
            // Returns early when nothing is left, which also skips the scan and any allocation.
            if (m_cachedSystemTriggerList.Count <= 0)
                return;

            int count = m_cachedSystemTriggerList.Count;

            int index = 0;

            // Created only on the first match, so calls that fire nothing allocate nothing.
            // Removal waits until after the scan so the cache is not changed while it is indexed
            // by count.
            List<SceneTriggerBase> disableTriggerBaseList = null;

            bool isNeedDisableTrigger = false;
            for (index = 0; index < count; ++index)
            {
                isNeedDisableTrigger = false;

                if (m_cachedSystemTriggerList[index] == null)
                {
                    continue;
                }
             
                // A None trigger fires on the first activeTrigger call, whatever event is passed.
                if (m_cachedSystemTriggerList[index].triggerBase == SceneConfigEnums.TriggerBase.None)
                {
                    isNeedDisableTrigger = true;
                }
                else if (m_cachedSystemTriggerList[index].triggerBase.Equals(triggerBase))
                {
                    if (m_cachedSystemTriggerList[index].triggerBase.Equals(SceneConfigEnums.TriggerBase.MonsterDead))
                    {
                        if (m_cachedSystemTriggerList[index].monsterCondition != null)
                        {
                            // The event values are added before the completion check, so the call
                            // that completes the condition is the one that fires the trigger.
                            m_cachedSystemTriggerList[index].monsterCondition.addConditionValue(RoleSpriteConfig.ShowCondition.MonsterDead, values);
                            if (m_cachedSystemTriggerList[index].monsterCondition.isComplete())
                            {
                                isNeedDisableTrigger = true;
                            }
                        }
                        else
                        {
                            isNeedDisableTrigger = true;
                        }
                    }
                    else
                    {
                        isNeedDisableTrigger = true;
                    }
                }

                if (isNeedDisableTrigger)
                {
                    if (null == disableTriggerBaseList)
                    {
                        disableTriggerBaseList = new List<SceneTriggerBase>();
                    }

                    // If the same trigger appears twice in the cache, only its first occurrence in
                    // this scan starts it.
                    if (!disableTriggerBaseList.Contains(m_cachedSystemTriggerList[index]))
                    {
                        disableTriggerBaseList.Add(m_cachedSystemTriggerList[index]);

                        // The as-cast hands on null for any SceneTriggerBase that is not a
                        // SceneTriggerPoint.
                        TriggerManager.instance.startTriggerWith(TriggerManager.TRIGGER_SRC_SYS_TRIGGER,
                            m_cachedSystemTriggerList[index] as SceneTriggerPoint, player);
                    }

                }
            }

            // Fired triggers leave the cache here, after the scan has finished.
            if (disableTriggerBaseList != null && disableTriggerBaseList.Count > 0)
            {
                count = disableTriggerBaseList.Count;

                for (index = 0; index < count; ++index)
                {
                    if (m_cachedSystemTriggerList.Contains(disableTriggerBaseList[index]))
                    {
                        m_cachedSystemTriggerList.Remove(disableTriggerBaseList[index]);
                    }
                }

                disableTriggerBaseList.Clear();
                disableTriggerBaseList = null;
            }
        }
    }
}
