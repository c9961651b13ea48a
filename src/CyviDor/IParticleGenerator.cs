namespace CyviDor
{
    /// <summary>
    /// Single-method contract for creating a particle, kept apart from the emitter so the two can
    /// be swapped independently.
    /// </summary>
    public interface IParticleGenerator
    {
        /// <summary>
        /// Generate a particle.
        /// </summary>
        Particle generateParticle();
    }
}
