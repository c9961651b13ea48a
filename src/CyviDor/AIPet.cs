/*
 * A pet AI that follows the hero instead of hunting enemies; its enemy-list overrides are empty.
 * SetIPlayer registers it as the hero fighter's behavior listener, and OnDestroy removes it. At
 * each idle think, DoSkill may throw an HP, MP or gas item, based on the hero's HP and MP ratios
 * and weights read from config, after a cooldown drawn at random. When no item is thrown,
 * HandleMove either teleports next to the hero, walks to the hero, or patrols. When the hero
 * finishes a climb, fall or jump, the behavior-end callback forces a teleport.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class AIPet : AIBase,IFightPlayerDoBehaviorEventListener
	{
		/// <summary>
		/// Per-type cooldowns in seconds, read only by DoSkill_Bak; DoSkill uses the shared
		/// m_cd_drop instead.
		/// </summary>
		public const int m_cd_hp_skill = 10;
		public float m_last_hp_skill_time = 0f;
		public const int m_cd_mp_skill = 10;
		public float m_last_mp_skill_time = 0f;
		public const int m_cd_big_skill = 10;
		public float m_last_big_skill_time = 0f;

		public float m_last_drop_time = 0f;
		/// <summary>
		/// The current shared throw cooldown, drawn again between m_minTime and m_maxTime after
		/// every roll.
		/// </summary>
		public float m_cd_drop = 0f;
		/// <summary>
		/// Half-width in x and half-depth in z of the box around the hero in which the pet does not
		/// need to chase.
		/// </summary>
		public const int m_offset_x = 4;
		public const int m_offset_z = 2;
		public const int m_player_diff = 2;
		public float m_last_pos_in_chase = 0f;

		public SceneConfigEnums.ActionTriggerType m_current_action_type;
		/// <summary>
		/// True between the hero's behavior start and end callbacks. While it is set, the no-path
		/// teleport and the walking chase are skipped.
		/// </summary>
		public bool m_player_acting = false;

		enum PetAISkillType
		{
			PetAISkillType_None,
			PetAISkillType_HP,
			PetAISkillType_MP,
			PetAISkillType_BIG
		}
		/// <summary>
		/// Three threshold tiers, checked in order 1, 2, 3; the first tier whose threshold is above
		/// the hero's current ratio supplies the weights.
		/// </summary>
		PetDropPercentInfo m_drop1 = new PetDropPercentInfo();
		PetDropPercentInfo m_drop2 = new PetDropPercentInfo();
		PetDropPercentInfo m_drop3 = new PetDropPercentInfo();
		int m_minTime;
		int m_maxTime;
		/// <summary>
		/// Per-item counts read from PET_AI_DROP_EACH_COUNT; they stay -1 until InitMonster runs.
		/// </summary>
		int m_hpTotalCount = -1;
		int m_mpTotalCount = -1;
		int m_bigTotalCount = -1;

		/// <summary>
		/// The candidate list used by DoSkill_Bak; DoSkill only clears it.
		/// </summary>
		List<PetAISkillType> m_vActionList = new List<PetAISkillType>();

		public AIPet() : base()
		{
		}

		/// <summary>
		/// Unregisters from the hero's fighter so it no longer calls back into a destroyed pet.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
			if(m_ip != null)
			{
				m_ip.getFighter().setDoBehaviorEventListener(null);
			}
		}

		public override void InitMonster(bool getfighter=true)
		{
			base.InitMonster(getfighter);
			m_patrol_index = 1;
			m_player_acting = false;
			m_last_pos_in_chase = 0f;

			{
				// PET_AI_DROP_PERCENT holds 15 values in a row, five per tier: percent, hp, mp,
				// big, none. The percent is a whole number scaled to a fraction, for example 40
				// becomes 0.4.
				ConstConfigData config_dll = 
					ConfigDataManagerCenter.getConstConfig(ConstConfigData.PET_AI_DROP_PERCENT);
				int count = 0;
				m_drop1.percent = config_dll.getValueBy(count++) * 0.01f;
				m_drop1.hpP = config_dll.getValueBy(count++);
				m_drop1.mpP = config_dll.getValueBy(count++);
				m_drop1.bigP = config_dll.getValueBy(count++);
				m_drop1.noneP = config_dll.getValueBy(count++);
				m_drop2.percent = config_dll.getValueBy(count++) * 0.01f;
				m_drop2.hpP = config_dll.getValueBy(count++);
				m_drop2.mpP = config_dll.getValueBy(count++);
				m_drop2.bigP = config_dll.getValueBy(count++);
				m_drop2.noneP = config_dll.getValueBy(count++);
				m_drop3.percent = config_dll.getValueBy(count++) * 0.01f;
				m_drop3.hpP = config_dll.getValueBy(count++);
				m_drop3.mpP = config_dll.getValueBy(count++);
				m_drop3.bigP = config_dll.getValueBy(count++);
				m_drop3.noneP = config_dll.getValueBy(count++);
			}
			{
				ConstConfigData config_dll = 
					ConfigDataManagerCenter.getConstConfig(ConstConfigData.PET_AI_DROP_EACH_COUNT);
				int count = 0;
				m_hpTotalCount = config_dll.getValueBy(count++);
				m_mpTotalCount = config_dll.getValueBy(count++);
				m_bigTotalCount = config_dll.getValueBy(count++);
			}
			{
				ConstConfigData config_dll = 
					ConfigDataManagerCenter.getConstConfig(ConstConfigData.PET_AI_DROP_TIME);
				int count = 0;
				m_minTime = config_dll.getValueBy(count++);
				m_maxTime = config_dll.getValueBy(count++);
				// Draws the first cooldown, so even the first throw waits this long after the hero
				// first needs help.
				m_cd_drop = UtilityFunction.rangeInt(m_minTime,m_maxTime);
			}
		}

		public override void SetIPlayer(IPlayer ip)
		{
			base.SetIPlayer(ip);
			// Makes this pet receive the hero's behavior start and end events.
			ip.getFighter().setDoBehaviorEventListener(this);
		}
		public override void UpdateEnimyList()
		{
		}
		public override void GetNewEnimy()
		{
		}

		/// <summary>
		/// Supports idle (1), patrol (2), patrol search (9) and chase (3); any other state does
		/// nothing.
		/// </summary>
		public override void HandleState()
		{
			switch (this.nNowState)
		    {
		        case 1:
		            this.HandleIdleState();
		            break;
				case 2:
					this.HandlePatrolState();
					break;
				case 9:
					this.HandlePatrolSearchState();
					break;
				case 3:
					this.HandleChaseState();
					break;
		        default:
		            break;
		    }
		}

		public override void HandleIdleState()
		{
			float fTime = Time.time;
		    if (this.nLastThinkTime + getAiThinkTime() > fTime)
		    {
		        return;
		    }
			this.nLastThinkTime = fTime;

			// Throwing an item takes priority; the pet moves only in a think where nothing was
			// thrown.
			if(DoSkill())
			{
				return;
			}
			HandleMove();
		}

		/// <summary>
		/// Example: HP 30/100 with tier percents 0.4, 0.6 and 0.8 selects tier 1. MP 90/100 is
		/// above every tier, so mpPercent stays 0. With hpP 50, bigP 20 and noneP 30 the total is
		/// 100. A roll of 10 picks HP, 60 picks BIG (60 &lt;= 50+0+20), and 90 picks none.
		/// </summary>
		public bool 	DoSkill()
		{
			double player_current_hp = m_hero.getRoleData().getCurrentHP();
			double player_hp = m_hero.getRoleData().getHP();
			double player_current_mp = m_hero.getRoleData().getCurrentMP();
			double player_mp = m_hero.getRoleData().getMP();

			//hp,mp
			m_vActionList.Clear();

			int hpPercent = 0;
			int mpPercent = 0;
			int bigPercent = 0;
			int nonePercent = 0;

			if(player_current_hp < player_hp * m_drop1.percent)
			{
				hpPercent = m_drop1.hpP;
				bigPercent = m_drop1.bigP;
				nonePercent = m_drop1.noneP;
			}
			else if(player_current_hp < player_hp * m_drop2.percent)
			{
				hpPercent = m_drop2.hpP;
				bigPercent = m_drop2.bigP;
				nonePercent = m_drop2.noneP;
			}
			else if(player_current_hp < player_hp * m_drop3.percent)
			{
				hpPercent = m_drop3.hpP;
				bigPercent = m_drop3.bigP;
				nonePercent = m_drop3.noneP;
			}

			// The MP tier sets the MP weight and merges the big and none weights with Max, so the
			// larger weight from the HP tier or the MP tier wins.
			if(player_current_mp < player_mp * m_drop1.percent)
			{
				mpPercent = m_drop1.mpP;
				bigPercent = Mathf.Max(bigPercent,m_drop1.bigP);
				nonePercent = Mathf.Max(nonePercent,m_drop1.noneP);
			}
			else if(player_current_mp < player_mp * m_drop2.percent)
			{
				mpPercent = m_drop2.mpP;
				bigPercent = Mathf.Max(bigPercent,m_drop2.bigP);
				nonePercent = Mathf.Max(nonePercent,m_drop2.noneP);
			}
			else if(player_current_mp < player_mp * m_drop3.percent)
			{
				mpPercent = m_drop3.mpP;
				bigPercent = Mathf.Max(bigPercent,m_drop3.bigP);
				nonePercent = Mathf.Max(nonePercent,m_drop3.noneP);
			}

			int totalPercent = hpPercent + mpPercent + bigPercent + nonePercent;

			float fTime = Time.time;

			//如果全是0，说明大家都很满，更新个时间，否则扔一个炸弹回去吧
			if(totalPercent == 0)
			{
				// While the hero is at full HP and MP, the timer keeps being reset, so the
				// cooldown counts from the moment help is first needed.
				m_last_drop_time = fTime;
				return false;
			}

			//判断是否超过了cd时间
			if(fTime < m_last_drop_time + m_cd_drop)
			{
				return false;
			}

			int randcate = UtilityFunction.rangeInt(0,totalPercent);

			PetAISkillType chosentype = PetAISkillType.PetAISkillType_None;

			if(randcate <= hpPercent)
			{
				chosentype = PetAISkillType.PetAISkillType_HP;
			}
			else if(randcate <= hpPercent + mpPercent)
			{
				chosentype = PetAISkillType.PetAISkillType_MP;
			}
			else if(randcate <= hpPercent + mpPercent + bigPercent)
			{
				chosentype = PetAISkillType.PetAISkillType_BIG;
			}

			{
				//记录下时间
				m_last_drop_time = fTime;
				// The cooldown is spent and drawn again even when the roll lands on none; that
				// think then falls through to HandleMove.
				m_cd_drop = UtilityFunction.rangeInt(m_minTime,m_maxTime);
			}
			
			if(chosentype == PetAISkillType.PetAISkillType_None)
			{
				return false;
			}
			
			//扔扔扔
			ThrowAction action = new ThrowAction();
			// The throw lands at the pet's own position, 2 units toward the hero in x.
			GetThrowPostion(ref action.destPosition);
			
			switch(chosentype)
			{
				case PetAISkillType.PetAISkillType_HP:
				{	
					action.item = (int)ItemsManager.HP_ID;
					m_last_hp_skill_time = fTime;
				}
				break;
				case PetAISkillType.PetAISkillType_MP:
				{
					action.item = (int)ItemsManager.MP_ID;
					m_last_mp_skill_time = fTime;
				}
				break;
				case PetAISkillType.PetAISkillType_BIG:
				{
					action.item = (int)ItemsManager.THROW_GAS_ID;
					m_last_big_skill_time = fTime;
				}
				break;
			}
			
			m_self.doAction(action);
			return true;
		}

		/// <summary>
		/// Uses fixed limits: HP below 50% or 65%, MP below 60%. Each item type has its own
		/// 10-second cooldown, and the pick is uniform among the candidates that remain.
		/// </summary>
		public bool DoSkill_Bak()
		{
			double player_current_hp = m_hero.getRoleData().getCurrentHP();
			double player_hp = m_hero.getRoleData().getHP();
			double player_current_mp = m_hero.getRoleData().getCurrentMP();
			double player_mp = m_hero.getRoleData().getMP();
			
			//hp,mp
			m_vActionList.Clear();
			
			if(player_current_hp < player_hp * 0.5)
			{
				m_vActionList.Add(PetAISkillType.PetAISkillType_HP);
				m_vActionList.Add(PetAISkillType.PetAISkillType_BIG);
				if(player_current_mp < player_mp * 0.6f)
				{
					m_vActionList.Add(PetAISkillType.PetAISkillType_MP);
				}
			}
			else if(player_current_hp < player_hp * 0.65f)
			{
				m_vActionList.Add(PetAISkillType.PetAISkillType_HP);
				if(player_current_mp < player_mp * 0.6f)
				{
					m_vActionList.Add(PetAISkillType.PetAISkillType_MP);
				}
			}
			else if(player_current_mp < player_mp * 0.6f)
			{
				m_vActionList.Add(PetAISkillType.PetAISkillType_MP);
				if(player_current_hp < player_hp * 0.65f)
				{
					m_vActionList.Add(PetAISkillType.PetAISkillType_HP);
				}
			}
			
			
			float fTime = Time.time;
			
			//check cd
			for(int i = m_vActionList.Count - 1;i >= 0;i--)
			{
				switch(m_vActionList[i])
				{
					case PetAISkillType.PetAISkillType_HP:
					{
						if(fTime < m_last_hp_skill_time + m_cd_hp_skill)
						{
							m_vActionList.RemoveAt(i);
						}
					}
					break;
					case PetAISkillType.PetAISkillType_MP:
					{
						if(fTime < m_last_mp_skill_time + m_cd_mp_skill)
						{
							m_vActionList.RemoveAt(i);
						}
					}
					break;
					case PetAISkillType.PetAISkillType_BIG:
					{
						if(fTime < m_last_big_skill_time + m_cd_big_skill)
						{
							m_vActionList.RemoveAt(i);
						}
					}
					break;
				}
			}
			
			if(m_vActionList.Count <= 0)
			{
				return false;
			}
			
			//rand use the skill
			PetAISkillType chosentype = PetAISkillType.PetAISkillType_None;
			int nRandom = getRandomNumber();
			// Bucket i covers rolls up to (i+1)*nEach. A roll above Count*nEach, left over by
			// integer division, picks nothing, and the method returns false.
			int nEach = RAND_MAX / m_vActionList.Count;
			
			for(int i = 0;i < m_vActionList.Count;i++)
			{
				if(nRandom <= (i + 1) * nEach)
				{
					chosentype = m_vActionList[i];
					break;
				}
			}
			
			if(chosentype == PetAISkillType.PetAISkillType_None)
			{
				return false;
			}
			
			//扔扔扔
			ThrowAction action = new ThrowAction();
			GetThrowPostion(ref action.destPosition);
			
			switch(chosentype)
			{
				case PetAISkillType.PetAISkillType_HP:
				{	
					action.item = (int)ItemsManager.HP_ID;
					m_last_hp_skill_time = fTime;
				}
				break;
				case PetAISkillType.PetAISkillType_MP:
				{
					action.item = (int)ItemsManager.MP_ID;
					m_last_mp_skill_time = fTime;
				}
				break;
				case PetAISkillType.PetAISkillType_BIG:
				{
					action.item = (int)ItemsManager.THROW_GAS_ID;
					m_last_big_skill_time = fTime;
				}
				break;
			}
			
			m_self.doAction(action);
			return true;
		}

		void GetThrowPostion(ref Vector3 v3)
		{
			v3 = transform.position;
			Transform hero_trans = m_hero.getVisualObject().transform;
			if(v3.x < hero_trans.position.x)
			{
				v3.x += 2f;
			}else{
				v3.x -= 2f;
			}
		}

		public void HandleMove(bool flashto = false,bool up = false)
		{
			Transform hero_trans = m_hero.getVisualObject().transform;
			
			// && binds tighter than ||, so this teleports when there is no path to the hero while
			// the hero is idle, or when flashto is set, or when the height gap is too large.
			if(!canAutoMoveTo(hero_trans.position) && !m_player_acting || flashto 
				|| IsHeightTooLarge(hero_trans.position,transform.position))
			{
				m_dest_pos = hero_trans.position;
				float offset_x = 0;
				// At the end of a climb the pet is placed 2 units ahead of the hero's facing when
				// the hero went up, and 2 units behind when the hero went down. In every other
				// case it goes behind the hero.
				if(m_current_action_type == SceneConfigEnums.ActionTriggerType.Climb && m_player_acting)
				{
					if(up)
					{
						if(m_hero.getFighter().isFaceRight())
						{
							m_dest_pos.x += 2;
							offset_x = -0.5f;
						}
						else
						{
							m_dest_pos.x -= 2;
							offset_x = 0.5f;
						}
					}
					else
					{
						if(m_hero.getFighter().isFaceRight())
						{
							m_dest_pos.x -= 2;
							offset_x = 0.5f;
						}
						else
						{
							m_dest_pos.x += 2;
							offset_x = -0.5f;
						}
					}
				}
				else
				{
					if(m_hero.getFighter().isFaceRight())
					{
						m_dest_pos.x -= 2;
						offset_x = 0.5f;
					}
					else
					{
						m_dest_pos.x += 2;
						offset_x = -0.5f;
					}
				}
				// If the spot cannot be reached, x is nudged 0.5 toward the hero.
				ReviseDestPosToValid(m_hero.getFighter(),hero_trans.position,offset_x);
				// When the pet is not more than 1 unit above the hero, it teleports only if a
				// 1-unit downward ray from 0.2 above the spot hits ground. Otherwise it falls
				// through to chase or patrol.
				if(!IsAbove(transform.position,hero_trans.position))
				{
					m_dest_pos.y += 0.2f;//pengzhuang ceshi
					RaycastHit hitInfo;
					if (Physics.Raycast(m_dest_pos, Vector3.down, out hitInfo, 1f, GameCommonInfo.getHitAvailableLayers()))
					{
						m_dest_pos.y -= 0.2f;//pengzhuang ceshi
						this.m_self.setPositionDirectly(m_dest_pos, 0, true);
						return;
					}
				}
				else{
					this.m_self.setPositionDirectly(m_dest_pos, 0, true);
					return;
				}
			}
			// Walking chase: the target is a point 2 units from the hero on the pet's side, used
			// once the pet is outside the box around the hero.
			if(CheckChasePlayer(transform.position) && !m_player_acting)
			{
				m_dest_pos = hero_trans.position;
				float offset_x = 0f;
				if(transform.position.x < m_dest_pos.x)
				{
					m_dest_pos.x -= 2;
					offset_x = 0.5f;
				}
				else
				{
					m_dest_pos.x += 2;
					offset_x = -0.5f;
				}
				ReviseDestPosToValid(m_self,transform.position,offset_x);
				this.SetState(3);
				this.Move2Pos(m_dest_pos);
				return;
			}
			
			//normal patrol
			GetPatrolDestPosition();
			// If the patrol point cannot be reached, or it lies outside the hero's box, the pet
			// switches to patrol search instead of moving.
			if(!canAutoMoveTo(m_dest_pos) || CheckChasePlayer(m_dest_pos))
			{
				SetState(9);
			}
			else
			{
				this.SetState(2);
				this.Move2Pos(m_dest_pos);
			}
		}

		public bool IsHeightTooLarge(Vector3 one,Vector3 two)
		{
			// Height never counts as too large while the hero is acting or its fighter is in one
			// of these states.
			if(m_player_acting ||
			   m_hero.getFighter().getState() == 8u ||
			   m_hero.getFighter().getState() == 1024u ||
			   m_hero.getFighter().getState() == 131072u ||
			   m_hero.getFighter().getState() == 65536u ||
			   m_hero.getFighter().getState() == 1073741824u ||
			   m_hero.getFighter().getState() == 64u)
			{
				return false;
			}
			// Example: a y of 5 against 3.5 gives 1.5, which is above 1, so this returns true; the
			// check is symmetric for a negative difference.
			float fDistance = one.y - two.y;
			if(fDistance > 0)
			{
				if(fDistance > 1.0f)
				{
					return true;
				}
			}
			else if(fDistance < -1.0f)
			{
				return true;
			}
			return false;
		}
		public bool IsAbove(Vector3 v1,Vector3 v2)
		{
			if(v1.y - v2.y > 1.0f)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Moves x at most once, by offset. It changes nothing when the spot is reachable or when
		/// its x already equals v3.x.
		/// </summary>
		public void ReviseDestPosToValid(IFightPlayer player,Vector3 v3,float offset)
		{
			//revise v3 to valid pos
			if(!canAutoMoveTo(m_dest_pos))
			{
				if(m_dest_pos.x == v3.x)
				{return;}
				m_dest_pos.x += offset;
			}
		}

		public bool CheckChasePlayer(Vector3 org)
		{
			Transform hero_trans = m_hero.getVisualObject().transform;
			RectangleArea area;
			{
				area = new RectangleArea();
				// The box is inclusive, with positions truncated to ints. A hero at (10.7, _, 5.2)
				// gives x 6..14 and z 3..7, so a point at (14.9, _, 7.9) counts as inside and
				// needs no chase.
				area.x1 = (int)hero_trans.position.x - m_offset_x;
				area.x2 = (int)hero_trans.position.x + m_offset_x;
				area.y1 = (int)hero_trans.position.z - m_offset_z;
				area.y2 = (int)hero_trans.position.z + m_offset_z;
			}
			
			int x = (int)org.x;
			int z = (int)org.z;
			if(area.x1 <= x && area.x2 >= x && area.y1 <= z && area.y2 >= z)
			{
				//not need chase
				return false;
			}
			return true;
		}

		public override void HandlePatrolState()
		{
			// This uses the untruncated float distance, so patrol ends only when the distance is
			// exactly zero.
			float nDistance = Vector3.Distance(transform.position, this.m_dest_pos);
			if(nDistance > 0)
			{
				return;
			}
			this.SetState(1);
		}
		
		public override void HandleChaseState()
		{
			float nDistance = Vector3.Distance(transform.position, m_dest_pos);
			if (nDistance > 0)
            {
				// Until arrival, CheckCannotMove runs every frame.
				CheckCannotMove();
                return;
            }
			this.SetState(1);
		}

		public void onFightPlayerDoBehaviorStart(IFightPlayer fightPlayer, DoBehaviorParams behaviorParam)
		{
			if(!m_start_ai)
			{
				return;
			}
			// Ignored while the AI is stopped; otherwise it records that the hero is acting and
			// which kind of action it is.
			m_player_acting = true;
			m_current_action_type = behaviorParam.config.triggerType;
			switch(m_current_action_type)
			{
				case SceneConfigEnums.ActionTriggerType.Climb:
				{
					
				}
				break;
				case SceneConfigEnums.ActionTriggerType.Custom:
				{
					
				}
				break;
				case SceneConfigEnums.ActionTriggerType.Fall:
				{
					
				}
				break;
				case SceneConfigEnums.ActionTriggerType.Jump:
				{
					
				}
				break;
				case SceneConfigEnums.ActionTriggerType.Move:
				{
					
				}
				break;
			}
		}
		public void onFightPlayerDoBehaviorEnd(IFightPlayer fightPlayer, DoBehaviorParams behaviorParam)
		{
			if(!m_start_ai)
			{
				return;
			}
			switch(behaviorParam.config.triggerType)
			{
				case SceneConfigEnums.ActionTriggerType.Climb:
				{
					// HandleMove runs before m_player_acting is cleared. That lets the climb
					// offsets apply and keeps IsHeightTooLarge from firing, while flashto still
					// forces the teleport.
					HandleMove(true,behaviorParam.realStartPosition.y < behaviorParam.realEndPosition.y);
				}
				break;
				case SceneConfigEnums.ActionTriggerType.Custom:
				{
					
				}
				break;
				case SceneConfigEnums.ActionTriggerType.Fall:
				{
					HandleMove(true,false);
				}
				break;
				case SceneConfigEnums.ActionTriggerType.Jump:
				{
					HandleMove(true,false);
				}
				break;
				case SceneConfigEnums.ActionTriggerType.Move:
				{
					
				}
				break;
			}
			m_player_acting = false;
		}
	}
	/// <summary>
	/// Each tier holds its threshold as a fraction of max HP or MP, plus integer weights for HP,
	/// MP, big and none.
	/// </summary>
	class PetDropPercentInfo
	{
		public float percent = 0f;
		public int hpP = 0;
		public int mpP = 0;
		public int bigP = 0;
		public int noneP = 0;
	}
}
