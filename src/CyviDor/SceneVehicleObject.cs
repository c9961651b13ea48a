/*
 * Moves a vehicle object through a CharacterController each step and reports where a rider locked
 * to it should stand and face. activeVehicle must run before update because it resolves
 * components, creates a physics cube whose roll the vehicle follows, and records the lock point's
 * base local position. update calls updateWithController, which first probes the ground with a
 * downward raycast and, if nothing is hit, falls back to controllerComp.Move. It then blends the
 * roll toward the cube's and, with jumping off, shifts the lock point along that roll. The
 * collision flags are cleared every step and set again by the raycast and by
 * OnControllerColliderHit during Move.
 */
using UnityEngine;

namespace CyviDor
{
	public class SceneVehicleObject : MonoBehaviour 
	{
		public Transform            lockPosition;
		public string               defaultAnimation = string.Empty;
		public ScenePartConfigData.PartDirection localDirection;
		public Animation            animationComp;
		public CharacterController  controllerComp;

		/// <summary>
		/// Guards activeVehicle and deativeVehicle so each acts only once per switch of state.
		/// </summary>
		private bool                m_isActivated;
		private Transform           m_transform;
		/// <summary>
		/// When true, the ground probe keeps the vehicle's own vertical offset and update returns
		/// whether it touched ground. When false, the vehicle snaps to ground and the vertical
		/// offset raises or lowers the lock point instead.
		/// </summary>
		private bool                m_jumpAvailable;
		/// <summary>
		/// Steepest walkable slope in degrees. With 60, tan(30°) is about 0.577, so a horizontal
		/// step of 1 lets the probe start about 0.577 higher.
		/// </summary>
		private int                 m_maxSlope = 60;
		/// <summary>
		/// Serves both as the extra length of the probe ray below the current height and as the
		/// downward move when the probe finds nothing with jumping off.
		/// </summary>
		private float               m_fallSpeed = 0.5f;
		private bool                m_collisionAbove;
		private bool                m_collisionBelow;
		/// <summary>
		/// Local position of lockPosition taken at activation; the lock point is never placed below
		/// its height.
		/// </summary>
		private Vector3             m_baseLockPosition = Vector3.zero;
		private Vector3             m_lastPosition = Vector3.zero;
		private Vector3             m_currentPosition = Vector3.zero;
		private bool                m_lastFlyUp = false;
		/// <summary>
		/// Physics cube whose rotation about Z sets the vehicle's roll.
		/// </summary>
		private Rigidbody           m_rotationAgent;

		public void                 setJumpAvailable(bool value) { m_jumpAvailable = value; }
		public void                 setMaxSlope(int value) { m_maxSlope = value; }
		public void                 setFallSpeed(float value) { m_fallSpeed = value; }
		/// <summary>
		/// lockPosition must be assigned, since its local position is read here without a check.
		/// </summary>
		public void activeVehicle()
		{
			if(m_isActivated)
				return;
			m_isActivated = true;
			
			if(animationComp == null)
				animationComp = GetComponent<Animation>();
			if(animationComp != null)
				animationComp.PlayQueued(defaultAnimation);
			if(controllerComp == null)
				controllerComp = GetComponent<CharacterController>();
			if(m_transform == null)
				m_transform = this.transform;

			// Runs after m_transform is set, because createRotationAgent places the cube at the
			// vehicle.
			createRotationAgent();

			m_currentPosition = m_transform.position;
			m_lastPosition = m_currentPosition;
			m_baseLockPosition = lockPosition.localPosition;
			m_lastFlyUp = true;
		}

		/// <summary>
		/// Expects the cube that activeVehicle created.
		/// </summary>
		public void deativeVehicle()
		{
			if(!m_isActivated)
				return;
			m_isActivated = false;
			
			if(animationComp != null)
				animationComp.Stop();
			Destroy(m_rotationAgent.gameObject);
			m_rotationAgent = null;
		}

		// 碰撞代理(跟随角色的碰撞盒子)
		protected void createRotationAgent()
		{
			if(m_rotationAgent == null)
			{
				GameObject rolePhysicInstance = GameObject.CreatePrimitive(PrimitiveType.Cube);
				rolePhysicInstance.gameObject.name = "RoleRigibody";
				rolePhysicInstance.gameObject.layer = GameCommonInfo.GAME_LAYER_DEFINE_Rigidbody;
				// The ignore-collide tag makes OnControllerColliderHit skip hits against this
				// cube.
				rolePhysicInstance.gameObject.tag = GameCommonInfo.GAME_TAG_DEFINE_IgnoreCollide;
				rolePhysicInstance.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

				m_rotationAgent = rolePhysicInstance.AddComponent<Rigidbody> ();
				m_rotationAgent.useGravity = true;   
				m_rotationAgent.mass = 75f;
				m_rotationAgent.centerOfMass = new Vector3(0f, -0.5f, 0f);
				m_rotationAgent.angularDrag = float.PositiveInfinity;
				m_rotationAgent.inertiaTensor = Vector3.one;
				// Leaves the cube free only to move vertically and to turn about Z, so gravity and
				// contacts can only tilt it in the roll axis.
				m_rotationAgent.constraints = RigidbodyConstraints.FreezePositionX 
					| RigidbodyConstraints.FreezePositionZ
						| RigidbodyConstraints.FreezeRotationX
						| RigidbodyConstraints.FreezeRotationY;
			}
			// Also runs when the cube already exists, putting it back under the vehicle.
			m_rotationAgent.MovePosition(m_transform.position);
		}
		
		/// <summary>
		/// Returns updateWithController's result, or false when there is no controller.
		/// playerPosition becomes the lock point's world position after the move, and
		/// playerRotation becomes the vehicle's euler angles.
		/// </summary>
		public bool update(Vector3 offset, ref Vector3 playerPosition, ref Vector3 playerRotation)
		{
			bool returnVal = false;
			Vector3 vehiclePosition = m_transform.position;
			Vector3 vehicleRotation = m_transform.eulerAngles;
			if(controllerComp != null)
			{
				returnVal = updateWithController(offset, ref vehiclePosition, ref vehicleRotation);
				m_transform.position = vehiclePosition;
				m_transform.eulerAngles = vehicleRotation;
				playerPosition = lockPosition.position;
				playerRotation = vehicleRotation;
			}
			return returnVal;
		}
		
		protected bool updateWithController(Vector3 offset, ref Vector3 vehiclePosition, ref Vector3 vehicleRotation)
		{
			m_collisionAbove = false;
			m_collisionBelow = false;
			// Cleared before probing so that only this step's raycast and Move hits count.
			m_lastPosition = m_currentPosition;

			Vector3 nextPosition;
			// Passing !m_jumpAvailable makes the probe snap to the ground only when jumping is
			// off.
			if(calNextMovePoint(vehiclePosition, offset, !m_jumpAvailable, out nextPosition))
			{
				vehiclePosition = nextPosition;
			}
			else
			{
				if(!m_jumpAvailable)
				{
					// Nothing was hit below the probe, so with jumping off the vertical move
					// becomes a fall of m_fallSpeed.
					offset.y = -m_fallSpeed;
				}
				controllerComp.Move(offset);
				// Move changes the transform itself, so the result is read back from it.
				vehiclePosition = m_transform.position;
			}
			m_currentPosition = vehiclePosition;
			
			updateVehicleRotation(m_currentPosition, m_collisionBelow, ref vehicleRotation);
			m_lastFlyUp = !m_collisionBelow;
			
			// With jumping on, the result means "landed"; otherwise it means the lock point
			// reached its floor.
			if(m_jumpAvailable)
				return m_collisionBelow;
			return updatePlayerPosition(offset, vehiclePosition, vehicleRotation);
		}

		/// <summary>
		/// Raises the lock point by offset.y in local space and slides it sideways by the height
		/// above base times |cos(90 − roll)|. Example: base y 1, height 2 after the offset, roll 20
		/// gives cos 70 ≈ 0.342 and x = base.x − 0.342. Roll 340 maps to 20 the other way, giving
		/// base.x + 0.342. With roll 0, x is left as it was.
		/// </summary>
		protected bool updatePlayerPosition(Vector3 offset, Vector3 vehiclePosition, Vector3 vehicleRotation)
		{
			bool reachLimit = false;
			Vector3 playerPosition = lockPosition.localPosition;
			playerPosition += new Vector3(0f, offset.y, 0f);
			// At or below the base height the lock point is put back on its base x and y and true
			// is returned.
			if(playerPosition.y <= m_baseLockPosition.y)
			{
				playerPosition.x = m_baseLockPosition.x;
				playerPosition.y = m_baseLockPosition.y;
				reachLimit = true;
			}
			else
			{
				if(vehicleRotation.z != 0f)
				{
					float rotZ = vehicleRotation.z;
					float eulerZ = rotZ;
					if(eulerZ > 180f)
					{
						eulerZ = 360f - eulerZ;
						eulerZ = 90f - eulerZ;
						playerPosition.x = m_baseLockPosition.x + Mathf.Abs(Mathf.Cos(eulerZ * Mathf.Deg2Rad) * (playerPosition.y - m_baseLockPosition.y));
					}
					else
					{
						eulerZ = 90f - eulerZ;
						playerPosition.x = m_baseLockPosition.x - Mathf.Abs(Mathf.Cos(eulerZ * Mathf.Deg2Rad) * (playerPosition.y - m_baseLockPosition.y));
					}
				}
				reachLimit = false;
			}
			lockPosition.localPosition = playerPosition;
			return reachLimit;
		}

		/// <summary>
		/// Casts down from the target point raised by stairHeight = |tan(90 − maxSlope) ·
		/// offset.x|, over a length of m_fallSpeed + stairHeight. Example: maxSlope 60, offset.x
		/// 0.2 and fallSpeed 0.5 give a stair of about 0.115 and a ray of about 0.615. Only
		/// offset.x feeds the stair height, not offset.z.
		/// </summary>
		protected bool calNextMovePoint(Vector3 currentPosition, Vector3 offset, bool groundPoint, out Vector3 nextPosition)
		{
			float stairHeight = Mathf.Tan((90 - m_maxSlope) * Mathf.Deg2Rad) * offset.x;
			if(stairHeight < 0f)
				stairHeight = -stairHeight;
			Vector3 movePos = new Vector3(currentPosition.x + offset.x, currentPosition.y + stairHeight, currentPosition.z + offset.z);
			nextPosition = new Vector3();
			RaycastHit hit;
			if(Physics.Raycast(movePos, Vector3.down, out hit, m_fallSpeed + stairHeight, GameCommonInfo.getHitAvailableLayers()))
			{
				nextPosition.x = movePos.x;
				nextPosition.z = movePos.z;
				if(groundPoint)
				{
					nextPosition.y = hit.point.y;
					m_collisionBelow = true;
				}
				else
				{
					// Keeps the requested vertical move unless it would end below the hit point.
					nextPosition.y = currentPosition.y + offset.y;
					if(nextPosition.y <= hit.point.y)
					{
						nextPosition.y = hit.point.y;
						m_collisionBelow = true;
					}
				}
				// True whenever the ray hits something, even when the height was not clamped and
				// m_collisionBelow stays false.
				return true;
			}
			return false;
		}

		/// <summary>
		/// Keeps the cube under the vehicle and lifts it to the vehicle's height when grounded and
		/// lower. It then maps both angles into −180..180 and moves the roll 75% of the way toward
		/// the cube's. The result is clamped to ±45 and stored back in 0..360. Example: current 350
		/// (−10) and cube 20 give −10 + 0.75·30 = 12.5.
		/// </summary>
		protected void updateVehicleRotation(Vector3 currentPosition, bool collisionBelow, ref Vector3 vehicleRotation)
		{
			if(m_rotationAgent == null)
				return;
			Vector3 pos = m_rotationAgent.position;
			pos.x = currentPosition.x;
			pos.z = currentPosition.z;
			if(collisionBelow && pos.y < currentPosition.y)
				pos.y = currentPosition.y;
			m_rotationAgent.MovePosition(pos);

			Vector3 euler = m_rotationAgent.rotation.eulerAngles;
			if(euler.z > 180f)
				euler.z -= 360f;

			float rotZ = vehicleRotation.z;
			if(rotZ > 180f)
				rotZ -= 360f;

			rotZ = Mathf.Lerp(rotZ, euler.z, 0.75f);
			float maxAngle = 45f;
			if(rotZ < -maxAngle)
				rotZ = -maxAngle;
			else if(rotZ > maxAngle)
				rotZ = maxAngle;

			if(rotZ < 0f)
				rotZ += 360f;

			vehicleRotation.z = rotZ;
		}

		/// <summary>
		/// Unity calls this during controllerComp.Move. It skips triggers, characters that carry
		/// RoleSpriteConfig and ignore-tagged objects, then sorts the hit as above or below by the
		/// move direction's y.
		/// </summary>
		public void OnControllerColliderHit(ControllerColliderHit hit)
		{
			if(hit.gameObject == null)
				return;
			if(hit.collider.isTrigger)
				return;
			RoleSpriteConfig rolePlayer = hit.gameObject.GetComponent<RoleSpriteConfig>();
			if(rolePlayer != null)
				return;
			if(hit.gameObject.CompareTag(GameCommonInfo.GAME_TAG_DEFINE_IgnoreCollide))
				return;
			if(hit.moveDirection.y > 0f)
			{
				m_collisionAbove = true;
			}
			else if(hit.moveDirection.y <= 0f)
			{
				m_collisionBelow = true;
			}
		}
	}
}
