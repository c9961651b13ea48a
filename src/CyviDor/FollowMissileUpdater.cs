/*
 * Keeps a particle over a player's fighter on every update, copying its x and z, and also its y
 * when m_forceInZ is set. An id of -1 or a player that cannot be found leaves the particle where
 * it is.
 */
using UnityEngine;

namespace CyviDor
{
	public class FollowMissileUpdater : IParticleUpdater
	{
		private bool m_forceInZ;

		private int m_playerID;

		public void setFollowPlayerID(int id)
		{
			this.m_playerID = id;
		}

		public void updateParticle(float deltaTime, Particle particle)
		{
			if (this.m_playerID != -1)
			{
				IPlayer playerByID = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(this.m_playerID);
				if (playerByID != null)
				{
					particle.position.x = playerByID.getFighter().getPosition().x;
					particle.position.z = playerByID.getFighter().getPosition().z;
					if (this.m_forceInZ)
					{
						particle.position.y = playerByID.getFighter().getPosition().y;
					}
				}
			}
		}

		public void setForceInZ(bool force)
		{
			this.m_forceInZ = force;
		}
	}
}
