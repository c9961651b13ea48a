// Project class (written from its callers MissileApplicationController, BattleApplicationController and UIRoleRenderHookComponent): one skill's missile emitter around a particle system.
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Every particle the system emits becomes a missile (SMissile) owned by the fighter: a pooled
    /// instance of the same missile id is reused when there is one. The missile goes to the loop
    /// agent when one is set, otherwise into the battle.
    /// </summary>
    public class MissileSystem : IMissileSystem, IBaseAppParticleSystemEventListener
    {
        /// <summary>
        /// Cleared by clean. While it is null, EmitParticleFunction builds no missile, so particles
        /// emitted after clean are dropped.
        /// </summary>
        protected IFightPlayer m_fighter;
        protected int m_skillID;
        /// <summary>
        /// The missile config id is fixed at construction, and renew never changes it, so a reused
        /// system always emits the same missile id and pool key.
        /// </summary>
        protected int m_id;
        protected int m_groupID;
        protected int m_subGroupID;
        protected int m_uniqueID;
        protected MissileControlVO m_controlVo;
        protected int m_customSkillID;
        protected BaseAppParticleSystem m_particleSystem;
        protected IMissileSystemEventListener m_listener;
        protected IMissileLoopAgent m_loopAgent;

        /// <summary>
        /// The system registers itself as the particle system's listener before renew fills the
        /// per-use fields. From then on, every particle that system emits arrives in
        /// EmitParticleFunction.
        /// </summary>
        public MissileSystem(IFightPlayer fighter, int skillID, int id, BaseAppParticleSystem particleSystem, int groupID, int subGroupId, int uniqueID, MissileControlVO controlVo = null, int customSkillID = 0)
        {
            m_id = id;
            m_particleSystem = particleSystem;
            m_particleSystem.setBaseAppParticleSystemEventListener(this);
            renew(fighter, skillID, groupID, subGroupId, uniqueID, controlVo, customSkillID);
        }

        public int getID()
        {
            return m_id;
        }

        public int getUniqueID()
        {
            return m_uniqueID;
        }

        public void setFaceRight(bool faceRight)
        {
            if (faceRight)
            {
                m_particleSystem.turnRight();
            }
            else
            {
                m_particleSystem.turnLeft();
            }
        }

        public bool isAlive()
        {
            return m_particleSystem.isAlive();
        }

        public void start()
        {
            m_particleSystem.start();
        }

        public void emitMissile()
        {
            m_particleSystem.emitParticles();
        }

        public void setPosition(Vector3 positin)
        {
            m_particleSystem.setPosition(positin);
        }

        public void setTargetPosition(Vector3 position)
        {
            m_particleSystem.setTargetPosition(position);
        }

        public void setLookAt(Vector3 forward, float angle)
        {
            m_particleSystem.setLookAt(forward, angle);
        }

        public bool needTargetPosition()
        {
            return m_particleSystem.needTargetPosition();
        }

        public void update(float deltaTime)
        {
            m_particleSystem.update(deltaTime);
        }

        public void addParticle(Particle particle)
        {
            m_particleSystem.addParticle(particle);
        }

        public void setSyncMode(bool open)
        {
            m_particleSystem.setSyncMode(open);
        }

        public void setMissileSystemEventListener(IMissileSystemEventListener pListener)
        {
            m_listener = pListener;
        }

        public void setLoopAgent(IMissileLoopAgent agent)
        {
            m_loopAgent = agent;
        }

        public BaseAppParticleSystem getParticleSystem()
        {
            return m_particleSystem;
        }

        /// <summary>
        /// Replaces every per-use field but keeps m_id, the particle system, the listener and the
        /// loop agent. controlVo and customSkillID fall back to null and 0 when omitted, so a renew
        /// without them clears the earlier values.
        /// </summary>
        public void renew(IFightPlayer fighter, int skillID, int groupID, int subGroupId, int uniqueID, MissileControlVO controlVo = null, int customSkillID = 0)
        {
            m_fighter = fighter;
            m_skillID = skillID;
            m_groupID = groupID;
            m_subGroupID = subGroupId;
            m_uniqueID = uniqueID;
            m_controlVo = controlVo;
            m_customSkillID = customSkillID;
        }

        /// <summary>
        /// After clean, renew can give the object a fighter again, but the listener and loop agent
        /// stay null until they are set once more.
        /// </summary>
        public void clean()
        {
            m_particleSystem.clean();
            m_listener = null;
            m_loopAgent = null;
            m_fighter = null;
        }

        /// <summary>
        /// The missile's role data carries the missile id as config id (the pool key of
        /// MissileApplicationController) and the fighter as owner.
        /// </summary>
        public void EmitParticleFunction(Particle particle)
        {
            if (m_fighter == null)
            {
                return;
            }
            RoleData fighterData = m_fighter.getPlayerData();

            RoleData data = new RoleData(RoleData.RoleType.TYPE_MISSILE);
            // ms_autoMissileID is a shared counter, and the post-increment gives this missile the
            // current value before moving on: if 41 is taken here, the next missile gets 42.
            data.uniqueID = GenerateAutoIDDefine.ms_autoMissileID++;
            data.setConfigID(m_id);
            data.groupID = m_groupID;
            data.subGroupID = m_subGroupID;
            MissileOwnInfo ownInfo = new MissileOwnInfo();
            ownInfo.ownRoleData = fighterData;
            ownInfo.ownSkillID = m_skillID;
            ownInfo.ownDataMediator = m_fighter.getPlayerDataMediator();
            ownInfo.customSkillID = m_customSkillID;
            data.setMissileOwnInfo(ownInfo);

            IBattleApplicationController battle = ApplicationControllerCenter.getInstance().battleApplicationController();
            // A cached instance is reset with the same arguments that createMissileInstance takes,
            // so both branches give a missile set up for this fighter, particle, control data and
            // custom skill.
            IMissile missile = battle.getCachedMissileInstance(m_id);
            if (missile != null)
            {
                missile.reset(fighterData, data, particle, m_controlVo, m_customSkillID);
            }
            else
            {
                missile = battle.createMissileInstance(m_id, fighterData, data, particle, m_controlVo, m_customSkillID);
            }

            // A missile goes either to the loop agent or to the battle, never to both.
            if (m_loopAgent != null)
            {
                m_loopAgent.addMissile(missile);
            }
            else
            {
                battle.addPlayer(missile);
            }
            // show runs only after the missile has been handed over, and the listener is told
            // last, so onEmitMissile always sees a missile that is already added and shown.
            missile.show();

            if (m_listener != null)
            {
                m_listener.onEmitMissile(this, missile);
            }
        }
    }
}
