/*
 * Drives a small monster through its AI states and decides, attack by attack, whether to run a
 * warning approach first. HandleAttackDistance asks NeedAttackWarning. On a warning it computes a
 * stop point beside the hero, records a start time and duration, and runs there at the warning
 * speed. HandleWarningChaseState then attacks, or moves to a void-warning point if
 * CheckNoAttackInWarning holds. Failed point picks go to HandleWarningSearchState, which shares
 * m_search_patrol_pos_count with the warning chase and falls back to patrol.
 */
using UnityEngine;

namespace CyviDor
{
	public class LittleMonsterAITemplate : AIBase
	{
	    public LittleMonsterAITemplate() : base()
		{
		}

		public override void HandleState()//重写这个方法，不用走带安全距离的那一套
		{
			// States not listed here, and any unknown value, fall to default and do nothing this
			// tick.
			switch(nNowState)
			{
			case AIBase.STATE_IDLE:
				HandleIdleState();
				break;
			case AIBase.STATE_PATROL:
				HandlePatrolState();
				break;
			case AIBase.STATE_PATROL_SEARCH:
				HandlePatrolSearchState();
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
            default:
				break;
			}
		}

		/// <summary>
		/// m_attack_warning picks the rule: 0 never warns and 1 always warns. 2, 3 and 4 warn when
		/// the random draw is at most 50, 75 or 80. Any other value, or a missing skill config,
		/// gives false.
		/// </summary>
		public virtual bool NeedAttackWarning()
		{
			bool ret=false;
			if(m_skillcfg==null)
			{
				return false;
			}
			if(m_skillcfg.m_attack_warning==0)
			{
				ret=false;
			}
			else if(m_skillcfg.m_attack_warning==1)
			{
				ret=true;
			}
			else
			{
				int random=getRandomNumber();
				if(m_skillcfg.m_attack_warning==2)
				{
					if( random<=50)
					{
						ret=true;
					}
				}
				else if(m_skillcfg.m_attack_warning==3)
				{
					if(random<=75)
					{
						ret=true;
					}
				}
				else if(m_skillcfg.m_attack_warning==4)
				{
					if(random<=80)
					{
						ret=true;
					}
				}
			}
			return ret;
		}

		public override void HandleAttackDistance()
		{
			if(m_hero==null||m_hero.getFighter().isDead())
			{
				SetState(AIBase.STATE_IDLE);
				return;
			}
			// m_skillcfg is read below only after CheckChoseAttackSkill has run for this attack.
			CheckChoseAttackSkill();

			bool ret=NeedAttackWarning();
			if(ret)
			{
				UpdateWaringChaseDestPos();
				SetState(AIBase.STATE_WARNING_CHASE);
				// The start time and duration together form the deadline that
				// HandleWarningChaseState checks; a start of 10.0 with a warning time of 2 ends
				// the warning at 12.0.
				m_warning_start_time=GlobalTimer.time;
				m_warning_time=m_skillcfg.m_warning_time;
				EnterWarning(m_dest_pos);
			}
			else
			{
				DoAttack((uint)PlayerStateDefine.COMMON_ATTACK);
			}
		}

		public void UpdateWaringChaseDestPos()//接近的时候，按照距离可以停到玩家的离玩家很近的地方。
		{
			if(m_hero==null||m_hero.getFighter().isDead())
			{
				SetState(AIBase.STATE_IDLE);
				return;
			}
            Vector3 heroPos = m_hero.getPosition3();

            // m_orgin_pos is refreshed only when a transform exists; otherwise the previous origin
            // and destination stay in use.
            if ( this.transform!=null)
			{
                m_orgin_pos =getPosition();
				m_dest_pos=m_orgin_pos;
			}
        
			float heightRadius=0;//暂时不用
			float heightRadius2=0;
            float radius1 = 0.0f;
            float radius2 = 0.0f;
            radius1 = m_beAttackScope.radius;
            radius2 = m_beAttackScope.radius;
            float dis = 0.0f;
			// Each axis moves toward the hero but stops radius + 0.5 short. With self x 0, hero x
			// 5 and radius 1, dis is 3.5, so dest x becomes 3.5. When dis is zero or less, that
			// axis stays at the origin.
			if(m_orgin_pos.x<heroPos.x)
			{
                dis = heroPos.x-m_orgin_pos.x-heightRadius-radius1-0.5f;
				if(dis>0)
				{
					m_dest_pos.x+=dis;
				}
			}
			else
			{
                dis = m_orgin_pos.x - heroPos.x-heightRadius-radius1-0.5f ;
				if(dis>0)
				{
					m_dest_pos.x-=dis;
				}
			}

			if(m_orgin_pos.z<heroPos.z)
			{
                dis = heroPos.z - m_orgin_pos.z - heightRadius2-radius2-0.5f;
				if(dis>0)
				{
					m_dest_pos.z+=dis;
				}
			}
			else
			{
                dis = m_orgin_pos.z - heroPos.z - heightRadius2-radius2-0.5f;
				if(dis>0)
				{
					m_dest_pos.z-=dis;
				}
			}

		}

		void EnterWarning(Vector3 v3)
		{
			// Runs toward v3 at m_attack_warning_speed while facing the hero, with this AI
			// registered as the move's listener. m_hero must be non-null here, and
			// HandleAttackDistance checks this just before.
			MoveAction mvAction=new MoveAction();
			mvAction.moveState= (uint)ActivityStateDefine.STATE_RUN;
			mvAction.origin=getPosition();
			mvAction.dest=v3;
			mvAction.timeDelay=0;
            mvAction.needBounce = false;
            mvAction.used = false;
            mvAction.moveStraightly = m_self.isSyncKeyMode();
            m_dest_pos=mvAction.dest;
            mvAction.faceTarget = m_hero.getFighter();
            mvAction.replaceSpeed = m_attack_warning_speed;//替换移动速度
            mvAction.needReplaceSpeed();
            mvAction.replaceBehavior = PlayerBehaviorDefine.IDLE;
            mvAction.setActionEventListener(this);
            m_self.doAction(mvAction);
		}

		public override void HandleWarningChaseState()
		{
			float pretime = GlobalTimer.time;
			// Waits until the warning deadline passes or the monster is within 0.1 of the hero.
			// WarningChaseDistanceOK also returns true when the hero is gone, so the null check
			// inside then sends the AI to idle.
			if(pretime>=m_warning_start_time+m_warning_time|| WarningChaseDistanceOK())
			{
				if(m_hero==null||m_hero.getFighter().isDead())
				{
					SetState(AIBase.STATE_IDLE);
					return;
				}
				//先判断攻击预警中是否进入预警范围
				if(CheckNoAttackInWarning())
				{
		   			m_dest_pos = GetVoidWarningDestPos();//随机点要把resetsate去掉，会死循环的   
                    if (!canAutoMoveTo(m_dest_pos))
                    {
                        SetState(AIBase.STATE_WARNING_SEARCH);
                        // This failed pick counts toward the retry limit in
                        // HandleWarningSearchState.
                        m_search_patrol_pos_count++;
                    }
                    else
                    {
                        m_search_patrol_pos_count = 0;
                        SetState(AIBase.STATE_VOID_WARNING);
                        Move2PosWithFaceTarget(m_dest_pos, m_hero.getFighter());
                    }
                }
				else
				{
					DoAttack((uint)PlayerStateDefine.COMMON_ATTACK);
				}
			}
		}


		public bool WarningChaseDistanceOK()
		{
            if (m_hero == null || m_hero.getFighter().isDead())
            {
                SetState(AIBase.STATE_IDLE);
                return true;
            }
            Vector3 heroPos = m_hero.getPosition3();

			float distance= Vector3.Distance(getPosition(),heroPos);

            if (distance < 0.1f)
            {
                return true;
			}
			return false;
		}
		public override void HandleWarningSearchState()
		{
			//来这个状态，说明随机移动位置不可行
			//重新生成一个点移动
			m_dest_pos = GetVoidWarningDestPos();
			if(canAutoMoveTo(m_dest_pos))
			{
				SetState(AIBase.STATE_VOID_WARNING);
				Move2PosWithFaceTarget(m_dest_pos,m_hero.getFighter());
				m_search_patrol_pos_count=0;
			}
			else
			{
				m_search_patrol_pos_count++;
				// Counting the failure recorded on entering this state, the patrol fallback comes
				// after five failed retries here: the count goes from 1 through 6, and 6 exceeds
				// 5. HandlePatrolState is called directly, without setting a state.
				if(m_search_patrol_pos_count>5) // 最多移动5次
				{
					m_search_patrol_pos_count=0;
					HandlePatrolState();
				}
			}
		}
	}
}
