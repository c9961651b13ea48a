/*
 * Describes one character in a scene. IPlayerApplicationController returns this type from every
 * factory for players, NPCs, monsters, pets and display characters. It brings together the fighter
 * and RoleData behind the character, behavior playback, facing, position, visuals and head info,
 * movement with an optional IPlayerMoveEventListener, followers, magic effects, and vehicle and
 * landing state. Callers advance it each frame with update(deltaTime) and end it with finalize,
 * which takes a recycle flag.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using com.bridano.v2.scene;

using UIStatic;

public interface IPlayer
{
    IFightPlayer getFighter();

    RoleData getRoleData();

    void playBehavior(int behavior, bool restart = false);
    void playBehaviors(List<BehaviorVO> behaviors);
    void playBehaviorConfig(int configID, bool forced = false);
    void updateBattleStatus(int status);

    void turnLeft();
    void turnRight();
    void turnUp();
    void turnDown();
    void turnDirection(Vector3 direction);
    void turnRealDirection(Vector3 direction);
    void tryTurnRealDirection(Vector3 direction);
    void turnRealDirectionByRotation(Vector3 rotation);
    void update(float deltaTime);

    /// <summary>
    /// 请不要轻易设置 作为npc的玩家哦 谢谢！
    /// 如果用于替身制作 慎重考虑一下！！！！
    /// </summary>
    void asDummy(bool dummy = true);
    /// <summary>
    /// Reads back the flag that asDummy sets; asDummy called with no argument sets it to true.
    /// </summary>
    bool isDummy();

    NPCConfigData getNPCConfigData();
    void setNpcConfig(NPCConfigData cfg);

    /// <summary>
    /// setInCity and setInCopy take no argument and select one of two modes; isInCopy reads back
    /// the copy mode.
    /// </summary>
    void setInCity();
    void setInCopy();
    bool isInCopy();

    void showTriggerAreas();
    void hideTriggerAreas();

    void setInParkour(bool value, ParkourData data);

    RoleSpriteConfig getPlayerScript();

    void finalize(bool recycle = false);

    /// <summary>
    /// 设置初始位置 不会检测位置是否合法 不会同步到服务器 仅作玩家进入场景时的位置标记
    /// </summary>
    void setInitPosition3(Vector3 position, bool keepOnGround = false, bool syncToServer = false);
    /// <summary>
    /// Getter paired with setInitPosition3.
    /// </summary>
    Vector3 getInitPosition3();
    void setPosition3(Vector3 position);
    /// <summary>
    /// Unlike setPosition3, this method takes a direction index (default 0) and a syncToServer flag
    /// that defaults to true, so a plain call syncs; setInitPosition3 defaults the same flag to
    /// false.
    /// </summary>
    void setPosition3Directly(Vector3 position, int nDirection = 0, bool syncToServer = true);
    Vector3 getPosition3();
    Vector3 getGroundPosition3();

    /// <summary>
    /// 当前Sprite承受攻击时的检测包围盒
    /// </summary>
    Bounds beBeattackBounds();

    GameObject getVisualObject();
    GameObject getBoatVisualObject();

    void updateHeadHPInfo();
    void updateHeadStateInfo();
    void updateHeadTitleInfo();
    void updateHeadGangInfo();

    void show();
    /// <summary>
    /// The parameterless show overload carries no header flag; this overload lets the caller choose
    /// whether the header is shown.
    /// </summary>
    void show(bool needShowHeader);
    void hide();

    void showTimeReady();
    /// <summary>
    /// showTime and showTimeWith take an IPlayerShowTimeEventListener, whose
    /// onPlayerShowTimeComplete receives an IPlayer; showTimeWith also takes a ShowTimeActionScript
    /// and a skip flag that defaults to false.
    /// </summary>
    void showTime(IPlayerShowTimeEventListener listener);
    void showTimeWith(ShowTimeActionScript script, IPlayerShowTimeEventListener listener, bool skip = false);
    void resetShowTime();

    /// <summary>
    /// path may be null, directions defaults to 2 and behavior to the string "walk"; a listener,
    /// when given, has onMoveCompleted taking the player and a position.
    /// </summary>
    void gotoPosition(Vector3 position, List<Vector3> path = null, int directions = 2,
                      string behavior = "walk", IPlayerMoveEventListener listener = null, bool isPathMove = false, bool moveStraightly = false);

    void doMoveSync(EntityMove moveData);

    void ChangeSkin(int s);
    /// <summary>
    /// keepWeapon defaults to true; ChangeOtherModel instead takes a back flag and an optional
    /// Shader.
    /// </summary>
    void ChangeModel(int m, bool keepWeapon = true);
    void ChangeOtherModel(int m, bool back = false, Shader shader = null);
    void ChangeAvatar(int avatarid);
    void updateSkin(string sSkinKey);
    void changeBehaviorConfig(int behaviorType);

    bool getUseLayerCollide();
    bool getUseOriginalGroupOnHit();
    int getOriginalGroupID();
    int getOriginalSubGroupID();
    void setEnableMouseClick(bool enable);
    void setEnableCollide(bool enable);
    bool getEnableCollide();

    /// <summary>
    /// Radius, hit radii on X and Z, hit offsets on three axes, height and header offset are
    /// separate values, so the hit area is not tied to the character's origin.
    /// </summary>
    float getPlayerRadius();
    float getPlayerHitRadiusX();
    float getPlayerHitRadiusZ();
    float getPlayerHitOffsetX();
    float getPlayerHitOffsetY();
    float getPlayerHitOffsetZ();
    float getPlayerHeight();
    Vector3 getPlayerHeaderOffset();

    void setFollowEventListener(IPlayerFollowEventListener listener);
    IPlayerFollowEventListener getFollowEventListener();
    void setKeepFaceCamera(bool value, float angle = 0.0f);

    void setPlayerScale(float value);
    float getPlayerScale();

    void lookAt(Vector3 lastPosition, Vector3 curPosition, bool autoChangeFace = true);

    void changeWeapon(int weaponModelId, bool rightNow = true);

    void showHeaderInfo(bool value);

    void updateHeaderStructure();


    Vector3 getDirection();
    void changeFollow();
    void updateFollowPet();
    void updateFollowLingShou();
    /// <summary>
    /// Both methods default their AI flags to true, and showFollows also defaults resetStates to
    /// true.
    /// </summary>
    void showFollows(bool activeAI = true, bool resetStates = true);
    void hideFollows(bool deactiveAI = true);
    void setFollowsInitPosition(Vector3 pos);
    /// <summary>
    /// Takes the same List&lt;int&gt; of ids that addTaskFollows and removeTaskFollows accept.
    /// </summary>
    List<IPlayer> getTaskFollows(List<int> ids);
    List<IPlayer> getFollows();
    IPlayer getFollowGuidePet();
    void setIdlePosition3Directly(Vector3 position, int nDirection);

    void showTalk(string content);
    void hideTalk();

    void setIgnoreDistance(bool value);
    void setIgnoreTriggers(bool value);
    void setCustomHideDistance(float near, float far);

    /// <summary>
    /// All four magic-effect methods share one parameter tail: follow defaults to true, the
    /// optional callback is a UIDelegate over GameObject and object with param passed alongside it,
    /// and autoDispose defaults to false; the offset variant only adds a leading Vector3.
    /// </summary>
    void showHeadMagicEffect(GameObject effect, float duration, bool follow = true, UIDelegate<GameObject, System.Object> callback = null, System.Object param = null, bool autoDispose = false);
    void showBodyMagicEffect(GameObject effect, float duration, bool follow = true, UIDelegate<GameObject, System.Object> callback = null, System.Object param = null, bool autoDispose = false);
    void showBodyMagicEffectWithOffset(Vector3 offset, GameObject effect, float duration, bool follow = true, UIDelegate<GameObject, System.Object> callback = null, System.Object param = null, bool autoDispose = false);
    void showFootMagicEffect(GameObject effect, float duration, bool follow = true, UIDelegate<GameObject, System.Object> callback = null, System.Object param = null, bool autoDispose = false);

    void notifySectionChange();

    void setCapsuleOffset(float offset);

    Vector3 getPlayerAniOriginalScale();
    Vector3 getPlayerOriginalRotation();

    int getPlayerSceneType();
    int getPlayerSceneMoveType();
    /// <summary>
    /// changeBoat is the only vehicle switch that takes an argument; boatId defaults to -1.
    /// </summary>
    void changeBoat(int boatId = -1);
    void changeCar();
    void changeAirship();
    void activeLanding(Vector3 pos);
    void deactiveLanding(bool hideOnly = false);
    void doLandingAction(SceneActionTriggerPoint point, IFightActionEventListener listener = null, bool hideOnStart = false);
    void flagLandingAction(bool value);
    /// <summary>
    /// Stores an id and an index together; getLandingId and getLandingIndex read them back
    /// separately.
    /// </summary>
    void setLandingId(int value, int index);
    int getLandingId();
    int getLandingIndex();

    Vector3 getLandingPosition();
    Vector3 getBoatPosition3();
    float getBoatHeight();
    Vector3 getBoatHeaderOffset();
    float getBoatScale();

    void showVisual();
    void hideVisual();
    void addTaskFollows(List<int> list);
    void removeTaskFollows(List<int> list, bool refreshNow = true);

    void setWeaponPropertyLevel(int nWeaponProperty, int nWeaponPropertyLevel);

    void setForbitRun(bool forbit = true);
    void reInitialize();

    bool isRoleStyle();
    IPlayerSprite getRoleSprite();

    void releaseResource();

    /// <summary>
    /// useCache defaults to false.
    /// </summary>
    void setSyncPosition(Vector3 vServerPos, bool useCache = false);

    bool isHostAIEnable();

    void setSceneType(int nSceneType);
}
