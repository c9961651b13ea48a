/*
 * Produces particles stamped with the originating skill ID and the current facing. turnLeft and
 * turnRight change the facing applied to particles generated afterwards, and the facing starts as
 * right.
 */
namespace CyviDor
{
    class MissileParticleGenerator : SimpleParticleGenerator, ITurnTwoSideAbility
    {
        int m_originSkillID;
        bool m_faceRight;

        public MissileParticleGenerator(int originSkillID = -1)
        {
            this.m_originSkillID = originSkillID;
            this.m_faceRight = true;
        }

        public override Particle generateParticle()
        {
            return new Particle() { 
                faceRight=this.m_faceRight,
                skillID=m_originSkillID
     		};
        }

        public void turnLeft()
        {
            this.m_faceRight = false;
        }

        public void turnRight()
        {
            this.m_faceRight = true;
        }
    }
}
