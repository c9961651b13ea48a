/*
 * Builds the hit reactions of a fight and recycles them through one shared pool. A hit first
 * becomes a generic action from the attack data: a BeAttackAction carrying speeds, a state value
 * and per-frame behaviors, or else a MissileAction or SummonAction.
 * createBeAttackActionByTargetFighter then makes a per-target copy of a BeAttackAction, tuned by
 * the target's config, its side relative to the attacker and whether it is grounded.
 * createDeadFlyAction and createCDFlyAction build launch reactions directly. Every create method
 * takes a pooled BeAttackAction when one exists, and only unuseAction puts actions back, so
 * callers return actions there when done.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class FightActionController
    {
        /// <summary>
        /// Pool of idle BeAttackAction objects; the create methods take from the front and reset
        /// what they take, and unuseAction appends to the back.
        /// </summary>
        protected List<BeAttackAction> m_lBeAttackActions;

        public FightActionController()
        {
            m_lBeAttackActions = new List<BeAttackAction>();
        }

        /// <summary>
        /// Turns one attack frame into a generic action. vo and vo.skillInfo are dereferenced on
        /// every path, so they must be non-null; fighter may be null and then attackerPosX is left
        /// as reset.
        /// </summary>
        public IFightAction createFightActionByAttackDataVO(IFightPlayer fighter, AttackDataVo vo, bool ignoreMissile = false)
        {
            BeAttackAction action = null;
            // Takes the oldest pooled action and resets it before reuse, so no speed or state from
            // an earlier hit carries over; a new action is made only when the pool is empty.
            if (m_lBeAttackActions.Count > 0)
            {
                action = m_lBeAttackActions[0];
                m_lBeAttackActions.RemoveAt(0);
                action.reset();
            }
            else
            {
                action = new BeAttackAction();
            }

            // All eight behavior values are read for the current frame index, so each frame of a
            // skill can give its own reaction for the front, back, in-sky, fly and fall cases.
            action.beAttackParams.beAttackBehavior = vo.skillInfo.beAttackBehaviorByFrame(vo.frameIndex);
            action.beAttackParams.beAttackBackBehavior = vo.skillInfo.beAttackBackBehaviorByFrame(vo.frameIndex);
            action.beAttackParams.beAttackInSkyBehavior = vo.skillInfo.beAttackInSkyBehaviorByFrame(vo.frameIndex);
            action.beAttackParams.beAttackInSkyBackBehavior = vo.skillInfo.beAttackInSkyBackBehaviorByFrame(vo.frameIndex);
            action.beAttackParams.beAttackFlyBehavior = vo.skillInfo.beAttackFlyBehaviorByFrame(vo.frameIndex);
            action.beAttackParams.beAttackFlyBackBehavior = vo.skillInfo.beAttackFlyBackBehaviorByFrame(vo.frameIndex);
            action.beAttackParams.beAttackFallBehavior = vo.skillInfo.beAttackFallBehaviorByFrame(vo.frameIndex);
            action.beAttackParams.beAttackFallBackBehavior = vo.skillInfo.beAttackFallBackBehaviorByFrame(vo.frameIndex);
            if (fighter != null)
            {
                action.beAttackParams.attackerPosX = fighter.getPosition().x;
            }

            // ignoreMissile is tested first, so when it is true the plain beAttackSpeed path wins
            // for every type value, including gather, spread, bounce and values that would
            // otherwise give a missile or summon.
            if (vo.nFrameData.nBeAttackType == 1 || vo.nFrameData.nBeAttackType == 4 || ignoreMissile)
            {
                // Only x is mirrored by facing; y keeps its configured sign. Example: a configured
                // speed of (4, 6) with faceRight false gives xSpeed -4 and ySpeed 6.
                action.beAttackParams.xSpeed = vo.faceRight ? vo.skillInfo.beAttackSpeed(vo.frameIndex).x : -vo.skillInfo.beAttackSpeed(vo.frameIndex).x;
                action.beAttackParams.ySpeed = vo.skillInfo.beAttackSpeed(vo.frameIndex).y;
                action.beAttackState = 256u;
            }
            else if (vo.nFrameData.nBeAttackType == 3)
            {
                action.beAttackParams.xSpeed = vo.faceRight ? vo.skillInfo.beAttackFlySpeed(vo.frameIndex).x : -vo.skillInfo.beAttackFlySpeed(vo.frameIndex).x;
                action.beAttackParams.ySpeed = vo.skillInfo.beAttackFlySpeed(vo.frameIndex).y;
                action.beAttackState = 1024u;
            }
            else if (vo.nFrameData.nBeAttackType == 2)
            {
                action.beAttackParams.xSpeed = vo.faceRight ? vo.skillInfo.beAttackFallSpeed(vo.frameIndex).x : -vo.skillInfo.beAttackFallSpeed(vo.frameIndex).x;
                action.beAttackParams.ySpeed = vo.skillInfo.beAttackFallSpeed(vo.frameIndex).y;
                action.beAttackState = 512u;
            }
            else if (vo.nFrameData.nBeAttackType == 5)
            {
            }
            else if (vo.nFrameData.nBeAttackType == 6)
            {
                // Gather speed is not mirrored here; createBeAttackActionByTargetFighter sets its
                // signs per target from the relative positions.
                action.beAttackParams.xSpeed = vo.skillInfo.getGatherSpeed().x;
                action.beAttackParams.ySpeed = vo.skillInfo.getGatherSpeed().y;
                action.beAttackParams.beyondZ = vo.skillInfo.getGatherBeyondZ();
                action.beAttackState = 256u;
            }
            else if (vo.nFrameData.nBeAttackType == 7)
            {
                action.beAttackParams.xSpeed = vo.skillInfo.getSpreadSpeed().x;
                action.beAttackParams.ySpeed = vo.skillInfo.getSpreadSpeed().y;
                action.beAttackParams.beyondZ = vo.skillInfo.getSpreadBeyondZ();
                action.beAttackState = 256u;
            }
            else if (vo.nFrameData.nBeAttackType == 8)
            {
                // Bounce is the only branch that fills zSpeed2, from the z part of the bounce
                // speed, and it reads no frame index.
                action.beAttackParams.xSpeed = vo.faceRight ? vo.skillInfo.beAttackBounceSpeed().x : -vo.skillInfo.beAttackBounceSpeed().x;
                action.beAttackParams.ySpeed = vo.skillInfo.beAttackBounceSpeed().y;
                action.beAttackParams.zSpeed2 = vo.skillInfo.beAttackBounceSpeed().z;
                action.beAttackState = 262144u;
            }
            else
            {
                // Any type value not handled above becomes a non-BeAttackAction. A positive value
                // is used as the missile ID, e.g. 9 gives missileID 9; zero or a negative value
                // gives a summon with the negated value, e.g. -12 gives summonId 12 and 0 gives
                // summonId 0.
                if (vo.nFrameData.nBeAttackType > 0)
                {
                    return new MissileAction {missileID = vo.nFrameData.nBeAttackType, faceRight = vo.faceRight, skillID = vo.skillInfo.getSkillID()};
                }
                else
                {
                    return new SummonAction { summonId = -vo.nFrameData.nBeAttackType };
                }
            }

            // Applied after the type branch, so the run factor scales whatever xSpeed was set,
            // gather and spread included, and keeps its sign: xSpeed -6 with a multiplier of 1.5
            // becomes -9.
            if (fighter != null && fighter.isKeepRun())
            {
                action.beAttackParams.xSpeed = action.beAttackParams.xSpeed * vo.skillInfo.getRunMultiply();
            }

            return action;
        }

        /// <summary>
        /// Adapts the generic action from createFightActionByAttackDataVO to one particular target.
        /// It returns null for static things, for skipped hits and for an action that is no
        /// BeAttackAction, returns the input unchanged for missile targets, and otherwise returns a
        /// fresh pooled copy, so the shared input action is never modified.
        /// </summary>
        public IFightAction createBeAttackActionByTargetFighter(IFightAction action, IFightPlayer fighter, IFightPlayer targetFighter, AttackDataVo vo)
        {
            // Checked before the missile test, so a static thing gets no reaction even if its type
            // is missile; a missile target gets the generic action itself with no copy.
            if (targetFighter.getPlayerData().isStaticThing())
            {
                return null;
            }
            if (targetFighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE)
            {
                return action;
            }

            // A null action, or one that is no BeAttackAction (a missile or summon), skips the
            // whole block and null is returned at the end.
            BeAttackAction template = action as BeAttackAction;
            if (template != null)
            {
                // Drawn from the same pool as the other create methods, so the template passed in
                // stays untouched and can be reused for the next target.
                BeAttackAction newAction = null;
                if (m_lBeAttackActions.Count > 0)
                {
                    newAction = m_lBeAttackActions[0];
                    m_lBeAttackActions.RemoveAt(0);
                    newAction.reset();
                }
                else
                {
                    newAction = new BeAttackAction();
                }

                // Only state and the four speeds are copied; beyondZ and the destination point are
                // not taken from the template, and the behaviors and attackerPosX are read again
                // below.
                newAction.beAttackState = template.beAttackState;
                newAction.beAttackParams.xSpeed = template.beAttackParams.xSpeed;
                newAction.beAttackParams.ySpeed = template.beAttackParams.ySpeed;
                newAction.beAttackParams.zSpeed = template.beAttackParams.zSpeed;
                newAction.beAttackParams.zSpeed2 = template.beAttackParams.zSpeed2;

                // Behaviors come from vo, not from the template, so the vo passed here should
                // describe the same frame that built the template.
                newAction.beAttackParams.beAttackBehavior = vo.skillInfo.beAttackBehaviorByFrame(vo.frameIndex);
                newAction.beAttackParams.beAttackBackBehavior = vo.skillInfo.beAttackBackBehaviorByFrame(vo.frameIndex);
                newAction.beAttackParams.beAttackInSkyBehavior = vo.skillInfo.beAttackInSkyBehaviorByFrame(vo.frameIndex);
                newAction.beAttackParams.beAttackInSkyBackBehavior = vo.skillInfo.beAttackInSkyBackBehaviorByFrame(vo.frameIndex);
                newAction.beAttackParams.beAttackFlyBehavior = vo.skillInfo.beAttackFlyBehaviorByFrame(vo.frameIndex);
                newAction.beAttackParams.beAttackFlyBackBehavior = vo.skillInfo.beAttackFlyBackBehaviorByFrame(vo.frameIndex);
                newAction.beAttackParams.beAttackFallBehavior = vo.skillInfo.beAttackFallBehaviorByFrame(vo.frameIndex);
                newAction.beAttackParams.beAttackFallBackBehavior = vo.skillInfo.beAttackFallBackBehaviorByFrame(vo.frameIndex);
                if (fighter != null)
                {
                    newAction.beAttackParams.attackerPosX = fighter.getPosition().x;
                }

                // This state can still be replaced by the pet, start-number or airborne branches
                // below; the airborne branch sets it again for that reason.
                if (targetFighter.getPlayerData().isEnterProtectedState())
                {
                    newAction.beAttackState = 512u;
                }

                // These target subtypes only rise: state 4096 with x and z speeds zeroed while
                // ySpeed is kept, and no start-number, gather or grounded handling applies.
                if (targetFighter.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_PET ||
                    targetFighter.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.Sanbing ||
                    targetFighter.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.Luopan)
                {
                    newAction.beAttackState = 4096u;
                    newAction.beAttackParams.xSpeed = 0;
                    newAction.beAttackParams.zSpeed = 0;
                    newAction.beAttackParams.zSpeed2 = 0;
                    return newAction;
                }

                // With startNumber above 1, only every startNumber-th combo hit gives a reaction.
                // Example: startNumber 3 and a combo of 2 gives (2 + 1) % 3 == 0, so a motionless
                // state-256 action with front and back behaviors 0 is returned; combos of 0 or 1
                // give null. Values of 1 or less skip this rule. fighter must be non-null here and
                // in the gather, spread and airborne paths.
                int startNumber = targetFighter.getPlayerData().getRoleConfig().getBeattackStartNumber();
                if (startNumber > 1)
                {
                    if ((fighter.getCombo() + 1) % startNumber == 0)
                    {
                        newAction.beAttackState = 256u;
                        newAction.beAttackParams.xSpeed = 0;
                        newAction.beAttackParams.ySpeed = 0;
                        newAction.beAttackParams.zSpeed = 0;
                        newAction.beAttackParams.zSpeed2 = 0;
                        newAction.beAttackParams.beAttackBehavior = 0;
                        newAction.beAttackParams.beAttackBackBehavior = 0;
                        return newAction;
                    }
                    else
                    {
                        return null;
                    }
                }
                
                // Gather puts the destination one gather radius from the attacker on the target's
                // side and sets speed signs so that, for a positive gather speed, the target moves
                // toward the attacker.
                if (vo.nFrameData.nBeAttackType == 6)
                {
                    newAction.beAttackParams.destPointX = fighter.getPosition().x;
                    newAction.beAttackParams.destPointY = fighter.getPosition().y;
                    // Example: attacker x 10, target x 4, radius x 2 gives destPointX 8 and xSpeed
                    // kept; a target at x 14 gives destPointX 12 and xSpeed negated. Equal x
                    // leaves the destination at the attacker and the speed as copied.
                    if (fighter.getPosition().x > targetFighter.getPosition().x)
                    {
                        newAction.beAttackParams.destPointX -= vo.skillInfo.getGatherRadius().x;
                    }
                    else if (fighter.getPosition().x < targetFighter.getPosition().x)
                    {
                        newAction.beAttackParams.destPointX += vo.skillInfo.getGatherRadius().x;
                        newAction.beAttackParams.xSpeed = -newAction.beAttackParams.xSpeed;
                    }
                    else
                    {
                    }

                    // The y axis mirrors the x rule: a target above the attacker gets destPointY
                    // raised by the radius and ySpeed negated, a target below gets it lowered.
                    if (fighter.getPosition().y < targetFighter.getPosition().y)
                    {
                        newAction.beAttackParams.destPointY += vo.skillInfo.getGatherRadius().y;
                        newAction.beAttackParams.ySpeed = -newAction.beAttackParams.ySpeed;
                    }
                    else if (fighter.getPosition().y > targetFighter.getPosition().y)
                    {
                        newAction.beAttackParams.destPointY -= vo.skillInfo.getGatherRadius().y;
                    }
                    else
                    {
                    }
                    return newAction;
                }
                else if (vo.nFrameData.nBeAttackType == 7)
                {
                    // Spread flips signs the opposite way to gather: with a positive spread speed,
                    // xSpeed ends up with the sign of the target's x offset from the attacker, and
                    // a tie keeps the copied sign. ySpeed is negated only when the attacker is
                    // above the target.
                    if (fighter.getPosition().x <= targetFighter.getPosition().x)
                    {
                    }
                    else if (fighter.getPosition().x > targetFighter.getPosition().x)
                    {
                        newAction.beAttackParams.xSpeed = -newAction.beAttackParams.xSpeed;
                    }

                    if (fighter.getPosition().y > targetFighter.getPosition().y)
                    {
                        newAction.beAttackParams.ySpeed = -newAction.beAttackParams.ySpeed;
                    }
                    else if (fighter.getPosition().y <= targetFighter.getPosition().y)
                    {
                    }
                    return newAction;
                }
                else
                {
                    // Grounded targets use the target's own move-speed config when it is set;
                    // airborne targets add the config to the skill's in-fly speeds.
                    if (targetFighter.isGrounded())
                    {
                        // The branch tests the template's state, not newAction's, so a
                        // protected-state change above does not change which config is read.
                        if (template.beAttackState == 256u)
                        {
                            Vector3 configSpeed = targetFighter.getPlayerData().getRoleConfig().getBeAttackMoveSpeed();
                            // A config with x and z both zero counts as unset, and control falls
                            // to the generic handling after these branches.
                            if (configSpeed.x != 0 || configSpeed.z != 0)
                            {
                                if (targetFighter.isStatic())
                                {
                                    newAction.beAttackParams.xSpeed = 0;
                                    newAction.beAttackParams.ySpeed = 0;
                                    newAction.beAttackParams.zSpeed = 0;
                                }
                                else
                                {
                                    // Unlike the other grounded branches, this one replaces ySpeed
                                    // with the skill's in-fly y plus config z, and it leaves
                                    // zSpeed as copied.
                                    newAction.beAttackParams.xSpeed = vo.faceRight ? configSpeed.x : -configSpeed.x;
                                    newAction.beAttackParams.ySpeed = vo.skillInfo.beAttackSpeedInFly(vo.frameIndex).y + configSpeed.z;
                                }
                                return newAction;
                            }
                        }
                        else if (template.beAttackState == 1024u)
                        {
                            Vector3 configSpeed = targetFighter.getPlayerData().getRoleConfig().getBeAttackFlyMoveSpeed();
                            if (configSpeed.x != 0 || configSpeed.z != 0)
                            {
                                if (targetFighter.isStatic())
                                {
                                    newAction.beAttackParams.xSpeed = 0;
                                    newAction.beAttackParams.ySpeed = 0;
                                    newAction.beAttackParams.zSpeed = 0;
                                }
                                else
                                {
                                    newAction.beAttackParams.xSpeed = vo.faceRight ? configSpeed.x : -configSpeed.x;
                                    // Here config z goes into zSpeed while ySpeed stays as copied
                                    // from the template.
                                    newAction.beAttackParams.zSpeed = configSpeed.z;
                                }
                                return newAction;
                            }
                        }
                        else if (template.beAttackState == 512u)
                        {
                            Vector3 configSpeed = targetFighter.getPlayerData().getRoleConfig().getBeAttackFallMoveSpeed();
                            if (configSpeed.x != 0 || configSpeed.z != 0)
                            {
                                if (targetFighter.isStatic())
                                {
                                    newAction.beAttackParams.xSpeed = 0;
                                    newAction.beAttackParams.ySpeed = 0;
                                    newAction.beAttackParams.zSpeed = 0;
                                }
                                else
                                {
                                    newAction.beAttackParams.xSpeed = vo.faceRight ? configSpeed.x : -configSpeed.x;
                                    newAction.beAttackParams.zSpeed = configSpeed.z;
                                }
                                return newAction;
                            }
                        }
                        else if (template.beAttackState == 262144u)
                        {
                            // The bounce state reads the fall move-speed config; zSpeed2 from the
                            // template is left as copied.
                            Vector3 configSpeed = targetFighter.getPlayerData().getRoleConfig().getBeAttackFallMoveSpeed();
                            if (configSpeed.x != 0 || configSpeed.z != 0)
                            {
                                if (targetFighter.isStatic())
                                {
                                    newAction.beAttackParams.xSpeed = 0;
                                    newAction.beAttackParams.ySpeed = 0;
                                    newAction.beAttackParams.zSpeed = 0;
                                }
                                else
                                {
                                    newAction.beAttackParams.xSpeed = vo.faceRight ? configSpeed.x : -configSpeed.x;
                                    newAction.beAttackParams.zSpeed = configSpeed.z;
                                }
                                return newAction;
                            }
                        }
                        // Reached for other states or an unset config: the template speeds stand
                        // unless the target is static. Static zeroing here and above leaves
                        // zSpeed2 untouched.
                        if (targetFighter.isStatic())
                        {
                            newAction.beAttackParams.xSpeed = 0;
                            newAction.beAttackParams.ySpeed = 0;
                            newAction.beAttackParams.zSpeed = 0;
                        }
                        return newAction;
                    }
                    else
                    {
                        // Airborne speeds are the skill's in-fly speed plus the target's config
                        // speed, with the whole x sum mirrored by facing; states other than the
                        // three listed keep the template speeds.
                        if (template.beAttackState == 256u)
                        {
                            Vector3 configSpeed = targetFighter.getPlayerData().getRoleConfig().getBeAttackMoveSpeed();
                            // Example: in-fly x 3, config x 1 and faceRight false give xSpeed -(3
                            // + 1) = -4; with in-fly y 5 and config z 2, ySpeed becomes 7.
                            newAction.beAttackParams.xSpeed = vo.faceRight ? vo.skillInfo.beAttackSpeedInFly(vo.frameIndex).x + configSpeed.x : -(vo.skillInfo.beAttackSpeedInFly(vo.frameIndex).x + configSpeed.x);
                            newAction.beAttackParams.ySpeed = vo.skillInfo.beAttackSpeedInFly(vo.frameIndex).y + configSpeed.z;
                            // Only the 256 state changes on an airborne target; the 1024 and 512
                            // states keep their value.
                            newAction.beAttackState = 1073741824u;
                        }
                        else if (template.beAttackState == 1024u)
                        {
                            Vector3 configSpeed = targetFighter.getPlayerData().getRoleConfig().getBeAttackFlyMoveSpeed();
                            newAction.beAttackParams.xSpeed = vo.faceRight ? vo.skillInfo.beAttackFlySpeedInFly(vo.frameIndex).x + configSpeed.x : -(vo.skillInfo.beAttackFlySpeedInFly(vo.frameIndex).x + configSpeed.x);
                            newAction.beAttackParams.ySpeed = vo.skillInfo.beAttackFlySpeedInFly(vo.frameIndex).y + configSpeed.z;
                        }
                        else if (template.beAttackState == 512u)
                        {
                            Vector3 configSpeed = targetFighter.getPlayerData().getRoleConfig().getBeAttackFallMoveSpeed();
                            newAction.beAttackParams.xSpeed = vo.faceRight ? vo.skillInfo.beAttackFallSpeedInFly(vo.frameIndex).x + configSpeed.x : -(vo.skillInfo.beAttackFallSpeedInFly(vo.frameIndex).x + configSpeed.x);
                            newAction.beAttackParams.ySpeed = vo.skillInfo.beAttackFallSpeedInFly(vo.frameIndex).y + configSpeed.z;
                        }
                        if (fighter.isKeepRun())
                        {
                        }
                        // Applied again after the state switch above, so a protected target ends
                        // in state 512 even when the airborne branch has set 1073741824u.
                        if (targetFighter.getPlayerData().isEnterProtectedState())
                        {
                            newAction.beAttackState = 512u;
                        }
                        if (targetFighter.isStatic())
                        {
                            newAction.beAttackParams.xSpeed = 0;
                            newAction.beAttackParams.ySpeed = 0;
                            newAction.beAttackParams.zSpeed = 0;
                        }
                        return newAction;
                    }
                }
            }

            // Reached only when action is null or not a BeAttackAction; the input is handed back
            // as is, so a missile or summon action passes through unchanged and only a null input
            // yields null.
            return action;
        }

        /// <summary>
        /// Builds a launch reaction for a dying target without reading the skill's hit type. vo,
        /// target and fighter are all optional; skipping vo changes only how the direction is
        /// chosen and leaves the behaviors as reset.
        /// </summary>
        public IFightAction createDeadFlyAction(IFightPlayer fighter, AttackDataVo vo, IFightPlayer target = null, bool bFaceRight = true)
        {
            BeAttackAction action = null;
            if (m_lBeAttackActions.Count > 0)
            {
                action = m_lBeAttackActions[0];
                m_lBeAttackActions.RemoveAt(0);
                action.reset();
            }
            else
            {
                action = new BeAttackAction();
            }

            // Default launch speed is (5, 12); the target's configured dead-fly speed replaces
            // both parts unless its x is positive infinity, which the code treats as unset.
            Vector2 flySpeed = new Vector2();
            flySpeed.x = 5;
            flySpeed.y = 12;
            if (target != null && target.getPlayerData().getRoleConfig() != null)
            {
                Vector2 configSpeed = target.getPlayerData().getRoleConfig().getDeadFlySpeed();
                if (configSpeed.x != System.Single.PositiveInfinity)
                {
                    flySpeed.x = configSpeed.x;
                    flySpeed.y = configSpeed.y;
                }
            }
            // Without vo the direction is the reverse of bFaceRight: bFaceRight true with a speed
            // of 5 gives xSpeed -5. With vo, faceRight true gives +5.
            if (vo == null)
            {
                action.beAttackParams.xSpeed = bFaceRight ? -flySpeed.x : flySpeed.x;
            }
            else
            {
                action.beAttackParams.xSpeed = vo.faceRight ? flySpeed.x : -flySpeed.x;
            }

            if (fighter != null)
            {
                action.beAttackParams.attackerPosX = fighter.getPosition().x;
            }

            if(vo != null && vo.skillInfo != null)
            {
                action.beAttackParams.beAttackBehavior = vo.skillInfo.beAttackBehaviorByFrame(vo.frameIndex);
                action.beAttackParams.beAttackBackBehavior = vo.skillInfo.beAttackBackBehaviorByFrame(vo.frameIndex);
                action.beAttackParams.beAttackInSkyBehavior = vo.skillInfo.beAttackInSkyBehaviorByFrame(vo.frameIndex);
                action.beAttackParams.beAttackInSkyBackBehavior = vo.skillInfo.beAttackInSkyBackBehaviorByFrame(vo.frameIndex);
                action.beAttackParams.beAttackFlyBehavior = vo.skillInfo.beAttackFlyBehaviorByFrame(vo.frameIndex);
                action.beAttackParams.beAttackFlyBackBehavior = vo.skillInfo.beAttackFlyBackBehaviorByFrame(vo.frameIndex);
                action.beAttackParams.beAttackFallBehavior = vo.skillInfo.beAttackFallBehaviorByFrame(vo.frameIndex);
                action.beAttackParams.beAttackFallBackBehavior = vo.skillInfo.beAttackFallBackBehaviorByFrame(vo.frameIndex);
            }

            action.beAttackParams.ySpeed = flySpeed.y;
            // The state is fixed at 4096 for every dead-fly action, whatever the target.
            action.beAttackState = 4096u;
            if (target != null)
            {
                // Big-skill mode stops all motion; otherwise the listed subtypes keep only their
                // vertical speed, as in the per-target hit path.
                if (target.getPlayerDataMediator().getBigSkillMode())
                {
                    action.beAttackParams.xSpeed = 0;
                    action.beAttackParams.ySpeed = 0;
                    action.beAttackParams.zSpeed = 0;
                }
                else if (target.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_PET
                    || target.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.Sanbing
                        || target.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.Luopan)
                {
                    action.beAttackParams.xSpeed = 0;
                    action.beAttackParams.zSpeed = 0;
                }
            }
            // Runs last, so a static target ends motionless whatever the branches above set.
            if (target != null && target.isStatic())
            {
                action.beAttackParams.xSpeed = 0;
                action.beAttackParams.ySpeed = 0;
                action.beAttackParams.zSpeed = 0;
            }
            return action;
        }

        /// <summary>
        /// Like createDeadFlyAction but with state 1024, no attacker position and no big-skill or
        /// subtype handling. Without vo the x speed is always positive rather than set from a
        /// facing flag.
        /// </summary>
        public IFightAction createCDFlyAction(AttackDataVo vo, IFightPlayer target = null)
        {
            BeAttackAction action = null;
            if (m_lBeAttackActions.Count > 0)
            {
                action = m_lBeAttackActions[0];
                m_lBeAttackActions.RemoveAt(0);
                action.reset();
            }
            else
            {
                action = new BeAttackAction();
            }
            Vector2 flySpeed = new Vector2();
            flySpeed.x = 5;
            flySpeed.y = 12;
            if (target != null && target.getPlayerData().getRoleConfig() != null)
            {
                Vector2 configSpeed = target.getPlayerData().getRoleConfig().getDeadFlySpeed();
                if (configSpeed.x != System.Single.PositiveInfinity)
                {
                    flySpeed.x = configSpeed.x;
                    flySpeed.y = configSpeed.y;
                }
            }
            if (vo == null)
            {
                action.beAttackParams.xSpeed = flySpeed.x;
            }
            else
            {
                action.beAttackParams.xSpeed = vo.faceRight ? flySpeed.x : -flySpeed.x;
            }

            if (vo != null && vo.skillInfo != null)
            {
                action.beAttackParams.beAttackBehavior = vo.skillInfo.beAttackBehaviorByFrame(vo.frameIndex);
                action.beAttackParams.beAttackBackBehavior = vo.skillInfo.beAttackBackBehaviorByFrame(vo.frameIndex);
                action.beAttackParams.beAttackInSkyBehavior = vo.skillInfo.beAttackInSkyBehaviorByFrame(vo.frameIndex);
                action.beAttackParams.beAttackInSkyBackBehavior = vo.skillInfo.beAttackInSkyBackBehaviorByFrame(vo.frameIndex);
                action.beAttackParams.beAttackFlyBehavior = vo.skillInfo.beAttackFlyBehaviorByFrame(vo.frameIndex);
                action.beAttackParams.beAttackFlyBackBehavior = vo.skillInfo.beAttackFlyBackBehaviorByFrame(vo.frameIndex);
                action.beAttackParams.beAttackFallBehavior = vo.skillInfo.beAttackFallBehaviorByFrame(vo.frameIndex);
                action.beAttackParams.beAttackFallBackBehavior = vo.skillInfo.beAttackFallBackBehaviorByFrame(vo.frameIndex);
            }

            action.beAttackParams.ySpeed = flySpeed.y;
            // Set after the speeds; only the static check below can change the result afterwards.
            action.beAttackState = 1024u;
            if (target != null && target.isStatic())
            {
                action.beAttackParams.xSpeed = 0;
                action.beAttackParams.ySpeed = 0;
                action.beAttackParams.zSpeed = 0;
            }
            return action;
        }

        /// <summary>
        /// Resets the action and pools it only when its runtime type is exactly BeAttackAction;
        /// subclasses, missiles and summons are reset and then dropped. action must be non-null, as
        /// GetType is called on it.
        /// </summary>
        public void unuseAction(IFightAction action)
        {
            Type actionType = action.GetType();
            action.reset();
            // An exact Type comparison, not an is-check, so a derived type never enters the pool
            // and the pool only ever holds the type the create methods construct.
            if (actionType.Equals(typeof(BeAttackAction)))
            {
                m_lBeAttackActions.Add((BeAttackAction)action);
            }
        }
    }
}
