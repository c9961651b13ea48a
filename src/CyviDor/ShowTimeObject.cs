/*
 * Holds the data for a scripted show. ShowTimePool keeps the display and show condition lists
 * along with the script, its delay and its effect id, while the condition classes count incoming
 * values. addConditionValue ignores events of another condition kind and passes each value to
 * addConditionValueInner. It counts the accepted values until the required number is reached and
 * then marks the condition complete. resetComplete clears the count and each subclass's cache. The
 * base, battle-start and all-monster conditions complete on the first value, while the monster and
 * trigger conditions wait for their listed ids.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class ShowTimePool : MonoBehaviour
	{
		[HideInInspector]
		public List<ShowTimeConditionBase>	displayConditionList 	= new List<ShowTimeConditionBase>();
		[HideInInspector]
		public bool							startIgnoreGravity;
		
		[HideInInspector]
		public bool                         judgeDisplayCondition   = false;
		[HideInInspector]
		public int							displayConditionCount   = 0;
		
		[HideInInspector]
		public List<ShowTimeConditionBase>	showTimeConditionList   = new List<ShowTimeConditionBase>();
		[HideInInspector]
		public bool                         judgeShowCondition      = false;
		[HideInInspector]
		public int							showTimeConditionCount  = 0;
		
		[HideInInspector]
		public ShowTimeScriptBase 			showTimeScript 			= null;
		[HideInInspector]
		public float						showTimeDelay			= 0f;
		[HideInInspector]
		public bool							showTimeCanBeAttack 	= false;
		[HideInInspector]
		public int                          showTimeEffectID        = 0;
	}

	public class ShowTimeAllMonsterCondition : ShowTimeConditionBase
	{
		public override RoleSpriteConfig.ShowCondition condition 
		{
			get { return RoleSpriteConfig.ShowCondition.MonsterAllDead; }
		}
	}

	public class ShowTimeBattleStartCondition : ShowTimeConditionBase
	{
		public override RoleSpriteConfig.ShowCondition condition 
		{
			get { return RoleSpriteConfig.ShowCondition.BattleStart; }
		}
	}

	public class ShowTimeConditionBase : MonoBehaviour
	{
		[HideInInspector]
		public int conditionValueCount = 0;
		
		protected bool m_complete = false;
		private int m_valueCount = 0;
		
		public virtual RoleSpriteConfig.ShowCondition condition
		{
			get { return RoleSpriteConfig.ShowCondition.BattleStart; }
		}

		public void	setComplete()
		{
			m_complete = true;
		}

		public void resetComplete()
		{
			// Does nothing unless complete, so a partial count survives a reset call.
			if(m_complete == false)
				return;
			m_complete = false;
			m_valueCount = 0;
			onResetCompleteInner();
		}

		public bool	isComplete()
		{
			return m_complete;
		}
		
		public void	addConditionValue(RoleSpriteConfig.ShowCondition cond, object[] values)
		{
			if(!cond.Equals(condition))
				return;
			// An empty array changes nothing.
			if(values.Length > 0)
			{
				// Example: monsterIdList [5, 7] with conditionValueCount 0 needs two accepted
				// values.
				int conditionCount = (conditionValueCount == 0) ? getValueCount() : conditionValueCount;
				for(int i = 0, imax = values.Length; i < imax; ++i)
				{
					// Values arriving after completion are dropped.
					if(isComplete())
						break;
					if(addConditionValueInner(values[i]))
					{
						++m_valueCount;
						if(m_valueCount >= conditionCount)
							setComplete();
					}
				}
			}
		}

		protected virtual int getValueCount()
		{
			return 0;
		}

		/// <summary>
		/// Any value completes the condition, and returning false keeps m_valueCount unchanged.
		/// </summary>
		protected virtual bool addConditionValueInner(object value)
		{
			setComplete();
			return false;
		}
		
		protected virtual void onResetCompleteInner()
		{
		}
	}
	
	public class ShowTimeMonsterCondition : ShowTimeConditionBase
	{
		[HideInInspector]
		public List<RoleSpriteConfig>  monsterList    = new List<RoleSpriteConfig>();
		[HideInInspector]
		public List<ShowTimeMonsterPool>  monsterPoolList    = new List<ShowTimeMonsterPool>();
		[HideInInspector]
		public List<int>  monsterIdList	= new List<int>();

		private List<int>  m_monsterCacheList = null;

		public override RoleSpriteConfig.ShowCondition condition 
		{
			get { return RoleSpriteConfig.ShowCondition.MonsterDead; }
		}

		protected override int getValueCount()
		{
			return monsterIdList.Count;
		}

		/// <summary>
		/// m_monsterCacheList runs parallel to monsterIdList, with int.MinValue marking a slot not
		/// yet matched. A value fills the first unmatched slot with an equal id, so duplicate ids
		/// each need their own event. Example: list [5, 5] with values 5, 5 fills both slots and
		/// counts 2. value must be a boxed int.
		/// </summary>
		protected override bool addConditionValueInner(object value)
		{
			// An empty id list completes on any value.
			if(monsterIdList.Count <= 0)
			{
				setComplete();
			}
			else
			{
				if(m_monsterCacheList == null)
					m_monsterCacheList = new List<int>();
				while(m_monsterCacheList.Count < monsterIdList.Count)
				{
					m_monsterCacheList.Add(int.MinValue);
				}

				for(int i = 0, imax = monsterIdList.Count; i < imax; ++i)
				{
					if(monsterIdList[i] != int.MinValue && monsterIdList[i] == m_monsterCacheList[i])
						continue;
					if(monsterIdList[i] == (int)value)
					{
						m_monsterCacheList[i] = monsterIdList[i];
						return true;
					}
				}
			}
			return false;
		}

		protected override void onResetCompleteInner()
		{
			base.onResetCompleteInner();
			if(m_monsterCacheList != null)
				m_monsterCacheList.Clear();
		}
	}

	public class ShowTimeTriggerCondition : ShowTimeConditionBase
	{
		[HideInInspector]
		public List<MonoBehaviour>  triggerPointList    = new List<MonoBehaviour>();
		[HideInInspector]
		public List<int>  triggerList	= new List<int>();
		
		private List<int> m_triggerCacheList = null;

		public override RoleSpriteConfig.ShowCondition condition 
		{
			get { return RoleSpriteConfig.ShowCondition.Trigger; }
		}
		
		protected override int getValueCount()
		{
			return triggerList.Count;
		}

		/// <summary>
		/// Accepts each listed trigger id only once; unlisted or already seen ids return false. An
		/// empty list completes on any value.
		/// </summary>
		protected override bool addConditionValueInner(object value)
		{
			if(triggerList.Count <= 0)
			{
				setComplete();
			}
			else
			{
				int triggerID = (int)value;
				if(!triggerList.Contains(triggerID))
					return false;
				if(m_triggerCacheList == null)
					m_triggerCacheList = new List<int>();
				else if(m_triggerCacheList.Contains(triggerID))
					return false;
				m_triggerCacheList.Add(triggerID);
				return true;
			}
			return false;
		}
		
		protected override void onResetCompleteInner()
		{
			base.onResetCompleteInner();
			if(m_triggerCacheList != null)
				m_triggerCacheList.Clear();
		}
	}
}
