/*
 * Builds missile particle systems from config records and pools them for reuse, and tracks the
 * missile instances they spawn. createMisslieSystemWithID first asks getOldMissile for a pooled
 * system with the same missile id; on a hit it only switches backup cleaners and re-aims the
 * updaters at the new fighter, otherwise it assembles a new system from the missile, emitter,
 * updater and cleaner records in ConfigDataManagerCenter. destroyMissileSystem cleans a system and
 * puts it back in the system pool. Missile instances move between two id-keyed maps: creation and
 * cache lookups put them in the in-use map, recycling moves them to the cache map. Clear recycles
 * every in-use instance, while Destroy drops the system pool and destroys the instances in both
 * maps.
 */
using System.Linq;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// Holds three pools: reusable missile systems in a flat list, plus idle and in-use missile
    /// instances in dictionaries keyed by an id, whose lists are created lazily on first use.
    /// </summary>
    public class MissileApplicationController
    {
    	//召唤物当前池子
        protected List<IMissileSystem> m_lMissilePool=new List<IMissileSystem>();
        /// <summary>
        /// Idle instances per config id; filled by recycleMissileInstance and drained from the end
        /// by getCachedMissileInstance.
        /// </summary>
        protected Dictionary<int,List<IMissile>> m_missileInstPool=new Dictionary<int,List<IMissile>>();
        /// <summary>
        /// Instances currently handed out, per id; createMissileInstance and
        /// getCachedMissileInstance add to it, and recycling removes from it.
        /// </summary>
        protected Dictionary<int,List<IMissile>> m_missileInsUsingPool=new Dictionary<int,List<IMissile>>();
        /// <summary>
        /// Written only by the reuse branch of createMisslieSystemWithID, where it holds the
        /// updater id being looked up; after the loop it keeps the last id in the list.
        /// </summary>
        int updaterID;
    	public MissileApplicationController()
        {

        }
    	/// <summary>
    	/// Reuses a pooled system with the same missile id when one exists and only retargets it;
    	/// otherwise builds a new system from the missile, emitter, updater and cleaner configs.
    	/// </summary>
    	public virtual IMissileSystem createMisslieSystemWithID(IFightPlayer fighter,int skillID, int id,int groupID,int subGroupId, int uniqueID, MissileControlVO controlVo = null, int customSkillID = 0)
        {
            //尝试从池子中获取
            IMissileSystem _system=getOldMissile(fighter,skillID,id, groupID, subGroupId, uniqueID, controlVo, customSkillID);
            // The config is needed on both paths because the reuse branch still reads its updater
            // ids for controlVo.
            MissileConfigData _data = (MissileConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataType.MISSILE, id);
            // The updaters are later added in this list order, after the base updater, so the
            // order of ids in the config sets their run order.
            List<int> updaterList = _data.getUpdaterIDs();
            // The reuse branch returns early and leaves the emitter, generator and regular
            // cleaners as they were built; only backup cleaners, updater targets and
            // controlVo.missileSkill change.
            if (_system != null)
            {
                //更改目标
                BaseAppParticleSystem ps = _system.getParticleSystem();
                // With no particle system, retargeting is skipped but controlVo.missileSkill is
                // still refreshed below.
                if (ps!=null)
                {
                    // A non-null controlVo is what switches the backup cleaners on, on both the
                    // reuse path and the build path.
                    if (controlVo != null)
                    {
                        // A reused system gets the backup cleaner only once; later reuses switch
                        // the existing backups on or off.
                        if (ps.getBackupParticleCleaners() == null || ps.getBackupParticleCleaners().Count <= 0)
                        {
                            // All three end flags are cleared, the same as the backup cleaner made
                            // for a new system further down.
                            MotionCompletedMissileCleaner cleaner = new MotionCompletedMissileCleaner();
                            cleaner.setHitEnd(false);
                            cleaner.setAttackEnd(false);
                            cleaner.setHitRoleEnd(false);
                            ps.addBackupParticleCleaner(cleaner);
                        }
                        ps.useBackups();
                    }
                    else
                    {
                        // A reuse without controlVo keeps any backup cleaners it has but turns
                        // them off.
                        ps.unuseBackups();
                    }
                    List<IParticleUpdater> updaters = ps.getParticleUpdaters();
                    // A null or empty updater list skips retargeting entirely.
                    if (updaters!=null && updaters.Count > 0)
                    {
                        // Only the follow, curve, straight and track updaters are touched; any
                        // other updater type keeps its state from the earlier use.
                        IParticleUpdater updater = null;
                        // Pooled updaters still hold the last fighter's target, so each targeting
                        // type is reset and aimed at the new fighter.
                        for (int j=updaters.Count, i=0; i<j; i++)
                        {
                            updater = updaters[i];
                            // The follow updater is only re-pointed at the fighter's unique id and
                            // is not reset, unlike the other three types.
                            if (updater is FollowMissileUpdater)
                            {
                                (updater as FollowMissileUpdater).setFollowPlayerID(fighter.getPlayerData().uniqueID);
                            }
                            else if (updater is CurveMissileUpdater)
                            {
                                (updater as CurveMissileUpdater).reset();
                                // In big-skill attack mode the curve aims at a fixed destination
                                // point; otherwise, or when the mediator is null, it aims at the
                                // main attack target.
                                if (fighter.getPlayerDataMediator()!=null && fighter.getPlayerDataMediator().getBigSkillAttackMode())
                                {
                                    (updater as CurveMissileUpdater).setDestination(fighter.getPlayerData().getBigSkillDestination());
                                }
                                else
                                {
                                    (updater as CurveMissileUpdater).setTargetPlayer(fighter.getPlayerData().getMainAttackTarget());
                                }
                            }
                            else if (updater is StraightMissileUpdater)
                            {
                                (updater as StraightMissileUpdater).reset();
                                // Outside big-skill mode only the destination and the fighter's
                                // facing are refreshed; rotate type, max distance and track axes
                                // keep the values set when the system was first built.
                                if (fighter.getPlayerDataMediator() != null && fighter.getPlayerDataMediator().getBigSkillAttackMode())
                                {
                                    // Big-skill mode sets the destination and direction from the
                                    // fighter data, and the max distance too when that distance is
                                    // finite.
                                    float maxDist = fighter.getPlayerData().getBigSkillDistance();
                                    // An infinite big-skill distance keeps the updater's previous
                                    // maximum distance, unlike a new build, which falls back to
                                    // the config value.
                                    if (!float.PositiveInfinity.Equals(maxDist))
                                    {
                                        (updater as StraightMissileUpdater).setMaxDistance(maxDist);
                                    }
                                    (updater as StraightMissileUpdater).setDestination(fighter.getPlayerData().getBigSkillDestination());
                                    (updater as StraightMissileUpdater).setDirection(fighter.getPlayerData().getBigSkillDirection());
                                }
                                else
                                {
                                    (updater as StraightMissileUpdater).setDestinationByTarget(fighter.getPlayerData().getMainAttackTarget());
                                    (updater as StraightMissileUpdater).setPlayerRotation(fighter.getPlayerSprite().getVisualObject().transform.localEulerAngles, fighter.isFaceRight());
                                }
                            }
                            else if (updater is TrackMissileUpdater)
                            {
                                (updater as TrackMissileUpdater).reset();
                            }
                        }
                    }
                }

                // controlVo.missileSkill is set only from updaters with a positive ground skill
                // id; if none has one, it keeps the value controlVo arrived with.
                if (controlVo != null)
                {
                    // When several updaters have a ground skill id, the last one in the list wins.
                    for (int i = 0; i < updaterList.Count; i++)
                    {
                        this.updaterID = updaterList[i];
                        // A missing updater record is skipped here, so it cannot set missileSkill.
                        MissileUpdaterConfigData updaterData = (MissileUpdaterConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataType.MISSILE_UPDATER, updaterID);
                        if (updaterData != null && updaterData.getGravityGroundSkillIDValue() > 0)
                        {
                            controlVo.missileSkill = updaterData.getGravityGroundSkillIDValue();
                        }
                    }
                }
                // The returned system has already been renewed for this fighter inside
                // getOldMissile.
                return _system;
            }

            //新建粒子系统
            BaseAppParticleSystem pSystem=new BaseAppParticleSystem();
            //发射频率
            if (_data.getType() == 1)
            {
                // Type 1 makes an ImmediateParticleSystem given a per-emit count, type 2 a
                // TimeParticleSystem given the each-count, each-ms and total-count values; any
                // other type keeps the plain BaseAppParticleSystem made above.
                ImmediateParticleSystem sys = new ImmediateParticleSystem();
                sys.setEmitCount(_data.getImmediateEachCount());
                pSystem = sys; 
            }
            else if (_data.getType() == 2)
            {
                TimeParticleSystem sys = new TimeParticleSystem();
                // The three values are passed in the order each-count, each-ms, total-count.
                sys.setInfos(_data.getTimeEachCount(), _data.getTimeEachMs(), _data.getTimeTotalCount());
                pSystem=sys;
            }
            //发射器
            IParticleEmitter particleEmitter=null;
            MissileEmitterConfigData ecd = (MissileEmitterConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataType.MISSILE_EMITTER, _data.getEmitterID());
            // Emitter type 1 is a point emitter that takes the whole offset list; type 2 is an XY
            // plane emitter; any other type leaves particleEmitter null, and that null is what
            // gets set on the system.
            if (ecd.getType() == 1)
            {
                PointMissileParticleEmitter emitter = new PointMissileParticleEmitter();
                emitter.setParticleVelocity(ecd.getPointEmitterVelocity());
                emitter.setEmitterOffsetList(ecd.getOffsetPositionList());
                emitter.setEmitterZ(ecd.getEmitterZ());
                // The based-on type is set for both emitter kinds, as are velocity and emitter z.
                emitter.setBasedOnType(ecd.getBasedOnType());
                particleEmitter = emitter;
            }
            else if (ecd.getType() == 2)
            {
                XYPlaneMissileParticleEmitter emitter = new XYPlaneMissileParticleEmitter();
                emitter.setParticleVelocity(ecd.getPointEmitterVelocity());
                // The XY plane emitter uses only the first offset, so its config must list at
                // least one.
                emitter.setEmitterOffset(ecd.getOffsetPositionList()[0]);
                emitter.setXRange(ecd.getXYPlaneEmitterXRange());
                emitter.setBasedOnType(ecd.getBasedOnType());
                // The Y and Z ranges are optional; when the config has none, the emitter keeps the
                // range it starts with.
                if (ecd.getXYPlaneEmitterYRange() != null)
                {
                    emitter.setYRange(ecd.getXYPlaneEmitterYRange());
                }
                if (ecd.getXYPlaneEmitterZRange() != null)
                {
                    emitter.setZRange(ecd.getXYPlaneEmitterZRange());
                }
                emitter.setEmitterZ(ecd.getEmitterZ());
                particleEmitter = emitter;
            }
            pSystem.setParticleEmitter(particleEmitter);
            //粒子生成器
            MissileParticleGenerator particlerGenerator=new MissileParticleGenerator(ecd.getEmitterSkillID());
    		// The generator takes its skill id from the emitter config, not from the skillID
    		// argument.
    		pSystem.setParticleGenerator(particlerGenerator);
            // The base updater is added before the configured ones, so it runs first for each
            // particle.
            pSystem.addParticleUpdater(new BaseParticleUpdater());
    		//加入更新器
    		for (int i = 0; i < updaterList.Count; i++)
    		{
    			int curID = updaterList[i];
    			IParticleUpdater updater=null;
                // Each configured updater id is looked up in turn and its type decides which
                // updater class is built.
                MissileUpdaterConfigData ucd = (MissileUpdaterConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataType.MISSILE_UPDATER, curID);
                // Type codes 1 to 8 each map to one updater class; several classes read the same
                // curve speed, curve height and ground skill fields of the record.
                if(ucd.getType() == 1)
    			{
    				GravityMissileUpdater vupdater = new GravityMissileUpdater();
    				vupdater.setGravity(ucd.getGravityValue ());
    				// The gravity updater also gets the allow-hit-end flag together with its
    				// ground skill id.
    				vupdater.setGroundSkillID(ucd.getGravityGroundSkillIDValue(),ucd.getAllowHitEndSkill());
    				updater = vupdater;
    			}
                else if (ucd.getType() == 2)
                {
                    XAccelerateParticleUpdater vupdater = new XAccelerateParticleUpdater();
                    vupdater.setXAccelerate(ucd.getXAcclerateValue());
                    updater = vupdater;
                }
                else if (ucd.getType() == 3)
                {
                    XFrictionParticleUpdater vupdater = new XFrictionParticleUpdater();
                    vupdater.setXFriction(ucd.getXFrictionValue());
                    vupdater.setForceInSky(ucd.isXFrictionInSky());
                    updater = vupdater;
                }
                else if (ucd.getType() == 4)
                {
                    // The Z rotation updater takes no values from the config.
                    ZRotateParticleUpdater vupdater = new ZRotateParticleUpdater();
                    updater = vupdater;
                }
                else if (ucd.getType() == 5)
                {
                    FollowMissileUpdater vupdater = new FollowMissileUpdater();
                    // The follow updater is bound to the fighter's unique id, the same value the
                    // reuse path sets.
                    vupdater.setFollowPlayerID(fighter.getPlayerData().uniqueID);
                    updater = vupdater;
                }
                else if (ucd.getType() == 6)
                {
                    CurveMissileUpdater vupdater = new CurveMissileUpdater();
                    // Same choice as the reuse path: a destination in big-skill mode, otherwise
                    // the main attack target.
                    if (fighter.getPlayerDataMediator() != null && fighter.getPlayerDataMediator().getBigSkillAttackMode())
                    {
                        vupdater.setDestination(fighter.getPlayerData().getBigSkillDestination());
                    }
                    else
                    {
                        vupdater.setTargetPlayer(fighter.getPlayerData().getMainAttackTarget());
                    }
                    // Speed, height, ground skill and rotation flag come from the updater record
                    // and do not depend on the attack mode.
                    vupdater.setCurveSpeed(ucd.getCurveSpeed());
                    vupdater.setCurveHeight(ucd.getCurveHeight());
                    vupdater.setGroundSkillID(ucd.getGravityGroundSkillIDValue());
                    vupdater.setAllowRotate(ucd.getAllowRotate());
                    updater = vupdater;
                }
                else if (ucd.getType() == 7)
                {
                    StraightMissileUpdater vupdater = new StraightMissileUpdater();
                    // The big-skill branch sets max distance, destination and direction but none
                    // of the rotate-type or track settings.
                    if (fighter.getPlayerDataMediator() != null && fighter.getPlayerDataMediator().getBigSkillAttackMode())
                    {
                        float maxDist = fighter.getPlayerData().getBigSkillDistance();
                        // An infinite big-skill distance falls back to the config value, which is
                        // stored in the curve height field.
                        if (float.PositiveInfinity.Equals(maxDist))
                        {
                            maxDist = ucd.getCurveHeight();
                        }
                        // Example: a big-skill distance of 5 is used as is, while an infinite
                        // distance is replaced by the config value.
                        vupdater.setMaxDistance(maxDist);
                        vupdater.setDestination(fighter.getPlayerData().getBigSkillDestination());
                        vupdater.setDirection(fighter.getPlayerData().getBigSkillDirection());
                    }
                    else
                    {
                        // Outside big-skill mode the max distance is always the config value, and
                        // the rotate type and track settings are read from the missile record.
                        vupdater.setMaxDistance(ucd.getCurveHeight());
                        vupdater.setDestinationByTarget(fighter.getPlayerData().getMainAttackTarget());
                        vupdater.setRotateType(ucd.getRotateType());
                        vupdater.setPlayerRotation(fighter.getPlayerSprite().getVisualObject().transform.localEulerAngles, fighter.isFaceRight());
                        vupdater.setTrackBaseRotation(_data.getTrackBaseRotation());
                        vupdater.setTrackXAxis(_data.getTrackXAxis());
                        vupdater.setTrackYAxis(_data.getTrackYAxis());
                        vupdater.setTrackZAxis(_data.getTrackZAxis());
                    }
                    // Both branches take the speed from the curve speed field and the ground skill
                    // id from the same record.
                    vupdater.setSpeed(ucd.getCurveSpeed());
                    vupdater.setGroundSkillID(ucd.getGravityGroundSkillIDValue());
                    updater = vupdater;
                }
                else if (ucd.getType() == 8)
                {
                    // The track updater gets the same track rotation and axes as the straight
                    // updater, in every attack mode.
                    TrackMissileUpdater vupdater = new TrackMissileUpdater();
                    vupdater.setSpeed(ucd.getCurveSpeed());
                    vupdater.setGroundSkillID(ucd.getGravityGroundSkillIDValue());
                    vupdater.setTrackBaseRotation(_data.getTrackBaseRotation());
                    vupdater.setTrackXAxis(_data.getTrackXAxis());
                    vupdater.setTrackYAxis(_data.getTrackYAxis());
                    vupdater.setTrackZAxis(_data.getTrackZAxis());
                    updater = vupdater;
                }
    			// An unknown updater type adds a null updater here.
    			pSystem.addParticleUpdater(updater);
                //如果是连控技能则把信息合并到信息
                if (controlVo != null && ucd.getGravityGroundSkillIDValue() > 0)
                {
                    // As on the reuse path, the last updater with a positive ground skill id sets
                    // missileSkill.
                    controlVo.missileSkill = ucd.getGravityGroundSkillIDValue();
                }
            }
            //清理器
            List<int> cleanerList=_data.getCleanerIDs();
            // Cleaners are added in config order, after all updaters.
            for (int i = 0; i < cleanerList.Count; i++)
            {
                int curID = cleanerList[i];
                IParticleCleaner cleaner=null;
                MissileCleanerConfigData ccd = (MissileCleanerConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataType.MISSILE_CLEANER, curID);
                // Type codes 1 to 6 map to age, box, rectangle, distance, behavior-completed and
                // motion-completed cleaners.
                if(ccd.getType()==1)
                {
                    AgeLimitParticleCleaner _cleaner=new AgeLimitParticleCleaner();
                    _cleaner.setAgeLimit(ccd.getAgeValue());
                    cleaner=_cleaner;
                }
                else if(ccd.getType()==2)
                {
                    BoxLimitParticleCleaner _cleaner=new BoxLimitParticleCleaner();
                    // Each axis is read as a min and max pair, reusing the same variable for X,
                    // then Y, then Z.
                    Range2 _range = ccd.getBoxXRange();
                    _cleaner.setXRange(_range.min, _range.max);
                    _range = ccd.getBoxYRange();
                    _cleaner.setYRange(_range.min, _range.max);
                    _range = ccd.getBoxZRange();
                    _cleaner.setZRange(_range.min, _range.max);
                    cleaner=_cleaner;
                }
                else if(ccd.getType()==3)
                {
                    RectangleLimitParticleCleaner _cleaner=new RectangleLimitParticleCleaner();
                    Rectangle2 _rect = ccd.getRectangeValue();
                    _cleaner.setRectangle(_rect);
                    cleaner=_cleaner;
                }
                else if(ccd.getType()==4)
                {
                    DistanceLimitParticleCleaner _cleaner=new DistanceLimitParticleCleaner();
                    // The distance limit is given per axis from the three components of one
                    // vector.
                    Vector3 _dist=ccd.getDistanceValue();
                    _cleaner.setDistance(_dist.x, _dist.y, _dist.z);
                    cleaner=_cleaner;
                }
                else if(ccd.getType()==5)
                {
                    // The behavior-completed cleaner takes no type-specific values; it only gets
                    // the shared end flags below.
                    BehaviorCompletedMissileCleaner _cleaner=new BehaviorCompletedMissileCleaner();
                    cleaner=_cleaner;
                }
                else if(ccd.getType()==6)
                {
                    MotionCompletedMissileCleaner _cleaner=new MotionCompletedMissileCleaner();
                    _cleaner.setAgeLimit(ccd.getAgeValue());
                    cleaner=_cleaner;
                }
    			// Unknown cleaner types are skipped, unlike unknown updater types.
    			if (cleaner != null)
    			{
                    // The end flags are applied after the type-specific setup, so each known
                    // cleaner type reads them from its record.
                    cleaner.setHitEnd(ccd.isHitEnd());
                    cleaner.setAttackEnd(ccd.isAttackEnd());
                    cleaner.setHitRoleEnd(ccd.isHitRoleEnd());
    				pSystem.addParticleCleaner(cleaner);
    			}
            }
            //备用信道
            if (controlVo != null)
            {
                // Only a system built with controlVo gets a backup cleaner here; a system built
                // without one gets it later if it is reused with a controlVo.
                MotionCompletedMissileCleaner cleaner = new MotionCompletedMissileCleaner();
                cleaner.setHitEnd(false);
                cleaner.setAttackEnd(false);
                cleaner.setHitRoleEnd(false);
                pSystem.addBackupParticleCleaner(cleaner);
                // Backups are switched on right away, matching the useBackups call on the reuse
                // path.
                pSystem.useBackups();
            }

            //得到skillID，主要是为了同一ID有不同技能用的。
            //创建MissileSystem  _skillID=-1意为该系统是任意的，有任意体完成该召唤
            //否则为某个攻击角色专有，需满足skillID与fighter用技能一致后才会创建角色
            _system=new MissileSystem(fighter,skillID, id, pSystem,groupID,subGroupId,uniqueID, controlVo, customSkillID);
            // The new system enters m_lMissilePool only when it is later passed to
            // destroyMissileSystem.
            return _system;
        }
    	//因为目前需求很少，就是为了在场景中显示
    	public IMissile createMissileInstance(int id, RoleData fighterData, RoleData data,Particle particle, MissileControlVO controlVo, int customSkillID)
    	{
    		//实例化角色
    		IMissile _missile=new SMissile(fighterData, data,particle, controlVo, customSkillID);

            // The visual object survives scene loads so pooled instances can be reused across
            // scenes.
            GameObject missileObj = _missile.getVisualObject();
            // An instance without a visual object is still tracked in the in-use map.
            if (missileObj != null)
            {
                UnityEngine.Object.DontDestroyOnLoad(missileObj);
            }

            // The instance is filed under the id argument; recycleMissileInstance later looks it
            // up by the role data's config id.
            if (!m_missileInsUsingPool.ContainsKey(id))
            {
                m_missileInsUsingPool.Add(id,new List<IMissile>());
            }
            m_missileInsUsingPool[id].Add(_missile);

            return _missile;
        }
        /// <summary>
        /// Takes from the end of the cache list, which avoids shifting elements, and marks the
        /// instance as in use.
        /// </summary>
        public IMissile getCachedMissileInstance(int id)
        {
            if (m_missileInstPool.ContainsKey(id))
            {
                List<IMissile> pool = m_missileInstPool[id];
                // An existing but empty list returns null, the same as an unknown id.
                if (pool.Count > 0)
                {
                    // The taken instance is removed from the cache before being added to the
                    // in-use map, so it is never in both.
                    IMissile missile = pool[pool.Count - 1];
                    pool.RemoveAt(pool.Count - 1);
                    if (!m_missileInsUsingPool.ContainsKey(id))
                    {
                        m_missileInsUsingPool.Add(id, new List<IMissile>());
                    }
                    m_missileInsUsingPool[id].Add(missile);
                    return missile;
                }
            }
            // Null tells the caller no cached instance exists; createMissileInstance is the method
            // in this class that builds one.
            return null;
        }
        public int getCachedMissileCount(int id)
        {
            // Returns 0 for an id that has never been cached.
            return m_missileInstPool.ContainsKey(id) ? m_missileInstPool[id].Count : 0;
        }
        /// <summary>
        /// Instances without role data cannot be keyed by config id, so they are destroyed instead
        /// of cached.
        /// </summary>
        public void recycleMissileInstance(IMissile missile)
        {
            // Instances with role data are filed under that data's config id in both maps.
            if (missile.getRoleData() != null)
            {
                int id = missile.getRoleData().getConfigID();
                //从使用池里删掉
                removeMissileFromUsingPool(id, missile);
                //add to cache pool
                List<IMissile> pool = null;
                // The first recycled instance for an id creates its cache list.
                if (!m_missileInstPool.ContainsKey(id))
                {
                    pool = new List<IMissile>();
                    pool.Add(missile);
                    m_missileInstPool.Add(id, pool);
                }
                else
                {
                    pool = m_missileInstPool[id];
                    // The check keeps a twice-recycled instance from being cached twice and handed
                    // out to two users.
                    if (!pool.Contains(missile))
                    {
                        pool.Add(missile);
                    }
                }
            }
            else
            {
                // The instance is handed to the player controller for destruction and is not kept
                // in any pool.
                ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(missile, false);
            }
        }
        /// <summary>
        /// Removes only the first matching entry; an unknown id or an instance not in the list
        /// leaves the map unchanged.
        /// </summary>
        protected void removeMissileFromUsingPool(int id, IMissile missile)
        {
            if (m_missileInsUsingPool.ContainsKey(id))
            {
                int index = m_missileInsUsingPool[id].IndexOf(missile);
                if (index != -1)
                {
                    m_missileInsUsingPool[id].RemoveAt(index);
                }
            }
        }
    	//召唤物方法
    	public virtual void destroyMissileSystem(IMissileSystem missileSystem)
    	{
    		// A null system is ignored; duplicates are not checked, so destroying a system twice
    		// pools it twice.
    		if(missileSystem!=null)
    		{
    			//把粒子系统进池子
    			missileSystem.clean();
    			//try to add into pool
    			m_lMissilePool.Add(missileSystem);
    		}
    	}
    	/// <summary>
    	/// Scans the pool in order, so the earliest pooled system with the id is reused; returns
    	/// null when none matches.
    	/// </summary>
    	private IMissileSystem getOldMissile(IFightPlayer fighter,int skillID, int id,int groupID,int subGroupId, int uniqueID, MissileControlVO controlVo = null, int customSkillID = 0)
        {
            IMissileSystem _missileSystem=null;
    		// Takes the first pooled system with a matching id and removes it, so the same system
    		// is never handed out twice.
    		for(int j=m_lMissilePool.Count, i=0;i<j;i++)
    		{
    			//如果该系统匹配该ID
    			if(m_lMissilePool[i].getID()==id)
    			{
    				_missileSystem=m_lMissilePool[i];
    				m_lMissilePool.RemoveAt(i);
                    break;
                }
            }
            //如果不为空
            if (_missileSystem != null)
            {
                // renew binds the pooled system to the new fighter, skill and ids before the
                // caller retargets its updaters.
                _missileSystem.renew(fighter,skillID,groupID,subGroupId, uniqueID, controlVo, customSkillID);
            }
            return _missileSystem;
        }

        #region mono life circle
        /// <summary>
        /// Returns every in-use instance to the cache instead of destroying it.
        /// </summary>
        public void Clear()
        {
            // After this the in-use map is empty and the cache holds the instances that had role
            // data.
            recyclePool(m_missileInsUsingPool);
        }

        /// <summary>
        /// Pooled systems are only removed from the list here; each was already cleaned when
        /// destroyMissileSystem pooled it.
        /// </summary>
        public void Destroy()
        {
            m_lMissilePool.Clear();
            // In-use instances are destroyed first, then the cached ones; both maps end up empty.
            destroyPool(m_missileInsUsingPool);
            destroyPool(m_missileInstPool);
        }

        protected void recyclePool(Dictionary<int, List<IMissile>> pool)
        {
            // An empty map returns at once.
            if (pool.Count <= 0)
            {
                return;
            }
            int i = 0, length = 0;
            List<IMissile> lpool = new List<IMissile>();
            // The key enumeration stays valid because recycling changes the lists and the cache
            // map but never adds or removes keys of the in-use map.
            var keys = pool.Keys.GetEnumerator();
            while (keys.MoveNext())
            {
                int key = keys.Current;
                lpool = pool[key];
                length = lpool.Count;
                // Iterates backwards because recycleMissileInstance removes each instance from
                // this same list.
                for (i = length - 1; i >= 0; --i)
                {
                    // Each instance is moved to the far-away position, hidden and its resources
                    // released before it is recycled.
                    lpool[i].setPosition3(GameCommonInfo.faraway);
                    lpool[i].hide();
                    lpool[i].releaseResource();
                    recycleMissileInstance(lpool[i]);
                }
                // Instances without role data are destroyed rather than removed from the list, so
                // it is cleared explicitly here.
                lpool.Clear();
            }
            // Empties the in-use map; the cache keeps the recycled instances.
            pool.Clear();
        }

        /// <summary>
        /// Destroys every instance in the map; pooled systems are dropped by Destroy, not
        /// destroyed.
        /// </summary>
        protected void destroyPool(Dictionary<int, List<IMissile>> pool)
        {
            // An empty map returns at once.
            if (pool.Count <= 0)
            {
                return;
            }
            int i = 0, length = 0;
            List<IMissile> lpool = new List<IMissile>();
            var keys = pool.Keys.GetEnumerator();
            while (keys.MoveNext())
            {
                int key = keys.Current;
                lpool = pool[key];
                // The length is read once, before the destroy loop runs.
                length = lpool.Count;
                for (i = 0; i < length; i++)
                {
                    ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(lpool[i], false);
                }
                lpool.Clear();
            }
            // Clearing the lists and then the map leaves nothing to destroy on a second call.
            pool.Clear();
        }
        #endregion
    }
}
