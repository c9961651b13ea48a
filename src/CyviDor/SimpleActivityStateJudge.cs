/*
 * Decides how a new activity state combines with a current state bit mask. It uses two tables
 * keyed by the destination state: states that may convert into it, and states it can coexist with.
 * canSetState returns one of four codes. getStateInLogic turns that code into the resulting mask:
 * conversion replaces the mask, compatibility ORs the new state in, and the other codes leave the
 * mask unchanged. cancelState clears the given bits. The conversion table is filled on first use
 * with the built-in idle, walk, run and jump rules. Subclasses add more rules through
 * initStateDictInner. The compatibility table starts empty.
 */
using System.Collections.Generic;

namespace CyviDor
{
	// 这是简单的基于位运算的状态判断实现
	public class SimpleActivityStateJudge
	{
		public const int STATE_NO_WAY = 0;
		public const int STATE_CAN_CONVERTIBLE = 1;
		public const int STATE_CAN_COMPATIBLE = 2;
		public const int STATE_HAVE_SET = 3;
		
		// 状态转换字典
		// 表示哪些状态可转换为dest状态		
		private Dictionary<uint, List<uint>> m_convertibleStateDict;
		
		// 兼容状态字典
		// 表示dest状态下可兼容哪些状态
		private Dictionary<uint, List<uint>> m_compatibleStateDict;
		
		/// <summary>
		/// Scratch fields reused by canSetState; they carry nothing meaningful between calls.
		/// </summary>
		private uint state;
		private List<uint> list;
		
		public SimpleActivityStateJudge()
		{
			m_convertibleStateDict = new Dictionary<uint, List<uint>>();
			m_compatibleStateDict = new Dictionary<uint, List<uint>>();
		}
		
		protected virtual void initStateDictInner()
		{			
		}
		
		/// <summary>
		/// Keyed by destination state; adding the same pair twice stores it twice, which does not
		/// change lookup results.
		/// </summary>
		protected void addCompatibleRelationship(uint srcState, uint destState)
		{
			List<uint> states = null;
			if (m_compatibleStateDict.ContainsKey(destState))
			{
				states = m_compatibleStateDict[destState];
				states.Add(srcState);
			}
			else
			{
				states = new List<uint>();
				states.Add(srcState);
				
				m_compatibleStateDict[destState] = states;
			}
		}
		
		// 添加状态转换关系
		protected void addConvertibleRelationship(uint srcState, uint destState)
		{
			List<uint> states = null;
			if (m_convertibleStateDict.ContainsKey(destState))
			{
				states = m_convertibleStateDict[destState];
				states.Add(srcState);
			}
			else
			{
				states = new List<uint>();
				states.Add(srcState);
				
				m_convertibleStateDict[destState] = states;
			}
		}
		
		protected void initStateDict()
		{
			// The table is non-empty once the built-in rules exist, which keeps them from being
			// added twice. A subclass that adds convertible rules before this runs would also
			// cause the built-in rules to be skipped.
			if (m_convertibleStateDict.Count > 0)
			{
				// 已初始化
				return;
			}
			
			addConvertibleRelationship(ActivityStateDefine.STATE_IDLE, ActivityStateDefine.STATE_JUMP);
			addConvertibleRelationship(ActivityStateDefine.STATE_IDLE, ActivityStateDefine.STATE_RUN);
			addConvertibleRelationship(ActivityStateDefine.STATE_IDLE, ActivityStateDefine.STATE_WALK);
			addConvertibleRelationship(ActivityStateDefine.STATE_WALK, ActivityStateDefine.STATE_RUN);
			addConvertibleRelationship(ActivityStateDefine.STATE_RUN, ActivityStateDefine.STATE_WALK);
			addConvertibleRelationship(ActivityStateDefine.STATE_RUN, ActivityStateDefine.STATE_JUMP);
			addConvertibleRelationship(ActivityStateDefine.STATE_WALK, ActivityStateDefine.STATE_JUMP);
			addConvertibleRelationship(ActivityStateDefine.STATE_NONE, ActivityStateDefine.STATE_IDLE);
			addConvertibleRelationship(ActivityStateDefine.STATE_NONE, ActivityStateDefine.STATE_WALK);
			addConvertibleRelationship(ActivityStateDefine.STATE_NONE, ActivityStateDefine.STATE_JUMP);
			addConvertibleRelationship(ActivityStateDefine.STATE_NONE, ActivityStateDefine.STATE_RUN);
			
			// Runs once, after the built-in rules.
			initStateDictInner();
		}
		
		private bool stateCanCompatible(uint srcState, uint destState)
		{
			// Tests for an exact match, unlike the bitwise test in canSetState.
			if (m_compatibleStateDict.ContainsKey(destState))
			{
				List<uint> states = m_compatibleStateDict[destState];
				for (int i = 0; i < states.Count; ++i)
				{
					if (states[i] == srcState)
					{
						return true;
					}
				}
			}
			
			return false;
		}
		
		private bool stateCanConvertible(uint srcState, uint destState)
		{
			if (m_convertibleStateDict.ContainsKey(destState))
			{
				List<uint> states = m_convertibleStateDict[destState];
				for (int i = 0; i < states.Count; ++i)
				{
					if (states[i] == srcState)
					{
						return true;
					}
				}
			}
			
			return false;
		}
		
		// 可否设置状态
		public int	canSetState(uint currentState, uint newState)
		{
			// An empty current state accepts any new state, even one with no rules and before the
			// tables are built.
			if (currentState == ActivityStateDefine.STATE_NONE)
			{
				return STATE_CAN_CONVERTIBLE;
			}
			
			// 正在进行同一状态，那么就不用设置新状态了吧
			if ((currentState & newState) != 0)
			{
				return STATE_HAVE_SET;
			}
			
			initStateDict();
			
			state = ActivityStateDefine.STATE_NONE;
			// 先检查是否可转换，如果不能，再检查是否可兼容
			if (m_convertibleStateDict.ContainsKey(newState))
			{
				list = m_convertibleStateDict[newState];
				for (int i = 0; i < list.Count; ++i)
				{
					state = list[i];
					// Example: current WALK (2), new RUN (4): RUN's sources include WALK, and 2 &
					// 2 is nonzero, so the result is CAN_CONVERTIBLE and the state becomes 4.
					if ((state & currentState) != 0 || (state == currentState))
					{
						return STATE_CAN_CONVERTIBLE;
					}
				}
			}
			
			// Conversion is checked first, so it wins when both tables match.
			if (m_compatibleStateDict.ContainsKey(newState))
			{
				list = m_compatibleStateDict[newState];
				for (int i = 0; i < list.Count; ++i)
				{
					state = list[i];
					if ((state & currentState) != 0 || (state == currentState))
					{
						return STATE_CAN_COMPATIBLE;
					}
				}
			}

			return STATE_NO_WAY;
		}
		
		// 从逻辑上获取状态
		public uint	getStateInLogic(uint currentState, uint newState)
		{
			initStateDict();
			
			uint state = currentState;
			int canSet = canSetState(state, newState);
			if (canSet == SimpleActivityStateJudge.STATE_NO_WAY)
			{
				return state;
			}
			else
			if (canSet == SimpleActivityStateJudge.STATE_CAN_COMPATIBLE)
			{
				// Compatible: the current bits are kept and the new bit is added, for example 1 |
				// 8 = 9.
				state |= newState;
			}
			else
			if (canSet == SimpleActivityStateJudge.STATE_HAVE_SET)
			{
				return state;
			}
			else
			{
				// Convertible, or a current state of NONE: the new state replaces all current
				// bits.
				state = newState;
			}
			
			return state;
		}
		
		public uint	cancelState(uint currentState, uint cancelState)
		{
			// Clears only the given bits and leaves the others, for example 9 & ~8 = 1.
			currentState &= ~cancelState;
			return currentState;
		}
	}
}
