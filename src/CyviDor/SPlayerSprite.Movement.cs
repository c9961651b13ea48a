/*
 * Resolves one frame of player movement from a requested offset and publishes the result.
 * updateMoveInner takes one of three paths: a vehicle sets position and tilt directly; a
 * CharacterController moves with Unity's own collision and then snaps down slopes; otherwise the
 * code casts rays itself to clamp the offset against walls, floors and ceilings before shifting
 * the transform. The two non-vehicle paths end alike when the player actually moves. They store
 * m_tempCurrentPosition and update climb state, facing and rigidbody rotation, then notify the
 * game agent, the follow listener and, on side hits, the player listener. The same class also
 * drives the show-time script lifecycle (ready, run, per-frame update, complete or stop), which
 * freezes colliders and switches gravity through the data mediator, and it holds setup, reuse and
 * flag helpers.
 */
using UnityEngine;

namespace CyviDor
{
	public partial class SPlayerSprite : IPlayerScriptEventListener, ISceneTriggerAreaEventListener, IPlayerSprite, IActivityVisualController
	{
		/// <summary>
		/// A near-zero offset still runs ground checks. If the idle player is unsupported and
		/// gravity applies, offset.y becomes a downward gravity step, and the idle player falls
		/// through the same movement paths as a moving one.
		/// </summary>
		protected void updateMoveInner(Vector3 offset)
		{
			if(null == m_playerTransform)
			{
				return;
			}
			
			// The vehicle owns the movement: it fills destPosition and rotation and reports
			// grounding. The player keeps its own yaw (y) and takes only the vehicle's x and z
			// angles. Collision is forced to CollidedBelow and role hits are cleared because every
			// role-collision step below is skipped.
			if(m_vehicle != null)
			{
				Vector3 destPosition = Vector3.zero;
				Vector3 rotation = Vector3.zero;
				m_hitGround = m_vehicle.update(offset, ref destPosition, ref rotation);
				setPositionDirectly(destPosition);
				
				Vector3 lastRotation = m_playerTransform.localEulerAngles;
				rotation.y = lastRotation.y;
				m_playerTransform.localEulerAngles = rotation;
				
				m_lastMoveCollision = CollisionFlags.CollidedBelow;
				m_lastHitRoleOrNot = false;
				return;
			}
			
			// Acts only when the forced-ignore state differs from the previous frame, so the
			// shared ignore list changes once per transition. On leaving the forced state the id
			// stays in the list while the data mediator reports the player as logically invisible.
			if(m_frameIgnoreRoleHit != ignoreRoleHitForced())
			{
				m_frameIgnoreRoleHit = ignoreRoleHitForced();
				if(m_frameIgnoreRoleHit)
				{
					ApplicationControllerCenter.getInstance().roleCollisionApplicationController().addToIgnoreList(m_playerScript.uniqueID);
				}
				else if(m_dataMediator == null || !m_dataMediator.getInvisibleInLogic())
				{
					ApplicationControllerCenter.getInstance().roleCollisionApplicationController().removeFromIgnoreList(m_playerScript.uniqueID);
				}
			}
			
			updateDynamicGroundHeight();
			
			// A squared length under 0.00001 (about 0.003 units) counts as standing still. Here
			// the player is only re-checked for support.
			if(Vector3.SqrMagnitude(offset) < 0.00001f)
			{
				curPos = this.getPosition();
				
				if(m_bOnSeesaw)
				{
					// On a seesaw the player is pinned to the height that hitSeeSaw found, and the
					// rigidbody box follows. The transform, agent and follow listener are updated
					// here directly instead of through the controller.
					if(hitSeeSaw(curPos))
					{	
						m_lastPosition = curPos;
						curPos.y = m_collisionSeeSawHeight;
						updateRigibody(curPos, true);
						
						m_playerTransform.position = curPos;
						m_tempCurrentPosition = curPos;
						
						if(null != m_gameAgent)
						{
							m_gameAgent.updatePosition(curPos);
						}
						
						if(null != m_followListener)
						{
							m_followListener.onPositionChanged(this, curPos, curPos - m_lastPosition);
						}
						
						m_lastMoveCollision = CollisionFlags.CollidedBelow;
					}
					else if(m_dataMediator == null || !m_dataMediator.getIgnoreGravity())
					{
						m_hitGround = false;
						m_lastMoveCollision = CollisionFlags.None;					
					}
				}
				else if(m_dataMediator == null || (!m_dataMediator.getIgnoreGravity() && !m_dataMediator.isInCity()))
				{
					if(!Physics.Raycast(curPos + rayCast0, Vector3.down, out hit, 0.35f, this.getHitLayers()))
					{
						m_hitGround = false;
						m_lastMoveCollision = CollisionFlags.None;
					}
				}
				
				if(m_hitGround)
				{
					return;
				}
				
				if(!needSelfGravity(true))
				{
					return;
				}
				
				// PositiveInfinity means no dynamic floor. Being at or below a finite floor counts
				// as grounded, so no gravity step is added.
				if(m_dynamicGroundMinHeight != float.PositiveInfinity && curPos.y <= m_dynamicGroundMinHeight)
				{
					m_hitGround = true;
					return;
				}
				
				offset.y = -getSelfGravity();
			}
			
			if(m_charController != null)
			{
				destPosition = getPosition();

				// Grounded, with no horizontal motion and no upward component: only the
				// role-collision state is refreshed, and the player is not moved this frame.
				if(m_hitGround && offset.x == 0f && offset.z == 0f && offset.y <= 0f)
				{
					if(!m_frameIgnoreRoleHit)
					{
						if(m_dataMediator == null || !m_dataMediator.getIgnoreRoleHit())
						{
							m_lastHitRoleOrNot = ApplicationControllerCenter.getInstance().roleCollisionApplicationController()
								.updateCollision(m_playerScript.uniqueID, destPosition, ref offset, ref m_lastHitRolePosition);
						}
						else
						{
							m_lastHitRoleOrNot = false;
						}
					}
				}
				else
				{
					// Applies only to players other than the local one and outside show time. The
					// scene ground level is stored as an integer in hundredths, so SCENE_GROUND
					// 250 means 2.5. Dropping to 2.5 - FallingInaccuracy or below marks the player
					// as falling and ends movement for the frame.
					if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.JUDGE_SCENE_GROUND))
					{
						if(m_playerScript.uniqueID != GameCommonInfo.MY_UID && !m_isShowTime && !m_isShowTimeReady && m_dataMediator != null)
						{
							float temp = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.SCENE_GROUND) * 0.01f;
							if(destPosition.y <= temp - FallingInaccuracy)
							{
								m_dataMediator.setIsFallingDown(true);
								return ;
							}
						}
					}
						
					m_hitGround = false;
					// m_lastPosition is the pre-move position. Every later clamp, delta and
					// listener call in this branch measures against it.
					m_lastPosition = destPosition;
					if(!m_frameIgnoreRoleHit)
					{
						if(m_dataMediator == null || !m_dataMediator.getIgnoreRoleHit())
						{
							// Role collision can change offset by ref, so it runs before gravity
							// and the floor clamp adjust offset.y.
							m_lastHitRoleOrNot = ApplicationControllerCenter.getInstance().roleCollisionApplicationController()
								.updateCollision(m_playerScript.uniqueID, destPosition, ref offset, ref m_lastHitRolePosition);
						}
						else
						{
							m_lastHitRoleOrNot = false;
						}
					}
					
					if(needSelfGravity(false))
					{
						float gravity = getSelfGravity();
						// Gravity replaces only a zero vertical component, so an existing jump or
						// fall speed is kept.
						if(offset.y == 0.0f)
						{
							offset.y = -gravity;
						}
					}
					
					if(m_dynamicGroundMinHeight != float.PositiveInfinity)
					{
						// Clamps the move to end exactly on the dynamic floor. For example, last y
						// 1.0, offset.y -0.5 and floor 0.8 give offset.y -0.2.
						if((m_lastPosition.y + offset.y) < m_dynamicGroundMinHeight)
						{
							offset.y = m_dynamicGroundMinHeight - m_lastPosition.y;
						}
					}

					GameFunction.filterPositionInSyncMode(ref offset);
					
					// Move returns the sides touched, and the transform is then synced to the
					// controller's resolved position.
					m_lastMoveCollision = m_charController.Move(offset);
					
					destPosition = getPosition();

					m_playerTransform.position = destPosition;

					// Through-collide ignores the controller's blocking: on any contact the player
					// is put at the unblocked target m_lastPosition + offset.
					if(m_allowThroughCollide)
					{
						if(m_lastMoveCollision != CollisionFlags.None)
						{
							Vector3 selfPos = m_lastPosition + offset;//getPosition needs m_playerController ready for updated position;
							
							GameFunction.filterPositionInSyncMode(ref selfPos);
							
							m_playerTransform.position = selfPos;
							destPosition = selfPos;
						}
					}
					else if(m_allowThroughCollideSides && ((m_lastMoveCollision & CollisionFlags.CollidedSides) == CollisionFlags.CollidedSides))
					{
						Vector3 selfPos = getPosition();
						selfPos.x = m_lastPosition.x + offset.x;
						selfPos.z = m_lastPosition.z + offset.z;
						
						GameFunction.filterPositionInSyncMode(ref selfPos);
						
						m_playerTransform.position = selfPos;
						destPosition = selfPos;
					}

					
					m_hitGround = m_charController.isGrounded;
					
					if(!m_hitGround)
					{
						if(m_dynamicGroundMinHeight != float.PositiveInfinity)
						{
							if(destPosition.y <= m_dynamicGroundMinHeight)
							{
								m_hitGround = true;
							}
						}
						
						// Downhill snap for a descending, airborne, non-flying player. The probe
						// depth is the larger of stepOffset and the horizontal step scaled by
						// cos(slopeLimit). If ground lies within that depth plus GroundInaccuracy,
						// the controller is pushed down that far to stay on the slope. Example:
						// slopeLimit 45 and a horizontal step of 0.2 give 0.141; with stepOffset
						// 0.3 the depth is 0.3.
						if(!m_hitGround && destPosition.y < m_lastPosition.y && !isFlying())
						{
							maxDistance = maxOffset = m_charController.stepOffset;
							
							v2lastPosition.x = m_lastPosition.x;
							v2lastPosition.y = m_lastPosition.z;
							v2destPosition.x = destPosition.x;
							v2destPosition.y = destPosition.z;
							
							maxSlopeDistance = Vector2.Distance(v2lastPosition, v2destPosition);
							maxSlopeDistance = Mathf.Cos(Mathf.PI / 180f * m_charController.slopeLimit) * maxSlopeDistance;
							maxDistance = Mathf.Max(maxOffset, maxSlopeDistance);
							
							if(Physics.Raycast(destPosition + rayCast1, Vector3.down, out hit, maxDistance + GroundInaccuracy
								, getHitLayers()))
							{
								charMovePos.y = -maxDistance;
								
								GameFunction.filterPositionInSyncMode(ref charMovePos);
								
								m_lastMoveCollision = m_charController.Move(charMovePos);
								m_hitGround = m_charController.isGrounded;
								destPosition = getPosition();
								m_playerTransform.position = destPosition;
							}
						}
					}
					else if(m_bOnSeesaw)
					{
						// While grounded on a seesaw, the rigidbody box follows only when no
						// upward fly speed exists.
						if(m_dataMediator == null || !m_dataMediator.existFlyUpSpeed())
						{
							if(hitSeeSaw(destPosition))
							{
								updateRigibody(destPosition, true);
							}
						}
					}
					
					m_playerTransform.position = destPosition;
					m_tempCurrentPosition = destPosition;
					
					// These three compare m_lastPosition with destPosition, so they must run after
					// destPosition is final.
					updateMoveUpState(m_lastPosition, destPosition);
					updateFreeTurn(m_lastPosition, destPosition);
					updateRotation(destPosition);
					
					if(null != m_gameAgent)
					{
						m_gameAgent.updatePosition(destPosition);
					}
					
					if(null != m_followListener)
					{
						m_followListener.onPositionChanged(this, destPosition, destPosition - m_lastPosition);
					}
					
					if((m_lastMoveCollision & CollisionFlags.CollidedSides) == CollisionFlags.CollidedSides)
					{
						if(m_pListener != null)
						{
							m_pListener.onCollisionHitSides(this, m_lastPosition, destPosition);
						}
					}
				}
			}
			else
			{
				// Path without a controller: collision comes from raycasts against getHitLayers,
				// and the transform is shifted by the clamped offset.
				destPosition = getPosition();

				if(m_hitGround && offset.x == 0f && offset.z == 0f && offset.y <= 0f)
				{
					if(!m_frameIgnoreRoleHit)
					{
						if(m_dataMediator == null || !m_dataMediator.getIgnoreRoleHit())
						{
							m_lastHitRoleOrNot = ApplicationControllerCenter.getInstance().roleCollisionApplicationController()
								.updateCollision(m_playerScript.uniqueID, destPosition, ref offset, ref m_lastHitRolePosition);
						}
						else
						{
							m_lastHitRoleOrNot = false;
						}
					}
				}
				else
				{
					if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.JUDGE_SCENE_GROUND))
					{
						if(m_playerScript.uniqueID != GameCommonInfo.MY_UID && !m_isShowTime && !m_isShowTimeReady && m_dataMediator != null)
						{
							float temp = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.SCENE_GROUND) * 0.01f;
							if(destPosition.y <= temp - FallingInaccuracy)
							{
								m_dataMediator.setIsFallingDown(true);
								return ;
							}
						}
					}
						
					m_hitGround = false;
					// The flags are cleared here because the checks below only OR bits into them.
					m_lastMoveCollision = CollisionFlags.None;
					m_lastPosition = destPosition;
					if(!m_frameIgnoreRoleHit)
					{
						if(m_dataMediator == null || !m_dataMediator.getIgnoreRoleHit())
						{
							m_lastHitRoleOrNot = ApplicationControllerCenter.getInstance().roleCollisionApplicationController()
								.updateCollision(m_playerScript.uniqueID, destPosition, ref offset, ref m_lastHitRolePosition);
						}
						else
						{
							m_lastHitRoleOrNot = false;
						}
					}

					Vector3 selfPos;
					hitSide = false;
					xRadius = this.getRadius();
					zRadius = xRadius;
					leftOffset = rightOffset = forwardOffset = backOffset = 0.0f;
					halfHeight = 0.0f;
					
					// Per-side distances from the pivot to each collider face. For example, size.x
					// 1 and center.x 0.2 give leftOffset 0.3 and rightOffset 0.7. Without a box
					// the radius is used on every side, with half the height.
					BoxCollider collider = this.getBoxCollider();
					
					if(null != collider)
					{
						xRadius = collider.size.x;
						zRadius = collider.size.z;
						leftOffset = collider.size.x * 0.5f - collider.center.x;
						rightOffset = collider.size.x * 0.5f + collider.center.x;
						forwardOffset = collider.size.z * 0.5f + collider.center.z;
						backOffset = collider.size.z * 0.5f - collider.center.z;
						halfHeight = collider.size.y * 0.5f;
					}
					else
					{
						leftOffset = rightOffset = xRadius;
						forwardOffset = backOffset = zRadius;
						halfHeight = this.getHeight() * 0.5f;
					}
					
					
					v3HalfHight.y = halfHeight;
					selfPos = destPosition + v3HalfHight;// cast the rays from the center of the body
					
					// Horizontal motion is clamped one axis at a time. Each ray is at least as
					// long as the step along it, so a fast move cannot pass through a thin wall.
					if(null == m_collisionAgent)
					{
						#region//detect in x, z direction;
						if(offset.x < 0)
						{
							if(xRadius < -offset.x)
							{
								xRadius = -offset.x;
							}
							
							hitSide = Physics.Raycast(selfPos, Vector3.left, out roboRay, xRadius, this.getHitLayers());
							
							if(hitSide)
							{
								// Stops the left face at the hit point without reversing
								// direction. For example, destPosition.x 5, a hit at 4.2,
								// leftOffset 0.5 and offset.x -1 give max(-1, -0.3) = -0.3.
								offset.x = Mathf.Max(offset.x, roboRay.point.x + leftOffset - destPosition.x);
								offset.x = Mathf.Min(offset.x, 0.0f);
								m_lastMoveCollision |= CollisionFlags.CollidedSides;
								m_lastHitPosition = roboRay.point;
							}
						}
						else
						{
							if(offset.x > 0)
							{
								if(xRadius < offset.x)
								{
									xRadius = offset.x;
								}
								
								hitSide = Physics.Raycast(selfPos, Vector3.right, out roboRay, xRadius, this.getHitLayers());
								
								if(hitSide)
								{
									// Mirror of the left case: the right face stops at the hit
									// point, and the result is never negative.
									offset.x = Mathf.Min(offset.x, roboRay.point.x - rightOffset - destPosition.x);
									offset.x = Mathf.Max(offset.x, 0.0f);
									m_lastMoveCollision |= CollisionFlags.CollidedSides;
									m_lastHitPosition = roboRay.point;
								}
							}
						}
						
						if(offset.z < 0)
						{
							if(zRadius < -offset.z)
							{
								zRadius = -offset.z;
							}
							
							hitSide = Physics.Raycast(selfPos, Vector3.back, out roboRay, zRadius, this.getHitLayers());

							if(hitSide)
							{
								// The z axis uses the same clamping as x, with backOffset and
								// forwardOffset as the face distances.
								offset.z = Mathf.Max(offset.z, roboRay.point.z + backOffset - destPosition.z);
								offset.z = Mathf.Min(offset.z, 0.0f);
								m_lastMoveCollision |= CollisionFlags.CollidedSides;
								m_lastHitPosition = roboRay.point;
							}
						}
						else
						{
							if(offset.z > 0)
							{
								if(zRadius < offset.z)
								{
									zRadius = offset.z;
								}
								
								hitSide = Physics.Raycast(selfPos, Vector3.forward, out roboRay, zRadius, this.getHitLayers());
								
								if(hitSide)
								{
									offset.z = Mathf.Min(offset.z, roboRay.point.z - forwardOffset - destPosition.z);
									offset.z = Mathf.Max(offset.z, 0.0f);
									m_lastMoveCollision |= CollisionFlags.CollidedSides;
									m_lastHitPosition = roboRay.point;
								}
							}
						}
						#endregion
					}
					else
					{// using CollisionAgent
						// The collision agent takes the horizontal step itself, so x and z are
						// zeroed to avoid moving twice.
						collisionMove.x = offset.x;
						collisionMove.z = offset.z;
						
						m_collisionAgent.move(collisionMove);
						
						offset.x = 0.0f;
						offset.z = 0.0f;
					}
					
					//detect in y direction;
					if(null != collider && m_playerScript.treatAsBox)
					{
						// Box-shaped players cast vertical rays from the body center. Each ray is
						// at least the full height or the vertical step, whichever is longer.
						float rayDistance = halfHeight * 2;
						
						if(offset.y < 0)
						{
							if(rayDistance < -offset.y)
							{
								rayDistance = -offset.y;
							}
							
							m_hitGround = Physics.Raycast(selfPos, Vector3.down, out roboRay, rayDistance, this.getHitLayers());
							if(!m_hitGround)
							{
								doMultiGroundCheck(selfPos, rayDistance, ref m_hitGround);
							}
							
							if(m_hitGround)
							{
								// Puts the feet on the hit point, capped at zero so landing never
								// lifts the player above the current height.
								offset.y = Mathf.Max(offset.y, roboRay.point.y - destPosition.y);
								offset.y = Mathf.Min(offset.y, 0);
								m_lastMoveCollision |= CollisionFlags.CollidedBelow;
								m_lastHitPosition = roboRay.point;
							}
						}
						
						if(offset.y > 0)
						{
							if(rayDistance < offset.y)
							{
								rayDistance = offset.y;
							}
							
							// The ceiling ray starts from the horizontally shifted position so it
							// tests the space the player moves into.
							selfPos = destPosition + v3HalfHight;
							selfPos.x += offset.x;
							selfPos.z += offset.z;
							
							bool hitCeiling = Physics.Raycast(selfPos, Vector3.up, out roboRay, rayDistance, this.getHitLayers());
							if(hitCeiling)
							{
								// Limits the rise by the gap above the start, minus rayDistance,
								// and never lets it go below zero.
								offset.y = Mathf.Min(offset.y, roboRay.point.y - destPosition.y - rayDistance);
								offset.y = Mathf.Max(offset.y, 0);
								m_lastMoveCollision |= CollisionFlags.CollidedAbove;
								m_lastHitPosition = roboRay.point;
							}
						}
						
						m_playerTransform.position += offset;
					}
					else
					{
						#region //detect in y direction;
						if(offset.y < 0)
						{
							{
								// The ray starts rayHelpOffset above the feet. When it hits,
								// offset.y becomes rayHelpLength minus the hit distance. For
								// example, rayHelpLength 0.5 and distance 0.7 give -0.2.
								destPosition.y += rayHelpOffset;
								
								if(m_dynamicGroundMinHeight == float.PositiveInfinity)
								{
									m_hitGround = Physics.Raycast(destPosition, Vector3.down, out roboRay, rayHelpLength - offset.y, this.getHitLayers());
									if(!m_hitGround)
									{//detect in multi-ground
										doMultiGroundCheck(destPosition, rayHelpLength - offset.y, ref m_hitGround);
									}
									
									if(m_hitGround)
									{
										offset.y = -roboRay.distance + rayHelpLength;
										m_lastHitPosition = roboRay.point;
									}
									else
									{
										m_hitGround = false;
									}
								}
								else
								{
									// With a dynamic floor, crossing it clamps to the floor. Above
									// it, a non-flying player counts as grounded without a ray, so
									// only a flying player reaches the raycast.
									if((m_lastPosition.y + offset.y) <= m_dynamicGroundMinHeight)
									{
										offset.y = m_dynamicGroundMinHeight - m_lastPosition.y;
										m_hitGround = true;
									}
									else
									{
										m_hitGround = !isFlying();
									}
									
									if(!m_hitGround)
									{
										m_hitGround = Physics.Raycast(destPosition, Vector3.down, out roboRay, rayHelpLength - offset.y, this.getHitLayers());
										if(!m_hitGround)
										{//detect in multi-ground
											doMultiGroundCheck(destPosition, rayHelpLength - offset.y, ref m_hitGround);
										}
										
										if(m_hitGround)
										{
											offset.y = -roboRay.distance + rayHelpLength;
											m_lastHitPosition = roboRay.point;
										}
									}
								}
							}
							
							m_playerTransform.position += offset;
						}
						else
						{
							// Rising or level motion: probe down from above the target so the
							// player follows steps.
							if(m_dynamicGroundMinHeight == float.PositiveInfinity)
							{
								// In a city the ray starts at head height and reaches past the
								// feet by max(gravity step, 0.15). A hit snaps y to the ground,
								// which can move the player up or down.
								if(null != m_dataMediator && m_dataMediator.isInCity())
								{
									v3Hight.y = this.getHeight();
									selfPos = destPosition + offset + v3Hight;
									float selfGravity = needSelfGravity(false) ? getSelfGravity() : 0.0f;
									float groundRayExtra = Mathf.Max(selfGravity, 0.15f);
									m_hitGround = Physics.Raycast(selfPos, Vector3.down, out roboRay, this.getHeight() + groundRayExtra, this.getHitLayers());
									if(m_hitGround)
									{
										offset.y = roboRay.point.y - destPosition.y;
									}
								}
								else
								{
									selfPos = destPosition + offset + rayCast2;
									m_hitGround = Physics.Raycast(selfPos, Vector3.down, out roboRay, GameCommonInfo.GAME_COLLISION_MaxStepOffset + 0.15f
																  , this.getHitLayers());
									if(!m_hitGround)
									{//detect in multi-ground
										doMultiGroundCheck(destPosition + offset, GameCommonInfo.GAME_COLLISION_MaxStepOffset + 0.15f
															, ref m_hitGround);
									}
									
									if(m_hitGround)
									{
										// Outside a city, the ground hit can only raise the
										// target, for stepping up. It never pulls the player down.
										if(destPosition.y + offset.y < roboRay.point.y)
										{
											offset.y = roboRay.point.y - destPosition.y;
										}
										
										m_lastHitPosition = roboRay.point;
									}
								}
							}
							else
							{
								// In a city with a dynamic floor no ground ray is cast, and only
								// the floor clamp below applies.
								if(null != m_dataMediator && m_dataMediator.isInCity())
								{					
								}
								else
								{
									selfPos = destPosition + offset + rayCast2;
									m_hitGround = Physics.Raycast(selfPos, Vector3.down, out roboRay, GameCommonInfo.GAME_COLLISION_MaxStepOffset + 0.15f
																  , this.getHitLayers());
									if(!m_hitGround)
									{//detect in multi-ground
										doMultiGroundCheck(destPosition + offset, GameCommonInfo.GAME_COLLISION_MaxStepOffset + 0.15f
															, ref m_hitGround);
									}
									
									if(m_hitGround)
									{
										if(destPosition.y + offset.y < roboRay.point.y)
										{
											offset.y = roboRay.point.y - destPosition.y;
										}
										
										m_lastHitPosition = roboRay.point;
									}
								}
								
								// The floor clamp takes precedence. Above the floor, a flying
								// player is never left grounded by the ray.
								if(m_lastPosition.y + offset.y < m_dynamicGroundMinHeight)
								{
									offset.y = m_dynamicGroundMinHeight - m_lastPosition.y;
									
									m_hitGround = true;
								}
								else if(m_hitGround && isFlying())
								{
									m_hitGround = false;
								}
							}
							
							m_playerTransform.position += offset;
						}
						#endregion
					}
					

					// Re-reads the shifted transform, because destPosition may have been raised
					// for the ray start.
					destPosition = getPosition();
					
					if(m_hitGround)
					{
						m_lastMoveCollision |= CollisionFlags.CollidedBelow;
					}
					
					if(null != m_playerTransform)
					{
						m_playerTransform.position = destPosition;
					}
					
					m_tempCurrentPosition = destPosition;
					
					updateMoveUpState(m_lastPosition, destPosition);
					updateFreeTurn(m_lastPosition, destPosition);
					updateRotation(destPosition);
					
					if(null != m_gameAgent)
					{
						m_gameAgent.updatePosition(destPosition);
					}
					
					if(null != m_followListener)
					{
						m_followListener.onPositionChanged(this, destPosition, destPosition - m_lastPosition);
					}
					
					if((m_lastMoveCollision & CollisionFlags.CollidedSides) == CollisionFlags.CollidedSides)
					{
						if(m_pListener != null)
						{
							m_pListener.onCollisionHitSides(this, m_lastPosition, destPosition);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Only free-rotating sprites with a rigidbody cube are affected. The cube takes the
		/// position and x/y angles, and its physics roll comes back in rotation.z.
		/// </summary>
		protected void updateRotation(Vector3 currentPosition)
		{
			if(!m_isFreeRotate)
			{
				return;
			}
			
			if(null == m_rigidbodyCube)
			{
				return;
			}
			
			Vector3 rotation = m_playerTransform.eulerAngles;
			
			updateRigibodyCube(currentPosition, ref rotation);
			
			// In the gravity-dummy state or with an upward fly speed, the transform keeps its
			// current angles.
			if(m_dataMediator.getState() == PlayerStateDefine.GRAVITY_DUMMY || m_dataMediator.existFlyUpSpeed())
			{
				return;
			}
			
			// The roll is truncated toward zero to whole degrees, so 12.7 becomes 12.
			rotation.z = (int)rotation.z;
			m_playerTransform.eulerAngles = rotation;
		}
		
		protected bool hitSeeSaw(Vector3 curPos)
		{
			// Casts on all layers (-1) from 0.5 above curPos for 1.0, covering 0.5 below the feet.
			// The first seesaw-tagged hit in array order sets m_collisionSeeSawHeight, and
			// RaycastAll does not order its results by distance.
			RaycastHit[] hits = Physics.RaycastAll(new Vector3(curPos.x, curPos.y + 0.5f, curPos.z), Vector3.down, 1.0f, -1);
			if(hits != null && hits.Length > 0)
			{
				int amount = hits.Length;
				for(int i = 0; i < amount; ++i)
				{
					if(hits[i].collider.CompareTag(GameCommonInfo.GAME_TAG_DEFINE_SEESAW))
					{
						m_collisionSeeSawHeight = hits[i].point.y;
						return true;
					}
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Moves an active rigidbody box to the player's x and z. It keeps the box's own height
		/// unless that height is NaN or infinite, or checkY is set and the box is below the player;
		/// then the player's y is used. For example, box y 0.2 and player y 0.5 with checkY give
		/// 0.5.
		/// </summary>
		protected void updateRigibody(Vector3 currentPosition, bool checkY = false)
		{
			if(null != m_rigibodyBox && m_rigibodyBox.gameObject.activeInHierarchy)
			{
				float height = m_rigibodyBox.position.y;
				
				if(float.IsNaN(height))
				{
					height = currentPosition.y;
				}
				else if(float.IsInfinity(height))
				{
					height = currentPosition.y;
				}
				else if(checkY)
				{
					if(height < currentPosition.y)
					{
						height = currentPosition.y;
					}
				}
				
				m_rigibodyBox.MovePosition(new Vector3(currentPosition.x, height, currentPosition.z));
			}
		}
		
		/// <summary>
		/// Pushes the position and the x/y angles into the cube but keeps the cube's own z angle,
		/// then writes that z back through currentRotation for the caller to apply.
		/// </summary>
		protected void updateRigibodyCube(Vector3 currentPosition, ref Vector3 currentRotation)
		{
			if(null != m_rigidbodyCube)
			{
				m_rigidbodyCube.MovePosition(currentPosition);
				
				Vector3 rotation = m_rigidbodyCube.rotation.eulerAngles;
				rotation.x = currentRotation.x;
				rotation.y = currentRotation.y;
				
				m_rigidbodyCube.MoveRotation(Quaternion.Euler(rotation));
				
				currentRotation.z = m_rigidbodyCube.rotation.eulerAngles.z;
			}
		}
		
		/// <summary>
		/// Shows the sprite and prepares the show-time script without running it. An existing
		/// executor is reused with the new script. If creation yields null, the ready flag is
		/// cleared so the update methods never tick a missing executor.
		/// </summary>
		protected void processShowTimeReady(IFightPlayer player)
		{	
			m_isShown = true;
			m_playerObject.SetActive(true);
			
			m_isShowTimeReady = true;
			
			if(null == m_showTimeExecutor)
			{
				m_showTimeExecutor = ShowTimeScriptExecutor.create(m_playerScript.getShowTimeScript());
			}
			else
			{
				m_showTimeExecutor.setScript(m_playerScript.getShowTimeScript());
			}
			
			if(null != m_showTimeExecutor)
			{
				m_showTimeExecutor.setDelay(m_playerScript.getShowTimeDelay());
				m_showTimeExecutor.setPlayer(player);
				m_showTimeExecutor.ready();
			}
			else
			{
				m_isShowTimeReady = false;
			}
		}
		
		/// <summary>
		/// Starts show time with the collider frozen. Without an executor the sequence completes at
		/// once. Returns 1 if the script lets the player be attacked during show time, otherwise 0.
		/// </summary>
		protected int processShowTime(IFightPlayer player, bool skip = false)
		{
			m_isShown = true;
			m_playerObject.SetActive(true);
			
			m_isShowTimeReady = false;
			
			m_isShowTime = true;
			
			freezeCollider();
			
			if(null == m_showTimeExecutor)
			{
				m_showTimeExecutor = ShowTimeScriptExecutor.create(m_playerScript.getShowTimeScript());
			}
			else
			{
				m_showTimeExecutor.setScript(m_playerScript.getShowTimeScript());
			}
			
			if(null != m_showTimeExecutor)
			{
				m_showTimeExecutor.setDelay(m_playerScript.getShowTimeDelay());
				m_showTimeExecutor.setPlayer(player);
				m_showTimeExecutor.run(m_playerScript.getShowTimeEffectID(), skip);
			}
			else
			{
				processShowTimeComplete();
			}
			
			return m_playerScript.getShowTimeCanBeAttack() ? 1 : 0;
		}
		
		/// <summary>
		/// Ends show time and unfreezes the collider. If the script had disabled gravity, gravity
		/// returns, and a 1.0 ray from 0.5 above marks the player grounded when ground lies within
		/// 0.5 below the feet.
		/// </summary>
		protected void processShowTimeComplete()
		{
			m_isShowTime = false;
			
			m_isShowTimeComplete = true;
			
			unfreezeCollider();
			
			if(m_playerScript.getShowTimeIgnoreGravity())
			{
				m_dataMediator.setIgnoreGravity(false);
				RaycastHit groundHit;
				if(Physics.Raycast(getPosition() + new Vector3(0f, 0.5f, 0f), Vector3.down, out groundHit, 1.0f, this.getHitLayers()))
				{
					m_hitGround = true;
				}
			}
			
			if(m_pListener != null)
			{
				m_pListener.onShowTimeComplete(this);
			}
		}
		
		/// <summary>
		/// Acts only on a running or ready show time. All three flags are cleared and the executor
		/// is stopped. Unlike processShowTimeComplete, it neither notifies the listener nor sets
		/// m_hitGround.
		/// </summary>
		protected void processShowTimeStop()
		{
			if(m_isShowTime || m_isShowTimeReady)
			{
				m_isShowTimeReady = false;
				m_isShowTime = false;
				m_isShowTimeComplete = false;
				
				unfreezeCollider();
			
	            if (m_playerScript.getShowTimeIgnoreGravity())
	            {
	                m_dataMediator.setIgnoreGravity(false);
	            }
				
				if(null != m_showTimeExecutor)
				{
					m_showTimeExecutor.stop(true);
				}
			}
		}
		
		/// <summary>
		/// While running, the executor is advanced in milliseconds. Once it stops running it is
		/// disposed and completion follows. In the ready state it is ticked too, but completion is
		/// not checked.
		/// </summary>
		protected void updateShowTime(float deltaTime)
		{
			if(m_isShowTime)
			{
				if(m_showTimeExecutor.isRunning)
				{
					m_showTimeExecutor.update(GlobalTimer.toMS(deltaTime));
				}
				else
				{
					m_showTimeExecutor.dispose();
					processShowTimeComplete();
				}
			}
			else if(m_isShowTimeReady)
			{
				m_showTimeExecutor.update(GlobalTimer.toMS(deltaTime));
			}
		}
		
		/// <summary>
		/// Same as updateShowTime, for callers that already have a millisecond delta.
		/// </summary>
		protected void updateShowTimeWithMS(int deltaMS)
		{
			if(m_isShowTime)
			{
				if(m_showTimeExecutor.isRunning)
				{
					m_showTimeExecutor.update(deltaMS);
				}
				else
				{
					m_showTimeExecutor.dispose();
					processShowTimeComplete();
				}
			}
			else if(m_isShowTimeReady)
			{
				m_showTimeExecutor.update(deltaMS);
			}
		}
		
		/// <summary>
		/// m_moveUpState is 0 when grounded, 1 when rising and -1 when falling. Equal heights in
		/// the air keep the previous value.
		/// </summary>
		protected void updateMoveUpState(Vector3 lastPosition, Vector3 currentPosition)
		{
			if(isGrounded())
			{
				m_moveUpState = 0;
			}
			else
			{
				if(lastPosition.y < currentPosition.y)
				{
					m_moveUpState = 1;
				}
				else if(lastPosition.y > currentPosition.y)
				{
					m_moveUpState = -1;
				}
			}
		}
		
		/// <summary>
		/// Free turn faces the direction of horizontal travel every frame. m_lockTurn overrides it,
		/// and a frame with no x/z change keeps the current facing.
		/// </summary>
		protected void updateFreeTurn(Vector3 lastPosition, Vector3 currentPosition)
		{
			if(m_lockTurn)
			{
				return;
			}
			
			if(m_isFreeTurn)
			{
				//turn the direction in every frame
				if(lastPosition.x == currentPosition.x && lastPosition.z == currentPosition.z)
				{ // player didn't move in this frame, so didn't modify the direction
				}
				else
				{
					lookAt(lastPosition, currentPosition);
				}
			}
		}
		
		/// <summary>
		/// Attaches the mediator and copies the script's gravity settings into it; a null mediator
		/// is stored and nothing else happens. Config ids below 10 get initPlayerAnimations only
		/// when isInCopy holds. Ids 600000 through 700000 inclusive get initShengLingAnimations.
		/// </summary>
		public void setPlayerDataMediator(PlayerDataMediator dataMediator)
		{
			m_dataMediator = dataMediator;
			
			if(null == m_dataMediator)
			{
				return;
			}
			
			if(null != m_playerScript)
			{
				if(m_playerScript.alwaysIgnoreGround)
				{
					m_dataMediator.setAlwaysIgnoreGravity(true);
				}
				if(m_playerScript.getShowTimeIgnoreGravity())
				{
					m_dataMediator.setIgnoreGravity(true);
				}
				
				int playerID = m_dataMediator.getRoleData().getRoleConfig().getId();
				
				if(playerID < 10)
				{
					if(isInCopy())
					{
						initPlayerAnimations();
					}

				}
				
				if(playerID >= 600000 && playerID <= 700000)
				{
					initShengLingAnimations();
				}
			}
		}
		
		/// <summary>
		/// Once the script has awoken, visibility is reapplied from m_isShown and the sprite
		/// returns to m_tempCurrentPosition, the last position stored by movement. Before that,
		/// m_waitForReuse records the request.
		/// </summary>
		public void reuse()
		{
			if(m_playerScript.awaked)
			{
				if (m_isShown)
				{
					show();
				}
				else
				{
					hide();
				}
				setInitPosition(m_tempCurrentPosition, false);
			}
			else
			{
				m_waitForReuse = true;
			}
		}
		
		/// <summary>
		/// The click and collide setters write straight to the script's flags and do nothing when
		/// no script is attached.
		/// </summary>
		public void setEnableMouseClick(bool enable)
		{
			if(null != m_playerScript)
			{
				m_playerScript.allowClick = enable;
			}
		}
		
		public void setEnableCollide(bool enable)
		{
			if(null != m_playerScript)
			{
				m_playerScript.allowCollide = enable;
			}
		}
		/// <summary>
		/// Both collide getters report false when no script is attached.
		/// </summary>
		public bool getEnableCollide()
		{
			if(null != m_playerScript)
			{
				return m_playerScript.allowCollide;
			}
			
			return false;
		}
		
		public bool getEnableMissileCollide()
		{
			if(null != m_playerScript)
			{
				return m_playerScript.allowMissileCollide;
			}
			
			return false;
		}

	}
}
