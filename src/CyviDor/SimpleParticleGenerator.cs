/*
 * Produces a fresh Particle on each call, leaving emitters to fill in its position, velocity and
 * look-at.
 */
namespace CyviDor
{
    public class SimpleParticleGenerator : IParticleGenerator
    {
        public SimpleParticleGenerator()
        {

        }
        
        public virtual Particle generateParticle()
        {
            Particle particle = new Particle();

            return particle;
        }

    }
}
