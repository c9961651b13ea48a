/*
 * Drives one player, m_player, to follow another, m_targetPlayer. It registers as the target's
 * follow-event listener, and when the target's position changes it aims for a point one base
 * distance behind the target's direction. tryWalkTo sorts the follower's distance into bands that
 * either stop it, nudge it outward, or issue a move with a speed scale interpolated from the
 * static m_speedScale. m_moving is set by doMove and cleared by doStop or onMoveCompleted, and
 * Update only runs while it is clear. m_locked blocks every move. The walk and run multipliers and
 * the speed scales are static, read once from const config 25, and shared by all instances.
 */
using UnityEngine;

namespace CyviDor
{
	public class CityFollowAI : MonoBehaviour, IPlayerFollowEventListener, IPlayerMoveEventListener, IAIBase
	{
		protected IPlayer m_targetPlayer = null;
		protected IPlayer m_player = null;
		protected float m_distance = 0.0f;
        private bool m_moving = false;
        private bool m_locked = false;

        private MoveAction m_cachedMoveAction = null;
        private StopAction m_cachedStopAction = null;

        private static bool m_initDistance = false;
			
		protected static Vector3 m_speedScale = new Vector3( 1.0f , 1.0f, 6.0f );
		protected static float m_walkDistance = 0.0f;
		protected static float m_runDistance = 0.0f;
		private float m_curScale = 1.0f;

		public virtual void StartAI ()
		{
			this.enabled = true;
			initDistances();
		}

		public virtual void StopAI ()
		{
			// A stop is sent only when a move is in progress and the AI is not locked, and
			// playBehavior(1) follows that stop.
			if(this.enabled && m_moving && !m_locked)
            {
				doStop();
				m_player.playBehavior(1, false);
			}
			this.enabled = false;
		}

		public virtual void ResetAI ()
		{

		}

		public virtual void ResetAIState ()
		{

		}

        public void LockAI()
        {
            m_locked = true;
            // The stop is forced because m_moving may already be false while a move action is
            // still running.
            doStop(true);
        }

        public void UnLockAI()
        {
            m_locked = false; 
        }

		public virtual void Update()
		{
			// While a move is running or the AI is locked, per-frame logic is skipped.
			if(!m_locked && !m_moving)
				updateInner( Time.deltaTime );
		}

		protected virtual void updateInner(float deltaTime)
		{

		}

		public void reset()
		{
			if(m_locked)
				return;

			doStop( true );
		}
		
		protected static void initDistances()
		{
			if(m_initDistance)
				return;

			m_initDistance = true;

			ConstConfigData constData = ConfigDataManagerCenter.getConstConfig(25);
			if(constData != null)
			{
				m_walkDistance = (float)constData.getFirstIntValue();
				m_runDistance = (float)constData.getSecondIntValue();
				// The third and fourth config values are percentages: a value of 150 gives a speed
				// scale of 1.5. m_speedScale.x is never changed here, and without config the
				// scales stay at (1, 1, 6).
				if(constData.getValueList().Count > 2)
					m_speedScale.y = (float)constData.getValueList()[2] * 0.01f;

				if(constData.getValueList().Count > 3)
					m_speedScale.z = (float)constData.getValueList()[3] * 0.01f;
			}
			else
			{
				m_walkDistance = 2.0f;
				m_runDistance = 20.0f;
			}
		}

		public void setPlayer(IPlayer player)
		{
			m_player = player;

			if(m_player != null)
				m_player.getFighter().getPlayerSprite().setAllowThroughCollideSides(true);
		}

		public void setTargetPlayer(IPlayer player, bool updatePos = false)
		{
			// For the same target, this only re-registers as listener if something replaced it,
			// and snaps position only when updatePos is set.
			if(m_targetPlayer == player)
			{
				if(m_targetPlayer != null)
				{
					if(m_targetPlayer.getFollowEventListener() != this)
						m_targetPlayer.setFollowEventListener(this);

					if(updatePos)
						updateInitPosition();
				}

				return;
			}

			// The old target is cleared only if this instance is still its listener, so another
			// listener is left in place.
			if(m_targetPlayer != null && m_targetPlayer.getFollowEventListener() == this)
				m_targetPlayer.setFollowEventListener(null);

			m_targetPlayer = player;

			if(m_targetPlayer != null)
			{
				updateInitPosition();
				m_targetPlayer.setFollowEventListener(this);
			}
		}

		protected float getBaseDistance()
		{
			// The base distance is the sum of both radii times the follower's scale, so m_player
			// must be set first.
			return m_distance * m_player.getPlayerScale();
		}

		protected void updateInitPosition()
		{
			if(null == m_targetPlayer.getVisualObject())
				return;
			
			// The spacing is refreshed even when locked, but the position is not moved.
			m_distance = m_player.getPlayerRadius() + m_targetPlayer.getPlayerRadius();
			
			if(m_locked)
				return;
			
			Vector3 position = m_targetPlayer.getPosition3();
			
			Vector3 dir = m_targetPlayer.getVisualObject().transform.localEulerAngles;
			// The target's y rotation turns +x, so the follower is placed that far behind it. For
			// a rotation of 0 the point is target − right × base.
			dir = Quaternion.AngleAxis(dir.y, Vector3.up) * Vector3.right;
            
            Vector3 destination = position - dir * getBaseDistance();
			m_player.setInitPosition3(destination, true, false);

			m_player.turnRealDirection( position - m_player.getPosition3() );
		}

		protected void updatePositionDirectly( Vector3 position, Vector3 direction, bool isFaceRight = false)
		{
			if( Vector3.SqrMagnitude(direction) < 0.00001f )
			{
				if(isFaceRight)
					direction = Vector3.right;
				else
					direction = Vector3.left;
			}
            
            Vector3 destination = position - direction * getBaseDistance();
			if( tryMoveTo( position, destination ) )
			{
				m_player.turnRealDirection( position - m_player.getPosition3() );
			}
		}

		protected virtual bool tryMoveTo( Vector3 targetPosition, Vector3 destination )
        {
			if(!this.enabled)
				return false;

			if(m_locked)
				return false;

			if(m_player == null)
				return false;

			uint moveState = tryWalkTo( targetPosition, destination );
			// tryWalkTo returns 1 when it has already stopped or moved the follower itself, and 2
			// or 4 to request a move at m_curScale. A return of 0 means the follower is beyond run
			// range, so it moves in state 4 at the top scale z.
			if(moveState != 0)
			{
				if(moveState != 1)
				{
					updateSpeedScale(m_curScale);
					doMove(destination, moveState);
				}
				return true;
			}

			updateSpeedScale(m_speedScale.z);
			doMove(destination, 4);
			return true;
		}

		protected bool updateSpeedScale(float destScale)
		{
			// This returns true only when the scale actually changed; tryWalkTo uses that to
			// decide whether to force a stop.
			if(m_player.getFighter().getPlayerDataMediator().getSpeedScale() == destScale)
				return false;

			m_player.getFighter().getPlayerDataMediator().setSpeedScale(destScale);

			return true;
		}

		protected virtual uint tryWalkTo( Vector3 targetPosition, Vector3 destination )
		{
			Vector3 position = m_player.getPosition3();
			float dist = Vector2.Distance(new Vector2(targetPosition.x, targetPosition.z), new Vector2(position.x, position.z));


			if(targetIsMoving())
			{
				dist = Vector2.Distance(new Vector2(destination.x, destination.z), new Vector2(position.x, position.z));;

				// While the target is in fighter state 2 or 4, the follower is always sent in
				// state 4. The 0.1 scale inside walk range keeps it from catching up and stopping
				// over and over.
				if(dist <= getBaseDistance() * m_walkDistance)
				{
					//用以防止抖动
					m_curScale = 0.1f;
				}
				else if(dist <= getBaseDistance() * m_runDistance)
				{
                    // Mathf.Lerp clamps t to 0–1. For example, with base 1, walk 2, run 20, y 1, z
                    // 6 and distance 11: t = 9/19 ≈ 0.47, giving a scale of about 3.37.
                    m_curScale = Mathf.Lerp( m_speedScale.y, m_speedScale.z, (dist - getBaseDistance() * m_walkDistance)/(getBaseDistance() * m_runDistance - getBaseDistance()) );
                }
                else
                {
                    m_curScale = m_speedScale.z;
                }
                return 4;
            }

			// When closer than half the base distance to a still target, the follower steps
			// outward to half the base distance, using a random direction if the two points match.
			if( dist < getBaseDistance() * 0.5f)
			{
				Vector3 dir = Vector3.Normalize(destination - targetPosition);
                if (dir.x == 0.0f && dir.z == 0.0f)
                {
                    dir = (Vector3)Random.insideUnitSphere;
                }
				dir.y = 0.0f;
				destination = targetPosition + dir * getBaseDistance() * 0.5f;

				if(updateSpeedScale(m_speedScale.x))
				{
					// When the scale changes, the current move is force-stopped so the new scale
					// takes effect.
					doStop(true);
				}

				doMove(destination, 2);

				return 1;
			}
			else if(dist <= getBaseDistance())
			{
                // Between half and the full base distance, the follower is close enough, so it
                // stops.
                doStop(false);
                return 1;
			}

            dist = Vector2.Distance(new Vector2(destination.x, destination.z), new Vector2(position.x, position.z));
			if( dist <= getBaseDistance() * m_walkDistance)
			{
                // Inside walk range the scale runs from x at one base distance to y at the walk
                // edge. For example, with base 1 and walk 2, a distance of 1.5 gives the midpoint
                // of x and y.
                m_curScale = Mathf.Lerp(m_speedScale.x, m_speedScale.y, (dist - getBaseDistance() ) / (getBaseDistance() * m_walkDistance - getBaseDistance()));
			return 2;
			}
			else if(dist <= getBaseDistance() * m_runDistance)
			{
			m_curScale = Mathf.Lerp( m_speedScale.y, m_speedScale.z, (dist - getBaseDistance() * m_walkDistance)/(getBaseDistance() * m_runDistance - getBaseDistance()) );
			return 4;
			}
			else
			{
				return 0;
			}
		}

		protected bool targetIsMoving()
			{
			return m_targetPlayer != null && (m_targetPlayer.getFighter().getState() == 2 || m_targetPlayer.getFighter().getState() == 4);
			}
			
		protected virtual void transportTo( Vector3 destination )
        {
			doStop();

			m_player.setPosition3Directly(destination, 0, true);
		}
			
		protected virtual void doMove(Vector3 position, uint state)
        {
            m_moving = true;
            if (m_cachedMoveAction == null)
            {
                m_cachedMoveAction = new MoveAction();
            }
            else
            {
                m_cachedMoveAction.reset();
            }

            m_cachedMoveAction.dest = position;
            // One MoveAction is reused and reset each time. m_moving stays true until
            // onMoveCompleted or doStop clears it.
            m_cachedMoveAction.directions = 360;
            m_cachedMoveAction.moveState = state;
            m_cachedMoveAction.moveStraightly = true;
            m_player.getFighter().doAction(m_cachedMoveAction);
        }
			
		protected void doStop(bool forced = false )
        {
            // A forced stop is always sent; an unforced one only if a move is in progress.
            if (!forced && !m_moving)
                return;

			m_moving = false;

            if (m_cachedStopAction == null)
            {
                m_cachedStopAction = new StopAction(-1, -1, -1);
            }
            else
            {
                m_cachedStopAction.reset();
            }
			m_player.getFighter().doAction(m_cachedStopAction);
		}
			
		public void setPositionDirectly(Vector3 position, Vector3 direction, bool isFaceRight )
		{
			if(m_player == null)
				return;

			if(m_targetPlayer == null)
				return;

			// The follower is teleported behind the given position, and any running move is
			// stopped first.
			transportTo( position - direction * getBaseDistance() );
		}

		private void OnDestroy() 
		{
			if( m_targetPlayer != null )
			{
				// This only clears the listener if it is still this instance, mirroring
				// setTargetPlayer.
				if(m_targetPlayer.getFollowEventListener() == this)
					m_targetPlayer.setFollowEventListener(null);
			}

			m_targetPlayer = null;
			m_player = null;
		}

        /** 移动能力事件处理 */
        public void onMoveCompleted(IPlayer player, Vector3 position)
        {
			// Clearing this lets Update run updateInner again.
			m_moving = false;
        }

        public void onPlayerPositionChangedDirectly(IPlayer player, Vector3 position)
        {
            // Position events are ignored while disabled, locked, or without both players set.
            if(!this.enabled)
				return;

			if(m_locked)
				return;

			if(m_player == null)
				return;

			if(m_targetPlayer == null)
				return;

			onPlayerPositionChangedDirectlyInner(player, position);
		}

		/** 移动能力事件处理 */
        public void onPlayerPositionChanged(IPlayer player, Vector3 position, Vector3 offset )
        {
			if(!this.enabled)
				return;

			if(m_locked)
				return;

			if(m_player == null)
				return;

			if(m_targetPlayer == null)
				return;

            onPlayerPositionChangeInner(player, position, offset);
        }
			
		protected virtual void onPlayerPositionChangedDirectlyInner(IPlayer player, Vector3 position)
		{
			Vector3 formerDirection = player.getDirection();
			
			// The follower snaps behind the new point, and updatePositionDirectly then may issue a
			// move using the target's own direction and facing.
			Vector3 destination = position - formerDirection * getBaseDistance();
			m_player.setPosition3Directly(destination, 0, true);
			
			updatePositionDirectly(position, m_targetPlayer.getDirection(), m_targetPlayer.getFighter().isFaceRight());
		}
			
		protected virtual void onPlayerPositionChangeInner(IPlayer player, Vector3 position, Vector3 offset)
		{
			Vector3 formerDirection = player.getDirection();
			
			// 计算目标地点
			Vector3 destination = position - formerDirection * getBaseDistance();
			
			// The follower turns toward the new position only when tryMoveTo accepted the move.
			if( tryMoveTo( position, destination ) )
			{
				m_player.turnRealDirection( position - m_player.getPosition3() );
			}
		}
	}
}
