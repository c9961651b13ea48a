/*
 * Walks or runs a player to this object's position as a scripted step, then sets which way they
 * face. prepare records the player's facing and whether the target lies to the right, and can turn
 * on free turning. createAction builds a MoveAction toward the same filtered position. complete
 * turns the player, drops the cached entry and turns free turning off. skip places the player at
 * the target without moving them.
 */
using UnityEngine;
using CyviDor;
using System.Collections.Generic;
namespace CyviDor
{
    public class ShowTimeMoveAction : ShowTimeActionBase
    {
        public bool run;
        public bool keepEndTurn = true;
        public bool freeTurn;
        /// <summary>
        /// One field for all players: the latest prepare sets it, and complete reads it for
        /// whichever player completes.
        /// </summary>
        private bool m_moveRight;
        private Dictionary<IFightPlayer, MoveInfo> m_cacheMap = new Dictionary<IFightPlayer, MoveInfo>();
        public override void prepare(IFightPlayer player)
        {
            MoveInfo info = null;
            if (!m_cacheMap.ContainsKey(player))
            {
                info = new MoveInfo();
                m_cacheMap.Add(player, info);
            }
            else
            {
                info = m_cacheMap[player];
            }
            var playerPos = player.getPosition();
            var transPos = this.transform.position;
            GameFunction.filterPositionInSyncMode(ref transPos);
            // Ties count as right: a target x of 5 and a player x of 5 give m_moveRight true.
            m_moveRight = transPos.x >= playerPos.x;
            info.originFaceRight = player.isFaceRight();
            if(freeTurn)
            {
                player.getPlayerSprite().setFreeTurn(true);
            }
        }
        public override BaseFightAction createAction(IFightPlayer player)
        {
            MoveAction action = new MoveAction();
            action.dest = this.transform.position;
            // Filtered the same way as in prepare, so the facing direction and the destination use
            // the same position.
            GameFunction.filterPositionInSyncMode(ref action.dest);
            if (!run)
            {
                action.moveState = 2u;
            }
            else
            {
                action.moveState = 4u;
            }
            action.moveStraightly = player.isSyncKeyMode();
            return action;
        }
        public override void complete(IFightPlayer player)
        {
            base.complete(player);
            if (m_cacheMap.ContainsKey(player))
            {
                var info = m_cacheMap[player];
                // With keepEndTurn off, the player ends facing as they did before the move; with
                // it on, they face the direction they travelled.
                if (!keepEndTurn)
                {
                    if (!info.originFaceRight)
                    {
                        player.turnLeft();
                    }
                    else
                    {
                        player.turnRight();
                    }
                }
                else
                {
                    if (m_moveRight)
                    {
                        player.turnRight();
                    }
                    else
                    {
                        player.turnLeft();
                    }
                }
                m_cacheMap.Remove(player);
                // Free turning is switched off only when an entry existed, that is, after a
                // prepare.
                if(freeTurn)
                {
                    player.getPlayerSprite().setFreeTurn(false);
                }
            }
        }
        public override void skip(IFightPlayer player)
        {
            base.skip(player);
            // Uses the raw transform position, without the sync-mode filtering that prepare and
            // createAction apply.
            player.setPositionDirectly(this.transform.position);
        }
        public class MoveInfo
        {
            public bool originFaceRight;
        }
    }
}
