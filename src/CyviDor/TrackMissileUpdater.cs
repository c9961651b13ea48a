/*
 * Steers a missile particle straight towards its current destination at m_speed and rotates it to
 * face its direction of travel. The first update only marks the particle as tracking and caches
 * the ground skill, so movement starts on the next one. The started flag belongs to the updater
 * and is cleared by reset.
 */
using System;
using UnityEngine;

namespace CyviDor
{
	public class TrackMissileUpdater : IParticleUpdater
	{
		private Vector3 m_baseRotation = Vector3.zero;

		private Vector3 m_xAxis = Vector3.zero;

		private Vector3 m_yAxis = Vector3.zero;

		private Vector3 m_zAxis = Vector3.zero;

		private float m_speed;

		private int m_groundSkillID;

		private bool m_started;

		public void reset()
		{
			this.m_started = false;
		}

		/// <summary>
		/// Non-positive ids are ignored, keeping the previous id, which starts at 0.
		/// </summary>
		public void setGroundSkillID(int skillID)
		{
			if (skillID > 0)
			{
				this.m_groundSkillID = skillID;
			}
		}

		public void setSpeed(float value)
		{
			this.m_speed = value;
		}

		public void setTrackBaseRotation(Vector3 value)
		{
			this.m_baseRotation = value;
		}

		public void setTrackXAxis(Vector3 value)
		{
			this.m_xAxis = value;
		}

		public void setTrackYAxis(Vector3 value)
		{
			this.m_yAxis = value;
		}

		public void setTrackZAxis(Vector3 value)
		{
			this.m_zAxis = value;
		}

		public void updateParticle(float deltaTime, Particle particle)
		{
			if (!this.m_started)
			{
				this.m_started = true;
				particle.track = true;
				particle.cachedMissileSkillId = this.m_groundSkillID;
			}
			else
			{
				// The direction is recomputed on every update, so a moving destination is
				// followed; at the destination, Normalize gives a zero vector and the particle
				// stays put.
				particle.direction = Vector3.Normalize(particle.destination - particle.position);
				particle.position += particle.direction * this.m_speed * deltaTime;
				particle.updateRotation = true;
				particle.rotation = this.m_baseRotation + UtilityFunction.getRotateAngle(particle.direction, this.m_xAxis, this.m_yAxis, this.m_zAxis);
			}
		}
	}
}
