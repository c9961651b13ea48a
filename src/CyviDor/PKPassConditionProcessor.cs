/*
 * Decides a PK part: it records the uniqueIDs of the opposing side's players when the part starts,
 * reports success once all of them are removed, and on timeout compares the first target's HP with
 * the local player's. Two independent list pairs are kept. Removal events drive notiSuccess, while
 * instant-death events only call notifyListenerWaitResult(-1). The lists are filled by
 * initCopyPart and emptied by releaseCopyPart.
 */
using UnityEngine;
using System.Collections.Generic;

using CyviDor;

namespace CyviDor
{
public class PKPassConditionProcessor : KillPassConditionProcessor
{
    /// <summary>
    /// Target uniqueIDs and the subset already removed; killedPkPlayers never holds duplicates, so
    /// its count reaching the target count means every target is gone.
    /// </summary>
    private List<int> pkPlayers;
    private List<int> killedPkPlayers;
    
    /// <summary>
    /// Separate copies updated only by notifyFighterDeadImmediately, so instant deaths and removals
    /// are counted independently of each other.
    /// </summary>
    private List<int> pkPlayersImmediately;
    private List<int> killedPkPlayersImmediately;
    
    public PKPassConditionProcessor()
	{
        //增加可处理的副本类型(主线)
        addCanProcessCopyType(8);
        //增加可处理的副本类型(图鉴)
        addCanProcessCopyType(7);
        //增加可处理的副本类型(练武)
        addCanProcessCopyType(9);
        //增加可处理的副本类型(讨伐)
        addCanProcessCopyType(18);
        //增加可处理的副本类型(五绝竞技场)
        addCanProcessCopyType(33);
		
		pkPlayers = new List<int>();
        killedPkPlayers = new List<int>();
        
        pkPlayersImmediately = new List<int>();
        killedPkPlayersImmediately = new List<int>();
        
        //设置过关条件
        m_canProcessType = CopyPartConfigData.PassCondition.PK;
    }
    
    /// <summary>
    /// Returns the first target's uniqueID, or 0 when the enemy group had no qualifying roles.
    /// </summary>
    public int getPkPlayer()
    {
        if (pkPlayers.Count > 0)
        {
            return pkPlayers[0];
        }
        return 0;
    }
    
    protected override void initCopyPart(CopyPartConfigData part)
    {
        base.initCopyPart(part);        
        
        pkPlayers.Clear();
        killedPkPlayers.Clear();
        
        pkPlayersImmediately.Clear();
        killedPkPlayersImmediately.Clear();

        // 初始化PK目标，即敌对方
        int groupId = 2;
        // Targets come from group 2 by default. Only in team PvP with the local player in group 2
        // do they switch: local groupID 2 gives targets from group 1.
        if ( ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() ==
            BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP &&
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().groupID == 
            2 )
        {
            groupId = 1;
        }
         
        List<IPlayer> players = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerListByGroup(groupId);
        if (players != null && players.Count > 0)
        {
            for (int i=0, length=players.Count; i<length; ++i)
            {
                // A role is kept if it is a player type or flagged PK; any role that is neither is
                // skipped and does not count toward the win.
                if (players[i].getRoleData().getType() != RoleData.RoleType.TYPE_PLAYER && !players[i].getRoleData().isPK())
                {
                    continue;
                }
                pkPlayers.Add(players[i].getRoleData().uniqueID);
                pkPlayersImmediately.Add(players[i].getRoleData().uniqueID);
            }
        }
        // Only a positive partTotalTime resets the timer; 0 or less leaves m_totalHaveTime and
        // m_haveTime unchanged.
        if (part.partTotalTime > 0)
        {
            //总时间
            m_totalHaveTime = part.partTotalTime;
            //有时间
            m_haveTime = m_totalHaveTime;
        }
    }
    
    protected override void releaseCopyPart(CopyPartConfigData part)
	{
        base.releaseCopyPart(part);

        pkPlayers.Clear();
        killedPkPlayers.Clear();
        
        pkPlayersImmediately.Clear();
        killedPkPlayersImmediately.Clear();
    }

    public override void notifyRemoveFighter(int id, RoleData.RoleType type, Vector3 pos)
    {
        if (!judgeMyState(id))
        {
            //判断ID是否在击杀目标中
            bool found = pkPlayers.Contains(id);
            if (found)
            {
                bool foundKilled = killedPkPlayers.Contains(id);
                if (!foundKilled)
                {
                    killedPkPlayers.Add(id);
                }
            }

            //检测是否所有的目标都被击杀
            if (killedPkPlayers.Count >= pkPlayers.Count)
            {
                // With no targets the check is 0 >= 0, so the first removal for which judgeMyState
                // is false already reports success.
                notiSuccess();
            }
        }
    }

    public override void notifyFighterDeadImmediately(int id, RoleData.RoleType type)
    {
        if (!judgeMyStateImmediately(id))
        {
            //判断ID是否在击杀目标中
            bool found = pkPlayersImmediately.Contains(id);
            if (found)
            {
                bool foundKilled = killedPkPlayersImmediately.Contains(id);
                if (!foundKilled)
                {
                    killedPkPlayersImmediately.Add(id);
                }
            }

            //检测是否所有的目标都被击杀
            if (killedPkPlayersImmediately.Count >= pkPlayersImmediately.Count)
            {
                notifyListenerWaitResult(-1);
            }
        }
    }
    
    protected override void onTimeOut()
    {       
        ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
        ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
        if (pkPlayersImmediately.Count > 0)
        { 
            IPlayer player = getPlayerByID(pkPlayersImmediately[0]);
            IPlayer my = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
            if (player != null)
            {
                player.getFighter().disableKeyControl(true);
                // Ties go to the enemy: both at 500 HP calls notiFailed, while an enemy at 499 has
                // its fighter reset and the part succeeds.
                if (player.getRoleData().getCurrentHP() >= my.getRoleData().getCurrentHP())
                {
			        notiFailed();
					return;
                }
                else
                {
                    player.getFighter().reset();
                }
            }               
        }
            
        // Also reached when no target is listed or the first target can no longer be found by
        // getPlayerByID.
        notiSuccess();
        
    }
}
}
