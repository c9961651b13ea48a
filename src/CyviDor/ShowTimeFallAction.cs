/*
 * Makes a player fall under gravity as a scripted step and waits for them to land. prepare saves
 * the player's current ignore-gravity flag in a per-player FallInfo and switches gravity on.
 * manualUpdate reports done once the player is grounded and restores the flag; complete restores
 * it again when the step ends some other way. skip does not wait: it drops the player onto the
 * first surface that a downward raycast hits.
 */
using UnityEngine;
using CyviDor;
using System.Collections.Generic;
namespace CyviDor
{
    public class ShowTimeFallAction : ShowTimeActionBase
    {
        public int fallBehavior;
        /// <summary>
        /// One FallInfo per player, created on the first prepare and reused after that; this class
        /// never removes entries.
        /// </summary>
        private Dictionary<IFightPlayer, FallInfo> m_cacheMap = new Dictionary<IFightPlayer, FallInfo>();
        public override void prepare(IFightPlayer player)
        {
            FallInfo info = null;
            if (!m_cacheMap.ContainsKey(player))
            {
                info = new FallInfo();
                m_cacheMap.Add(player, info);
            }
            else
            {
                info = m_cacheMap[player];
            }
            info.originIgnoreGravity = player.getPlayerDataMediator().getIgnoreGravity();
            player.getPlayerDataMediator().setIgnoreGravity(false);
        }
        public override bool manualUpdate(IFightPlayer player, int deltaMS)
        {
            // A player that was never prepared has nothing to restore, so the step counts as
            // finished.
            if (!m_cacheMap.ContainsKey(player))
            {
                return true;
            }
            if(player.isGrounded())
            {
                var info = m_cacheMap[player];
                player.getPlayerDataMediator().setIgnoreGravity(info.originIgnoreGravity);
                return true;
            }
            return false;
        }
        public override void complete(IFightPlayer player)
        {
            base.complete(player);
            FallInfo info;
            // Puts back the player's own setting, also for a fall cut short.
            if (m_cacheMap.TryGetValue(player, out info))
            {
                player.getPlayerDataMediator().setIgnoreGravity(info.originIgnoreGravity);
            }
        }
        public override void skip(IFightPlayer player)
        {
            base.skip(player);
            Ray ray = new Ray(player.getPosition(),Vector3.down);
            RaycastHit hit;
            // If the ray hits nothing on the usable layers, the player stays where they are.
            if(Physics.Raycast(ray,out hit,Mathf.Infinity,GameCommonInfo.getHitAvailableLayers()))
            {
                player.setPositionDirectly(hit.point);
            }
        }
        public class FallInfo
        {
            public bool originIgnoreGravity;
        }
    }
}
