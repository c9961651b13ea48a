/*
 * Three end flags are set from outside, cleanParticle returns a bool for one particle, and reset
 * is the parameterless reset.
 */
namespace CyviDor
{
    public interface IParticleCleaner
    {
        void setHitEnd(bool value);
        void setAttackEnd(bool value);
        void setHitRoleEnd(bool value);
        bool cleanParticle(Particle particle);
        void reset();
    }
}
