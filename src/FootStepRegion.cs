/*
 * Sets a footstep sound on players and monsters while they stand inside this trigger area. The
 * area listens to its own enter and exit events. Enter adds the character to a tracked list, and
 * Update checks each tracked character against the area every frame to set or cancel the sound.
 * Exit cancels the sound and stops tracking; a removal that arrives while Update is walking the
 * list is queued and applied after the walk.
 */
using UnityEngine;
using CyviDor;
using System;
using System.Collections.Generic;
public class FootStepRegion : SceneTriggerArea ,ISceneTriggerAreaEventListener
{
    public string audioId_footStep = string.Empty;
    private List<IFightPlayer> m_enterList = new List<IFightPlayer>();
    private List<IFightPlayer> m_removeList = new List<IFightPlayer>();
    private IFightPlayer m_currentEnterPlayer = null;
    /// <summary>
    /// True only while Update loops over m_enterList; exit uses it to queue a removal instead of
    /// shifting the list under the loop.
    /// </summary>
    private bool m_updating = false;
    protected override void onStartInner()
    {
        base.onStartInner();
        addListener(this);
    }
    private void Update()
    {
        if(m_enterList.Count > 0)
        {
            m_updating = true;
            // max is read once, so an entry added during the loop is first checked on the next
            // frame.
            for(int i=0,max=m_enterList.Count;i<max;++i)
            {
                m_currentEnterPlayer = m_enterList[i];
                if(containsPoint(m_currentEnterPlayer.getPosition()))
                {
                    m_currentEnterPlayer.getPlayerDataMediator().setFootStepAudio(audioId_footStep);
                }
                else
                {
                    m_currentEnterPlayer.getPlayerDataMediator().cancelFootStepAudio(audioId_footStep);
                }
            }
            m_updating = false;
        }
        if(m_removeList.Count > 0)
        {
            int index = 0;
            for(int i=0,max=m_removeList.Count;i<max;++i)
            {
                index = m_enterList.IndexOf(m_removeList[i]);
                if(index != -1)
                {
                    m_enterList.RemoveAt(index);
                }
            }
            m_removeList.Clear();
        }
    }
    #region ISceneTriggerAreaEventListener implementation
    public void onSceneTriggerEnter (SceneTriggerArea area, IFightPlayer player)
    {
        // Other role types never get footstep handling.
        if(player.getPlayerData().getType() != RoleData.RoleType.TYPE_PLAYER && player.getPlayerData().getType() != RoleData.RoleType.TYPE_MONSTER)
        {
            return;
        }
        // There is no duplicate check: a second enter for the same character adds it twice, and
        // one exit removes only the first copy.
        m_enterList.Add(player);
    }
    public void onSceneTriggerExit (SceneTriggerArea area, IFightPlayer player)
    {
        if(player.getPlayerData().getType() != RoleData.RoleType.TYPE_PLAYER && player.getPlayerData().getType() != RoleData.RoleType.TYPE_MONSTER)
        {
            return;
        }
        player.getPlayerDataMediator().cancelFootStepAudio(audioId_footStep);
        if(m_updating)
        {
            if(!m_removeList.Contains(player))
            {
                m_removeList.Add(player);
            }
        }
        else
        {
            int index = m_enterList.IndexOf(player);
            if(index != -1)
            {
                m_enterList.RemoveAt(index);
            }
        }
    }
    #endregion


}
