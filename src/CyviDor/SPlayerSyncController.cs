/*
 * Applies server movement messages (EntityMove) to one player. Messages of move_type 6 are key up,
 * 5 key down, and 4 a turn plus reposition; other types are ignored. Destinations arrive as
 * integers scaled by fPosRate, so dest_x 12500 becomes 12.5. BattleSyncSettings.KeyCodeSyncMode
 * decides how a position is applied: Direct places the player immediately, while the other modes
 * issue straight-line MoveActions. Only gotoPositionSync registers this controller as the move's
 * listener, which lets onActionCompleted finish m_currentMove and continue with m_movePool.
 */
using System.Collections.Generic;

namespace CyviDor
{
    using UnityEngine;

    public class SPlayerSyncController : IFightActionEventListener
    {
        private const string MOVE_LISTENER_KEY = "listener";
        private const string ACTION_LISTENER_KEY = "act_listener";

        protected SPlayer m_player;

        /// <summary>
        /// Pending moves, emptied by reset and read from the front by processNextMoveAction.
        /// </summary>
        protected List<com.bridano.v2.scene.EntityMove> m_movePool;
        /// <summary>
        /// The move waiting for its MoveAction to complete; null means none is pending.
        /// </summary>
        protected com.bridano.v2.scene.EntityMove m_currentMove;

        /// <summary>
        /// Shared flag that each key handler recomputes before forwarding its key event.
        /// </summary>
        bool notify = true;

        /// <summary>
        /// Scratch vector shared by the conversion code; each use overwrites the fields it needs
        /// first.
        /// </summary>
        Vector3 serverPos = default(Vector3);
        float fPosRate = 0.001f;
        /// <summary>
        /// Per-axis tolerance in world units. Non-direct moves closer than this on all three axes
        /// are skipped.
        /// </summary>
        float fDiff = 0.002f;

        public SPlayerSyncController(SPlayer attachPlayer)
        {
            m_player = attachPlayer;
            m_movePool = new List<global::com.bridano.v2.scene.EntityMove>();
        }

        public void reset()
        {
            m_movePool.Clear();
            m_currentMove = null;
        }

        /// <summary>
        /// For key down outside big-skill mode, the player is repositioned before the key is
        /// applied, so the action starts from the server's position. In big-skill mode only the key
        /// is applied. A turn message turns right for keycode 1001 and left for 1002, but only when
        /// a keycode is present, and then repositions.
        /// </summary>
        public void doMoveSync(com.bridano.v2.scene.EntityMove moveData)
        {
            if (moveData.move_type == 6)
            {
                processMovementKeyUp(moveData);
            }
            else if (moveData.move_type == 5)
            {
                if (!m_player.getFighter().getPlayerDataMediator().getBigSkillMode())
                {
                    gotoPositionByMoveData(moveData);

                    processMovementKeyDown(moveData);
                }
                else
                {
                    processMovementKeyDown(moveData);
                }
            }
            else if (moveData.move_type == 4)
            {
                if (moveData.keycodeSpecified)
                {
                    if (moveData.keycode == 1001)
                    {
                        m_player.turnRight();
                    }
                    else if (moveData.keycode == 1002)
                    {
                        m_player.turnLeft();
                    }
                }

                gotoPositionByMoveData(moveData);
            }
        }

        protected void gotoPositionSync(com.bridano.v2.scene.EntityMove moveData)
        {
            serverPos.x = m_currentMove.dest_x * fPosRate;
            serverPos.y = m_currentMove.dest_y * fPosRate;
            serverPos.z = m_currentMove.dest_z * fPosRate;
            gotoPositionSync(serverPos);
        }

        protected void gotoPositionLocal(com.bridano.v2.scene.EntityMove moveData)
        {
            serverPos.x = m_currentMove.dest_x * fPosRate;
            serverPos.y = m_currentMove.dest_y * fPosRate;
            serverPos.z = m_currentMove.dest_z * fPosRate;
            gotoPositionLocal(serverPos);
        }

        /// <summary>
        /// The default "walk" name is mapped to an action id: id 2 walks, and any other id runs.
        /// The move is straight with no path. The flag is cleared before doAction, and this
        /// controller is registered so onActionCompleted fires when the move ends.
        /// </summary>
        protected void gotoPositionSync(Vector3 position, string behavior = "walk")
        {
            MoveAction action = new MoveAction();
            action.dest = position;
            action.directions = 2;
            action.path = null;

            //walk走动run跑动
            action.moveStraightly = true;

            int actionId = PlayerBehaviorDefine.getInstance().getActionIDyBehaviorName(behavior);
            if (actionId == 2)
            {
                action.moveState = (uint)PlayerStateDefine.WALK;
            }
            else
            {
                action.moveState = (uint)PlayerStateDefine.RUN;
            }

            action.setActionEventListener(this);
            m_player.getFighter().flagPathMove(false);
            m_player.getFighter().doAction(action);
        }

        /// <summary>
        /// Same move as gotoPositionSync, but no listener is set, so onActionCompleted is not
        /// called for these moves.
        /// </summary>
        protected void gotoPositionLocal(Vector3 position, string behavior = "walk")
        {
            MoveAction action = new MoveAction();
            action.dest = position;
            action.directions = 2;

            action.path = null;

            //walk走动run跑动
            action.moveStraightly = true;

            int actionId = PlayerBehaviorDefine.getInstance().getActionIDyBehaviorName(behavior);
            if (actionId == 2)
            {
                action.moveState = (uint)PlayerStateDefine.WALK;
            }
            else
            {
                action.moveState = (uint)PlayerStateDefine.RUN;
            }

            m_player.getFighter().flagPathMove(false);
            m_player.getFighter().doAction(action);
        }

        /// <summary>
        /// Applied only while grounded. The second argument is true when the message carries a
        /// non-zero thread value.
        /// </summary>
        protected void syncPosition(com.bridano.v2.scene.EntityMove moveData)
        {
            if (m_player.getFighter().isGrounded())
            {
                serverPos.x = moveData.dest_x * fPosRate;
                serverPos.y = moveData.dest_y * fPosRate;
                serverPos.z = moveData.dest_z * fPosRate;
                m_player.setSyncPosition(serverPos, moveData.threadSpecified && moveData.thread != 0);
            }
        }

        /// <summary>
        /// Places the player at the destination without a move action. x and z always come from the
        /// message, but y does only while grounded. For example, an airborne player at y 3.2 with
        /// dest_y 0 keeps 3.2. Without ignoreGround, nothing happens while airborne.
        /// </summary>
        protected void directPosition(com.bridano.v2.scene.EntityMove moveData, bool ignoreGround = false)
        {
            if (ignoreGround || m_player.getFighter().isGrounded())
            {
                serverPos.x = moveData.dest_x * fPosRate;
                if (m_player.getFighter().isGrounded())
                {
                    serverPos.y = moveData.dest_y * fPosRate;
                }
                else
                {
                    serverPos.y = m_player.getPosition3().y;
                }

                serverPos.z = moveData.dest_z * fPosRate;
                m_player.setPosition3Directly(serverPos, 0, true);
            }
        }

        /// <summary>
        /// Returns false only in the non-Direct path when a sync move was started or big-skill mode
        /// blocked the move. For example, a server x of 10.001 against a local 10.0 differs by
        /// 0.001, which is within fDiff. If y and z are also within it, the player does not move
        /// and true is returned. Direct mode always returns true, and skips placement in fighter
        /// states 16 and 65536 or in big-skill mode.
        /// </summary>
        protected bool gotoPositionByMoveData(com.bridano.v2.scene.EntityMove moveData)
        {
            if (BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Direct)
            {
                // 位置编辑器播放中以及大招模式下不强制调整其自身位置
                if (m_player.getFighter().getState() == 16u
                    || m_player.getFighter().getState() == 65536u
                    || m_player.getFighter().getPlayerDataMediator().getBigSkillMode())
                {
                    return true;
                }

                directPosition(moveData, true);
                return true;
            }
            else
            {
                serverPos.x = moveData.dest_x * fPosRate;
                serverPos.y = moveData.dest_y * fPosRate;
                serverPos.z = moveData.dest_z * fPosRate;

                //小于误差则不移动
                if (Mathf.Abs(serverPos.x - m_player.getPosition3().x) <= fDiff
                    && Mathf.Abs(serverPos.y - m_player.getPosition3().y) <= fDiff
                    && Mathf.Abs(serverPos.z - m_player.getPosition3().z) <= fDiff)
                {
                    return true;
                }

                if (!m_player.getFighter().getPlayerDataMediator().getBigSkillMode())
                {
                    if (BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Local)
                    {
                        gotoPositionLocal(serverPos);
                        return true;
                    }
                    else
                    {
                        gotoPositionSync(serverPos);
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// The random index is applied first when present. For key 1048576 in big-skill mode,
        /// notify starts false. In attack mode, career 2 with param1 1048576 fires the missile
        /// toward the scaled destination, with current_hp scaled as the third argument. Outside
        /// attack mode, notify is restored only when the real key-down codes contain every bit of
        /// the keycode. For example, 1048579 &amp; 1048576 equals 1048576, so notify is true. The
        /// key event is forwarded before repositioning.
        /// </summary>
        protected bool processMovementKeyUp(com.bridano.v2.scene.EntityMove moveData)
        {
            if (moveData.randomSpecified)
            {
                m_player.getFighter().getPlayerDataMediator().setRandomIndex(moveData.random);
            }

            notify = true;
            if (moveData.keycode == 1048576 && m_player.getFighter().getPlayerDataMediator().getBigSkillMode())
            {
                notify = false;
                if (m_player.getFighter().getPlayerDataMediator().getBigSkillAttackMode())
                {
                    if (m_player.getRoleData().getCareer() == 2 && moveData.param1 == 1048576)
                    {
                        Vector3 targetPos = Vector3.zero;
                        targetPos.x = moveData.dest_x * fPosRate;
                        targetPos.y = moveData.dest_y * fPosRate;
                        targetPos.z = moveData.dest_z * fPosRate;
                        PlayerAttackAI.doBigSkillMissileAction(m_player, targetPos, moveData.current_hp * fPosRate);
                    }
                }
                else if ((m_player.getFighter().getRealUserKeyDownCodes() & moveData.keycode) == moveData.keycode)
                {
                    notify = true;
                }
            }

            m_player.getFighter().syncKeyUpEvent(moveData.keycode, notify);

            if (!gotoPositionByMoveData(moveData))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only careers other than 2 fire the big-skill missile on key down, with 0 as the third
        /// argument; career 2 fires on key up instead. No repositioning happens here, because
        /// doMoveSync handles it before calling this.
        /// </summary>
        protected bool processMovementKeyDown(com.bridano.v2.scene.EntityMove moveData)
        {
            if (moveData.randomSpecified)
            {
                m_player.getFighter().getPlayerDataMediator().setRandomIndex(moveData.random);
            }

            notify = true;
            if (moveData.keycode == 1048576 && m_player.getFighter().getPlayerDataMediator().getBigSkillMode())
            {
                notify = false;
                if (m_player.getFighter().getPlayerDataMediator().getBigSkillAttackMode() && m_player.getRoleData().getCareer() != 2 && moveData.param1 == 1048576)
                {
                    Vector3 targetPos = Vector3.zero;
                    targetPos.x = moveData.dest_x * fPosRate;
                    targetPos.y = moveData.dest_y * fPosRate;
                    targetPos.z = moveData.dest_z * fPosRate;
                    PlayerAttackAI.doBigSkillMissileAction(m_player, targetPos, 0f);
                }
            }

            m_player.getFighter().syncKeyDownEvent(moveData.keycode, notify);

            return true;
        }


        /// <summary>
        /// Fires for moves started by gotoPositionSync; the listener is detached so it is not
        /// called again. A pending key up is placed directly and then cleared. A pending key down
        /// is also placed, has its key applied again, and is cleared. Both then continue with the
        /// pool. A pending move of any other type stays in m_currentMove.
        /// </summary>
        public void onActionCompleted(IFightPlayer player,IFightAction action = null)
        {
            BaseFightAction mAction = (BaseFightAction)action;
            mAction.setActionEventListener(null);
            if (m_currentMove != null)
            {
                if (m_currentMove.move_type == 6)// MOVE_KEY_UP
                {
                    directPosition(m_currentMove);

                    m_currentMove = null;
                    processNextMoveAction();
                }
                else if(m_currentMove.move_type == 5) //MOVE_KEY_DOWN
                {
                    directPosition(m_currentMove);

                    processMovementKeyDown(m_currentMove);

                    m_currentMove = null;
                    processNextMoveAction();
                }
            }
        }

        /// <summary>
        /// Takes the move at the front of m_movePool, if there is one, and runs it through
        /// doMoveSync.
        /// </summary>
        protected void processNextMoveAction()
        {
            //当移动结束后再发送下一条同步指令
            if (m_movePool.Count > 0)
            {
                com.bridano.v2.scene.EntityMove moveData = m_movePool[0];
                doMoveSync(moveData);
            }
        }
    }

}
