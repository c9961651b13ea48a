namespace CyviDor
{
    /// <summary>
    /// A particle updater updates particle's properties before this particle is rendered.
    /// </summary>
    public interface IParticleUpdater
    {
        /// <summary>
        /// deltaTime comes first so that one updater can advance every particle by the same frame
        /// step.
        /// </summary>
        void updateParticle(float deltaTime, Particle particle);
    }
}
