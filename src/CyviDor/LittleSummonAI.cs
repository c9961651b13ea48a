/*
 * Gives a summoned creature a simple AI: with no enemy in sight it runs after its owner, and once
 * an enemy is found it stops following and uses the inherited idle logic to attack. CanDoAINow
 * pauses the AI during story or guide modes and while the local owner has key control off. getHero
 * drops targets in the summon's own group, and HandleState cancels following whenever the state
 * leaves idle. m_following and m_followPos remember the last follow order so it is not reissued
 * every tick.
 */
using UnityEngine;

namespace CyviDor
{
	public class LittleSummonAI : LittleMonsterAITemplate
    {
        IFightPlayer m_owner;
        Vector3 m_ownerPos = Vector3.zero;
		bool m_following=false;
        Vector3 m_followPos = Vector3.zero;

        public LittleSummonAI()
            : base()
        { }

        public void setOwner(IFightPlayer owner)
        {
            m_owner = owner;
        }

        /// <summary>
        /// These checks apply only when an owner is set and it is not in sync-key mode; otherwise
        /// the base decision stands.
        /// </summary>
        protected override bool CanDoAINow()
        {
            if (m_owner != null && !m_owner.isSyncKeyMode())
            {
                if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.STORY_MODE) ||
                    GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FUNCTION_GUIDE_NOW))
                {
                    return false;
                }
                else if (!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.APP_FOCUS_OUT)
                    && m_owner.getPlayerData().uniqueID == GameCommonInfo.MY_UID && !m_owner.isEnableKeyControl())
                {
                    // When the app has focus and the owner is the local player with key control
                    // off, the AI is paused. A non-idle AI is also stopped and reset, so it
                    // resumes from idle.
                    if (nNowState != AIBase.STATE_IDLE)
                    {
                        stopFollow();
                        ResetAIState();
                    }
                    return false;
                }
            }
            
            return base.CanDoAINow();
        }

        protected override IPlayer getHero()//获取打野ai的敌人
        {
            if (m_self != null)
            {
                // m_hero takes the base result before the group test, so it keeps that player even
                // when null is returned for a same-group target.
                m_hero = base.getHero();
                if (m_hero == null || m_self.getPlayerData().groupID == m_hero.getRoleData().groupID)
                {
                    return null;
                }
                return m_hero;
            }
            return base.getHero();
        }

        /// <summary>
        /// 召唤物的AI很简单，有视野没敌人就跟着主人，有敌人优先攻击敌人
        /// </summary>
        public override void HandleIdleState()
        {
            if (m_disposed)
            {
                return;
            }
            // The enemy list is refreshed only when it is empty.
            if (m_enimy_lists == null || m_enimy_lists.Count <= 0)
            {
                UpdateEnimyList();
            }

            if (m_enimy_lists == null || m_enimy_lists.Count <= 0 || m_hero == null)
            {
                startFollow();
            }
            else
            {
                stopFollow();
                base.HandleIdleState();
            }
        }

        protected void startFollow()
        {
            if (m_owner == null)
            {
                stopFollow();
                return;
            }

            m_ownerPos = m_owner.getPosition();
            float distance = Vector3.Distance(m_ownerPos, m_self.getPosition());
            // Following stops once the gap is within the two sprite radii; with radii of 0.5 and
            // 0.5, a distance of 0.8 stops it.
            if (distance <= m_owner.getPlayerSprite().getRadius() + m_self.getPlayerSprite().getRadius())
            {
                stopFollow();
                return;
            }

            // Skips reissuing the move while the owner is still within 0.1 of the last follow
            // point.
            if (m_following && Vector3.Distance(m_ownerPos, m_followPos) < 0.1f)
            {
                return;
            }
            m_following = true;
            m_followPos = m_ownerPos;

            {
                MoveAction moveAction = new MoveAction();
                moveAction.dest = m_followPos;
                moveAction.moveState = (uint)ActivityStateDefine.STATE_RUN;
                moveAction.moveStraightly = m_self.isSyncKeyMode();
                m_self.doAction(moveAction);
            }
        }

        protected void stopFollow()
        {
            // Acts only while following, so repeated calls do not call stopMove again and again.
            if (m_following)
            {
                m_following = false;
                if (m_self != null)
                {
					m_self.stopMove();
                }
            }
        }

		public override void HandleState ()
		{
			if(nNowState!=AIBase.STATE_IDLE)
			{
				stopFollow();
            }
            switch (nNowState)
            {
                case AIBase.STATE_IDLE:
                    HandleIdleState();
                    break;
                case AIBase.STATE_CHASE:
                    HandleChaseState();
                    break;
                case AIBase.STATE_WARNING_CHASE:
                    HandleWarningChaseState();
                    break;
                case AIBase.STATE_WARNING_SEARCH:
                    HandleWarningSearchState();
                    break;
                case AIBase.STATE_ATTACK:
                    HandleAttackState();
                    break;
                case AIBase.STATE_ATTACKING:
                    HandleAttackingState();
                    break;
                case AIBase.STATE_VOID_WARNING:
                    HandleVoidWarning();
                    break;
                case AIBase.STATE_BE_ATTACK:
                    HandleBeAttackingState();
                    break;
                // States not handled here, such as the patrol states, reset the AI.
                default:
                    ResetAIState();
                    break;
            }
		}
	}
}
