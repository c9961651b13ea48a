/*
 * Waits pauseTime for each player as a scripted step, adding up elapsed milliseconds per player
 * from prepare until the total reaches the limit.
 */
using UnityEngine;
using CyviDor;
using System.Collections.Generic;
namespace CyviDor
{
public class ShowTimePauseAction : CyviDor.ShowTimeActionBase
{
    public float pauseTime;
    private Dictionary<IFightPlayer, int> m_cacheMap = new Dictionary<IFightPlayer, int>();
    public override void prepare(IFightPlayer player)
    {
        if(!m_cacheMap.ContainsKey(player))
        {
            m_cacheMap.Add(player, 0);
        }
        m_cacheMap[player] = 0;// to reset.
    }
    public override bool manualUpdate(IFightPlayer player, int deltaMS)
    {
        if(!m_cacheMap.ContainsKey(player))
        {
            return true;
        }
        int time = m_cacheMap[player];
        time += deltaMS;
        // Example: if toMS gives 500, deltas of 200 add up to 200, 400 and 600, so the third call
        // ends the wait and drops the entry.
        if(time >= CyviDor.GlobalTimer.toMS(pauseTime))
        {
            m_cacheMap.Remove(player);
            return true;
        }
        m_cacheMap[player] = time;
        return false;
    }
}
}
