/*
 * Bridges the sprite, input, state controllers and data mediator for one fight player. Sprite
 * callbacks such as parkour collisions, see-saw contact and show-time completion are forwarded to
 * the mediator or to registered listeners. A per-user counted prompt is shown and hidden over the
 * player's head. Key control is switched through the state activity controller. The per-frame
 * update throttles off-screen players, holds back animation during pause and frozen time, and runs
 * a behaviour queue for composed dummies. The scene-mode setters (city, copy, parkour) pick which
 * default state controller and controller set the player uses.
 */
namespace CyviDor
{
    using UnityEngine;
    using System.Collections.Generic;
    
    public partial class SGamePlayer
        : IPlayerSpriteEventListener, 
          IPlayerSpriteFollowEventListener, 
          IVirtualKeyEventListener, 
          ISkillAttackEventReceiver, 
          IPlayerParamsControlEventListener, 
          IPlayerStateChangeEventListener, 
          IFightActionEventListener, 
          IFightPlayer, 
          IMoveBoundProvider
    {
        /// <summary>
        /// Chooses a gear reaction from the collision angle. Below the carrier's forward angle, the
        /// next gears are reversed. From that angle up to 90, they are decreased by (90 - angle),
        /// signed by dir. For example, with a forward angle of 30, angle 60 and dir &gt; 0, the
        /// decrease is 30; with dir &lt; 0 it is -30. A dir of exactly 0, or an angle of 90 or
        /// more, changes nothing.
        /// </summary>
        public void onCollisionInParkour(SPlayerSprite pPlayerSprite, float angle, float dir)
        {
            if (angle < m_dataMediator.getCarrierForwardAngle())
            {
                m_dataMediator.reverseCarrierNextGears();
            }
            else if (angle < 90.0f)
            {
                if (dir > 0.0f)
                {
                    m_dataMediator.decreaseCarrierNextGears(90.0f - angle);
                }
                else if (dir < 0.0f)
                {
                    m_dataMediator.decreaseCarrierNextGears(-(90.0f - angle));
                }
            }
        }
    
        public void onSeeSawEnter(SceneSeeSawObject obj)
        {
            // Forwarded unchanged; the sprite keeps the see-saw contact itself.
            m_playerSprite.onSeeSawEnter(obj);
        }

        public void onSeeSawExit(SceneSeeSawObject obj)
        {
            m_playerSprite.onSeeSawExit(obj);
        }

        public void onRequestFightAgent(SPlayerSprite pPlayerSprite)
        {
            // The agent is prepared by initGameAgent first, so the sprite receives the field as it
            // stands after that call.
            initGameAgent(false);
            pPlayerSprite.setGameAgent(m_gameAgent);
        }

        public void onRequestCacheLevel(SPlayerSprite pPlayerSprite, ref CacheManager.CacheLevel cacheLevel)
        {
            // Fills the caller's ref argument from the player data instead of returning a value.
            cacheLevel = m_playerData.getCacheLevel();
        }

        /// <summary>
        /// Several callers can hold the same prompt: each show registers its user, and the prompt
        /// only starts hiding once every user has released it. For example, if A and B both show
        /// type 2 and then A hides, the prompt stays; when B hides, the exit motion starts.
        /// </summary>
        public void showPrompt(int type, bool show = true, object user = null)
        {
            // In the editor no prompt is ever shown or hidden.
            if (GameCommonInfo.bGameEditor)
            {
                return;
            }

            if (show)
            {
                m_promptUsers.addUser(user);
        
                bool bShowPrompt = false;
                if (m_promptObject == null)
                {
                    m_promptType = type;
                    // Prompt types are 1-based while the pool is indexed from 0, hence type - 1.
                    // The null check below covers a pool that hands back nothing.
                    m_promptObject = GameCommonRes.instance.getPrompt(type - 1);
                }
                else if (m_promptType != type)
                {
                    if (m_promptObject != null)
                    {
                        // A different type replaces the old prompt. The callback is cleared before
                        // stopping, so a pending hide callback cannot fire on a prompt that has
                        // gone back to the pool, and the prompt is recycled under its old type
                        // index.
                        m_promptObject.setMotionCompleteCallback(null);
                        m_promptObject.stopMotion();
                        m_promptObject.hide();
                        GameCommonRes.instance.recyclePrompt(m_promptType - 1, m_promptObject);
                    }
                    m_promptType = type;
                    m_promptObject = GameCommonRes.instance.getPrompt(type - 1);
                }
                else 
                {
                    // Same type as the current prompt: remember whether it is already visible, so
                    // it is not shown and re-attached a second time.
                    bShowPrompt = m_promptObject.gameObject.activeSelf;
                }
        
                if (m_promptObject != null)
                {
                    if (!bShowPrompt)
                    {
                        m_promptObject.show();
                        // The prompt is attached and positioned only when a header exists; without
                        // one it is shown but not animated.
                        if (m_headerInfo != null)
                        {
                            m_headerInfo.setPrompt(m_promptObject.gameObject);
                            m_headerInfo.updatePromptPosition();
                            m_promptObject.stopMotion();
                            m_promptObject.setMotionCompleteCallback(null);
                            m_promptObject.startMotion();
                        }
                    }
                    else 
                    {
                        // Already visible: the motion is restarted with the arguments used for a
                        // running prompt, instead of being shown again.
                        m_promptObject.stopMotion();
                        m_promptObject.startMotion(false, true);
                    }
                }
            }
            else
            {
                // If the user was not registered, hiding still proceeds when the prompt is
                // currently visible. With no prompt object, nothing is hidden.
                bool bHidePrompt = m_promptUsers.removeUser(user);
                if (m_promptObject == null)
                {
                    bHidePrompt = false;
                }
                else if (!bHidePrompt) 
                {
                    bHidePrompt = m_promptObject.gameObject.activeSelf;
                }
        
                if (bHidePrompt && !m_promptUsers.hasUser())
                {
                    m_promptObject.stopMotion();
                    // The prompt is hidden by onPromptMotionComplete once the exit motion ends,
                    // not here.
                    m_promptObject.setMotionCompleteCallback(onPromptMotionComplete);
                    m_promptObject.startMotion(true);
                }
            }
        }

        /// <summary>
        /// Drops all users and hides at once with no exit motion. It also clears the action-trigger
        /// state.
        /// </summary>
        public void clearPrompt()
        {
            m_promptUsers.clearUsers();
            if (m_promptObject != null)
            {
                m_promptObject.hide();
            }

            hideActionTriggerState(true); 
        }

        protected void onPromptMotionComplete(SceneObject obj)
        {
            // The callback is removed first so it runs once per exit motion. A show that registers
            // a user during the motion keeps the prompt visible.
            obj.setMotionCompleteCallback(null);
            if (m_promptObject != null && !m_promptUsers.hasUser())
            {
                m_promptObject.hide();
            }
        }

        /// <summary>
        /// The listener is told first. The gravity and show-time flags are then cleared on the
        /// mediator, so the player falls and can be hit normally afterwards.
        /// </summary>
        public void onShowTimeComplete(SPlayerSprite pPlayerSprite)
        {
            if (m_showTimeEventListener != null)
            {
                m_showTimeEventListener.onFightPlayerShowTimeComplete(this);
            }

            m_dataMediator.setIgnoreGravity(false);
            m_dataMediator.setIsShowTime(false);
            m_dataMediator.setIsShowTimeProtect(false);
        }

        public void onCollisionHitSides(SPlayerSprite pPlayerSprite, Vector3 fromPosition, Vector3 toPosition)
        {
            if (m_collisionEventListener != null)
            {
                m_collisionEventListener.onFightPlayerCollisionHitSides(this, fromPosition, toPosition);
            }
        }

        /// <summary>
        /// The enabled flag is set even when no controller turns out to exist. Listening is
        /// attached only when a controller is present and withoutListen is false.
        /// </summary>
        public void enableKeyControl(bool withoutListen = false)
        {
            m_enableKeyController = true;
            initStateActivityController();
            if(m_stateActivityController != null)
            {
                m_stateActivityController.enable();
                if(!withoutListen)
                {
                    listenTarget();
                }
            }
        }
        
        /// <summary>
        /// Besides disabling the controller, this resets held keys. It also ends the current state,
        /// but only when that state is one of the three movement states; other states are left
        /// running.
        /// </summary>
        public void disableKeyControl(bool withoutListen = false)
        {
            m_enableKeyController = false;
            if (m_stateActivityController != null)
            {
                m_stateActivityController.disable();
                if (!withoutListen)
                {
                    unlistenTarget();
                }

                resetKeyState();

                if (getState() == PlayerStateDefine.BOAT_MOVE || 
                    getState() == PlayerStateDefine.WALK ||
                    getState() == PlayerStateDefine.RUN)
                {
                    deactivityState(getState());
                }
            }
        }

        /// <summary>
        /// Reports only the flag set by enableKeyControl and disableKeyControl, not whether a
        /// controller exists.
        /// </summary>
        public bool isEnableKeyControl()
        {
            return m_enableKeyController;
        }

        /// <summary>
        /// Unlike enableKeyControl, this leaves the key-control flag and target listening
        /// untouched.
        /// </summary>
        public void enableStateActivityController()
        {
            if (m_stateActivityController != null)
            {
                m_stateActivityController.enable();
            }
        }

        /// <summary>
        /// Same cleanup as disableKeyControl, but the key-control flag and target listening are
        /// left as they are.
        /// </summary>
        public void disableStateActivityController()
        {
            if (m_stateActivityController != null)
            {
                m_stateActivityController.disable();

                resetKeyState();

                if (getState() == PlayerStateDefine.BOAT_MOVE ||
                    getState() == PlayerStateDefine.WALK ||
                    getState() == PlayerStateDefine.RUN)
                {
                    deactivityState(getState());
                }
            }
        }

        /// <summary>
        /// Does nothing unless the current state is on the allowed list. When it acts, it also
        /// zeroes the skill move speed and strips the move and do-behaviour action effects, so no
        /// leftover motion or effect survives the state.
        /// </summary>
        public void deactiveCurrentState()
        {
            if (canDeactiveCurrentState(getState()))
            {
                deactivityState(getState());
                m_dataMediator.setSkillMoveSpeed(Vector3.zero, false);

                m_playerSprite.removeActionEffects((int)SActionEffect.eActionEffect.ActionEffect_Move);
                m_playerSprite.removeActionEffects((int)SActionEffect.eActionEffect.ActionEffect_Do_Behavior);
            }
        }

        /// <summary>
        /// Whitelist of state values that may be ended on request, compared by exact equality.
        /// Fifteen values pass, some named and some given as raw numbers; every other value returns
        /// false.
        /// </summary>
        public bool canDeactiveCurrentState(uint state)
        {
            if (state == PlayerStateDefine.VELOCITY_MOVE ||
                state == 262144u ||
                state == PlayerStateDefine.DODGE ||
                state == PlayerStateDefine.JUMP ||
                state == 1073741824u ||
                state == PlayerStateDefine.RUN ||
                state == 16u ||
                state == 65536u ||
                state == 64u ||
                state == PlayerStateDefine.BOAT_MOVE ||
                state == 32u ||
                state == 128u ||
                state == 131072u ||
                state == 2048u ||
                state == PlayerStateDefine.WALK)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Acts only in DO_BEHAVIOUR. deactiveCurrentState still applies its own whitelist check,
        /// while the speed reset and effect removal below run whenever the state was DO_BEHAVIOUR.
        /// </summary>
        public void deactiveDoBehaviorState()
        {
            if (getState() == PlayerStateDefine.DO_BEHAVIOUR)
            {
                deactiveCurrentState();
                m_dataMediator.setSkillMoveSpeed(Vector3.zero, false);

                m_playerSprite.removeActionEffects((int)SActionEffect.eActionEffect.ActionEffect_Move);
                m_playerSprite.removeActionEffects((int)SActionEffect.eActionEffect.ActionEffect_Do_Behavior);
            }
        }

        public int getID()
        {
            // -1 is returned when no player data is attached.
            if (m_playerData != null)
            {
                return m_playerData.uniqueID;
            }
            return -1;
        }
        
        public int getRoleID()
        {
            // Unlike getID, this has no guard for missing player data.
            return m_playerData.getConfigID();
        }

        public int getRoleHeight()
        {
            // A fixed value for every role. getPlayerHeight gives the sprite's measured height
            // instead.
            return 200;
        }

        public float getPlayerHeight()
        {
            return m_playerSprite.getHeight();
        }

        public float getHurtNumberOffsetY()
        {
            return m_playerSprite.getHurtNumberOffsetY();
        }

        public int getCurrentFrame()
        {
            return m_playerSprite.getCurrentFrame();
        }
        
        public Point4 getBehitScope()
        {
            RoleConfigData rc = m_playerData.getRoleConfig();
            // Null when the role has no config, so callers must check the result.
            if (rc != null)
            {
                return rc.getBehitPoint4();
            }

            return null;
        }
    
        public uint getState()
        {
            // Reads through the mediator without a null guard, unlike setState.
            return m_dataMediator.getState();
        }
    
        public void setState(uint state)
        {
            // A missing mediator makes this a silent no-op.
            if (m_dataMediator != null)
            {
                m_dataMediator.setState(state);
            }
        }
        
        public bool isWalk()
        {
            return getState() == PlayerStateDefine.WALK;
        }
 
        public uint getSubState()
        {
            return m_dataMediator.getSubState();
        }

        public uint getLastStateExceptNone()
        {
            return m_dataMediator.getLastStateExceptNone();
        }

        public Vector3 getPosition()
        {
            return m_playerSprite.getPosition();
        }

        public Vector3 getLastPosition()
        {
            return m_playerSprite.getLastPosition();
        }

        public virtual void setPosition(Vector3 position)
        {
            m_playerSprite.setPosition(position);
        }

        /// <summary>
        /// Floating and flying subtypes, and any player whose flag is 1, ignore the given position.
        /// They are only grounded, and no server notification is sent for them.
        /// </summary>
        public void setInitPosition(Vector3 position, bool keepOnGround = false, bool syncToServer = false)
        {
            Vector3 new_pos = position;
            if (m_playerData.getSubType() == CopyItemConfig.ItemSubType.HERO_FLOAT ||
                m_playerData.getSubType() == CopyItemConfig.ItemSubType.MONSTER_FLOAT ||
                m_playerData.getSubType() == CopyItemConfig.ItemSubType.NPC_FLYER ||
                m_playerData.getSubType() == CopyItemConfig.ItemSubType.FAIRY ||
                m_playerData.getSubType() == CopyItemConfig.ItemSubType.MONSTER_SKYATK ||
                getFlag() == 1)
            {
                m_playerSprite.setOnGround();
                return;
            }

            m_playerSprite.setInitPosition(new_pos, keepOnGround);
    
            // Sent only when the caller asks for it and the player is allowed to report its
            // position.
            bool b_notify = syncToServer && canNotifyPosition();
            if (b_notify)
            {
                notifyPosition(new_pos, PlayerDataMediator.isBoatMove(m_dataMediator), true, false);
            }
        }
        
        /// <summary>
        /// Does nothing without a sprite. nDirection 0 keeps the facing, 1001 turns right, and any
        /// other non-zero value turns left.
        /// </summary>
        public void setPositionDirectly(Vector3 position, int nDirection = 0, bool syncToServer = true)
        {
            if(m_playerSprite != null)
            {
                // Decided before moving, by comparing against the sprite's last position, so a
                // move to the same spot is not sent to the server.
                bool bCouldNotifyPosition = syncToServer && 
                    canNotifyPosition() && 
                    !UtilityFunction.equalsVector3(m_playerSprite.getLastPosition(), position);

                if (nDirection != 0)
                {
                    if (nDirection == 1001)
                    {
                        turnRight();
                    }
                    else
                    {
                        turnLeft();
                    }
                }

                m_playerSprite.setPositionDirectly(position);
    
                if (bCouldNotifyPosition)
                {
                    notifyPosition(position, PlayerDataMediator.isBoatMove(m_dataMediator), true, false);
                }
            }
        }

        /// <summary>
        /// Only stores the pending direction and idle position; nothing in this method moves or
        /// turns the sprite.
        /// </summary>
        public void setIdlePosition3Directly(Vector3 position, int nDirection)
        {
            m_pendingDirection = nDirection;
            m_pendingIdlePosition = position;
        }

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
        
        public void turnLeft()
        {
            m_playerSprite.turnLeft();
        }
        
        public void turnRight()
        {
            m_playerSprite.turnRight();
        }

        public bool isFaceRight()
        {
            return m_playerSprite.isFaceRight();
        }

        /// <summary>
        /// Routes an action to the state activity controller, with special cases for dead players
        /// and parameter-controlled players.
        /// </summary>
        public void doAction(IFightAction action)
        {
            // A dead or dying player drops every action. For player-type roles only, trigger-bound
            // DoBehaviorAction and DoStateAction entries (non-null point) are cached in
            // m_deadCachedActions instead.
            if (getState() == PlayerStateDefine.DEAD || getState() == PlayerStateDefine.DEADING)
            {
                if(m_playerData.getType() == RoleData.RoleType.TYPE_PLAYER)
                {
                    if(action is DoBehaviorAction)
                    {
                        if((action as DoBehaviorAction).point != null)
                        {
                            m_deadCachedActions.Add(action);
                        }
                    }
                    else if(action is DoStateAction)
                    {
                        if((action as DoStateAction).point != null)
                        {
                            m_deadCachedActions.Add(action);
                        }
                    }
                }
                return;
            }
            // While the parameter controller is disabled, the action is dropped without any
            // effect.
            if (m_enableParamController)
            {
                BeAttackAction beAttackAction = null;
                if (action is BeAttackAction)
                {
                    beAttackAction = (BeAttackAction)action;
                }

                // A hit that arrives while no parameter control is running goes straight to the
                // controller. It skips the switch to parameter control and the move-action
                // bookkeeping.
                if (beAttackAction != null && !m_paramControlling)
                {
                    doActionWithController(action, m_stateActivityController);
                    return;
                }

                set2ParamController(true);
                // While frozen, m_moveAction keeps its previous contents. Otherwise a MoveAction
                // is copied into it, and any other action marks it unused.
                if (getFrozenTime() <= 0.0f)
                {
                    if (action is MoveAction)
                    {
                        MoveAction moveAction = (MoveAction)action;
                        if (moveAction != null)
                        {
                            if (m_moveAction != moveAction)// 大多数情况下，能省一次Clone操作
                            {
                                m_moveAction.assign(moveAction);
                            }
                        }
                    }
                    else 
                    {
                        m_moveAction.used = false;
                    }
                }

                doActionWithController(action, m_stateActivityController);
            }
        }

        public bool isShowInCamera()
        {
            if (m_playerSprite != null)
            {
                return m_playerSprite.isShowInCamera();
            }
            return false;
        }

        public bool isHideInDistance()
        {
            if (m_playerSprite != null)
            {
                return m_playerSprite.isHideInDistance();
            }
            return false;
        }

        /// <summary>
        /// Runs every frame. Falling players are handled first and end the frame early. The full
        /// update runs only for some players, and header, highlight, icon, AI, key-sync and
        /// fall-audio work happen each frame whatever the throttle decided.
        /// </summary>
        public void update(float deltaTime)
        {
            //update falling down state
            if (m_dataMediator.getIsFallingDown() && !m_isInCity)
            {
                //special, like magic magnate monster.
                if (getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER &&
                    getPlayerData().getSubType() == CopyItemConfig.ItemSubType.BOSS_MAGIC_MAGNATE)
                {
                    // This boss skips the whole update while its falling flag is set, not only the
                    // fall kill.
                    return;
                }

                // A player already dead or dying falls through to the normal update instead of
                // being killed again.
                if (getState() != PlayerStateDefine.DEAD && getState() != PlayerStateDefine.DEADING)
                {
                    if (!m_ignoreFallingKill)
                    {
                        #region debug falling down
                        if (DebugInfo.DEBUG)
                        {
                            Debug.LogWarning(string.Format("Role is falling down : {0} ({1})",
                                m_playerData.getConfigID(), m_playerData.uniqueID));
                        }
                        #endregion
                        // Kills the player and notifies others; the alternative below only removes
                        // the player from the battle.
                        ApplicationControllerCenter.getInstance().battleApplicationController().killPlayerAndNoti(getID(), true, false);
                    }
                    else 
                    {
                        ApplicationControllerCenter.getInstance().battleApplicationController().removePlayerByID(getID());
                    }    
                    return;
                }
            }

            if (GameCommonInfo.bGameEditor)
            {
                updateInner(deltaTime);
            }
            else if (m_playerSprite.isShowInCamera() || isSyncKeyMode() || m_randomRemainder == GlobalTimer.frameCount % 6)
            {
                updateInner(deltaTime);
            }
            else 
            {
                // Skipped time is banked and added back in updateInner. For example, five skipped
                // frames of 0.016 s give 0.08 s, so the next full update steps 0.096 s.
                m_fPendUpdateTime += deltaTime;
            }

            if (m_headerInfo != null)
            {
                if (m_playerSprite.isHideInDistance())
                {
                    m_headerInfo.tryHide();
                    if (m_boatHeaderInfo != null)
                    {
                        m_boatHeaderInfo.tryHide();
                    }
                }
                else 
                {
                    m_headerInfo.tryShow();
                    if (m_boatHeaderInfo != null)
                    {
                        m_boatHeaderInfo.tryShow();
                    }
                }
            }

            // Highlight runs as a small state machine: 1 turns the shader flag on and moves to -1.
            // At -1, the flag turns off and the state returns to 0 once the accumulated keep time
            // reaches 0.2 s.
            m_highlightKeepTime += deltaTime;
            if (m_highlight == 1)
            {
                m_highlight = -1;
                m_playerSprite.getPlayerScript().mainRender.material.SetInt("_HighLight", 1);
            }
            else if (m_highlight == -1 && m_highlightKeepTime >= 0.2)
            {
                m_highlight = 0;
                m_playerSprite.getPlayerScript().mainRender.material.SetInt("_HighLight", 0);
            }

            if (m_locateIcon != null)
            {
                if (m_playerSprite.isCharacterType())
                {
                    // Characters anchor the icon at 70% of their height above their position;
                    // other sprite types use the sprite's global centre.
                    Vector3 offset = getPosition() + new Vector3(0.0f, getPlayerHeight() * 0.7f, 0.0f);
                    m_locateIcon.updateLocate(offset);
                }
                else 
                {
                    m_locateIcon.updateLocate(m_playerSprite.getGlobalCenter());
                }
            }

            if (m_sniper != null)
            {
                if (m_playerSprite.isCharacterType())
                {
                    Vector3 offset = getPosition() + new Vector3(0.0f, getPlayerHeight() * 0.7f, 0.0f);
                    m_sniper.updateSniper(offset);
                }
                else 
                {
                    m_sniper.updateSniper(m_playerSprite.getGlobalCenter());
                }
            }

			if (isAIScriptTime())
            {
                // When the AI script drives hit reactions, it pauses during velocity moves, dodges
                // and jumps, so it does not interrupt them. Otherwise it advances every frame,
                // converted to milliseconds.
                if (isAIScriptDoBeAttackAction())
                {
                    if (getState() != PlayerStateDefine.VELOCITY_MOVE && 
                        getState() != PlayerStateDefine.DODGE && 
                        getState() != PlayerStateDefine.JUMP)
                    {
                        m_aiReplaceExecutor.update(GlobalTimer.toMS(deltaTime));
                    }
                }
                else 
                {
                    m_aiReplaceExecutor.update(GlobalTimer.toMS(deltaTime));
                }
            }

            // Synced key-downs are discarded here without being replayed. Synced key-ups are fed
            // to the controller in arrival order and then cleared.
            m_lSyncKeydowns.Clear();

            nPendingKeyCount = m_lSyncKeyups.Count;
            for (var i = 0; i < nPendingKeyCount; ++i)
            {
                m_stateActivityController.syncKeyUpEvent(m_lSyncKeyups[i]);
            }
            m_lSyncKeyups.Clear();

            // Plays fall audio once when the player drops below the mediator's height, and stops
            // it on climbing back to that height or above. m_fallingState keeps it from restarting
            // each frame.
            if (m_dataMediator.getNeedFallingDownAudio())
            {
                if (!m_fallingState)
                {
                    if (getPosition().y < m_dataMediator.getFallingDownHeight())
                    {
                        m_fallingState = true;
                        m_playerSprite.playEnvironmentAudio(m_dataMediator.getFallingDownAudio());
                    }
                }
                else
                {
                    if (getPosition().y >= m_dataMediator.getFallingDownHeight())
                    {
                        m_fallingState = false;
                        m_playerSprite.stopEnvironmentAudio(m_dataMediator.getFallingDownAudio());
                    }
                }
            }
        }

        /// <summary>
        /// Forwarded straight to the sprite, with times in milliseconds.
        /// </summary>
        public void updateSync(int deltaMS, int timeMS)
        {
            m_playerSprite.updateSync(deltaMS, timeMS);
        }

        /// <summary>
        /// Does the real per-frame work. It folds in the time banked by update, applies the dummy
        /// and NPC special cases, and lets pause and frozen time hold back animation. The sprite
        /// and state then advance only by the part of the frame left after those end.
        /// </summary>
        protected void updateInner(float deltaTime)
        {
            deltaTime += m_fPendUpdateTime;
            m_fPendUpdateTime = 0.0f;

            // Dummies return early and never go through pause, frozen time, hurt processing or the
            // mediator update.
            if (m_playerData.getType() == RoleData.RoleType.TYPE_DUMMY)
            {
                if(m_playerData.getSubType() != CopyItemConfig.ItemSubType.DUMMY_BY_COMPOSE)
                {
                    m_playerSprite.update(deltaTime);
                    updateStateInner(deltaTime, deltaTime);

                    if (m_headerInfo != null)
                    {
                        m_headerInfo.update(false);
                    }
                }
                else
                {
                    // Composed dummies play a queue of behaviours. A head entry with loop -1 is
                    // never advanced; otherwise its time counts down by deltaTime.
                    if (m_behaviors.Count > 0)
                    {
                        BehaviorVO behavior = m_behaviors[0];
                        if (behavior.loop != -1)
                        {
                            // remove 
                            if (behavior.time <= 0.0f)
                            {
                                // The expired head is removed. If it had loops left, its count is
                                // decremented and it is played again. Otherwise the next queued
                                // entry takes its time from its animation length and starts.
                                m_behaviors.RemoveAt(0);
                                if (behavior.loop > 0)
                                {
                                    behavior.loop--;
                                    m_playerSprite.doBehavior(behavior.behavior,
                                                              null,
                                                              true,
                                                              behavior.loop > 0 ? 1 : -1, false);
                                }
                                else if (m_behaviors.Count > 0)
                                {
                                    behavior = m_behaviors[0];
                                    behavior.time = m_playerSprite.getAnimationLength(behavior.behavior);
                                    m_playerSprite.doBehavior(behavior.behavior,
                                                              null,
                                                              true,
                                                              behavior.loop > 0 ? 1 : -1, false);
                                }
                            } // update cooldown time
                            else
                            {
                                behavior.time -= deltaTime;
                            }
                        }
                    }   
                    else if (!m_playerSprite.isAnimationLoop(m_playerSprite.getCurrentBehavior()) &&
                             m_playerSprite.getAnimationProgress() >= 1.0f)
                    {
                        int behaviorId = 1;
                        if (m_dataMediator.getReplaceIdleBehavior() != -1)
                        {
                            behaviorId = m_dataMediator.getReplaceIdleBehavior();
                        }
                        else if(m_isInCity)
                        {
                            behaviorId = 7;
                        }
                        doBehavior(behaviorId);
                    }
                }

                return;
            }
            else if (m_playerData.getType() == RoleData.RoleType.TYPE_NPC)
            {
                // When the counter passes the current relax time, a new relax time between 8 and
                // 20 is drawn.
                m_doRelaxCounter += deltaTime;
                if (m_doRelaxCounter > m_doRelaxTime)
                {
                    m_doRelaxTime = UtilityFunction.rangeInt(8, 20);
                }
            }

            m_dataMediator.update(deltaTime);
            processImmediateWaitTrigger();
    
            processHurtVOs(deltaTime);

            m_updateTotalTime += deltaTime;
    
            // Counts updateInner calls, not seconds. A value of 3 cancels the bright state on the
            // third call, and off-screen throttling makes those calls less frequent.
            if (m_brightTime > 0)
            {
                m_brightTime -= 1;
                if (m_brightTime <= 0)
                {
                    cancelBrightState();
                }
            }

            // Kept in the trueDeltaTime member rather than a local; it may be cut to the unpaused
            // or unfrozen remainder below.
            trueDeltaTime = deltaTime;

            // Invincible and super-armour protection states skip pause and frozen handling
            // entirely.
            if(!(m_playerData.getProtectedState() == RoleConfigData.ProtecType.PROTECT_TYPE_WUDI ||
                 m_playerData.getProtectedState() == RoleConfigData.ProtecType.PROTECT_TYPE_BATI))
            {
                bool bResume = false;
    
                if (m_pauseTime > 0.0f)
                { 
                    // 复活后要仍旧为0
                    if (isAlive())
                    {
                        // The effect pause runs alongside the main pause. If it ends first,
                        // effects resume while the body stays paused.
                        m_pauseTime -= deltaTime;
                        if(m_effectPauseTime > 0.0f)
                        {
                            m_effectPauseTime -= deltaTime;
                            if(m_effectPauseTime <= 0.0f && m_pauseTime > 0.0f)
                            {
                                m_playerSprite.resumeEffect();
                            }
                        }
                        // Still paused: only the time-state bookkeeping advances this frame.
                        if(m_pauseTime > 0.0f)
                        {
                            doUpdateTimeState(deltaTime);
                            return;
                        }
                   
                        bResume = true;
                        // The pause ended within this frame, so only the overshoot animates. Pause
                        // 0.03 s with delta 0.05 s leaves -0.02, giving a true delta of 0.02 s.
                        trueDeltaTime = -m_pauseTime;

                    } // if (isAlive()):else
                    else 
                    {
                        m_pauseTime = 0.0f;
                    }
                }
    
                // Frozen time is ignored on the frame a pause ends. Otherwise, for example, frozen
                // 0.01 s with delta 0.016 s gives ft -0.006 and a true delta of 0.006 s.
                if (!bResume && getFrozenTime() > 0.0f)
                { 
                    // 复活后要仍旧为0
                    float ft = getFrozenTime() - deltaTime;
                    if (ft > 0.0f)
                    { 
                        doUpdateTimeState(deltaTime);
                        return;
                    }
    
                    trueDeltaTime = -ft;
                }

                // A pause or freeze ending exactly on this frame leaves no time to animate, so the
                // frame is treated as still held.
                if(trueDeltaTime <= 0.0f)
                {
                    doUpdateTimeState(deltaTime);
                    return;
                }
            }

            m_playerSprite.update(trueDeltaTime);

            updateStateInner(deltaTime, trueDeltaTime);
            
            if (m_headerInfo != null)
            {
                m_headerInfo.update(false);
            }

            // Runs after the sprite and state updates so the next frame starts from a fresh frame
            // counter.
            m_playerSprite.resetCurrentFrame();
        }

        public bool isAlive()
        {
            // A player whose HP is 0 or below, including the -1 set by setInCity, counts as not
            // alive.
            return getPlayerData().getCurrentHP() > 0.0f;
        }

        public bool canRevive()
        {
            // Only player roles can revive, and only when the fight config for the current copy
            // type exists and allows it.
            if (m_playerData.getType() == RoleData.RoleType.TYPE_PLAYER)
            {
                CopyFightConfigData cfcd = ConfigDataManagerCenter.getInstance().getData(161, 
                                    ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType()) as CopyFightConfigData;
                if (cfcd != null)
                {
                    return cfcd.getCanRevive();
                }
            }
            return false;
        }

        public bool canBeHurt()
        {
            // These three monster subtypes can never be hurt; every other role can.
            if(m_playerData.getType() == RoleData.RoleType.TYPE_MONSTER)
            {
                if(m_playerData.getSubType() == CopyItemConfig.ItemSubType.BOSS_MAGIC_MAGNATE || 
                   m_playerData.getSubType() == CopyItemConfig.ItemSubType.BOSS_LARPA ||
                   m_playerData.getSubType() == CopyItemConfig.ItemSubType.TOWER)
                {
                    return false;
                }
            }

            return true;
        }

        public void setAsDummy(bool dummy)
        {
            m_asDummy = dummy;
            // The sprite is also told whether this is a composed dummy, the subtype that
            // updateInner drives through the behaviour queue.
            m_playerSprite.setAsDummy(dummy, m_playerData.getSubType() == CopyItemConfig.ItemSubType.DUMMY_BY_COMPOSE);
        }

        public void setForbitRun(bool forbit)
        {
            m_dataMediator.setForbitRun(forbit);
        }

        public void stopMove()
        {
			// State 1 returns without issuing a stop.
			if (getState() == 1u) 
			{
				return;
			}

            Vector3 startPos = new Vector3();
            StopAction stopAction;

            startPos.x = getPosition().x;
            startPos.y = getPosition().y;
            startPos.z = getPosition().z;
            // The stop target is the current position truncated toward zero by the int casts, so
            // 3.7 becomes 3 and -2.5 becomes -2. It goes through doAction, so dead-state and
            // parameter-control rules apply.
            stopAction = new StopAction(-1, -1, -1);
            stopAction.m_destX = (int)startPos.x;
            stopAction.m_destY = (int)startPos.y;
            stopAction.m_destZ = (int)startPos.z;

            doAction(stopAction);
        }

        public bool isDummy()
        {
            return m_asDummy;
        }

        public void setPlayerControlModeChangeEventListener(IPlayerControlModeChangeEventListener listener)
        {
            m_controlModeEventListener = listener;
        }

        /// <summary>
        /// Switches to city mode. It resets the player and sets HP to -1, which isAlive reads as
        /// not alive. Non-dummies get the idle default controller. The controller set depends on
        /// whether an NPC config exists for the sprite's NPC id.
        /// </summary>
        public void setInCity()
        {
            m_dataMediator.setInCity();
            reset();

            if (m_playerData != null)
            {
                m_playerData.setHP(-1);
            }

            m_isInCity = true;
            m_isInParkour = false;

            // Dummies keep their current default controller in the city.
            if (!m_asDummy)
            {
                // force initialize
                if (m_idleDefaultController == null)
                {
                    m_idleDefaultController = new IdleStateController();
                }
                if (m_stateActivityController != null)
                {
                    m_stateActivityController.setDefaultActivityStateController(m_idleDefaultController);
                }
            }
    
            NPCConfigData npcc = ConfigDataManagerCenter.getInstance().getData(8, m_playerSprite.getNPCId()) as NPCConfigData;
            bool needInitFriendFunction = (npcc != null) ? true : false;

            if (needInitFriendFunction)
            {
                registerNpcStateControllers();
            }
            else 
            {
                registerCityStateControllers();
            }
        }
        
        /// <summary>
        /// Unlike setInCity, this neither resets the player nor touches HP, and it installs the
        /// idle default for dummies too. Non-NPC players get every state controller registered.
        /// </summary>
        public void setInCopy()
        {
            m_dataMediator.setInCopy();
            m_isInCity = false;
            m_isInParkour = false;
            
            if(m_idleDefaultController == null)
            {
                m_idleDefaultController = new IdleStateController();
            }
            if (m_stateActivityController != null)
            {
                m_stateActivityController.setDefaultActivityStateController(m_idleDefaultController);
            }
            
            NPCConfigData npcc = ConfigDataManagerCenter.getInstance().getData(8, m_playerSprite.getNPCId()) as NPCConfigData;
            bool needInitFriendFunction = (npcc != null) ? true : false;
            if (needInitFriendFunction)
            {
                registerNpcStateControllers();
            }
            else
            {
                registerAllStateControllers();
            }

            // Flagged so the big-skill controller refreshes its settings for the copy.
            if (m_bigSkillAttackStateController != null)
            {            
                m_bigSkillAttackStateController.flagSettingsDirty();
            }
        }

        /// <summary>
        /// Three cases. Entering with data mounts the data's vehicle, or picks a run default when
        /// there is none. Entering without data leaves any vehicle and plays behaviour 1. Leaving
        /// detaches the vehicle and turns off sprite parkour.
        /// </summary>
        public void setInParkour(bool value, ParkourData data)
        {
            m_dataMediator.setInParkour(value, data);
            m_isInParkour = value;

            if (value && data != null)
            {
                m_playerSprite.setVehicle(data.vehicle);
                if(data.vehicle == null)
                {
                    if(m_dataMediator.isInBoatCopy())
                    {
                        // The run default controller is created once and then reused on later
                        // calls.
                        if(m_runDefaultController == null)
                        {
                            m_runDefaultController = new BoatMoveStateController();
                        }
                        m_stateActivityController.setDefaultActivityStateController(m_runDefaultController);
                        m_playerSprite.setFreeRotate(false);               

                        // In a boat copy the parkour collider size and offset come from the
                        // carrier's entry 2, and rotation is fixed.
                        Vector2 size = m_playerData.getCarrierParkourSize(2);
                        Vector2 offset = m_playerData.getCarrierParkourOffset(2);
                        m_playerSprite.setInParkour(value, size, offset);
                    }
                    else 
                    {
                        if(m_runDefaultController == null)
                        {
                            m_runDefaultController = new WalkStateController();
                        }
                        m_stateActivityController.setDefaultActivityStateController(m_runDefaultController);
                        m_playerSprite.setFreeRotate(true);
                    }
                }
                else 
                {
                    m_playerSprite.setFreeRotate(false);
                    // With a vehicle, the run default is removed from the activity controller, but
                    // only when it is the one installed; other defaults stay.
                    if (m_stateActivityController.m_defaultStateController != null &&
                        m_stateActivityController.m_defaultStateController.Equals(m_runDefaultController))
                    {
                        m_stateActivityController.m_defaultStateController = null;
                    }
                }
            }
            else if(value)
            {
                SceneVehicleObject svo = m_playerSprite.getVehicle();
                m_playerSprite.setVehicle(null);

                if(svo != null)
                {
                    // The vehicle is taken off the sprite before it is deactivated.
                    svo.deativeVehicle();
                }

                m_playerSprite.setFreeRotate(false);
                if (m_stateActivityController.m_defaultStateController != null &&
                    m_stateActivityController.m_defaultStateController.Equals(m_runDefaultController))
                {
                    m_stateActivityController.m_defaultStateController = null;
                }
                
                m_playerSprite.doBehavior(1);
            }
            else 
            {
                m_playerSprite.setVehicle(null);
                m_playerSprite.setFreeRotate(false);
                m_playerSprite.setInParkour(false, Vector3.zero, Vector3.zero);
            }
        }

        public void setInBoatCopy(bool value)
        {
            m_dataMediator.setInBoatCopy(value);
        }

        public void setFightPlayerEventListener(IFightPlayerEventListener listener)
        {
            m_listener = listener;
        }
    
        public void setFightPlayerMoveEventListener(IFightPlayerMoveEventListener listener)
        {
            m_moveEventListener = listener;
        }

        /// <summary>
        /// The start is reported to the listener with 0 as the third argument.
        /// </summary>
        public void onStartSkillAttack(int skillID)
        {
            if (m_listener != null)
            {
                m_listener.onAttackStart(this, skillID, 0);
            }
        }

        /// <summary>
        /// Called when a parameter-controlled action ends. Its own listener is told first.
        /// Trigger-bound behaviours then run their end effects: UI triggers, notification, audio,
        /// guide and layout goal. A finished move clears the cached move action.
        /// </summary>
        public void onPlayerParamsControlCompleted(BaseParamsObject parames)
        {
            IFightAction userObject = parames.userObject;

            if(userObject != null)
            {
                if (userObject.getActionEventListener() != null)
                {
                    userObject.getActionEventListener().onActionCompleted(this, userObject);
                }

                if(userObject is DoBehaviorAction)
                {
                    if((userObject as DoBehaviorAction).point != null)
                    {
                        // Only the local player in a city gets global UI events re-enabled.
                        if(getID() == GameCommonInfo.MY_UID && m_isInCity)
                        {
                            UIRootWrapper.instance.enableGlobalEvent(this);
                        }

                        // 通知结束触发UITrigger
                        m_dataMediator.clearAppendTriggers();

                        ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger(
                            (userObject as DoBehaviorAction).point.endUITriggers,
                            (userObject as DoBehaviorAction).point.endUITrigger);

                        // Sent only when the point names a notification.
                        if(!string.IsNullOrEmpty((userObject as DoBehaviorAction).point.endNotification))
                        {
                            ApplicationFacade.getInstance().SendNotification((userObject as DoBehaviorAction).point.endNotification);
                        }

                        TriggerManager.instance.processEndTriggerAudio((userObject as DoBehaviorAction).point);

                        if (m_listener != null)
                        {
                            m_listener.onTriggerActionComplete(this, (userObject as DoBehaviorAction).point.id);
                        }

                        int sceneId = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(); 
                        ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(503,
                            new object[] {sceneId, (userObject as DoBehaviorAction).point.id});
                        // The layout goal is tried by point id first, and by point name only if
                        // the id did not finish one.
                        if(!ApplicationControllerCenter.getInstance().terrainApplicationController().tryFinishLayoutGoalByTrigger((userObject as DoBehaviorAction).point.id))
                        {
                            ApplicationControllerCenter.getInstance().terrainApplicationController().tryFinishLayoutGoalByTrigger((userObject as DoBehaviorAction).point.getPointName());
                        }
                    }
                }
                else if(userObject is MoveAction)
                {
                    m_cachedMoveAction = null;
                }
            }
        }

        /// <summary>
        /// Returns the stored pressed-key mask; getUserKeyUpCodes always reports none.
        /// </summary>
        public int getUserKeyDownCodes()
        {
            return m_pressedKeyCodes;
        }
        
        public int getUserKeyUpCodes()
        {
            return 0;
        }

        /// <summary>
        /// Prefers the controller's live key state and falls back to the stored mask when no
        /// controller exists.
        /// </summary>
        public int getRealUserKeyDownCodes()
        {
            if(m_stateActivityController != null)
            {
                return m_stateActivityController.getUserKeyDownCodes();
            }

            return getUserKeyDownCodes();
        }

        /// <summary>
        /// These getters forward to the mediator and return its lists as given.
        /// </summary>
        public List<int> getCommonAttackSkillIDArray()
        {
            return m_dataMediator.getCommonAttackList();
        }
            
        public List<int> getSkillIDArray()
        {
            return m_dataMediator.getSkillAttackList();
        }
        
        public List<int> getRemoteAttackList()
        {
            return m_dataMediator.getRemoteAttackList();
        }

        public List<int> getCommonAttackInSkyList()
        {
            return m_dataMediator.getCommonAttackInSkyList();
        }

        public List<int> getCommonRunAttackInSkyList()
        {
            return m_dataMediator.getCommonRunAttackInSkyList();
        }

        public List<int> getJumpAttackList()
        {
            return m_dataMediator.getJumpAttackList();
        }

        public List<int> getRunAttackList()
        {
            return m_dataMediator.getRunAttackList();
        }

        public List<int> getCallAttackList()
        {
            return m_dataMediator.getCallSkillList();
        }

        public List<int> getSkillAttackInSkyList()
        {
            return m_dataMediator.getSkillAttackInSkyList();
        }
        
        public int getMagicSkillAttackID()
        {
            return m_dataMediator.getCurrentMagicSkill();
        }

        /// <summary>
        /// Applies a section cached by updateMultiRoleSectionState to the idle, walk and run
        /// controllers and to the sprite, then clears the cache so it is applied once. With nothing
        /// cached, a role that has a next role id goes into DEADING.
        /// </summary>
        public void notifySectionChange()
        {
            if (m_cacheMultiRoleConfigData != null)
            {
                if (m_idleDefaultController != null)
                {
                    m_idleDefaultController.setSepecifiedBehavior(m_cacheMultiRoleConfigData.idleBehavior);
                }
                if (m_walkStateController != null)
                {
                    m_walkStateController.setSepecifiedBehavior(m_cacheMultiRoleConfigData.walkBehavior);
                }
                if (m_runStateController != null)
                {
                    m_runStateController.setSepecifiedBehavior(m_cacheMultiRoleConfigData.runBehavior);
                }

                m_playerSprite.notifySectionChange(m_cacheMultiRoleConfigData);
                m_cacheMultiRoleConfigData = null;
            }
            else 
            {
                if (m_playerData.getNextRoleID() > 0)
                {
                    setState(PlayerStateDefine.DEADING);
                }
            }
        }

        /// <summary>
        /// Moves to the next multi-role section once HP falls to its threshold.
        /// </summary>
        public void updateMultiRoleSectionState()
        {
            MultiRoleConfigData nextMRCD = m_playerData.getNextMultiRoleSection();
            if (nextMRCD != null)
            {
                if (nextMRCD.showCondition.key == 3)// Remainder HP
                {
                    float percent = m_playerData.getCurrentHP() / m_playerData.getHP();
                    // The threshold is value% plus 0.005. With value 30, HP 299 of 1000 (0.299) is
                    // at or under 0.305 and triggers, while 306 of 1000 does not.
                    float remainder = (float)nextMRCD.showCondition.value * 0.01f + 0.005f; // 修改浮点数精度
                    if (percent <= remainder)
                    {
                        // The active controller is cleared and the state set to NONE before the
                        // section is cached. The cache is read before next2MultiRoleSection
                        // advances, so it holds the section being entered.
                        m_stateActivityController.cleanCurrentActveStateController();
                        m_dataMediator.setState(PlayerStateDefine.NONE);
                        m_cacheMultiRoleConfigData = m_playerData.getNextMultiRoleSection();
                        ApplicationFacade.getInstance().SendNotification("MULTI_ROLE_SECTION_CHANGE_START", m_playerData);

                        m_playerData.next2MultiRoleSection();
                    }
                }
            }
        }

        public void setFightPlayerManager(IFightPlayerManager manager)
        {
            // Every controller in the full list gets the same manager.
            for (int i = 0, scount = m_allStateControllerList.Count; i < scount; ++i)
            {
                m_allStateControllerList[i].setFightPlayerManager(manager);
            }
        }        

        /// <summary>
        /// The index is stored and handed to the activity controller, which requires that
        /// controller to exist.
        /// </summary>
        public void setKeyIndex(int value)
        {
            m_keyIndex = value;
            m_stateActivityController.setKeyIndex(m_keyIndex);
        }

        public void activityWithState(uint state)
        {
            // Activates the state on the controller at once.
            m_stateActivityController.activeStateImmediately(state);
        }

        /// <summary>
        /// Key and joystick events go to the notify methods; the joystick result is passed back to
        /// the caller.
        /// </summary>
        public void onKeyDownEvent(int userKeyCode, float dir = 0, bool forced = false)
        {
            notifyUserKeyDown(userKeyCode, dir, forced);
        }
        
        public void onKeyUpEvent(int userKeyCode, bool forced = false)
        {
            notifyUserKeyUp(userKeyCode, forced);
        }
        
        public bool onJoystickDownEvent(int userKeyCode, float dir = 0)
        {
            return notifyUserJoystickDown(userKeyCode, dir);
        }
	}

}
