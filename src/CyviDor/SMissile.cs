// Project class (written from its callers MissileApplicationController, BattleApplicationController and MissileSystem): the on-screen missile, an IPlayer around an SMissilePlayer fighter.
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.scene;
using UIStatic;

namespace CyviDor
{
    /// <summary>
    /// Like SPlayer, but the fighter is an SMissilePlayer that flies with one particle. The sprite
    /// shows the model of the missile config (the role data's config id). Follows, carriers,
    /// landing, header and talk do not apply to a missile and do nothing.
    /// </summary>
    public class SMissile : IMissile
    {
        /// <summary>
        /// Created once in the constructor and kept across reset; the same sprite object is handed
        /// to the fighter, so this wrapper and the fighter act on one visual.
        /// </summary>
        protected SPlayerSprite m_playerSprite;
        /// <summary>
        /// Movement and facing logic lives here: left/right turns, position writes, height, hit
        /// bounds, show/hide, update and weapon property go to the fighter, while up/down and
        /// direction turns go straight to the sprite.
        /// </summary>
        protected SMissilePlayer m_fighter;
        protected RoleData m_roleData;
        /// <summary>
        /// Kept only for getParticle; the same particle is also passed to the fighter.
        /// </summary>
        protected Particle m_particle;
        /// <summary>
        /// Set by finalize so the sprite is released at most once; reset clears it so a reused
        /// instance can be finalized again.
        /// </summary>
        protected bool m_bDisposed;

        /// <summary>
        /// The sprite gets its model and script ids before the fighter is built around it;
        /// fighterData, controlVo and customSkillID are not stored here but go straight to
        /// SMissilePlayer.
        /// </summary>
        public SMissile(RoleData fighterData, RoleData data, Particle particle, MissileControlVO controlVo = null, int customSkillID = 0)
        {
            m_roleData = data;
            m_particle = particle;
            m_bDisposed = false;
            m_playerSprite = new SPlayerSprite();
            // The model is chosen only here; reset never calls SetModel, so a reused instance
            // keeps the model of the data it was first built with.
            m_playerSprite.SetModel(getModelID(data), false, data.getConfigID());
            // Script uid, group and subgroup come from the role data, and reset repeats these
            // three calls for the new data.
            m_playerSprite.setScriptUID(data.uniqueID);
            m_playerSprite.setScriptGroupId(data.groupID);
            m_playerSprite.setScriptSubGroupId(data.subGroupID);
            m_fighter = new SMissilePlayer(m_playerSprite, data, particle, fighterData, controlVo, customSkillID);
        }

        /// <summary>
        /// The model named by the missile config; without a config the config id itself.
        /// </summary>
        protected static int getModelID(RoleData data)
        {
            // The as-cast yields null both when the MISSILE table has no entry for this config id
            // and when the entry is of another type, and both cases take the fallback below.
            MissileConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.MISSILE, data.getConfigID()) as MissileConfigData;
            if (config != null)
            {
                return config.getModelID();
            }
            // Fallback is the model id the role data reports for the current scene.
            return data.getRealModelIDByScene();
        }

        public Particle getParticle()
        {
            return m_particle;
        }

        /// <summary>
        /// Reuses this wrapper, its sprite and its fighter for a new missile instead of building
        /// new ones. The fighter's own reset runs before resetMissile hands it the new sprite data,
        /// particle and control values.
        /// </summary>
        public void reset(RoleData fighterData, RoleData data, Particle particle, MissileControlVO controlVo = null, int customSkillID = 0)
        {
            m_roleData = data;
            m_particle = particle;
            m_bDisposed = false;
            m_playerSprite.setScriptUID(data.uniqueID);
            m_playerSprite.setScriptGroupId(data.groupID);
            m_playerSprite.setScriptSubGroupId(data.subGroupID);
            m_fighter.reset();
            m_fighter.resetMissile(m_playerSprite, data, particle, fighterData, controlVo, customSkillID);
        }

        public IFightPlayer getFighter()
        {
            return m_fighter;
        }

        public RoleData getRoleData()
        {
            return m_roleData;
        }

        public void playBehavior(int behavior, bool restart = false)
        {
            // Only the behavior id and restart flag come from the caller; all other sprite
            // arguments are fixed here.
            m_playerSprite.doBehavior(behavior, null, restart, 1, false, 0f, false, false);
        }

        /// <summary>
        /// Does nothing; for a missile only playBehavior reaches the sprite.
        /// </summary>
        public void playBehaviors(List<BehaviorVO> behaviors)
        {
        }

        public void playBehaviorConfig(int configID, bool forced = false)
        {
        }

        /// <summary>
        /// Battle status changes are ignored.
        /// </summary>
        public void updateBattleStatus(int status)
        {
        }

        /// <summary>
        /// Left/right go through the fighter, and getDirection reads facing back from it; up/down
        /// below act on the sprite only.
        /// </summary>
        public void turnLeft()
        {
            m_fighter.turnLeft();
        }

        public void turnRight()
        {
            m_fighter.turnRight();
        }

        public void turnUp()
        {
            m_playerSprite.turnUp();
        }

        public void turnDown()
        {
            m_playerSprite.turnDown();
        }

        public void turnDirection(Vector3 direction)
        {
            m_playerSprite.turnDirection(direction);
        }

        public void turnRealDirection(Vector3 direction)
        {
            m_playerSprite.turnRealDirection(direction);
        }

        public void tryTurnRealDirection(Vector3 direction)
        {
            m_playerSprite.tryTurnRealDirection(direction);
        }

        /// <summary>
        /// Rotation-based turning does nothing, unlike the vector-based turns above.
        /// </summary>
        public void turnRealDirectionByRotation(Vector3 rotation)
        {
        }

        /// <summary>
        /// The per-frame tick is passed entirely to the fighter, since this wrapper has no state of
        /// its own to advance.
        /// </summary>
        public void update(float deltaTime)
        {
            m_fighter.update(deltaTime);
        }

        public void asDummy(bool dummy = true)
        {
        }

        /// <summary>
        /// Always false; asDummy above ignores its argument.
        /// </summary>
        public bool isDummy()
        {
            return false;
        }

        /// <summary>
        /// Always null, so callers that read NPC config from an IPlayer must handle null for a
        /// missile.
        /// </summary>
        public NPCConfigData getNPCConfigData()
        {
            return null;
        }

        public void setNpcConfig(NPCConfigData cfg)
        {
        }

        public void setInCity()
        {
        }

        public void setInCopy()
        {
        }

        /// <summary>
        /// Always true, whatever setInCity or setInCopy were called with, since both do nothing.
        /// </summary>
        public bool isInCopy()
        {
            return true;
        }

        public void showTriggerAreas()
        {
        }

        public void hideTriggerAreas()
        {
        }

        public void setInParkour(bool value, ParkourData data)
        {
        }

        public RoleSpriteConfig getPlayerScript()
        {
            return m_playerSprite.getPlayerScript();
        }

        /// <summary>
        /// A second call returns early until reset clears the flag. Only the sprite is released
        /// here, with recycle passed through; the fighter is cleared separately by releaseResource.
        /// </summary>
        public void finalize(bool recycle = false)
        {
            if (m_bDisposed)
            {
                return;
            }
            m_bDisposed = true;
            m_playerSprite.release(recycle);
        }

        /// <summary>
        /// Position writes here and in the two setters below go through the fighter, but the
        /// matching reads in getInitPosition3 and getPosition3 come from the sprite.
        /// </summary>
        public void setInitPosition3(Vector3 position, bool keepOnGround = false, bool syncToServer = false)
        {
            m_fighter.setInitPosition(position, keepOnGround, syncToServer);
        }

        public Vector3 getInitPosition3()
        {
            return m_playerSprite.getInitPosition();
        }

        public void setPosition3(Vector3 position)
        {
            m_fighter.setPosition(position);
        }

        public void setPosition3Directly(Vector3 position, int nDirection = 0, bool syncToServer = true)
        {
            m_fighter.setPositionDirectly(position, nDirection, syncToServer);
        }

        public Vector3 getPosition3()
        {
            return m_playerSprite.getPosition();
        }

        public Vector3 getGroundPosition3()
        {
            return m_playerSprite.getGroundPosition();
        }

        /// <summary>
        /// Hit bounds come from the fighter, while the hit radius and offset getters further down
        /// read the sprite.
        /// </summary>
        public Bounds beBeattackBounds()
        {
            return m_fighter.getHitBounds();
        }

        public GameObject getVisualObject()
        {
            return m_playerSprite.getVisualObject();
        }

        /// <summary>
        /// Always null; a missile never has a boat.
        /// </summary>
        public GameObject getBoatVisualObject()
        {
            return null;
        }

        /// <summary>
        /// Header HP, state, title and gang updates do nothing, since a missile has no header.
        /// </summary>
        public void updateHeadHPInfo()
        {
        }

        public void updateHeadStateInfo()
        {
        }

        public void updateHeadTitleInfo()
        {
        }

        public void updateHeadGangInfo()
        {
        }

        public void show()
        {
            m_fighter.show();
        }

        /// <summary>
        /// needShowHeader is ignored; both overloads only show the fighter.
        /// </summary>
        public void show(bool needShowHeader)
        {
            m_fighter.show();
        }

        public void hide()
        {
            m_fighter.hide();
        }

        public void showTimeReady()
        {
        }

        public void showTime(IPlayerShowTimeEventListener listener)
        {
        }

        public void showTimeWith(ShowTimeActionScript script, IPlayerShowTimeEventListener listener, bool skip = false)
        {
        }

        /// <summary>
        /// Still resets the sprite's show-time state, even though the showTime calls above do
        /// nothing.
        /// </summary>
        public void resetShowTime()
        {
            m_playerSprite.resetShowTime();
        }

        /// <summary>
        /// Path movement and move sync are ignored; a missile moves only through the position
        /// setters and update.
        /// </summary>
        public void gotoPosition(Vector3 position, List<Vector3> path = null, int directions = 2, string behavior = "walk", IPlayerMoveEventListener listener = null, bool isPathMove = false, bool moveStraightly = false)
        {
        }

        public void doMoveSync(EntityMove moveData)
        {
        }

        /// <summary>
        /// Skin, avatar and behavior-config changes reach the sprite, but ChangeModel and
        /// ChangeOtherModel below do nothing, so the model chosen in the constructor stays.
        /// </summary>
        public void ChangeSkin(int s)
        {
            m_playerSprite.ChangeSkin(s);
        }

        public void ChangeModel(int m, bool keepWeapon = true)
        {
        }

        public void ChangeOtherModel(int m, bool back = false, Shader shader = null)
        {
        }

        public void ChangeAvatar(int avatarid)
        {
            m_playerSprite.ChangeAvatar(avatarid);
        }

        public void updateSkin(string sSkinKey)
        {
            m_playerSprite.updateSkin(sSkinKey);
        }

        public void changeBehaviorConfig(int behaviorType)
        {
            m_playerSprite.changeBehaviorConfig(behaviorType);
        }

        /// <summary>
        /// This and the following getters pass sprite settings straight through with no local
        /// state.
        /// </summary>
        public bool getUseLayerCollide()
        {
            return m_playerSprite.getUseLayerCollide();
        }

        public bool getUseOriginalGroupOnHit()
        {
            return m_playerSprite.getUseOriginalGroupOnHit();
        }

        public int getOriginalGroupID()
        {
            return m_playerSprite.getOriginalGroupID();
        }

        public int getOriginalSubGroupID()
        {
            return m_playerSprite.getOriginalSubGroupID();
        }

        public void setEnableMouseClick(bool enable)
        {
            m_playerSprite.setEnableMouseClick(enable);
        }

        public void setEnableCollide(bool enable)
        {
            m_playerSprite.setEnableCollide(enable);
        }

        public bool getEnableCollide()
        {
            return m_playerSprite.getEnableCollide();
        }

        public float getPlayerRadius()
        {
            return m_playerSprite.getRadius();
        }

        public float getPlayerHitRadiusX()
        {
            return m_playerSprite.getHitRadiusX();
        }

        public float getPlayerHitRadiusZ()
        {
            return m_playerSprite.getHitRadiusZ();
        }

        public float getPlayerHitOffsetX()
        {
            return m_playerSprite.getHitOffsetX();
        }

        public float getPlayerHitOffsetY()
        {
            return m_playerSprite.getHitOffsetY();
        }

        public float getPlayerHitOffsetZ()
        {
            return m_playerSprite.getHitOffsetZ();
        }

        /// <summary>
        /// Height is the only size value read from the fighter; radius, hit sizes, offsets and
        /// scale come from the sprite.
        /// </summary>
        public float getPlayerHeight()
        {
            return m_fighter.getPlayerHeight();
        }

        public Vector3 getPlayerHeaderOffset()
        {
            return m_playerSprite.getHeaderOffset();
        }

        public void setFollowEventListener(IPlayerFollowEventListener listener)
        {
        }

        public IPlayerFollowEventListener getFollowEventListener()
        {
            return null;
        }

        public void setKeepFaceCamera(bool value, float angle = 0.0f)
        {
            m_playerSprite.setKeepFaceCamera(value, angle);
        }

        public void setPlayerScale(float value)
        {
            m_playerSprite.setScale(value);
        }

        public float getPlayerScale()
        {
            return m_playerSprite.getScale();
        }

        public void lookAt(Vector3 lastPosition, Vector3 curPosition, bool autoChangeFace = true)
        {
            m_playerSprite.lookAt(lastPosition, curPosition, autoChangeFace);
        }

        public void changeWeapon(int weaponModelId, bool rightNow = true)
        {
        }

        public void showHeaderInfo(bool value)
        {
        }

        public void updateHeaderStructure()
        {
        }

        /// <summary>
        /// Gives only horizontal facing, Vector3.right or Vector3.left from the fighter; up/down
        /// turns made on the sprite do not show here.
        /// </summary>
        public Vector3 getDirection()
        {
            return m_fighter.isFaceRight() ? Vector3.right : Vector3.left;
        }

        public void changeFollow()
        {
        }

        public void updateFollowPet()
        {
        }

        public void updateFollowLingShou()
        {
        }

        public void showFollows(bool activeAI = true, bool resetStates = true)
        {
        }

        public void hideFollows(bool deactiveAI = true)
        {
        }

        public void setFollowsInitPosition(Vector3 pos)
        {
        }

        /// <summary>
        /// Follow lists are always null, not empty, so callers must check before iterating.
        /// </summary>
        public List<IPlayer> getTaskFollows(List<int> ids)
        {
            return null;
        }

        public List<IPlayer> getFollows()
        {
            return null;
        }

        public IPlayer getFollowGuidePet()
        {
            return null;
        }

        /// <summary>
        /// Idle positioning is ignored; only the position setters above move a missile.
        /// </summary>
        public void setIdlePosition3Directly(Vector3 position, int nDirection)
        {
        }

        public void showTalk(string content)
        {
        }

        public void hideTalk()
        {
        }

        public void setIgnoreDistance(bool value)
        {
            m_playerSprite.setIgnoreDistance(value);
        }

        public void setIgnoreTriggers(bool value)
        {
            m_playerSprite.setIgnoreTriggers(value);
        }

        public void setCustomHideDistance(float near, float far)
        {
            m_playerSprite.setCustomHideDistance(near, far);
        }

        /// <summary>
        /// Head, body and foot magic effects do nothing; the effect object is not shown, and
        /// callback is never called.
        /// </summary>
        public void showHeadMagicEffect(GameObject effect, float duration, bool follow = true, UIDelegate<GameObject, System.Object> callback = null, System.Object param = null, bool autoDispose = false)
        {
        }

        public void showBodyMagicEffect(GameObject effect, float duration, bool follow = true, UIDelegate<GameObject, System.Object> callback = null, System.Object param = null, bool autoDispose = false)
        {
        }

        public void showBodyMagicEffectWithOffset(Vector3 offset, GameObject effect, float duration, bool follow = true, UIDelegate<GameObject, System.Object> callback = null, System.Object param = null, bool autoDispose = false)
        {
        }

        public void showFootMagicEffect(GameObject effect, float duration, bool follow = true, UIDelegate<GameObject, System.Object> callback = null, System.Object param = null, bool autoDispose = false)
        {
        }

        public void notifySectionChange()
        {
        }

        public void setCapsuleOffset(float offset)
        {
            m_playerSprite.setCapsuleOffset(offset);
        }

        public Vector3 getPlayerAniOriginalScale()
        {
            return m_playerSprite.getAniOriginalScale();
        }

        public Vector3 getPlayerOriginalRotation()
        {
            return m_playerSprite.getOriginalRotation();
        }

        /// <summary>
        /// Scene type and scene move type are always 0, and setSceneType below does nothing.
        /// </summary>
        public int getPlayerSceneType()
        {
            return 0;
        }

        public int getPlayerSceneMoveType()
        {
            return 0;
        }

        public void changeBoat(int boatId = -1)
        {
        }

        public void changeCar()
        {
        }

        public void changeAirship()
        {
        }

        public void activeLanding(Vector3 pos)
        {
        }

        public void deactiveLanding(bool hideOnly = false)
        {
        }

        public void doLandingAction(SceneActionTriggerPoint point, IFightActionEventListener listener = null, bool hideOnStart = false)
        {
        }

        public void flagLandingAction(bool value)
        {
        }

        public void setLandingId(int value, int index)
        {
        }

        /// <summary>
        /// Landing queries return -1 for id and index and Vector3.zero for position, since landing
        /// actions do nothing.
        /// </summary>
        public int getLandingId()
        {
            return -1;
        }

        public int getLandingIndex()
        {
            return -1;
        }

        public Vector3 getLandingPosition()
        {
            return Vector3.zero;
        }

        /// <summary>
        /// Boat queries return zeros and a neutral scale of 1, since changeBoat, changeCar and
        /// changeAirship do nothing.
        /// </summary>
        public Vector3 getBoatPosition3()
        {
            return Vector3.zero;
        }

        public float getBoatHeight()
        {
            return 0f;
        }

        public Vector3 getBoatHeaderOffset()
        {
            return Vector3.zero;
        }

        public float getBoatScale()
        {
            return 1f;
        }

        /// <summary>
        /// Acts on the sprite directly, whereas show and hide above go through the fighter.
        /// </summary>
        public void showVisual()
        {
            m_playerSprite.showVisual();
        }

        public void hideVisual()
        {
            m_playerSprite.hideVisual();
        }

        public void addTaskFollows(List<int> list)
        {
        }

        public void removeTaskFollows(List<int> list, bool refreshNow = true)
        {
        }

        /// <summary>
        /// The only equipment setting a missile keeps; changeWeapon above does nothing.
        /// </summary>
        public void setWeaponPropertyLevel(int nWeaponProperty, int nWeaponPropertyLevel)
        {
            m_fighter.setWeaponPropertyLevel(nWeaponProperty, nWeaponPropertyLevel);
        }

        public void setForbitRun(bool forbit = true)
        {
        }

        public void reInitialize()
        {
        }

        /// <summary>
        /// Always true for a missile.
        /// </summary>
        public bool isRoleStyle()
        {
            return true;
        }

        /// <summary>
        /// Returns the sprite object the fighter also holds, not a copy.
        /// </summary>
        public IPlayerSprite getRoleSprite()
        {
            return m_playerSprite;
        }

        /// <summary>
        /// Clears the fighter for reuse but leaves the sprite alive; the sprite is released only by
        /// finalize.
        /// </summary>
        public void releaseResource()
        {
            m_fighter.clearForReuse();
        }

        public void setSyncPosition(Vector3 vServerPos, bool useCache = false)
        {
        }

        /// <summary>
        /// Always false; a missile never reports host AI as enabled.
        /// </summary>
        public bool isHostAIEnable()
        {
            return false;
        }

        public void setSceneType(int nSceneType)
        {
        }
    }
}
