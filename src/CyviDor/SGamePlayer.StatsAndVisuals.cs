/*
 * Stat, sync-mode, scene-trigger, AI-script and on-screen feedback logic for a battle character
 * that sits on three collaborators: the sprite (m_playerSprite) for visuals, sound and geometry,
 * the data record (m_playerData) for HP/MP/SP and role config, and the mediator (m_dataMediator)
 * for state flags. Most HP/MP/SP setters write into m_playerData, clamp the value, and report
 * through m_listener.onDataChange when a listener is set. Sync modes are three independent
 * switchers; turning key sync on or off also reconfigures the sprite and may enable or disable the
 * state activity controller. Scene triggers are checked against the role's type and group, and
 * non-hero characters keep a leave-execute list that is flushed with start=false when they die.
 */
using System;
using System.Collections.Generic;
using CyviDor;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 游戏角色
    /// </summary>
    public partial class SGamePlayer
        : IPlayerSpriteEventListener
        , IPlayerSpriteFollowEventListener
        , IVirtualKeyEventListener
        , ISkillAttackEventReceiver
        , IPlayerParamsControlEventListener
        , IPlayerStateChangeEventListener
        , IFightActionEventListener
        , IFightPlayer
        , IMoveBoundProvider
    {
        protected void setProtectedState(RoleConfigData.ProtecType state)
        {
            // Any state other than the three handled ones, including a "none" value, cancels all
            // three protections at once, so no protection can linger after it is changed.
            if (state == RoleConfigData.ProtecType.PROTECT_TYPE_BATI)
            {
                // 霸体状态
                setBaTiState();
            }
            else if (state == RoleConfigData.ProtecType.PROTECT_TYPE_WUDI)
            {
                // 无敌状态
                setWuDiState();
            }
            else if (state == RoleConfigData.ProtecType.PROTECT_TYPE_CD)
            {
                // CD
                setCDState();
            }
            else
            {
                cancelBaTiState();
                cancelWuDiState();
                cancelCDState();
            }
        }

        #region IMoveBoundProvider

        public void getNearLegalBoundPoint(Vector2 pos)
        {
        }

        #endregion

        #region BattleSkillAttack

        /// <summary>
        /// Out-of-range indices, negative ones included, fall back to the first skill rather than
        /// failing; for example a list of [101, 102] with index 5 returns 101. Only an empty list
        /// gives -1.
        /// </summary>
        public int getSkillAttackSkillIDByIndex(int index)
        {
            // getSkillAttackList() is called again on each use, so the range check and the read
            // both see whatever the mediator returns at that moment.
            if (index < 0 || index >= m_dataMediator.getSkillAttackList().Count)
            {
                if (m_dataMediator.getSkillAttackList().Count > 0)
                    return m_dataMediator.getSkillAttackList()[0];
                else
                    return -1;
            }

            return m_dataMediator.getSkillAttackList()[index];
        }

        /// <summary>
        /// Same fallback rule as the normal skill lookup, applied to the run-attack list: out of
        /// range returns entry 0, and an empty list returns -1.
        /// </summary>
        public int getRunAttackSkillIDByIndex(int index)
        {
            if (index < 0 || index >= m_dataMediator.getRunAttackList().Count)
            {
                if (m_dataMediator.getRunAttackList().Count > 0)
                    return m_dataMediator.getRunAttackList()[0];
                else
                    return -1;
            }

            return m_dataMediator.getRunAttackList()[index];
        }

        /// <summary>
        /// Same fallback rule, applied to the jump-attack list held by the mediator.
        /// </summary>
        public int getJumpAttackSkillIDByIndex(int index)
        {
            if (index < 0 || index >= m_dataMediator.getJumpAttackList().Count)
            {
                if (m_dataMediator.getJumpAttackList().Count > 0)
                    return m_dataMediator.getJumpAttackList()[0];
                else
                    return -1;
            }

            return m_dataMediator.getJumpAttackList()[index];
        }

        /// <summary>
        /// Unlike the other lookups, this one reads the role config directly and has no fallback to
        /// entry 0: any index at or past the end returns -1.
        /// </summary>
        public int getUniqueSkillAttackSkillIDByIndex(int index)
        {
            List<int> skills = m_playerData.getRoleConfig().getUniqueSkillsAttackList();
            if (index < skills.Count)
                return skills[index];

            return -1;
        }

        public void setAttackCount(int count)
        {
        }

        /// <summary>
        /// Recovery is added to the temporary MP pool, not to current MP, and only while MP is
        /// below its maximum; at full MP a hit grants nothing.
        /// </summary>
        public void setOnceAttack()
        {
            if (m_playerData.getCurrentMP() < m_playerData.getMP())
            {
                m_playerData.increaseTempMPRecover((float)m_playerData.attackMPRecover() * 1);
            }
        }

        /// <summary>
        /// Recovery scales with the hit count: a per-hit value of 2 and count 3 adds 6 to the
        /// temporary pool, but only while current MP is below maximum.
        /// </summary>
        public void setBeAttackCount(int count)
        {
            if (m_playerData.getCurrentMP() < m_playerData.getMP()) 
            {
                m_playerData.increaseTempMPRecover(m_playerData.beAttackMPRecover() * count);
            }
        }

        #endregion

        #region 角色高亮处理
        public void setHighlight()
        {
            // Setting the flag and zeroing the keep time starts a fresh highlight period; the
            // shader value itself is not written here.
            m_highlight = 1;
            m_highlightKeepTime = 0.0f;
        }

        protected void cancelHighlight()
        {
            m_highlight = 0;
            // The render check goes through Unity's object truth test, so a destroyed renderer is
            // skipped as well as a missing one; the _HighLight property is reset to 0 on the
            // material.
            if (null != m_playerSprite.getPlayerScript() && m_playerSprite.getPlayerScript().mainRender)
                m_playerSprite.getPlayerScript().mainRender.material.SetInt("_HighLight",0);
        }
        #endregion

        #region 跟踪角色
        /// <summary>
        /// A target already in the list only has its listener replaced; its stored distance stays
        /// as it was, so a new distance passed for an existing target has no effect. The default
        /// distance is -1.
        /// </summary>
        public void addCloseTargetFightPlayer(IFightPlayer target, IFightPlayerCloserEventListener listener, int distance = -1)
        {
            bool bFind = false;
            // Matching is by reference equality on the target, so each target appears in the list
            // at most once.
            foreach (var item in m_closePlayerInfoList)
            {
                if (item.targetPlayer == target)
                {
                    item.listener = listener;
                    bFind = true;
                    break;
                }
            }
            if (!bFind)
            {
                CloseTargetPlayerInfo info = new CloseTargetPlayerInfo();
                info.targetPlayer = target;
                info.distance = distance;
                info.listener = listener;
                m_closePlayerInfoList.Add(info);
            }
        }
        
        public void removeCloseTargetFightPlayer(IFightPlayer target)
        {
            // The break right after Remove is what keeps this loop valid: continuing to enumerate
            // a List after changing it would throw.
            foreach (var item in m_closePlayerInfoList)
            {
                if (item.targetPlayer == target)
                {
                    m_closePlayerInfoList.Remove(item);
                    break;
                }
            }
        }
        #endregion

        #region 同步模式
        /// <summary>
        /// The order matters: the switcher and the mediator flag are turned on first, role XML is
        /// loaded before its events are fetched for the sprite's behaviour map, and the sprite is
        /// reset only after frame-sync setup.
        /// </summary>
        public void turnOnSyncKeyMode()
        {
            m_syncKeySwitcher.turnOn();
            m_dataMediator.SetSyncKey(true);
            

            // Frame-sync animation setup is done only in Host or Server mode; in other modes only
            // the key switcher, the mediator flag and the sprite reset change.
            if (BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Host
            || BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Server)
            {
                RoleConfigManager.instance.loadRoleXml(getPlayerData().getConfigID());
                m_playerSprite.turnOnSyncFrameMode();
                m_playerSprite.setSyncAnimationBehavioreMap(RoleConfigManager.instance.getRoleEvents(getPlayerData().getConfigID()));
            }
            m_playerSprite.reset();
            

            // When manual key control is off, the state activity controller is enabled so synced
            // keys can still drive the character.
            if (!isEnableKeyControl())
                enableStateActivityController();
        }

        /// <summary>
        /// Undoes sync-key mode, also forcing ignore-sync mode off, and clears both the behaviour
        /// map and the behaviour data on the sprite before resetting it.
        /// </summary>
        public void turnOffSyncKeyMode()
        {
            m_syncKeySwitcher.turnOff();
            m_dataMediator.SetSyncKey(false);
            turnOffIgnoreSyncKeyMode();

            m_playerSprite.turnOffSyncFrameMode();
            m_playerSprite.setSyncAnimationBehavioreMap(null);
            m_playerSprite.setSyncAnimationBehaviorData(null, 0);
            m_playerSprite.reset();
            
            // Mirrors the enable step in turnOnSyncKeyMode: the controller is disabled only when
            // manual key control is also off.
            if (!isEnableKeyControl())
                disableStateActivityController();
        }

        /// <summary>
        /// Force sync always marks the character as a dummy along with switching the sprite into
        /// force-sync mode.
        /// </summary>
        public void turnOnForceSyncMode()
        {
            m_forceSyncSwitcher.turnOn();        
            m_playerSprite.turnOnForceSyncMode();
    		setAsDummy(true);
        }

        public void turnOffForceSyncMode()
        {
            m_forceSyncSwitcher.turnOff();        
            m_playerSprite.turnOffForceSyncMode();
    		
    		// Turning force sync off clears the dummy mark only for roles that are not dummy-type
    		// and not the TRANSFER_GUN subtype; those keep their dummy status.
    		if (m_playerData.getType() != RoleData.RoleType.TYPE_DUMMY && m_playerData.getSubType() != CopyItemConfig.ItemSubType.TRANSFER_GUN)
    		{
    			setAsDummy(false);
    		}
        }

        public void turnOnIgnoreSyncKeyMode()
        {
            m_ignoreSyncKeySwitcher.turnOn();
        }

        public void turnOffIgnoreSyncKeyMode()
        {
            m_ignoreSyncKeySwitcher.turnOff();
        }

        public bool isSyncKeyMode()
        {
            return m_syncKeySwitcher.isOn();
        }

        public bool isForceSync()
        {
            return m_forceSyncSwitcher.isOn();
        }

        public bool isIgnoreSyncMode()
        {
            return m_ignoreSyncKeySwitcher.isOn();
        }
        #endregion

        /// <summary>
        /// A plain integer tag; nothing in this part reads it except getFlag.
        /// </summary>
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
            m_battleOver = bOver;
        }

        /// <summary>
        /// This flag only stays set until clearFlagDeadImmediately is called; it is read back
        /// through isDeadFlagImmediately.
        /// </summary>
        public void flagDeadImmediately()
        {
            m_flagDeadImmediately = true;
        }

        public bool isDeadFlagImmediately()
        {
            return m_flagDeadImmediately;
        }

        public void clearFlagDeadImmediately()
        {
            m_flagDeadImmediately = false;
        }

        public Rectangle2 getPlayerAttackRectBySkill(int skill)
        {
            return m_playerSprite.getPlayerAttackRectBySkill(skill);
        }

        /// <summary>
        /// The Z value comes from the sprite's collide-Z lookup for the given skill.
        /// </summary>
        public int getPlayerAttackZBySkill(int skill)
        {
            return m_playerSprite.getPlayerCollideZBySkill(skill);
        }

        #region 属性监控

        public PlayerDataMediator getPlayerDataMediator()
        {
            return m_dataMediator;
        }

        public bool noProtected()
        {
            return m_dataMediator.noProtected();
        }

        /// <summary>
        /// Writes current HP directly with no clamping and no broken-state check, then notifies the
        /// listener; compare setPlayerHp and changePlayerHP.
        /// </summary>
        public void setPlayerHP(float hp)
        {
            m_playerData.setCurrentHP(hp);
            if (m_listener != null)
                m_listener.onDataChange(this, m_playerData);
        }

        public void setPlayerSP(float sp)
        {
            m_playerData.setCurrentSP(sp);
            if (m_listener != null)
                m_listener.onDataChange(this, m_playerData);
        }

        public void setPlayerMP(float mp)
        {
            m_playerData.setCurrentMP(mp);
            if (m_listener != null)
                m_listener.onDataChange(this, m_playerData);
        }

        /// <summary>
        /// 同步键盘键按下事件
        /// </summary>
        /// <returns>是否已经处理：true表示child不再处理 false表示child继续处理</returns>
        public virtual bool syncKeyDownEvent(int userKeyCodes,bool notify=true)
        {

            // Each key code is stored at most once in the pressed list, and the controller is told
            // only when notify is true.
            if (!m_lSyncKeydowns.Contains(userKeyCodes))
                m_lSyncKeydowns.Add(userKeyCodes);
            // The 0 passed here is forwarded unchanged to the controller's key-down handler.
            if (notify)
                m_stateActivityController.syncKeyDownEvent(userKeyCodes, 0);
            return true;
        }

        public virtual bool syncKeyUpEvent(int userKeyCodes,bool notify=true)
        {
            // A release for a key still in the pressed list is queued in m_lSyncKeyups instead of
            // being forwarded; only keys not in that list reach the controller, and only when
            // notify is true.
            if (m_lSyncKeydowns.Contains(userKeyCodes))
                m_lSyncKeyups.Add(userKeyCodes);
            else if (notify)
                m_stateActivityController.syncKeyUpEvent(userKeyCodes);
            // Both sync key handlers always return true, which by the return contract means child
            // classes do not process the key further.
            return true;
        }

        public int getLevel()
        {
            return 0;
        }

        public bool isFaceChange()
        {
            return false;
        }

        /// <summary>
        /// 获取角色容器的旋转
        /// </summary>
        public float getPlayerContainerRotate() { return 0.0f; }

        public void setPlayerContainerRotate(float rotate)
        {
        }

        /// <summary>
        /// True only when the unique ID matches the local user ID and the role is TYPE_PLAYER;
        /// other role types with the same ID are not the main player.
        /// </summary>
        public bool isMainPlayer()
        {
            if (m_playerData.uniqueID == GameCommonInfo.MY_UID && m_playerData.getType() == RoleData.RoleType.TYPE_PLAYER)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// MP is clamped to [0, max], and data is written and the listener notified only when the
        /// clamped value actually differs from the current one. Example: current 80, max 100, mp
        /// +30 gives 110, capped to 100.
        /// </summary>
        public void changePlayerMP(float mp, bool needNotify = true)
        {
            float curMp = m_playerData.getCurrentMP();
            curMp += mp;
            curMp = Math.Min(curMp, m_playerData.getMP());
            curMp = Math.Max(0, curMp);
            if (curMp != m_playerData.getCurrentMP())
            {
                m_playerData.setCurrentMP(curMp);
                if (m_listener != null && needNotify)
                    m_listener.onDataChange(this, m_playerData);
            }
        }

        /// <summary>
        /// Same clamp to [0, max] as MP; reaching exactly full SP also marks the unique skill as
        /// ready.
        /// </summary>
        public void changePlayerSP(float sp, bool needNotify = true)
        {
            float curSp = m_playerData.getCurrentSP();
            curSp += sp;
            curSp = Math.Min(curSp, m_playerData.getSP());
            curSp = Math.Max(0, curSp);
            if (curSp != m_playerData.getCurrentSP())
            {
                m_playerData.setCurrentSP(curSp);
                // spEnough is only ever set to true here; dropping below full SP later does not
                // clear it in this method.
                if (m_playerData.getSP() == m_playerData.getCurrentSP()) {
                    m_uniqueSkillInfo.spEnough = true;
                }
                if (m_listener != null && needNotify)
                    m_listener.onDataChange(this, m_playerData);
            }
        }

    	/// <summary>
    	/// Sets HP directly and then swaps model or skin according to the role's broken info for
    	/// the new HP; no listener is notified here.
    	/// </summary>
    	public void setPlayerHp(float hp)
    	{
    		m_playerData.setCurrentHP(hp);
    		RoleConfigData roleData = m_playerData.getRoleConfig();

    		// HP is truncated to int before the lookup, so 45.9 and 45.0 resolve to the same
    		// broken entry.
    		RoleBrokenInfo info = roleData.getBrokenInfo((int)hp);
    		// Comparing by reference with the stored entry stops the model and skin from being
    		// applied again when HP changes within the same broken range; a null result is also
    		// stored, so the next non-null entry will apply.
    		if(info == m_brokenInfo)
    		{
    			return;
    		}
    		m_brokenInfo = info;
    		if(info != null)
    		{
    			// A value of -1 in either field means that part is left unchanged.
    			if(info.m_nMode != -1)
    			{
    				ChangeModel(info.m_nMode);
    			}
    			if(info.m_nTexture != -1)
    			{
    				m_playerSprite.ChangeSkin(info.m_nTexture);
    			}
    		}
    	}

        /// <summary>
        /// HP is clamped to [1, max] by default so a change cannot kill; passing ignoreMinValue
        /// lowers the floor to 0. Example: current 10, hp -15 gives -5, which becomes 1, or 0 with
        /// ignoreMinValue.
        /// </summary>
        public void changePlayerHP(float hp, bool needNotify = true, bool ignoreMinValue = false)
        {
            float curHp = m_playerData.getCurrentHP();
            curHp += hp;
            curHp = Math.Min(curHp, m_playerData.getHP());
    		curHp = Math.Max(ignoreMinValue ? 0 : 1, curHp);
            if (curHp != m_playerData.getCurrentHP())
            {
                m_playerData.setCurrentHP(curHp);
                if (m_listener != null && needNotify)
                    m_listener.onDataChange(this, m_playerData);

                // The kill is only reported inside the changed branch, so a call that leaves HP
                // unchanged never reaches it.
                if (!isAlive())
                {
                    //处理击杀逻辑
                    ApplicationControllerCenter.getInstance().battleApplicationController().killPlayerAndNoti(this.getID(), false, false);
                }
            }
        }

        /// <summary>
        /// Damage decays by protectedResume times deltaTime each call, but only while it is
        /// positive and the state is none of BE_ATTACK, DO_BEHAVIOUR and SKILLS. Example: damage
        /// 10, resume 4, delta 0.5 gives 8.
        /// </summary>
        public void recoverDamageValue(float deltaTime)
        {
            if (m_playerData.getDamageValue() > 0 && m_dataMediator.getState() != PlayerStateDefine.BE_ATTACK &&
                m_dataMediator.getState() != PlayerStateDefine.DO_BEHAVIOUR && m_dataMediator.getState() != PlayerStateDefine.SKILLS)
            {
                m_playerData.setDamageValue(m_playerData.getDamageValue() - m_playerData.getRoleConfig().getProtectedResume() * deltaTime);
            }
        }

        #endregion

        public bool canOpInParkour(uint systemKeyCode)
        {
            return false;
        }

        public int getHurtCount()
        {
            return m_hurtCount;
        }

        #region BattleTips

        public void showHP() { }

        public void hideHP() { }
        
        public void updateHP() { }

        #endregion

        #region visualObject

        /// <summary>
        /// Visibility is delegated entirely to the sprite.
        /// </summary>
        public void show()
        {
            m_playerSprite.show();
        }

        public void hide()
        {
            m_playerSprite.hide();
        }

        public void showTimeReady()
        {
            m_playerSprite.showTimeReady(this);
        }
        /// <summary>
        /// The listener is stored before the sprite runs, so any completion callback the sprite
        /// produces later can reach it.
        /// </summary>
        public void showTime(IFightPlayerShowTimeEventListener listener)
        {
            m_showTimeEventListener = listener;

            int executeMode = m_playerSprite.showTime(this, false);
            // A non-negative mode means a show-time sequence started: the character is flagged as
            // in show time, ignores gravity, and is protected only when the mode is 0.
            if (executeMode >= 0)
            {
                m_dataMediator.setIsShowTime(true);
                m_dataMediator.setIsShowTimeProtect(executeMode == 0);
                m_dataMediator.setIgnoreGravity(true);
            }
            else
            {
                //没有剧情可以演，直接回调
                m_showTimeEventListener.onFightPlayerShowTimeComplete(this);
            }
        }

        /// <summary>
        /// Like showTime but with a given script and skip flag; in addition, the local user's
        /// character has key control disabled while the script runs.
        /// </summary>
        public void showTimeWith(ShowTimeActionScript script, IFightPlayerShowTimeEventListener listener, bool skip = false)
        {
            m_showTimeEventListener = listener;
            
            int executeMode = m_playerSprite.showTimeWith(script, this, skip);
            if (executeMode >= 0)
            {
                // This compares getID(), whereas isMainPlayer compares the data's unique ID and
                // also checks the role type.
                if (this.getID() == GameCommonInfo.MY_UID)
                {
                    disableKeyControl(false);
                }
                m_dataMediator.setIsShowTime(true);
                m_dataMediator.setIsShowTimeProtect(executeMode == 0);
                m_dataMediator.setIgnoreGravity(true);
            }
            else
            {
                //没有剧情可以演，直接回调
                m_showTimeEventListener.onFightPlayerShowTimeComplete(this);
            }
        }

        public bool isShowTime(RoleSpriteConfig.ShowCondition condition, bool showTime, object[] conditionValues)
        {
            return m_playerSprite.isShowTime(condition, showTime, conditionValues);
        }

        public void showAttackEffect(int effect)
        {
        }

        /// <summary>
        /// Effects and sound both play at the sprite's current hit point; the sound is played only
        /// when the effect manager reports the effect was shown.
        /// </summary>
        public void showHitEffect(int effect)
        {
            Vector3 hitPoint = m_playerSprite.getHitPoint();
            //hit effect
            if (m_playerData.getSubType() == CopyItemConfig.ItemSubType.HIGH_WALL && isDead())
            {
                int beAttackEffect = m_playerData.getRoleConfig().getBeAttackEffect();
                if (beAttackEffect != -1)
                {
                    if (BattleEffectManger.instance.showHitEffect(beAttackEffect, hitPoint, false, m_playerData.getCacheLevel(), 1, false))
                    {
    	                m_playerSprite.playAudioEffect(SoundEffectToIDConfigData.getFrameKey( beAttackEffect ),hitPoint);
    	            }
                    return;
                }
            }

            //hit effect
            if (BattleEffectManger.instance.showHitEffect(effect, hitPoint, false, m_playerData.getCacheLevel(), 1, false))
            {
                m_playerSprite.playAudioEffect(SoundEffectToIDConfigData.getFrameKey( effect ),hitPoint);
            }
        }

        public void showDeadEffect()
        {
            BattleEffectManger.instance.showDeadEffect(m_playerData.getRoleConfig().getDeadEffect(), m_playerSprite.getVisualObject(), m_playerSprite.getSoundLocation(), m_playerData.getCacheLevel());
        }

        /// <param name="criticalType">-8:s使用技能  -7:静态buff -6:友军伤害 -5增益buff  -4buff伤害增加：-3为普通攻击命中 -2自身回血 -1一般miss; 0 一般命中  暴击：1：暴击0 2:投掷 3 出现 其他:备用</param>
    	public void showHitNumber(int number, int criticalType)
    	{
            // Zero values are dropped for every type except -1, so a miss still shows even with
            // number 0.
            if (criticalType != -1 && number == 0)
            {
                return;
            }
            // The default style only survives when none of the branches below assign one.
            BattleNumber.BNumberStyle numberStyle = BattleNumber.BNumberStyle.EnemyBeAttack;
            // Types -2 and -5 always use the HP style, whoever owns this character, and their
            // number is not clamped at zero.
            if (criticalType == -2)
            {
                numberStyle = BattleNumber.BNumberStyle.HP;
            }
            else if (criticalType == -5)
            {
                numberStyle = BattleNumber.BNumberStyle.HP;
            }
            else
            {
                // Ownership picks Self or Enemy styles; within each, -3, -6 and any type not
                // listed fall back to the plain be-attack style, and 2 and 3 share the extended
                // critical style.
                if(m_playerData.uniqueID == GameCommonInfo.MY_UID)
                {
                    if (criticalType == -1)
                    {
                        numberStyle = BattleNumber.BNumberStyle.SelfMiss;
                    }
                    else if (criticalType == 1)
                    {
                        numberStyle = BattleNumber.BNumberStyle.SelfCritical;
                    }
                    else if (criticalType == 2)
                    {
                        numberStyle = BattleNumber.BNumberStyle.SelfCriticalEx;
                    }
                    else if(criticalType == 3)
                    {
                        numberStyle = BattleNumber.BNumberStyle.SelfCriticalEx;
                    }
                    else if(criticalType == -3)
                    {
                        numberStyle = BattleNumber.BNumberStyle.SelfBeAttack;
                    }
                    else if(criticalType == -4)
                    {
                        numberStyle = BattleNumber.BNumberStyle.SelfBeAttackIncrease;
                    }
                    else if(criticalType == -6)
                    {
                        numberStyle = BattleNumber.BNumberStyle.SelfBeAttack;
                    }
                    else
                    {
                        numberStyle = BattleNumber.BNumberStyle.SelfBeAttack;
                    }
                }
                else
                {
                    if (criticalType == -1)
                    {
                        numberStyle = BattleNumber.BNumberStyle.EnemyMiss;
                    }
                    else if (criticalType == 1)
                    {
                        numberStyle = BattleNumber.BNumberStyle.EnemyCritical;
                    }
                    else if (criticalType == 2)
                    {
                        numberStyle = BattleNumber.BNumberStyle.EnemyCriticalEx;
                    }
                    else if(criticalType == 3)
                    {
                        numberStyle = BattleNumber.BNumberStyle.EnemyCriticalEx;
                    }
                    else if(criticalType == -3)
                    {
                        numberStyle = BattleNumber.BNumberStyle.EnemyBeAttack;
                    }
                    else if(criticalType == -4)
                    {
                        numberStyle = BattleNumber.BNumberStyle.EnemyBeAttackIncrease;
                    }
                    else if(criticalType == -6)
                    {
                        numberStyle = BattleNumber.BNumberStyle.EnemyBeAttack;
                    }
                    else
                    {
                        numberStyle = BattleNumber.BNumberStyle.EnemyBeAttack;
                    }
                }

    		    // Negative numbers are shown as 0 for every style chosen in this branch.
    		    if(number < 0)
    		    {
    			    number = 0;
    		    }
            }

            BattleNumber.showNumber(numberStyle, number, this);
    	}
        
        /// <summary>
        /// Overload for callers that already know the style; any zero value is skipped here, misses
        /// included.
        /// </summary>
        public void showHitNumber(int number, BattleNumber.BNumberStyle numberStyle)
        {
            if (number == 0)
            {
                return;
            }

            BattleNumber.showNumber(numberStyle, number, this);
        }

        #endregion

        #region changed

        public void ChangeSkin(int s)
        {
            m_playerSprite.ChangeSkin(s);
        }

        public void ChangeModel(int m)
        {
            m_playerSprite.ChangeModel(m);
        }

        public void ChangeAvatar(int avatarid)
        {
            m_playerSprite.ChangeAvatar(avatarid);
        }

        #endregion

        #region reuse
        /// <summary>
        /// A living character has its sprite reused; a dead one is only hidden.
        /// </summary>
        public void reuse()
        {
            if (isAlive())
            {
                m_playerSprite.reuse();
            }
            else
            {
                this.hide();
            }
        }
        #endregion

        public void setOwnerFightPlayer(IFightPlayer fightPlayer)
        {
            m_ownerFightPlayer = fightPlayer;
        }

        public IFightPlayer getOwnerFightPlayer()
        {
            return m_ownerFightPlayer;
        }
        public bool isDisposed()
        {
            return m_isDisposed;
        }

    	/// <summary>
    	/// The character registers itself with the sprite as follow listener only when an outer
    	/// listener exists, and forwards position events through onPositionChanged and
    	/// onPositionChangedDirectly.
    	/// </summary>
    	public void setFollowEventListener(IFightPlayerFollowEventListener listener)
    	{
            m_followEventListener = listener;
            if(m_followEventListener != null)
            {
    		    m_playerSprite.setFollowEventListener(this);
            }
            else
            {
                m_playerSprite.setFollowEventListener(null);
            }
    	}
    	public void setDoBehaviorEventListener(IFightPlayerDoBehaviorEventListener listener)
    	{
    	    m_doBehaviorEventListener = listener;
    	}

    	public void setCollisionEventListener(IFightPlayerCollisionEventListener listener)
    	{
    	    m_collisionEventListener = listener;
    	}
    	
    	public void setKeyEventListener(IFightPlayerKeyEventListener listener)
    	{
    	    m_keyEventListener = listener;
    	}

        /// <summary>
        /// Current HP is truncated to int before the add, and only the upper bound is applied.
        /// Example: current 50.7, value +10, max 55 gives 50 + 10 = 60, capped to 55. The header HP
        /// bar is refreshed as well.
        /// </summary>
        public void addCurrentHP(int value)
        {
            value = (int)m_playerData.getCurrentHP() + value;
            if (value > m_playerData.getHP()) 
            {
                value = m_playerData.getHP();
            }
            m_playerData.setCurrentHP((int)value);
            
            if (m_listener != null)
            {
                m_listener.onDataChange(this, m_playerData);
            }
            if (m_headerInfo != null)
            {
                m_headerInfo.updateHeaderHP();
            }
        }
    	/// <summary>
    	/// Same truncate-add-cap steps as addCurrentHP, for MP, but without a header refresh.
    	/// </summary>
    	public void addCurrentMP(int value)
    	{
    		value = (int)m_playerData.getCurrentMP() + value;
            if (value > m_playerData.getMP()) 
            {
                value = m_playerData.getMP();
            }
            m_playerData.setCurrentMP((int)value);
            
            if (m_listener != null)
            {
                m_listener.onDataChange(this, m_playerData);
            }
    	}

        /// <summary>
        /// Same truncate-add-cap steps for SP; unlike changePlayerSP it does not update spEnough.
        /// </summary>
        public void addCurrentSP(int value)
        {
            value = (int)m_playerData.getCurrentSP() + value;
            if (value > m_playerData.getSP())
            {
                value = m_playerData.getSP();
            }
            m_playerData.setCurrentSP((int)value);

            if (m_listener != null)
            {
                m_listener.onDataChange(this, m_playerData);
            }
        }

        //Header info
        public void setHeaderInfo(SPlayerHeaderInfo info)
        {
            m_headerInfo = info;
        }

        /// <summary>
        /// Stored separately from the main header; processDataChange refreshes only the main one.
        /// </summary>
        public void setBoatHeaderInfo(SPlayerHeaderInfo info)
        {
            m_boatHeaderInfo = info;
        }

        public void processDataChange()
        {
            if (m_headerInfo != null)
            {
                m_headerInfo.updateHeaderHP();
            }
        }

        #region notify player enter/exit AI Area

        /// <summary>
        /// 通知进入AI区域
        /// </summary>
        public void notifyPlayerEnter(IFightPlayer player,bool addOnly=false)
        {
            // Without an NPC area on the sprite the notification is silently dropped.
            if (m_playerSprite.getNPCArea() != null)
            {
                m_playerSprite.getNPCArea().addClosePlayer(player, addOnly);
            }
        }
        
        /// <summary>
        /// 通知离开AI区域
        /// </summary>
        public void notifyPlayerExit(IFightPlayer player, bool removeOnly = false)
        {
            if (m_playerSprite.getNPCArea() != null)
            {
                m_playerSprite.getNPCArea().removeClosePlayer(player,removeOnly);
            }
        }

        #endregion
    		
    	public CollisionFlags getLastMoveCollisionFlags()
    	{
    		return m_playerSprite.getLastMoveCollisionFlags();
    	}
        #region AIReplace

        /// <summary>
        /// A null script is treated as a stop request. The executor is created on the first call
        /// and reused afterwards, with setScript replacing its script each time before
        /// ready(false).
        /// </summary>
        public void startAIScript(ShowTimeActionScript script, AIControlVO vo)
        {
            if (script == null)
            {
                stopAIScript();
                return;
            }

            m_aiControlVO = vo;

            if (m_aiReplaceExecutor == null)
            {
                m_aiReplaceExecutor = new ShowTimeActionScriptExecutor(script);

                m_aiReplaceExecutor.setPlayer(this);
            }
            if (m_aiControlVO != null)
            {
                // Attack protection is on when the control data keeps the character logically
                // invisible or forbids being attacked; with no control data, both protection and
                // invisibility are off.
                m_dataMediator.setIsBeAttackProtectTime(m_aiControlVO.keepInvisibleInLogic == true || m_aiControlVO.canBeAttack == false);
                // The executor instance is passed along with the invisibility flag, and
                // stopAIScript passes the same instance when clearing it.
                m_dataMediator.setInvisibleInLogic(m_aiControlVO.keepInvisibleInLogic, m_aiReplaceExecutor);
            }
            else
            {
                m_dataMediator.setIsBeAttackProtectTime(false);
                m_dataMediator.setInvisibleInLogic(false, m_aiReplaceExecutor);
            }
            m_aiReplaceExecutor.setScript(script);
            m_aiReplaceExecutor.ready(false);
        }

        /// <summary>
        /// The executor is stopped but kept for reuse; control data and attack protection are
        /// cleared even when no executor exists.
        /// </summary>
        public void stopAIScript()
        {
            if (m_aiReplaceExecutor != null)
            {
                m_aiReplaceExecutor.stop(false);
                m_dataMediator.setInvisibleInLogic(false, m_aiReplaceExecutor);
            }

            m_aiControlVO = null;
            m_dataMediator.setIsBeAttackProtectTime(false);
        }

        /// <summary>
        /// Pausing stops only the current action and resets states; the control data and protection
        /// flags stay as they are.
        /// </summary>
        public void pauseAIScript()
        {
            if (m_aiReplaceExecutor != null)
            {
                m_aiReplaceExecutor.stopAction();
                resetStates();
            }
        }

        /// <summary>
        /// After stopping the script, the AI controller is asked to switch AI for this character's
        /// ID.
        /// </summary>
        public void breakAIScript()
        {
            stopAIScript();
            ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(this.getID(), true);
        }

        public bool isAIScriptTime()
        {
            return (m_aiReplaceExecutor != null && m_aiReplaceExecutor.isRunning);
        }

        /// <summary>
        /// With no control data this returns true; otherwise the character must be attackable and
        /// allowed to play the be-attack action.
        /// </summary>
        public bool isAIScriptDoBeAttackAction()
        {
            return m_aiControlVO == null || (m_aiControlVO.canBeAttack && m_aiControlVO.doBeAttackAction);
        }

        public bool isAIScriptCanBeBreak() 
        { 
            return m_aiControlVO != null && m_aiControlVO.breakTrigger; 
        }

        #endregion

        #region DeadUpdate
        public void flagDeadUpdate(bool value)
        {
            m_deadUpdate = value;
        }
        #endregion

        #region 动态浮板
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

        public void setDynamicGround(bool activeOrNot, SceneDynamicGroundObject ground)
        {
            m_playerSprite.setDynamicGround(activeOrNot, ground);
        }

        public bool isOnDynamicGround(SceneDynamicGroundObject ground)
        {
            return m_playerSprite.isOnDynamicGround(ground);
        }

        public void clearDynamicGround()
        {
            m_playerSprite.clearDynamicGround();
        }

        public Vector3 getDynamicGroundCenter()
        {
            return m_playerSprite.getDynamicGroundCenter();
        }

        public Vector3 getDynamicGroundSidesLeft()
        {
            return m_playerSprite.getDynamicGroundSidesLeft();
        }

        public Vector3 getDynamicGroundSidesRight()
        {
            return m_playerSprite.getDynamicGroundSidesRight();
        }
        #endregion

        #region trigger

        /// <summary>
        /// The point is cast to each of the five trigger subtypes, so each handler gets the point
        /// only when it is of that handler's type and null otherwise. Only the action handler gets
        /// the immediate-execution and ignore-roles options.
        /// </summary>
        protected void processSceneTrigger(SceneTriggerPoint point, bool start, bool forced = false, bool forcedExecuteImmediately = false, bool forcedIgnoreRoles = false)
        {
            processSceneActionTrigger(point as SceneActionTriggerPoint, start, forced, forcedExecuteImmediately, forcedIgnoreRoles);
            processSceneCameraTrigger(point as SceneCameraTriggerPoint, start, forced);
            processSceneStateTrigger(point as SceneStateTriggerPoint, start, forced);
            processSceneObjectTrigger(point as SceneObjectTriggerPoint, start, forced);
            processSceneSystemTrigger(point as SceneSystemTriggerPoint, start, forced);

        }

        /// <summary>
        /// Non-forced checks need remaining triggers and a role match; forced checks skip the
        /// remaining count and check roles unless forcedIgnoreRoles is set.
        /// </summary>
        protected bool judgeTriggerCondition(SceneTriggerPoint point, ref bool pointExecuteImmediately, bool forced, bool forcedExecuteImmediately, bool forcedIgnoreRoles)
        {
            if (!forced) //should compare with condition when not forced
            {
                // Only a remaining count of exactly zero blocks the trigger; any other value
                // passes this check.
                if (point.getLeftTriggerCount() == 0)
                {
                    return false;
                }
                
                if (!point.canTrigger(m_playerData.getType(), m_playerData.getSubType(), m_playerData.groupID, m_playerData.subGroupID))
                {
                    return false;
                }
            }
            else //when forced, roles are only checked if they are not ignored
            {
                if (!forcedIgnoreRoles && !point.canTrigger(m_playerData.getType(), m_playerData.getSubType(), m_playerData.groupID, m_playerData.subGroupID))
                {
                    return false;
                }
                // The ref flag is only ever raised here, never cleared, so a value the caller
                // already set to true stays true.
                if (forcedExecuteImmediately)
                {
                    pointExecuteImmediately = true;
                }
            }
            return true;
        }

        /// <summary>
        /// Variant without role-ignore or immediate-execution options: a forced call passes without
        /// any check.
        /// </summary>
        protected bool judgeTriggerCondition(SceneTriggerPoint point, bool forced)
        {
            if (!forced) //should compare with condition when not forced
            {
                if (point.getLeftTriggerCount() == 0)
                {
                    return false;
                }

                if (!point.canTrigger(m_playerData.getType(), m_playerData.getSubType(), m_playerData.groupID, m_playerData.subGroupID))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The local user's hero is never tracked. The list is created on first use and holds each
        /// point once, so it can be flushed on death.
        /// </summary>
        protected void addLeaveExecuteTrigger(SceneTriggerPoint point)
        {
            if (getID() == GameCommonInfo.MY_UID) //hero should not added in this list
            {
                return;
            }

            if (m_leaveExecuteTriggers == null)
            {
                m_leaveExecuteTriggers = new List<SceneTriggerPoint>();
            }

            if (!m_leaveExecuteTriggers.Contains(point))
            {
                m_leaveExecuteTriggers.Add(point);
            }
        }

        /// <summary>
        /// Mirrors addLeaveExecuteTrigger: the hero is skipped, and a missing list or absent point
        /// is a no-op.
        /// </summary>
        protected void removeLeaveExecuteTrigger(SceneTriggerPoint point)
        {
            if (getID() == GameCommonInfo.MY_UID) //hero should not added in this list
            {
                return;
            }

            if (m_leaveExecuteTriggers == null)
            {
                return;
            }
            if (m_leaveExecuteTriggers.Contains(point))
            {
                m_leaveExecuteTriggers.Remove(point);
            }
        }

        /// <summary>
        /// Clearing triggers means running every pending leave-trigger with start=false and then
        /// emptying the list.
        /// </summary>
        protected void clearAllTriggers()
        {
            notifyAllLeaveExecuteTriggers();
        }

        protected void notifyAllLeaveExecuteTriggers()
        {
            if (m_leaveExecuteTriggers == null)
            {
                return;
            }
            if (m_leaveExecuteTriggers.Count <= 0)
            {
                return;
            }

            // The count is read once and the loop runs from last to first, so if processing
            // removes the current entry, the entries still to visit do not shift.
            int count = m_leaveExecuteTriggers.Count;
            for (int i = count - 1; i >= 0; --i)
            {
                //notify trigger collision
                processSceneTrigger(m_leaveExecuteTriggers[i], false);
            }

            // Cleared after the loop, so every tracked point gets exactly one leave call per
            // flush.
            m_leaveExecuteTriggers.Clear();
        }

        #endregion

        #region 强制行为标记
        /// <summary>
        ///是否已静止
        /// </summary>
        public bool isStatic()
        {
            return m_dataMediator.isStatic();
        }
        #endregion

    	#region 玩家需要强制进行死亡
    	/// <summary>
    	/// Removal always clears both the mediator's battle buffs and their effects, with no flag
    	/// to skip either.
    	/// </summary>
    	public void clearOnRemove()
    	{
    		m_dataMediator.clearAllBattleBuffs();
    		clearAllBattleBuffEffets();
    	}
    	
    	/// <summary>
    	/// Marks the character as cleared first. Triggers are flushed only for characters other
    	/// than the local user's hero, buffs only when asked, and key state is always reset.
    	/// </summary>
    	public void clearOnDead(bool clearBattleBuff)
    	{
    		flagClearOnDead(true);
    		if (getID() != GameCommonInfo.MY_UID)
    		{
    			clearAllTriggers();
    		}
    		
    		if (clearBattleBuff)
    		{
    			m_dataMediator.clearAllBattleBuffs();
    			clearAllBattleBuffEffets();
    		}
            m_stateActivityController.resetKeyState();
    	}
        
        public bool hasClearOnDead()
    	{
    		return m_bClearOnDead;
    	}

        public void flagClearOnDead(bool bFlag)
        {
    	    m_bClearOnDead = bFlag;
        }

        /// <summary>
        /// Actions cached while dead are replayed from the end of the list, so the most recently
        /// cached action runs first.
        /// </summary>
        public void continueOnRevive()
        {
            if (m_deadCachedActions.Count <= 0)
            {
                return;
            }
            IFightAction action = null;
            while (m_deadCachedActions.Count > 0)
            {
                action = m_deadCachedActions[m_deadCachedActions.Count - 1];
                m_deadCachedActions.RemoveAt(m_deadCachedActions.Count - 1);

                doAction(action);
            }
        }
        #endregion

        #region 更改技能信息
        public void setCustomOwnSkillID(int skillID)
        {
            m_customOwnSkillID = skillID;
        }

        public int getCustomOwnSkillID()
        {
            return m_customOwnSkillID;
        }

        #endregion

    	#region 受击音效
        
        /// <summary>
        /// Each call raises the touch-block counter, and the prompt is shown unless only the block
        /// is wanted; in the game editor nothing changes, the counter included.
        /// </summary>
        protected void showActionTriggerState(bool justListenBlockTouch = false)
        {
            if (GameCommonInfo.bGameEditor)
            {
                return;
            }
            if (!justListenBlockTouch)
            {
                showPrompt(2, true);
            }
            ++m_touchBlockCounter;
        }

        /// <summary>
        /// The prompt is always hidden. A forced call zeroes the counter; otherwise it drops by one
        /// and never below zero, so shows and hides must pair up for it to reach zero.
        /// </summary>
        protected void hideActionTriggerState(bool force = false)
        {
            if (GameCommonInfo.bGameEditor)
            {
                return;
            }
            showPrompt(2, false);
            if (force)
            {
                m_touchBlockCounter = 0;
            }
            else
            {
                if (m_touchBlockCounter > 0)
                {
                    --m_touchBlockCounter;
                }
            }
        }

        public void playHitVoice()
        {
            // Returns quietly when the data or the role config is missing, so no sound is
            // attempted.
            if(null == m_playerData)
            {
                return;
            }
            if(null == m_playerData.getRoleConfig())
            {
                return;
            }

            // When the sprite's current behaviour is one of the listed IDs, the role's second
            // be-attack voice plays; any other behaviour plays the normal one.
            if(m_playerSprite.getCurrentBehavior() == 105 
                || m_playerSprite.getCurrentBehavior() == 155 
                || m_playerSprite.getCurrentBehavior() == 305 
                || m_playerSprite.getCurrentBehavior() == 355
                || m_playerSprite.getCurrentBehavior() == 405
                || m_playerSprite.getCurrentBehavior() == 455
                || m_playerSprite.getCurrentBehavior() == 205
                || m_playerSprite.getCurrentBehavior() == 255
                )
            {
                m_playerSprite.playAudioEffect(m_playerData.getRoleConfig().getBeattack2Vocal());
            }else
            {
                m_playerSprite.playAudioEffect(m_playerData.getRoleConfig().getBeattackVocal());
            }
        }
    	#endregion

        #region CachedAI
        public void setAIScript(IAIBase aiScript)
        {
            m_cachedAiScript = aiScript;
        }

        public IAIBase getAIScript()
        {
            return m_cachedAiScript;
        }
        #endregion

        #region 增加角色状态位置同步
        /// <summary>
        /// The mediator receives the gap between the server position and the live or cached local
        /// position, passed as both of its arguments. Example: server (5,0,0) and local (3,0,0)
        /// give (2,0,0).
        /// </summary>
        public void setSyncPosition(Vector3 vServerPos, bool useCache = false)
        {
            Vector3 offSet = vServerPos - (useCache ? this.getCachedPosition() : this.getPosition());
            m_dataMediator.setSyncPosition(offSet, offSet); 
        }

        #endregion

        #region 角色位置
        public Vector3 getCachedPosition()
        {
            // With no sprite, the origin is returned instead of a position.
            if (m_playerSprite != null)
            {
                return m_playerSprite.getCachedPosition();
            }
            return Vector3.zero;
        }
        #endregion

        #region 无视下落击杀
        public void setIgnoreFallingKill(bool value)
        {
            m_ignoreFallingKill = value;        
        }

    	public void onPositionChangedDirectly(SPlayerSprite pPlayerSprite, Vector3 position)
    	{
    	    if(m_followEventListener != null)
    		{
    	        m_followEventListener.onFightPlayerPositionChangedDirectly(this, position);
    		}
    	}
    	
    	public void onPositionChanged(SPlayerSprite pPlayerSprite, Vector3 position, Vector3 offset)
    	{
    	    if(m_followEventListener != null)
    		{
    	        m_followEventListener.onFightPlayerPositionChanged(this, position, offset);
    		}
    	}

        #endregion
        #region 按键相关
        /// <summary>
        /// A key is usable unless it is in the forbidden list.
        /// </summary>
        protected bool isKeyAvailable(int keyCode)
        {
            if (m_currentForbiddenKeys.Contains(keyCode))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Keys are added at most once, so a single removeForbiddenKey call always makes the key
        /// usable again.
        /// </summary>
        protected void addForbiddenKey(int keyCode)
        {
            if (!m_currentForbiddenKeys.Contains(keyCode))
            {
                m_currentForbiddenKeys.Add(keyCode);
            }
        }

        protected void removeForbiddenKey(int keyCode)
        {
            if (m_currentForbiddenKeys.Contains(keyCode))
            {
                m_currentForbiddenKeys.Remove(keyCode);
            }
        }

        #endregion
    }
}
