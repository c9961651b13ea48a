/*
 * Defines the contract for a fighting character. It covers key-input sync, state and position,
 * HP/SP/MP values, checks on whether a skill can be released, cooldown resets, combo counts, sync
 * modes, event listeners, display effects, dynamic ground and trigger notifications. Callers
 * attach a manager and listeners through setters. They then drive the character with update, which
 * takes a float delta, and updateSync, which takes integer milliseconds. Many settings come as
 * paired calls: set/cancel CD and angry state, turnOn/turnOff modes, pause/resume, and
 * flag/query/clear dead-immediately.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 战斗角色接口
/// </summary>
public interface IFightPlayer
{
    /// <summary>
    /// Key down and key up are synced as separate calls with the same int code, and both return a
    /// bool. notify defaults to true, so a caller must pass false to opt out.
    /// </summary>
    bool syncKeyDownEvent(int userKeyCodes, bool notify = true);
    bool syncKeyUpEvent(int userKeyCodes, bool notify = true);
    
    int getCurrentFrame();

    int getLevel();
    bool isFaceChange();
    /// <summary>
    /// Setting and cancelling the CD state take no argument, so no duration is passed through these
    /// calls.
    /// </summary>
    void setCDState();
    void cancelCDState();
    bool isAngryState();
    float getAngryAttackAddi();
    
    void setAngryState();
    void cancelAngryState();
    /// <summary>
    /// HP, SP and MP are set here as floats, while addCurrentHP, addCurrentMP and addCurrentSP
    /// further down take ints.
    /// </summary>
    void setPlayerHP(float hp);
    void setPlayerSP(float sp);
    void setPlayerMP(float mp);

    void setFightPlayerManager(IFightPlayerManager manager);

    int getID();
    bool isKeyControlMode();
    void setTalkable(bool isTalkable);
    
    Point4 getBehitScope();
    
    int getRoleHeight();
    float getPlayerHeight();
    /// <summary>
    /// States are uint codes, kept apart from the int value set through setFlag.
    /// </summary>
    uint getState();
    void setState(uint state);
    bool isWalk();
    uint getSubState();
    uint getLastStateExceptNone();
    bool isKeepRun();
    
    //why:当入队角色连续给玩家设置位置时，不等waitforfixedupate返回位置会有修正（从上一个）
    Vector3 getPosition();
    /// <summary>
    /// There are three ways to place the character. Their syncToServer defaults are opposite: false
    /// for setInitPosition and true for setPositionDirectly. A caller that relies on the defaults
    /// therefore gets different sync behaviour from the two calls.
    /// </summary>
    void setPosition(Vector3 position);
    void setInitPosition(Vector3 position,bool keepOnGround=false,bool syncToServer=false);
    /// <summary>
    /// nDirection defaults to 0 when the caller omits it.
    /// </summary>
    void setPositionDirectly(Vector3 position, int nDirection = 0, bool syncToServer = true);
    void setOnGround();
    Vector3 getLastPosition();

    RoleData getPlayerData();
    void turnLeft();
    void turnRight();
    bool isFaceRight();
    
    void doAction(IFightAction action);
    
    /// <summary>
    /// update takes a float deltaTime. updateSync takes integer milliseconds, passing both a delta
    /// and a time value.
    /// </summary>
    void update(float deltaTime);

    void updateSync(int deltaMS, int timeMS);
    void setFightPlayerEventListener(IFightPlayerEventListener listener);
    void setFightPlayerMoveEventListener(IFightPlayerMoveEventListener listener);
    bool isAlive();
    bool isDead();
    /// <summary>
    /// This takes two float times and two flags. pause() and resume() below carry no duration.
    /// </summary>
    void setPauseTime(float time , float effectPauseTime , bool bLastAttackPause , bool bSoundExtension);
  
    void pause();
    void resume();
    
    void setFrozenTime(float time);
    
    bool canReleaseSkill(int skillID);
    /// <summary>
    /// This has the same check as canReleaseSkill and also returns a reason through a ref int. The
    /// C# ref rule means the caller must assign that int before passing it.
    /// </summary>
    bool canReleaseSkillWithReason(int skillID, ref int reason);
    bool canReleaseUniqueSkill(int skillID);
    bool canReleaseCallSkill(int skillID);
    bool canReleaseAnyCallSkill();
    void releaseCurrentCallSkill();
    bool canReleaseMagicSkill(int skillID);
    
	/// <summary>
	/// reset, resetStates and the three CD resets are separate calls. The CD resets skip
	/// notification unless notify is passed as true.
	/// </summary>
	void reset();
    void resetStates();
    void resetSkillCDInfo(bool notify = false);
    void resetCallSkillCDInfo(bool notify = false);
    void resetMagicSkillCDInfo(bool notify = false);
    
    void setCombo(int nCombo);
    /// <summary>
    /// The current combo is read as an int. The maximum combo has its own getter rather than being
    /// derived here.
    /// </summary>
    int getCombo();
    int getMaxCombo();

    void updateMultiRoleSectionState();

    /// <summary>
    /// These getters return whole List&lt;int&gt; skill-ID lists for each attack kind. The ByIndex
    /// getters below return one ID for each call.
    /// </summary>
    List<int> getCommonAttackSkillIDArray();
    List<int> getSkillIDArray();
    List<int> getRemoteAttackList();
    List<int> getCommonAttackInSkyList();
    List<int> getCommonRunAttackInSkyList();
    List<int> getRunAttackList();
    List<int> getJumpAttackList();
    List<int> getCallAttackList();
    List<int> getSkillAttackInSkyList();
    int getMagicSkillAttackID();
    int getSkillAttackSkillIDByIndex(int index);
    int getRunAttackSkillIDByIndex(int index);
    int getJumpAttackSkillIDByIndex(int index);
    int getUniqueSkillAttackSkillIDByIndex(int index);

    void setAttackCount(int count);
    void setOnceAttack();
    void setBeAttackCount(int count);
    void setHighlight();
    /*
     * 添加关闭角色监听。
     * 当角色与目标足够接近时发送消息，当远离时发送离开消息
     */
    void addCloseTargetFightPlayer(IFightPlayer target, IFightPlayerCloserEventListener listener, int distance = -1);
    /// <summary>
    /// Undoes addCloseTargetFightPlayer for the given target. The add call defaults distance to -1.
    /// </summary>
    void removeCloseTargetFightPlayer(IFightPlayer target);

    /// <summary>
    /// The sync key, force sync and ignore sync key modes each have their own on/off pair.
    /// isSyncKeyMode further down reports the sync key mode.
    /// </summary>
    void turnOnSyncKeyMode();
    void turnOffSyncKeyMode();
    void turnOnForceSyncMode();
    void turnOffForceSyncMode();
    void turnOnIgnoreSyncKeyMode();
    void turnOffIgnoreSyncKeyMode();

    void setFlag(int flag);
    int getFlag();
    void setBattleOver(bool bOver);
    //RQD22390请求给予本次死亡最终一次处置机会
    void flagDeadImmediately();
    /// <summary>
    /// Together with flagDeadImmediately above, this forms a set, query, clear sequence. The flag
    /// stays set until clearFlagDeadImmediately is called.
    /// </summary>
    bool isDeadFlagImmediately();
    void clearFlagDeadImmediately();
    
    float getPlayerContainerRotate();
    void setPlayerContainerRotate(float rotate);
    IPlayerSprite getPlayerSprite();
    IFightAgent getFightAgent();
    /// <summary>
    /// createSafety defaults to false.
    /// </summary>
    void initGameAgent(bool createSafety = false);
    /// <summary>
    /// 获取玩家释放技能时的攻击范围（技能CD开始时的攻击范围）
    /// </summary> 
    Rectangle2 getPlayerAttackRectBySkill(int skill);
    /// <summary>
    /// This pairs with getPlayerAttackRectBySkill, and both are looked up by skill ID. A Rectangle2
    /// and an int have the same types as the attackRectangle and collideZ arguments of
    /// IFightCollisionDetector.isCollide.
    /// </summary>
    int getPlayerAttackZBySkill(int skill);
    void setKeyEventAbility(bool enable);
    void doBehavior(int behavior);
    void setAsDummy(bool dummy);
    void stopMove();
    PlayerDataMediator getPlayerDataMediator();
    int getUserKeyDownCodes();
    int getUserKeyUpCodes();
    int getRealUserKeyDownCodes();
    // 是否在地上
    bool isGrounded();

    void show();
    void hide();
    
    void showTime(IFightPlayerShowTimeEventListener listener);
    /// <summary>
    /// skip defaults to false. Both showTime forms take an IFightPlayerShowTimeEventListener.
    /// </summary>
    void showTimeWith(ShowTimeActionScript script, IFightPlayerShowTimeEventListener listener, bool skip = false);
    /*
     *  士兵登场条件检查
     *  showTime: true登场，false退场
     */
    bool isShowTime(RoleSpriteConfig.ShowCondition condition, bool showTime, params object[] conditionValues);

    void showAttackEffect(int effect);
    void showHitEffect(int effect);
    void showHitNumber(int number , int criticalType );
    void showDeadEffect();

    /// <summary>
    /// Enabling and disabling both default withoutListen to false.
    /// </summary>
    void enableKeyControl(bool withoutListen = false);
    void disableKeyControl(bool withoutListen = false);
    bool isEnableKeyControl();
    void resetKeyState();
    void deactiveCurrentState();
    void deactiveDoBehaviorState();
    SkillInfoConfigData getCurrentSkillInfoConfig();

    void reuse();
    void processDataChange();

    void setCollisionEventListener(IFightPlayerCollisionEventListener listener);
    void setDoBehaviorEventListener(IFightPlayerDoBehaviorEventListener listener);
    void setKeyEventListener(IFightPlayerKeyEventListener listener);
    // only for trigger agent.
    CollisionFlags getLastMoveCollisionFlags();
    void setProtectedState(RoleConfigData.ProtecType state, float time);
    /// <summary>
    /// This differs from setProtectedState above: it takes a forced flag, which defaults to false,
    /// instead of a time.
    /// </summary>
    void setProtectedStateKeep(RoleConfigData.ProtecType state, bool forced = false);
    void setOwnerFightPlayer(IFightPlayer fightPlayer);
    IFightPlayer getOwnerFightPlayer();
    /// <summary>
    /// show defaults to true and user defaults to null. clearPrompt takes no type.
    /// </summary>
    void showPrompt(int type, bool show = true, System.Object user = null);
    void clearPrompt();
    void flagPathMove(bool value);
    void setOptionalUserKeys(List<int> keys);
    bool isOptionalUserKeyAvailable(int key);
    bool isDisposed();
    bool isShowInCamera();
    bool isHideInDistance();
    /// <summary>
    /// These take int amounts, unlike the float setters setPlayerHP, setPlayerSP and setPlayerMP.
    /// </summary>
    void addCurrentHP(int value);
    void addCurrentMP(int value);
    void addCurrentSP(int value);
    /// <summary>
    /// addOnly and removeOnly both default to false.
    /// </summary>
    void notifyPlayerEnter(IFightPlayer player, bool addOnly = false);
    void notifyPlayerExit(IFightPlayer player, bool removeOnly = false);
    void onSeeSawEnter(SceneSeeSawObject obj);
    void onSeeSawExit(SceneSeeSawObject obj);
    void setBattleLocateIcon(BattleLocateIcon icon);
    BattleLocateIcon getBattleLocateIcon();
    void setBattleSniper(SPlayerSniper sniper);
    SPlayerSniper getBattleSniper();
    void startAIScript(ShowTimeActionScript script, AIControlVO vo);
    void stopAIScript();
    void flagDeadUpdate(bool value);
    Bounds getHitBounds();
    Bounds getAttackBounds();
    /// <summary>
    /// The array comes back together with a count written through ref nCount. The caller must
    /// assign nCount before the call.
    /// </summary>
    Bounds[] getDetaileAttackBoundes(ref int nCount);
    /// <summary>
    /// Dynamic ground is set with an active flag and an object. isOnDynamicGround accepts null,
    /// which is its default, and the calls below read the ground's centre and side points.
    /// </summary>
    void setDynamicGround(bool activeOrNot, SceneDynamicGroundObject ground);
    bool isOnDynamicGround(SceneDynamicGroundObject ground = null);
    void clearDynamicGround();
    Vector3 getDynamicGroundCenter();
    Vector3 getDynamicGroundSidesLeft();
    Vector3 getDynamicGroundSidesRight();
    int getHurtCount();
    void clearOnRemove();
    /// <summary>
    /// clearOnDead takes a clearWeaponBuff choice. hasClearOnDead and flagClearOnDead read and set
    /// a separate bool.
    /// </summary>
    void clearOnDead(bool clearWeaponBuff);
    bool hasClearOnDead();
    void flagClearOnDead(bool bFlag);
    void playHitVoice();
    void setAIScript(IAIBase aiScript);
    IAIBase getAIScript();
    void setIgnoreFallingKill(bool value);
    bool isStatic();
    void onFindPath(Vector3 npcPos, int findType);
    void onLanding(bool bLand, int landingid, int landingIndex);
    /// <summary>
    /// Local trigger notifications carry a trigger ID, a count, a random seed and three flags.
    /// </summary>
    void notifyTriggerLocalDo(int triggerId, int triggerCount, int randomSeed, bool isDoAction,
        bool isAppendParams, bool isDeactive);
    /// <summary>
    /// The global form adds triggerSrc and a withoutPlayer flag in place of the local form's action
    /// flags.
    /// </summary>
    void notifyTriggerGlobalDo(
            int triggerId,
            int triggerCount,
            int triggerSrc,
            int randomSeed,
            bool withoutPlayer);
    void syncTriggerAction(SceneTriggerPoint point, int triggerType);
    void syncCurrentPosition();
    bool isSyncHost();
    bool isSyncKeyMode();
    float getHurtNumberOffsetY();
    bool noProtected();
    void continueOnRevive();
    /// <summary>
    /// A custom skill ID is set and read back as an int.
    /// </summary>
    void setCustomOwnSkillID(int skillID);
    int getCustomOwnSkillID();
}
