/*
 * Resolves combat among a list of fighters. It keeps the fighters, turns each attack frame into
 * hit tests, damage, buffs, SP gain and deaths, and forwards fighter events to one manager
 * listener. The fighter list is the shared state behind all of this: addFightPlayer inserts into
 * it (ordered by ID while syncing), update walks it each frame to rebuild the two dead lists, and
 * onAttackFrame walks it to find targets through canAttackPlayer, bounds tests and
 * needDoBeAttackAction. Three switches for sync key, force sync and ignore mode are kept here and
 * copied onto fighters, and setBattleType turns sync on for team battle types and off for the
 * rest. While syncing, each attack frame gathers HP, hurt, damage and kill results into one
 * HPSyncData and sends them as notifications only after every target has been handled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SceneProto = com.bridano.v2.scene;

namespace CyviDor
{
    /// <summary>
    /// Fighters call back into this class through IFightPlayerEventListener, and actions through
    /// IFightActionEventListener. Most of those callbacks only pass the event on to m_pListener.
    /// Attack frames are the exception and are resolved here in full, from the hit test to the sync
    /// upload.
    /// </summary>
    public class FightPlayerManager : ITerrainApplicationControllerEventListener, IFightActionEventListener, IFightPlayerEventListener, IFightPlayerManager
    {
        /// <summary>
        /// Every lookup, hit test and per-frame update walks this list in order. While sync is
        /// active, addFightPlayerToList keeps it in an ID-based order, so peers that build the same
        /// list visit targets in the same sequence during onAttackFrame.
        /// </summary>
        private List<IFightPlayer> m_fightPlayerList = new List<IFightPlayer>();
        /// <summary>
        /// Refilled on each update call with the fighters whose isDead() is true. It is cleared at
        /// the start of the next update, so callers only ever see the latest frame's results.
        /// </summary>
        private List<IFightPlayer> m_deadPlayerList = new List<IFightPlayer>();
        /// <summary>
        /// Refilled on each update call with fighters that are no longer alive and have not been
        /// flagged yet. flagDeadImmediately marks each one, so a fighter is added here on one frame
        /// only.
        /// </summary>
        private List<IFightPlayer> m_deadPlayerListImmediately = new List<IFightPlayer>();
        /// <summary>
        /// Set by addFightPlayer when the added fighter's ID equals GameCommonInfo.MY_UID. It is
        /// the only fighter that gets the ignore-sync mode, and it is always included when sync or
        /// force sync is turned off. Removing fighters does not clear this reference.
        /// </summary>
        private IFightPlayer m_myFighter;
        private FightCollisionDetectorWithRectangle m_collisionDetector = new FightCollisionDetectorWithRectangle();
        /// <summary>
        /// Fills a fresh HitVO for each target in onAttackFrame. Every later step for that target
        /// (copy lemma bonuses, battle buffs, HP, SP and sync data) reads or adjusts that HitVO.
        /// </summary>
        private FightAttackResultCalculation m_hitCalculation = new FightAttackResultCalculation();
        /// <summary>
        /// The single outside observer. Every notify helper checks it for null first, so events
        /// raised before setFightPlayerManagerEventListener is called are dropped, not queued.
        /// </summary>
        private IFightPlayerManagerEventListener m_pListener;
        /// <summary>
        /// Written only by setBattleType. isSyncKeyMode reads it to drop sync for a lone team PVP
        /// player, and the SP rule in onAttackFrame gives no SP from hits in team activity battles.
        /// </summary>
        private BattleStateDefine.BattleType m_battleType;
        private BattleStateDefine.BattleState m_battleState;
        /// <summary>
        /// Starts off. setBattleType turns it on for team battle types, and isSyncKeyMode still
        /// reports off for team PVP with one member or fewer even while it is on.
        /// </summary>
        private SignalSwitcher m_syncKeyModeSwitcher = new SignalSwitcher(false);
        /// <summary>
        /// Starts off. While on, onAttackFrame skips its HP calculation and sync data gathering for
        /// each target and sends no sync data at the end, and addFightPlayer always sorts new
        /// fighters into the list.
        /// </summary>
        private SignalSwitcher m_syncForceModeSwitcher = new SignalSwitcher(false);
        /// <summary>
        /// Starts off. Unlike the other two switches it is pushed only to m_myFighter, and while on
        /// it stops addFightPlayer from sorting unless force sync is also on.
        /// </summary>
        private SignalSwitcher m_ignoreSyncKeyModeSwitcher = new SignalSwitcher(false);
        /// <summary>
        /// Creates the attack, be-attack and dead-fly actions used here. Each action built for a
        /// target is handed back through unuseAction once the target has started it.
        /// </summary>
        private FightActionController m_actionController = new FightActionController();
        /// <summary>
        /// While true, onAttackFrame and the guide-mode revive leave fighter HP unchanged, though
        /// damage is still calculated and shown. setBattleOver also pushes the value to every
        /// listed fighter.
        /// </summary>
        private bool m_battleOver;
        /// <summary>
        /// Holds the fighter count taken at the start of an attack frame's hit loop. The loop runs
        /// to this count, so fighters appended while the loop runs are not tested in that frame.
        /// </summary>
        private int npCount;
        private int ndestCount;
        /// <summary>
        /// Holds the number of deaths collected by the last attack frame; onAttackFrame uses it as
        /// the bound of its death notification loop.
        /// </summary>
        private int ndeadCount;
        /// <summary>
        /// Set to true in freshman guide mode the first time a boss lands a direct hit on a player.
        /// Hits from the boss's missiles grant guide SP only after that, and nothing in this class
        /// sets it back to false.
        /// </summary>
        private bool m_temp4FreshCopyState;

        /// <summary>
        /// Empty: all state comes from the field initializers. The battle type, listener and
        /// fighters are supplied later through setBattleType, setFightPlayerManagerEventListener
        /// and addFightPlayer.
        /// </summary>
        public FightPlayerManager()
        {
        }

        /// <summary>
        /// The flag reaches only fighters already in the list. addFightPlayer does not pass it on,
        /// so a fighter added after this call keeps whatever value it had.
        /// </summary>
        public void setBattleOver(bool over)
        {
            this.m_battleOver = over;
            int nCount = m_fightPlayerList.Count;
            for (int i = 0; i < nCount; i++)
            {
                m_fightPlayerList[i].setBattleOver(this.m_battleOver);
            }
        }

        public bool isBattleOVer()
        {
            return this.m_battleOver;
        }

        /// <summary>
        /// Public so other code can push a data-change event. onAttackFrame calls it after each HP
        /// or SP write, so the listener hears about every fighter whose numbers changed.
        /// </summary>
        public void notifyListenerPlayerDataChange(IFightPlayer player)
        {
            if (m_pListener != null)
            {
                m_pListener.onPlayerDataChange(player);
            }
        }

        private void notifyListenerOnceAttack(IFightPlayer fighter, List<IFightPlayer> destFighters)
        {
        }

        private void notifyListenerPlayerDataChangeByMyself(HPSyncData vo)
        {
        }

        /// <summary>
        /// Reached both from onAttackFrame, which passes the missile's owner as the fighter, and
        /// from onMissileAttack, which passes its fighter on unchanged.
        /// </summary>
        private void notifyListenerMissileAttack(IFightPlayer fighter, MissileAction missileAction)
        {
            if (m_pListener != null)
            {
                m_pListener.onMissileAttack(fighter, missileAction);
            }
        }

        private void notifyListenerSummonAttack(IFightPlayer fighter, SummonAction summonAction)
        {
            if (m_pListener != null)
            {
                m_pListener.onSummonAttack(fighter, summonAction);
            }
        }

        /// <summary>
        /// Called only from onAttackStart after the fighter's ID has been checked against MY_UID,
        /// so the listener hears about the local player's skills only.
        /// </summary>
        private void notifyListenerMyPlayerReleaseSkill(int skillID)
        {
            if (m_pListener != null)
            {
                m_pListener.onMyPlayerReleaseSkill(skillID);
            }
        }

        private void notifyListenerMyPlayerReleaseUniqueSkill(int skillID)
        {
            if (m_pListener != null)
            {
                m_pListener.onMyPlayerReleaseUniqueSkill(skillID);
            }
        }

        private void notifyListenerMyCombo(ComboVO vo)
        {
            if (m_pListener != null)
            {
                m_pListener.onMyCombo(vo);
            }
        }

        /// <summary>
        /// Raised once for each hit on the local player inside the onAttackFrame target loop, right
        /// after its be-attack count is set, so several hits in one frame raise it several times.
        /// </summary>
        private void notifyListenerMyBeAttack()
        {
            if (m_pListener != null)
            {
                m_pListener.onMyBeAttack();
            }
        }

        /// <summary>
        /// This helper and the cooldown helpers after it pass updates on unchanged. Each one is fed
        /// by the matching cooldown callback that fighters raise, such as onCDChange or
        /// onDodgeSkillCDChange.
        /// </summary>
        private void notifyListenerCDChange(IFightPlayer fighter, List<SkillCDInfo> info)
        {
            if (m_pListener != null)
            {
                m_pListener.onSkillCDInfoChange(fighter, info);
            }
        }

        private void notifyListenerUniqueCDChange(IFightPlayer fighter, UniqueSkillInfo info)
        {
            if (m_pListener != null)
            {
                m_pListener.onUniqueSkillCDInfoChange(fighter, info);
            }
        }

        private void notifyListenerCallSkillCDChange(IFightPlayer fighter, SkillCDInfo info)
        {
            if (m_pListener != null)
            {
                m_pListener.onCallSkillCDInfoChange(fighter, info);
            }
        }

        private void notifyListenerMagicSkillCDChange(IFightPlayer fighter, SkillCDInfo info)
        {
            if (m_pListener != null)
            {
                m_pListener.onMagicSkillCDInfoChange(fighter, info);
            }
        }

        private void notifyListenerDodgeSkillCDChange(IFightPlayer fighter, SkillCDInfo info)
        {
            if (m_pListener != null)
            {
                m_pListener.onDodgeSkillCDInfoChange(fighter, info);
            }
        }

        private void notifyListenerWeaponBuffCDChange(IFightPlayer fighter, float cdLeft, float cdTotal)
        {
            if (m_pListener != null)
            {
                m_pListener.onWeaponBuffCDInfoChange(fighter, cdLeft, cdTotal);
            }
        }

        private void notifyListenerMagicSkillBuffCDChange(IFightPlayer fighter, float cdLeft, float cdTotal)
        {
            if (m_pListener != null)
            {
                m_pListener.onMagicSkillBuffCDInfoChange(fighter, cdLeft, cdTotal);
            }
        }

        /// <summary>
        /// attacker defaults to null. onAttackFrame passes the missile's owner when the attacker is
        /// a missile, which is null if that owner is no longer in the list.
        /// </summary>
        private void notifyListenerPlayerIsDead(IFightPlayer attackeo, IFightPlayer attacker = null)
        {
            if (m_pListener != null)
            {
                m_pListener.onPlayerIsDead(attackeo, attacker);
            }
        }

        private void notifyListenerPlayerPositionUpdate(IFightPlayer fightPlayer, Vector3 position)
        {
        }

        private void notifyListenerPlayerAutoFight(IFightPlayer fightPlayer, bool autoFight)
        {
        }

        /// <summary>
        /// Returns true only when every rule below passes. The order matters: the show-time
        /// protections are checked before the self check, and the group checks are checked before
        /// invisibility and invincibility.
        /// </summary>
        private bool canAttackPlayer(IFightPlayer fighter, IFightPlayer destPlayer)
        {
            // The mediator is read by almost every rule below, so a target without one is rejected
            // before any of them runs.
            if (destPlayer.getPlayerDataMediator() == null)
            {
                return false;
            }
            //Show Time
            if (destPlayer.getPlayerDataMediator().getIsShowTime())
            {
                // During show time only the show-time protection can block the hit; the idle,
                // be-attack protection and big skill rules in the other branch are not checked at
                // all.
                if (destPlayer.getPlayerDataMediator().getIsShowTimeProtect())
                {
                    return false;
                }
            }
            else
            {
                // Outside show time, the local player standing idle cannot be hit unless magic is
                // active.
                if(destPlayer.getPlayerData().uniqueID == GameCommonInfo.MY_UID && destPlayer.getState() == PlayerStateDefine.STAND_UP
                    && !MagicState.instance.isMagicNow())
                {
                    return false;
                }
                // Protection time after being hit blocks further hits until the mediator reports
                // it over.
                if (destPlayer.getPlayerDataMediator().getIsBeAttackProtectTime())
                {
                    return false;
                }
                // A target in big skill mode can be hit only while its big skill attack mode is
                // also on.
                if (destPlayer.getPlayerDataMediator().getBigSkillMode() && !destPlayer.getPlayerDataMediator().getBigSkillAttackMode())
                {
                    return false;
                }
            }
            // Self hits are rejected by comparing IDs, after the show-time rules, so this runs
            // even for targets that passed every protection.
            if (destPlayer.getID() == fighter.getID())
            {
                return false;
            }
            // Dead targets are skipped, except OBJECT subtypes, which can still be hit after
            // death.
            if (!destPlayer.isAlive() && destPlayer.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BROKEN_THING)
            {
                return false;
            }
            // Monsters of the INSIDE subtype and of the three trap subtypes can never be hit,
            // whatever their groups.
            if (destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER)
            {
                if (destPlayer.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.INSIDE)
                {
                    return false;
                }
                else if (destPlayer.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.MAGIC_TRAP)
                {
                    return false;
                }
                else if (destPlayer.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.SPECIAL_TRAP)
                {
                    return false;
                }
                else if (destPlayer.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_TRAP)
                {
                    return false;
                }
            }
            // With custom group connections on, the terrain controller alone decides which group
            // and subgroup pairs may hit each other. The sync key flag is passed along with the
            // two pairs.
            if (ApplicationControllerCenter.getInstance().terrainApplicationController().useCustomGroupConnections())
            {
                // A missile is judged by its parent owner's group and subgroup, not its own, and
                // it cannot hit anything once that owner's HP is 0 or less.
                if (fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE)
                {
                    //判定组队攻击消息中如果主人阵亡但子弹还在，则该子弹不能攻击任何目标
                    if (fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getCurrentHP() <= 0)
                    {
                        return false;
                    }
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().
                        getCustomGroupAttackConnection(fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().groupID,
                            fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().subGroupID,
                            destPlayer.getPlayerData().groupID, destPlayer.getPlayerData().subGroupID, this.isSyncKeyMode()) == false)
                    {
                        return false;
                    }
                }
                else
                {
                    // Any other attacker is judged by its own group and subgroup.
                    if(ApplicationControllerCenter.getInstance().terrainApplicationController().
                        getCustomGroupAttackConnection(fighter.getPlayerData().groupID,fighter.getPlayerData().subGroupID,
                            destPlayer.getPlayerData().groupID,destPlayer.getPlayerData().subGroupID, this.isSyncKeyMode()) == false)
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Without custom group connections, group 0 is never hittable. Members of the same
                // group cannot hit each other except in group 2, where players never hit players
                // and members of the same subgroup do not hit each other.
                if (destPlayer.getPlayerData().groupID == 0)
                {
                    return false;
                }
                // Example: attacker and target both in group 1 gives no hit; both in group 2 with
                // subgroups 1 and 2 gives a hit unless both are players; group 3 against group 1
                // passes this check.
                if(destPlayer.getPlayerData().groupID == fighter.getPlayerData().groupID)
                {
                    if(destPlayer.getPlayerData().groupID == 2)
                    {
                        if(destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER && fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
                        {
                            return false;
                        }
                        if (destPlayer.getPlayerData().subGroupID == fighter.getPlayerData().subGroupID)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                // A missile must pass the same group test a second time against its parent owner's
                // group, so it is held to its owner's allies as well as its own.
                if(fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE)
                {
                    if(fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().groupID == destPlayer.getPlayerData().groupID)
                    {
                        if(fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().groupID == 2)
                        {
                            if(fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().subGroupID == destPlayer.getPlayerData().subGroupID)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    //判定组队攻击消息中如果主人阵亡但子弹还在，则该子弹不能攻击任何目标
                    if(fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getCurrentHP() <= 0)
                    {
                        return false;
                    }
                }
            }
            //hidden fighter can't be attacked
            if (destPlayer.getPlayerDataMediator().getInvisibleInLogic())
            {
                return false;
            }
            

            if (!destPlayer.noProtected())
            {
                if (destPlayer.getSubState() == PlayerState.INVINCIBLE || destPlayer.getState() == PlayerState.INVINCIBLE)
                {
                    return false;
                }
            }
            // Super armor rejects every hit here, not only the hit reaction. A hit redirected from
            // a summon to its owner in onAttackFrame is not checked here again, so
            // needDoBeAttackAction can still receive a super armor target.
            if(destPlayer.getState() == PlayerState.SUPER_ARMOR)
            {
                return false;
            }
            // Both Hit_Completely and Null_Damage protection make the target unhittable, whatever
            // its state.
            if(destPlayer.getPlayerData().getProtectedState() == RoleConfigData.ProtecType.Hit_Completely)
            {
                return false;
            }
            else if(destPlayer.getPlayerData().getProtectedState() == RoleConfigData.ProtecType.Null_Damage)
            {
                return false;
            }
            // This repeats the invincible check without the noProtected condition, so invincible
            // players stay immune even when noProtected() is true.
            if (destPlayer.getSubState() == PlayerState.INVINCIBLE || destPlayer.getState() == PlayerState.INVINCIBLE)
            {
                // Only player targets stay immune here; a non-player that reaches this point while
                // invincible can still be hit.
                if (destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
                {
                    return false;
                }
            }
            // Checked last: a target whose sprite is hidden cannot be hit even after every logic
            // rule has passed.
            if (destPlayer.getPlayerSprite().isVisible() == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Straight-line distance between the two positions with z included; for example (0,0,0)
        /// and (3,4,0) give 5.
        /// </summary>
        private float getFighterDistance(IFightPlayer sourceFighter, IFightPlayer destFighter)
        {
            Vector3 position1 = sourceFighter.getPosition();
            Vector3 position2 = destFighter.getPosition();

            return Vector3.Distance(position1, position2);

        }

        /// <summary>
        /// Decides whether the target plays a hit reaction; damage is computed separately. Type 5
        /// has its own fly-out handling. Types 6 and 7 still react in BATI_0 or INVINCIBLE state
        /// unless the target is at or above beyondZ, and in that case the action records the
        /// target's state.
        /// </summary>
        private bool needDoBeAttackAction(IFightPlayer sourceFighter, IFightPlayer destFighter, AttackDataVo vo, IFightAction action)
        {
            // Type 5 never plays a reaction action; onAttackFrame shows only the hit effect and
            // adds damage value for it.
            if(vo.nFrameData.nBeAttackType == 5)
            {
                return false;
            }
            // A protected invincible sub-state blocks the reaction for any action type.
            if(destFighter.noProtected() == false && destFighter.getSubState() == PlayerState.INVINCIBLE)
            {
                return false;
            }
            if(destFighter.getState() == PlayerState.SUPER_ARMOR || destFighter.getState() == PlayerState.INVINCIBLE)
            {
                // The state exception below applies only to a BeAttackAction; any other action
                // type gives no reaction for a super armor or invincible target.
                BeAttackAction beActionParam = action as BeAttackAction;
                if(beActionParam != null)
                {
                    // Types other than 6 and 7 do not return here and fall through to the checks
                    // below, so they can still produce a reaction for a super armor or invincible
                    // target.
                    if((vo.nFrameData.nBeAttackType == 6) || vo.nFrameData.nBeAttackType == 7)
                    {
                        // Example: with beyondZ 2, a target at z 2.5 gives no reaction, while a
                        // target at z 1 reacts and has its current state recorded on the action.
                        if(destFighter.getPosition().z >= beActionParam.beAttackParams.beyondZ)
                        {
                            return false;
                        }
                        beActionParam.beAttackState = destFighter.getState();
                    }
                }
                else
                {
                    return false;
                }
            }
            // A target in keep-protected state 2 or with Cannot_Be_Hit_By_Action protection takes
            // the hit without a reaction, and onAttackFrame shows only a hit effect for it.
            if(destFighter.getPlayerData().getKeepProtectedState() == 2 ||
                destFighter.getPlayerData().getProtectedState() == RoleConfigData.ProtecType.Cannot_Be_Hit_By_Action)
            {
                //bati动作中免疫非bati动作
                return false;
            }
            // existFateBati returns false in this class, so this step never ends the method here.
            if(this.existFateBati(destFighter))
            {
                return false;
            }
            return true;
        }

        #region Public

        /// <summary>
        /// A team PVP fight with one team member or fewer is treated as not synced, even when the
        /// switch is on.
        /// </summary>
        public bool isSyncKeyMode()
        {
            // Example: switch on in team PVP with one member gives false; switch on in team PVE
            // with one member gives true, since only team PVP checks the member count.
            if (m_syncKeyModeSwitcher.isOn())
            {
                if (m_battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP &&
                    ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberCount() <= 1)
                {
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Only listed fighters are switched; a fighter added later gets the current mode from
        /// addFightPlayer instead.
        /// </summary>
        public void turnOnSyncKeyMode()
        {
            m_syncKeyModeSwitcher.turnOn();
            int nCount = m_fightPlayerList.Count;
            for (int i = 0; i < nCount; i++)
            {
                m_fightPlayerList[i].turnOnSyncKeyMode();
            }
        }

        /// <summary>
        /// Turning off sync also clears force sync and ignore mode for every fighter, including
        /// m_myFighter, which may not be in the list.
        /// </summary>
        public void turnOffSyncKeyMode()
        {
            m_syncKeyModeSwitcher.turnOff();
            int nCount = m_fightPlayerList.Count;
            for (int i = 0; i < nCount; i++)
            {
                m_fightPlayerList[i].turnOffSyncKeyMode();
                // Force sync is turned off on each fighter, but the manager's own force switch is
                // left as it is, so isForceSyncMode can still report on.
                m_fightPlayerList[i].turnOffForceSyncMode();
            }
            if (m_myFighter != null)
            {
                m_myFighter.turnOffSyncKeyMode();
                m_myFighter.turnOffForceSyncMode();
            }
            // Called last so that m_myFighter also leaves ignore mode when sync ends.
            this.turnOffIgnoreSyncKeyMode();
        }

        public bool isIgnoreSyncKeyMode()
        {
            return m_ignoreSyncKeyModeSwitcher.isOn();
        }

        /// <summary>
        /// Only m_myFighter is told; no other fighter receives the ignore mode, though the switch
        /// also changes how addFightPlayer orders the list.
        /// </summary>
        public void turnOnIgnoreSyncKeyMode()
        {
            m_ignoreSyncKeyModeSwitcher.turnOn();
            if (m_myFighter != null)
            {
                m_myFighter.turnOnIgnoreSyncKeyMode();
            }
        }

        public void turnOffIgnoreSyncKeyMode()
        {
            m_ignoreSyncKeyModeSwitcher.turnOff();
            if (m_myFighter != null)
            {
                m_myFighter.turnOffIgnoreSyncKeyMode();
            }
        }

        public bool isForceSyncMode()
        {
            return m_syncForceModeSwitcher.isOn();
        }

        /// <summary>
        /// Like turnOnSyncKeyMode, only listed fighters are switched, while turnOffForceSyncMode
        /// also covers m_myFighter.
        /// </summary>
        public void turnOnForceSyncMode()
        {
            m_syncForceModeSwitcher.turnOn();
            int nCount = m_fightPlayerList.Count;
            for (int i = 0; i < nCount; i++)
            {
                m_fightPlayerList[i].turnOnForceSyncMode();
            }
        }

        public void turnOffForceSyncMode()
        {
            m_syncForceModeSwitcher.turnOff();
            int nCount = m_fightPlayerList.Count;
            for (int i = 0; i < nCount; i++)
            {
                m_fightPlayerList[i].turnOffForceSyncMode();
            }
            if (m_myFighter != null)
            {
                m_myFighter.turnOffForceSyncMode();
            }
        }

        public void sortPlayer()
        {
        }

        /// <summary>
        /// Only actions derived from BaseFightAction run. The manager registers itself as the
        /// action's event listener before the fighter starts it, and any other action is dropped.
        /// </summary>
        private void doAction(IFightPlayer fightPlayer, IFightAction action)
        {
            BaseFightAction baseAction = action as BaseFightAction;
            if (baseAction != null)
            {
                baseAction.setActionEventListener(this);
                fightPlayer.doAction(action);
            }
        }

        /// <summary>
        /// nSkill is forwarded only for the local player; the type argument is not used.
        /// </summary>
        public void onAttackStart(IFightPlayer fighter, int nSkill, int type)
        {
            if(fighter.getID() == GameCommonInfo.MY_UID)
            {
                this.notifyListenerMyPlayerReleaseSkill(nSkill);
            }
        }

        public void onUniqueAttackStart(IFightPlayer fighter, int nSkill)
        {
            if (fighter.getID() == GameCommonInfo.MY_UID)
            {
                this.notifyListenerMyPlayerReleaseUniqueSkill(nSkill);
            }
        }

        public void onFateAttackStart(IFightPlayer fighter, int nFateID)
        {
        }

        /// <summary>
        /// Static and stateless, so it needs no manager instance. Example: a box of size (0.001,
        /// 0.001, 0.001) has a squared size of 0.000003, below the 0.00001 limit, so it never hits
        /// anything.
        /// </summary>
        public static bool isBoundsIntersects(Bounds bound, IFightPlayer target)
        {
            Bounds targetBound = target.getHitBounds();

            // Bounds with a size of about zero are treated as absent, so an unset box never
            // registers a hit.
            if (Vector3.SqrMagnitude(bound.size) < 0.00001f)
            {
                return false;
            }
            if (Vector3.SqrMagnitude(targetBound.size) < 0.00001f)
            {
                return false;
            }

            return bound.Intersects(targetBound);
        }

        /// <summary>
        /// Resolves one attack frame of fighter. For a plain attack it tests every listed fighter,
        /// and for each accepted target applies buffs, pauses, the hit reaction, damage, HP, SP,
        /// combo and sync data in that order. After the loop it recycles the action, reports deaths
        /// and sends the gathered sync data.
        /// </summary>
        public void onAttackFrame(IFightPlayer fighter, AttackDataVo vo)
        {
            int attackedCount = 0;
            // Set only in the missile branch; it keeps the hit test branch from running for
            // missile actions.
            bool doMissileAction = false;

            // A missile or summon action is forwarded to the listener and causes no direct damage.
            // Any other action runs a hit test against every fighter.
            IFightAction action = m_actionController.createFightActionByAttackDataVO(fighter, vo, false);
            MissileAction missileAction = null;
            SummonAction summonAction = null;
            if (action is MissileAction)
            {
                missileAction = (MissileAction)action;
            }
            else if (action is SummonAction)
            {
                summonAction = action as SummonAction;
            }

            if (missileAction != null)
            {
                doMissileAction = true;
                // Stays 0 unless the fighter is a missile whose owner was found, in which case it
                // carries the missile's own ID while fighterID carries the owner's.
                missileAction.missileFighterID = 0;
                IFightPlayer missilePlayer = fighter;
                IFightPlayer ownerFighter = missilePlayer;
                if (missilePlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE)
                {
                    // A missile uses its own custom skill ID; any other fighter uses the skill ID
                    // from the attack data.
                    missileAction.customSkillID = missilePlayer.getCustomOwnSkillID();
                    // Missile results are reported under the owner's ID. If the owner is gone, the
                    // missile itself stands in and missileFighterID stays 0.
                    ownerFighter = this.getFightPlayer(fighter.getPlayerData().getMissileOwnInfo().ownRoleData.uniqueID);
                    if(ownerFighter == null)
                    {
                        ownerFighter = missilePlayer;
                    }
                    else
                    {
                        missileAction.missileFighterID = missilePlayer.getID();
                    }
                }
                else
                {
                    missileAction.customSkillID = vo.skillInfo.getSkillID();
                }

                //这里对于子弹和其发射者，不能复用FightPlayer了
                missileAction.fighterID = ownerFighter.getID();
                // Group, subgroup and aim position are all taken from the owner, not from the
                // missile that fired, so a missile spawned by a missile carries the owner's side.
                missileAction.groupID = ownerFighter.getPlayerData().groupID;
                missileAction.subGroupID = ownerFighter.getPlayerData().subGroupID;
                // Falls back to Vector3.zero when the owner has no mediator.
                missileAction.aimPosition = ownerFighter.getPlayerDataMediator() != null ? ownerFighter.getPlayerDataMediator().getLastAimPosition() : Vector3.zero;
                // The as-cast leaves controlVo null when the frame's param is not a
                // MissileControlVO.
                missileAction.controlVo = vo.param as MissileControlVO;
                
                // Frame index 99 of a big skill fires from the stored big skill position and
                // direction.
                if(vo.skillInfo.isBigSkill() && vo.frameIndex == 99)
                {
                    missileAction.setReplacePosition(true, ownerFighter.getPlayerData().getBigSkillPosition());
                    missileAction.setLookAt(true, ownerFighter.getPlayerData().getBigSkillForward(), ownerFighter.getPlayerData().getBigSkillAngle());
                }
                notifyListenerMissileAttack(ownerFighter, missileAction);
            }
            else if (summonAction != null)
            {
                // Summon actions are passed on with the attacking fighter itself; no owner lookup
                // is done for them.
                notifyListenerSummonAttack(fighter, summonAction);
            }
            else if(!doMissileAction)
            {
                // One HPSyncData gathers results for every target hit by this frame, so the sync
                // step after the loop sends them together.
                HPSyncData hpSyncVO = new HPSyncData();
                bool bAttack = false;
                List<IFightPlayer> deadFighterList = new List<IFightPlayer>();
                this.npCount = m_fightPlayerList.Count;
                // The overall attack box; a target must touch it before the detail boxes are
                // looked at.
                Bounds attackBound = fighter.getAttackBounds();
                
                int attackBoundCount = 0;
                // When there are several detail boxes, the target must touch at least one of them
                // as well as the overall attack box.
                Bounds[] attackBounds = fighter.getDetaileAttackBoundes(ref attackBoundCount);

                bool hittedFlag = false;
                for (int ii = 0; ii < this.npCount; ii++)
                {
                    IFightPlayer destPlayer = m_fightPlayerList[ii];
                    // Stays null unless the hit is redirected from a summon to an invisible owner;
                    // then hit effects and numbers are shown on the summon that was struck.
                    IFightPlayer sourcePlayer = null;
                    //check alive or group
                    if (this.canAttackPlayer(fighter, destPlayer))
                    {
                        //check attack bounds ( attackBound vs hitBounds)
                        if(isBoundsIntersects(attackBound, destPlayer) == false)
                        {
                            continue;
                        }
                        //check detail attack bounds
                        if (attackBoundCount > 1)
                        {
                            hittedFlag = false;
                            for (int i = 0; i < attackBoundCount; i++)
                            {
                                if (isBoundsIntersects(attackBounds[i], destPlayer))
                                {
                                    hittedFlag = true;
                                    break;
                                }
                            }
                            // Example: with three detail boxes the loop stops at the first one
                            // touching the target; if none touch, the target is skipped even
                            // though the overall box matched.
                            if (!hittedFlag)
                            {
                                continue;
                            }
                        }
                        bool doingMissileBeAttackAction = false;
                        //if destPlayer is summon OR missile.. doing special action
                        if(destPlayer.getPlayerData().getSummonOwnInfo() != null && destPlayer.getPlayerData().getSummonOwnInfo().hitOwner && destPlayer.getPlayerData().getSummonOwnInfo().ownRoleData != null)
                        {
                            //missile to attack super missile's host.
                            destPlayer = this.getFightPlayer(destPlayer.getPlayerData().getSummonOwnInfo().ownRoleData.uniqueID);
                            // If the owner is not in the list, the whole hit on this summon is
                            // dropped: no buff, pause, damage or effect.
                            if(destPlayer == null)
                            {
                                continue;
                            }
                           
                            // The owner was not run through canAttackPlayer, so an invisible owner
                            // still takes the hit; only the visual feedback moves to the summon.
                            if(destPlayer.getPlayerDataMediator().getInvisibleInLogic())
                            {
                                sourcePlayer = m_fightPlayerList[ii];
                            }
                        }
                        // For a player attacker the weapon buff library is activated for its
                        // current skill, then applied to players and to monsters other than the
                        // BROKEN_THING, SEAL_BOSS and MAGIC_SOURCE subtypes.
                        if(fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
                        {
                            fighter.getPlayerDataMediator().tryActiveWeaponBuffLibrary(fighter.getCurrentSkillInfoConfig());
                            if(fighter.getPlayerDataMediator().hasWeaponBuffLibrary())
                            {
                                if(destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER ||
                                    (destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER		
                                    && destPlayer.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BROKEN_THING 		
                                    && destPlayer.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.SEAL_BOSS 	
                                    && destPlayer.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.MAGIC_SOURCE))
                                {
                                    //player attack to dest
                                    fighter.getPlayerDataMediator().tryAddWeaponBuffTo(destPlayer);
                                }
                            }
                        }
                        else if(fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE &&
                            fighter.getPlayerData().getMissileOwnInfo() != null &&
                            fighter.getPlayerData().getMissileOwnInfo().ownRoleData.getType() == RoleData.RoleType.TYPE_PLAYER)
                        {
                            // A missile fired by a player uses its owner's mediator and the
                            // owner's current skill ID, so the owner's weapon buff reaches the
                            // target.
                            fighter.getPlayerData().getMissileOwnInfo().ownDataMediator.tryActiveWeaponBuffLibrary(fighter.getPlayerData().getMissileOwnInfo().ownDataMediator.getCurrentSkillInfoID());
                            if(fighter.getPlayerData().getMissileOwnInfo().ownDataMediator.hasWeaponBuffLibrary())
                            {
                                if (destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER ||
                                    (destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER
                                    && destPlayer.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BROKEN_THING 		
                                    && destPlayer.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.SEAL_BOSS 	
                                    && destPlayer.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.MAGIC_SOURCE))
                                {
                                    fighter.getPlayerData().getMissileOwnInfo().ownDataMediator.tryAddWeaponBuffTo(destPlayer);
                                }
                            }
                        }

                        // The magic skill buff always goes through the attacking fighter's own
                        // mediator, missiles included, and only when the frame names a buff ID
                        // above 0.
                        if (vo.nFrameData.nAttackBuffID > 0)
                        {
                            fighter.getPlayerDataMediator().tryActiveMagicSkillBuff(vo.nFrameData.nAttackBuffID);
                            if(fighter.getPlayerDataMediator().hasMagicSkillBuffLibrary())
                            {
                                if (destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER ||
                                    (destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER
                                    && destPlayer.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BROKEN_THING 		
                                    && destPlayer.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.SEAL_BOSS 	
                                    && destPlayer.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.MAGIC_SOURCE))
                                {
                                    fighter.getPlayerDataMediator().tryAddMagicSkillBuffTo(destPlayer);
                                }
                            }
                        }

                        if (destPlayer.getPlayerData().uniqueID == GameCommonInfo.MY_UID)
                        {
                            //me beAttack Red
                            destPlayer.setBeAttackCount(1);
                            // Bosses hit while the local player is not the target get a highlight
                            // instead.
                            this.notifyListenerMyBeAttack();
                        }
                        else if(destPlayer.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS)
                        {
                            destPlayer.setHighlight();
                        }
                        //attacker
                        if(fighter.getPlayerData().getKeepProtectedState() != 2)//bati action
                        {
                            // The attacker pauses only when it is not in keep-protected state 2
                            // and the target is not DEAD or NEXT_ATTACK.
                            if(destPlayer.getState() != PlayerStateDefine.DEAD
                                && destPlayer.getState() != PlayerState.NEXT_ATTACK)
                            {
                                fighter.setPauseTime(vo.nFrameData.nAttackPauseTime, vo.nFrameData.nAttackEffectPauseTime, vo.nFrameData.bLastAttackPause, true);
                            }
                            
                        }
                        //fixing special monster hitback effect for monster.
                        if (destPlayer.getState() != PlayerStateDefine.DEAD
                            && destPlayer.getState() != PlayerState.NEXT_ATTACK
                            && destPlayer.getPlayerData().getKeepProtectedState() != 2
                            && destPlayer.getPlayerData().getProtectedState() != RoleConfigData.ProtecType.Cannot_Be_Hit_By_Action
                            && destPlayer.getFlag() == -1
                            && !existFateBati(destPlayer)
                            && !destPlayer.getPlayerData().getRoleConfig().isIgnoreBeattackTime())
                        {
                            // The target pause uses nBeAttackPauseTime for both values and no
                            // last-attack pause. It is skipped for targets that cannot react,
                            // fighters whose flag is not -1, and roles configured to ignore
                            // be-attack time.
                            destPlayer.setPauseTime(vo.nFrameData.nBeAttackPauseTime, vo.nFrameData.nBeAttackPauseTime, false, true);
                            //achievement
                            if(global::SceneAchievementPoint.canTriggerAchieve(SceneConfigEnums.AchievementIDs.BeFrozonByWitch))
                            {
                                // Triggered when the local player is paused by a missile whose
                                // config ID matches the one checked here and the pause time is
                                // positive.
                                if (destPlayer.getID() == GameCommonInfo.MY_UID && fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE && fighter.getPlayerData().getConfigID() == 1011200 && vo.nFrameData.nBeAttackPauseTime > 0)
                                {
                                    global::SceneAchievementPoint.triggerAchieve(SceneConfigEnums.AchievementIDs.BeFrozonByWitch);
                                }
                            }
                        }
                        
                        // Type 4 hits deal no HP loss and give no SP, combo or sync.
                        if (vo.nFrameData.nBeAttackType != 4
                            && !destPlayer.isDead())
                        {
                            // These flags are set before the reaction check, so any type other
                            // than 4 on a live target still grants SP, combo and sync even when no
                            // reaction plays.
                            doingMissileBeAttackAction = true;
                            bAttack = true;
                        }
                        //beAttack
                        bool bBeAttackAction = false;

                        bBeAttackAction = needDoBeAttackAction(fighter, destPlayer, vo, action);
                        if (bBeAttackAction)//do BE attack command fixing
                        {
                            // Flag 2 targets do not accumulate damage value.
                            if (destPlayer.getFlag() != 2)
                                destPlayer.getPlayerData().setDamageValue(destPlayer.getPlayerData().getDamageValue() + vo.nFrameData.damageValue);
                            // The factory may return the incoming action itself. Only a separate
                            // object is handed back right after use, because the incoming action
                            // is still needed for the remaining targets.
                            IFightAction act = m_actionController.createBeAttackActionByTargetFighter(action, fighter, destPlayer, vo);
                            destPlayer.doAction(act);
                            if (sourcePlayer != null)
                            {
                                sourcePlayer.showHitEffect(vo.skillInfo.getHitEffect(vo.frameIndex));
                            }
                            else
                            {
                                destPlayer.showHitEffect(vo.skillInfo.getHitEffect(vo.frameIndex));
                            }

                            attackedCount++;
                            if (act != action)
                            {
                                this.m_actionController.unuseAction(act);
                                act = null;
                            }
                        }
                        else if(vo.nFrameData.nBeAttackType == 5)//handle fly out effect.
                        {
                            // Type 5 shows the hit effect and adds damage value but plays no
                            // reaction action.
                            if (sourcePlayer != null)
                            {
                                sourcePlayer.showHitEffect(vo.skillInfo.getHitEffect(vo.frameIndex));
                            }
                            else
                            {
                                destPlayer.showHitEffect(vo.skillInfo.getHitEffect(vo.frameIndex));
                            }
                            if (destPlayer.getFlag() != 2)
                                destPlayer.getPlayerData().setDamageValue(destPlayer.getPlayerData().getDamageValue() + vo.nFrameData.damageValue);
                        }
                        else if(destPlayer.getPlayerData().getKeepProtectedState() == 2 ||
                            destPlayer.getPlayerData().getProtectedState() == RoleConfigData.ProtecType.Cannot_Be_Hit_By_Action)
                        {
                            //处于bati动作中的武器、技能打airtime的怪时给个受击光效，不受到伤害
                            if (sourcePlayer != null)
                            {
                                sourcePlayer.showHitEffect(vo.skillInfo.getHitEffect(vo.frameIndex));
                            }
                            else
                            {
                                destPlayer.showHitEffect(vo.skillInfo.getHitEffect(vo.frameIndex));
                            }
                        }

                        HitVO hitVo = new HitVO();
                        // The calculator fills hitVo for this attacker and target pair; every
                        // later step reads hitVo.hit as the base value.
                        m_hitCalculation.calculationAttackResult(vo, fighter, destPlayer, hitVo);
                        //copy lemma
                        bool invincible = false;
                        float addPer = 0.0f;
                        // Copy lemma modifiers are skipped when hitVo.type is -1. Monster
                        // attackers, or missiles owned by a monster, get damage bonuses. When the
                        // attacker is not a monster, a monster target may be made invincible
                        // instead.
                        if(hitVo.type != -1 && ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemma())
                        {
                            // A missile is classified by its owner's type and subtype, so a
                            // monster's missile gets the same bonuses as the monster.
                            bool attackIsNormalMonster = fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER && fighter.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON;
                            bool attackIsBossMonster = fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER && fighter.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS;
                            if(fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE)
                            {
                                attackIsNormalMonster = fighter.getPlayerData().getMissileOwnInfo().ownRoleData.getType() == RoleData.RoleType.TYPE_MONSTER && fighter.getPlayerData().getMissileOwnInfo().ownRoleData.getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON;
                                attackIsBossMonster = fighter.getPlayerData().getMissileOwnInfo().ownRoleData.getType() == RoleData.RoleType.TYPE_MONSTER && fighter.getPlayerData().getMissileOwnInfo().ownRoleData.getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS;
                            }
                            if (attackIsNormalMonster || attackIsBossMonster)
                            {
                                // Lemma type 2 applies to both common and boss attackers. Example:
                                // lemma 2 at 0.2 plus lemma 6 at 0.1 while a boss lives gives
                                // addPer 0.3 for a common monster.
                                if (ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemmaByType(2))
                                {
                                    addPer += ApplicationControllerCenter.getInstance().battleApplicationController().getCopyLemmaValueByType(2);
                                }

                                if(attackIsBossMonster)
                                {
                                    if(ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemmaByType(7))
                                    {
                                        int aliveNormalMonsterCount = ApplicationControllerCenter.getInstance().battleApplicationController().getAliveMonsterCountBySubType(CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON);
                                        // This bonus scales with how many normal monsters are
                                        // alive. Example: 3 alive with a lemma value of 0.1 adds
                                        // 0.3.
                                        addPer += aliveNormalMonsterCount * ApplicationControllerCenter.getInstance().battleApplicationController().getCopyLemmaValueByType(7);
                                    }
                                }
                                else
                                {
                                    if (ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemmaByType(6))
                                    {
                                        int bossCount = ApplicationControllerCenter.getInstance().battleApplicationController().getAliveMonsterCountBySubType(CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS);
                                        if(bossCount > 0)
                                        {
                                            addPer += ApplicationControllerCenter.getInstance().battleApplicationController().getCopyLemmaValueByType(6);
                                        }
                                    }

                                }
                                if(ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemmaByType(8))
                                {
                                    if(fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER)
                                    {
                                        // A maximum HP of 0 would make the division undefined, so
                                        // it is logged and adds nothing.
                                        if(fighter.getPlayerData().getHP() == 0)
                                        {
                                            DebugInfo.LogError("HP is Zero with ID:" + fighter.getPlayerData().getUID());
                                        }
                                        else
                                        {
                                            // getCurrentHP() is a float here, so the division is a
                                            // float division and hpPer falls between 0 and 1. The
                                            // bonus therefore grows as the attacker loses HP.
                                            // Example: 30 of 100 HP left with a lemma value of 0.5
                                            // adds 0.35.
                                            float hpPer = fighter.getPlayerData().getCurrentHP() / fighter.getPlayerData().getHP();
                                            addPer += (1 - hpPer) * ApplicationControllerCenter.getInstance().battleApplicationController().getCopyLemmaValueByType(8);
                                        }
                                    }
                                    else if(fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE
                                        && fighter.getPlayerData().getMissileOwnInfo().ownRoleData.getType() == RoleData.RoleType.TYPE_MONSTER)
                                    {
                                        if(fighter.getPlayerData().getMissileOwnInfo().ownRoleData.getHP() == 0)
                                        {
                                            DebugInfo.LogError("HP is Zero with ID:" + fighter.getPlayerData().getMissileOwnInfo().ownRoleData.getUID());
                                        }
                                        else
                                        {
                                            float hpPer = fighter.getPlayerData().getMissileOwnInfo().ownRoleData.getCurrentHP() / fighter.getPlayerData().getMissileOwnInfo().ownRoleData.getHP();
                                            addPer += (1 - hpPer) * ApplicationControllerCenter.getInstance().battleApplicationController().getCopyLemmaValueByType(8);
                                        }
                                    }
                                }
                            }
                            else if (destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER)
                            {
                                //normal
                                if (destPlayer.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON
                                    || (destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE && destPlayer.getPlayerData().getMissileOwnInfo().ownRoleData.getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON))
                                {
                                    // Lemma type 4 makes a common monster invincible while any
                                    // boss is alive; lemma type 5 does the same for a boss while
                                    // any common monster is alive.
                                    if (ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemmaByType(4)
                                        && ApplicationControllerCenter.getInstance().battleApplicationController().getAliveMonsterCountBySubType(CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS) > 0)
                                    {
                                        invincible = true;
                                    }
                                }
                                else if (destPlayer.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS
                                    || (destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE && destPlayer.getPlayerData().getMissileOwnInfo().ownRoleData.getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS))
                                {
                                    if (ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemmaByType(5)
                                        && ApplicationControllerCenter.getInstance().battleApplicationController().getAliveMonsterCountBySubType(CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON) > 0)
                                    {
                                        invincible = true;
                                    }
                                }
                            }                           
                        }

                        if (invincible)
                        {
                            // Every buff below multiplies hitVo.hit, so a zeroed hit also zeroes
                            // recover, extra, rebound and reduction for this target.
                            hitVo.hit = 0;
                        }
                        else if(addPer > 0)
                        {
                            // addPer is a fraction, so the hit is multiplied by (1 + addPer) and
                            // truncated. Example: hit 200 with addPer 0.25 becomes 250. invincible
                            // has priority over this and sets the hit to 0.
                            float enchanceHit = hitVo.hit * (1 + addPer);
                            hitVo.hit = (int)enchanceHit;
                        }

                        // Both default to true, so outside sync key mode every peer writes the HP
                        // of both sides.
                        bool syncAttackerHpData = true;//attacker changed
                        bool syncBeAttackerhpData = true;//be attack changed

                        // Each peer only writes HP it is responsible for. Under Server nothing
                        // changes and both sides stay true. Under Host only the sync host writes
                        // HP. Under Local a peer writes its own player's HP, plus monster HP when
                        // monster HP and hurt are not synced.
                        bool syncDataMyself = false;
                        if (isSyncKeyMode())
                        {
                            if(BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Server)
                            {
                            }
                            else if (BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Host)
                            {
                                // In host mode both sides follow whether this peer is the sync
                                // host, so non-host peers compute HP but write none.
                                syncAttackerHpData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost();
                                syncBeAttackerhpData = syncAttackerHpData;
                            }
                            else//Local             
                            {                           
                                // Example: in Local mode with SyncMonsterHP and SyncMonsterHurt
                                // both off, a monster attacker's HP is written on every peer; with
                                // either flag on, no peer writes a monster attacker's HP here.
                                if (fighter.getID() == GameCommonInfo.MY_UID
                                || (fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER && !BattleSyncSettings.SyncMonsterHP && !BattleSyncSettings.SyncMonsterHurt))
                                {
                                    syncAttackerHpData = true;
                                }
                                else
                                {
                                    syncAttackerHpData = false;
                                }
                                // The same rule holds for the target: a peer writes only its own
                                // player's HP and, when neither monster flag is set, monster HP.
                                if (destPlayer.getID() == GameCommonInfo.MY_UID
                                 || (destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER && !BattleSyncSettings.SyncMonsterHP && !BattleSyncSettings.SyncMonsterHurt))
                                {
                                    syncBeAttackerhpData = true;
                                }
                                else
                                {
                                    syncBeAttackerhpData = false;
                                }
                            }
                        }

                        //battle buff
                        if (fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER || fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER)
                        {
                            BattleBuffDataLibrary.BuffType actBuffType = fighter.getPlayerDataMediator().getBattleActBuffType();
                            // A buff type of 0 means no active battle buff, and both lookups are
                            // skipped.
                            if (actBuffType != 0)
                            {
                                int buffValue = 0;
                                // Attribute 108 adds to recover and is shown on the attacker with
                                // number type -2.
                                if (fighter.getPlayerDataMediator().getBattleBuffAttrValue(actBuffType, 108, ref buffValue))
                                {
                                    // Buff values are scaled by 0.01 twice, so a buff value of
                                    // 10000 means 100% of the hit. Example: hit 500 with buff 2000
                                    // gives 500*2000*0.0001 = 100 HP recovered.
                                    float recoverValue = (float)hitVo.hit * (float)buffValue * 0.01f * 0.01f;
                                    int recoverHP = (int)recoverValue;
                                    hitVo.recover += recoverHP;
                                    fighter.showHitNumber(recoverHP, -2);
                                }
                                // Attribute 101 adds extra damage shown on the target with number
                                // type -4. Example: hit 400 with value 500 gives 400*500*0.0001 =
                                // 20.
                                if (fighter.getPlayerDataMediator().getBattleBuffAttrValue(actBuffType, 101, ref buffValue))
                                {
                                    float extraValue = (float)hitVo.hit * (float)buffValue * 0.01f * 0.01f;
                                    int extraHit = (int)extraValue;
                                    hitVo.extra += extraHit;
                                    destPlayer.showHitNumber(extraHit, -4);
                                }
                            }
                        }
                        else if (fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE)
                        {
                            // A missile uses its parent owner's battle buffs, and only the
                            // extra-damage attribute applies; missiles get no recover here.
                            PlayerDataMediator ownerMediator = fighter.getPlayerData().getMissileOwnInfo().parentOwnDataMediator();
                            if (ownerMediator != null)
                            {
                                BattleBuffDataLibrary.BuffType ownerBuffType = ownerMediator.getBattleActBuffType();
                                if (ownerBuffType != 0)
                                {
                                    int buffValue = 0;
                                    if (ownerMediator.getBattleBuffAttrValue(ownerBuffType, 101, ref buffValue))
                                    {
                                        float extraValue = (float)hitVo.hit * (float)buffValue * 0.01f * 0.01f;
                                        int extraHit = (int)extraValue;
                                        hitVo.extra += extraHit;
                                        destPlayer.showHitNumber(extraHit, -4);
                                    }
                                }
                            }
                        }
                        // Attribute 109 on the target is returned to the attacker as rebound. For
                        // a missile it counts only when the parent owner is in the list, and the
                        // number appears on the owner.
                        if (destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER || destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER)
                        {
                            int buffValue = 0;
                            if (destPlayer.getPlayerDataMediator().getBattleBuffAttrValue(BattleBuffDataLibrary.BuffType.All, 109, ref buffValue))
                            {
                                float reboundValue = (float)hitVo.hit * (float)buffValue * 0.01f * 0.01f;
                                int reboundHP = (int)reboundValue;
                                if (fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE)
                                {
                                    IFightPlayer missileOwner = this.getFightPlayer(fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().uniqueID);
                                    if (missileOwner != null)
                                    {
                                        hitVo.rebound += reboundHP;
                                        missileOwner.showHitNumber(reboundHP, -3);
                                    }
                                }
                                else if (fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER || fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER)
                                {
                                    hitVo.rebound += reboundHP;
                                    fighter.showHitNumber(reboundHP, -3);
                                }
                            }
                            // Attribute 111 on the target lowers the damage taken and is shown
                            // with number type -5.
                            if (destPlayer.getPlayerDataMediator().getBattleBuffAttrValue(BattleBuffDataLibrary.BuffType.All, 111, ref buffValue))
                            {
                                float reductionValue = (float)hitVo.hit * (float)buffValue * 0.01f * 0.01f;
                                int reductionHP = (int)reductionValue;
                                hitVo.reduction += reductionHP;
                                destPlayer.showHitNumber(reductionHP, -5);
                            }
                        }

                        // Type 4 hits and force sync mode skip both the HP calculation and the
                        // sync data gathering for this target; SP, combo and property sync further
                        // down depend on other flags.
                        if (vo.nFrameData.nBeAttackType != 4 && !isForceSyncMode())
                        {
                            int realHitHP = 0;
                            // destHP starts at max HP and realHitHP at 0. If the branch below is
                            // skipped, these defaults are what get synced, so no kill is recorded
                            // for a target with positive max HP.
                            int destHP = destPlayer.getPlayerData().getHP();
                            int sourcePlayerHP = 0;
                            // Starts at the attacker's current HP and changes only if recover or
                            // rebound alter it below.
                            int changedSourceHP = (int)fighter.getPlayerData().getCurrentHP();

                            // Non-player targets skip local HP changes when canEnterInDuringMode()
                            // is true; player targets always run them.
                            if (!ApplicationControllerCenter.getInstance().battleApplicationController().canEnterInDuringMode() || destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
                            {
                                int hp = destPlayer.getPlayerData().getHP();
                                int changedDestHP = (int)destPlayer.getPlayerData().getCurrentHP();
                                // Damage is subtracted from the fractional current HP and
                                // truncated; a negative result is clamped to 0 before extra damage
                                // and reduction are applied, so extra damage is not absorbed by
                                // overkill. Example: current 50.7, hit 80 gives -29, clamped to 0;
                                // extra 10 gives -10, reduction 5 gives -5, and the final clamp
                                // gives 0.
                                float finalHP = destPlayer.getPlayerData().getCurrentHP() - hitVo.hit;
                                int _inalIntHP = (int)finalHP;
                                if (_inalIntHP < 0)
                                {
                                    _inalIntHP = 0;
                                }
                                if(hitVo.extra > 0)
                                {
                                    _inalIntHP -= hitVo.extra;
                                }
                                if(hitVo.reduction > 0)
                                {
                                    _inalIntHP += hitVo.reduction;
                                }
                                // The final HP is kept in the range 0..max HP, so a large
                                // reduction can never heal a target above its maximum. Example:
                                // max 100, current 98, hit 2, reduction 10 gives 106, which is
                                // clamped to 100.
                                if (_inalIntHP < 0)
                                {
                                    _inalIntHP = 0;
                                }
                                else if (_inalIntHP > hp)
                                {
                                    _inalIntHP = hp;
                                }

                                // realHitHP is the HP actually lost after clamping, not the raw
                                // hit. It can be negative when the reduction exceeds the hit, and
                                // that value is what gets reported as damage and hurt.
                                realHitHP = changedDestHP - _inalIntHP;
                                destHP = _inalIntHP;

                                // Records whether the target already got a data-change event here,
                                // so the monster refresh further down does not send a second one.
                                bool handleDestinationNotify = false;
                                if (syncBeAttackerhpData)
                                {
                                    //boss sp gain
                                    if (destPlayer.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.SEAL_BOSS)
                                    {
                                        //black boss
                                        destPlayer.getPlayerData().setCurrentHP(0);
                                        this.notifyListenerPlayerDataChange(destPlayer);
                                        handleDestinationNotify = true;
                                    }

                                    // Once the battle is over, HP stays as it is, though the
                                    // computed values are still reported.
                                    if (!m_battleOver)
                                    {
                                        // In server monster HP mode a local hit only changes the
                                        // HP of this client's own fighter. Other targets keep the
                                        // HP that was sent to them, although realHitHP and destHP
                                        // are still reported.
                                        if (!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.SERVER_SYNC_MONSTER_HP_MODE) ||
                                        destPlayer.getPlayerData().getUID() == GameCommonInfo.MY_UID)
                                        //server monster HP mode
                                        {
                                            destPlayer.getPlayerData().setCurrentHP(_inalIntHP);
                                            this.notifyListenerPlayerDataChange(destPlayer);
                                            handleDestinationNotify = true;
                                        }
                                    }                                                        
                                }

                                // The attacker's HP change is recover minus rebound, and it is
                                // applied after the target's HP has already been written. The
                                // result is capped at the attacker's max HP but not floored at 0,
                                // so a large rebound can push it below zero.
                                int deltaHP = 0;
                                //already update hp before--> airtty sp bar uncorrect.
                                if (hitVo.recover > 0)
                                {
                                    deltaHP += hitVo.recover;
                                }
                                if(hitVo.rebound > 0)
                                {
                                    deltaHP -= hitVo.rebound;
                                }
                                // Example: attacker at 80 of 100 HP with recover 30 and rebound 5:
                                // delta 25 gives 105, capped to 100, so sourcePlayerHP is -20 and
                                // changedSourceHP is 100.
                                if(deltaHP != 0)
                                {
                                    int changedAttackHP = (int)fighter.getPlayerData().getCurrentHP();
                                    // deltaHP is reused here to hold the attacker's new absolute
                                    // HP instead of a delta. sourcePlayerHP becomes the HP the
                                    // attacker lost, and changedSourceHP becomes the attacker's
                                    // new HP.
                                    float sourcePlayerFinalHP = fighter.getPlayerData().getCurrentHP() + deltaHP;
                                    deltaHP = (int)sourcePlayerFinalHP;
                                    if(deltaHP > fighter.getPlayerData().getHP())
                                    {
                                        deltaHP = fighter.getPlayerData().getHP();
                                    }
                                    sourcePlayerHP = changedAttackHP - deltaHP;
                                    changedSourceHP = deltaHP;
                                    // The attacker's HP is written only when this peer writes it
                                    // and the battle is still running; sourcePlayerHP and
                                    // changedSourceHP are kept for syncing either way.
                                    if (syncAttackerHpData && !m_battleOver)
                                    {
                                        fighter.getPlayerData().setCurrentHP(deltaHP);
                                        this.notifyListenerPlayerDataChange(fighter);
                                    }
                                }

                                //boss not show dmg number//special character ID
                                if (destPlayer.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BROKEN_THING //object
                                    && destPlayer.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.SEAL_BOSS
                                    && destPlayer.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.MAGIC_SOURCE)
                                {
                                    // No damage number is shown for BROKEN_THING, SEAL_BOSS or
                                    // MAGIC_SOURCE targets.
                                    if (!GameCommonInfo.bGameEditor)
                                    {
                                        if (sourcePlayer != null)
                                        {
                                            //hit target number and pauseTime
                                            sourcePlayer.showHitNumber(hitVo.hit, hitVo.type);
                                        }
                                        else
                                        {
                                            destPlayer.showHitNumber(hitVo.hit, hitVo.type);
                                        }
                                    }
                                    else
                                    {
                                        // The editor shows random numbers from 10 to 100 instead
                                        // of real damage.
                                        if(sourcePlayer != null)
                                        {
                                            sourcePlayer.showHitNumber(UtilityFunction.rangeInt(10, 100), 0);
                                        }
                                        else
                                        {
                                            destPlayer.showHitNumber(UtilityFunction.rangeInt(10, 100), 0);
                                        }
                                        
                                    }
                                }

                                // A monster whose HP was not written above still gets its section
                                // state refreshed and a data-change notification, so the UI
                                // updates locally.
                                if(destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER && !handleDestinationNotify)
                                {
                                    //monster show number
                                    destPlayer.updateMultiRoleSectionState();
                                    // Runs when the target's HP was not written above, for example
                                    // on a non-host peer or in server monster HP mode.
                                    this.notifyListenerPlayerDataChange(destPlayer);//fixing: notify attacker(my player)
                                }
                            }
                            
                            // Sync data is gathered only in sync key mode. The branch is picked by
                            // the frame sync mode first, then by the damage sync mode.
                            if (isSyncKeyMode())
                            {
                                //collect sync data for syncing beattack my player or attack my player
                                if (BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Server)
                                {
                                    // The hit counts as the local player's when the attacker is
                                    // the local player, a missile whose parent owner or that
                                    // owner's summoner is the local player, or a summon whose
                                    // owner is.
                                    bool bMyAttackerInRelay = fighter.getID() == GameCommonInfo.MY_UID;//fighter.getID() not player owner.
                                    if(!bMyAttackerInRelay)
                                    {
                                        if (fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE)
                                        {
                                            bMyAttackerInRelay = fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().uniqueID == GameCommonInfo.MY_UID;
                                            if(!bMyAttackerInRelay && fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getSummonOwnInfo() != null)
                                            {
                                                bMyAttackerInRelay = fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getSummonOwnInfo().parentOwnRoleData().uniqueID == GameCommonInfo.MY_UID;
                                            }
                                        }
                                        else if (fighter.getPlayerData().getSummonOwnInfo() != null)
                                        {
                                            bMyAttackerInRelay = fighter.getPlayerData().getSummonOwnInfo().parentOwnRoleData().uniqueID == GameCommonInfo.MY_UID;
                                        }
                                    }  
                                    if(bMyAttackerInRelay)
                                    {
                                        // In Server mode only damage and kills are recorded,
                                        // always under MY_UID; HP and hurt are not sent to the
                                        // relay.
                                        hpSyncVO.addDamageInfo(GameCommonInfo.MY_UID, destPlayer.getID(), realHitHP);
                                        if (destHP <= 0)
                                        {
                                            hpSyncVO.addKillInfo(GameCommonInfo.MY_UID, 1);
                                        }
                                    }
                                }
                                else if(BattleSyncSettings.DamageSyncMode == BattleSyncSettings.SyncMode.Host)
                                {
                                    // In Host damage mode only the sync host records anything, for
                                    // every non-player target whoever attacked.
                                    if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost())
                                    {
                                        //SyncVO
                                        if (destPlayer.getPlayerData().getType() != RoleData.RoleType.TYPE_PLAYER)
                                        {
                                            // SyncMonsterHP wins over SyncMonsterHurt; damage and
                                            // kill info are recorded independently of both.
                                            if (BattleSyncSettings.SyncMonsterHP)
                                            {
                                                hpSyncVO.addHPInfo(destPlayer.getID(), destHP);
                                            }
                                            else if (BattleSyncSettings.SyncMonsterHurt)
                                            {
                                                hpSyncVO.addHurtInfo(destPlayer.getID(), realHitHP);
                                            }
                                            if (BattleSyncSettings.SyncPlayerDamage)
                                            {
                                                hpSyncVO.addDamageInfo(fighter.getID(), destPlayer.getID(), realHitHP);
                                            }
                                            if (destHP <= 0)
                                            {
                                                hpSyncVO.addKillInfo(fighter.getID(), 1);
                                            }
                                        }

                                        //恢复/吸收
                                        if (fighter.getPlayerData().getType() != RoleData.RoleType.TYPE_PLAYER)
                                        {
                                            // Attacker HP sync is queued only when both rebound
                                            // and recover are non-zero. A hit that has only one of
                                            // the two is not synced by this branch.
                                            if (hitVo.rebound != 0 && hitVo.recover != 0)
                                            {
                                                if (BattleSyncSettings.SyncMonsterHP)
                                                {
                                                    hpSyncVO.addHPInfo(fighter.getID(), changedSourceHP);
                                                }
                                                else if (BattleSyncSettings.SyncMonsterHurt)
                                                {
                                                    hpSyncVO.addHurtInfo(fighter.getID(), sourcePlayerHP);
                                                }
                                                if (BattleSyncSettings.SyncPlayerDamage)
                                                {
                                                    // The roles swap here: the target is credited with
                                                    // the damage dealt back to the attacker, and with a
                                                    // kill if the attacker's HP reaches 0.
                                                    hpSyncVO.addDamageInfo(destPlayer.getID(), fighter.getID(), sourcePlayerHP);
                                                }
                                                if (changedSourceHP <= 0)
                                                {
                                                    hpSyncVO.addKillInfo(destPlayer.getID(), 1);
                                                }
                                            }                                               
                                        }
                                    }                                   
                                }
                                else if(BattleSyncSettings.DamageSyncMode == BattleSyncSettings.SyncMode.Local)
                                {
                                    //SyncData
                                    if (destPlayer.getPlayerData().getType() != RoleData.RoleType.TYPE_PLAYER)
                                    {
                                        // Same ownership chain as in Server mode, applied to hits
                                        // on non-player targets.
                                        bool bMyAttacker = fighter.getID() == GameCommonInfo.MY_UID;//fighter.getID() not player owner.
                                        if (!bMyAttacker)
                                        {
                                            if (fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE)
                                            {
                                                bMyAttacker = fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().uniqueID == GameCommonInfo.MY_UID;
                                                if (!bMyAttacker && fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getSummonOwnInfo() != null)
                                                {
                                                    bMyAttacker = fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getSummonOwnInfo().parentOwnRoleData().uniqueID == GameCommonInfo.MY_UID;
                                                }
                                            }
                                            else if (fighter.getPlayerData().getSummonOwnInfo() != null)
                                            {
                                                bMyAttacker = fighter.getPlayerData().getSummonOwnInfo().parentOwnRoleData().uniqueID == GameCommonInfo.MY_UID;
                                            }
                                        }

                                        if (bMyAttacker)
                                        {
                                            if (BattleSyncSettings.SyncMonsterHP)
                                            {
                                                hpSyncVO.addHPInfo(destPlayer.getID(), destHP);
                                            }
                                            else if (BattleSyncSettings.SyncMonsterHurt)
                                            {
                                                hpSyncVO.addHurtInfo(destPlayer.getID(), realHitHP);
                                            }
                                            if (BattleSyncSettings.SyncPlayerDamage)
                                            {
                                                hpSyncVO.addDamageInfo(GameCommonInfo.MY_UID, destPlayer.getID(), realHitHP);
                                            }
                                            if (destHP <= 0)
                                            {
                                                hpSyncVO.addKillInfo(GameCommonInfo.MY_UID, 1);
                                            }
                                        }
                                        else
                                        {
                                            // Hits by others are recorded only by the sync host,
                                            // and only when the attacker traces back to a monster;
                                            // no damage or kill info is recorded for them.
                                            if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost())
                                            {
                                                bool isMonsterAttacker = fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER;
                                                if (!isMonsterAttacker)
                                                {
                                                    if (fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE)
                                                    {
                                                        isMonsterAttacker = fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getType() == RoleData.RoleType.TYPE_MONSTER;
                                                        if (!isMonsterAttacker && fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getSummonOwnInfo() != null)
                                                        {
                                                            isMonsterAttacker = fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getSummonOwnInfo().parentOwnRoleData().getType() == RoleData.RoleType.TYPE_MONSTER;
                                                        }
                                                    }
                                                    else if (fighter.getPlayerData().getSummonOwnInfo() != null)
                                                    {
                                                        isMonsterAttacker = fighter.getPlayerData().getSummonOwnInfo().parentOwnRoleData().getType() == RoleData.RoleType.TYPE_MONSTER;
                                                    }
                                                }
                                                
                                                if (isMonsterAttacker) 
                                                {
                                                    if (BattleSyncSettings.SyncMonsterHP)
                                                    {
                                                        hpSyncVO.addHPInfo(destPlayer.getID(), destHP);                   
                                                    }
                                                    else if (BattleSyncSettings.SyncMonsterHurt)
                                                    {
                                                        hpSyncVO.addHurtInfo(destPlayer.getID(), realHitHP);
                                                    }
                                                }
                                            }                                         
                                        }
                                    }
                                    // For non-player attackers the ownership chain is traced on
                                    // the target instead, so the peer owning the target reports
                                    // the attacker's HP change from rebound and recover.
                                    if (fighter.getPlayerData().getType() != RoleData.RoleType.TYPE_PLAYER)
                                    {
                                        bool bAttackerIsMyself = destPlayer.getID() == GameCommonInfo.MY_UID;
                                        if (!bAttackerIsMyself)
                                        {
                                            if (destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE)
                                            {
                                                bAttackerIsMyself = destPlayer.getPlayerData().getMissileOwnInfo().parentOwnRoleData().uniqueID == GameCommonInfo.MY_UID;
                                                if (!bAttackerIsMyself && destPlayer.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getSummonOwnInfo() != null)
                                                {
                                                    bAttackerIsMyself = destPlayer.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getSummonOwnInfo().parentOwnRoleData().uniqueID == GameCommonInfo.MY_UID;
                                                }
                                            }
                                            else if (destPlayer.getPlayerData().getSummonOwnInfo() != null)
                                            {
                                                bAttackerIsMyself = destPlayer.getPlayerData().getSummonOwnInfo().parentOwnRoleData().uniqueID == GameCommonInfo.MY_UID;
                                            }
                                        }
                                        
                                        if (bAttackerIsMyself)
                                        {
                                            //SyncData
                                            if (hitVo.rebound != 0 && hitVo.recover != 0)
                                            {
                                                if (BattleSyncSettings.SyncMonsterHP)
                                                {
                                                    hpSyncVO.addHPInfo(fighter.getID(), changedSourceHP);
                                                }
                                                else if (BattleSyncSettings.SyncMonsterHurt)
                                                {
                                                    hpSyncVO.addHurtInfo(fighter.getID(), sourcePlayerHP);
                                                }
                                                if (BattleSyncSettings.SyncPlayerDamage)
                                                {
                                                    hpSyncVO.addDamageInfo(GameCommonInfo.MY_UID, fighter.getID(), sourcePlayerHP);
                                                }
                                                if (changedSourceHP <= 0)
                                                {
                                                    hpSyncVO.addKillInfo(GameCommonInfo.MY_UID, 1);
                                                }
                                            }                                               
                                        }
                                        else
                                        {
                                            if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost())
                                            {
                                                bool isMonsterAttacker = destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER;
                                                if (!isMonsterAttacker)
                                                {
                                                    if (destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE)
                                                    {
                                                        isMonsterAttacker = destPlayer.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getType() == RoleData.RoleType.TYPE_MONSTER;
                                                        if (!isMonsterAttacker && destPlayer.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getSummonOwnInfo() != null)
                                                        {
                                                            isMonsterAttacker = destPlayer.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getSummonOwnInfo().parentOwnRoleData().getType() == RoleData.RoleType.TYPE_MONSTER;
                                                        }
                                                    }
                                                    else if (destPlayer.getPlayerData().getSummonOwnInfo() != null)
                                                    {
                                                        isMonsterAttacker = destPlayer.getPlayerData().getSummonOwnInfo().parentOwnRoleData().getType() == RoleData.RoleType.TYPE_MONSTER;
                                                    }
                                                }
                                                if (isMonsterAttacker && hitVo.rebound != 0 && hitVo.recover != 0)
                                                {
                                                    if (BattleSyncSettings.SyncMonsterHP)
                                                    {
                                                        hpSyncVO.addHPInfo(fighter.getID(), changedSourceHP);
                                                    }
                                                    else if (BattleSyncSettings.SyncMonsterHurt)
                                                    {
                                                        hpSyncVO.addHurtInfo(fighter.getID(), sourcePlayerHP);
                                                    }
                                                }                                            
                                            }                                           
                                        }
                                    }
                                }
                            }
                        }

                        // Checked after the HP write, so a target killed by this hit is handled in
                        // the same frame.
                        if (destPlayer.isAlive() == false)
                        {                           
                            // In freshman guide mode the local player is restored to full HP
                            // instead of dying, and is not added to the dead list.
                            if (destPlayer.getPlayerData().uniqueID == GameCommonInfo.MY_UID
                                && GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE))
                            {
                                if (!m_battleOver)
                                {
                                    destPlayer.getPlayerData().setCurrentHP(destPlayer.getPlayerData().getHP());
                                    this.notifyListenerPlayerDataChange(destPlayer);
                                }
                            }
                            else
                            {
                                if (destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
                                {
                                    // The dead-fly action is built with facing set to true and
                                    // handed back to the controller right after the target starts
                                    // it.
                                    IFightAction act = m_actionController.createDeadFlyAction(fighter, vo, destPlayer, true);
                                    destPlayer.doAction(act);
                                    m_actionController.unuseAction(act);
                                    act = null;
                                }
                                else if(destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE)
                                {

                                }
                                else//monster dead
                                {
                                    // A BROKEN_THING target switches to DEADING and plays its dead
                                    // effect once; targets already dead are left alone.
                                    if (destPlayer.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BROKEN_THING)
                                    {
                                        if (destPlayer.isDead() == false)
                                        {
                                            destPlayer.setState(PlayerStateDefine.DEADING);
                                            BattleEffectManger.instance.showDeadEffect(destPlayer.getPlayerData().getRoleConfig().getDeadEffect(), destPlayer.getPlayerSprite().getVisualObject(), destPlayer.getPlayerSprite().getSoundLocation(), CacheManager.CacheLevel.None, 1);
                                        }
                                    }
                                    else
                                    {
                                        IFightAction act = m_actionController.createDeadFlyAction(fighter, vo, destPlayer, true);
                                        destPlayer.doAction(act);
                                        m_actionController.unuseAction(act);
                                        act = null;
                                    }
                                }
                                // Deaths are collected here and reported only after the loop ends,
                                // so listeners never see the fighter list change while it is being
                                // iterated.
                                deadFighterList.Add(destPlayer);
                            }
                        }
                        
                        if (doingMissileBeAttackAction)
                        {
                            // Only targets that played a reaction this frame voice the hit, and
                            // not while dead or in the HURT_SPECIAL or NEXT_ATTACK states.
                            if(bBeAttackAction && destPlayer.getState() != PlayerStateDefine.DEAD && destPlayer.getState() != PlayerState.HURT_SPECIAL && destPlayer.getState() != PlayerState.NEXT_ATTACK)
                            {
                                destPlayer.playHitVoice();
                            }

                            if (destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
                            {
                                if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE))
                                {
                                    //get boss give sp
                                    if(fighter.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS)
                                    {
                                        if (destPlayer.getPlayerData().uniqueID == GameCommonInfo.MY_UID
                                        && GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.FRESHMAN_BOSS_GUIDE) <= 0)
                                        {
                                            //这里发送数据会有时间延迟.
                                            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FRESHMAN_BOSS_GUIDE, 1);
                                        }
                                        // This flag is set when the boss hits directly. The
                                        // missile branch below grants SP only after that, so boss
                                        // missiles give no SP until the boss itself has landed a
                                        // hit.
                                        m_temp4FreshCopyState = true;
                                        if (!destPlayer.getPlayerDataMediator().getBigSkillMode())
                                        {
                                            bool changedFlag = false;
                                            // Guide-mode SP reward depends on the boss's HP
                                            // fraction. At 70% or more the gain is twice the hit;
                                            // at 60% or more it is 5% of SP; below that it is the
                                            // full SP. The target also gains extra SP when its own
                                            // HP is at 20% or less, or at 30% or less when the hit
                                            // came from a missile.
                                            float hpPer = fighter.getPlayerData().getCurrentHP() / fighter.getPlayerData().getHP();
                                            if (hpPer >= 0.7f)
                                            {
                                                // Example: boss at 80% HP and a hit of 150 gives the
                                                // player 300 SP; at 65% HP it gives 5% of getSP(),
                                                // truncated.
                                                destPlayer.getPlayerData().increaseSP(hitVo.hit * 2);
                                                changedFlag = true;
                                            }
                                            else if (hpPer >= 0.6f)
                                            {
                                                float finalSP = destPlayer.getPlayerData().getSP() * 0.05f;
                                                destPlayer.getPlayerData().increaseSP((int)finalSP);
                                                changedFlag = true;
                                            }
                                            else
                                            {
                                                destPlayer.getPlayerData().increaseSP(destPlayer.getPlayerData().getSP());
                                                changedFlag = true;
                                            }
                                            // This is the target player's own HP fraction; at 20%
                                            // or less it gains getSP() more SP on top of the
                                            // boss-based gain.
                                            hpPer = destPlayer.getPlayerData().getCurrentHP() / destPlayer.getPlayerData().getHP();
                                            if (hpPer <= 0.2f)
                                            {
                                                destPlayer.getPlayerData().increaseSP(destPlayer.getPlayerData().getSP());
                                                changedFlag = true;
                                            }
                                            if (changedFlag)
                                            {
                                                this.notifyListenerPlayerDataChange(destPlayer);
                                            }
                                        }
                                        
                                    }
                                    else if(fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE && 
                                        fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS && 
                                        this.m_temp4FreshCopyState && !destPlayer.getPlayerDataMediator().getBigSkillMode())
                                    {
                                        // Same SP rules for a hit from a boss's missile, using the
                                        // parent owner's HP fraction, with the low-HP bonus
                                        // threshold at 30%.
                                        bool changedFlag = false;
                                        float hpPer = fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getCurrentHP() / fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getHP();
                                        if (hpPer >= 0.7f)
                                        {
                                            destPlayer.getPlayerData().increaseSP(hitVo.hit * 2);
                                            changedFlag = true;
                                        }
                                        else if (hpPer >= 0.6f)
                                        {
                                            float finalSP = destPlayer.getPlayerData().getSP() * 0.05f;
                                            destPlayer.getPlayerData().increaseSP((int)finalSP);
                                            changedFlag = true;
                                        }
                                        else
                                        {
                                            destPlayer.getPlayerData().increaseSP(destPlayer.getPlayerData().getSP());
                                            changedFlag = true;
                                        }
                                        hpPer = destPlayer.getPlayerData().getCurrentHP() / destPlayer.getPlayerData().getHP();
                                        if (hpPer <= 0.3f)
                                        {
                                            destPlayer.getPlayerData().increaseSP(destPlayer.getPlayerData().getSP());
                                            changedFlag = true;
                                        }
                                        if (changedFlag)
                                        {
                                            this.notifyListenerPlayerDataChange(destPlayer);
                                        }
                                    }
                                }   
                                else  if (!destPlayer.getPlayerDataMediator().getBigSkillMode() && m_battleType != BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY)//fixing big skill & activity SP
                                {          
                                    if(destPlayer.getID() == GameCommonInfo.MY_UID)
                                    {
                                        // changedFlag is computed before increaseSP. An SP sync is
                                        // sent unless the current SP already equals the hit.
                                        bool changedFlag = destPlayer.getPlayerData().getCurrentSP() != hitVo.hit;
                                        destPlayer.getPlayerData().increaseSP(hitVo.hit);
                                        if(changedFlag)
                                        {
                                            this.syncMySpdata(destPlayer);
                                        }
                                    }
                                    else if(!isSyncKeyMode())
                                    {
                                        // Outside sync key mode other players gain SP locally; in
                                        // sync key mode only the local player gains SP here and
                                        // shares it through syncMySpdata.
                                        destPlayer.getPlayerData().increaseSP(hitVo.hit); 
                                        this.notifyListenerPlayerDataChange(destPlayer);
                                    }
                                }
                            }

                            if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE)
                                && destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER)
                            {
                                bool syncFlag = false;
                                // In guide mode, hitting a boss at 40% HP or less gives the
                                // attacking player, or a missile's parent owner, getSP() more SP.
                                if (destPlayer.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS)
                                {
                                    float hpPer = destPlayer.getPlayerData().getCurrentHP() / destPlayer.getPlayerData().getHP();
                                    if(hpPer <= 0.4f)
                                    {
                                        if (fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
                                        {
                                            syncFlag = true;
                                            fighter.getPlayerData().increaseSP(fighter.getPlayerData().getSP());
                                        }
                                        else if(fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE
                                            && fighter.getPlayerData().getMissileOwnInfo() != null)
                                        {
                                            syncFlag = true;
                                            fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().increaseSP(fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getSP());
                                        }
                                        
                                        if(syncFlag)
                                        {
                                            this.notifyListenerPlayerDataChange(fighter);
                                        }
                                    }
                                }
                            }
                            //attack event
                            fighter.setAttackCount(1);
                            // Set only for a missile whose parent owner is a player found in the
                            // list; that owner then also gets the attack count and the combo.
                            IFightPlayer missileOwnerFighter = null;

                            if (fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE
                                && fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData() != null
                                && fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().getType() == RoleData.RoleType.TYPE_PLAYER)
                            {
                                missileOwnerFighter = this.getFightPlayer(fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().uniqueID);
                                if (missileOwnerFighter != null)
                                {
                                    missileOwnerFighter.setAttackCount(1);
                                }
                            }
                            
                            if(fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
                            {
                                // Combo grows only for player attackers or for the player owning
                                // the missile; monster hits add no combo.
                                fighter.setCombo(fighter.getCombo() + 1);
                            }
                            else if(missileOwnerFighter != null)
                            {
                                missileOwnerFighter.setCombo(missileOwnerFighter.getCombo() + 1);
                            }

                            if (isSyncKeyMode())
                            {
                                // In Local property mode a peer sends HP only for its own player,
                                // as target, or as attacker when both rebound and recover are
                                // non-zero.
                                if (BattleSyncSettings.PropertySyncMode == BattleSyncSettings.SyncMode.Local)
                                {
                                    if (destPlayer.getPlayerData().uniqueID == GameCommonInfo.MY_UID)
                                    {
                                        this.syncMyHpdata(destPlayer);
                                        this.notifyListenerPlayerDataChange(destPlayer);
                                    }
                                    else if (fighter.getPlayerData().uniqueID == GameCommonInfo.MY_UID)
                                    {
                                        if (hitVo.rebound != 0 && hitVo.recover != 0)
                                        {
                                            this.syncMyHpdata(fighter);
                                            this.notifyListenerPlayerDataChange(fighter);
                                        }

                                    }
                                }
                                else if (BattleSyncSettings.PropertySyncMode == BattleSyncSettings.SyncMode.Host)
                                {
                                    // In Host property mode the sync host sends HP for any player
                                    // target through syncMyHpdata, which uses that player's own
                                    // UID.
                                    if(destPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER && ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost())
                                    {
                                        this.syncMyHpdata(destPlayer);
                                        this.notifyListenerPlayerDataChange(destPlayer);
                                        if (hitVo.rebound != 0 && hitVo.recover != 0)
                                        {
                                            this.syncMyHpdata(fighter);
                                            this.notifyListenerPlayerDataChange(fighter);
                                        }
                                        
                                    }
                                }
                            }
                        }
                    }
                    
                }
                // The action is recycled only after all targets are processed, because
                // needDoBeAttackAction and createBeAttackActionByTargetFighter read it for every
                // target.
                m_actionController.unuseAction(action);
                // Clearing the local reference after recycling keeps the rest of the method from
                // touching the returned action.
                action = null;      
                
                // pp is the credited attacker: the fighter itself, or for a missile its parent
                // owner, which is null if the owner is not listed.
                IFightPlayer pp = fighter;
                if (fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE)
                {
                    pp = this.getFightPlayer(fighter.getPlayerData().getMissileOwnInfo().parentOwnRoleData().uniqueID);
                }
                // setOnceAttack fires only for player owners and missile type 2, and only when at
                // least one live target was hit by a beAttack type other than 4.
                if (bAttack && pp != null && pp.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER && vo.skillInfo.getMissileType() == 2)
                {
                    pp.setOnceAttack();
                }
                // Every death is reported with pp as the attacker, so deaths from a missile whose
                // owner is gone are reported with a null attacker.
                this.ndeadCount = deadFighterList.Count;
                for(int ii = 0; ii < this.ndeadCount; ii++)
                {
                    this.notifyListenerPlayerIsDead(deadFighterList[ii], pp);
                }

                // Force sync mode suppresses HP writes and all uploads from here, matching the
                // skip on the HP block earlier.
                if (!isForceSyncMode())
                {
                    // Server frame sync sends damage and kills to the relay; every other mode goes
                    // through syncAllSyncData.
                    if (isSyncKeyMode())
                    {
                        if (BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Server)
                        {
                            syncAllSyncDataToRelayServer(hpSyncVO);
                        }
                        else
                        {
                            //handle damage and kill
                            if (BattleSyncSettings.DamageSyncMode != 0)
                            {
                                // Outside Server mode, data goes out when damage sync is enabled,
                                // this peer is in Local damage mode or is the sync host, and at
                                // least one of the three sync flags is set.
                                if (BattleSyncSettings.DamageSyncMode == BattleSyncSettings.SyncMode.Local ||
                                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost())
                                {
                                    if (hpSyncVO.syncDatas.Count > 0)
                                    {
                                        if (BattleSyncSettings.SyncMonsterHP || BattleSyncSettings.SyncMonsterHurt || BattleSyncSettings.SyncPlayerDamage)
                                        {
                                            syncAllSyncData(hpSyncVO);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Lets a fighter report a missile directly; the fighter is forwarded as it is, without the
        /// owner lookup done in onAttackFrame.
        /// </summary>
        public void onMissileAttack(IFightPlayer fighter, MissileAction action)
        {
            notifyListenerMissileAttack(fighter, action);
        }

        public void onSummonAttack(IFightPlayer fighter, SummonAction action)
        {
            notifyListenerSummonAttack(fighter, action);
        }

        /// <summary>
        /// Sends HP as move_type 7. char_status is 1 when HP is 0 or less and 0 otherwise. Nothing
        /// is sent outside sync key mode.
        /// </summary>
        protected void syncMyHpdata(IFightPlayer myPlayer)
        {
            if(this.isSyncKeyMode() == false)
            {
                return;
            }

            SceneProto.EntityMove hpData = new SceneProto.EntityMove();

            hpData.entity_id = myPlayer.getPlayerData().getUID();
            hpData.move_type = 7;
            // The mediator's random index travels with the message, and framecount below stamps it
            // with the current global frame.
            hpData.random = myPlayer.getPlayerDataMediator().getRandomIndex();

            // Example: 0.4 HP truncates to 0, so char_status becomes 1.
            hpData.current_hp = (int)myPlayer.getPlayerData().getCurrentHP();
            hpData.char_status = hpData.current_hp > 0 ? 0 : 1;

            hpData.framecount = GlobalTimer.frameCount;
            ApplicationFacade.getInstance().SendNotification("SYNC_PLAYER_MOVE", hpData);
        }

        /// <summary>
        /// Sends SP with the same message type as syncMyHpdata; current_hp and char_status are not
        /// set on this message.
        /// </summary>
        protected void syncMySpdata(IFightPlayer myPlayer)
        {
            if (this.isSyncKeyMode() == false)
            {
                return;
            }

            SceneProto.EntityMove hpData = new SceneProto.EntityMove();

            hpData.entity_id = myPlayer.getPlayerData().getUID();
            hpData.move_type = 7;
            hpData.random = myPlayer.getPlayerDataMediator().getRandomIndex();

            hpData.current_sp = (int)myPlayer.getPlayerData().getCurrentSP();

            hpData.framecount = GlobalTimer.frameCount;
            ApplicationFacade.getInstance().SendNotification("SYNC_PLAYER_MOVE", hpData);
        }

        /// <summary>
        /// Each non-empty cell becomes its own EntityMove of type 7 keyed by the cell's UID,
        /// carrying only the fields that cell has filled in.
        /// </summary>
        protected void syncAllSyncData(HPSyncData syncVO)
        {
            int ncount = 0;
            if(syncVO.syncDatas.Count > 0)
            {
                HPSyncData.HPSyncCellData cellData = null;
                SceneProto.EntityMove serverData = null;
                ncount = syncVO.syncDatas.Count;
                for(int ii = 0; ii < ncount; ii++)
                {
                    cellData = syncVO.syncDatas[ii];
                    // Cells with no HP, damage, kill or hurt data are skipped, so empty messages
                    // are not sent.
                    if(!cellData.hasHP() && !cellData.hasDamage() && !cellData.hasKill() && !cellData.hasHurt())
                    {
                        continue;
                    }

                    serverData = new SceneProto.EntityMove();
                    serverData.entity_id = cellData.uid;
                    serverData.move_type = 7;
                    if (cellData.hasHP())
                    {
                        serverData.current_hp = cellData.getHP();
                    }
                    //hurt and hurted
                    if (cellData.hasDamage())
                    {
                        serverData.hurt = cellData.getDamage();
                        // param1 carries the first damage target ID and param2 below carries the
                        // hurt value; the damage amount itself goes in hurt.
                        serverData.param1 = cellData.getFirstDamageDest();
                    }
                    if (cellData.hasKill())
                    {
                        serverData.kill_count = cellData.getKill();
                    }

                    if (cellData.hasHurt())
                    {
                        serverData.param2 = cellData.getHurt();
                    }

                    serverData.framecount = GlobalTimer.frameCount;
                    ApplicationFacade.getInstance().SendNotification("SYNC_PLAYER_MOVE", serverData);
                }
            }
        }

        /// <summary>
        /// One cell can produce two notifications, one for damage and one for kills, each keyed by
        /// the cell's UID.
        /// </summary>
        protected void syncAllSyncDataToRelayServer(HPSyncData syncVO)
        {
            if (syncVO.syncDatas.Count > 0)
            {
                HPSyncData.HPSyncCellData cellData = null;
                KeyValuePair serverData = null;
                int ncount = syncVO.syncDatas.Count;
                for (int ii = 0; ii < ncount; ii++)
                {
                    cellData = syncVO.syncDatas[ii];
                    
                    // The relay gets separate damage and kill messages. HP and hurt data are not
                    // sent to it.
                    if(cellData.hasDamage())
                    {
                        serverData = new KeyValuePair();
                        serverData.key = cellData.uid;
                        serverData.value = cellData.getDamage();
                        ApplicationFacade.getInstance().SendNotification("RELAY_SERVER_PLAYER_DAMAGE_UPLOAD_DO", serverData);
                    }
                    if(cellData.hasKill())
                    {
                        serverData = new KeyValuePair();
                        serverData.key = cellData.uid;
                        serverData.value = cellData.getKill();
                        ApplicationFacade.getInstance().SendNotification("RELAY_SERVER_PLAYER_KILL_UPLOAD_DO", serverData);
                    }
                }
                
            }
        }

        public void onStateChange(IFightPlayer fighter, object param = null)
        {

        }

        public void onMoveTo(IFightPlayer fighter, Vector2 destPosition)
        {
        }

        /// <summary>
        /// The cooldown callbacks from here down pass fighter events to the manager listener
        /// unchanged.
        /// </summary>
        public void onCDChange(IFightPlayer fighter, List<SkillCDInfo> info)
        {
            notifyListenerCDChange(fighter, info);
        }

        public void onUniqueCDChange(IFightPlayer fighter, UniqueSkillInfo info)
        {
            notifyListenerUniqueCDChange(fighter, info);
        }

        public void onCallSkillCDChange(IFightPlayer fighter, SkillCDInfo info)
        {
            notifyListenerCallSkillCDChange(fighter, info);
        }

        public void onMagicSkillCDChange(IFightPlayer fighter, SkillCDInfo info)
        {
            notifyListenerMagicSkillCDChange(fighter, info);
        }

        public void onDodgeSkillCDChange(IFightPlayer fighter, SkillCDInfo info)
        {
            notifyListenerDodgeSkillCDChange(fighter, info);
        }

        public void onWeaponBuffCDChange(IFightPlayer fighter, float cdLeft, float cdTotal)
        {
            notifyListenerWeaponBuffCDChange(fighter, cdLeft, cdTotal);
        }

        public void onMagicSkillBuffCDChange(IFightPlayer fighter, float cdLeft, float cdTotal)
        {
            notifyListenerMagicSkillBuffCDChange(fighter, cdLeft, cdTotal);
        }

        /// <summary>
        /// The RoleData argument is not forwarded; the listener receives only the fighter.
        /// </summary>
        public void onDataChange(IFightPlayer fighter, RoleData data)
        {
            this.notifyListenerPlayerDataChange(fighter);
        }

        /// <summary>
        /// Combo changes are forwarded only for the local player.
        /// </summary>
        public void onComboChange(IFightPlayer fighter, ComboVO vo)
        {
            if (fighter.getID() == GameCommonInfo.MY_UID)
            {
                notifyListenerMyCombo(vo);
            }
        }

        public void onPositionUpdate(IFightPlayer fighter, Vector3 position)
        {
            if (m_pListener != null)
            {
                m_pListener.onPlayerPositionUpdate(fighter, position);
            }
        }

        public void onPlaySound(IFightPlayer fighter, int nSound)
        {

        }

        public void doShake(int nShake)
        {
        }

        public void doWind(float nLevel, int nTime)
        {
        }

        /// <summary>
        /// Key events are passed on with the key code unchanged.
        /// </summary>
        public void onUserKeyDown(IFightPlayer fighterPlayer, int userKeyDown)
        {
            if (m_pListener != null)
            {
                m_pListener.onPlayerUserKeyDown(fighterPlayer, userKeyDown);
            }
        }

        public void onUserKeyUp(IFightPlayer fightPlayer, int userKeyUp)
        {
            if (m_pListener != null)
            {
                m_pListener.onPlayerUserKeyUp(fightPlayer, userKeyUp);
            }
        }

        public void onTriggerActionComplete(IFightPlayer fightPlayer, int id)
        {
            if(m_pListener != null)
            {
                m_pListener.onPlayerTriggerActionComplete(fightPlayer, id);
            }
        }

        public void onFightPlayerInvisibleInLogicChanged(IFightPlayer fightPlayer, bool invisible)
        {
            if (m_pListener != null)
            {
                m_pListener.onPlayerInvisibleInLogicChanged(fightPlayer, invisible);
            }
        }

        public void onFightPlayerCarrierGearsChanged(IFightPlayer fightPlayer, int gears)
        {
            if (m_pListener != null)
            {
                m_pListener.onPlayerCarrierGearsChanged(fightPlayer, gears);
            }
        }

        public void onFightPlayerCarrierAccGearsCDChanged(IFightPlayer fightPlayer, float cdLeft, float cdTotal)
        {
            if (m_pListener != null)
            {
                m_pListener.onPlayerCarrierAccGearsCDChanged(fightPlayer, cdLeft, cdTotal);
            }
        }
        #endregion
        #region IFightPlayerManager
        /// <summary>
        /// Linear search by ID that returns the first match, or null when absent; each call costs
        /// one pass over the list.
        /// </summary>
        public IFightPlayer getFightPlayer(int id)
        {
            int nCount = m_fightPlayerList.Count;
            for (int i = 0; i < nCount; i++)
            {
                if (m_fightPlayerList[i].getID() == id)
                {
                    return m_fightPlayerList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// An unknown ID gives null, which killPlayer ignores.
        /// </summary>
        public void killPlayerByID(int id, bool ignoreAction = false, bool ignoreEffect = false)
        {
            IFightPlayer player = this.getFightPlayer(id);
            this.killPlayer(player, ignoreAction, ignoreEffect);
        }

        public void killPlayer(IFightPlayer player, bool ignoreAction = false, bool ignoreEffect = false)
        {
            if(player == null)
            {
                return;
            }
            // HP is set to 0 before the action is created, so the fighter is dead by the time it
            // runs. No data-change event is sent to the listener here.
            player.getPlayerData().setCurrentHP(0);

            // A forced kill has no attacker or attack data, so both are null and the fighter's own
            // facing is used.
            IFightAction act = this.m_actionController.createDeadFlyAction(null, null, player, player.isFaceRight());
            BeAttackAction beAttackAction = act as BeAttackAction;
            if (beAttackAction != null)
            {
                // Summons, and callers asking for no action, get zero speeds and noAction, so the
                // body stays in place.
                if(player.getPlayerData().getIsSummon() || ignoreAction)
                {
                    beAttackAction.beAttackParams.xSpeed = 0;
                    beAttackAction.beAttackParams.ySpeed = 0;
                    beAttackAction.beAttackParams.zSpeed = 0;
                    beAttackAction.beAttackParams.attackerPosX = 0;
                    beAttackAction.beAttackParams.noAction = true;
                }
                beAttackAction.beAttackParams.noDeadEffect = ignoreEffect;
            }
            player.doAction(act);
            this.m_actionController.unuseAction(act);
        }

        public void setBattleType(BattleStateDefine.BattleType type)
        {
            m_battleType = type;
            // Team PVP, PVE, single and GVG update the sync settings and turn sync on; team
            // activity does the same with hostFlag always false.
            if (m_battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP
                || m_battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE
                || m_battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE
                || m_battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG)
            {
                // A single-member team makes this client the host in the sync settings.
                bool hostFlag = ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberCount() <= 1;
                // Example: with one member this client is host; with three members it is not.
                BattleSyncSettings.updateSettings(m_battleType, hostFlag);
                this.turnOnSyncKeyMode();
            }
            else if(m_battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY)
            {
                //组队场景但不是pve、pvp、single
                BattleSyncSettings.updateSettings(m_battleType, false);
                this.turnOnSyncKeyMode();
            }
            else
            {
                // Leaving team battle types also stops timer sync, closes the relay connection and
                // clears the sync settings.
                this.turnOffSyncKeyMode();
                // Leaving sync also stops the global timer's sync mode, so a later team battle has
                // to turn it back on.
                GlobalTimer.getInstance().turnOffSyncMode();
                ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().closeConnection();
                BattleSyncSettings.clearSettings();
            }
        }

        public void setBattleState(BattleStateDefine.BattleState state)
        {
            m_battleState = state;
        }

        public bool existFateBati(IFightPlayer fighter)
        {
            // Always false here, so the fate checks in needDoBeAttackAction and onAttackFrame
            // never block anything.
            return false;
        }

        public void onTouchAttack(IFightPlayer fighter, AttackDataVo vo)
        {
        }

        public void onActionCompleted(IFightPlayer player, IFightAction action = null)
        {

        }

        /// <summary>
        /// With sort on, IDs of the same sign are in ascending order, and a new ID goes before the
        /// first entry with a different sign and a smaller ID. This keeps peers iterating the same
        /// order when synced.
        /// </summary>
        protected void addFightPlayerToList(IFightPlayer player, bool sort)
        {
            // Without sorting, or into an empty list, the fighter is appended.
            if (!sort || m_fightPlayerList.Count <= 0)
            {
                m_fightPlayerList.Add(player);
            }
            else
            {
                bool hasAdd = false;
                int playerID = player.getID();
                int destFighterID = 0;
                int nCount = m_fightPlayerList.Count;
                for(int ii = 0; ii < nCount; ii++)
                {
                    destFighterID = m_fightPlayerList[ii].getID();
                    // && binds tighter than ||, so this tests for both IDs positive or both
                    // negative; an ID of 0 takes the other branch. Example: adding 2 to [1, 3, -2]
                    // inserts before 3; adding 2 to [-3, -1] inserts at the front.
                    if(playerID > 0 && destFighterID > 0 || (playerID < 0 && destFighterID < 0))
                    {
                        if(destFighterID > playerID)
                        {
                            hasAdd = true;
                            m_fightPlayerList.Insert(ii, player);
                            break;
                        }
                    }
                    else if(destFighterID < playerID)
                    {
                        hasAdd = true;
                        m_fightPlayerList.Insert(ii, player);
                        break;
                    }
                }
                // Example: adding -1 to [1, 3, -2] finds no place and appends, giving [1, 3, -2,
                // -1].
                if(!hasAdd)
                {
                    m_fightPlayerList.Add(player);
                }
            }
        }

        public void addFightPlayer(IFightPlayer player)
        {
            // Any entry with the same ID is removed first, so adding a fighter twice leaves one
            // entry.
            this.removeFightPlayer(player);//ignore play double add.
            // && binds tighter than ||, so the list is sorted when force sync is on, or when sync
            // key mode is on and ignore mode is off. Example: sync on and ignore on with force off
            // appends unsorted.
            this.addFightPlayerToList(player, m_syncForceModeSwitcher.isOn() || m_syncKeyModeSwitcher.isOn() && m_ignoreSyncKeyModeSwitcher.isOff());
            // The manager becomes both the fighter's event listener and its manager, so fighter
            // events reach the callbacks in this class.
            player.setFightPlayerEventListener(this);
            player.setFightPlayerManager(this);
            // Only the local player is kept as m_myFighter and gets the ignore mode; adding it
            // again replaces the old reference.
            if (player.getID() == GameCommonInfo.MY_UID)
            {
                m_myFighter = player;
                if(m_ignoreSyncKeyModeSwitcher.isOn())
                {
                    player.turnOnIgnoreSyncKeyMode();
                }
                else
                {
                    player.turnOffIgnoreSyncKeyMode();
                }
            }
            // reset runs before the sync modes are applied, so the mode settings are not wiped.
            player.reset();
            // The switch is read directly, so a team PVP fighter gets sync key mode even when
            // isSyncKeyMode would report off for a lone player.
            if (m_syncKeyModeSwitcher.isOn())
            {
                player.turnOnSyncKeyMode();
            }
            else
            {
                player.turnOffSyncKeyMode();
            }
            if (m_syncForceModeSwitcher.isOn())
            {
                player.turnOnForceSyncMode();
            }
            else
            {
                player.turnOffForceSyncMode();
            }
        }

        public void removeFightPlayer(IFightPlayer player)
        {
            int nCount = m_fightPlayerList.Count;
            for (int i = 0; i < nCount; i++)
            {
                // Matching is by ID, so a different object with the same ID still removes the
                // listed one. Its event listener is cleared, and only the first match is removed.
                if (m_fightPlayerList[i].getID() == player.getID())
                {
                    m_fightPlayerList[i].setFightPlayerEventListener(null);
                    m_fightPlayerList.Remove(m_fightPlayerList[i]);
                    break;
                }
            }
        }

        public void removeAllMissileFightPlayers()
        {
            int nCount = m_fightPlayerList.Count;
            // Removal runs backwards so that RemoveAt does not shift entries that have not been
            // checked yet.
            for (int i = nCount - 1; i >= 0; i--)
            {
                if (m_fightPlayerList[i].getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE)
                {
                    m_fightPlayerList.RemoveAt(i);
                }
            }
            // Missiles are also dropped from both dead lists, so callers reading those lists this
            // frame no longer see them.
            if(m_deadPlayerList.Count > 0)
            {
                nCount = m_deadPlayerList.Count;
                for (int i = nCount - 1; i >= 0; i--)
                {
                    if (m_deadPlayerList[i].getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE)
                    {
                        m_deadPlayerList.RemoveAt(i);
                    }
                }
            }
            if(m_deadPlayerListImmediately.Count > 0)
            {
                nCount = m_deadPlayerListImmediately.Count;
                for (int i = nCount - 1; i >= 0; i--)
                {
                    if (m_deadPlayerListImmediately[i].getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE)
                    {
                        m_deadPlayerListImmediately.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Only the three lists are emptied; m_myFighter and the switches keep their values.
        /// </summary>
        public void removeAllFightPlayers()
        {
            m_fightPlayerList.Clear();

            m_deadPlayerList.Clear();

            m_deadPlayerListImmediately.Clear();
        }

        /// <summary>
        /// This is the full list count, including dead fighters and missiles.
        /// </summary>
        public int getAliveFightPlayerCount()
        {
            return m_fightPlayerList.Count;
        }

        public int getAliveMonsterPlayerCount()
        {
            if(m_fightPlayerList.Count <= 0)
            {
                return 0;
            }
            int nCount = 0;
            int im = m_fightPlayerList.Count;
            for (int i = 0; i < im; ++i)
            {
                if (m_fightPlayerList[i].getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER)
                {
                    // Only common and boss subtypes count. Their alive state is not checked, so a
                    // listed dead monster still counts.
                    if (m_fightPlayerList[i].getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON ||
                        m_fightPlayerList[i].getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS)
                    {
                        ++nCount;
                    }
                }
            }
            return nCount;
        }

        public void setFightPlayerManagerEventListener(IFightPlayerManagerEventListener pListener)
        {
            // Replaces any earlier listener; passing null silences every notification.
            m_pListener = pListener;
        }

        public void startBattle()
        {
            //add event listener
            ApplicationControllerCenter.getInstance().terrainApplicationController().addTerrainApplicationControllerEventListener(this);
            // Battle-over is cleared on every listed fighter as well.
            this.setBattleOver(false);
        }

        /// <summary>
        /// Dead lists hold only this frame's results and are cleared at the start. A fighter goes
        /// in the immediate list once, through its flag.
        /// </summary>
        public void update(float deltaTime)
        {
            if (m_deadPlayerList.Count != 0)
            {
                m_deadPlayerList.Clear();
            }
            if(m_deadPlayerListImmediately.Count != 0)
            {
                m_deadPlayerListImmediately.Clear();
            }
            
            IFightPlayer fightPlayer = null;
            int nCount = m_fightPlayerList.Count;

            nCount = m_fightPlayerList.Count;
            for (int i = 0; i < nCount; i++)
            {
                // A fighter's update can shrink the list, so the index is checked again against
                // the live count.
                if(i >= m_fightPlayerList.Count)
                {
                    break;
                }
                fightPlayer = m_fightPlayerList[i];
                // Fighters are updated before their death state is read, so a fighter that dies in
                // its own update is reported in the same frame.
                fightPlayer.update(deltaTime);
                
                // OBJECT subtypes and Hit_Completely fighters are never reported dead here.
                if (fightPlayer.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BROKEN_THING
                  && fightPlayer.getPlayerData().getProtectedState() != RoleConfigData.ProtecType.Hit_Completely)
                {
                    // Example: a fighter at 0 HP still playing its death is not alive and not
                    // dead, so it goes in the immediate list once; once isDead reports true it
                    // goes in the dead list on each update while listed.
                    if (fightPlayer.isDead())
                    {
                        m_deadPlayerList.Add(fightPlayer);
                    }
                    else if (!fightPlayer.isAlive() && !fightPlayer.isDeadFlagImmediately())
                    {
                        fightPlayer.flagDeadImmediately();
                        m_deadPlayerListImmediately.Add(fightPlayer);
                    }
                }
            }
        }

        public void updateSync(int deltaMS, int timeMS)
        {
            int nCount = m_fightPlayerList.Count;
            for (int i = 0; i < nCount; i++)
            {
                // Unlike update, this loop uses the count taken before it starts and does no death
                // bookkeeping.
                m_fightPlayerList[i].updateSync(deltaMS, timeMS);
            }
        }

        public List<IFightPlayer> getDeadFightPlayerList()
        {
            // Returns the list object itself, which update clears and refills, so a caller must
            // copy it to keep it past the next update.
            return m_deadPlayerList;
        }

        public List<IFightPlayer> getDeadFightPlayerListImmediately()
        {
            return m_deadPlayerListImmediately;
        }
        #endregion
        #region ITerrainApplicationControllerEventListener
        public void onEnterCity(SceneConfigData config, CommonEnumDefine.SceneChangeType changeType)
        {

        }

        public void onLeaveCity(SceneConfigData config, SceneConfigData configGoto, CopyConfigData copyGoto, CommonEnumDefine.SceneChangeType changeType)
        {

        }

        public void onEnterCopy(CopyConfigData config, bool isInnerCopy, CommonEnumDefine.SceneChangeType changeType)
        {

        }

        public void onLeaveCopy(CopyConfigData config, SceneConfigData configGoto, CopyConfigData copyGoto, bool isInnerCopy, CommonEnumDefine.SceneChangeType changeType)
        {

        }

        public void onEnterCityPart(int which, ScenePartConfigData part, CommonEnumDefine.SceneChangeType changeType)
        {

        }
        public void onEnterCopyPart(int which, CopyPartConfigData part, CommonEnumDefine.SceneChangeType changeType)
        {

        }

        public void onEnterSceneBuilding(BuildingConfigData config, SceneBuildingConfig sceneConfig, CommonEnumDefine.SceneChangeType changeType)
        {

        }
        public void onLeaveSceneBuilding(BuildingConfigData config, CommonEnumDefine.SceneChangeType changeType)
        {

        }
        public void onReturnScene(BaseCopyConfigData config)
        {
        }
        public void onClickNPC(IPlayer player, bool byDistance = false)
        {

        }

        public void onClickStaticNPC(ISceneNPCObject npcObj)
        {
        }
        
        /// <summary>
        /// Acts only while the local fighter is in NEXT_ATTACK and has a current skill.
        /// </summary>
        public void onClickFighter(IPlayer player)
        {
            // m_myFighter must have been added already, or this throws.
            if (m_myFighter.getState() == PlayerState.NEXT_ATTACK)
            {
                SkillInfoConfigData skill = m_myFighter.getCurrentSkillInfoConfig();
                if (skill != null)
                {
                    AttackDataVo vo = new AttackDataVo();
                    vo.skillInfo = skill;
                    // The clicked player's visual object is the only entry in desters.
                    vo.desters = new List<GameObject>();
                    vo.desters.Add(player.getVisualObject());
                    vo.nFrameData = new AttackFrameData();
                    // A click while in NEXT_ATTACK runs a type 1 attack frame from the current
                    // skill.
                    vo.nFrameData.nBeAttackType = 1;

                    this.onAttackFrame(m_myFighter, vo);
                }
            }
        }

        public void onClickPlayer(IPlayer player)
        {

        }

        public void onClickTerrainAtPoint(Vector2 localPoint)
        {
        }

        public void onOpenCitysUpdate(List<int> list)
        {

        }

        public void onAddTerrainPlayer(IPlayer player)
        {

        }

        public void onRemoveTerrainPlayer(IPlayer player)
        {
        }

        public void onShowBoundUpdate(Rectangle2 showBound)
        {

        }
        public void onNPCLocationComplete()
        {
        }

        public void onClickPlayerHeadTitle()
        {
        }
        #endregion
    }
}
