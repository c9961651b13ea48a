/*
 * Plays a character's death as a series of behaviors and ends by setting the DEAD state, or by
 * sending a section-change notification for some non-player roles. On entry,
 * activeImmediatelyInner kills bosses and noAction hits at once, starts a fall for recruits, and
 * plays a hit reaction for everyone else. Each later completion goes to
 * tryDoWhenBehaviorCompleted, which branches on whether the character is grounded and on
 * m_fallState. onForcedEndBehaviorComplete is a fallback that finishes death only while m_bDead is
 * still false. m_fallState is cleared on both entry and exit, but m_bDead carries over between
 * them.
 */
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// Death state: plays a fall-down behavior, then the dead behavior, and ends in eDead; m_bDead
	/// stops the forced-end path from finishing death twice.
	/// </summary>
	public class DeadingStateController : BaseBeAttackStateController
	{
	    /// <summary>
	    /// False until the first grounded completion has started the death behavior; after that,
	    /// the next grounded completion takes the final branch that finishes death.
	    /// </summary>
	    private bool m_fallState;
        /// <summary>
        /// Once true, onForcedEndBehaviorComplete only calls the base and clears m_risingState,
        /// without showing the effect or setting DEAD again.
        /// </summary>
        private bool m_bDead = false;

		public DeadingStateController() : base(PlayerStateDefine.DEADING, (int)PlayerBehaviorDefine.BE_ATTACK_FALL)
		{
		    m_fallState = false;
            m_bDead = false;
            // Forced end of a stuck death behavior, which runs onForcedEndBehaviorComplete.
            m_forceEndBehaviorTime = 3;
			
			m_behaviors.Add((int)PlayerBehaviorDefine.BE_ATTACK_FALL_BACK);
			m_behaviors.Add((int)PlayerBehaviorDefine.DEADING);
			m_behaviors.Add((int)PlayerBehaviorDefine.BE_ATTACK_FALL);
		}

	    /// <summary>
	    /// Picks the next step from two checks, grounded and m_fallState. An airborne completion is
	    /// handled first; the first grounded completion starts the death behavior; any later
	    /// grounded completion finishes death.
	    /// </summary>
	    protected override void tryDoWhenBehaviorCompleted()
	    {
	        // Completed in the air: recruits die at once, others are flagged rising and wait to
	        // land.
	        if (!m_activityVisualController.isGrounded())
	        {
                PlayerDataMediator target0 = (PlayerDataMediator)m_activityDataMediator;
                if (target0 != null)
                {
                    // RECRUIT and RECRUIT_2 both count here, unlike in updateStateInner. Their
                    // entry already set m_bDead, so for a recruit that completes in the air, this
                    // branch is what shows the effect and sets DEAD.
                    if (target0.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.RECRUIT || target0.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.RECRUIT_2)
                    {
                        m_bDead = true; showDeadEffect(); m_activityDataMediator.setState(PlayerStateDefine.DEAD);
                    }
                    else
                    {
                        // m_fallState stays false here, so the next completion that happens on the
                        // ground still runs the first grounded phase.
                        m_risingState = true;
                    }
                }
                else
	            {
                    m_risingState = true;
	            }
	        }
	        else if (!m_fallState)
	        {
	            // First grounded completion: stop, then play the death behavior; m_fallState sends
	            // the next completion to the final branch.
	            m_behaviorCompleted = false;
                m_fallState = true;
	            PlayerDataMediator target1 = (PlayerDataMediator)m_activityDataMediator;
                // Clears the stored speed and the mediator's velocity so the body stands still
                // before the death behavior starts.
                m_vSpeed = Vector3.zero;
	            target1.updateVelocity(this,m_vSpeed,Vector3.zero, 0f, -1);
                PlayerDataMediator target = (PlayerDataMediator)m_activityDataMediator;
                // Without a role config, only the default back or front choice further down is
                // used, and no sound can play.
                if (target.getPlayerData().getRoleConfig() != null)
                {
                    int iDeadBehavior = target.getPlayerData().getRoleConfig().getDeadBehavior();
                    // A configured dead behavior above 0 overrides defaults and is the only case
                    // with a death sound.
                    if (iDeadBehavior > 0)
                    {
                        m_activityVisualController.doBehavior(iDeadBehavior, this);

                        // The sound is tagged with the role config id as a string and placed at
                        // the visual's sound location.
                        string strDeadAudio = target.getPlayerData().getRoleConfig().getDeadAudio();
                        if (strDeadAudio != string.Empty)
                        {
                            ApplicationControllerCenter.getInstance().audioApplicationController().playEnvironmentSound(strDeadAudio,
                                target.getPlayerData().getRoleConfig().getId().ToString(),
                                SoundLocation.Type.Location, m_activityVisualController.getSoundLocation());
                        }
                    }
                    else if (isBackBeAttack())
                    {

                        // Each default has a fallback to the A1 hit behavior for models without
                        // that animation.
                        if (m_activityVisualController.hasAnimation((int)PlayerBehaviorDefine.BE_ATTACK_FALL_BACK))
                        {
                            m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BE_ATTACK_FALL_BACK, this);
                        }
                        else
                        {
                            m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BE_ATTACK_BACK, this, true, 1, true);
                        }
                    }
                    else
                    {
                        if (m_activityVisualController.hasAnimation((int)PlayerBehaviorDefine.DEADING))
                        {
                            m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.DEADING, this);
                        }
                        else
                        {
                            m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BE_ATTACK, this, true, 1, true);
                        }  
                    }
                }
                else if (isBackBeAttack())
                {

                    // This is the same back-or-front choice as in the config branch, taken when
                    // the role has no config.
                    if (m_activityVisualController.hasAnimation((int)PlayerBehaviorDefine.BE_ATTACK_FALL_BACK))
                    {
                        m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BE_ATTACK_FALL_BACK, this);
                    }
                    else
                    {
                        m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BE_ATTACK_BACK, this, true, 1, true);
                    }
                }
                else
                {
                    if (m_activityVisualController.hasAnimation((int)PlayerBehaviorDefine.DEADING))
                    {
                        m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.DEADING, this);
                    }
                    else
                    {
                        m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BE_ATTACK, this, true, 1, true);
                    }  
                }                        
	        }
	        else
	        {
                // Non-player roles with a next role id send a section change instead of going to
                // eDead or showing the effect.
                if ((m_activityDataMediator as PlayerDataMediator).getPlayerData().getType() != RoleData.RoleType.TYPE_PLAYER)
                {
                    // m_bDead is set before the branch, so a later forced end finishes nothing,
                    // even when the section change is sent instead of DEAD.
                    m_bDead = true;
                    // A negative next role id takes the dead path. Zero or more sends the role
                    // data with MULTI_ROLE_SECTION_CHANGE_START, and the DEAD state is not set
                    // here.
                    if (m_activityDataMediator.getRoleData().getNextRoleID() < 0)
                    {
                        showDeadEffect(); 
                        m_activityDataMediator.setState(PlayerStateDefine.DEAD);
                    }
                    else
                    {
                        ApplicationFacade.getInstance().SendNotification("MULTI_ROLE_SECTION_CHANGE_START", m_activityDataMediator.getRoleData());
                    }
                }
                else
                {
                    // Players reach eDead without the dead effect.
                    m_bDead = true; 
                    m_activityDataMediator.setState(PlayerStateDefine.DEAD);
                }  
	        }
	    }

        protected override void onForcedEndBehaviorComplete()
        {
            // The base handling runs first. m_risingState is then cleared whether or not death is
            // finished here.
            base.onForcedEndBehaviorComplete();
            m_risingState = false;
            // Only finish death here if no other path already set eDead.
            if (m_bDead == false)
            {
                m_bDead = true;
                showDeadEffect();
                m_activityDataMediator.setState(PlayerStateDefine.DEAD);
            }
        }

        /// <summary>
        /// Shows the effect named by the role config on the visual object, using the sound location
        /// and the role's cache level. Roles without a config die with no effect.
        /// </summary>
        public void showDeadEffect()
        {
            // Attack params can suppress the effect.
            if (m_beAttackParams != null && m_beAttackParams.noDeadEffect)
                return;

            PlayerDataMediator target1 = (PlayerDataMediator)m_activityDataMediator;
            if (target1.getPlayerData().getRoleConfig() == null)
                return;

            BattleEffectManger.instance.showDeadEffect(target1.getPlayerData().getRoleConfig().getDeadEffect(), m_activityVisualController.getVisualObject(),
                    m_activityVisualController.getSoundLocation(), target1.getRoleData().getCacheLevel(), 1);
        }

	    protected override int getBeattackBehavior(BeAttackParams parames)
	    {
            if (parames.noAction)
            {
                // Behavior 1 stands in for no hit reaction when parames.noAction is set.
                return 1;
            }
	        // Any hit without noAction keeps the base choice unchanged.
	        return base.getBeattackBehavior(parames);
	    }

	    protected override bool activeImmediatelyInner(BaseParamsObject parames)
	    {
	        // Reset each entry so the first grounded completion plays the death behavior again.
	        m_fallState = false;
            // m_fallState is reset before the base call, so it is cleared even when activation
            // fails and returns false.
            bool returnVal =  base.activeImmediatelyInner(parames);
            // Nothing is played or set when base activation fails; the false result is simply
            // passed back.
            if (returnVal)
            {
                
                PlayerDataMediator target0 = (PlayerDataMediator)m_activityDataMediator;       
                if (target0 != null)
                {
                    // Recruits only play the hit animation with no callback here; completion then
                    // follows the airborne or grounded branches.
                    if (target0.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.RECRUIT || target0.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.RECRUIT_2)
                    {
                        m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BE_ATTACK_FALL, null, false);
                        // m_bDead is set here without setting DEAD, so the forced-end path never
                        // finishes a recruit's death. The completion branches have to do it.
                        m_bDead = true;
                        return returnVal;
                    }
                }
	            
                //direct dead
                if (target0 != null && target0.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS)
                {
                    // Bosses go straight to DEAD with the effect, and updateStateInner also skips
                    // the base update for them.
                    m_bDead = true;
                    showDeadEffect();
                    m_activityDataMediator.setState(PlayerStateDefine.DEAD);
                }
                else if (m_beAttackParams != null && m_beAttackParams.noAction)//direct dead
                {
                    // A noAction hit also dies at once, which matches the behavior 1 that
                    // getBeattackBehavior returns for such params.
                    m_bDead = true;
                    showDeadEffect(); m_activityDataMediator.setState(PlayerStateDefine.DEAD);
                }
                else
                {
                    // Other roles play a hit reaction chosen by hit direction. Unlike the recruit
                    // call, these calls pass this controller to doBehavior.
                    if (isBackBeAttack())
                    {
                        if (m_activityVisualController.hasAnimation((int)PlayerBehaviorDefine.BE_ATTACK_IN_SKY_BACK))
                        {
                            m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BE_ATTACK_IN_SKY_BACK, this, true, 1, false);
                        }
                        else
                        {
                            m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BE_ATTACK_BACK, this, true, 1, true);
                        }
                    }
                    else
                    {
                        // Front hits play behavior 400 when the model has it, else fall back to
                        // A1.
                        if (m_activityVisualController.hasAnimation(400))
                        {
                            m_activityVisualController.doBehavior(400, this, true, 1, false);
                        }
                        else
                        {
                            m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BE_ATTACK, this, true, 1, true);
                        }
                    }
                }
            }	            
	        return returnVal;
	    }

	    protected override bool deactiveImmediatelyInner(BaseParamsObject parames)
	    {
            // Only m_fallState is reset on exit; m_bDead keeps its value across exit and re-entry.
            m_fallState = false;
	        return base.deactiveImmediatelyInner(parames);
	    }

	    protected override void updateStateInner(float deltaTime)
	    {
            // 保护机制，需要检查是不是当前状态
            if (isMyState() == false) return;
	        // A null mediator also runs the base update, because the null test comes first and
	        // short-circuits the sub-type reads.
	        PlayerDataMediator target0 = (PlayerDataMediator)m_activityDataMediator;

            // Boss and RECRUIT skip the base update; RECRUIT_2 still runs it.
            if (target0 == null || (target0.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS && target0.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.RECRUIT))
	        {
                base.updateStateInner(deltaTime);
	        }
	    }
	}
}
