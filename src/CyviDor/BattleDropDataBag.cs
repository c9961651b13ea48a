/*
 * Collects the prefabs and drop path configurations for battle drops, and picks a path list by
 * drop config category. Bounce lookups send Throw, ThrowS and Item to their own lists, and every
 * other category, including Common and PickUp, to dropBounceConfigs. Trail lookups send Item to
 * the circle list and all other categories to dropTrailConfigs. The count methods follow the same
 * routing, so a caller can loop from 0 to the count and fetch each entry. Out-of-range indices
 * return null instead of throwing.
 */
namespace CyviDor
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// 角色掉落数据包
    /// </summary>
    public class BattleDropDataBag : MonoBehaviour
    {
        public GameObject coinDrop = null;
        public GameObject pfDrop = null;
        public GameObject itemDrop = null;

        public GameObject coinDropEffect = null;
        public GameObject pfDropEffect = null;
        public GameObject hpDropEffect = null;
        public GameObject mpDropEffect = null;

        public GameObject hpDrop = null;
        public GameObject hpGainEffect = null;

        public GameObject mpDrop = null;
        public GameObject mpGainEffect = null;

        public GameObject spDrop = null;
        public GameObject spGainEffect = null;
        

        /// <summary>
        /// Path lists read by getDropBounceConfig and getDropTrailConfig; the category passed
        /// decides which list is used.
        /// </summary>
        public List<BattleDropData> dropBounceConfigs = new List<BattleDropData>();
        public List<BattleDropData> dropThrowConfigs = new List<BattleDropData>();
        public List<BattleDropData> dropThrowSConfigs = new List<BattleDropData>();
        public List<BattleDropData> dropItemConfig = new List<BattleDropData>();
        public List<BattleDropData> dropTrailConfigs = new List<BattleDropData>();
        public List<BattleDropData> dropTrailCircleConfigs = new List<BattleDropData>();

        #region
        /// <summary>
        /// 获取抛落弹射配置
        /// </summary>
        public BattleDropData getDropBounceConfig(BattleDropItem.DropConfigCategory category, int index)
        {
            // Example: category Throw with index 1 returns dropThrowConfigs[1] if that list holds
            // at least two entries, and null otherwise.
            if (category == BattleDropItem.DropConfigCategory.Throw)
            {
                if (index < 0 || index >= dropThrowConfigs.Count)
                    return null;
                return dropThrowConfigs[index];
            }
            else if (category == BattleDropItem.DropConfigCategory.ThrowS)
            {
                if (index < 0 || index >= dropThrowSConfigs.Count)
                    return null;
                return dropThrowSConfigs[index];
            }
            else if (category == BattleDropItem.DropConfigCategory.Item)
            {
                if (index < 0 || index >= dropItemConfig.Count)
                    return null;
                return dropItemConfig[index];
            }
            // Common, PickUp and any other category value reach this fallback list.
            if (index < 0 || index >= dropBounceConfigs.Count)
                return null;
            return dropBounceConfigs[index];
        }
        /// <summary>
        /// 获取尾迹配置
        /// </summary>
        public BattleDropData getDropTrailConfig(BattleDropItem.DropConfigCategory category, int index)
        {
            // Only the Item category uses the circle trail list.
            if (category == BattleDropItem.DropConfigCategory.Item)
            {
                if (index < 0 || index >= dropTrailCircleConfigs.Count)
                    return null;
                return dropTrailCircleConfigs[index];
            }
            if (index < 0 || index >= dropTrailConfigs.Count)
                return null;
            return dropTrailConfigs[index];
        }
        /// <summary>
        /// 获取对应类型抛落弹射掉落数量
        /// </summary>
        public int getDropBounceConfigCount(BattleDropItem.DropConfigCategory category)
        {
            // Uses the same routing as getDropBounceConfig, so this count bounds the indices that
            // method accepts.
            if (category == BattleDropItem.DropConfigCategory.Throw)
            {
                return dropThrowConfigs.Count;
            }
            else if (category == BattleDropItem.DropConfigCategory.ThrowS)
            {
                return dropThrowSConfigs.Count;
            }
            else if (category == BattleDropItem.DropConfigCategory.Item)
            {
                return dropItemConfig.Count;
            }
            return dropBounceConfigs.Count;
        }
        /// <summary>
        /// 获取对应类型掉落数量
        /// </summary>
        public int getDropTrailConfigCount(BattleDropItem.DropConfigCategory category)
        {
            if (category == BattleDropItem.DropConfigCategory.Item)
            {
                return dropTrailCircleConfigs.Count;
            }
            return dropTrailConfigs.Count;
        }
        /// <summary>
        /// 获取抛落配置索引
        /// </summary>
        public int getDropThrowConfigIndex(bool faceRight)
        {
            // Facing right gives index 0 and facing left gives index 1, so a throw list needs at
            // least two entries for both directions to resolve.
            return faceRight ? (int)0 : (int)1;
        }
        #endregion
    }
}
