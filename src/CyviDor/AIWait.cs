/*
 * A monster AI that guards its spawn point until something unlocks it. InitMonster builds a
 * rectangle around the birth position, extending m_wait_radius / 100 units each way in x and z.
 * While the monster is locked, idle checks attack and view range and chases only while the monster
 * is inside the rectangle, and the chase states stop it and return it to idle once it leaves.
 * CheckAILock unlocks it when the bit for the current event is set in the config mask: bit 1 for
 * the hit states seen in OnFrame, bit 2 for attack events. After that, every state uses the base
 * behavior.
 */
using UnityEngine;

namespace CyviDor
{
	public class AIWait : LittleMonsterAITemplate
	{
		public Vector3 m_birth_pos;
		public RectFloat m_wait_rect;
		public bool m_ai_unlocked = false;
		public AIWait() : base()
		{
		}

		public override void InitMonster(bool getfighter=true)
		{
			base.InitMonster( getfighter);
			m_birth_pos = transform.position;
			m_ai_unlocked = false;
			m_wait_rect = new RectFloat();
			// Example: a radius of 300 with birth x = 10 gives x1 = 7 and x2 = 13.
			m_wait_rect.x1 = m_birth_pos.x - m_monster_ai.m_wait_radius / 100.0f;
			m_wait_rect.x2 = m_birth_pos.x + m_monster_ai.m_wait_radius / 100.0f;
			m_wait_rect.y1 = m_birth_pos.z - m_monster_ai.m_wait_radius / 100.0f;
			m_wait_rect.y2 = m_birth_pos.z + m_monster_ai.m_wait_radius / 100.0f;
		}

		/// <summary>
		/// Called directly by this class's HandleState. While locked it makes a decision on every
		/// call, with no think throttle, and keeps nLastThinkTime current.
		/// </summary>
		public void HandleIdleState()
		{
			if(m_ai_unlocked)
			{
				base.HandleIdleState();
			}
			else
			{
				nLastThinkTime = Time.time;
				if(!UpdateEnimy())
				{
					return;
				}
				Transform hero_trans = m_hero.getVisualObject().transform;
				if (IsDistanceOK(m_hero.getRoleData().getConfigID(),
				                 hero_trans.position, transform.position,
				                 m_monster_ai.m_attack_distance))
				{
					//choose attack skill
					CheckChoseAttackSkill();
					// When the hero is in attack range but outside the chosen skill's reach, the
					// monster chases only if it is still inside the rectangle; otherwise
					// HandleAttackDistance handles it.
					if(!IsDistanceOK(m_hero.getRoleData().getConfigID(),
				                 hero_trans.position, 
				                 transform.position, m_skillcfg.nAttackArea)
				                 && IsPointInRect(transform.position,m_wait_rect))
					{
						base.DoChase(3);
					}
					else
					{
						HandleAttackDistance();
					}
				}
				else
				{
					if (IsDistanceOK(m_hero.getRoleData().getConfigID(),
					                 hero_trans.position, transform.position,
					                 m_monster_ai.m_view_distance))
					{
						//can find me
						CheckChoseAttackSkill();
						// A hero in view but out of attack range is chased only while the monster
						// is inside the rectangle; outside it, the monster stays put.
						if(IsPointInRect(transform.position,m_wait_rect))
						{
							//kankan zouguoqu mei you
							base.DoChase(3);
						}
					}
					else
					{
						//can not find me
					}
				}
			}
		}

		public override void HandleChaseState()
		{
			//check out of range
			if(DebugInfo.DEBUG)
			{
				DebugInfo.Log("chase 11111");
			}
			
			if(m_ai_unlocked)
			{
				if(DebugInfo.DEBUG)
				{
					DebugInfo.Log("chase unlock 11111");
				}
				base.HandleChaseState();
			}
			else
			{
				// Leaving the rectangle while locked ends the chase: the monster goes idle and
				// stops in place.
				if(!IsPointInRect(transform.position,m_wait_rect))
				{
					if(DebugInfo.DEBUG)
					{
						DebugInfo.Log("chase lock 22222");
					}
					SetState(1);
					DoStop(transform.position.x,transform.position.y,transform.position.z);
				}
				else
				{
					base.HandleChaseState();
				}
				if(DebugInfo.DEBUG)
				{
					DebugInfo.Log("chase lock 3333");
				}
			}
		}
		public override void UpdateChaseDestPos()
		{
			base.UpdateChaseDestPos();
		}
		/// <summary>
		/// Uses strict bounds, so a point exactly on an edge counts as outside.
		/// </summary>
		public bool IsPointInRect(Vector3 pos,RectFloat rect)
		{
			if(pos.x > rect.x1 && pos.x < rect.x2 &&
			   pos.z > rect.y1 && pos.z < rect.y2)
			{
				return true;
			}
			return false;
		}

		public override void HandleState()
		{
			switch (this.nNowState)
			{
			case 1:
				this.HandleIdleState();
				break;
			case 3:
				this.HandleChaseState();
				break;
			case 6:
				this.HandleWarningChaseState();
				break;
			case 8:
				this.HandleWarningSearchState();
				break;
			case 4:
				this.HandleAttackState();
				break;
			case 5:
				this.HandleAttackingState();
				break;
			case 7:
				this.HandleVoidWarning();
				break;
			case 10:
				this.HandleBeAttackingState();
				break;
			default:
				break;
			}
		}

		public override bool NeedAttackWarning()
		{
			return false;
		}

		public override void HandleAttackingState()
		{
			uint state = m_self.getState();
			
			// These fighter states switch the monster to state 10; OnFrame treats the same set as
			// the unlock event with bit 1.
			if(state == 256u || 
			   state == 512u ||
			   state == 1024u ||
			   state == 262144u)
			{
				SetState(10);
				return;
			}
			
			if (state != 1u)
				return;
			
			// Clears the chosen skills and the attacking flag before going idle, and restarts the
			// think timer.
			m_chosed_skillid.Clear();
			m_attacking = false;
			SetState(1);
			
			nLastThinkTime = Time.time;
		}

		public override void OnFrame()
		{
			base.OnFrame();
			if(!m_ai_unlocked)
			{
				uint state = m_self.getState();
				switch (state)
				{
					case 256u:
					case 512u:
					case 1024u:
					case 262144u:
					{
						CheckAILock(1);
						break;
					}
					default:
					break;
				}
			}
		}

		public override void OnAttackEvent()
		{
			if(!m_ai_unlocked)
			{
				CheckAILock(2);
			}
		}

		public void CheckAILock(int ev)
		{
			// Example: a mask of 3 unlocks on either event, and a mask of 2 only on an attack
			// event. InitMonster is the only place here that sets the flag back to false.
			if((m_monster_ai.m_unlock_wait_ai & ev) != 0)
			{
				m_ai_unlocked = true;
				if(DebugInfo.DEBUG)
				{
					DebugInfo.Log("unlock wait aiiiiiiiiiiiiiiiiiiiii");
				}
			}
		}

		public override void HandleWarningChaseState()
		{
			if(m_ai_unlocked)
			{
				base.HandleWarningChaseState();
			}
			else
			{
				if(!IsPointInRect(transform.position,m_wait_rect))
				{
					SetState(1);
					DoStop(transform.position.x,transform.position.y,transform.position.z);
				}
				else
				{
					base.HandleWarningChaseState();
				}
			}
		}
	}
}
