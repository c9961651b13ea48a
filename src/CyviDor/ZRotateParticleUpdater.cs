/*
 * Tilts a particle about z to follow its travel direction in the x-z plane. It leaves rotateZ as
 * it was when velocity.x is zero, and resets it when velocity.z is zero.
 */
using UnityEngine;

namespace CyviDor
{
    public class ZRotateParticleUpdater : IParticleUpdater
    {
        public ZRotateParticleUpdater()
        {
        }

        public virtual void updateParticle(float deltaTime, Particle particle)
        {
            //计算面向左右的角度
            if (particle.velocity.x == 0)
            {
                return;
            }
			if(particle.velocity.z == 0)
			{
				particle.rotateZ = 0;
				return;
			}
			if (particle.velocity.x != 0)
			{
		        // rotateZ is the negated slope angle in degrees: velocity x 1 and z 1 give atan
		        // 0.785, about 45, so rotateZ is about -45.
		        double kz = particle.velocity.z / particle.velocity.x;                                                         
		        double angz = System.Math.Atan(kz);
		        particle.rotateZ = -angz / 3.14f * 180;
			}
        }
    }
}
