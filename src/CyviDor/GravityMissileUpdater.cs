/*
 * Applies gravity to a missile particle while it is airborne. Once it is grounded, the particle
 * becomes the configured ground skill, aimed at the ground found by a short downward raycast.
 * While airborne, or when gravity is zero, collisions, role hits and attacks cache the ground
 * skill and set where the particle should land. This happens only when a positive ground skill was
 * given with hit-end skills allowed.
 */
using UnityEngine;

namespace CyviDor
{
	public class GravityMissileUpdater : GravityParticleUpdater
	{
		private int m_groundSkillID;

		private bool m_asGroundStop;

		private bool m_allowHitEndSkill;

		public GravityMissileUpdater()
		{
			this.m_groundSkillID = -1;
			this.m_asGroundStop = false;
		}

		/// <summary>
		/// A non-positive id leaves the previous ground skill in place but always turns hit-end
		/// skills off.
		/// </summary>
		public void setGroundSkillID(int skillID, bool allowHitEndSkill)
		{
			this.m_allowHitEndSkill = false;
			if (skillID > 0)
			{
				this.m_groundSkillID = skillID;
				this.m_allowHitEndSkill = allowHitEndSkill;
			}
		}

		public override void updateParticle(float deltaTime, Particle particle)
		{
			if (this.m_gravity == 0f)
			{
				this.updateHitEndSkill(particle);
				return;
			}
			if (!particle.isGound)
			{
				this.updateHitEndSkill(particle);
				// The drop per step is ½·g·dt²: g of 10 and dt of 0.1 lower y by 0.05 and reduce
				// velocity.y by 1.
				particle.position.y -= (float)(0.5 * (double)this.m_gravity * (double)deltaTime * (double)deltaTime);
				particle.velocity.y = particle.velocity.y - this.m_gravity * deltaTime;
			}
			else if (this.m_groundSkillID != -1)
			{
				particle.cachedMissileSkillId = 0;
				particle.skillID = this.m_groundSkillID;
				particle.isMissileSkill = true;
				RaycastHit raycastHit;
				// Casts 2 units down from 0.5 above the ground position; if nothing is hit, the
				// destination is left unchanged.
				if (Physics.Raycast(particle.groundPosition + new Vector3(0f, 0.5f, 0f), Vector3.down, out raycastHit, 2f))
				{
					particle.destination = raycastHit.point;
				}
			}
		}

		protected void updateHitEndSkill(Particle particle)
		{
			// Checks run in the order collision, role hit, attack, and only the first match
			// applies. A hit position whose x is positive infinity counts as no hit point, and the
			// particle's own position is used instead.
			if (this.m_groundSkillID > 0 && this.m_allowHitEndSkill)
			{
				if (particle.lastCollisionFlags != CollisionFlags.None)
				{
					particle.cachedMissileSkillId = this.m_groundSkillID;
					if (particle.lastHitPosition.x != float.PositiveInfinity)
					{
						particle.destination = particle.lastHitPosition;
					}
					else
					{
						particle.destination = particle.position;
					}
				}
				else if (particle.lastHitRole)
				{
					particle.cachedMissileSkillId = this.m_groundSkillID;
					particle.destination = particle.lastHitRolePosition;
				}
				else if (particle.attacked)
				{
					particle.cachedMissileSkillId = this.m_groundSkillID;
					if (particle.lastHitRole && particle.lastHitPosition.x != float.PositiveInfinity)
					{
						particle.destination = particle.lastHitPosition;
					}
					else
					{
						particle.destination = particle.position;
					}
				}
			}
		}
	}
}
