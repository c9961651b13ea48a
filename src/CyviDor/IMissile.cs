/*
 * A missile is an IPlayer that owns a Particle. It is reset with fighter data, role data, a
 * particle, optional control values and a custom skill id that defaults to 0.
 */
namespace CyviDor
{
    public interface IMissile : IPlayer
    {
        Particle getParticle();
        void reset(RoleData fighterData, RoleData data, Particle particle, MissileControlVO controlVo = null, int customSkillID = 0);
    }

}
