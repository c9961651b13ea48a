/*
 * Moves a fired missile through a battle by implementing the fight-player interface around a
 * sprite, a Particle motion state and optional MissileControlVO path data. Many interface members
 * are inert stubs returning fixed values. Each update either advances the missile along the
 * control path (straight or Bezier) or, without a path, applies the particle's target, facing,
 * rotation and position to the sprite. After either path the sprite resolves the move and
 * collision results are copied back into the particle. The constructor and resetMissile run the
 * same setup order: store references, resolve the target, copy fighter data, take a first motion
 * step, maybe show an attack hint, prepare sync-mode animation, then toggle the visual object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// 发射物角色类型对应的游戏角色
    /// </summary>
    public class SMissilePlayer : IFightPlayer, IPlayerSpriteEventListener
    {

        /// <summary>
        /// Sprite that renders and physically moves the missile; the constructor registers this
        /// object as its event listener so its attack frames reach onAttackFrame.
        /// </summary>
        protected SPlayerSprite m_playerSprite = null;
        /// <summary>
        /// The missile's own role data; updateFightData copies energy level, grow id and level into
        /// it from the fighter data.
        /// </summary>
        protected RoleData m_playerData = null;
        // 可移动角色的状态
        protected Particle m_particle = null;
        /// <summary>
        /// Receives attack frames built in onAttackFrame; while it is null, attack frames are
        /// ignored.
        /// </summary>
        protected IFightPlayerEventListener m_listener = null;
        // 角色最近一次受到的战斗数据 
        protected RoleData m_fighterData = null;
        // 当前暂停时间
        protected float m_pauseTime = 0;

        /// <summary>
        /// Opaque value kept for callers through setFlag and getFlag; nothing here reads it.
        /// </summary>
        protected int m_flag;
        /// <summary>
        /// When on, setPosition writes the sprite position at once as well as the particle's;
        /// otherwise the sprite only picks up the particle position during a later update.
        /// </summary>
        protected SignalSwitcher m_forceSyncSwitcher = null;

        //角色当前是否死亡动作
        protected bool m_isDeading = false;
        /// <summary>
        /// Checked with m_isDeading by setDeadState so the particle is marked dead only once; both
        /// flags are cleared by the constructor and resetMissile.
        /// </summary>
        protected bool m_isDead = false;

        // 角色是否受到攻击
        protected bool m_isAttacked = false;

        // 角色攻击提示特效
        protected int m_attackHintRes = 0;

        // 导弹控制属性
        protected MissileControlVO m_controlVo = null;
        /// <summary>
        /// False until updateWithControlVO has set up the current control path; the first call with
        /// a path only places the missile at its start and sets this, later calls move it.
        /// setControlVO and reset() clear it.
        /// </summary>
        protected bool m_initControlVo = false;
        /// <summary>
        /// Seconds of control movement since path setup, compared against the path's lifeTime.
        /// </summary>
        protected float m_cachedTime = 0f;
        /// <summary>
        /// Sum of speed times deltaTime since path setup, compared against lifeDistance; it counts
        /// intended travel, not the distance the sprite really covered after collisions.
        /// </summary>
        protected float m_cachedDistance = 0f;
        /// <summary>
        /// Point marched in a straight line from startPos toward endPos; its distance from startPos
        /// gives the Bezier progress for curved paths.
        /// </summary>
        protected Vector3 m_cachedPos = Vector3.zero;
        /// <summary>
        /// Raised when any end condition of the control path is met; cleared by setControlVO and
        /// reset().
        /// </summary>
        protected bool m_controlEnd = false;
        /// <summary>
        /// World rotation of the animation object captured at construction, restored by
        /// clearForReuse; resetMissile does not capture it again.
        /// </summary>
        protected Vector3 m_originOutterRotation = Vector3.zero;
        /// <summary>
        /// Local rotation of the inner animation object captured at construction, restored by
        /// clearForReuse.
        /// </summary>
        protected Vector3 m_originInnerRotation = Vector3.zero;

        //追踪目标
        protected IPlayer m_target = null;

        /// <summary>
        /// Skill id passed in at creation or set later; -1 until then.
        /// </summary>
        private int m_customOwnSkillID = -1;

        public SMissilePlayer(SPlayerSprite playerSprite, RoleData playerData, Particle particle, RoleData fighterData, MissileControlVO vo, int customSkillID)
        {
            m_playerSprite = playerSprite;
            // Registration happens only here; resetMissile replaces the sprite reference without
            // registering again.
            m_playerSprite.setPlayerSpriteEventListener(this);
            m_playerData = playerData;
            m_particle = particle;
            m_fighterData = fighterData;
            m_pauseTime = 0;
            m_isDeading = false;
            m_isDead = false;
            m_forceSyncSwitcher = new SignalSwitcher(false);
            m_controlVo = vo;
            m_customOwnSkillID = customSkillID;
            // Initial tracking target is the fighter's main attack target; updateWithParticle
            // drops it once it dies and looks for the nearest enemy instead when the particle
            // tracks.
            m_target = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(fighterData.getMainAttackTarget());

            GameObject animationObj = m_playerSprite.getAnimationObject();
            GameObject innerAnimObj = m_playerSprite.getInnerAnimationObject();
            // Outer rotation is kept in world space and inner rotation in local space, matching
            // the way clearForReuse writes them back.
            m_originOutterRotation = animationObj.transform.eulerAngles;
            if (null != innerAnimObj)
            {
                m_originInnerRotation = innerAnimObj.transform.localEulerAngles;
            }


            // Fighter data is copied before the first motion step so the missile's level and
            // related values are set when it first moves.
            updateFightData(m_fighterData);
            // With a control path this first call only performs path setup; without one the
            // particle is applied once with normal positioning and the attack hint is tried, which
            // control-path missiles never show.
            if (!updateWithControlVO(m_controlVo, 0f))
            {
                updateWithParticle(false);
                tryPlayAttackHint();
            }

            // Must run after the first positioning so sync-mode animation data is attached to a
            // sprite that is already placed.
            initMissileEventsInSync();

            GameObject visualObject = m_playerSprite.getVisualObject();
            if (null != visualObject)
            {
                // Switching the visual object off and on makes Unity send OnDisable and OnEnable
                // to its components again.
                visualObject.SetActive(false);
                visualObject.SetActive(true);
            }
        }

        /// <summary>
        /// Replaces the control path and forces setup: the call below with deltaTime 0 moves the
        /// missile to vo.startPos and applies its facing. Passing null makes later updates fall
        /// back to particle movement.
        /// </summary>
        public void setControlVO(MissileControlVO vo)
        {
            m_initControlVo = false;
            m_controlEnd = false;
            m_controlVo = vo;
            updateWithControlVO(m_controlVo, 0f);
        }

        /// <summary>
        /// Keeps the latest fighter data for target lookup and mirrors three of its values into the
        /// missile's role data.
        /// </summary>
        public void updateFightData(RoleData fighterData)
        {
            m_fighterData = fighterData;

            m_playerData.setEnergyLevel(fighterData.energyLevel());
            m_playerData.setGrowID(fighterData.growID());
            m_playerData.setLevel(fighterData.getLevel());
        }

        /// <summary>
        /// Unique id of the missile's role data; also keys the attack hint effect shown and hidden
        /// for this missile.
        /// </summary>
        public int getID()
        {
            return m_playerData.uniqueID;
        }

        public Point4 getBehitScope()
        {
            // Direct cast: a non-null config of another type throws an InvalidCastException rather
            // than yielding null.
            MissileConfigData playerConfigData = (MissileConfigData)m_playerData.getConfigData();
            if (playerConfigData != null)
            {
                return playerConfigData.getBehitPoint4();
            }

            return null;
        }

        public int getRoleHeight()
        {
            // Height is bottom minus top of the be-hit rectangle, e.g. top 10 and bottom 70 give
            // 60; a missing missile config leaves no rectangle to read.
            return getBehitScope().bottom - getBehitScope().top;
        }

        /// <summary>
        /// 获取头顶偏移值
        /// </summary>
        /// <returns></returns>
        public float getHurtNumberOffsetY()
        {
            return 0;
        }

        public float getPlayerHeight()
        {
            return 0;
        }

        public uint getState()
        {
            return 0;
        }

        public void setState(uint state)
        {
        }

        public uint getSubState()
        {
            return 0;
        }

        public uint getLastStateExceptNone()
        {
            return 0;
        }

        public bool isKeepRun()
        {
            return false;
        }

        public bool isForceSync()
        {
            // Reflects the switcher toggled by turnOnForceSyncMode and turnOffForceSyncMode.
            return this.m_forceSyncSwitcher.isOn();
        }

        public void setFlag(int flag)
        {
            m_flag = flag;
        }

        public int getFlag()
        {
            return m_flag;
        }

        public void setBattleOver(bool bOver)
        {

        }

        public void flagDeadImmediately()
        {

        }

        public bool isDeadFlagImmediately()
        {
            return false;
        }

        public void clearFlagDeadImmediately()
        {

        }

        public void setKeyEventAbility(bool enable)
        {
        }

        public void doBehavior(int actionID)
        {
            // Behaviour ids go straight to the sprite; doAction uses this to play hit reactions.
            m_playerSprite.doBehavior(actionID);
        }
        public Rectangle2 getPlayerAttackRectBySkill(int skill)
        {
            return null;
        }
        public int getPlayerAttackZBySkill(int skill)
        {
            return 0;
        }
        public void setAsDummy(bool dummy)
        {
        }
        public bool isKeyControlMode()
        {
            return false;
        }

        public int getUserKeyDownCode()
        {
            return 0;
        }

        public int getUserKeyUpCode()
        {
            return 0;
        }
        /// <summary>
        /// 发射物死亡
        /// </summary>
        public void setDeadState()
        {
            // Repeated calls are ignored, so the particle is marked dead once per flight.
            if (m_isDead)
            {
                return;
            }
            if (m_isDeading)
            {
                return;
            }
            m_isDeading = true;
            // Death is expressed only through the particle flag, which isAlive reads, so doAction
            // and onAttackFrame stop at once.
            m_particle.isAlive = false;
        }

        public void setProtectedState(int state)
        {

        }

        #region position

        public Vector3 getPosition()
        {
            // While the particle locks movement, updateWithParticle stops writing the particle's
            // position to the sprite, so the sprite holds the real position.
            if (m_particle.lockMove)
            {
                return m_playerSprite.getPosition();
            }

            return m_particle.position;
        }

        public Vector3 getLastPosition()
        {
            return Vector3.zero;
        }

        public void setPosition(Vector3 position)
        {
            // The position is passed by reference and may be adjusted for sync mode before it is
            // stored.
            GameFunction.filterPositionInSyncMode(ref position);
            // In force sync mode the sprite is moved immediately; otherwise only the particle
            // changes and the sprite follows on the next particle update, provided movement is not
            // locked and no control path is active.
            if (isForceSync())
            {
                m_particle.position = position;
                m_playerSprite.setPositionForce(position);
            }
            else
            {
                m_particle.position = position;
            }
        }

        /// <summary>
        /// keepOnGround and syncToServer are ignored; this is the same as setPosition.
        /// </summary>
        public void setInitPosition(Vector3 position, bool keepOnGround = false, bool syncToServer = false)
        {
            setPosition(position);
        }

        /// <summary>
        /// Moves only the sprite, bypassing the particle; nDirection and syncToServer are ignored,
        /// and the next particle update may overwrite the sprite position.
        /// </summary>
        public void setPositionDirectly(Vector3 position, int nDirection = 0, bool syncToServer = true)
        {
            if (m_playerSprite != null)
            {
                m_playerSprite.setPositionDirectly(position);
            }
        }

        #endregion

        /// <summary>
        /// Delegated to the sprite; the particle's grounded flag is refreshed from the sprite in
        /// update.
        /// </summary>
        public void setOnGround()
        {
            if (m_playerSprite != null)
            {
                m_playerSprite.setOnGround();
            }
        }

        public RoleData getPlayerData()
        {
            return m_playerData;
        }

        public PlayerDataMediator getPlayerDataMediator()
        {
            return null;
        }

        public bool noProtected()
        {
            return false;
        }
        /// <summary>
		/// 玩家向左转
		/// </summary>
        public void turnLeft()
        {
            m_playerSprite.turnLeft();

        }
        /// <summary>
        /// 角色向右转
        /// </summary>
        public void turnRight()
        {
            m_playerSprite.turnRight();
        }

        public bool isFaceRight()
        {
            return m_playerSprite.isFaceRight();
        }

        /// <summary>
        /// Turns a be-attack action into a hit behaviour: state 512 plays behaviour 300, state 1024
        /// plays 400, any other state plays 100; dead missiles ignore actions.
        /// </summary>
        public void doAction(IFightAction action)
        {
            if (!isAlive())
            {
                return;
            }
            // The cast throws for an action of another type, so the null check below only skips a
            // null action.
            BeAttackAction beAttackAction = (BeAttackAction)action;
            if (beAttackAction != null)
            {
                if (beAttackAction.beAttackState == 512u)
                {
                    doBehavior(300);
                }
                else if (beAttackAction.beAttackState == 1024u)
                {
                    doBehavior(400);
                }
                else
                {
                    doBehavior(100);
                }
            }
        }

        /// <summary>
        /// While pause time remains above zero the whole frame is skipped; the frame that uses it
        /// up continues. Example: 0.05 left and delta 0.03 leave 0.02 and return; the next delta
        /// 0.03 gives -0.01 and the update proceeds with the full deltaTime.
        /// </summary>
        public virtual void update(float deltaTime)
        {
            float updateTime = deltaTime;
            if (m_pauseTime > 0)
            {
                m_pauseTime -= deltaTime;
                if (m_pauseTime > 0)
                {
                    return;
                }
                updateTime = -m_pauseTime;
            }

            // A control path, when present, fully replaces particle-driven movement for this
            // frame.
            if (!updateWithControlVO(m_controlVo, deltaTime))
            {
                updateWithParticle();
            }

            // The sprite animates after its position has been set for this frame.
            m_playerSprite.update(deltaTime);

            // Landing detection: the particle's grounded flag is refreshed from the sprite, and on
            // the frame it switches from airborne to grounded the particle's current position is
            // stored as groundPosition.
            bool oldGrounded = m_particle.isGound;
            m_particle.isGound = m_playerSprite.isGrounded();

            if (!oldGrounded && m_particle.isGound)
            {
                m_particle.groundPosition = m_particle.position;
            }
        }

        /// <summary>
        /// Frame-sync updates go only to the sprite; particle and control path are not advanced
        /// here.
        /// </summary>
        public void updateSync(int deltaMS, int timeMS)
        {
            m_playerSprite.updateSync(deltaMS, timeMS);
        }

        //清除范围预警
        public void tryClearAttackHint()
        {
            // Hides the effect recorded by tryPlayAttackHint, keyed by its resource id and this
            // missile's id.
            BattleEffectManger.instance.hideAttackHintEffect(m_attackHintRes, getID(), this);
        }

        // 尝试播放攻击范围提示（每个导弹只播放一次）
        protected void tryPlayAttackHint()
        {
            // The as-cast yields null for a missing or non-missile config, in which case no hint
            // is shown.
            MissileConfigData data = m_playerData.getConfigData() as MissileConfigData;
            if (data != null)
            {
                if (data.hasAttackHint())
                {
                    m_attackHintRes = data.getAttackHintRes();
                    // The effect is shown for the configured time and scale; a null result means
                    // nothing was shown and no positioning is done.
                    ParticleHintEffect effect = BattleEffectManger.instance.showAttackHintEffect(m_attackHintRes, getID(), data.getAttackHintLeftTime(), this, data.getAttackHintScale());
                    if (effect != null)
                    {
                        // The hint is placed on the main attack target of the missile's owner; an
                        // id of 0 means no such target and the effect keeps its position.
                        int parentID = m_playerData.getMissileOwnInfo().ownRoleData.getMainAttackTarget();
                        if (parentID != 0)
                        {
                            IPlayer target = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(parentID);
                            if (target != null)
                            {
                                // Config chooses between the target's ground position and its body
                                // position.
                                if (data.getAttackHintGround())
                                {
                                    effect.setPosition(target.getGroundPosition3());
                                }
                                else
                                {
                                    effect.setPosition(target.getPosition3());
                                }
                            }
                        }
                    }
                }
            }
        }

        #region State

        public bool isAlive()
        {
            // Single source of truth for life: the particle flag, cleared by setDeadState.
            return m_particle.isAlive;
        }

        #endregion

        public void setCombo(int nCombo)
        {
        }

        public int getSkillAttackSkillIDByIndex(int index)
        {
            return -1;
        }

        public int getRunAttackSkillIDByIndex(int index)
        {
            return -1;
        }

        public int getJumpAttackSkillIDByIndex(int index)
        {
            return -1;
        }

        public int getUniqueSkillAttackSkillIDByIndex(int index)
        {
            return -1;
        }        

        public List<int> getCommonAttackSkillIDArray()
        {
            return null;
        }

        public List<int> getSkillIDArray()
        {
            return null;
        }

        public List<int> getRemoteAttackList()
        {
            return null;
        }

        public List<int> getCommonAttackInSkyList()
        {
            return null;
        }

        public List<int> getCommonRunAttackInSkyList()
        {
            return null;
        }

        public List<int> getRunAttackList()
        {
            return null;
        }

        public List<int> getJumpAttackList()
        {
            return null;
        }

        public List<int> getCallAttackList()
        {
            return null;
        }

        public List<int> getSkillAttackInSkyList()
        {
            return null;
        }

        public int getMagicSkillAttackID()
        {
            return 0;
        }

        public void setAttackCount(int count)
        {
            // Once any attack count above zero arrives the flag stays true until reset(); each
            // update copies it into the particle.
            if (count > 0)
            {
                m_isAttacked = true;
            }
        }

        public void setOnceAttack()
        {
        }
        public void setBeAttackCount(int count)
        {
        }

        public void setHighlight()
        {
        }

        public void addCloseTargetFightPlayer(IFightPlayer target, IFightPlayerCloserEventListener listener, int distance = -1)
        {
        }
         
        public void removeCloseTargetFightPlayer(IFightPlayer target)
        {
        }

        public void turnOffSyncKeyMode()
        {
        }

        public void turnOnSyncKeyMode()
        {
        }

        public void turnOffForceSyncMode()
        {
            // Switcher and sprite are toggled together so isForceSync and the sprite's own mode
            // agree.
            m_forceSyncSwitcher.turnOff();
            m_playerSprite.turnOffForceSyncMode();
        }

        public void turnOnForceSyncMode()
        {
            m_forceSyncSwitcher.turnOn();
            m_playerSprite.turnOnForceSyncMode();
        }

        public void turnOnIgnoreSyncKeyMode()
        {
        }

        public void turnOffIgnoreSyncKeymode()
        {
        }

        public void setFightPlayerEventListener(IFightPlayerEventListener listener)
        {
            this.m_listener = listener;
        }

        /// <summary>
        /// Applies the particle's state to the sprite: refresh the tracking target and destination,
        /// set facing, apply one-shot rotations, then move the sprite and read back the position
        /// and collision results. bInit selects initial positioning for the first step after
        /// resetMissile.
        /// </summary>
        public void updateWithParticle(bool bInit=false)
        {
            if (m_particle.track)
            {
                // A dead target is dropped so a new one can be found below in the same call.
                if (m_target != null && !m_target.getFighter().isAlive())
                {
                    m_target = null;
                }

                if (m_target == null)
                {
                    if (m_fighterData != null)
                    {
                        // Without a target, the fighter data is climbed one ownership step per
                        // call: a missile's fighter becomes the parent of its missile owner, a
                        // summon's the parent of its summon owner. The result replaces
                        // m_fighterData, so later calls continue from it.
                        if (m_fighterData.getType() == RoleData.RoleType.TYPE_MISSILE)
                        {
                            m_fighterData = m_fighterData.getMissileOwnInfo().parentOwnRoleData();
                        }
                        else if (m_fighterData.getSummonOwnInfo() != null)
                        {
                            m_fighterData = m_fighterData.getSummonOwnInfo().parentOwnRoleData();
                        }
                    }

                    // Only a fighter of player type searches for the nearest enemy of another
                    // group; any other type leaves the target null.
                    if (m_fighterData != null && m_fighterData.getType() == RoleData.RoleType.TYPE_PLAYER)
                    {
                        m_target = ApplicationControllerCenter.getInstance().battleApplicationController().getNearestEnemy(
                            m_particle.position,
                            m_fighterData.groupID,
                            m_fighterData.subGroupID);
                    }
                }
                if (m_target != null)
                {
                    // Destination is the target position raised by half its player height, e.g. a
                    // height of 2 aims 1 unit above its position.
                    m_particle.destination = m_target.getPosition3();
                    m_particle.destination.y += m_target.getPlayerHeight() * 0.5f;
                }
                else
                {
                    // Without a target the destination is the missile's own position.
                    m_particle.destination = m_particle.position;
                }
            }

            // Facing follows the particle unless turning is locked.
            if (!m_particle.lockTurn)
            {
                if (m_particle.faceRight)
                {
                    m_playerSprite.turnRight();
                }
                else
                {
                    m_playerSprite.turnLeft();
                }
            }

            // Rotation flags are one-shot: each is applied once and cleared, so a value is written
            // again only after the particle raises the flag anew.
            if (m_particle.updateRotation)
            {
                m_playerSprite.getVisualObject().transform.localEulerAngles = m_particle.rotation;
                m_particle.updateRotation = false;
            }

            if (m_particle.updateInnerRotation)
            {
                // The inner rotation goes to the animation object, in world or local space as the
                // particle requests.
                if (m_particle.innerRotationGlobal)
                {
                    m_playerSprite.getAnimationObject().transform.eulerAngles = m_particle.innerRotation;
                }
                else
                {
                    m_playerSprite.getAnimationObject().transform.localEulerAngles = m_particle.innerRotation;
                }
                m_particle.updateInnerRotation = false;
            }

            // Transform.Rotate adds to the current rotation, so clearing lookAt keeps the turn
            // from piling up each frame.
            if (m_particle.lookAt)
            {
                GameObject animationObj = m_playerSprite.getAnimationObject();
                GameObject innerAnimObj = m_playerSprite.getInnerAnimationObject();
                Vector3 rotateAngle = UtilityFunction.getRotateAngle(m_particle.forward);
                animationObj.transform.Rotate(rotateAngle);
                if (null != innerAnimObj)
                {
                    innerAnimObj.transform.Rotate(0, 0, m_particle.angle);
                }
                m_particle.lookAt = false;
            }

            // The particle's position is pushed to the sprite, the sprite moves with collision,
            // and the resolved position is read back, so the particle continues from where the
            // sprite really ended up.
            if (!m_particle.lockMove)
            {
                // bInit is true only when called from resetMissile; the constructor passes false.
                if (!bInit)
                {
                    m_playerSprite.setPosition(m_particle.position);
                }
                else
                {
                    m_playerSprite.setInitPosition(m_particle.position, false);
                }
                m_playerSprite.updateMove();
                m_particle.position = m_playerSprite.getPosition();

                m_particle.lastCollisionFlags = getLastMoveCollisionFlags();
                if (!getLastHitPosition(ref m_particle.lastHitPosition))
                {
                    // Infinity on every axis marks that the last move hit nothing.
                    m_particle.lastHitPosition.Set(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
                }
                m_particle.lastHitRole = getLastHitRoleOrNot(ref m_particle.lastHitRolePosition);
            }

            // Copied even when movement is locked, so the particle always sees whether the missile
            // has attacked.
            m_particle.attacked = m_isAttacked;
        }

        /// <summary>
        /// Returns false only for a null path, telling the caller to use particle movement. The
        /// first call per path places the missile at startPos and returns at once; later calls
        /// advance it by speed times deltaTime along a straight line or a Bezier curve, move the
        /// sprite, copy collision data and test the end conditions.
        /// </summary>
        protected bool updateWithControlVO(MissileControlVO vo, float deltaTime)
        {
            if (vo == null)
            {
                return false;
            }

            // TargetAlways re-aims every call at the target's current position; direction is
            // endPos minus startPos and is not normalized.
            if (vo.aimType == SceneConfigEnums.AITriggerAimType.TargetAlways)
            {
                vo.endPos = vo.target.getPosition();
                vo.direction = vo.endPos - vo.startPos;
            }

            bool motionEnd = false;
            if (m_initControlVo)
            {
                // Step length for this call, e.g. speed 10 and deltaTime 0.02 give 0.2.
                float offsetDelta = vo.speed * deltaTime;
                m_cachedTime += deltaTime;
                m_cachedDistance += offsetDelta;

                // update player data
                Vector3 position = getPosition();
                // Both are set to the position before moving; lastPosition is used below to derive
                // the new direction from this step's displacement.
                m_particle.lastPosition = position;
                m_particle.destination = position;

                if (vo.curve)
                {
                    // A squared distance under 0.00001 (about 0.003 units) means the chord has
                    // reached endPos, so the missile keeps going along the last direction; that
                    // direction is not normalized, so its length scales the offset.
                    if (Vector3.SqrMagnitude(m_cachedPos - vo.endPos) < 0.00001f)
                    {
                        m_playerSprite.setPositionOffset(offsetDelta * vo.direction);
                    }
                    else
                    {
                        // MoveTowards advances the chord point by the step length without passing
                        // endPos.
                        Vector3 movePosition = Vector3.MoveTowards(m_cachedPos, vo.endPos, offsetDelta);
                        if (Vector3.SqrMagnitude(movePosition - vo.endPos) > 0.00001f)
                        {
                            // Progress is the chord point's distance from startPos over the
                            // start-to-end distance. Example: start (0,0,0), end (10,0,0) and
                            // chord point (4,0,0) give 0.4, so the Bezier point at 0.4 is used;
                            // above 1, possible once endPos has moved, the chord point itself is
                            // used.
                            float dis1 = Vector3.Distance(movePosition, vo.startPos);
                            float dis2 = Vector3.Distance(vo.startPos, vo.endPos);
                            float progress = dis1 / dis2;
                            if (progress > 1f)
                            {
                                position = movePosition;
                            }
                            else
                            {
                                // The two handles are offsets added to startPos and endPos to form
                                // the curve's control points.
                                position = BezierPoint.calculatePosition(
                                    vo.startPos,
                                    vo.startPos + vo.startHandle,
                                    vo.endPos,
                                    vo.endPos + vo.endHandle,
                                    progress);
                            }

                            // The direction becomes this step's displacement; it steers
                            // lookForward here and the straight continuation once the curve has
                            // ended.
                            vo.direction = position - m_particle.lastPosition;
                            if (vo.lookForward)
                            {
                                GameObject animationObj = m_playerSprite.getAnimationObject();
                                GameObject innerAnimObj = m_playerSprite.getInnerAnimationObject();
                                Vector3 rotateAngle = UtilityFunction.getRotateAngle(vo.direction, vo.xAxis, vo.yAxis, vo.zAxis);
                                // Orientation is the configured base rotation plus the rotation
                                // derived from the movement direction along the configured axes.
                                animationObj.transform.localEulerAngles = vo.lookBaseDirection + rotateAngle;
                            }
                        }
                        else
                        {
                            // The chord reached endPos this step; position stays at the current
                            // position, so the sprite does not move on this call.
                            motionEnd = true;
                        }

                        m_cachedPos = movePosition;
                        m_playerSprite.setPosition(position);
                    }
                }
                else
                {
                    // Straight paths move by direction times step length, e.g. direction (2,0,0),
                    // speed 5 and deltaTime 0.1 give a 1 unit move.
                    m_playerSprite.setPositionOffset(offsetDelta * vo.direction);
                }

                // A lifeTime or lifeDistance of zero or less disables that limit.
                if (vo.lifeTime > 0 && m_cachedTime >= vo.lifeTime)
                {
                    m_controlEnd = true;
                }
                if (vo.lifeDistance > 0 && m_cachedDistance >= vo.lifeDistance)
                {
                    m_controlEnd = true;
                }
            }
            else
            {
                // Setup branch: reset the counters, place the sprite and particle at startPos,
                // clear the collision, hit and attack results, and apply the initial orientation.
                m_initControlVo = true;
                m_cachedTime = 0;
                m_cachedDistance = 0;
                m_cachedPos = vo.startPos;
                // The path is expressed through rotations with the sprite facing right.
                m_playerSprite.turnRight();
                m_playerSprite.setInitPosition(vo.startPos, false);
                m_particle.lastPosition = vo.startPos;
                m_particle.position = vo.startPos;
                m_particle.lastCollisionFlags = CollisionFlags.None;
                m_particle.lastHitRole = false;
                m_particle.attacked = false;

                // A fixed faceTo direction takes precedence over looking along the movement
                // direction.
                if (vo.faceTo)
                {
                    GameObject animationObj = m_playerSprite.getAnimationObject();
                    animationObj.transform.localEulerAngles = vo.faceDirection;
                }
                else if (vo.lookForward)
                {
                    GameObject animationObj = m_playerSprite.getAnimationObject();
                    Vector3 rotateAngle = UtilityFunction.getRotateAngle(vo.direction, vo.xAxis, vo.yAxis, vo.zAxis);
                    animationObj.transform.localEulerAngles = vo.lookBaseDirection + rotateAngle;
                }

                // Returns before updateMove, so the setup call never moves the missile.
                return true;
            }

            // The sprite resolves the move with collision and the particle takes the resulting
            // position.
            m_playerSprite.updateMove();
            m_particle.position = m_playerSprite.getPosition();

            m_particle.lastCollisionFlags = getLastMoveCollisionFlags();
            if (!getLastHitPosition(ref m_particle.lastHitPosition))
            {
                m_particle.lastHitPosition.Set(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
            }
            m_particle.lastHitRole = getLastHitRoleOrNot(ref m_particle.lastHitRolePosition);
            m_particle.attacked = m_isAttacked;
            // Any of the enabled end conditions marks the path as ended: the missile has attacked,
            // collided, hit a role, or finished its curve.
            if (vo.attackEnd && m_isAttacked)
            {
                m_controlEnd = true;
            }
            if (vo.hitEnd && m_particle.lastCollisionFlags != CollisionFlags.None)
            {
                m_controlEnd = true;
            }
            if (vo.hitRoleEnd && m_particle.lastHitRole)
            {
                m_controlEnd = true;
            }
            // motionEnd is only set in the curved branch, so straight paths never end through this
            // condition.
            if (vo.motionEnd && motionEnd)
            {
                m_controlEnd = true;
            }

            return true;
        }

        public IPlayerSprite getPlayerSprite()
        {
            return m_playerSprite;
        }
        public IFightAgent getFightAgent()
        {
            return null;
        }
        public void initGameAgent(bool createSafety = false)
        {
        }
        /// <summary>
        /// True exactly when the particle is no longer alive.
        /// </summary>
        public bool isDead()
        {
            return !isAlive();
        }
        public void setPauseTime(float time, float effectPauseTime,
            bool bLastAttackPause,
            bool bSoundExtension)
        {
            // Only the first argument is used, and it overwrites any remaining pause instead of
            // adding to it.
            m_pauseTime = time;
        }
        public void pause()
        {
            // The sprite is paused with 0 as its argument; update still runs and keeps its own
            // pause-time check.
            m_playerSprite.pause(0);
        }
        public void resume()
        {
            m_playerSprite.resume();
        }
        /// <summary>
        /// 同步设置按键
        /// </summary>
        /// <param name="userKeyCodes"></param>
        /// <returns></returns>
        public bool syncKeyDownEvent(int userKeyCodes, bool notify = true)
        {
            return true;
        }

        public bool syncKeyUpEvent(int userKeyCodes, bool notify = true)
        {
            return true;
        }


        #region 设置角色数据

        public int getLevel()
        {
            return 0;
        }
        public bool isFaceChange()
        {
            return false;
        }
        public void setCDState()
        {
        }
        public void cancelCDState()
        {
        }
        public float getAngryAttackAddi()
        {
            return 0;
        }
        public bool isAngryState()
        {
            return false;
        }
        public void setAngryState()
        {
        }
        public void cancelAngryState()
        {
        }
        public int getCurrentFrame()
        {
            return -1;
        }
        public void setPlayerHP(float hp)
        {
        }
        public void setPlayerSP(float sp)
        {
        }
        public void setPlayerMP(float mp)
        {
        }

        #endregion

        public void setFightPlayerManager(IFightPlayerManager manager)
        {
        }

        public void setTalkable(bool isTalkable)
        {
        }
        public bool isWalk()
        {
            return true;
        }
        /// <summary>
        /// Combo values come from the missile's role data, not from the fighter.
        /// </summary>
        public int getCombo()
        {
            return m_playerData.nHitCombo;
        }

        public int getMaxCombo()
        {
            return m_playerData.nMaxCombo;
        }
        public void updateMultiRoleSectionState()
        {
        }
        public void setFrozenTime(float time)
        {
        }
        public bool canReleaseSkill(int skillID)
        {
            return true;
        }
        public bool canReleaseSkillWithReason(int skillID, ref int reason)
        {
            return true;
        }
        public bool canReleaseUniqueSkill(int skillID)
        {
            return true;
        }

        public bool canReleaseCallSkill(int skillID)
        {
            return true;
        }

        public bool canReleaseAnyCallSkill()
        {
            return false;
        }

        public void releaseCurrentCallSkill()
        {
        }

        public bool canReleaseMagicSkill(int skillID)
        {
            return true;
        }
        /// <summary>
        /// Clears the attack flag and forces control-path setup on the next update; pause time,
        /// dead flags and target are left as they are.
        /// </summary>
        public virtual void reset()
        {
            m_isAttacked = false;
            m_initControlVo = false;
            m_controlEnd = false;
        }
        /// <summary>
        /// Undoes per-flight state: resets the particle, removes the sync-frame data that
        /// initMissileEventsInSync attaches, faces right and restores the rotations captured at
        /// construction.
        /// </summary>
        public virtual void clearForReuse()
        {
            m_particle.reset();
            m_playerSprite.turnOffSyncFrameMode();
            m_playerSprite.setSyncAnimationBehavioreMap(null);
            m_playerSprite.setSyncAnimationBehaviorData(null, 0);

            turnRight();

            GameObject animationObj = m_playerSprite.getAnimationObject();
            GameObject innerAnimObj = m_playerSprite.getInnerAnimationObject();
            // Outer rotation is restored in world space and inner in local space, as they were
            // captured.
            animationObj.transform.eulerAngles = m_originOutterRotation;
            if (null != innerAnimObj)
            {
                innerAnimObj.transform.localEulerAngles = m_originInnerRotation;
            }
        }
        public void resetSkillCDInfo(bool notify = false)
        {
        }
        public void resetCallSkillCDInfo(bool notify = false)
        {
        }
        public void resetMagicSkillCDInfo(bool notify = false)
        {
        }
        public void resetStates()
        {
        }
        public void turnOffIgnoreSyncKeyMode()
        {
        }
        public float getPlayerContainerRotate()
        {
            return 0;
        }
        public void setPlayerContainerRotate(float rotate)
        {
        }
        public void stopMove()
        {
        }

        public int getUserKeyDownCodes()
        {
            return 0;
        }
        public int getUserKeyUpCodes()
        {
            return 0;
        }
        public int getRealUserKeyDownCodes()
        {
            return 0;
        }
        /// <summary>
        /// Fixed true; update reads groundedness from the sprite directly instead.
        /// </summary>
        public bool isGrounded()
        {
            return true;
        }
        public void show()
        {
        }
        public void hide()
        {
        }

        public void showTime(IFightPlayerShowTimeEventListener listener)
        {
        }

        public void showTimeWith(CyviDor.ShowTimeActionScript script, IFightPlayerShowTimeEventListener listener, bool skip = false)
        {
        }

        public bool isShowTime(RoleSpriteConfig.ShowCondition condition, bool showTime, params object[] conditionValues)
        {
            return true;
        }
        public void showAttackEffect(int effect)
        {
        }
        public void showHitEffect(int effect)
        {
        }

        public void showHitNumber(int number, int criticalType)
        {

        }
        public void showDeadEffect()
        {
        }

        public void setFightPlayerMoveEventListener(IFightPlayerMoveEventListener listener)
        {

        }
        public void enableKeyControl(bool withoutListen = false)
        {

        }

        public void disableKeyControl(bool withoutListen = false)
        {

        }

        public bool isEnableKeyControl()
        {
            return false;
        }

        public void resetKeyState()
        {

        }
        public void deactiveCurrentState()
        {

        }
        public void deactiveDoBehaviorState()
        {

        }

        /// <summary>
        /// The skill the particle carries: the emitter's skill, or the ground skill an updater or
        /// cleaner gave it.
        /// </summary>
        public virtual SkillInfoConfigData getCurrentSkillInfoConfig()
        {
            // The entry comes from config table 1 keyed by the particle's skill id; the as-cast
            // yields null when it is missing or of another type, which onAttackFrame treats as no
            // attack.
            return ConfigDataManagerCenter.getInstance().getData(1, m_particle.skillID) as SkillInfoConfigData;
        }

        /// <summary>
        /// An attack frame of the missile's model is an attack of its current skill at that frame,
        /// as a role's attack frame is; a frame the skill has no data for does nothing.
        /// </summary>
        public void onAttackFrame(SPlayerSprite pPlayerSprite, int frameid, List<GameObject> objects)
        {
            if (m_listener == null || !isAlive())
            {
                return;
            }
            SkillInfoConfigData currentSkillInfoConfig = getCurrentSkillInfoConfig();
            AttackFrameData frameData = currentSkillInfoConfig == null ? null : currentSkillInfoConfig.getAttackFrame(frameid);
            if (frameData == null)
            {
                return;
            }
            // A new attack record is built for each attack frame, carrying the skill, frame index,
            // the hit objects from the sprite and current facing.
            AttackDataVo vo = new AttackDataVo();
            vo.skillInfo = currentSkillInfoConfig;
            vo.frameIndex = frameid;
            vo.desters = objects;
            vo.faceRight = isFaceRight();
            vo.nFrameData = frameData;
            // Hit percent is looked up for this frame with a second argument of 0.
            vo.nFrameData.hitPercent = currentSkillInfoConfig.getHitPercent(frameid, 0);
            m_listener.onAttackFrame(this, vo);
        }

        public void onBehaviorStart(SPlayerSprite pPlayerSprite, int actionID)
        {
        }

        public void onPlayerAlphaChange(SPlayerSprite pPlayerSprite, float alpha)
        {
        }

        public void onMoveFrame(SPlayerSprite pPlayerSprite, int frameid, float frameTime)
        {
        }

        public void onInSkyFrame(SPlayerSprite pPlayerSprite, bool bInSky)
        {
        }

        public void onShakeFrame(SPlayerSprite pPlayerSprite, int nShake)
        {
        }

        public void onTriggerStart(SPlayerSprite pPlayerSprite, System.Object trigger)
        {
        }

        public void onTriggerEnd(SPlayerSprite pPlayerSprite, System.Object trigger)
        {
        }

        public void onShowTimeComplete(SPlayerSprite pPlayerSprite)
        {
        }

        public void onCollisionHitSides(SPlayerSprite pPlayerSprite, Vector3 fromPosition, Vector3 toPosition)
        {
        }

        public void onPickDrop(SPlayerSprite pPlayerSprite, BattleDropItem dropItem)
        {
        }

        public void onPlayerEnter(SPlayerSprite pPlayerSprite, IFightPlayer player)
        {
        }

        public void onPlayerExit(SPlayerSprite pPlayerSprite, IFightPlayer player)
        {
        }

        public void onCollisionInParkour(SPlayerSprite pPlayerSprite, float angle, float dir)
        {
        }

        public void onTimeScale(SPlayerSprite pPlayerSprite, float scale)
        {

        }

        public void reuse()
        {

        }

        public void processDataChange()
        {

        }

    
        public void setCollisionEventListener(IFightPlayerCollisionEventListener listener)
        {
        }

        public void setDoBehaviorEventListener(IFightPlayerDoBehaviorEventListener listener)
        {
        }

        public void setKeyEventListener(IFightPlayerKeyEventListener listener)
        {
        }

        /// <summary>
        /// Collision flags, hit position and role-hit results come from the sprite's last move and
        /// are copied into the particle after each move.
        /// </summary>
        public CollisionFlags getLastMoveCollisionFlags()
        {
            return m_playerSprite.getLastMoveCollisionFlags();
        }

        public bool getLastHitPosition(ref Vector3 hitPosition)
        {
            return m_playerSprite.getLastHitPosition(ref hitPosition);
        }

        public bool getLastHitRoleOrNot(ref Vector3 hitPosition)
        {
            return m_playerSprite.getLastHitRoleOrNot(ref hitPosition);
        }

        public void setProtectedState(RoleConfigData.ProtecType state, float time)
        {
        }

        public void setProtectedStateKeep(RoleConfigData.ProtecType state, bool forced = false)
        {
        }

        public void setOwnerFightPlayer(IFightPlayer fightPlayer)
        {
        }

        public IFightPlayer getOwnerFightPlayer()
        {
            return null;
        }

        public void showPrompt(int type, bool show = true, object user = null)
        {
        }

        public void clearPrompt()
        {
        }

        public void flagPathMove(bool value)
        {
        }

        public void setOptionalUserKeys(List<int> keys)
        {
        }

        public bool isOptionalUserKeyAvailable(int key)
        {
            return false;
        }
        public bool isDisposed()
        {
            return false;
        }
        public bool isShowInCamera()
        {
            return true;
        }

        public bool isHideInDistance()
        {
            return true;
        }


        /**
         *  点血接口,目前只实现给Host用
         */
        public void addCurrentHP(int value)
        {
        }

        public void addCurrentMP(int value)
        {
        }

        public void addCurrentSP(int value)
        {
        }

        public void notifyPlayerEnter(IFightPlayer player, bool addOnly = false)
        {
        }

        public void notifyPlayerExit(IFightPlayer player, bool removeOnly = false)
        {
        }

        public void onSeeSawEnter(SceneSeeSawObject obj)
        {

        }

        public void onSeeSawExit(SceneSeeSawObject obj)
        {

        }

        /// <summary>
        /// 请求战斗角色
        /// </summary>
        /// <param name="pPlayerSprite"></param>
        public void onRequestFightAgent(SPlayerSprite pPlayerSprite)
        {

        }

        public void onRequestCacheLevel(SPlayerSprite pPlayerSprite, ref CacheManager.CacheLevel cacheLevel)
        {
            // Missiles default to the missile cache level; a missile whose owner's unique id
            // matches the local player's id uses the host-missile level.
            cacheLevel = CacheManager.CacheLevel.Missile;
            if (m_playerData.getMissileOwnInfo() != null && m_playerData.getMissileOwnInfo().ownRoleData.uniqueID == GameCommonInfo.MY_UID)
            {
                cacheLevel = CacheManager.CacheLevel.HostMissile;
            }
        }

        public void setBattleLocateIcon(BattleLocateIcon icon)
        {
        }

        public BattleLocateIcon getBattleLocateIcon()
        {
            return null;
        }

        public void setBattleSniper(SPlayerSniper sniper)
        {
        }

        public SPlayerSniper getBattleSniper()
        {
            return null;
        }

        public void startAIScript(ShowTimeActionScript script, AIControlVO vo)
        {
        }

        public void stopAIScript()
        {
        }

        public void flagDeadUpdate(bool value)
        {
        }

        /// <summary>
        /// Hit and attack bounds come straight from the sprite.
        /// </summary>
        public Bounds getHitBounds()
        {
            return m_playerSprite.getHitBounds();
        }

        public Bounds getAttackBounds()
        {
            return m_playerSprite.getAttackBounds();
        }

        public Bounds[] getDetaileAttackBoundes(ref int nCount)
        {
            return m_playerSprite.getDetaileAttackBoundes(ref nCount);
        }

        /// <summary>
        /// Dynamic ground is handled by the sprite; isOnDynamicGround still returns false for this
        /// object.
        /// </summary>
        public void setDynamicGround(bool activeOrNot, SceneDynamicGroundObject ground)
        {
            m_playerSprite.setDynamicGround(activeOrNot, ground);
        }

        public void setWeaponPropertyLevel(int nWeaponProperty, int nWeaponPropertyLevel)
        {

        }

        public bool isOnDynamicGround(SceneDynamicGroundObject ground)
        {
            return false;
        }

        public void clearDynamicGround()
        {
            m_playerSprite.clearDynamicGround();
        }

        public Vector3 getDynamicGroundCenter()
        {
            return Vector3.zero;
        }

        public Vector3 getDynamicGroundSidesLeft()
        {
            return Vector3.zero;
        }

        public Vector3 getDynamicGroundSidesRight()
        {
            return Vector3.zero;
        }

        public int getHurtCount()
        {
            return 0;
        }

        public void clearOnRemove()
        {
            
        }

        public void clearOnDead(bool clearBattleBuff)
        {
            
        }

        public bool hasClearOnDead()
        {
            return false;
        }

        public void flagClearOnDead(bool bFlag)
        {
            
        }

        public void continueOnRevive()
        {
           
        }

        public void setCustomOwnSkillID(int skillID)
        {
            // Overrides the skill id given at creation or by resetMissile.
            m_customOwnSkillID = skillID;
        }

        public int getCustomOwnSkillID()
        {
            return m_customOwnSkillID;
        }

        public void playHitVoice()
        {
            
        }

        public void setAIScript(IAIBase aiScript)
        {
            
        }

        public IAIBase getAIScript()
        {
            return null;
        }

        public bool isStatic()
        {
            return false;
        }

        public void setIgnoreFallingKill(bool value)
        {
        }

        public void onFindPath(Vector3 npcPos, int findType)
        {
        }

        public void onLanding(bool bLand, int landingid, int landingIndex)
        {
        }

        public void notifyTriggerLocalDo(int triggerId, int triggerCount, int randomSeed, bool isDoAction, bool isAppendParams, bool isDeactive)
        {
        }

        public void notifyTriggerGlobalDo(int triggerId, int triggerCount, int triggerSrc, int randomSeed, bool withoutPlayer)
        {
        }

        public void syncTriggerAction(SceneTriggerPoint point, int triggerType)
        {
        }

        public void syncCurrentPosition()
        {
        }

        public bool isSyncHost()
        {
            return false;
        }

        public bool isSyncKeyMode()
        {
            return false;
        }

        /// <summary>
        /// Reinitialises this object for a new flight in the same order as the constructor, with
        /// three differences: the sprite is not registered as listener again, rotations are not
        /// captured again, and the first particle step uses initial positioning. It does not clear
        /// m_isAttacked or m_initControlVo; reset() does.
        /// </summary>
        public void resetMissile(SPlayerSprite playerSprite, RoleData playerData, Particle particle, RoleData fighterData, MissileControlVO vo, int customSkillID)
        {
            m_playerSprite = playerSprite;
            m_playerData = playerData;
            m_particle = particle;
            m_fighterData = fighterData;
            m_pauseTime = 0;
            m_isDeading = false;
            m_isDead = false;
            m_forceSyncSwitcher = new SignalSwitcher(false);
            m_controlVo = vo;
            m_customOwnSkillID = customSkillID;

            // The target is looked up again from the new fighter's main attack target.
            m_target = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(fighterData.getMainAttackTarget());
            updateFightData(m_fighterData);

            if (!updateWithControlVO(m_controlVo, 0f))
            {
                updateWithParticle(true);
                tryPlayAttackHint();
            }

            initMissileEventsInSync();

            GameObject visualObject = m_playerSprite.getVisualObject();
            if (null != visualObject)
            {
                // In debug builds a visual without a default animation is reported before the
                // object is toggled.
                if(!m_playerSprite.checkDefaultAnimation(false) && DebugInfo.DEBUG)
                {
                    Debug.LogError(string.Format("发射物 {0} 的动画没有放默认动作", visualObject.name));
                }
                visualObject.SetActive(false);
                visualObject.SetActive(true);
            }
        }

        /// <summary>
        /// Only in sync key mode with Host or Server frame sync: find the missile config, falling
        /// back to table 3 keyed by config id, load its model's role data, switch the sprite to
        /// sync-frame mode and give it the model's first behaviour data and animation times.
        /// </summary>
        protected void initMissileEventsInSync()
        {
            if (ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
            {
                if (BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Host || BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Server)
                {
                    MissileConfigData missileConfigData = (getPlayerData().getConfigData() as MissileConfigData);
                    if (missileConfigData == null)
                    {
                        missileConfigData = ConfigDataManagerCenter.getInstance().getData(3, getPlayerData().getConfigID()) as MissileConfigData;
                    }
                    if (missileConfigData != null)
                    {
                        RoleConfigManager.instance.loadRoleXml(missileConfigData.getModelID());
                        m_playerSprite.turnOnSyncFrameMode();
                        // The first behaviour of the model is both recorded for its animation
                        // times and set as the sync behaviour data with argument 1.
                        RoleBehaviorXMLData roleBehaviorData = RoleConfigManager.instance.getFirstRoleBehavior(missileConfigData.getModelID());
                        m_playerSprite.recordAnimationTimes(roleBehaviorData);
                        m_playerSprite.setSyncAnimationBehaviorData(roleBehaviorData, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plain record pairing a target fight player with a listener, a distance and a state field,
    /// alongside the STATE_ENTER and STATE_LEAVE constants.
    /// </summary>
    public class CloseTargetPlayerInfo
    {
        public const int STATE_ENTER = 1;
        public const int STATE_LEAVE = 2;
        public IFightPlayer targetPlayer = null;
        public IFightPlayerCloserEventListener listener = null;
        public int distance;
        public int state;
    }
}
