/*
 * Runs AI for player characters. It never patrols, handles chasing, run-to-attack and
 * rush-to-attack alike through HandleChaseState, and returns no enemy for the local player's own
 * character. HandleIdleAction picks an attack list and m_attack_type from the distance and random
 * draws, and HandleAttackDistance then attacks with that type directly. When hit while idle, the
 * character counterattacks with a random usable skill or runs away. In big skill mode, the
 * attacking state becomes a charge-and-fire cycle that stores aim data on the player data and
 * launches a missile.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class PlayerAI : AIBase
	{
		public PlayerAI()
			: base()
		{ }

		protected override IPlayer getHero()//获取打野ai的敌人
		{
			// The local player's own character gets no hero, so its AI finds nothing to attack.
			if (m_self != null && m_self.getID() == GameCommonInfo.MY_UID)
			{
				return null;
			}

			return base.getHero();
		}

		public override void HandleState()
		{
			switch (nNowState)
			{
                case AIBase.STATE_IDLE:
                    HandleIdleState();
                    break;
                case AIBase.STATE_CHASE:
                case AIBase.STATE_RUN_TO_ATTACK:
                case AIBase.STATE_RUSH_TO_ATTACK:
                    HandleChaseState();
                    break;
                case AIBase.STATE_ATTACKING:
                    HandleAttackingState();
                    break;
                case AIBase.STATE_BE_ATTACK:
                    HandleBeAttackingState();
                    break;
                case AIBase.STATE_RUN_AWAY:
                    HandleRunAwayState();
                    break;
                default:
					break;
			}
		}

        public void HandleRunAwayState()
        {
            // Running away ends within 0.1 of the destination, returning to idle with a stop at
            // the current position.
            float distance = Vector3.Distance(this.transform.position, m_dest_pos);
            if (distance <= 0.1f)
            {
                SetState(AIBase.STATE_IDLE);
                DoStop(this.transform.position.x, this.transform.position.y, this.transform.position.z);
            }
        }

        public override void HandleAttackingState()
        {
            // Big skill mode takes over the whole attacking tick; the base attacking logic runs
            // only outside it.
            if (updateBigSkillAttacking()) { return; };

            base.HandleAttackingState();
        }

        public override void HandleBeAttackingState()
        {
            uint state = m_self.getState();
            // Reacts only when the character is idle, so hits taken during another action are
            // ignored.
            if (state == PlayerStateDefine.IDLE)
            {
                int skillID = GetAttackSkillRandomly();
                if (skillID > 0)
                {
                    m_chosed_skillid.Clear();
                    m_chosed_skillid.Add(skillID);
                    // 128u is the same attack type HandleIdleAction sets when a skill is chosen.
                    DoAttack(128u);
                }
                else
                {
                    GetRunAwayPosition();
                    SetState(AIBase.STATE_RUN_AWAY);
                    Move2Pos(m_dest_pos, null);
                }
            }
        }
        public void GetRunAwayPosition()
        {
            // Flees 8 units along x away from the hero: self x 3 and hero x 5 give dest x -5 and
            // dir 1. If that point is unreachable, it shifts 1 back toward the hero, to -4,
            // without checking again.
            int distance = 8;
            Transform herotransform = m_hero.getVisualObject().transform;
            m_dest_pos = this.transform.position;
            int dir = 0;
            if (m_dest_pos.x < herotransform.position.x)
            {
                m_dest_pos.x -= distance;
                dir = 1;
            }
            else
            {
                m_dest_pos.x += distance;
                dir = -1;
            }

            if (!canAutoMoveTo(m_dest_pos))
            {
                m_dest_pos.x += dir;
            }
        }

		public override void DoPatrol()
		{
			// Patrol is replaced by idle, so the player AI never enters a patrol state.
			SetState(AIBase.STATE_IDLE);
		}	

		/// <summary>
		/// 只有状态为idle的时候进入这里。
		///处理玩家ai，没有距离检测。  
		/// 可能有以下几种情况：
		///1、如果目标在玩家的攻击距离内，选择合适的攻击技能开始攻击，状态变为chasing;
		///2、如果目标在玩家的视野内，但是都玩家的攻击距离之外，选择冲锋或者移动靠近目标，状态变为chasing;
        /// 3、如果目标不存在或者死亡，重新找目标 直到目标不可攻击走巡逻状态；
        /// 
		///注意： 玩家的追击状态包含在idle状态里面，他不是独立的状态。
		/// </summary>
		public override void HandleIdleAction()
		{
            // Without a target from UpdateEnimy the tick does nothing; a dead target is cleared so
            // the next tick searches again.
            if(!UpdateEnimy())
            {
                return;
            }

			if (!m_hero.getFighter().isAlive())
			{
				m_hero = null;
				return;
			}
            m_chosed_skillid.Clear();
            Transform herotransform = m_hero.getVisualObject().transform;
			
			List<int> attackList = new List<int>();
			// Inside attack distance the AI uses a random usable skill if there is one, and the
			// common attack list otherwise.
			if (IsDistanceOK(m_hero.getRoleData().getConfigID(), herotransform.position, this.transform.position, m_monster_ai.m_attack_distance) )
			{
				int skillID = GetAttackSkillRandomly();
				if (skillID > 0)
				{
					attackList.Add(skillID);
                    m_attack_type = 128u;
				}
				else
				{
                    attackList = m_self.getPlayerData().getCommonAttackList();
                    m_attack_type = (uint)PlayerStateDefine.COMMON_ATTACK;
				}
				
				// The first entry's skill config sets the real reach. When the target is outside
				// nAttackArea, the AI chases instead, and m_chosed_skillid stays empty.
				m_skillcfg=ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_DATA_SKILL,attackList[0]) as SkillInfoConfigData ;
				if (!IsDistanceOK(m_hero.getRoleData().getConfigID(),herotransform.position, this.transform.position, m_skillcfg.nAttackArea) )//不在攻击距离内
				{
					DoChase(AIBase.STATE_CHASE);
				}
				else
				{
                    foreach (int skill in attackList)
                    {
                        m_chosed_skillid.Add(skill);
                    }
					HandleAttackDistance();//原来攻击距离
				}
                
            }
			else if (IsDistanceOK(m_hero.getRoleData().getConfigID(),herotransform.position, this.transform.position, m_monster_ai.m_view_distance))
			{
				attackList.Clear();
				int state=0;
				// A first draw of 40 (below 85) chooses run-to-attack, and a second draw of 70
				// (not below 60) then tries a random skill. A first draw of 85 or more rushes with
				// the run attack list and type 32.
				int random= getRandomNumber() ;
				if(random<85)
				{
					state=AIBase.STATE_RUN_TO_ATTACK;
					int randomAttackSkill=-1;
					random = getRandomNumber();
					if (random < 60)//普通攻击
					{
                        attackList = m_self.getPlayerData().getCommonAttackList();
                        m_attack_type = (uint)PlayerStateDefine.COMMON_ATTACK;
                    }
					else 
					{
                        randomAttackSkill = GetAttackSkillRandomly();
						if (randomAttackSkill>0)
						{
							attackList.Add(randomAttackSkill);
                            m_attack_type = 128u;
                        }
						else//普通攻击
						{
                            attackList = m_self.getPlayerData().getCommonAttackList();
                            m_attack_type = (uint)PlayerStateDefine.COMMON_ATTACK;
                        }
					}
				}
				else
				{
					state=AIBase.STATE_RUSH_TO_ATTACK;
                    attackList = m_self.getPlayerData().getRunAttackList();
                    m_attack_type = 32u;
                }

				// An empty list leaves the state unchanged and skips the chase.
				if(attackList.Count == 0)
				{
					return;
				}

                foreach (int skill in attackList)
                {
                    m_chosed_skillid.Add(skill);
                }

                m_skillcfg = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_DATA_SKILL, m_chosed_skillid[0]) as SkillInfoConfigData;
				DoChase(state);
			}
		}

		/// <summary>
		/// 随机释放一个技能
		/// </summary>
		public int GetAttackSkillRandomly()
		{
			List<int> skills=new List<int>();
			GetCanUseSkills(ref skills);
			if (skills.Count == 0)
			{
				return -1;
			}

			// Equal weights of 100 give every skill the same share. With 3 skills the total is
			// 300; a draw of 150 fails 150 < 100 but passes 150 < 200, returning skills[1]. A draw
			// at or above the total returns -1.
			int weight = 100;
			int total = weight * skills.Count;
			int random = UtilityFunction.rangeInt(0, total);
			for (int i = 0; i < skills.Count; i++)
			{
				if (random < (i + 1) * weight)
				{
					return skills[i];
				}
			}
			return -1;
		}

		public void GetCanUseSkills(ref List<int> skills)
		{
			// Appends to the caller's list without clearing it, keeping only the skills
			// canReleaseSkill allows.
			List<int> mySkills= m_self.getPlayerData().getSkillsAttackList();
			foreach(int id in mySkills)
			{
				if(m_self.canReleaseSkill(id))
				{
					skills.Add(id);
				}
			}
		}
		public override void HandleAttackDistance()
		{
			// Uses the attack type chosen in HandleIdleAction and skips the warning logic.
			DoAttack(m_attack_type);
		}
        public override void InitMonster(bool getfighter = true)
        {
			base.InitMonster(getfighter);
		}

		public override void OnAttackEvent()
		{
			base.OnAttackEvent();
		}

		protected bool updateBigSkillAttacking()
		{
            // While big skill mode is on, this returns true every tick. With cooldown remaining,
            // it triggers behavior 514 unless the BIGSKILL_PRE animation is playing; once the
            // cooldown is spent, it resets the cooldown and fires.
            if (m_self.getPlayerDataMediator().getBigSkillAttackMode())
            {
                if (m_self.getPlayerDataMediator().getBigSkillAttackCDRemain() > 0)
                {
                    if (!m_self.getPlayerSprite().isAnimationPlaying(PlayerBehaviorDefine.BIGSKILL_PRE))
                    {
                        m_self.doBehavior(514);
                    }
                }
                else
                {
                    m_self.getPlayerDataMediator().resetBigSkillAttackCDRemain();
                    doBigSkillMissileAction();
                }
                return true;
            }
            return false;
		}

        protected bool doBigSkillMissileAction()
        {
            SkillInfoConfigData skillcfg =  m_self.getCurrentSkillInfoConfig();
            if (skillcfg != null)
            {
                // The missile needs both a current skill config and an attack frame at
                // BIG_SKILL_FRAME; otherwise nothing happens and false is returned.
                AttackFrameData attackFrame = skillcfg.getAttackFrame(GameCommonInfo.BIG_SKILL_FRAME);
                if (attackFrame != null)
                {
                    m_self.doBehavior(PlayerBehaviorDefine.BIGSKILL_PRE);
                    float radius = 1f;
                    Vector3 position = m_self.getPosition();
                    Vector3 forward = Vector3.zero;
                    Vector3 destination = Vector3.zero;
                    if (m_enimy_lists.Count > 0)
                    {
						int enimy_list_index = 0;
                        if (m_enimy_lists.Count > 1)
                        {
							// m_enimy_lists holds groups of enemies, and the draw is scaled by
							// 0.01: with 3 groups, a draw of 60 gives (int)(0.6 * 2) = 1. The
							// enemy within the group is picked the same way, and the aim point is
							// raised to half its height.
							enimy_list_index = (int)(getRandomNumber() * 0.01f * (m_enimy_lists.Count - 1));
                        }
                        int enimyIndex = (int)(getRandomNumber() * 0.01f * (m_enimy_lists[enimy_list_index].Count - 1));
                        destination = m_enimy_lists[enimy_list_index][enimyIndex].getPosition3() + new Vector3(0, m_enimy_lists[enimy_list_index][enimyIndex].getPlayerHeight() * 0.5f, 0f);
                        forward = destination - position;
                    }
                    else
                    {
                        // With no enemies, the destination is infinite and the shot follows a
                        // random direction whose z sign depends on the player's side. The start
                        // point moves one radius along that direction for the left side and
                        // against it for the right.
                        destination = new Vector3(Mathf.Infinity, Mathf.Infinity , Mathf.Infinity);
                        if (m_self.getPlayerDataMediator().isLeftPlayer())
                        {
                            // left, z dir is positive .
                            forward = getBigSkillMissileDir(1f);
                            position += forward * radius;
                        }
                        else
                        {
                            // right, z dir is negative .
                            forward = getBigSkillMissileDir(-1);
                            position -= forward * radius;
                        }
                    }

                    CopyPartConfigData copyPart = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() as CopyPartConfigData;
                    // Without a copy-part scene config, the big skill distance is unlimited.
                    m_self.getPlayerData().setBigSkillDistance( copyPart != null ? copyPart.bigSkillDistance : Mathf.Infinity );
                    m_self.getPlayerData().setBigSkillPosition(position);
                    m_self.getPlayerData().setBigSkillForward(forward);
					m_self.getPlayerData().setBigSkillAngle(getBigSkillMissileAngle());
					m_self.getPlayerData().setBigSkillDirection(forward);
					m_self.getPlayerData().setBigSkillDestination(destination);

                    MissileAction missileAction = new MissileAction();
                    missileAction.faceRight = true;
                    missileAction.fighterID = m_self.getPlayerData().uniqueID;
                    missileAction.missileID = attackFrame.nBeAttackType;
                    missileAction.skillID = skillcfg.getSkillID();
                    // The missile is placed and aimed from the values just stored on the player
                    // data.
                    missileAction.setReplacePosition(true, m_self.getPlayerData().getBigSkillPosition());
                    missileAction.setLookAt(true, m_self.getPlayerData().getBigSkillForward(), m_self.getPlayerData().getBigSkillAngle());
                    m_self.doAction(missileAction);

                    return true;
                }
            }
            return false;
        }

		protected float getBigSkillMissileAngle()
		{
			// Only config ID 2 gets a random angle, with the draw scaled to degrees (a draw of 25
			// gives 90); every other config uses 0.
			if(m_self.getPlayerData().getConfigID() == 2)
            {
				return getRandomNumber() * 0.01f * 360f;
			}
            return 0;
		}

        protected Vector3 getBigSkillMissileDir(float dirZ)
		{
			// x and y are each -1 + draw * 0.02, so draws of 0, 50 and 100 give -1, 0 and 1; the
			// vector is not normalized.
			return new Vector3(-1 + getRandomNumber() * 0.01f * 2f, -1 + getRandomNumber() * 0.01f * 2f, dirZ);
        }
	}
}
