using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Contract that ties together one emitter, one generator and any number of cleaners and
    /// updaters.
    /// </summary>
    public interface IParticleSystem
    {
        /// <summary>
        /// The emitter and generator are single slots set by replacement, while cleaners and
        /// updaters are lists with add and remove.
        /// </summary>
        void setParticleEmitter(IParticleEmitter emitter);
        void setParticleGenerator(IParticleGenerator generator);
        void addParticleCleaner(IParticleCleaner cleaner);
        void removeParticleCleaner(IParticleCleaner cleaner);
        void addParticleUpdater(IParticleUpdater updater);
        void removeParticleUpdater(IParticleUpdater updater);

        /// <summary>
        /// start and stop have no parameters, so any restart state has to be kept by the
        /// implementation.
        /// </summary>
        void start();
        void stop();

        /// <summary>
        /// Set position to particle system.
        /// </summary>
        void setPosition(Vector3 position);

        /// <summary>
        /// Update particle system and all its particles.
        /// </summary>
        void update(float deltaTime);

    }
}
