/*
 * A monster AI that runs a small state machine from LateUpdate once StartAI has been called: idle
 * (1), move (3), attack (4) and attacking (5). At each idle think that passes a random roll, it
 * finds which of four x-bands the hero stands in and moves to that band's fixed stand position, or
 * attacks in place when it is already there. Move2Pos stores the destination in m_dest_pos, and
 * HandleChaseState compares against it to detect arrival; arriving at the fourth position removes
 * this monster from the battle. DoAI fills m_self and m_hero the first time it runs, and every
 * state handler depends on them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor{
	/// <summary>
	/// An x-band with exclusive bounds; CheckMove never reads max_x for m_area4, so its -1 only
	/// marks an open upper end.
	/// </summary>
	public struct PlayerXRange
	{
		public int min_x;
		public int max_x;
		
		public PlayerXRange(int x1,int x2)
		{
			min_x = x1;
			max_x = x2;
		}
	}

	public class AIParallelScene1_5 : AIBase
	{
		
		private float nLastAttackTime;
		/// <summary>
		/// Bands are tested in order with strict comparisons. A hero at x = 40 falls in m_area2, so
		/// the monster goes to m_pos2. A hero at exactly 30, 50 or 66, or at x &lt;= 10, matches no
		/// band, so CheckMove returns false and the monster attacks where it stands.
		/// </summary>
		public PlayerXRange m_area1 = new PlayerXRange(10, 30);
		public PlayerXRange m_area2 = new PlayerXRange(30, 50);
		public PlayerXRange m_area3 = new PlayerXRange(50, 66);
		public PlayerXRange m_area4 = new PlayerXRange(66, -1);
		
		/// <summary>
		/// Stand positions, paired with m_area1..m_area4 by number.
		/// </summary>
		public Vector3 m_pos1 = new Vector3(24.7f, 9.1f, 27.5f);
		public Vector3 m_pos2 = new Vector3(42f, 9.1f, 27.5f);
		public Vector3 m_pos3 = new Vector3(60.2f, 9.1f, 27.5f);
		public Vector3 m_pos4 = new Vector3(120f, 9.1f, 27.5f);
		
		void Start()
		{
			// Starts in the idle state, with both the think and attack timers set to the spawn
			// time.
			this.nNowState = 1;
			this.nLastState = 0;
			this.nLastThinkTime = Time.time;
			this.nLastAttackTime = this.nLastThinkTime;
			// Nothing runs until StartAI sets this flag.
			m_start_ai = false;
		}
		public void SetIPlayer(IPlayer ip)
		{
		}
		
		public void InitMonster()
		{
			// The fighter is looked up by the uniqueID on RoleSpriteConfig, so this throws if that
			// component is missing on this object.
			m_selfConfig = gameObject.GetComponent<RoleSpriteConfig>();
			m_self = ApplicationControllerCenter.getInstance().battleApplicationController().
				getPlayerByID(m_selfConfig.uniqueID).getFighter();
			m_aiId = m_self.getPlayerData().getAIid();
			m_my_groupid = m_self.getPlayerData().groupID;
			m_my_subGroupId = m_self.getPlayerData().subGroupID;
			m_monster_ai = ConfigDataManagerCenter.getInstance().getData(
				(int)ConfigDataType.CONFIG_DATA_MONSTER_AICONFIG,m_selfConfig.configID)
				as RoleMonsterAIConfigData;
			CheckRandomSerail();
		}
		public override void StartAI()
		{
			m_start_ai = true;
		}
		public override void StopAI()
		{
			m_start_ai = false;
		}
		void LateUpdate()
		{
			if(m_start_ai)
			{
				// The config is fetched again each frame until it is found; while it is missing,
				// aiAvailable is asked about id 0.
				if(m_selfConfig == null)
				{
					m_selfConfig = gameObject.GetComponent<RoleSpriteConfig>();
				}
				if(ApplicationControllerCenter.getInstance().aiApplicationController().
					aiAvailable(m_selfConfig != null ? m_selfConfig.uniqueID : 0))
				{
					DoAI();
				}
			}
		}
		
		private bool UpdateEnimy()
		{
			UpdateEnimyList();
			GetNewEnimy();
			return m_hero != null;
		}
		
		public void DoAI()
		{
			// Lazy setup: the first DoAI call resolves the monster, and it targets the local
			// player as the hero.
			if(m_self == null)
			{
				InitMonster();
			}
			if (m_hero == null)
			{
				m_hero = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
				SetIPlayer(m_hero);
				UpdateEnimyList();
				GetNewEnimy();
			}
			if(DebugInfo.DEBUG)
			{
				DebugInfo.Log("ai state = " + this.nNowState + "  time=" + Time.time);
			}
			switch (this.nNowState)
			{
			case 1:
				this.HandleIdleState();
				break;
			case 3:
				this.HandleChaseState();
				break;
			case 4:
				this.HandleAttackState();
				break;
			case 5:
				this.HandleAttackingState();
				break;
			default:
				break;
			}
		}
		
		private void HandleIdleState()
		{
			float fTime = Time.time;
			// Throttles thinking to one decision per getAiThinkTime() interval.
			if (this.nLastThinkTime + getAiThinkTime() > fTime)
			{
				return;
			}
			this.nLastThinkTime = fTime;
			
			// The timer has already moved forward, so a low roll skips this decision and the next
			// one waits a full interval.
			int nRandom = getRandomNumber();
			if (nRandom < 33)
				return;
			if(!UpdateEnimy())
			{
				return;
			}
		
			// CheckMove returns true only after it has issued a move and set state 3; otherwise
			// the monster attacks from where it stands.
			if (! CheckMove())
			{
				this.DoAttack();
			}
		}
		
		private bool CheckMove()
		{
			Transform hero_trans = m_hero.getVisualObject().transform;
			
			if( hero_trans.position.x < m_area1.max_x &&
			   hero_trans.position.x > m_area1.min_x)
			{
				// Distance is truncated to an int, so a move happens only at 2 units or more. At
				// 1.9 units the value becomes 1, and the band counts as reached.
				int nDistance = (int)Vector3.Distance(transform.position, m_pos1);
				if( nDistance > 1)
				{
					SetState(3);
					Move2Pos(m_pos1);
					return true;
				}
				return false;
			}
			
			if(hero_trans.position.x < m_area2.max_x &&
			   hero_trans.position.x > m_area2.min_x)
			{
				int nDistance = (int)Vector3.Distance(transform.position, m_pos2);
				if( nDistance > 1)
				{
					SetState(3);
					Move2Pos(m_pos2);
					return true;
				}
				return false;
			}
			if(hero_trans.position.x < m_area3.max_x &&
			   hero_trans.position.x > m_area3.min_x)
			{
				int nDistance = (int)Vector3.Distance(transform.position, m_pos3);
				if( nDistance > 1)
				{
					SetState(3);
					Move2Pos(m_pos3);
					return true;
				}
				return false;
			}
			// The last band has no upper limit; any x above 66 sends the monster to m_pos4.
			if( hero_trans.position.x > m_area4.min_x)
			{
				int nDistance = (int)Vector3.Distance(transform.position, m_pos4);
				if( nDistance > 1)
				{
					SetState(3);
					Move2Pos(m_pos4);
					return true;
				}
				return false;
			}
			return false;
		}
		
		
		
		/// <summary>
		/// Keeps the previous state in nLastState before switching.
		/// </summary>
		private void SetState(int state)
		{
			this.nLastState = this.nNowState;
			this.nNowState = state;
		}
		
		private void Move2Pos(Vector3 v3)
		{
			MoveAction moveAction = new MoveAction();
			moveAction.moveState = 4u;
			moveAction.origin = transform.position;
			moveAction.dest = v3;
			moveAction.timeDelay = 0.0d;
			moveAction.needBounce = false;
			moveAction.used = false;
			
			// Stored so HandleChaseState can detect arrival and recognise the m_pos4 trip.
			this.m_dest_pos = moveAction.dest;
			this.m_self.doAction(moveAction);
		}
		
		private void HandleChaseState()
		{
			// Truncation makes any distance under 1 unit count as arrived; until then, each frame
			// returns here.
			int nDistance = (int)Vector3.Distance(transform.position, m_dest_pos);
			if(nDistance > 0)
			{
				return;
			}
			
			
			// Vector3.Equals compares components exactly; this matches because m_dest_pos was
			// copied from m_pos4.
			if(m_dest_pos.Equals(m_pos4))
			{
				//boss chudie
				ApplicationControllerCenter.getInstance().battleApplicationController().
					removePlayerByID(m_self.getPlayerData().getUID());
				return;
			}
			
			if(!UpdateEnimy())
			{
				return;
			}
			//kankan yaogongji ha'shi yidong
			Transform hero_trans = m_hero.getVisualObject().transform;
			// After arriving, the monster either goes back to idle with a fresh think timer or
			// moves to the attack state.
			int nRandom = getRandomNumber();
			if(nRandom < 33)
			{
				SetState(1);
				this.nLastThinkTime = Time.time;
			}
			else
			{
				SetState(4);
			}
		}
		
		private void HandleAttackState()
		{
			DoAttack();
		}
		
		private void DoAttack()
		{
			// The roll picks one normal-attack skill from the monster AI config.
			int nRandom = getRandomNumber();
		
			int skillid = m_monster_ai.GetRandomNormalAttackSkillID(nRandom);
			nLastAttackTime = Time.time;
			// The state is set to attacking before the action is issued, so the next frame waits
			// in HandleAttackingState.
			SetState(5);
			AttackAction attackAction = new AttackAction();
			attackAction.setAttackType(0x10);
			attackAction.m_skillIDList = new List<int>();
			attackAction.m_skillIDList.Add(skillid);
			attackAction.faceTarget = m_hero.getFighter();
			this.m_self.doAction(attackAction);
		}
		
		private void HandleAttackingState()
		{
			uint state = this.m_self.getState();
	        // Waits while the fighter's state is anything other than 1; once it is 1, the monster
	        // rolls again to either idle or attack.
	        if (state != 1u)
				return;
				
			int nRandom = getRandomNumber();
			
			if(nRandom < 3333)
			{
				SetState(1);
				this.nLastThinkTime = Time.time;
			}
			else{
				SetState(4);
			}
		}
		
		
		/// <summary>
		/// Truncates world x and z into the stop action's destX and destY.
		/// </summary>
		private void DoStop(float x, float y, float z)
		{   
	        StopAction action = new StopAction(-1, -1, -1);
	        action.m_destX = (int)x;
	        action.m_destY = (int)z;
	        this.m_self.doAction(action);
		}
	}
}
