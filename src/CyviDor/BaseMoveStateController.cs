/*
 * Moves a character toward a destination each frame in one of three ways: axis-by-axis straight
 * motion, following the fight agent's next positions, or heading-based boat or ride steering.
 * activeImmediatelyInner fills m_moveParams, decides whether the character is flying, plays the
 * requested behavior and calls updateSpeed, which sets m_vSpeed and facing and gives the agent its
 * destination. updateStateInner then moves the character, trying the boat path first and falling
 * back to normal movement. lateUpdateStateInner checks arrival, re-targets an agent that stopped
 * short, handles off-mesh links and refreshes chase targets. Arrival and triggered off-links both
 * end in onAutoMoveEnd, which deactivates and then notifies the listener.
 */
using System;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Move state: moves along a straight line, a fight-agent path, or boat/ride steering, and
    /// handles chasing and off-mesh links.
    /// </summary>
    public class BaseMoveStateController : BaseDualActivityStateController
    {
        public const float DEFAULT_BOAT_PARAM_ACC_TIME = 0.2f;

        public const float DEFAULT_BOAT_PARAM_ROTATE_SPEED = 1f;

        /// <summary>
        /// updateBoatStateInner compares this value in degrees against Vector3.Angle and snaps the
        /// heading straight to the target direction below it.
        /// </summary>
        public const float DEFAULT_CAMERA_PARAM_MIN_ANGLE = 5f;

        /// <summary>
        /// Created once in the constructor and refilled through assign on each activation, never
        /// reassigned, so the same object lasts for the controller's lifetime.
        /// </summary>
        protected MoveParams m_moveParams;

        /// <summary>
        /// Set during activation: true when a nonzero z speed started a fly-up, or when the
        /// character was already off the ground.
        /// </summary>
        protected bool m_flying;

        /// <summary>
        /// Per-second speed filled by updateSpeed. x and z are the per-axis step sizes passed to
        /// MoveTowards, and y is left at zero.
        /// </summary>
        protected Vector3 m_vSpeed;

        /// <summary>
        /// Desired horizontal heading for boat steering, recomputed every boat frame from the
        /// destination or from the synced boat forward.
        /// </summary>
        protected Vector3 m_boatParamDir = Vector3.zero;

        /// <summary>
        /// Time since the chase destination was last refreshed. It is compared against
        /// chaseUpdateTime and keeps any leftover time after each refresh.
        /// </summary>
        protected float m_chaseCounter;

        /// <summary>
        /// Total time spent chasing since activation. Reaching maxChaseTime ends the move.
        /// </summary>
        protected float m_chaseTotalCounter;

        /// <summary>
        /// One-shot flag set whenever the agent gets a destination without an explicit path. The
        /// next agent update consumes it.
        /// </summary>
        protected bool m_checkOfflink;

        protected string slog;

        /// <summary>
        /// Boat acceleration time. updateSpeed resets it to zero, so every new move ramps up from
        /// standstill. It grows only for boats that steer themselves.
        /// </summary>
        protected float m_boatParamAccTimeCount;

        /// <summary>
        /// Read from carrier data in updateSpeed. The boat speed ramp divides the elapsed
        /// acceleration time by this value.
        /// </summary>
        protected float cv;

        /// <summary>
        /// Read from carrier data in updateSpeed. Multiplied by deltaTime, it gives the maximum
        /// radians Vector3.RotateTowards may turn the heading in one frame.
        /// </summary>
        protected float cw;

        /// <summary>
        /// Cached cast of m_activityDataMediator, filled on first activation. Other methods declare
        /// a local with the same name that hides this field.
        /// </summary>
        private PlayerDataMediator dataMediator;

        private bool needUpdate;

        /// <summary>
        /// Only the params object, flying flag and speed are set here. Agent state, chase counters
        /// and boat values are set on activation.
        /// </summary>
        public BaseMoveStateController(uint playerState)
            : base(playerState)
        {
            m_moveParams = new MoveParams();
            m_flying = false;
            m_vSpeed = Vector3.zero;
            slog = string.Empty;
        }

        /// <summary>
        /// Reports m_moveParams whenever a listener is set, without checking its used flag.
        /// onAutoMoveEnd calls this after deactivating.
        /// </summary>
        protected virtual void notifyControlListener()
        {
            if (this.m_paramControlListener != null && this.m_moveParams != null)
            {
                m_paramControlListener.onPlayerParamsControlCompleted(this.m_moveParams);
            }
        }

        /// <summary>
        /// Only a positive behavior id is played, so the default -1 and zero both do nothing. On
        /// the ground, false and -1 are passed as extra arguments; in the air, the shorter overload
        /// is used.
        /// </summary>
        protected virtual void doBehavior(int replaceBehavior = -1)
        {
            if (replaceBehavior > 0)
            {
                if (this.m_activityVisualController.isGrounded())
                {
                    this.m_activityVisualController.doBehavior(replaceBehavior, null, false, -1);
                } else
                {
                    this.m_activityVisualController.doBehavior(replaceBehavior, null);
                }
            }
        }

        /// <summary>
        /// The base returns a zero vector. Speed is actually computed in updateSpeed.
        /// </summary>
        protected virtual Vector2 getSpeed()
        {
            return new Vector2();
        }

        /// <summary>
        /// The base returns zero, so in the base class flying starts only when the character is
        /// already airborne at activation.
        /// </summary>
        protected virtual float getZSpeed()
        {
            return 0.0f;
        }

        /// <summary>
        /// The first remaining path point is the current target; with no points the final
        /// destination is used.
        /// </summary>
        protected virtual Vector3 getMoveDest()
        {
            // Guard that returns the world origin when there are no params.
            if (this.m_moveParams == null)
            {
                return Vector3.zero;
            }

            // Example: with path points [A, B] and destination D, this returns A until A is
            // removed, then B, then D once the list is empty.
            if (this.m_moveParams.pathPoint.Count > 0)
            {
                return this.m_moveParams.pathPoint[0];
            } else
            {
                return this.m_moveParams.destPoint();
            }
        }

        /// <summary>
        /// Drops the reached point; returns true only if another point is left to move to.
        /// </summary>
        protected virtual bool nextPathPoint()
        {
            // Example: with three points, the first is removed and true is returned because two
            // remain. With one point, it is removed and false is returned. An empty list returns
            // false and nothing is removed.
            if (this.m_moveParams.pathPoint.Count > 0)
            {
                this.m_moveParams.pathPoint.RemoveAt(0);
                if (this.m_moveParams.pathPoint.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only player roles can move as a boat. Any other role type returns false without asking
        /// the mediator.
        /// </summary>
        public bool isBoatMove()
        {
            if (m_activityDataMediator.getRoleData().getType() == RoleData.RoleType.TYPE_PLAYER)
            {
                return PlayerDataMediator.isBoatMove(m_activityDataMediator);
            }
            return false;
        }

        protected override bool activeImmediatelyInner(BaseParamsObject parames)
        {
            slog = string.Empty;
            if (parames is MoveParams)
            {
                // The cast is done once and assumes the mediator is a PlayerDataMediator. Any
                // other type would throw InvalidCastException here.
                if (dataMediator == null)
                {
                    dataMediator = (PlayerDataMediator)m_activityDataMediator;
                }

                MoveParams newParams = parames as MoveParams;
                m_moveParams.assign(newParams);
                // Both chase counters start at zero, so each new move gets the full maxChaseTime
                // window.
                m_chaseTotalCounter = 0;
                m_chaseCounter = 0;
                // A nonzero z speed starts flying only when a behavior is requested; with zero z
                // speed, starting in the air still counts as flying.
                if (getZSpeed() != 0.0f)
                {
                    if (m_moveParams.doBehavior)
                    {
                        // setFlyUpSpeed receives the same nonzero z speed that made this branch
                        // run.
                        dataMediator.setFlyUpSpeed(getZSpeed());
                        m_flying = true;
                    }
                } else
                {
                    if (!m_activityVisualController.isGrounded())
                    {
                        // Here getZSpeed is zero, so the fly-up speed passed for an airborne start
                        // is zero.
                        dataMediator.setFlyUpSpeed(getZSpeed());
                        m_flying = true;
                    } else
                    {
                        m_flying = false;
                    }
                }
                // The behavior is played before updateSpeed, so facing set there applies on top of
                // the new behavior.
                if (m_moveParams.doBehavior)
                {
                    doBehavior(m_moveParams.replaceBehavior);
                }
                // updateSpeed must follow assign so speed, facing and the agent destination use
                // the new params.
                updateSpeed();

                return true;
            } else
            {
                // Rejected params are marked unused so notifyControlListener-side consumers do not
                // treat them as applied.
                m_moveParams.used = false;
                return false;
            }
        }

        protected override bool deactiveImmediatelyInner(BaseParamsObject parames)
        {
            // The agent is stopped first, so it no longer drives position once this state is left.
            IFightAgent fightAgent = m_activityVisualController.getFightAgent();
            if (fightAgent != null)
            {
                fightAgent.deactive();
            }
            // Marks the params as no longer applied. The listener still receives this object when
            // onAutoMoveEnd deactivates and then notifies.
            m_moveParams.used = false;


            PlayerDataMediator dataMediator = (PlayerDataMediator)m_activityDataMediator;
            // Boat flags are cleared on exit so another state does not inherit boat steering or
            // turning.
            dataMediator.setBoatParamMove(false);
            dataMediator.setAngularVelocity(0f);
            dataMediator.setBoatStateIsDirty(false);

            return base.deactiveImmediatelyInner(parames);
        }

        /// <summary>
        /// Returns false only for non-boat moves, which makes updateStateInner run the normal
        /// movement. Returning true means the frame was handled here, even if nothing moved.
        /// </summary>
        protected bool updateBoatStateInner(float deltaTime)
        {
            if (!isBoatMove())
            {
                return false;
            }

            PlayerDataMediator dataMediator = (PlayerDataMediator)m_activityDataMediator;

            // Other players shown in town-like scenes follow the synced boat forward instead of
            // steering themselves, and their acceleration timer is not advanced.
            bool otherPlayerInTown = dataMediator.getPlayerData().uniqueID != GameCommonInfo.MY_UID && (dataMediator.getSceneType() == BaseCopyConfigData.TYPE_SEA || dataMediator.getSceneType() == BaseCopyConfigData.TYPE_CITY || dataMediator.getSceneType() == BaseCopyConfigData.TYPE_GANG);

            if (!otherPlayerInTown)
            {
                // The acceleration timer only advances for boats that steer themselves, which are
                // the only ones using the speed ramp.
                m_boatParamAccTimeCount += deltaTime;
            }
            // Every boat frame starts with angular velocity zero and the dirty flag cleared. The
            // steering branches below set the dirty flag again, so a snap to the destination
            // leaves it false.
            dataMediator.setBoatParamMove(true);
            dataMediator.setBoatStateIsDirty(false);
            dataMediator.setAngularVelocity(0);

            Vector3 currentPosition = m_activityVisualController.getPosition();
            Vector3 nextPosition = currentPosition;
            Vector3 moveOffset = Vector3.zero;
            // First estimate of this frame's step, taken from the unramped speed.
            Vector3 deltaSpeed = m_vSpeed * deltaTime;
            Vector3 dest = Vector3.zero;
            IFightAgent agent = null;
            // Straight boat moves aim at the final destination without using the agent, so agent
            // stays null and no agent update runs at the end.
            if (m_moveParams.moveStraightly)
            {
                dest = m_moveParams.destPoint();
            } else
            {
                agent = m_activityVisualController.getFightAgent();

                if (agent == null)
                {
                    // Returns true without moving so the normal move path is skipped for boats
                    // without an agent.
                    return true;
                }
                if (agent != null)
                {
                    dest = agent.getNextPosition();
                }
            }

            // Each axis moves toward dest by at most its own step, which gives a first estimate of
            // where the boat ends up.
            nextPosition.x = Mathf.MoveTowards(currentPosition.x, dest.x, deltaSpeed.x);
            nextPosition.z = Mathf.MoveTowards(currentPosition.z, dest.z, deltaSpeed.z);
            // moveDistance is the length of the step and remainDistance is what would be left
            // after it. Example: speed (3,0,4) at 0.1 s gives step (0.3,0,0.4) and moveDistance
            // 0.5; with dest (0.3,0,0.5) from the origin, 0.1 remains, which is less than 0.5, so
            // the boat snaps.
            float moveDistance = Mathf.Sqrt(deltaSpeed.x * deltaSpeed.x + deltaSpeed.z * deltaSpeed.z);
            float remainDistance = Vector2.Distance(new Vector2(dest.x, dest.z), new Vector2(nextPosition.x, nextPosition.z));

            // When this step would overshoot, the position snaps to the destination and the agent
            // advances to the next point.
            if (remainDistance < moveDistance)
            {
                // Snapping copies dest.y as well, but moveOffset.y is zeroed below, so height is
                // not changed through the offset.
                nextPosition = dest;
            } else
            {
                if (otherPlayerInTown)
                {
                    // Heading comes from the synced forward rather than from the direction to
                    // dest.
                    m_boatParamDir = dataMediator.getBoatForward();

                    Vector3 right = m_activityVisualController.getVisualObject().transform.right;
                    // Below 5 degrees the heading snaps to the target to avoid endless tiny
                    // rotations; otherwise it turns at twice cw per second to catch up.
                    float angle = Mathf.Abs(Vector3.Angle(right, m_boatParamDir));
                    if (angle != 0)
                    {
                        if (angle < DEFAULT_CAMERA_PARAM_MIN_ANGLE)
                        {
                            m_activityVisualController.getVisualObject().transform.right = m_boatParamDir;
                        } else
                        {
                            // Turning speed is doubled for synced boats so their heading keeps up
                            // with the synced forward.
                            float maxDeltaSpeed = cw * deltaTime * 2;
                            Vector3 heading = Vector3.RotateTowards(right, m_boatParamDir, maxDeltaSpeed, 0);
                            m_activityVisualController.getVisualObject().transform.right = heading;
                        }
                    }
                    // Synced boats use full horizontal speed with no acceleration ramp, because
                    // their timer is never advanced.
                    float m_vSpeedxz = Mathf.Sqrt(m_vSpeed.x * m_vSpeed.x + m_vSpeed.z * m_vSpeed.z);
                    dataMediator.setBoatStateIsDirty(true);

                    // The step follows the synced heading's length, and MoveTowards below still
                    // keeps each axis from passing dest.
                    deltaSpeed = m_boatParamDir * m_vSpeedxz;
                    deltaSpeed = deltaSpeed * deltaTime;
                    deltaSpeed.y = 0;
                    // MoveTowards takes a non-negative step, so the components are made absolute;
                    // the direction comes from dest.
                    if (deltaSpeed.x < 0)
                    {
                        deltaSpeed.x = -deltaSpeed.x;
                    }
                    if (deltaSpeed.z < 0)
                    {
                        deltaSpeed.z = -deltaSpeed.z;
                    }
                    nextPosition.x = Mathf.MoveTowards(currentPosition.x, dest.x, deltaSpeed.x);
                    nextPosition.z = Mathf.MoveTowards(currentPosition.z, dest.z, deltaSpeed.z);
                } else
                {
                    // Unit direction to dest, with y cleared afterwards to keep steering
                    // horizontal.
                    m_boatParamDir = Vector3.Normalize(dest - currentPosition);
                    m_boatParamDir.y = 0;
                    // Maximum turn in radians for this frame.
                    float maxDeltaSpeed = cw * deltaTime;

                    Vector3 right = m_activityVisualController.getVisualObject().transform.right;
                    Vector3 heading = Vector3.RotateTowards(right, m_boatParamDir, maxDeltaSpeed, 0);

                    // The visual is rotated right away, and the same heading is stored as the boat
                    // forward below.
                    m_activityVisualController.getVisualObject().transform.right = heading;

                    float m_vSpeedxz = Mathf.Sqrt(m_vSpeed.x * m_vSpeed.x + m_vSpeed.z * m_vSpeed.z);
                    // Speed ramps linearly from 0 to full over cv seconds of acc time, e.g. cv 0.2
                    // and 0.1 s elapsed gives half speed.
                    m_vSpeedxz = Mathf.MoveTowards(0, m_vSpeedxz, m_vSpeedxz * m_boatParamAccTimeCount / cv);

                    // Angle that remains between the turned heading and the desired direction
                    // after this frame's rotation.
                    float angle = Mathf.Abs(Vector3.Angle(heading, m_boatParamDir));

                    dataMediator.setBoatStateIsDirty(true);
                    dataMediator.setBoatForward(heading);

                    // A heading already exactly on target counts as the final approach.
                    bool lastStep = (angle == 0);
                    // Once aligned within 5 degrees the boat moves straight at the destination;
                    // until then it moves along its current heading, so it curves in.
                    if (!lastStep && angle < DEFAULT_CAMERA_PARAM_MIN_ANGLE)
                    {
                        lastStep = true;
                        heading = m_boatParamDir;

                        m_activityVisualController.getVisualObject().transform.right = heading;
                        dataMediator.setBoatForward(heading);
                    }
                    if (lastStep)
                    {
                        // Aligned boats move at ramped speed along the target direction, each axis
                        // clamped by MoveTowards so it cannot pass dest.
                        deltaSpeed = m_boatParamDir * m_vSpeedxz;
                        deltaSpeed = deltaSpeed * deltaTime;
                        deltaSpeed.y = 0;
                        if (deltaSpeed.x < 0)
                        {
                            deltaSpeed.x = -deltaSpeed.x;
                        }
                        if (deltaSpeed.z < 0)
                        {
                            deltaSpeed.z = -deltaSpeed.z;
                        }
                        nextPosition.x = Mathf.MoveTowards(currentPosition.x, dest.x, deltaSpeed.x);
                        nextPosition.z = Mathf.MoveTowards(currentPosition.z, dest.z, deltaSpeed.z);
                    } else
                    {
                        // While still turning, the step is added along the current heading without
                        // clamping, so the boat moves in an arc.
                        deltaSpeed = heading * m_vSpeedxz;
                        deltaSpeed = deltaSpeed * deltaTime;
                        deltaSpeed.y = 0;
                        nextPosition.x = currentPosition.x + deltaSpeed.x;
                        nextPosition.z = currentPosition.z + deltaSpeed.z;
                    }
                }
            }

            // Only horizontal movement goes through the offset, so height stays whatever the
            // visual controller keeps.
            moveOffset = nextPosition - currentPosition;
            moveOffset.y = 0;
            this.m_activityVisualController.setPositionOffset(moveOffset);

            if (agent != null)
            {
                // remainDistance and moveDistance are from before any steering recalculation, so
                // arrival uses the unrotated step.
                if (remainDistance < moveDistance)
                {
                    // On arrival the agent is placed exactly at the point and then told to
                    // continue to its next position.
                    agent.warpPosition(nextPosition);
                    agent.moveOn();
                } else
                {
                    // Otherwise the agent is synced to the new position so its next position
                    // follows the boat.
                    agent.updatePosition(nextPosition, true);
                }
            }

            return true;
        }

        protected override void updateStateInner(float deltaTime)
        {
            if (isMyState())
            {
                // Guard that deactivates instead of moving when there are no params.
                if (m_moveParams == null)
                {
                    deactiveImmediately();
                    return;
                }

                // Boat movement replaces the normal movement for this frame.
                if (updateBoatStateInner(deltaTime))
                {
                    return;
                }

                // Position, offset and per-frame step are computed fresh every frame from
                // m_vSpeed.
                Vector3 currentPosition = this.m_activityVisualController.getPosition();
                Vector3 nextPosition = currentPosition;
                Vector3 moveOffset = Vector3.zero;
                Vector3 deltaSpeed = m_vSpeed * deltaTime;

                if (m_moveParams.moveStraightly)
                {
                    // x and z advance independently, so with different speeds the path is not a
                    // straight line until one axis arrives.
                    nextPosition.x = Mathf.MoveTowards(currentPosition.x, m_moveParams.destPoint().x, deltaSpeed.x);
                    // Uses destPoint on each axis, ignoring any path points, because straight
                    // moves skip the agent.
                    nextPosition.z = Mathf.MoveTowards(currentPosition.z, m_moveParams.destPoint().z, deltaSpeed.z);

                    moveOffset = nextPosition - currentPosition;
                    moveOffset.y = 0;

                    this.m_activityVisualController.setPositionOffset(moveOffset);
                } else
                {
                    // Without an agent, a non-straight move does not move at all this frame.
                    IFightAgent agent = m_activityVisualController.getFightAgent();
                    if (agent != null)
                    {
                        // Off-link check runs once after a new destination is set; a handled link
                        // ends this frame.
                        if (m_checkOfflink)
                        {
                            // Cleared before the check, so the off-link test runs only once per
                            // new destination even when nothing is handled.
                            m_checkOfflink = false;
                            if (!agent.isOfflinkMoving())
                            {
                                if (updateOfflink(agent))
                                {
                                    return;
                                }
                            }
                        }
                        Vector3 dest = Vector3.zero;
                        if (!agent.isOfflinkMoving())
                        {
                            dest = agent.getNextPosition();
                        } else
                        {
                            // During an off-link move the character heads for the link end and is
                            // placed directly rather than offset.
                            dest = agent.getCurrentOffLinkEndPoint();
                        }

                        // Same per-axis step and snap test as in the boat path. Example: a step of
                        // (0.3, 0.4) gives moveDistance 0.5.
                        nextPosition.x = Mathf.MoveTowards(currentPosition.x, dest.x, deltaSpeed.x);
                        nextPosition.z = Mathf.MoveTowards(currentPosition.z, dest.z, deltaSpeed.z);
                        float moveDistance = Mathf.Sqrt(deltaSpeed.x * deltaSpeed.x + deltaSpeed.z * deltaSpeed.z);
                        float remainDistance = Vector2.Distance(new Vector2(dest.x, dest.z), new Vector2(nextPosition.x, nextPosition.z));

                        if (remainDistance < moveDistance)
                        {
                            nextPosition = dest;
                        }

                        moveOffset = nextPosition - currentPosition;
                        moveOffset.y = 0;
                        if (m_moveParams.target != null && !m_moveParams.target.isDead())
                        {
                            // With a live target the character keeps facing the target instead of
                            // the move direction.
                            setDirection(m_moveParams.target.getPosition() - nextPosition);
                        } else
                        {
                            // Without a live target, facing follows the movement offset.
                            // setDirection only turns in 360 mode.
                            setDirection(moveOffset);
                        }

                        if (!agent.isOfflinkMoving())
                        {
                            this.m_activityVisualController.setPositionOffset(moveOffset);
                        } else
                        {
                            // During an off-link move the position is set directly, which may also
                            // move it vertically along the link.
                            this.m_activityVisualController.setPositionDirectly(nextPosition);
                        }

                        if (remainDistance < moveDistance)
                        {
                            // Arrival at the agent's next point: the agent is warped there and
                            // advanced. Otherwise it is only synced to the new position.
                            agent.warpPosition(nextPosition);
                            agent.moveOn();
                        } else
                        {
                            agent.updatePosition(nextPosition, true);
                        }

                    }
                }
            }
        }

        public override void lateUpdateStateInner(float deltaTime)
        {
            if (isMyState())
            {
                // Guard that matches the one in updateStateInner.
                if (m_moveParams == null)
                {
                    deactiveImmediately();
                    return;
                }

                if (m_moveParams.moveStraightly)
                {
                    // Arrival tolerance uses the larger of x and z speed for one frame, e.g.
                    // speeds 3 and 2 at 0.02 s give 0.06.
                    float moveDistance = m_vSpeed.x;
                    // Takes the larger of the x and z speeds as the arrival tolerance.
                    if (moveDistance < m_vSpeed.z)
                    {
                        moveDistance = m_vSpeed.z;
                    }
                    moveDistance = moveDistance * deltaTime;
                    Vector3 currentPosition = this.m_activityVisualController.getPosition();
                    float remainDistance = Vector2.Distance(new Vector2(currentPosition.x, currentPosition.z), new Vector2(m_moveParams.destPoint().x, m_moveParams.destPoint().z));
                    if (remainDistance < moveDistance)
                    {
                        // Normal arrival passes false. Only a triggered off-link passes true, and
                        // the base onAutoMoveEnd ignores the flag.
                        onAutoMoveEnd(false, currentPosition);
                    }
                } else
                {
                    IFightAgent agent = m_activityVisualController.getFightAgent();
                    if (agent != null)
                    {
                        // The agent reports its path as done. Arrival is still measured against
                        // the final destPoint, not against a path point.
                        if (agent.isMoveEnd())
                        {
                            float moveDistance = m_vSpeed.x;
                            if (moveDistance < m_vSpeed.z)
                            {
                                moveDistance = m_vSpeed.z;
                            }
                            moveDistance = moveDistance * deltaTime;
                            Vector3 currentPosition = m_activityVisualController.getPosition();
                            float remainDistance = Vector2.Distance(new Vector2(currentPosition.x, currentPosition.z), new Vector2(m_moveParams.destPoint().x, m_moveParams.destPoint().z));
                            if (remainDistance < moveDistance)
                            {
                                // Ends at the agent's position rather than the visual position
                                // used for the distance check.
                                onAutoMoveEnd(false, agent.getPosition());
                            } else
                            {
                                // When the agent stops short, the destination is set again and
                                // off-links are rechecked next update.
                                m_checkOfflink = true;
                                agent.setDestination(m_moveParams.destPoint(), null);
                            }
                        } else if (!agent.isOfflinkMoving())
                        {
                            if (updateOfflink(agent))
                            {
                                return;
                            }
                            // Chasing is on only for a nonzero maxChaseTime and a live target; the
                            // total time ends it, and the destination is refreshed every
                            // chaseUpdateTime.
                            if (m_moveParams.maxChaseTime != 0 && m_moveParams.target != null && !m_moveParams.target.isDead())
                            {
                                // Both counters advance only while the target is alive and
                                // maxChaseTime is nonzero.
                                m_chaseCounter += deltaTime;
                                m_chaseTotalCounter += deltaTime;
                                if (m_chaseTotalCounter >= m_moveParams.maxChaseTime)
                                {
                                    // Chase timeout ends the move wherever the agent currently is.
                                    onAutoMoveEnd(false, agent.getPosition());
                                } else if (m_chaseCounter >= m_moveParams.chaseUpdateTime)
                                {
                                    // The interval is subtracted rather than reset so leftover
                                    // time carries into the next refresh.
                                    m_chaseCounter = m_chaseCounter - m_moveParams.chaseUpdateTime;
                                    Vector3 V = m_moveParams.target.getPosition();
                                    agent.setDestination(V, null);
                                    // Only flip-x facing is updated on refresh. 360 facing already
                                    // follows the target each frame through setDirection.
                                    if (m_moveParams.directions == DirectionConfigNumber.USE_FLIP_X)
                                    {
                                        Vector3 P = m_activityVisualController.getPosition();
                                        if (V.x < P.x)
                                        {
                                            m_activityVisualController.turnLeft();
                                        } else
                                        {
                                            m_activityVisualController.turnRight();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the current off-link was handled, which ends normal movement for this
        /// frame.
        /// </summary>
        protected bool updateOfflink(IFightAgent agent)
        {
            // With no current off-link the method returns false and movement continues normally.
            SceneTriggerOffLink offLink = agent.getOffLink();
            if (offLink != null)
            {
                // A link with no action is finished at once and the agent moves on, which still
                // uses up this frame.
                if (offLink.offlinkType == SceneConfigEnums.OffLinkType.None)
                {
                    agent.completeCurrentOffLink();
                    agent.moveOn();
                    return true;
                } else if (offLink.offlinkType == SceneConfigEnums.OffLinkType.Move)
                {
                    // A movement link is activated from the nearer end, and the agent then moves
                    // along it through isOfflinkMoving.
                    Vector3 currentPosition = this.m_activityVisualController.getPosition();
                    // The nearer endpoint decides the direction: index 0 from start, 1 from end.
                    if (Vector3.Distance(currentPosition, offLink.offlink.startTransform.position) <= Vector3.Distance(currentPosition, offLink.offlink.endTransform.position))
                    {
                        agent.activeCurrentOffLink(0);
                    } else
                    {
                        agent.activeCurrentOffLink(1);
                    }
                    return true;
                } else if (offLink.offlinkType == SceneConfigEnums.OffLinkType.DoBehavior)
                {
                    Vector3 currentPosition = this.m_activityVisualController.getPosition();
                    // Ties go to the start, because the comparison uses less-than-or-equal.
                    bool startIsCurrent = Vector3.Distance(currentPosition, offLink.offlink.startTransform.position) <= Vector3.Distance(currentPosition, offLink.offlink.endTransform.position);
                    SceneActionTriggerPoint triggerPoint = null;
                    // Index 0 means entering from the start. It changes to 1 only for a
                    // bidirectional link entered from the end.
                    int changeOffLinkIndex = 0;
                    if (startIsCurrent)
                    {
                        triggerPoint = offLink.startTriggerPoint;
                    } else if (offLink.offlink.biDirectional)
                    {
                        triggerPoint = offLink.endTriggerPoint;
                        changeOffLinkIndex = 1;
                    }

                    // Entering a one-way link from its end leaves triggerPoint null, so nothing is
                    // triggered and false is returned.
                    if (triggerPoint != null)
                    {
                        PlayerDataMediator dataMediator = (PlayerDataMediator)m_activityDataMediator;

                        bool canTrigger = true;

                        RoleData roleData = dataMediator.getPlayerData();
                        // Self-only triggers never fire for other players' characters.
                        if (triggerPoint.judgeRoleSelf && roleData.uniqueID != GameCommonInfo.MY_UID)
                        {
                            canTrigger = false;
                        } else
                        {
                            // Every other trigger is filtered by role type, sub type and group
                            // ids.
                            if (!triggerPoint.canTriggerRole(roleData.getType(), roleData.getSubType(), roleData.groupID, roleData.subGroupID))
                            {
                                canTrigger = false;
                            }
                        }
                        if (canTrigger)
                        {
                            // The link is activated and locked before the trigger is queued, so
                            // the agent does not try to handle the same link again.
                            agent.activeCurrentOffLink(changeOffLinkIndex);
                            agent.lockOfflink();
                            dataMediator.increaseNextTriggerCounter();
                            dataMediator.addNextTrigger(triggerPoint, true, false);
                            // The move is resumed after the triggered action through this end
                            // action; the listener is moved to it so completion is reported once.
                            MoveAction endAction = new MoveAction();
                            endAction.moveState = getStateID();
                            endAction.origin = currentPosition;
                            endAction.dest = m_moveParams.destPoint();
                            endAction.directions = m_moveParams.directions;
                            endAction.faceTarget = m_moveParams.target;
                            // The follow-up action moves straight only when the mediator reports
                            // synced keys. Otherwise it uses the agent.
                            endAction.moveStraightly = m_activityDataMediator.IsSyncKey();
                            // Speed and behavior are carried over only if this move replaced them.
                            // Otherwise the end action keeps its own defaults.
                            if (m_moveParams.needReplaceSpeed)
                            {
                                endAction.replaceSpeed = m_moveParams.replaceSpeed;
                                endAction.replaceBehavior = m_moveParams.replaceBehavior;
                            }

                            // Only a MoveAction user object passes its listener on. Clearing the
                            // old one leaves exactly one action that can report completion.
                            MoveAction oldUserObject = m_moveParams.userObject as MoveAction;
                            if (null != oldUserObject)
                            {
                                endAction.setActionEventListener(oldUserObject.getActionEventListener());
                                oldUserObject.setActionEventListener(null);
                            }

                            // The end action is stored on the mediator to run after the queued
                            // trigger.
                            dataMediator.setNextTriggerEndAction(endAction);
                            // The move ends as successful because the trigger takes over.
                            onAutoMoveEnd(true, m_activityVisualController.getPosition());
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        protected void updateSpeed()
        {
            // Speed is rebuilt from zero on every activation, and y always stays zero.
            m_vSpeed.Set(0, 0, 0);
            // Resetting here restarts the boat acceleration ramp for every new move.
            m_boatParamAccTimeCount = 0;

            if (isBoatMove())
            {
                // Ride scenes use ride carrier settings, otherwise boat; cv is acceleration time
                // and cw rotation speed.
                int type = m_activityDataMediator.getSceneMoveType() == SeaBagConfigData.MOVE_WITH_FOOT ? CarrierInfo.NORMAL_RIDE : CarrierInfo.NORMAL_BOAT;
                // Ride and boat settings are read for the carrier type chosen by the scene's move
                // type.
                cv = m_activityDataMediator.getRoleData().getCarrierAccTime(type);
                cw = m_activityDataMediator.getRoleData().getCarrierRotSpeedMove(type);
            }


            // A replaced speed ignores run and walk and is only scaled by the mediator's speed
            // scale.
            if (m_moveParams.needReplaceSpeed)
            {
                // A replaced speed maps its y component to world z.
                m_vSpeed.x = m_moveParams.replaceSpeed.x * m_activityDataMediator.getSpeedScale();
                m_vSpeed.z = m_moveParams.replaceSpeed.y * m_activityDataMediator.getSpeedScale();
            } else
            {
                PlayerDataMediator dataMediator = (PlayerDataMediator)m_activityDataMediator;
                RoleData roleData = dataMediator.getPlayerData();
                // The scale is fixed at 1, so only getSpeedScale changes the run or walk speed.
                float scale = 1;

                // Run speed is used only when the current state is RUN. Every other state,
                // including this one, uses walk speed.
                if (m_activityDataMediator.getState() == (uint)PlayerStateDefine.RUN)
                {
                    // Example: run speed (4,2) with speed scale 1.5 gives m_vSpeed (6,0,3), where
                    // 2 becomes world z.
                    m_vSpeed.x = m_activityDataMediator.getRunSpeed().x * scale * m_activityDataMediator.getSpeedScale();
                    m_vSpeed.z = m_activityDataMediator.getRunSpeed().y * scale * m_activityDataMediator.getSpeedScale();
                } else
                {
                    m_vSpeed.x = m_activityDataMediator.getWalkSpeed().x * scale * m_activityDataMediator.getSpeedScale();
                    m_vSpeed.z = m_activityDataMediator.getWalkSpeed().y * scale * m_activityDataMediator.getSpeedScale();
                }
            }

            Vector3 P = m_activityVisualController.getPosition();
            // A live target decides facing. Otherwise the destination does, and the fixed left or
            // right modes apply only without a target.
            if (m_moveParams.target != null && !m_moveParams.target.isDead())
            {
                Vector3 E = m_moveParams.target.getPosition();
                // Flip-x faces left when the target is left of the character, and right otherwise,
                // including when x is equal.
                if (m_moveParams.directions == DirectionConfigNumber.USE_FLIP_X)
                {
                    if (E.x < P.x)
                    {
                        m_activityVisualController.turnLeft();
                    } else
                    {
                        m_activityVisualController.turnRight();
                    }
                } else if (m_moveParams.directions == DirectionConfigNumber.USE_DIRECTION_360)
                {
                    // Boats skip 360 turning because updateBoatStateInner steers them.
                    if (!isBoatMove())
                    {
                        m_activityVisualController.turnRealDirection(E - P);
                    }
                }

            } else
            {
                if (m_moveParams.directions == DirectionConfigNumber.USE_FLIP_X)
                {
                    if (m_moveParams.destPoint().x < P.x)
                    {
                        m_activityVisualController.turnLeft();
                    } else
                    {
                        m_activityVisualController.turnRight();
                    }
                } else if (m_moveParams.directions == DirectionConfigNumber.USE_FLIP_X_Right)
                {
                    // Fixed-right and fixed-left modes ignore where the destination is.
                    m_activityVisualController.turnRight();
                } else if (m_moveParams.directions == DirectionConfigNumber.USE_FLIP_X_Left)
                {
                    m_activityVisualController.turnLeft();
                } else if (m_moveParams.directions == DirectionConfigNumber.USE_DIRECTION_360)
                {
                    if (!isBoatMove())
                    {
                        m_activityVisualController.turnRealDirection(m_moveParams.destPoint() - P);
                    }
                }
            }



            // Straight moves bypass the fight agent.
            if (m_moveParams.moveStraightly)
            {
                return;
            }

            IFightAgent agent = m_activityVisualController.getFightAgent();
            if (agent != null)
            {
                // The agent is activated at the current position before a destination is set.
                agent.active(m_activityVisualController.getPosition());
                if (m_moveParams.pathPoint != null && m_moveParams.pathPoint.Count > 0)
                {
                    // A given path is handed to the agent; only without one are off-links checked
                    // after the first update.
                    agent.setDestination(m_moveParams.destPoint(), m_moveParams.pathPoint);
                } else
                {
                    // Without a given path, the first agent update checks for an off-link at the
                    // start of the route.
                    m_checkOfflink = true;
                    agent.setDestination(m_moveParams.destPoint(), null);
                }
            }
        }

        protected void tryChase2Target()
        {
        }

        /// <summary>
        /// Only 360 mode turns here. Flip-x modes keep the facing set by updateSpeed and by chase
        /// refreshes.
        /// </summary>
        protected void setDirection(Vector3 dir)
        {
            if (m_moveParams.directions == DirectionConfigNumber.USE_DIRECTION_360)
            {
                m_activityVisualController.turnRealDirection(dir);
            }
        }


        /// <summary>
        /// Deactivation comes first, so the state has already been left by the time the listener is
        /// notified.
        /// </summary>
        protected virtual void onAutoMoveEnd(bool bSuccess, Vector3 position)
        {
            deactiveImmediately();
            notifyControlListener();
        }
    }
}
