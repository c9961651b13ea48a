/*
 * Wraps one on-screen character. It holds a role sprite, optional boat, car and airship sprites,
 * an SSyncKeyGamePlayer that drives whichever sprite is current, header widgets and a chain of
 * follower players. setInCity and setInCopy pick a carrier from the scene type and move type, swap
 * m_playerSprite, repoint m_gamePlayer, and then rebuild followers through changeFollow. Model and
 * weapon changes made outside role style are queued and applied by applyNextModels once the role
 * sprite is current again. Follower creation callbacks all end in updateFollowOnAsyncComplete,
 * which sorts the chain and shows or hides it.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;
    using com.bridano.v2.scene;
    using UnityEngine;

    /// <summary>
    /// One character on screen. m_playerSprite is always the sprite currently driven by movement
    /// and actions. It is either the role sprite or one of the carrier sprites (boat, car,
    /// airship), and m_gamePlayer is repointed whenever it changes.
    /// </summary>
    public class SPlayer : IFightPlayerDoBehaviorEventListener, IFightPlayerFollowEventListener, IFightPlayerShowTimeEventListener, IPlayer, IFightActionEventListener
    {
        /// <summary>
        /// User-object key under which gotoPosition stores the caller's move listener.
        /// onActionCompleted reads it back, calls it once and then clears it.
        /// </summary>
        private const string MOVE_LISTENER_KEY = "listener";
        private const string ACTION_LISTENER_KEY = "act_listener";
        /// <summary>
        /// Every getter and forwarder below reads through this field, so whether the role or a
        /// carrier answers depends on the carrier state at the time of the call.
        /// </summary>
        protected SPlayerSprite m_playerSprite;
        /// <summary>
        /// Stays null until initRole runs on the first carrier activation. It may be the same
        /// object the constructor built as m_playerSprite.
        /// </summary>
        protected SPlayerSprite m_roleSprite;
        /// <summary>
        /// The carrier sprites are created lazily by initCarrier through ref parameters. They stay
        /// null for non-players, because every carrier path first checks for TYPE_PLAYER or
        /// hasCarrier.
        /// </summary>
        protected SPlayerSprite m_boatSprite;
        protected SPlayerSprite m_carSprite;
        protected SPlayerSprite m_airshipSprite;
        /// <summary>
        /// Only created when the role type is not TYPE_DECORATOR, so a decorator has none. isDummy
        /// then reports true.
        /// </summary>
        protected SSyncKeyGamePlayer m_gamePlayer;
        protected RoleData m_roleData;
        /// <summary>
        /// -1 means no weapon override is in effect. Any other value is the weapon model id applied
        /// by unsetWeapon, until setWeapon restores the role's own weapon.
        /// </summary>
        protected int m_unsetWeaponID = -1;
        /// <summary>
        /// Derived from the scene type by setSceneType. setInCity forces it to true and setInCopy
        /// forces it to false, whatever the type.
        /// </summary>
        protected bool m_isInCity;
        protected bool m_isInParkour;
        /// <summary>
        /// Starts as the constructor value. setInCity replaces it with the scene config type when
        /// that config exists, and setInCopy forces it to 2.
        /// </summary>
        protected int m_nSceneType;
        /// <summary>
        /// In sea scenes, setInCity reads this from config to choose the carrier. isRoleStyle reads
        /// it to decide whether landing rules apply.
        /// </summary>
        protected int m_nSceneMoveType;
        protected NPCConfigData m_pNpcConfig;
        protected SPlayerHeaderInfo m_playerHeaderInfo;
        protected SPlayerHeaderInfo m_carrierHeaderInfo;
        /// <summary>
        /// Both partner flags are cleared by onActionCompleted (move or attack) and by reset.
        /// </summary>
        protected bool m_callPartnerIsMoving;
        protected bool m_callPartnerDoingAction;
        /// <summary>
        /// Guards finalize so it runs once. initModel clears it again, so a reinitialised object
        /// can be finalized a second time.
        /// </summary>
        protected bool m_bDisposed;
        /// <summary>
        /// The three outer listeners receive events that this object forwards. This object
        /// registers itself with m_gamePlayer only while the matching outer listener is set.
        /// </summary>
        protected IPlayerShowTimeEventListener m_showTimeEventListener;
        protected IPlayerFollowEventListener m_followEventListener;
        protected IPlayerDoBehaviorEventListener m_doBehaviorEventListener;
        /// <summary>
        /// Created only for TYPE_PLAYER. List order is the follow chain: index 0 trails this
        /// player, and each later entry trails the one before it.
        /// </summary>
        protected List<IPlayer> m_followPlayers;
        /// <summary>
        /// The cached pet and second follower keep their object even after removal from
        /// m_followPlayers, so initFollowPetWith can re-add and re-model it without creating a new
        /// one.
        /// </summary>
        protected IPlayer m_followPet;
        protected IPlayer m_followLingShou;
        /// <summary>
        /// Config ids of quest NPCs that should follow. addTaskFollows keeps it free of duplicates.
        /// </summary>
        protected List<int> m_taskFollows;
        /// <summary>
        /// Set by showFollows and cleared by hideFollows. updateFollowOnAsyncComplete reads it to
        /// decide whether newly created followers join a visible chain.
        /// </summary>
        protected bool m_followsShown;
        /// <summary>
        /// The activated flags record that a follower is wanted. onCreatePetAsyncCompleteCallback
        /// drops a follower that arrives while its flag is false.
        /// </summary>
        protected bool m_followPetActivated;
        protected bool m_followLingShouActivated;
        protected int _uniqueID;
        protected RoleData.RoleType _type;
        /// <summary>
        /// 0 means not landed. Non-zero values make isRoleStyle, needHideOnStart and showHeader
        /// treat the character as ashore.
        /// </summary>
        protected int m_landingId;
        /// <summary>
        /// While a landing action runs, quest-follower refreshes from removeTaskFollows are
        /// deferred through m_refreshAfterLandingAct.
        /// </summary>
        protected bool m_landingActionNow;
        protected bool m_refreshAfterLandingAct;
        /// <summary>
        /// Queued change from ChangeModel: 0 means no model is queued. The weapon queue uses values
        /// of 0 or below (default -1) for empty.
        /// </summary>
        protected int m_nextChangeRoleModel;
        protected bool m_nextChangeRoleKeepWeapon;
        protected int m_nextChangeRoleWeapon = -1;
        /// <summary>
        /// Remembered so that carrier and role sprites created later get the same click setting as
        /// the current one.
        /// </summary>
        protected bool m_enableMouseClick;
        protected int m_landingIndex = -1;
        /// <summary>
        /// Recorded from the boat's position in activeLanding. It is only read through
        /// getLandingPosition.
        /// </summary>
        protected Vector3 m_landingPosition;
        protected SPlayerSyncController m_syncController;
        /// <summary>
        /// The hit height and bounds are filled lazily by beBeattackBounds on its first call.
        /// </summary>
        private float fBeattackheight;
        private Bounds m_beattBounds;
        /// <summary>
        /// actList is a pool of landing actions reused by index across calls to doLandingAction.
        /// act only holds the entry being filled.
        /// </summary>
        private List<DoBehaviorAction> actList;
        private DoBehaviorAction act;

        /// <summary>
        /// Builds the sprite and game player for every type but decorators. It loads or adopts the
        /// model, applies the weapon config, and sets up the header.
        /// </summary>
        public SPlayer(RoleData data, int nSceneType, int nSceneMoveType, GameObject obj = null, Shader shader = null, bool bCombinSkin = true, int nRealModel = 0)
        {
            this.m_roleSprite = null;
            this.m_boatSprite = null;
            this.m_carSprite = null;
            this.m_airshipSprite = null;
            this.m_landingPosition = Vector3.zero;
            this.m_beattBounds = new Bounds();
            this.actList = new List<DoBehaviorAction>();
            // Copied from data at once, so they stay available even if the role data object
            // changes later.
            this._uniqueID = data.uniqueID;
            this._type = data.getType();
            this.m_bDisposed = false;
            this.m_roleData = data;
            this.m_pNpcConfig = null;
            // Must run before initModel, because initModel passes m_isInCity to SetModel.
            this.setSceneType(nSceneType);
            this.m_nSceneMoveType = nSceneMoveType;
            // Only players get a follower list and a sync controller. Methods that touch
            // m_followPlayers mostly check for null first.
            if (this.m_roleData.getType() == RoleData.RoleType.TYPE_PLAYER)
            {
                this.m_followPlayers = new List<IPlayer>();
                this.m_syncController = new SPlayerSyncController(this);
            }
            // Decorators skip this whole block, so they have no sprite, no game player and no
            // header.
            if (this.m_roleData.getType() != RoleData.RoleType.TYPE_DECORATOR)
            {
                this.m_playerSprite = new SPlayerSprite();
                this.m_playerSprite.setCombinSkin(bCombinSkin);
                // With no GameObject, initModel loads the model, using nRealModel when it is above
                // 0 and the scene model otherwise. A supplied object is adopted under the scene
                // model id instead.
                if (null == obj)
                {
                    this.initModel(nRealModel);
                }
                else
                {
                    this.m_playerSprite.setGameObjet(obj, this.m_roleData.getRealModelIDByScene(), false);
                }
                if (null != shader)
                {
                    this.m_playerSprite.setCustomShader(shader);
                }
                int weaponId = this.m_roleData.weaponid;
                // rightNow is false, so changeWeapon skips the isRoleStyle check and the avatar
                // rebuild and only sets the weapon model config on the fresh sprite.
                this.changeWeapon(weaponId, false);
                this.m_playerSprite.setScriptGroupId(this.m_roleData.groupID);
                this.m_playerSprite.setScriptSubGroupId(this.m_roleData.subGroupID);
                // The game player starts on the constructor's sprite. Every later carrier swap
                // repoints it through setPlayerSprite.
                this.m_gamePlayer = new SSyncKeyGamePlayer(this.m_playerSprite, data);
                this.m_gamePlayer.initGamePlayer();
                // initHeader needs m_gamePlayer, because it registers the new header with
                // setHeaderInfo.
                this.initHeader();
                if (this.m_roleData.getType() == RoleData.RoleType.TYPE_DUMMY)
                {
                    this.m_gamePlayer.setAsDummy(true);
                }
            }
            this.m_isInParkour = false;
            // The layer is applied to the visual object of the constructor's sprite only. Carrier
            // sprites created later are not put on this layer here.
            if ((this.m_playerSprite != null) && this.getUseLayerCollide())
            {
                NGUITools.SetLayer(this.m_playerSprite.getVisualObject(), GameCommonInfo.GAME_LAYER_DEFINE_RoleCollide);
            }
            // The local player's own character is not clickable. This also reaches any carrier or
            // role sprite created later, through m_enableMouseClick.
            if (this.m_roleData.uniqueID == GameCommonInfo.MY_UID)
            {
                this.setEnableMouseClick(false);
            }
        }

        /// <summary>
        /// This comes ashore from the boat. The boat stays visible, idling in place, and the role
        /// sprite takes over control. The boat's position is kept as the landing position so the
        /// character can return to it.
        /// </summary>
        public void activeLanding(Vector3 pos)
        {
            // In the editor, landing changes nothing at all.
            if (!GameCommonInfo.bGameEditor)
            {
                // For a player this expects both m_boatSprite and m_roleSprite to exist, which
                // activeBoat and initRole provide. Other types only get the header scale, boat
                // flag and position below.
                if (this.m_roleData.getType() == RoleData.RoleType.TYPE_PLAYER)
                {
                    this.m_boatSprite.show();
                    this.m_boatSprite.doBehavior(1, null, false, 1, false, 0f, false, false);
                    this.m_roleSprite.show();
                    this.m_roleSprite.showVisual();
                    // The sprite is swapped before repositioning, so setPosition3Directly below
                    // moves the role sprite and not the boat.
                    this.m_playerSprite = this.m_roleSprite;
                    this.m_gamePlayer.setPlayerSprite(this.m_playerSprite);
                    this.m_landingPosition = this.m_boatSprite.getPosition();
                    // The carrier header is created lazily on the first landing and reused
                    // afterwards. It shows above the boat left behind.
                    if (this.m_carrierHeaderInfo == null)
                    {
                        this.m_carrierHeaderInfo = new SPlayerHeaderInfo();
                        this.m_carrierHeaderInfo.setupHeader(this, true);
                        this.m_carrierHeaderInfo.setScale(GameCommonInfo.BOAT_HEADER_SCALE);
                    }
                    this.m_carrierHeaderInfo.show();
                    this.m_carrierHeaderInfo.setInSea();
                    this.m_carrierHeaderInfo.update(true);
                    this.m_gamePlayer.setBoatHeaderInfo(this.m_carrierHeaderInfo);
                    // Each follower lands at the same position through its own activeLanding.
                    if ((this.m_followPlayers != null) && (this.m_followPlayers.Count > 0))
                    {
                        int count = this.m_followPlayers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            this.m_followPlayers[i].activeLanding(pos);
                        }
                    }
                }
                if (this.m_playerHeaderInfo != null)
                {
                    this.m_playerHeaderInfo.setScale(GameCommonInfo.LANDING_HEADER_SCALE);
                }
                // Boat-style movement is switched off in the data mediator before the role sprite
                // is placed at pos.
                this.m_gamePlayer.getPlayerDataMediator().setBoatParamMove(false);
                this.setPosition3Directly(pos, 0, true);
                // Any model or weapon queued while at sea is applied now that the role sprite is
                // active.
                this.applyNextModels();
            }
        }

        /// <summary>
        /// Merges quest follower ids into m_taskFollows without duplicates and then refreshes the
        /// NPC followers. For example, [5] merged with [5, 7] gives [5, 7]. A null or empty list
        /// does nothing and skips the refresh.
        /// </summary>
        public void addTaskFollows(List<int> list)
        {
            if ((list != null) && (list.Count > 0))
            {
                if (this.m_taskFollows == null)
                {
                    this.m_taskFollows = new List<int>();
                }
                int count = list.Count;
                for (int i = 0; i < count; i++)
                {
                    if (!this.m_taskFollows.Contains(list[i]))
                    {
                        this.m_taskFollows.Add(list[i]);
                    }
                }
                this.refreshFollowNPCs();
            }
        }

        /// <summary>
        /// A queued model change wins over a queued weapon change. The weapon is then re-applied
        /// only if keepWeapon was asked for, and both queues are cleared either way.
        /// </summary>
        protected void applyNextModels()
        {
            // 0 means no model is queued, so only the weapon branch can run.
            if (this.m_nextChangeRoleModel != 0)
            {
                this.m_gamePlayer.ChangeModel(this.m_nextChangeRoleModel);
                if (this.m_nextChangeRoleKeepWeapon)
                {
                    // The weapon id is read after ChangeModel, from the game player's data, so it
                    // reflects that data after the model switch.
                    this.changeWeapon(this.m_gamePlayer.getPlayerData().weaponid, true);
                }
                this.m_nextChangeRoleModel = 0;
                // A queued weapon is dropped in this branch even when keepWeapon is false, because
                // the model branch takes precedence.
                this.m_nextChangeRoleWeapon = -1;
                this.m_nextChangeRoleKeepWeapon = false;
            }
            else if (this.m_nextChangeRoleWeapon > 0)
            {
                // Same two-step lookup as changeWeapon: the weapon config gives a model id, and
                // that id is looked up in a second table. An unknown weapon id leaves the sprite
                // as it is but still clears the queue.
                WeaponConfigData data = ConfigDataManagerCenter.getInstance().getData(0x30, this.m_nextChangeRoleWeapon) as WeaponConfigData;
                if (data != null)
                {
                    this.m_playerSprite.setWeaponModelCfg((WeaponModelConfigdata)ConfigDataManagerCenter.getInstance().getData(0x45, data.getModelId()));
                    this.m_playerSprite.changeWeaponAvatars();
                }
                this.m_nextChangeRoleWeapon = -1;
            }
        }

        /// <summary>
        /// Followers may appear only in scene types 1, 4, 6, 7 and 11. Quest NPC followers appear
        /// only in types 1 and 4.
        /// </summary>
        protected bool canShowFollows(int sceneType)
        {
            if (((sceneType != 1) && (sceneType != 4)) && ((sceneType != 11) && (sceneType != 7)))
            {
                return (sceneType == 6);
            }
            return true;
        }

        /// <summary>
        /// Called only after canShowFollows has passed, so it narrows the allowed scene types
        /// further.
        /// </summary>
        protected bool canShowNPCFollows(int sceneType)
        {
            if (sceneType != 4)
            {
                if (sceneType == 1)
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clears the cached airship model in the role data and reads it again. An existing airship
        /// sprite is re-modelled only when the model changed. A sprite is never created here, so
        /// the change appears once activeAirship builds one.
        /// </summary>
        public void changeAirship()
        {
            if (!GameCommonInfo.bGameEditor)
            {
                if (this.m_roleData.getType() == RoleData.RoleType.TYPE_PLAYER)
                {
                    int airshipModel = 0;
                    this.m_roleData.clearAirshipModel();
                    if (this.m_airshipSprite != null)
                    {
                        if (this.m_roleData.getAirshipModel(ref airshipModel))
                        {
                            if (this.m_airshipSprite.getModel() != airshipModel)
                            {
                                this.m_airshipSprite.changeOtherModel(airshipModel, false);
                            }
                        }
                    }
                }
            }
        }

        public void changeBehaviorConfig(int behaviorType)
        {
            this.m_playerSprite.changeBehaviorConfig(behaviorType);
        }

        /// <summary>
        /// Same flow as changeAirship. A configBoat above 0 is stored first, so getBoatModel reads
        /// the new config. The cache is cleared even when no boat sprite exists yet.
        /// </summary>
        public void changeBoat(int configBoat = -1)
        {
            if (!GameCommonInfo.bGameEditor)
            {
                if (this.m_roleData.getType() == RoleData.RoleType.TYPE_PLAYER)
                {
                    int boatModel = 0;
                    this.m_roleData.clearBoatModel();
                    if (this.m_boatSprite != null)
                    {
                        if (configBoat > 0)
                        {
                            this.m_roleData.setConfigBoatId(configBoat);
                        }
                        if (this.m_roleData.getBoatModel(ref boatModel))
                        {
                            if (this.m_boatSprite.getModel() != boatModel)
                            {
                                this.m_boatSprite.changeOtherModel(boatModel, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as changeAirship, applied to the car sprite and car model.
        /// </summary>
        public void changeCar()
        {
            if (!GameCommonInfo.bGameEditor)
            {
                if (this.m_roleData.getType() == RoleData.RoleType.TYPE_PLAYER)
                {
                    int carModel = 0;
                    this.m_roleData.clearCarModel();
                    if (this.m_carSprite != null)
                    {
                        if (this.m_roleData.getCarModel(ref carModel))
                        {
                            if (this.m_carSprite.getModel() != carModel)
                            {
                                this.m_carSprite.changeOtherModel(carModel, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the local player gets the guide pet and quest NPC followers. Other players show
        /// only their pet and the other follower.
        /// </summary>
        public void changeFollow()
        {
            // Non-players, dummies and a null role data leave followers as they are.
            if (((this.m_roleData != null) && (this.m_roleData.getType() == RoleData.RoleType.TYPE_PLAYER)) && !this.isDummy())
            {
                if (this.canShowFollows(this.m_nSceneType))
                {
                    if (this.m_roleData.uniqueID == GameCommonInfo.MY_UID)
                    {
                        this.initFollowGuidePet();
                        this.initFollowPet(false);
                        this.initFollowLingShou(false);
                        // Quest NPC followers are only built for the local player, and only in
                        // scene types that canShowNPCFollows allows.
                        if (this.canShowNPCFollows(this.m_nSceneType))
                        {
                            this.initFollowNPCs(false);
                        }
                        this.sortFollows();
                    }
                    else
                    {
                        this.initFollowPet(false);
                        this.initFollowLingShou(false);
                    }
                    // The followers are always built first. Only their visibility depends on the
                    // scene, so a later landing can show them without creating them again.
                    if (this.needHideOnStart(this.m_nSceneType))
                    {
                        this.hideFollows(true);
                    }
                    else
                    {
                        this.showFollows(true, true);
                    }
                }
                else
                {
                    // Outside follower scenes they are hidden with their AI destroyed but kept in
                    // the list.
                    this.hideFollows(true);
                }
            }
        }

        /// <summary>
        /// Applies to the current sprite, so while riding a carrier the avatar change goes to the
        /// carrier.
        /// </summary>
        public void ChangeAvatar(int avatarid)
        {
            this.m_playerSprite.ChangeAvatar(avatarid);
        }

        /// <summary>
        /// Outside the role style, for example on a boat, the model change is only queued.
        /// applyNextModels applies it when the carrier is dropped or the character lands.
        /// </summary>
        public void ChangeModel(int m, bool keepWeapon = true)
        {
            // Dummies skip the queue and change the model at once, even on a carrier.
            if (!this.isDummy() && !this.isRoleStyle())
            {
                this.m_nextChangeRoleModel = m;
                this.m_nextChangeRoleKeepWeapon = keepWeapon;
            }
            else
            {
                // Immediate path: the game player changes the model, and the role's weapon is then
                // re-applied with a full avatar rebuild.
                this.m_gamePlayer.ChangeModel(m);
                if (keepWeapon)
                {
                    this.changeWeapon(this.m_gamePlayer.getPlayerData().weaponid, true);
                }
            }
        }

        /// <summary>
        /// Acts on the current sprite. The shader is set after the model change, so the new model
        /// gets it.
        /// </summary>
        public void ChangeOtherModel(int m, bool back = false, Shader shader = null)
        {
            this.m_playerSprite.changeOtherModel(m, back);
            if (shader != null)
            {
                this.m_playerSprite.setCustomShader(shader);
            }
        }

        /// <summary>
        /// Goes through the game player rather than the sprite.
        /// </summary>
        public void ChangeSkin(int s)
        {
            this.m_gamePlayer.ChangeSkin(s);
        }

        /// <summary>
        /// With rightNow outside the role style, only the id is queued for applyNextModels. With
        /// rightNow false, the weapon config is set but the avatars are not rebuilt. A weapon id of
        /// 0 is ignored.
        /// </summary>
        public void changeWeapon(int weaponId, bool rightNow = true)
        {
            // A weapon id of 0 leaves the weapon and the queue untouched.
            if (weaponId != 0)
            {
                if (rightNow && !this.isRoleStyle())
                {
                    // For example, changeWeapon(5) on a boat stores 5 here. applyNextModels later
                    // applies it once deactiveCarrier or activeLanding makes the role current.
                    this.m_nextChangeRoleWeapon = weaponId;
                }
                else
                {
                    WeaponConfigData data = ConfigDataManagerCenter.getInstance().getData(0x30, weaponId) as WeaponConfigData;
                    if (data != null)
                    {
                        this.m_playerSprite.setWeaponModelCfg((WeaponModelConfigdata)ConfigDataManagerCenter.getInstance().getData(0x45, data.getModelId()));
                        if (rightNow)
                        {
                            this.m_playerSprite.changeWeaponAvatars();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The sort order puts NPCs after monsters. Within a type, subtype 14 goes last and config
        /// 700 of subtype 12 goes first. This comparer never returns 0, so it is not a strict
        /// ordering and the order of otherwise equal followers is unspecified.
        /// </summary>
        protected int compareFollow(IPlayer followA, IPlayer followB)
        {
            // Types differ: an NPC on either side decides the order. Two different non-NPC types
            // fall through to the final -1.
            if (followA.getRoleData().getType() != followB.getRoleData().getType())
            {
                if (followA.getRoleData().getType() == RoleData.RoleType.TYPE_NPC)
                {
                    return 1;
                }
                if (followB.getRoleData().getType() == RoleData.RoleType.TYPE_NPC)
                {
                    return -1;
                }
            }
            else
            {
                // Same type: subtype 14 sorts after everything else of that type. The guide pet
                // test runs only when A is subtype 12, so with A config 700 and B config 800 the
                // result is -1, with A first.
                if (followA.getRoleData().getSubType() == ((CopyItemConfig.ItemSubType) 14))
                {
                    return 1;
                }
                if (followB.getRoleData().getSubType() == ((CopyItemConfig.ItemSubType) 14))
                {
                    return -1;
                }
                if (followA.getRoleData().getSubType() == ((CopyItemConfig.ItemSubType) 12))
                {
                    if (followA.getRoleData().getConfigID() == 700)
                    {
                        return -1;
                    }
                    if (followB.getRoleData().getConfigID() == 700)
                    {
                        return 1;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// With hideOnly, the role model is only hidden and all state is kept. Otherwise control
        /// goes back to the boat and the landing id is cleared.
        /// </summary>
        public void deactiveLanding(bool hideOnly = false)
        {
            // Editor builds skip all landing changes.
            if (!GameCommonInfo.bGameEditor)
            {
                if (hideOnly)
                {
                    // hideOnly on a player hides only the role model's visual and keeps the boat
                    // as it is. For other types the current sprite's visual is hidden.
                    if (this.m_roleData.getType() == RoleData.RoleType.TYPE_PLAYER)
                    {
                        if (this.m_roleSprite != null)
                        {
                            this.m_roleSprite.hideVisual();
                        }
                    }
                    else
                    {
                        this.m_playerSprite.hideVisual();
                    }
                }
                else
                {
                    if (this.m_playerHeaderInfo != null)
                    {
                        // The header goes back to the boat scale, matching the boat becoming
                        // current again.
                        this.m_playerHeaderInfo.setScale(GameCommonInfo.BOAT_HEADER_SCALE);
                    }
                    if (this.m_roleData.getType() == RoleData.RoleType.TYPE_PLAYER)
                    {
                        // setLandingId(0, -1) also pushes 0 to the data mediator, so isRoleStyle
                        // and needHideOnStart see the character as not landed.
                        this.setLandingId(0, -1);
                        // Expects a boat sprite to exist, as after activeLanding. The game player
                        // is repointed before the followers are handled.
                        this.m_playerSprite = this.m_boatSprite;
                        this.m_gamePlayer.setPlayerSprite(this.m_playerSprite);
                        if (this.m_carrierHeaderInfo != null)
                        {
                            this.m_carrierHeaderInfo.hide();
                        }
                        this.m_gamePlayer.setBoatHeaderInfo(null);
                        if (this.m_roleSprite != null)
                        {
                            // The role sprite is hidden as an object but its visual is re-enabled,
                            // so it shows correctly the next time it is activated.
                            this.m_roleSprite.hide();
                            this.m_roleSprite.showVisual();
                        }
                    }
                    else
                    {
                        // Non-players have no carriers, so only their visual is restored.
                        this.m_playerSprite.showVisual();
                    }
                    if ((this.m_followPlayers != null) && (this.m_followPlayers.Count > 0))
                    {
                        int count = this.m_followPlayers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            this.m_followPlayers[i].deactiveLanding(false);
                            // Followers are hidden with their AI destroyed. showFollows recreates
                            // the AI.
                            this.hideFollow(this.m_followPlayers[i], true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Carrier type 2 is the boat throughout this class, 3 is the car and 4 is the airship.
        /// </summary>
        protected void deactiveBoat(bool clearLanding = false)
        {
            if (!GameCommonInfo.bGameEditor)
            {
                this.deactiveCarrier(2, ref this.m_boatSprite, clearLanding);
            }
        }

        protected void deactiveCar(bool clearLanding = false)
        {
            if (!GameCommonInfo.bGameEditor)
            {
                this.deactiveCarrier(3, ref this.m_carSprite, clearLanding);
            }
        }

        /// <summary>
        /// This switches control back to the role sprite. The carrier is reset to its default
        /// facing and hidden, and the role is placed where the carrier stood. carrierType is not
        /// read here.
        /// </summary>
        protected void deactiveCarrier(int carrierType, ref SPlayerSprite carrierSprite, bool clearLanding = false)
        {
            if (!GameCommonInfo.bGameEditor)
            {
                // Scale 1 is the role's own header scale, replacing whatever scale the carrier
                // set.
                if (this.m_playerHeaderInfo != null)
                {
                    this.m_playerHeaderInfo.setScale(1f);
                }
                // Without a role sprite, no carrier was ever activated, so the current sprite
                // stays and is only made visible.
                if (this.m_roleSprite != null)
                {
                    this.m_playerSprite = this.m_roleSprite;
                    this.m_gamePlayer.setPlayerSprite(this.m_playerSprite);
                    this.m_playerSprite.show();
                    this.m_playerSprite.showVisual();
                }
                else
                {
                    this.m_playerSprite.showVisual();
                }
                // A carrier that was never created, or has no visual, is skipped, and the position
                // is left alone.
                if ((carrierSprite != null) && (carrierSprite.getVisualObject() != null))
                {
                    // Free rotation is turned off and facing is reset to the right, so the next
                    // activation starts from a known facing.
                    carrierSprite.setFreeRotate(false);
                    carrierSprite.turnRealDirection(Vector3.zero);
                    carrierSprite.turnRight();
                    // The position is set after the sprite swap, so the role sprite takes the
                    // carrier's last position.
                    this.setPosition3Directly(carrierSprite.getPosition(), 0, true);
                    // The carrier is hidden after the position is read, so its last position is
                    // still valid when it is copied.
                    carrierSprite.hide();
                }
                if (clearLanding)
                {
                    this.setLandingId(0, -1);
                }
                // Queued models and weapons are applied only after the role sprite is current.
                // Otherwise they would land on the carrier.
                this.applyNextModels();
            }
        }

        /// <summary>
        /// deactiveFollowLingShou and deactiveFollowPet take the follower out of the list and hide
        /// it, but keep the object. initFollowPetWith can re-add it later. The chain is refreshed
        /// only when the other follower is still active.
        /// </summary>
        protected void deactiveFollowLingShou()
        {
            this.m_followLingShouActivated = false;
            if (this.m_followLingShou != null)
            {
                // Needs m_followPlayers, which exists only for players. Only the list entry is
                // removed, and m_followLingShou keeps the object.
                int index = this.m_followPlayers.IndexOf(this.m_followLingShou);
                if (index != -1)
                {
                    this.m_followPlayers.RemoveAt(index);
                }
                this.hideFollow(this.m_followLingShou, true);
                if (this.m_followPetActivated)
                {
                    this.updateFollowOnAsyncComplete();
                }
            }
        }

        protected void deactiveFollowPet()
        {
            this.m_followPetActivated = false;
            if (this.m_followPet != null)
            {
                // Same as the second follower: the pet leaves the list but stays cached in
                // m_followPet.
                int index = this.m_followPlayers.IndexOf(this.m_followPet);
                if (index != -1)
                {
                    this.m_followPlayers.RemoveAt(index);
                }
                this.hideFollow(this.m_followPet, true);
                if (this.m_followLingShouActivated)
                {
                    this.updateFollowOnAsyncComplete();
                }
            }
        }

        /// <summary>
        /// This removes the follower from the timer and the AI before destroying it. Clearing the
        /// local parameter has no effect on the caller's reference.
        /// </summary>
        protected void destroyFollow(IPlayer player)
        {
            if (player != null)
            {
                ApplicationControllerCenter.getInstance().timerController.removePlayer(player);
                ApplicationControllerCenter.getInstance().aiApplicationController().destroyCityAI(player);
                ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(player, false);
                player = null;
            }
        }

        /// <summary>
        /// Destroys every follower, then empties the list and drops both cached follower
        /// references. The activated flags and m_taskFollows are kept, so a later changeFollow can
        /// rebuild the same set.
        /// </summary>
        public void destroyFollows()
        {
            if ((this.m_followPlayers != null) && (this.m_followPlayers.Count > 0))
            {
                int count = this.m_followPlayers.Count;
                for (int i = 0; i < count; i++)
                {
                    this.destroyFollow(this.m_followPlayers[i]);
                }
                this.m_followPlayers.Clear();
                this.m_followPet = null;
                this.m_followLingShou = null;
            }
        }

        /// <summary>
        /// Each follower gets a landing action, staggered by 0.6 s per place (0.6, 1.2, 1.8 s for
        /// three). The last follower's action carries the "landing" marker for this player. With no
        /// followers, this player's own action carries it.
        /// </summary>
        public void doLandingAction(SceneActionTriggerPoint point, IFightActionEventListener listener = null, bool hideOnStart = false)
        {
            bool hasFollowers = false;
            int actIndex = 0;
            float totalDelay = 0f;
            if ((this.m_followPlayers != null) && (this.m_followPlayers.Count > 0))
            {
                // The landing actions run with the follower AI locked. Each follower is first
                // snapped to the owner's position, direction and facing.
                CityFollowAI followAI = null;
                // This total delay is computed but not used.
                totalDelay = this.m_followPlayers.Count * 0.6f;
                int count = this.m_followPlayers.Count;
                for (int i = 0; i < count; i++)
                {
                    if (i == 0)
                    {
                        // This uses the same chain as showFollows, index 0 trailing this player
                        // and later ones trailing their predecessor. activeAI is false, so the
                        // existing AI component is reused rather than recreated.
                        this.showFollow(this.m_followPlayers[i], this, false, true);
                    }
                    else
                    {
                        this.showFollow(this.m_followPlayers[i], this.m_followPlayers[i - 1], false, true);
                    }
                    followAI = this.m_followPlayers[i].getVisualObject().GetComponent<CityFollowAI>();
                    if (followAI != null)
                    {
                        followAI.LockAI();
                        followAI.setPositionDirectly(this.getPosition3(), this.getDirection(), this.getFighter().isFaceRight());
                    }
                    hasFollowers = true;
                    // Action objects are pooled in actList by index and reset on reuse. Their
                    // "landing" entry is cleared because only one action should carry it.
                    if (actIndex >= this.actList.Count)
                    {
                        this.act = new DoBehaviorAction();
                        this.actList.Add(this.act);
                    }
                    else
                    {
                        this.act = this.actList[actIndex];
                        this.act.reset();
                        this.act.addUserObject("landing", null);
                    }
                    actIndex++;
                    this.act.point = point;
                    // For three followers, i runs 0, 1, 2, giving delays of 0.6, 1.2 and 1.8
                    // seconds, so they land one after another.
                    this.act.startDelay = 0.6f * (i + 1f);
                    // "landing_ex" names the player this action moves. "landing" marks the single
                    // action whose completion ends the whole landing.
                    this.act.addUserObject("landing_ex", this.m_followPlayers[i]);
                    if (i == (count - 1))
                    {
                        this.act.addUserObject("landing", this);
                    }
                    this.act.setActionEventListener(listener);
                    if (hideOnStart)
                    {
                        // With hideOnStart, followers start invisible, and the landing action is
                        // expected to reveal them.
                        this.m_followPlayers[i].hideVisual();
                    }
                    this.m_followPlayers[i].getFighter().doAction(this.act);
                }
            }
            // The owner's action takes the next pool slot. With two followers, slots 0 and 1 go to
            // them and slot 2 to this player.
            if (actIndex >= this.actList.Count)
            {
                this.act = new DoBehaviorAction();
                this.actList.Add(this.act);
            }
            else
            {
                this.act = this.actList[actIndex];
                this.act.reset();
                this.act.addUserObject("landing", null);
            }
            this.act.point = point;
            this.act.addUserObject("landing_ex", this);
            // The owner's action carries no start delay. With followers, it does not carry the
            // "landing" marker either.
            if (!hasFollowers)
            {
                this.act.addUserObject("landing", this);
            }
            this.act.setActionEventListener(listener);
            // The owner's action goes through m_gamePlayer, while followers' actions go through
            // their own fighters.
            this.m_gamePlayer.doAction(this.act);
        }

        /// <summary>
        /// Only players get a sync controller in the constructor.
        /// </summary>
        public void doMoveSync(EntityMove move)
        {
            this.m_syncController.doMoveSync(move);
        }

        /// <summary>
        /// The local player always activates the second follower. Others activate it only when the
        /// local player's setting allows. The flag is set even where the scene forbids followers,
        /// so the follower is kept once it is created later.
        /// </summary>
        protected void activeFollowLingShou()
        {
            if ((this.m_roleData.uniqueID == GameCommonInfo.MY_UID) || ApplicationControllerCenter.getInstance().myPlayerApplicationController().canShowFollowLingShou())
            {
                this.m_followLingShouActivated = true;
                if (this.canShowFollows(this.m_nSceneType))
                {
                    this.initFollowLingShou(true);
                }
            }
        }

        /// <summary>
        /// Same rules as activeFollowLingShou, applied to the pet.
        /// </summary>
        protected void activeFollowPet()
        {
            if ((this.m_roleData.uniqueID == GameCommonInfo.MY_UID) || ApplicationControllerCenter.getInstance().myPlayerApplicationController().canShowFollowPet())
            {
                this.m_followPetActivated = true;
                if (this.canShowFollows(this.m_nSceneType))
                {
                    this.initFollowPet(true);
                }
            }
        }

        /// <summary>
        /// The m_bDisposed check makes this run only once. The active sprite is released first.
        /// Only when the role sprite itself is active is recycle passed on, and in that branch
        /// m_roleSprite is not released separately, since it may be the same object.
        /// </summary>
        public void finalize(bool recycle = false)
        {
            if (this.m_bDisposed)
            {
                return;
            }
            this.m_bDisposed = true;
            // Flags and listeners are cleared first, so no forwarded event reaches an outer
            // listener during teardown.
            this.m_followsShown = false;
            this.m_followPetActivated = false;
            this.m_followLingShouActivated = false;
            this.m_showTimeEventListener = null;
            this.m_followEventListener = null;
            this.m_doBehaviorEventListener = null;
            // Followers are destroyed before the sprites they trail.
            this.destroyFollows();
            if (this.m_gamePlayer != null)
            {
                this.m_gamePlayer.release();
            }
            // In the three carrier branches every sprite is released without recycling, the active
            // carrier first.
            if (this.m_playerSprite == this.m_boatSprite)
            {
                if (this.m_boatSprite != null)
                {
                    this.m_boatSprite.release(false);
                }
                if (this.m_airshipSprite != null)
                {
                    this.m_airshipSprite.release(false);
                }
                if (this.m_carSprite != null)
                {
                    this.m_carSprite.release(false);
                }
                if (this.m_roleSprite != null)
                {
                    this.m_roleSprite.release(false);
                }
            }
            else if (this.m_playerSprite == this.m_carSprite)
            {
                if (this.m_carSprite != null)
                {
                    this.m_carSprite.release(false);
                }
                if (this.m_airshipSprite != null)
                {
                    this.m_airshipSprite.release(false);
                }
                if (this.m_boatSprite != null)
                {
                    this.m_boatSprite.release(false);
                }
                if (this.m_roleSprite != null)
                {
                    this.m_roleSprite.release(false);
                }
            }
            else if (this.m_playerSprite == this.m_airshipSprite)
            {
                if (this.m_airshipSprite != null)
                {
                    this.m_airshipSprite.release(false);
                }
                if (this.m_carSprite != null)
                {
                    this.m_carSprite.release(false);
                }
                if (this.m_boatSprite != null)
                {
                    this.m_boatSprite.release(false);
                }
                if (this.m_roleSprite != null)
                {
                    this.m_roleSprite.release(false);
                }
            }
            else
            {
                // Role-style branch: only the current sprite receives recycle.
                if (this.m_playerSprite != null)
                {
                    this.m_playerSprite.release(recycle);
                }
                if (this.m_boatSprite != null)
                {
                    this.m_boatSprite.release(false);
                }
                if (this.m_carSprite != null)
                {
                    this.m_carSprite.release(false);
                }
                if (this.m_airshipSprite != null)
                {
                    this.m_airshipSprite.release(false);
                }
            }
            // Headers are released and cleared, so later header calls find null and do nothing.
            if (this.m_playerHeaderInfo != null)
            {
                this.m_playerHeaderInfo.release();
                this.m_playerHeaderInfo = null;
            }
            if (this.m_carrierHeaderInfo != null)
            {
                this.m_carrierHeaderInfo.release();
                this.m_carrierHeaderInfo = null;
            }
        }

        /// <summary>
        /// Returns the first follower matching type, subtype and config id exactly, or null when
        /// none match or the list is null.
        /// </summary>
        protected IPlayer findFollowWith(RoleData.RoleType type, CopyItemConfig.ItemSubType subType, int configId)
        {
            if (this.m_followPlayers != null)
            {
                int count = this.m_followPlayers.Count;
                for (int i = 0; i < count; i++)
                {
                    RoleData roleData = this.m_followPlayers[i].getRoleData();
                    if ((roleData.getType() == type) && (roleData.getSubType() == subType) && (roleData.getConfigID() == configId))
                    {
                        return this.m_followPlayers[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same as findFollowWith, but the config id must differ. With config 700 it finds a pet of
        /// a subtype while skipping the guide pet.
        /// </summary>
        protected IPlayer findFollowWithout(RoleData.RoleType type, CopyItemConfig.ItemSubType subType, int configId)
        {
            if (this.m_followPlayers != null)
            {
                int count = this.m_followPlayers.Count;
                for (int i = 0; i < count; i++)
                {
                    RoleData roleData = this.m_followPlayers[i].getRoleData();
                    if ((roleData.getType() == type) && (roleData.getSubType() == subType) && (roleData.getConfigID() != configId))
                    {
                        return this.m_followPlayers[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A refresh of the NPC followers that was put off during a landing action runs once the
        /// landing flag changes.
        /// </summary>
        public void flagLandingAction(bool value)
        {
            if (this.m_landingActionNow != value)
            {
                this.m_landingActionNow = value;
                if (this.m_refreshAfterLandingAct)
                {
                    this.refreshFollowNPCs();
                }
            }
        }

        public bool getEnableCollide()
        {
            return this.m_playerSprite.getEnableCollide();
        }

        public IPlayerFollowEventListener getFollowEventListener()
        {
            return this.m_followEventListener;
        }

        /// <summary>
        /// The guide pet is the monster follower of subtype 12 with config 700.
        /// </summary>
        public IPlayer getFollowGuidePet()
        {
            return this.findFollowWith(RoleData.RoleType.TYPE_MONSTER, (CopyItemConfig.ItemSubType) 12, 700);
        }

        /// <summary>
        /// Returns the live list, not a copy. It is null for non-players.
        /// </summary>
        public List<IPlayer> getFollows()
        {
            return this.m_followPlayers;
        }

        /// <summary>
        /// The game player is what other code drives actions and behaviours through.
        /// </summary>
        public IFightPlayer getFighter()
        {
            return this.m_gamePlayer;
        }

        public Vector3 getGroundPosition3()
        {
            return this.m_playerSprite.getGroundPosition();
        }

        public Vector3 getInitPosition3()
        {
            return this.m_playerSprite.getInitPosition();
        }

        /// <summary>
        /// The hit bounds size comes from the role config once, on first use, while the size is
        /// still zero. The centre follows the current position, raised by the hit height.
        /// </summary>
        public Bounds beBeattackBounds()
        {
            // A zero radius in config keeps size.x at 0, so the config is read again on every
            // call.
            if (this.m_beattBounds.size.x == 0f)
            {
                RoleConfigData roleConfig = this.m_roleData.getRoleConfig();
                this.fBeattackheight = roleConfig.m_beAttackScope.height;
                this.m_beattBounds = new Bounds(new Vector3(0f, 0f, 0f), new Vector3(roleConfig.m_beAttackScope.radius, this.fBeattackheight, roleConfig.m_beAttackScope.radius));
            }
            // Example: a radius of 0.5, a height of 2 and a position of (1, 0, 3) give size (0.5,
            // 2, 0.5) and centre (1, 2, 3), so the box spans y from 1 to 3.
            this.m_beattBounds.center = new Vector3(this.getPosition3().x, this.getPosition3().y + this.fBeattackheight, this.getPosition3().z);
            return this.m_beattBounds;
        }

        /// <summary>
        /// The boat getters fall back to the current sprite's values when no boat sprite exists, so
        /// callers get a usable value in every scene.
        /// </summary>
        public Vector3 getBoatHeaderOffset()
        {
            if (this.m_boatSprite != null)
            {
                return this.m_boatSprite.getHeaderOffset();
            }
            return this.getPlayerHeaderOffset();
        }

        public Vector3 getBoatPosition3()
        {
            if (this.m_boatSprite != null)
            {
                return this.m_boatSprite.getPosition();
            }
            return this.getPosition3();
        }

        public float getBoatScale()
        {
            if (this.m_boatSprite != null)
            {
                return this.m_boatSprite.getScale();
            }
            return this.getPlayerScale();
        }

        public GameObject getBoatVisualObject()
        {
            if (this.m_boatSprite != null)
            {
                return this.m_boatSprite.getVisualObject();
            }
            return this.getVisualObject();
        }

        public Vector3 getDirection()
        {
            return this.m_playerSprite.getDirection();
        }

        public float getBoatHeight()
        {
            if (this.m_boatSprite != null)
            {
                return this.m_boatSprite.getHeight();
            }
            return this.getPlayerHeight();
        }

        /// <summary>
        /// Returns the stored value without consulting the data mediator.
        /// </summary>
        public int getLandingId()
        {
            return this.m_landingId;
        }

        public int getLandingIndex()
        {
            return this.m_landingIndex;
        }

        public Vector3 getLandingPosition()
        {
            return this.m_landingPosition;
        }

        public NPCConfigData getNPCConfigData()
        {
            return this.m_pNpcConfig;
        }

        public int getOriginalGroupID()
        {
            return this.m_playerSprite.getOriginalGroupID();
        }

        public int getOriginalSubGroupID()
        {
            return this.m_playerSprite.getOriginalSubGroupID();
        }

        /// <summary>
        /// On a carrier, the role sprite's scale is returned rather than the carrier's. Before
        /// initRole has run, the value falls back to Vector3.one.
        /// </summary>
        public Vector3 getPlayerAniOriginalScale()
        {
            if (!this.isRoleStyle())
            {
                if (this.m_roleSprite != null)
                {
                    return this.m_roleSprite.getAniOriginalScale();
                }
                return Vector3.one;
            }
            return this.m_playerSprite.getAniOriginalScale();
        }

        /// <summary>
        /// Same choice as getPlayerAniOriginalScale. It falls back to Vector3.zero before initRole.
        /// </summary>
        public Vector3 getPlayerOriginalRotation()
        {
            if (!this.isRoleStyle())
            {
                if (this.m_roleSprite != null)
                {
                    return this.m_roleSprite.getOriginalRotation();
                }
                return Vector3.zero;
            }
            return this.m_playerSprite.getOriginalRotation();
        }

        public float getPlayerHeight()
        {
            return this.m_playerSprite.getHeight();
        }

        public Vector3 getPlayerHeaderOffset()
        {
            return this.m_playerSprite.getHeaderOffset();
        }

        public int getPlayerSceneMoveType()
        {
            return this.m_nSceneMoveType;
        }

        public int getPlayerSceneType()
        {
            return this.m_nSceneType;
        }

        public float getPlayerHitOffsetX()
        {
            return this.m_playerSprite.getHitOffsetX();
        }

        public float getPlayerHitOffsetY()
        {
            return this.m_playerSprite.getHitOffsetY();
        }

        public float getPlayerHitOffsetZ()
        {
            return this.m_playerSprite.getHitOffsetZ();
        }

        public float getPlayerHitRadiusX()
        {
            return this.m_playerSprite.getHitRadiusX();
        }

        public float getPlayerHitRadiusZ()
        {
            return this.m_playerSprite.getHitRadiusZ();
        }

        public RoleSpriteConfig getPlayerScript()
        {
            return this.m_playerSprite.getPlayerScript();
        }

        public float getPlayerScale()
        {
            return this.m_playerSprite.getScale();
        }

        public float getPlayerRadius()
        {
            return this.m_playerSprite.getRadius();
        }

        public Vector3 getPosition3()
        {
            return this.m_playerSprite.getPosition();
        }

        public RoleData getRoleData()
        {
            return this.m_roleData;
        }

        /// <summary>
        /// Null until initRole has run, including for every non-player.
        /// </summary>
        public IPlayerSprite getRoleSprite()
        {
            if (this.m_roleSprite != null)
            {
                return this.m_roleSprite;
            }
            return null;
        }

        /// <summary>
        /// Matches followers of any type by config id and returns a new list. It returns null when
        /// there are no followers, and ids must be non-null when there are some.
        /// </summary>
        public List<IPlayer> getTaskFollows(List<int> ids)
        {
            if ((this.m_followPlayers != null) && (this.m_followPlayers.Count > 0))
            {
                List<IPlayer> matchedFollows = new List<IPlayer>();
                int count = this.m_followPlayers.Count;
                for (int i = 0; i < count; i++)
                {
                    if (ids.Contains(this.m_followPlayers[i].getRoleData().getConfigID()))
                    {
                        matchedFollows.Add(this.m_followPlayers[i]);
                    }
                }
                return matchedFollows;
            }
            return null;
        }

        public bool getUseLayerCollide()
        {
            return this.m_playerSprite.getUseLayerCollide();
        }

        public bool getUseOriginalGroupOnHit()
        {
            return this.m_playerSprite.getUseOriginalGroupOnHit();
        }

        public GameObject getVisualObject()
        {
            return this.m_playerSprite.getVisualObject();
        }

        public void gotoPosition(Vector3 position, List<Vector3> path = null, int directions = 2, string behavior = "walk", IPlayerMoveEventListener listener = null, bool isPathMove = false, bool moveStraightly = false)
        {
            // A new MoveAction is built on every call, so the move listener stored on it belongs
            // to this move only.
            MoveAction action = new MoveAction();
            action.dest = position;
            action.directions = directions;
            action.path = path;
            action.moveStraightly = moveStraightly;
            int actionIDyBehaviorName = PlayerBehaviorDefine.getInstance().getActionIDyBehaviorName(behavior);
            // A behaviour that maps to action id 2 moves in state 2. Every other behaviour name,
            // including unknown ones, moves in state 4.
            if (actionIDyBehaviorName == 2)
            {
                action.moveState = 2;
            }
            else
            {
                action.moveState = 4;
            }
            if (listener != null)
            {
                // This object subscribes itself rather than the caller. The caller's listener
                // rides along as a user object and is called back from onActionCompleted with this
                // player and its final position.
                action.setActionEventListener(this);
                action.addUserObject(MOVE_LISTENER_KEY, listener);
            }
            if (this.m_gamePlayer != null)
            {
                // The path-move flag is set before the action starts. onActionCompleted clears it
                // when a move finishes.
                this.m_gamePlayer.flagPathMove(isPathMove);
                this.m_gamePlayer.doAction(action);
            }
        }

        /// <summary>
        /// The game player hides the sprite, then the header is hidden and followers are hidden
        /// with their AI destroyed.
        /// </summary>
        public void hide()
        {
            this.m_gamePlayer.hide();
            this.showHeader(false);
            this.hideFollows(true);
        }

        /// <summary>
        /// Hides the follower and removes it from the timer controller, so it stops updating. With
        /// deactiveAI its follow AI is destroyed as well, and showFollow must recreate it.
        /// </summary>
        protected void hideFollow(IPlayer player, bool deactiveAI = true)
        {
            if (player != null)
            {
                player.hide();
                ApplicationControllerCenter.getInstance().timerController.removePlayer(player);
                if (deactiveAI)
                {
                    ApplicationControllerCenter.getInstance().aiApplicationController().destroyCityAI(player);
                }
            }
        }

        public void hideFollows(bool deactiveAI = true)
        {
            // The flag is cleared even when there are no followers, so followers that finish
            // loading later join the chain hidden.
            this.m_followsShown = false;
            if ((this.m_followPlayers != null) && (this.m_followPlayers.Count > 0))
            {
                int count = this.m_followPlayers.Count;
                for (int i = 0; i < count; i++)
                {
                    this.hideFollow(this.m_followPlayers[i], deactiveAI);
                }
            }
        }

        /// <summary>
        /// Only hides visuals. Followers stay in the timer and keep their AI.
        /// </summary>
        public void hideFollowsVisual()
        {
            if ((this.m_followPlayers != null) && (this.m_followPlayers.Count > 0))
            {
                int count = this.m_followPlayers.Count;
                for (int i = 0; i < count; i++)
                {
                    this.m_followPlayers[i].hideVisual();
                }
            }
        }

        public void hideTalk()
        {
            if (this.m_playerHeaderInfo != null)
            {
                this.m_playerHeaderInfo.hideTalk();
            }
        }

        public void hideTriggerAreas()
        {
            // The same NPC area getter is checked twice, and only the area is hidden, not the
            // sprite.
            if (((this.m_playerSprite != null) && (null != this.m_playerSprite.getNPCArea())) && (null != this.m_playerSprite.getNPCArea()))
            {
                this.m_playerSprite.getNPCArea().hide();
            }
        }

        public void hideVisual()
        {
            // The carrier header is hidden only when a player header exists. Characters without a
            // player header never have a carrier header.
            if (this.m_playerHeaderInfo != null)
            {
                this.m_playerHeaderInfo.hide();
                if (this.m_carrierHeaderInfo != null)
                {
                    this.m_carrierHeaderInfo.hide();
                }
            }
            if (this.m_playerSprite != null)
            {
                this.m_playerSprite.hideVisual();
            }
            this.hideFollowsVisual();
        }

        /// <summary>
        /// A base id of 0 or below does nothing here. The base id is mapped through config to the
        /// follower's own config id.
        /// </summary>
        protected void initFollowLingShou(bool updateAtOnce = false)
        {
            int followLingShouBaseID = this.m_roleData.getFollowLingShouBaseID();
            if (followLingShouBaseID > 0)
            {
                LingShouConfigData data = ConfigDataManagerCenter.getInstance().getData(0xed, followLingShouBaseID) as LingShouConfigData;
                if (data != null)
                {
                    // Another player's follower is removed when the local setting forbids showing
                    // it. This goes through hideFollow and destroyPlayer directly rather than
                    // destroyFollow.
                    if ((this.m_roleData.uniqueID != GameCommonInfo.MY_UID) && !ApplicationControllerCenter.getInstance().myPlayerApplicationController().canShowFollowLingShou())
                    {
                        IPlayer player = this.findFollowWithout(RoleData.RoleType.TYPE_MONSTER, (CopyItemConfig.ItemSubType) 14, 700);
                        if (player != null)
                        {
                            this.hideFollow(player, true);
                            ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(player, false);
                            this.m_followPlayers.Remove(player);
                            if (this.m_followLingShou == player)
                            {
                                this.m_followLingShou = null;
                            }
                        }
                    }
                    else
                    {
                        int configID = data.getConfigID();
                        this.m_followLingShouActivated = true;
                        // The chain is refreshed at once only when the follower was re-added
                        // synchronously. Asynchronous creation refreshes in its callback.
                        if (this.initFollowPetWith(configID, ref this.m_followLingShou, (CopyItemConfig.ItemSubType) 14) && updateAtOnce)
                        {
                            this.updateFollowOnAsyncComplete();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Quest NPC followers are keyed by owner uid and config id, and an NPC already following
        /// is not requested again.
        /// </summary>
        protected void initFollowNPC(int configId)
        {
            // Example: owner uid 1001 with NPC config 55 gives the key "1001_55". The TYPE_NPC
            // lookup with subtype 0 stops a second request for the same NPC.
            if (this.findFollowWith(RoleData.RoleType.TYPE_NPC, 0, configId) == null)
            {
                ApplicationControllerCenter.getInstance().playerApplicationController().createPlayerWithKeyAsync(this.m_roleData.uniqueID, configId, 1, 0, StringUtils.combine(new object[] { this.m_roleData.uniqueID, "_", configId }), 1, RoleData.RoleType.TYPE_NPC, 0, new UIStatic.UIDelegate<CreatePlayerAsyncVO, IPlayer>(this.onCreateFollowNPCAsyncCompleteCallback), null);
            }
        }

        /// <summary>
        /// With forDestroy set, or when there are no quest follows, this destroys all NPC
        /// followers. The loop runs backwards so RemoveAt does not skip entries.
        /// </summary>
        protected void initFollowNPCs(bool forDestroy)
        {
            // Quest NPC followers exist only for the local player. Other players are left as they
            // are.
            if (this.m_roleData.uniqueID == GameCommonInfo.MY_UID)
            {
                int followIndex;
                int length;
                if (!forDestroy)
                {
                    if ((this.m_taskFollows == null) || (this.m_taskFollows.Count <= 0))
                    {
                        // An empty quest list turns a build into a teardown, so all NPC followers
                        // are removed.
                        forDestroy = true;
                    }
                    else
                    {
                        length = this.m_taskFollows.Count;
                        for (followIndex = 0; followIndex < length; followIndex++)
                        {
                            this.initFollowNPC(this.m_taskFollows[followIndex]);
                        }
                    }
                }
                if (forDestroy && (this.m_followPlayers.Count > 0))
                {
                    length = this.m_followPlayers.Count;
                    for (followIndex = length - 1; followIndex >= 0; followIndex--)
                    {
                        if (this.m_followPlayers[followIndex].getRoleData().getType() == RoleData.RoleType.TYPE_NPC)
                        {
                            // destroyFollow removes the follower from the timer and AI before
                            // destroying it. RemoveAt then takes it out of the chain.
                            this.destroyFollow(this.m_followPlayers[followIndex]);
                            this.m_followPlayers.RemoveAt(followIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors initFollowLingShou, but uses the pet config table, subtype 12, and config id
        /// variant 1.
        /// </summary>
        protected void initFollowPet(bool updateAtOnce = false)
        {
            int followPetBaseID = this.m_roleData.getFollowPetBaseID();
            if (followPetBaseID > 0)
            {
                NPetConfigData data = ConfigDataManagerCenter.getInstance().getData(0xc2, followPetBaseID) as NPetConfigData;
                if (data != null)
                {
                    if ((this.m_roleData.uniqueID != GameCommonInfo.MY_UID) && !ApplicationControllerCenter.getInstance().myPlayerApplicationController().canShowFollowPet())
                    {
                        IPlayer player = this.findFollowWithout(RoleData.RoleType.TYPE_MONSTER, (CopyItemConfig.ItemSubType) 12, 700);
                        if (player != null)
                        {
                            this.hideFollow(player, true);
                            ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(player, false);
                            this.m_followPlayers.Remove(player);
                            if (this.m_followPet == player)
                            {
                                this.m_followPet = null;
                            }
                        }
                    }
                    else
                    {
                        int petConfigId = data.getConfigID(1);
                        this.m_followPetActivated = true;
                        if (this.initFollowPetWith(petConfigId, ref this.m_followPet, (CopyItemConfig.ItemSubType) 12) && updateAtOnce)
                        {
                            this.updateFollowOnAsyncComplete();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This returns true only when an existing follower object was re-added to the list
        /// synchronously. Creating a new follower returns false, and the creation callback finishes
        /// the setup.
        /// </summary>
        protected bool initFollowPetWith(int configId, ref IPlayer followPlayer, CopyItemConfig.ItemSubType subType)
        {
            // A follower of this subtype already in the list, other than config 700, is only
            // re-modelled, so a pet is never duplicated.
            IPlayer player = this.findFollowWithout(RoleData.RoleType.TYPE_MONSTER, subType, 700);
            if (player != null)
            {
                player.ChangeOtherModel(configId, false, null);
                return false;
            }
            // The cached follower left by deactiveFollowPet or deactiveFollowLingShou is
            // re-modelled and re-added. This is the only path that returns true.
            if (followPlayer != null)
            {
                followPlayer.ChangeOtherModel(configId, false, null);
                this.m_followPlayers.Add(followPlayer);
                return true;
            }
            if (this.m_roleData.uniqueID == GameCommonInfo.MY_UID)
            {
                // The local player's pet is created synchronously with a fresh negative auto id,
                // and the callback runs at once. Other players' pets load asynchronously, keyed by
                // the negated owner id plus the subtype.
                player = ApplicationControllerCenter.getInstance().playerApplicationController().createPet(--GenerateAutoIDDefine.ms_autoPet, configId, 1, 1, subType);
                this.onCreatePetAsyncCompleteCallback(null, player);
            }
            else
            {
                // Example: owner uid 1001 with subtype 12 gives "-1001_12". The negated uid keeps
                // this key apart from the "uid_config" keys used for NPCs and the guide pet.
                string key = StringUtils.combine(new object[] { -this.m_roleData.uniqueID, "_", (int) subType });
                // ms_autoPet is pre-decremented, so each pet gets an id one below the previous
                // pet's.
                ApplicationControllerCenter.getInstance().playerApplicationController().createPetAsync(--GenerateAutoIDDefine.ms_autoPet, configId, this.m_roleData.uniqueID, configId, key, 1, 1, subType, new UIStatic.UIDelegate<CreatePlayerAsyncVO, IPlayer>(this.onCreatePetAsyncCompleteCallback));
            }
            return false;
        }

        /// <summary>
        /// The guide pet is created only while system 0x75 is open and no guide pet follows yet.
        /// The creation callback checks that system again.
        /// </summary>
        protected void initFollowGuidePet()
        {
            if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(0x75))
            {
                int configID = 700;
                if (this.findFollowWith(RoleData.RoleType.TYPE_MONSTER, (CopyItemConfig.ItemSubType) 12, configID) == null)
                {
                    IPlayer player;
                    if (this.m_roleData.uniqueID == GameCommonInfo.MY_UID)
                    {
                        player = ApplicationControllerCenter.getInstance().playerApplicationController().createPet(--GenerateAutoIDDefine.ms_autoPet, configID, 1, 1, (CopyItemConfig.ItemSubType) 12);
                        this.onCreatePetAsyncCompleteCallback(null, player);
                    }
                    else
                    {
                        // Other players' guide pets are keyed "uid_700". For example, uid 1001
                        // gives "1001_700".
                        ApplicationControllerCenter.getInstance().playerApplicationController().createPetAsync(--GenerateAutoIDDefine.ms_autoPet, configID, this.m_roleData.uniqueID, configID, StringUtils.combine(new object[] { this.m_roleData.uniqueID, "_", configID }), 1, 1, (CopyItemConfig.ItemSubType) 12, new UIStatic.UIDelegate<CreatePlayerAsyncVO, IPlayer>(this.onCreatePetAsyncCompleteCallback));
                    }
                }
            }
        }

        /// <summary>
        /// Headers are shown for players, for NPCs with a subtype or NPC id, and for subtype-0
        /// monsters. Dummies get a header unless their subtype is 8.
        /// </summary>
        private void initHeader()
        {
            // Editor builds get no header at all.
            if (!GameCommonInfo.bGameEditor)
            {
                if (this.m_roleData.getType() != RoleData.RoleType.TYPE_DUMMY)
                {
                    bool needsHeader = this.m_roleData.getType() == RoleData.RoleType.TYPE_PLAYER;
                    if (!needsHeader)
                    {
                        // Example: an NPC with subtype 0 gets a header only if its sprite reports
                        // an NPC id above 0.
                        needsHeader = (this.m_roleData.getType() == RoleData.RoleType.TYPE_NPC) && ((this.m_roleData.getSubType() != ((CopyItemConfig.ItemSubType) 0)) || (this.m_playerSprite.getNPCId() > 0));
                    }
                    if (!needsHeader)
                    {
                        needsHeader = (this.m_roleData.getType() == RoleData.RoleType.TYPE_MONSTER) && (this.m_roleData.getSubType() == ((CopyItemConfig.ItemSubType) 0));
                    }
                    if (needsHeader)
                    {
                        this.m_playerHeaderInfo = new SPlayerHeaderInfo();
                        this.m_playerHeaderInfo.setupHeader(this, false);
                        // Registering the header lets the game player update it as the character
                        // moves and changes.
                        this.m_gamePlayer.setHeaderInfo(this.m_playerHeaderInfo);
                    }
                }
                else if (this.m_roleData.getSubType() != ((CopyItemConfig.ItemSubType) 8))
                {
                    this.m_playerHeaderInfo = new SPlayerHeaderInfo();
                    this.m_playerHeaderInfo.setupHeader(this, false);
                    this.m_gamePlayer.setHeaderInfo(this.m_playerHeaderInfo);
                }
            }
        }

        /// <summary>
        /// nRealModel above 0 overrides the scene model. reInitialize passes 0, so it always
        /// reloads the scene model.
        /// </summary>
        private void initModel(int nRealModel = 0)
        {
            this.m_bDisposed = false;
            int realModelID = nRealModel;
            if (realModelID <= 0)
            {
                realModelID = this.m_roleData.getRealModelIDByScene();
            }
            this.m_playerSprite.SetModel(realModelID, this.m_isInCity, this.m_roleData.getConfigID());
            this.m_playerSprite.setScriptUID(this.m_roleData.uniqueID);
        }

        /// <summary>
        /// When the current sprite already shows the scene's role model, the role sprite is the
        /// same object, so activating a carrier never builds a duplicate of it.
        /// </summary>
        protected void initRole()
        {
            if (this.m_roleSprite == null)
            {
                // The current sprite already shows the scene's role model, so it becomes the role
                // sprite and its model is set again.
                if (this.m_playerSprite.getModel() == this.m_roleData.getRealModelIDByScene())
                {
                    // These flags record whether a carrier model was queued before the scene
                    // switch. Any queued change is then discarded, and only the weapon is
                    // re-applied below.
                    this.m_roleSprite = this.m_playerSprite;
                    this.m_roleSprite.SetModel(this.m_roleData.getRealModelIDByScene(), this.m_isInCity, 0);
                }
                else
                {
                    // A separate role sprite copies the uid, groups, click setting, distance rule
                    // and custom shader from the character, so it behaves like the sprite it
                    // stands in for.
                    this.m_roleSprite = new SPlayerSprite();
                    this.m_roleSprite.SetModel(this.m_roleData.getRealModelIDByScene(), this.m_isInCity, 0);
                    this.m_roleSprite.setScriptUID(this.m_roleData.uniqueID);
                    this.m_roleSprite.setScriptGroupId(this.m_roleData.groupID);
                    this.m_roleSprite.setScriptSubGroupId(this.m_roleData.subGroupID);
                    this.m_roleSprite.setEnableMouseClick(this.m_enableMouseClick);
                    if (this.m_roleData.uniqueID == GameCommonInfo.MY_UID)
                    {
                        this.m_roleSprite.setIgnoreDistance(true);
                    }
                    if (this.m_playerSprite.getCustomShader() != null)
                    {
                        this.m_roleSprite.setCustomShader(this.m_playerSprite.getCustomShader());
                    }
                }
            }
        }

        /// <summary>
        /// When the current sprite already shows the carrier model, that sprite is reused as the
        /// carrier and any separate carrier sprite is released. Otherwise a carrier sprite is
        /// created once and later only re-modelled.
        /// </summary>
        protected void initCarrier(ref SPlayerSprite carrierSprite, int carrierType, bool ignoreFreeTurn)
        {
            int carrierModel = 0;
            // Without a model for this carrier type in the role data, the carrier sprite is left
            // untouched.
            if (this.m_roleData.getCarrierModel(carrierType, ref carrierModel))
            {
                if (this.m_playerSprite.getModel() == carrierModel)
                {
                    if (((carrierSprite != null) && (carrierSprite != this.m_playerSprite)) && (carrierSprite != this.m_playerSprite))
                    {
                        carrierSprite.release(false);
                        carrierSprite = null;
                    }
                    // The current sprite already shows the carrier model, so it becomes the
                    // carrier. activeCarrier's initRole then builds a separate role sprite,
                    // because the models differ.
                    carrierSprite = this.m_playerSprite;
                    carrierSprite.setEnableMouseClick(this.m_enableMouseClick);
                    carrierSprite.setCarrierSize(this.m_roleData.getCarrierSize(carrierType));
                    carrierSprite.setCarrierOffset(this.m_roleData.getCarrierOffset(carrierType));
                    // Behaviour 1 is started with restart true, so a carrier always begins in the
                    // same state when it is set up.
                    carrierSprite.doBehavior(1, null, true, 1, false, 0f, false, false);
                    if (this.m_enableMouseClick)
                    {
                        carrierSprite.activeClickAgent();
                    }
                }
                else
                {
                    if (carrierSprite == null)
                    {
                        carrierSprite = new SPlayerSprite();
                        // Carrier models are always loaded with the in-city flag true, whatever
                        // the scene.
                        carrierSprite.SetModel(carrierModel, true, 0);
                        carrierSprite.setScriptUID(this.m_roleData.uniqueID);
                        carrierSprite.setScriptGroupId(this.m_roleData.groupID);
                        carrierSprite.setScriptSubGroupId(this.m_roleData.subGroupID);
                        carrierSprite.setIgnoreFreeTurn(ignoreFreeTurn);
                        carrierSprite.setEnableMouseClick(this.m_enableMouseClick);
                        carrierSprite.setCarrierSize(this.m_roleData.getCarrierSize(carrierType));
                        carrierSprite.setCarrierOffset(this.m_roleData.getCarrierOffset(carrierType));
                        carrierSprite.doBehavior(1, null, true, 1, false, 0f, false, false);
                        if (this.m_enableMouseClick)
                        {
                            carrierSprite.activeClickAgent();
                        }
                        if (this.m_roleData.uniqueID == GameCommonInfo.MY_UID)
                        {
                            carrierSprite.setIgnoreDistance(true);
                        }
                    }
                    else
                    {
                        // An existing carrier is only re-modelled. Its uid, groups and click
                        // settings stay as they were first set.
                        carrierSprite.changeOtherModel(carrierModel, false);
                    }
                    if (this.m_playerSprite.getCustomShader() != null)
                    {
                        carrierSprite.setCustomShader(this.m_playerSprite.getCustomShader());
                    }
                }
            }
        }

        /// <summary>
        /// Without a game player, as for decorators, the character counts as a dummy.
        /// </summary>
        public bool isDummy()
        {
            if (this.m_gamePlayer != null)
            {
                return this.m_gamePlayer.isDummy();
            }
            return true;
        }

        public bool isHideInVisual()
        {
            if (this.m_playerSprite != null)
            {
                return this.m_playerSprite.isHideInVisual();
            }
            return false;
        }

        /// <summary>
        /// Only players are checked. The result is the enabled state of a PlayerAttackAI component
        /// on the current visual, or false when there is none.
        /// </summary>
        public bool isHostAIEnable()
        {
            if (this.m_gamePlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
            {
                PlayerAttackAI attackAI = this.getVisualObject().GetComponent<PlayerAttackAI>();
                if (attackAI != null)
                {
                    return attackAI.enabled;
                }
            }
            return false;
        }

        /// <summary>
        /// The negation of m_isInCity, so it follows setSceneType, setInCity and setInCopy.
        /// </summary>
        public bool isInCopy()
        {
            return !this.m_isInCity;
        }

        public bool isMainPlayer()
        {
            return this.m_gamePlayer.isMainPlayer();
        }

        /// <summary>
        /// This returns false only for a player in scene type 3, or in scene type 4 while riding a
        /// carrier, not landed, or owning a car. Every non-player is always role style.
        /// </summary>
        public bool isRoleStyle()
        {
            // Example: sea scene type 4 with a landing move type and the boat current returns
            // false, so ChangeModel queues. Once the role sprite is current, the landing id is
            // non-zero and the role has no car, it returns true.
            if (this.m_roleData.getType() != RoleData.RoleType.TYPE_PLAYER)
            {
                return true;
            }
            if (this.m_nSceneType != 3)
            {
                if (this.m_nSceneType == 4)
                {
                    if (SeaBagConfigData.IsLandingType(this.m_nSceneMoveType))
                    {
                        if ((this.m_roleSprite != null) && (this.m_playerSprite != this.m_roleSprite))
                        {
                            return false;
                        }
                        // A landing id of 0 means the character has not come ashore, so it still
                        // counts as on its carrier.
                        if (this.m_landingId == 0)
                        {
                            return false;
                        }
                    }
                    if (this.m_roleData.hasCar())
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        public void notifySectionChange()
        {
            this.m_gamePlayer.notifySectionChange();
        }

        public void onActionCompleted(IFightPlayer player, IFightAction action = null)
        {
            BaseFightAction action2 = (BaseFightAction) action;
            // The listener is detached first, so this action cannot call back into this object
            // again.
            action2.setActionEventListener(null);
            if (action is MoveAction)
            {
                IPlayerMoveEventListener userObject = (action as MoveAction).getUserObject(MOVE_LISTENER_KEY) as IPlayerMoveEventListener;
                if (userObject != null)
                {
                    userObject.onMoveCompleted(this, this.getPosition3());
                    (action as MoveAction).addUserObject(MOVE_LISTENER_KEY, null);
                }
                // Clearing the path-move flag here pairs with flagPathMove(isPathMove) in
                // gotoPosition. A move that never completes leaves the flag set.
                this.m_callPartnerIsMoving = false;
                if (this.m_gamePlayer != null)
                {
                    this.m_gamePlayer.flagPathMove(false);
                }
            }
            else if (action is AttackAction)
            {
                // Attack actions only clear the partner flag. Other action types do nothing here.
                this.m_callPartnerDoingAction = false;
            }
        }

        /// <summary>
        /// Sets up a newly created quest NPC follower. It joins this player's group, loses click
        /// and collision, gets this fighter as its owner, and is appended before the chain
        /// refreshes.
        /// </summary>
        protected void onCreateFollowNPCAsyncCompleteCallback(CreatePlayerAsyncVO vo, IPlayer oldFollow)
        {
            if (oldFollow != null)
            {
                oldFollow.getRoleData().groupID = this.m_roleData.groupID;
                oldFollow.getRoleData().subGroupID = this.m_roleData.subGroupID;
                oldFollow.getRoleData().setOwnerId(this.m_roleData.uniqueID);
                oldFollow.setEnableMouseClick(false);
                oldFollow.setEnableCollide(false);
                oldFollow.getFighter().setOwnerFightPlayer(this.getFighter());
                if (this.m_roleData.uniqueID == GameCommonInfo.MY_UID)
                {
                    oldFollow.setIgnoreDistance(true);
                }
                this.m_followPlayers.Add(oldFollow);
                this.updateFollowOnAsyncComplete();
            }
        }

        /// <summary>
        /// This callback also serves synchronous creation, where vo is null. The follower is kept
        /// only if it still matches the current pet or follower config and is still activated.
        /// Otherwise it is added and then removed at once.
        /// </summary>
        protected void onCreatePetAsyncCompleteCallback(CreatePlayerAsyncVO vo, IPlayer oldFollow)
        {
            // A null result leaves the chain untouched.
            if (oldFollow != null)
            {
                int configID = oldFollow.getRoleData().getConfigID();
                // The guide pet (config 700) is destroyed if its system closed while it was
                // loading.
                if ((configID == 700) && !ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(0x75))
                {
                    ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(oldFollow, false);
                }
                else
                {
                    oldFollow.getRoleData().groupID = this.m_roleData.groupID;
                    oldFollow.getRoleData().subGroupID = this.m_roleData.subGroupID;
                    oldFollow.getRoleData().setOwnerId(this.m_roleData.uniqueID);
                    oldFollow.setEnableMouseClick(false);
                    oldFollow.setEnableCollide(false);
                    oldFollow.getFighter().setOwnerFightPlayer(this.getFighter());
                    if (this.m_roleData.uniqueID == GameCommonInfo.MY_UID)
                    {
                        oldFollow.setIgnoreDistance(true);
                    }
                    this.m_followPlayers.Add(oldFollow);
                    if (configID != 700)
                    {
                        NPetConfigData petConfig;
                        LingShouConfigData lingShouConfig;
                        // Subtype 14 fills the second-follower slot and anything else fills the
                        // pet slot. The slot reference is set before the checks, so a rejected
                        // follower stays cached for reuse.
                        if (oldFollow.getRoleData().getSubType() == ((CopyItemConfig.ItemSubType) 14))
                        {
                            this.m_followLingShou = oldFollow;
                            int followLingShouBaseID = this.m_roleData.getFollowLingShouBaseID();
                            if (followLingShouBaseID <= 0)
                            {
                                this.deactiveFollowLingShou();
                            }
                            else
                            {
                                lingShouConfig = ConfigDataManagerCenter.getInstance().getData(0xed, followLingShouBaseID) as LingShouConfigData;
                                if ((lingShouConfig == null) || (lingShouConfig.getConfigID() != configID))
                                {
                                    this.deactiveFollowLingShou();
                                }
                                else if (!this.m_followLingShouActivated)
                                {
                                    this.deactiveFollowLingShou();
                                }
                            }
                        }
                        else
                        {
                            this.m_followPet = oldFollow;
                            int followPetBaseID = this.m_roleData.getFollowPetBaseID();
                            if (followPetBaseID <= 0)
                            {
                                this.deactiveFollowPet();
                            }
                            else
                            {
                                petConfig = ConfigDataManagerCenter.getInstance().getData(0xc2, followPetBaseID) as NPetConfigData;
                                // Example: the pet config changes from A to B while A loads. A
                                // then mismatches and is removed and hidden. A later
                                // initFollowPetWith re-adds the cached A re-modelled as B.
                                if ((petConfig == null) || (petConfig.getConfigID(1) != configID))
                                {
                                    this.deactiveFollowPet();
                                }
                                else if (!this.m_followPetActivated)
                                {
                                    this.deactiveFollowPet();
                                }
                            }
                        }
                    }
                    // Runs for every kept or rejected follower, so the chain is re-sorted and its
                    // visibility settled once more.
                    this.updateFollowOnAsyncComplete();
                }
            }
        }

        /// <summary>
        /// The behaviour and position events are forwarded with this player as the source. Each is
        /// dropped while the matching outer listener is null.
        /// </summary>
        public void onFightPlayerDoBehaviorEnd(IFightPlayer fightPlayer, DoBehaviorParams behaviorParam)
        {
            if (this.m_doBehaviorEventListener != null)
            {
                this.m_doBehaviorEventListener.onPlayerDoBehaviorEnd(this, behaviorParam);
            }
        }

        public void onFightPlayerDoBehaviorStart(IFightPlayer fightPlayer, DoBehaviorParams behaviorParam)
        {
            if (this.m_doBehaviorEventListener != null)
            {
                this.m_doBehaviorEventListener.onPlayerDoBehaviorStart(this, behaviorParam);
            }
        }

        public void onFightPlayerPositionChanged(IFightPlayer fightPlayer, Vector3 position, Vector3 offset)
        {
            if (this.m_followEventListener != null)
            {
                this.m_followEventListener.onPlayerPositionChanged(this, position, offset);
            }
        }

        public void onFightPlayerPositionChangedDirectly(IFightPlayer fightPlayer, Vector3 position)
        {
            if (this.m_followEventListener != null)
            {
                this.m_followEventListener.onPlayerPositionChangedDirectly(this, position);
            }
        }

        public void onFightPlayerShowTimeComplete(IFightPlayer fightPlayer)
        {
            // The header is shown before the listener runs, so the listener sees the finished
            // state.
            this.showHeader(true);
            if (this.m_showTimeEventListener != null)
            {
                this.m_showTimeEventListener.onPlayerShowTimeComplete(this);
            }
        }

        /// <summary>
        /// At sea, followers stay hidden until the character has landed.
        /// </summary>
        protected bool needHideOnStart(int sceneType)
        {
            return ((sceneType == 4) && (this.getLandingId() == 0));
        }

        /// <summary>
        /// Only subtype 0 shows HP. updateHeadHPInfo and setInCopy both check this.
        /// </summary>
        public bool needShowHP()
        {
            return (this.m_roleData.getSubType() == ((CopyItemConfig.ItemSubType) 0));
        }

        /// <summary>
        /// Players, story players and NPCs always show a name. Other types show one only with
        /// subtype 4.
        /// </summary>
        public bool needShowName()
        {
            return ((((this.m_roleData.getType() == RoleData.RoleType.TYPE_PLAYER) || (this.m_roleData.getType() == RoleData.RoleType.TYPE_STORY_PLAYER)) || (this.m_roleData.getType() == RoleData.RoleType.TYPE_NPC)) || (this.m_roleData.getSubType() == ((CopyItemConfig.ItemSubType) 4)));
        }

        public void playBehavior(int behavior, bool restart = false)
        {
            // Plays directly on the current sprite and bypasses the game player's behaviour
            // handling.
            this.m_playerSprite.doBehavior(behavior, null, restart, 1, false, 0f, false, false);
        }

        public void playBehaviorConfig(int configID, bool forced = false)
        {
            this.m_gamePlayer.doBehaviorConfig(configID, forced);
        }

        public void playBehaviors(List<BehaviorVO> behaviors)
        {
            this.m_gamePlayer.doBehaviors(behaviors);
        }

        /// <summary>
        /// The reuse position is reset before the game player reinitialises. The model and header
        /// are then rebuilt, and initModel clears m_bDisposed.
        /// </summary>
        public void reInitialize()
        {
            this.m_playerSprite.resetReusePosition();
            this.m_gamePlayer.reInitialize();
            this.initModel(0);
            this.initHeader();
        }

        protected void refreshFollowNPCs()
        {
            // The deferred-refresh flag is cleared first, so a refresh queued during landing runs
            // at most once.
            this.m_refreshAfterLandingAct = false;
            if (this.m_roleData.uniqueID == GameCommonInfo.MY_UID)
            {
                if (this.canShowNPCFollows(this.m_nSceneType))
                {
                    this.initFollowNPCs(false);
                    this.sortFollows();
                    if (this.needHideOnStart(this.m_nSceneType))
                    {
                        this.hideFollows(true);
                    }
                    else
                    {
                        this.showFollows(true, true);
                    }
                }
                else
                {
                    // Scenes that forbid NPC followers tear all of them down.
                    this.initFollowNPCs(true);
                }
            }
        }

        /// <summary>
        /// Unlike finalize, this keeps the sprite for reuse and only detaches the headers.
        /// </summary>
        public void releaseResource()
        {
            if (this.m_playerSprite != null)
            {
                this.m_playerSprite.clearForReuse();
            }
            if (this.m_playerHeaderInfo != null)
            {
                this.m_playerHeaderInfo.release();
                this.m_playerHeaderInfo = null;
            }
            if (this.m_carrierHeaderInfo != null)
            {
                this.m_carrierHeaderInfo.release();
                this.m_carrierHeaderInfo = null;
            }
            if (this.m_gamePlayer != null)
            {
                this.m_gamePlayer.setHeaderInfo(null);
                this.m_gamePlayer.setBoatHeaderInfo(null);
            }
        }

        /// <summary>
        /// Removes the first occurrence of each id, and absent ids are ignored. With refreshNow
        /// false, the followers stay as they are until the next refresh.
        /// </summary>
        public void removeTaskFollows(List<int> list, bool refreshNow = true)
        {
            if ((this.m_taskFollows != null) && ((list != null) && (list.Count > 0)))
            {
                int index = -1;
                int count = list.Count;
                for (int i = 0; i < count; i++)
                {
                    index = this.m_taskFollows.IndexOf(list[i]);
                    if (index != -1)
                    {
                        this.m_taskFollows.RemoveAt(index);
                    }
                }
                if (refreshNow)
                {
                    // Refreshing during a landing would reshuffle the followers the landing
                    // actions point to, so the refresh is put off until flagLandingAction.
                    if (this.m_landingActionNow)
                    {
                        this.m_refreshAfterLandingAct = true;
                    }
                    else
                    {
                        this.refreshFollowNPCs();
                    }
                }
            }
        }

        /// <summary>
        /// The chain order matters, because showFollows makes each follower trail the one before
        /// it, and the first one trails this player.
        /// </summary>
        protected void sortFollows()
        {
            // Sorts in place. Zero or one follower needs no order.
            if (this.m_followPlayers.Count > 1)
            {
                this.m_followPlayers.Sort(new Comparison<IPlayer>(this.compareFollow));
            }
        }

        /// <summary>
        /// The boat ignores free turn and does not rotate freely. The car is the only carrier with
        /// free rotation.
        /// </summary>
        protected bool activeBoat()
        {
            return (!GameCommonInfo.bGameEditor && this.activeCarrier(2, ref this.m_boatSprite, true, false, GameCommonInfo.BOAT_HEADER_SCALE));
        }

        /// <summary>
        /// This puts the character on a carrier. It returns false, and changes nothing, in the
        /// editor or when the role data has no carrier of this type. Callers then deactivate that
        /// carrier instead.
        /// </summary>
        protected bool activeCarrier(int carrierType, ref SPlayerSprite carrierSprite, bool ignoreFreeTurn, bool freeRotate, float headerScale)
        {
            if (GameCommonInfo.bGameEditor)
            {
                return false;
            }
            // A false return leaves m_playerSprite, the headers and the position untouched.
            if (!this.m_roleData.hasCarrier(carrierType))
            {
                return false;
            }
            // initCarrier runs before initRole, because it may claim the current sprite as the
            // carrier. initRole then sees a model mismatch and creates a separate role sprite.
            this.initCarrier(ref carrierSprite, carrierType, ignoreFreeTurn);
            if (this.m_roleSprite == null)
            {
                this.initRole();
            }
            this.m_playerSprite = carrierSprite;
            this.m_playerSprite.setFreeRotate(freeRotate);
            this.m_playerSprite.show();
            this.m_playerSprite.showVisual();
            // The game player is repointed before the position is set, so setPosition3Directly
            // below moves the carrier.
            this.m_gamePlayer.setPlayerSprite(this.m_playerSprite);
            if (this.m_playerHeaderInfo != null)
            {
                this.m_playerHeaderInfo.setScale(headerScale);
            }
            // m_roleSprite must be set here. initRole above guarantees it, and the carrier takes
            // over the role's current position before the role is hidden.
            this.setPosition3Directly(this.m_roleSprite.getPosition(), 0, true);
            this.m_roleSprite.hide();
            return true;
        }

        protected bool activeAirship()
        {
            return (!GameCommonInfo.bGameEditor && this.activeCarrier(4, ref this.m_airshipSprite, true, false, GameCommonInfo.AIRSHIP_HEADER_SCALE));
        }

        protected bool activeCar()
        {
            return (!GameCommonInfo.bGameEditor && this.activeCarrier(3, ref this.m_carSprite, true, true, GameCommonInfo.CAR_HEADER_SCALE));
        }

        protected void deactiveAirship(bool clearLanding = false)
        {
            if (!GameCommonInfo.bGameEditor)
            {
                this.deactiveCarrier(4, ref this.m_airshipSprite, clearLanding);
            }
        }

        /// <summary>
        /// Resets the sprite and clears the partner and parkour flags. The sync controller, which
        /// only players have, is reset as well.
        /// </summary>
        public void reset()
        {
            this.m_playerSprite.reset();
            this.m_callPartnerDoingAction = false;
            this.m_callPartnerIsMoving = false;
            this.m_isInParkour = false;
            if (this.m_syncController != null)
            {
                this.m_syncController.reset();
            }
        }

        /// <summary>
        /// Drives the game player each frame. There is nothing to update without one.
        /// </summary>
        public void update(float deltaTime)
        {
            if (this.m_gamePlayer != null)
            {
                this.m_gamePlayer.update(deltaTime);
            }
        }

        /// <summary>
        /// Status 1 shows the battle status and any other value hides it.
        /// </summary>
        public void updateBattleStatus(int status)
        {
            if (this.m_playerHeaderInfo != null)
            {
                if (status == 1)
                {
                    this.m_playerHeaderInfo.showBattleStatus();
                }
                else
                {
                    this.m_playerHeaderInfo.hideBattleStatus();
                }
            }
        }

        protected void updateFollowOnAsyncComplete()
        {
            if (this.canShowFollows(this.m_nSceneType))
            {
                // Followers are re-shown only if they were shown already and the owner is in role
                // style. On a carrier they stay hidden.
                bool keepHidden = !this.m_followsShown || !this.isRoleStyle();
                this.sortFollows();
                if (keepHidden)
                {
                    this.hideFollows(true);
                }
                else
                {
                    this.showFollows(true, true);
                }
                // When the owner's visual is hidden, followers that were just shown are hidden
                // visually too, so they do not appear alone.
                if (this.isHideInVisual())
                {
                    this.hideFollowsVisual();
                }
            }
            else
            {
                this.hideFollows(true);
            }
        }

        /// <summary>
        /// A base id of 0 or below, or another player's follower that the local setting forbids,
        /// deactivates it. Otherwise activeFollowLingShou runs.
        /// </summary>
        public void updateFollowLingShou()
        {
            int followLingShouBaseID = this.m_roleData.getFollowLingShouBaseID();
            if (followLingShouBaseID > 0)
            {
                if ((this.m_roleData.uniqueID != GameCommonInfo.MY_UID) && !ApplicationControllerCenter.getInstance().myPlayerApplicationController().canShowFollowLingShou())
                {
                    this.deactiveFollowLingShou();
                }
                else
                {
                    this.activeFollowLingShou();
                }
            }
            else
            {
                this.deactiveFollowLingShou();
            }
        }

        /// <summary>
        /// Same rules as updateFollowLingShou, applied to the pet.
        /// </summary>
        public void updateFollowPet()
        {
            int followPetBaseID = this.m_roleData.getFollowPetBaseID();
            if (followPetBaseID > 0)
            {
                if ((this.m_roleData.uniqueID != GameCommonInfo.MY_UID) && !ApplicationControllerCenter.getInstance().myPlayerApplicationController().canShowFollowPet())
                {
                    this.deactiveFollowPet();
                }
                else
                {
                    this.activeFollowPet();
                }
            }
            else
            {
                this.deactiveFollowPet();
            }
        }

        /// <summary>
        /// Only scene types 1, 4 and 2 change the header layout. Any other type leaves it as it is.
        /// </summary>
        public void updateHeaderStructure()
        {
            if (this.m_playerHeaderInfo != null)
            {
                if (this.m_nSceneType == 1)
                {
                    this.m_playerHeaderInfo.setInCity();
                }
                else if (this.m_nSceneType == 4)
                {
                    this.m_playerHeaderInfo.setInSea();
                    if (this.m_carrierHeaderInfo != null)
                    {
                        this.m_carrierHeaderInfo.setInSea();
                    }
                }
                else if (this.m_nSceneType == 2)
                {
                    this.m_playerHeaderInfo.setInCopy();
                }
            }
        }

        /// <summary>
        /// The carrier header is updated only when a player header exists. The other updateHead
        /// methods follow the same rule.
        /// </summary>
        public void updateHeadGangInfo()
        {
            if (this.m_playerHeaderInfo != null)
            {
                this.m_playerHeaderInfo.updateHeaderGangInfo();
                if (this.m_carrierHeaderInfo != null)
                {
                    this.m_carrierHeaderInfo.updateHeaderGangInfo();
                }
            }
        }

        public void updateHeadHPInfo()
        {
            if ((this.m_playerHeaderInfo != null) && this.needShowHP())
            {
                this.m_playerHeaderInfo.updateHeaderHP();
            }
        }

        public void updateHeadStateInfo()
        {
            if (this.m_playerHeaderInfo != null)
            {
                this.m_playerHeaderInfo.updateHeaderStateInfo();
                if (this.m_carrierHeaderInfo != null)
                {
                    this.m_carrierHeaderInfo.updateHeaderStateInfo();
                }
            }
        }

        public void updateHeadTitleInfo()
        {
            if (this.m_playerHeaderInfo != null)
            {
                this.m_playerHeaderInfo.updateHeaderTitleInfo();
                if (this.m_carrierHeaderInfo != null)
                {
                    this.m_carrierHeaderInfo.updateHeaderTitleInfo();
                }
            }
        }

        protected void showFollow(IPlayer player, IPlayer target, bool activeAI = true, bool resetState = true)
        {
            if (player != null)
            {
                // In story mode, followers are set up but not made visible or timed.
                if (!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.STORY_MODE))
                {
                    player.show();
                    ApplicationControllerCenter.getInstance().timerController.addPlayer(player);
                }
                if (resetState)
                {
                    // Behaviour 1 restarts the follower, which is then turned right and given the
                    // owner's scene, city or copy mode, and scale.
                    player.getFighter().doBehavior(1);
                    player.turnRight();
                    player.getRoleData().setCurrentScene(this.m_roleData.getCurrentScene());
                    if (this.m_isInCity)
                    {
                        player.setInCity();
                    }
                    else
                    {
                        player.setInCopy();
                    }
                    player.setPlayerScale(this.getPlayerScale());
                }
                if (activeAI)
                {
                    // A new follow AI is created and aimed at the target. This makes showFollows
                    // produce the chain order set by sortFollows.
                    CityFollowAI ai = ApplicationControllerCenter.getInstance().aiApplicationController().createCityAI(player, true) as CityFollowAI;
                    if (ai != null)
                    {
                        ai.reset();
                        ai.setTargetPlayer(target, true);
                    }
                }
            }
        }

        public void showFollows(bool activeAI = true, bool resetStates = true)
        {
            // The flag is set even with no followers, so ones that load later join the chain
            // visibly.
            this.m_followsShown = true;
            if ((this.m_followPlayers != null) && (this.m_followPlayers.Count > 0))
            {
                int count = this.m_followPlayers.Count;
                for (int i = 0; i < count; i++)
                {
                    if (i == 0)
                    {
                        this.showFollow(this.m_followPlayers[i], this, activeAI, resetStates);
                    }
                    else
                    {
                        this.showFollow(this.m_followPlayers[i], this.m_followPlayers[i - 1], activeAI, resetStates);
                    }
                }
            }
        }

        public void showFollowsVisual()
        {
            if ((this.m_followPlayers != null) && (this.m_followPlayers.Count > 0))
            {
                int count = this.m_followPlayers.Count;
                for (int i = 0; i < count; i++)
                {
                    this.m_followPlayers[i].showVisual();
                }
            }
        }

        public void showHeader(bool show)
        {
            if (this.m_playerHeaderInfo != null)
            {
                if (show)
                {
                    this.m_playerHeaderInfo.show();
                    // The carrier header shows only when landed, since the boat is then left
                    // behind with its own header.
                    if ((this.m_carrierHeaderInfo != null) && (this.m_landingId != 0))
                    {
                        this.m_carrierHeaderInfo.show();
                        this.m_carrierHeaderInfo.update(true);
                    }
                }
                else
                {
                    this.m_playerHeaderInfo.hide();
                    if (this.m_carrierHeaderInfo != null)
                    {
                        this.m_carrierHeaderInfo.hide();
                    }
                }
            }
        }

        /// <summary>
        /// Like showHeader, but it also refreshes the player header's content when showing.
        /// </summary>
        public void showHeaderInfo(bool value)
        {
            if (this.m_playerHeaderInfo != null)
            {
                if (value)
                {
                    this.m_playerHeaderInfo.show();
                    this.m_playerHeaderInfo.update(true);
                    if ((this.m_carrierHeaderInfo != null) && (this.m_landingId != 0))
                    {
                        this.m_carrierHeaderInfo.show();
                        this.m_carrierHeaderInfo.update(true);
                    }
                }
                else
                {
                    this.m_playerHeaderInfo.hide();
                    if (this.m_carrierHeaderInfo != null)
                    {
                        this.m_carrierHeaderInfo.hide();
                    }
                }
            }
        }

        public void showTalk(string content)
        {
            if (this.m_playerHeaderInfo != null)
            {
                this.m_playerHeaderInfo.showTalk(content);
            }
        }

        /// <summary>
        /// This object stands in as the game player's listener. onFightPlayerShowTimeComplete then
        /// shows the header and calls the stored outer listener.
        /// </summary>
        public void showTime(IPlayerShowTimeEventListener listener)
        {
            this.m_showTimeEventListener = listener;
            this.m_gamePlayer.showTime(this);
        }

        public void showTimeReady()
        {
            this.m_gamePlayer.showTimeReady();
        }

        public void showTimeWith(ShowTimeActionScript script, IPlayerShowTimeEventListener listener, bool skip = false)
        {
            this.m_showTimeEventListener = listener;
            this.m_gamePlayer.showTimeWith(script, this, skip);
        }

        public void show()
        {
            this.m_gamePlayer.show();
            this.showHeader(true);
        }

        /// <summary>
        /// Same as show(), but the header follows needShowHeader.
        /// </summary>
        public void show(bool needShowHeader)
        {
            this.m_gamePlayer.show();
            this.showHeader(needShowHeader);
        }

        public void showTriggerAreas()
        {
            if (((this.m_playerSprite != null) && (null != this.m_playerSprite.getNPCArea())) && (null != this.m_playerSprite.getNPCArea()))
            {
                this.m_playerSprite.getNPCArea().show();
            }
        }

        /// <summary>
        /// Mirrors hideVisual, except the carrier header returns only when landed.
        /// </summary>
        public void showVisual()
        {
            if (this.m_playerHeaderInfo != null)
            {
                this.m_playerHeaderInfo.show();
                if ((this.m_carrierHeaderInfo != null) && (this.m_landingId != 0))
                {
                    this.m_carrierHeaderInfo.show();
                    this.m_carrierHeaderInfo.update(true);
                }
            }
            if (this.m_playerSprite != null)
            {
                this.m_playerSprite.showVisual();
            }
            this.showFollowsVisual();
        }

        /// <summary>
        /// The game player is reset after the flag changes, so the new dummy state takes effect.
        /// </summary>
        public void asDummy(bool dummy = true)
        {
            if (this.m_gamePlayer != null)
            {
                this.m_gamePlayer.setAsDummy(dummy);
                this.m_gamePlayer.reset();
            }
        }

        /// <summary>
        /// The turn methods act on the current sprite, so on a carrier they turn the carrier.
        /// </summary>
        public void turnDirection(Vector3 direction)
        {
            this.m_playerSprite.turnDirection(direction);
        }

        public void turnDown()
        {
            this.m_playerSprite.turnDown();
        }

        public void turnLeft()
        {
            this.m_playerSprite.turnLeft();
        }

        public void turnRealDirection(Vector3 direction)
        {
            this.m_playerSprite.turnRealDirection(direction);
        }

        public void tryTurnRealDirection(Vector3 direction)
        {
            this.m_playerSprite.tryTurnRealDirection(direction);
        }

        /// <summary>
        /// A y rotation of 0 faces right. Otherwise the direction is the right axis rotated by that
        /// many degrees about up, for example 90 degrees gives (0,0,-1).
        /// </summary>
        public void turnRealDirectionByRotation(Vector3 rotation)
        {
            if (rotation.y == 0f)
            {
                this.turnRight();
            }
            else
            {
                Vector3 right = Vector3.zero;
                right = Quaternion.AngleAxis(rotation.y, Vector3.up) * Vector3.right;
                this.turnRealDirection(right);
            }
        }

        public void turnRight()
        {
            this.m_playerSprite.turnRight();
        }

        public void turnUp()
        {
            this.m_playerSprite.turnUp();
        }

        public void setInitPosition3(Vector3 position, bool keepOnGround = false, bool syncToServer = false)
        {
            this.m_gamePlayer.setInitPosition(position, keepOnGround, syncToServer);
        }

        public void setPosition3(Vector3 position)
        {
            this.m_gamePlayer.setPosition(position);
        }

        /// <summary>
        /// By default the new position is synced to the server. The carrier swaps rely on this
        /// through setPosition3Directly.
        /// </summary>
        public void setPosition3Directly(Vector3 position, int nDirection = 0, bool syncToServer = true)
        {
            this.m_gamePlayer.setPositionDirectly(position, nDirection, syncToServer);
        }

        public void setIdlePosition3Directly(Vector3 position, int nDirection)
        {
            this.m_gamePlayer.setIdlePosition3Directly(position, nDirection);
        }

        /// <summary>
        /// Careers 1 and 2 get a fixed weapon model, and other careers are left unchanged.
        /// m_unsetWeaponID records the override, and setWeapon restores the role's own weapon.
        /// </summary>
        private void unsetWeapon()
        {
            // Applies only once. A second call does nothing until setWeapon clears the override.
            if (this.m_unsetWeaponID == -1)
            {
                int weaponModelId = -1;
                if (this.m_roleData.getCareer() == 1)
                {
                    weaponModelId = 200001;
                }
                else if (this.m_roleData.getCareer() == 2)
                {
                    weaponModelId = 200000;
                }
                if (weaponModelId != -1)
                {
                    this.m_unsetWeaponID = weaponModelId;
                    this.m_playerSprite.setWeaponModelCfg((WeaponModelConfigdata)ConfigDataManagerCenter.getInstance().getData(0x45, weaponModelId));
                    this.m_playerSprite.changeWeaponAvatars();
                }
            }
        }

        private void setWeapon()
        {
            // changeWeapon with rightNow true queues the restored weapon outside role style, so on
            // a carrier it arrives with applyNextModels.
            if (this.m_unsetWeaponID != -1)
            {
                this.m_unsetWeaponID = -1;
                int weaponId = this.m_roleData.weaponid;
                this.changeWeapon(weaponId, true);
            }
        }

        public void setWeaponPropertyLevel(int nWeaponProperty, int nWeaponPropertyLevel)
        {
            this.m_playerSprite.setWeaponPropertyLevel(nWeaponProperty, nWeaponPropertyLevel);
        }

        /// <summary>
        /// This object subscribes to the game player only while an outer listener exists. Passing
        /// null unsubscribes it.
        /// </summary>
        public void setDoBehaviorEventListener(IPlayerDoBehaviorEventListener listener)
        {
            this.m_doBehaviorEventListener = listener;
            if (this.m_doBehaviorEventListener != null)
            {
                this.m_gamePlayer.setDoBehaviorEventListener(this);
            }
            else
            {
                this.m_gamePlayer.setDoBehaviorEventListener(null);
            }
        }

        public void setFollowEventListener(IPlayerFollowEventListener listener)
        {
            this.m_followEventListener = listener;
            if (this.m_followEventListener != null)
            {
                this.m_gamePlayer.setFollowEventListener(this);
            }
            else
            {
                this.m_gamePlayer.setFollowEventListener(null);
            }
        }

        public void setEnableCollide(bool enable)
        {
            this.m_playerSprite.setEnableCollide(enable);
        }

        /// <summary>
        /// The value is stored for carriers and role sprites created later. Existing carriers also
        /// get their click agent turned on or off, while the role sprite only receives the flag.
        /// </summary>
        public void setEnableMouseClick(bool enable)
        {
            this.m_enableMouseClick = enable;
            if (this.m_boatSprite != null)
            {
                this.m_boatSprite.setEnableMouseClick(this.m_enableMouseClick);
                if (this.m_enableMouseClick)
                {
                    this.m_boatSprite.activeClickAgent();
                }
                else
                {
                    this.m_boatSprite.deactiveClickAgent();
                }
            }
            if (this.m_carSprite != null)
            {
                this.m_carSprite.setEnableMouseClick(this.m_enableMouseClick);
                if (this.m_enableMouseClick)
                {
                    this.m_carSprite.activeClickAgent();
                }
                else
                {
                    this.m_carSprite.deactiveClickAgent();
                }
            }
            if (this.m_airshipSprite != null)
            {
                this.m_airshipSprite.setEnableMouseClick(this.m_enableMouseClick);
                if (this.m_enableMouseClick)
                {
                    this.m_airshipSprite.activeClickAgent();
                }
                else
                {
                    this.m_airshipSprite.deactiveClickAgent();
                }
            }
            if (this.m_roleSprite != null)
            {
                this.m_roleSprite.setEnableMouseClick(this.m_enableMouseClick);
            }
            this.m_playerSprite.setEnableMouseClick(this.m_enableMouseClick);
        }

        public void setIgnoreDistance(bool value)
        {
            this.m_playerSprite.setIgnoreDistance(value);
        }

        public void setIgnoreTriggers(bool value)
        {
            this.m_playerSprite.setIgnoreTriggers(value);
        }

        public void setCustomHideDistance(float near, float far)
        {
            this.m_playerSprite.setCustomHideDistance(near, far);
        }

        public void setCapsuleOffset(float offset)
        {
            this.m_playerSprite.setCapsuleOffset(offset);
        }

        public void setInCity()
        {
            // Forced to true here, even for types that setSceneType would count as not in a city.
            this.m_isInCity = true;
            this.m_nSceneMoveType = 0;
            // A pending weapon change is remembered so it can be re-applied after the scene's
            // carriers and models settle.
            bool hadPendingWeapon = this.m_nextChangeRoleWeapon > 0;
            // All queues are cleared. Only a pending weapon is re-applied at the end, and a queued
            // model is dropped.
            this.m_nextChangeRoleWeapon = -1;
            this.m_nextChangeRoleModel = 0;
            this.m_nextChangeRoleKeepWeapon = false;
            this.m_playerSprite.unlockDirection();
            // The scene type from config overrides the one passed to the constructor. When the
            // config entry is missing, the old type stays, and in scene type 4 the next line would
            // dereference a null data.
            SceneConfigData data = ConfigDataManagerCenter.getInstance().getData(10, this.m_roleData.getCurrentScene()) as SceneConfigData;
            if (data != null)
            {
                this.m_nSceneType = data.getType();
            }
            if (this.m_roleData.getType() == RoleData.RoleType.TYPE_PLAYER)
            {
                if (this.m_nSceneType == 4)
                {
                    // Reads the move type from config. This line expects the scene config to
                    // exist.
                    this.m_nSceneMoveType = data.getSceneMoveType();
                    // Sea scenes choose a carrier by move type: 1 means car, 2 means airship, and
                    // anything else means boat. The other two carriers are dropped first so that
                    // only one is active.
                    if (this.m_nSceneMoveType == 1)
                    {
                        // Only the car branch clears the landing id when it drops the other
                        // carriers. The airship and boat branches keep it.
                        this.deactiveBoat(true);
                        this.deactiveAirship(true);
                        if (!this.activeCar())
                        {
                            this.deactiveCar(true);
                        }
                    }
                    else if (this.m_nSceneMoveType == 2)
                    {
                        this.deactiveBoat(false);
                        this.deactiveCar(false);
                        if (!this.activeAirship())
                        {
                            this.deactiveAirship(false);
                        }
                    }
                    else
                    {
                        this.deactiveAirship(false);
                        this.deactiveCar(false);
                        if (!this.activeBoat())
                        {
                            this.deactiveBoat(false);
                        }
                    }
                }
                else
                {
                    // Landing ids are cleared when leaving carriers in every non-sea scene except
                    // types 3 and 9. A city with an up-land value instead sets that value as its
                    // landing id and keeps it.
                    bool clearLandingId = (this.m_nSceneType != 3) && (this.m_nSceneType != 9);
                    if (clearLandingId && (this.m_nSceneType == 1))
                    {
                        CityConfigData cityConfig = ConfigDataManagerCenter.getInstance().getData(0x1f, data.getSceneValue()) as CityConfigData;
                        if ((cityConfig != null) && (cityConfig.getUpLand() != 0))
                        {
                            this.setLandingId(cityConfig.getUpLand(), this.getLandingIndex());
                            clearLandingId = false;
                        }
                    }
                    // In non-sea scenes all three carriers are dropped, so the role sprite ends up
                    // current before any model change below.
                    this.deactiveBoat(clearLandingId);
                    this.deactiveCar(clearLandingId);
                    this.deactiveAirship(clearLandingId);
                    // Scene type 5 locks the direction and swaps in the child model.
                    if (this.m_nSceneType == 5)
                    {
                        // Direction lock 2 and the child model apply to whichever sprite is
                        // current after the carriers are dropped.
                        this.m_playerSprite.lockDirection(2);
                        this.m_playerSprite.changeOtherModel(this.m_roleData.getChildModel(), false);
                        if (this.m_roleData.uniqueID == GameCommonInfo.MY_UID)
                        {
                            this.m_playerSprite.setEnableMouseClick(false);
                        }
                    }
                    else if (this.m_nSceneType != 3)
                    {
                        RoleConfigData roleConfig = this.m_roleData.getRoleConfig();
                        if (roleConfig != null)
                        {
                            // The role's real model for the scene is restored on the current
                            // sprite, passing back as true.
                            this.m_playerSprite.changeOtherModel(this.m_roleData.getRealModelIDByScene(), true);
                            if (this.m_roleData.uniqueID == GameCommonInfo.MY_UID)
                            {
                                this.m_playerSprite.setEnableMouseClick(false);
                            }
                        }
                    }
                }
                if (hadPendingWeapon)
                {
                    this.changeWeapon(this.getRoleData().weaponid, true);
                }
            }
            // The game player switches to city mode only after the sprites have settled, and
            // followers are rebuilt afterwards.
            this.m_gamePlayer.setInCity();
            this.changeFollow();
            if (this.m_playerHeaderInfo != null)
            {
                // Sea scenes show the header in sea layout. Types 1, 5, 6, 7 and 11 use the city
                // layout and hide the carrier header. All other types hide both headers.
                if (this.m_nSceneType == 4)
                {
                    this.m_playerHeaderInfo.show();
                    this.m_playerHeaderInfo.setInSea();
                    if (this.m_carrierHeaderInfo != null)
                    {
                        this.m_carrierHeaderInfo.setInSea();
                    }
                }
                else if (((this.m_nSceneType == 1) || (this.m_nSceneType == 5)) || (((this.m_nSceneType == 11) || (this.m_nSceneType == 6)) || (this.m_nSceneType == 7)))
                {
                    this.m_playerHeaderInfo.show();
                    this.m_playerHeaderInfo.setInCity();
                    if (this.m_carrierHeaderInfo != null)
                    {
                        this.m_carrierHeaderInfo.hide();
                    }
                }
                else
                {
                    this.m_playerHeaderInfo.hide();
                    if (this.m_carrierHeaderInfo != null)
                    {
                        this.m_carrierHeaderInfo.hide();
                    }
                }
            }
        }

        /// <summary>
        /// In a copy, only the local player in copy type 0x11 rides the boat. Everyone else is
        /// reset to the role model.
        /// </summary>
        public void setInCopy()
        {
            this.m_isInCity = false;
            bool hadPendingWeapon = this.m_nextChangeRoleWeapon > 0;
            this.m_nextChangeRoleWeapon = -1;
            this.m_nextChangeRoleModel = 0;
            this.m_nextChangeRoleKeepWeapon = false;
            this.m_playerSprite.unlockDirection();
            this.m_nSceneMoveType = 0;
            // The scene type is forced to 2, so canShowFollows hides followers in every copy.
            this.m_nSceneType = 2;
            bool boatCopy = false;
            if (!GameCommonInfo.bGameEditor)
            {
                if (this.m_roleData.getType() == RoleData.RoleType.TYPE_PLAYER)
                {
                    // Only the local player in copy type 0x11 activates the boat. If activation
                    // fails, the code falls through to the role-model reset below.
                    if ((this.m_roleData.uniqueID == GameCommonInfo.MY_UID) && (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType() == 0x11))
                    {
                        if (!this.activeBoat())
                        {
                            this.deactiveBoat(false);
                        }
                        else
                        {
                            boatCopy = true;
                        }
                    }
                    if (!boatCopy)
                    {
                        // All carriers are dropped before the model reset, so the reset lands on
                        // the role sprite.
                        this.deactiveBoat(false);
                        this.deactiveCar(false);
                        this.deactiveAirship(false);
                        RoleConfigData roleConfig = this.m_roleData.getRoleConfig();
                        if (roleConfig != null)
                        {
                            this.m_playerSprite.changeOtherModel(this.m_roleData.getRealModelIDByScene(), true);
                            if (this.m_roleData.uniqueID == GameCommonInfo.MY_UID)
                            {
                                this.m_playerSprite.setEnableMouseClick(false);
                            }
                        }
                        if (hadPendingWeapon)
                        {
                            this.changeWeapon(this.getRoleData().weaponid, true);
                        }
                    }
                    else if (hadPendingWeapon)
                    {
                        // On the boat, the pending weapon is re-queued rather than applied,
                        // because changeWeapon would only queue it outside the role style anyway.
                        this.m_nextChangeRoleWeapon = this.getRoleData().weaponid;
                    }
                }
            }
            else if ((this.m_roleData.uniqueID == GameCommonInfo.MY_UID) && (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType() == 0x11))
            {
                boatCopy = true;
            }
            // Boat-copy mode is passed to the game player. In the editor the flag is set without
            // any sprite change.
            this.m_gamePlayer.setInCopy();
            this.m_gamePlayer.setInBoatCopy(boatCopy);
            // HP is shown and refreshed only for subtype 0, matching needShowHP.
            if (this.needShowHP())
            {
                this.m_gamePlayer.showHP();
                this.m_gamePlayer.updateHP();
            }
            this.changeFollow();
            if (this.m_playerHeaderInfo != null)
            {
                this.m_playerHeaderInfo.setInCopy();
            }
            if (this.m_carrierHeaderInfo != null)
            {
                this.m_carrierHeaderInfo.hide();
            }
        }

        /// <summary>
        /// The flag is stored here and the parkour data goes to the game player. reset clears the
        /// flag.
        /// </summary>
        public void setInParkour(bool value, ParkourData data)
        {
            this.m_isInParkour = value;
            this.m_gamePlayer.setInParkour(value, data);
        }

        public void setKeepFaceCamera(bool value, float angle = 0f)
        {
            this.m_playerSprite.setKeepFaceCamera(value, angle);
        }

        public void setNpcConfig(NPCConfigData cfg)
        {
            this.m_pNpcConfig = cfg;
        }

        public void setPlayerScale(float value)
        {
            this.m_playerSprite.setScale(value);
        }

        public void setForbitRun(bool forbit = true)
        {
            this.m_gamePlayer.setForbitRun(forbit);
        }

        /// <summary>
        /// Every follower gets the same start position, kept on the ground and not synced to the
        /// server.
        /// </summary>
        public void setFollowsInitPosition(Vector3 pos)
        {
            if ((this.m_followPlayers != null) && (this.m_followPlayers.Count > 0))
            {
                int count = this.m_followPlayers.Count;
                for (int i = 0; i < count; i++)
                {
                    this.m_followPlayers[i].setInitPosition3(pos, true, false);
                }
            }
        }

        public void setSyncPosition(Vector3 vServerPos, bool useCache = false)
        {
            this.m_gamePlayer.setSyncPosition(vServerPos, useCache);
        }

        /// <summary>
        /// Scene types 2, 6, 7 and 9 count as not in a city. Every other type, including unknown
        /// ones, counts as city.
        /// </summary>
        public void setSceneType(int nSceneType)
        {
            this.m_nSceneType = nSceneType;
            // Example: type 4 counts as city and type 6 does not. Any type not listed, such as 3
            // or 5, counts as city.
            this.m_isInCity = (((nSceneType != 2) && (nSceneType != 7)) && (nSceneType != 6)) && (9 != nSceneType);
        }

        /// <summary>
        /// The landing id and index are kept locally and the id is pushed to the data mediator.
        /// This needs m_gamePlayer, so decorators cannot use it.
        /// </summary>
        public void setLandingId(int value, int index)
        {
            this.m_landingId = value;
            this.m_landingIndex = index;
            this.m_gamePlayer.getPlayerDataMediator().setLandingId(value);
        }

        /// <summary>
        /// The magic effect helpers attach to the current sprite, so an effect started on a carrier
        /// stays with the carrier after a swap.
        /// </summary>
        public void showBodyMagicEffect(GameObject effect, float duration, bool follow = true, UIStatic.UIDelegate<GameObject, object> callback = null, object param = null, bool autoDispose = false)
        {
            this.m_playerSprite.showBodyMagicEffect(effect, duration, follow, callback, param, autoDispose);
        }

        public void showBodyMagicEffectWithOffset(Vector3 offset, GameObject effect, float duration, bool follow = true, UIStatic.UIDelegate<GameObject, object> callback = null, object param = null, bool autoDispose = false)
        {
            this.m_playerSprite.showBodyMagicEffectWithOffset(offset, effect, duration, follow, callback, param, autoDispose);
        }

        public void showFootMagicEffect(GameObject effect, float duration, bool follow = true, UIStatic.UIDelegate<GameObject, object> callback = null, object param = null, bool autoDispose = false)
        {
            this.m_playerSprite.showFootMagicEffect(effect, duration, follow, callback, param, autoDispose);
        }

        public void showHeadMagicEffect(GameObject effect, float duration, bool follow = true, UIStatic.UIDelegate<GameObject, object> callback = null, object param = null, bool autoDispose = false)
        {
            this.m_playerSprite.showHeadMagicEffect(effect, duration, follow, callback, param, autoDispose);
        }

        public void resetShowTime()
        {
            this.m_playerSprite.resetShowTime();
        }

        public void lookAt(Vector3 lastPosition, Vector3 curPosition, bool autoChangeFace = true)
        {
            this.m_playerSprite.lookAt(lastPosition, curPosition, autoChangeFace);
        }

        public void updateSkin(string sSkinKey)
        {
            this.m_playerSprite.updateSkin(sSkinKey);
        }
    }
}
