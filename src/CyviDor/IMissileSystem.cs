/*
 * Missile system contract: it is positioned, aimed and faced, started, advanced by update with a
 * delta time, and emits missiles. It takes an emit listener and a loop agent. renew reinitialises
 * it for a fighter with skill, group and unique ids, and clean is its teardown call.
 */
using UnityEngine;

namespace CyviDor
{
    public interface IMissileSystem
    {
        int getID();
        int getUniqueID();
        void setFaceRight(bool faceRight);
        bool isAlive();

        void start();
        void emitMissile();
        void setPosition(Vector3 positin);
        void setTargetPosition(Vector3 position);

        void setLookAt(Vector3 forward, float angle);
        bool needTargetPosition();
        void update(float deltaTime);
        void addParticle(Particle particle);
        void setSyncMode(bool open);

        void setMissileSystemEventListener(IMissileSystemEventListener pListener);
        void setLoopAgent(IMissileLoopAgent agent);
        BaseAppParticleSystem getParticleSystem();

        /// <summary>
        /// controlVo defaults to null and customSkillID to 0.
        /// </summary>
        void renew(IFightPlayer fighter, int skillID, int groupID,int subGroupId, int uniqueID,
            MissileControlVO controlVo = null, int customSkillID = 0);
        void clean();
    }
}
