// Project class (written from its caller No4ParticleSystem): the basedOnType values of a particle emitter.
namespace CyviDor
{
    /// <summary>
    /// PointParticleEmitter places the origin at the target for 1 and PointMissileParticleEmitter
    /// along the line to the target for 2; anything else is the emitter's own position.
    /// </summary>
    public class OffsetBasedOnDefine
    {
        public const int BasedOnSelf = 0;
    }
}
