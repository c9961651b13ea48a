/*
 * Moves a missile particle along an arc from its origin to a fixed point or a player's ground
 * position, rising by half of m_curveHeight at the midpoint. Progress is the distance travelled at
 * m_curveSpeed, held by the updater rather than the particle, divided by the straight
 * origin-to-destination length. In flight the particle carries the ground skill as a cached id
 * and, if rotation is allowed, faces its direction of travel. On arrival the skill becomes the
 * particle's real skill and its motion completes.
 */
using System;
using UnityEngine;

namespace CyviDor
{
	public class CurveMissileUpdater : IParticleUpdater
	{
		private Vector3 m_startPosition = Vector3.zero;

		private Vector3 m_destPosition = Vector3.zero;

		private float m_curveHeight;

		private float m_curveSpeed;

		private float m_curveDistance;

		private int m_groundSkillID;

		private bool m_allowRotate;

		public void reset()
		{
			this.m_curveDistance = 0f;
		}

		public void setGroundSkillID(int skillID)
		{
			this.m_groundSkillID = skillID;
		}

		public void setAllowRotate(bool value)
		{
			this.m_allowRotate = value;
		}

		/// <summary>
		/// An id of -1 or an unknown player sends the missile to the world origin.
		/// </summary>
		public void setTargetPlayer(int id)
		{
			if (id != -1)
			{
				IPlayer playerByID = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(id);
				if (playerByID != null)
				{
					this.m_destPosition = playerByID.getGroundPosition3();
				}
				else
				{
					this.m_destPosition = Vector3.zero;
				}
			}
			else
			{
				this.m_destPosition = Vector3.zero;
			}
		}

		public void setDestination(Vector3 value)
		{
			this.m_destPosition = value;
		}

		/// <summary>
		/// Restarts the arc, since progress is measured from m_curveDistance.
		/// </summary>
		public void setCurveSpeed(float speedVal)
		{
			this.m_curveDistance = 0f;
			this.m_curveSpeed = speedVal;
		}

		public void setCurveHeight(float heightVal)
		{
			this.m_curveHeight = heightVal;
		}

		public void updateParticle(float deltaTime, Particle particle)
		{
			// Completion runs over two updates: the first places the particle exactly on its
			// destination, the next locks movement.
			if (particle.motionCompleted)
			{
				if (!particle.lockMoveNext)
				{
					particle.position = particle.destination;
					particle.lockMoveNext = true;
				}
				else
				{
					particle.lockMove = true;
				}
				return;
			}
			this.m_curveDistance += deltaTime * this.m_curveSpeed;
			float lineLength = Vector3.Distance(particle.originPosition, this.m_destPosition);
			// A zero-length path keeps progress at 0, so the particle stays at its origin.
			// Example: speed 5 and length 10 give progress 0.5 after 1 s; once it passes 1 the arc
			// ends.
			float progress = (lineLength > 0f) ? (this.m_curveDistance / lineLength) : 0f;
			// Past the end the cached skill is cleared, and the ground skill, if positive, becomes
			// the particle's real skill; without one the skill id is -1.
			if (progress > 1f)
			{
				particle.cachedMissileSkillId = 0;
				if (this.m_groundSkillID > 0)
				{
					particle.isMissileSkill = true;
					particle.skillID = this.m_groundSkillID;
				}
				else
				{
					particle.skillID = -1;
					particle.isMissileSkill = false;
				}
				progress = 1f;
				particle.destination = this.m_destPosition;
				particle.motionCompleted = true;
			}
			else
			{
				particle.cachedMissileSkillId = this.m_groundSkillID;
				Vector3 raisedOrigin = particle.originPosition + new Vector3(0f, this.m_curveHeight, 0f);
				Vector3 raisedDest = this.m_destPosition + new Vector3(0f, this.m_curveHeight, 0f);
				// Two-level blend: both sides rise by progress times the height, then the point is
				// blended between them. Example: origin (0,0,0), destination (10,0,0), height 4
				// and progress 0.5 give sides (0,2,0) and (10,2,0) and the point (5,2,0).
				Vector3 startSide = Vector3.Lerp(particle.originPosition, raisedOrigin, progress);
				Vector3 endSide = Vector3.Lerp(raisedDest, this.m_destPosition, progress);
				Vector3 curvePoint = Vector3.Lerp(startSide, endSide, progress);
				particle.position = curvePoint;
				particle.destination = particle.position;
				// No rotation is computed when rotation is off or the particle did not move, so no
				// angle comes from a zero step.
				if (!this.m_allowRotate || particle.lastPosition.Equals(particle.position))
				{
					particle.updateInnerRotation = false;
				}
				else
				{
					Vector3 rotation = Vector3.zero;
					float dx = Mathf.Abs(particle.lastPosition.x - particle.position.x);
					float dy = Mathf.Abs(particle.lastPosition.y - particle.position.y);
					float dz = Mathf.Abs(particle.lastPosition.z - particle.position.z);
					// Yaw in degrees from the horizontal step: no horizontal move or pure x
					// movement gives 0, and pure z movement gives -90 when z falls and 90 when it
					// rises. Otherwise +x with falling z gives +yaw, +x with rising z gives -yaw,
					// -x with falling z gives -180-yaw, and -x with rising z gives -180+yaw.
					if (dx == 0f && dz == 0f)
					{
						rotation.y = 0f;
					}
					else if (dx == 0f)
					{
						if (particle.lastPosition.x < particle.position.x)
						{
							if (particle.lastPosition.z > particle.position.z)
							{
								rotation.y = 90f;
							}
							else
							{
								rotation.y = -90f;
							}
						}
						else if (particle.lastPosition.z > particle.position.z)
						{
							rotation.y = -90f;
						}
						else
						{
							rotation.y = 90f;
						}
					}
					else if (dz == 0f)
					{
						rotation.y = 0f;
					}
					else
					{
						// 57.29578 converts radians to degrees.
						float yaw = Mathf.Atan(dz / dx);
						if (particle.lastPosition.x < particle.position.x)
						{
							if (particle.lastPosition.z > particle.position.z)
							{
								rotation.y = yaw * 57.29578f;
							}
							else
							{
								rotation.y = -yaw * 57.29578f;
							}
						}
						else if (particle.lastPosition.z > particle.position.z)
						{
							rotation.y = -180f - yaw * 57.29578f;
						}
						else
						{
							rotation.y = -180f + yaw * 57.29578f;
						}
					}
					// Pitch is stored in z, positive when rising and negative when falling; a
					// purely vertical step gives ±90 because dy over a zero horizontal length is
					// infinite.
					if (dy == 0f)
					{
						rotation.z = 0f;
					}
					else
					{
						float horizontalSq = dx * dx + dz * dz;
						float horizontal = Mathf.Sqrt(horizontalSq);
						float pitch = Mathf.Atan(dy / horizontal);
						if (particle.lastPosition.y < particle.position.y)
						{
							rotation.z = pitch * 57.29578f;
						}
						else
						{
							rotation.z = -pitch * 57.29578f;
						}
					}
					particle.faceRight = true;
					particle.updateInnerRotation = true;
					particle.innerRotation = rotation + new Vector3(0f, 0f, 0f);
				}
			}
		}
	}
}
