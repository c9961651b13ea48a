/*
 * Keeps a list of behaviour nodes linked into a directed graph, where each node's nextBehaviors
 * and nextBehaviorRates are parallel lists of successors and their integer weights, and picks the
 * next node by weighted random choice. Adding, linking and removing nodes all keep those two lists
 * the same length and at matching indexes. Trigger behaviours are grouped by trigger type into a
 * cache built on the first trigger lookup, and the same weighted pick serves both successors and
 * triggers.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class CityAIBehaviorPool : MonoBehaviour
	{
		/// <summary>
		/// 行为序列
		/// </summary>
		public List<CityAIBehavior> behaviors = new List<CityAIBehavior>();

		/// <summary>
		/// 开始行为
		/// </summary>
		public CityAIBehavior startBehavior = null;

		/// <summary>
		/// 默认行为
		/// </summary>
		public CityAIBehavior defaultBehavior = null;

		private Dictionary<CityAIBehavior.TriggerType, List<CityAIBehavior>> m_triggerBehaviorMap = null;
		private Dictionary<CityAIBehavior.TriggerType, List<int>> m_triggerBehaviorRateMap = null;

		public void createBehavior()
		{
            // The new behaviour is created as a child GameObject of this pool and starts with no
            // connections.
            CityAIBehavior newBehavior = NGUITools.AddChild<CityAIBehavior>(this.gameObject);
			behaviors.Add(newBehavior);
		}

		public void addBehavior(CityAIBehavior behavior)
		{
			if(behavior == null)
				return;

			if(behaviors.Contains(behavior))
				return;

			behaviors.Add(behavior);
		}

		public void removeBehavior(CityAIBehavior behavior)
		{
			if(behavior == null)
				return;

			if(!behaviors.Contains(behavior))
				return;

			// The node is taken out of the list before removeConnectionWith runs, so that scan
			// only clears links held by the remaining nodes.
			behaviors.Remove(behavior);

			// Links pointing at the removed node must go, or later picks could return a destroyed
			// behaviour.
			removeConnectionWith(behavior);

			if(behavior.Equals(startBehavior))
				startBehavior = null;

			if(behavior.Equals(defaultBehavior))
				defaultBehavior = null;

            UIWrapperHelper.instance.destroy(behavior, true, true);
			behavior = null;
		}

		public bool isConnected(CityAIBehavior behaviorA, CityAIBehavior behaviorB)
		{
			return behaviorA.nextBehaviors.Contains(behaviorB);
		}

		public void addConnection(CityAIBehavior behaviorA, CityAIBehavior behaviorB)
		{
			// Links are directed and at most one per pair, so removeConnectionWith only needs to
			// remove the first match in each node.
			if(behaviorA.nextBehaviors.Contains(behaviorB))
				return;

			behaviorA.nextBehaviors.Add(behaviorB);
			// A new link gets weight 0, so it is never chosen while the node has other successors;
			// it is still returned when it is the only one.
			behaviorA.nextBehaviorRates.Add(0);
		}

		public void removeConnection(CityAIBehavior behaviorA, CityAIBehavior behaviorB)
		{
			int index = behaviorA.nextBehaviors.IndexOf(behaviorB);
			if(index== -1)
				return;

			behaviorA.nextBehaviors.RemoveAt(index);
			// The weight is removed at the same index so both lists stay aligned.
			behaviorA.nextBehaviorRates.RemoveAt(index);
		}

		public void removeConnectionWith(CityAIBehavior behavior)
		{
			if(behaviors.Count > 0)
			{
				int index = -1;
				int count = behaviors.Count;

				for(int ii = 0; ii < count; ++ii)
				{
					index = behaviors[ii].nextBehaviors.IndexOf(behavior);
					if(index != -1)
					{
						behaviors[ii].nextBehaviors.RemoveAt(index);
						behaviors[ii].nextBehaviorRates.RemoveAt(index);
					}
				}
			}
		}

		public CityAIBehavior getStartBehavior()
		{
			return startBehavior;
		}

		public CityAIBehavior getDefaultBehavior()
		{
			return defaultBehavior;
		}

		public CityAIBehavior pickNextBehavior( CityAIBehavior behavior )
		{
			if(behavior == null)
				return null;

			return pickBehaviorFromList(behavior.nextBehaviors, behavior.nextBehaviorRates);
		}

		public CityAIBehavior pickTriggerBehavior(CityAIBehavior.TriggerType triggerType)
		{
			// The trigger map is built once, so nodes added or changed after the first trigger
			// pick are not included.
			initTriggerBehaviors();

			if(m_triggerBehaviorMap.ContainsKey(triggerType))
				return pickBehaviorFromList(m_triggerBehaviorMap[triggerType], m_triggerBehaviorRateMap[triggerType]);

			return null;
		}

		protected CityAIBehavior pickBehaviorFromList(List<CityAIBehavior> behaviorList, List<int> rateList)
		{
            if (behaviorList.Count <= 0)
                return null;

            // A single entry is returned whatever its weight, even 0.
            if (behaviorList.Count <= 1)
                return behaviorList[0];

            int totalWeight = 0;
            int baseWeight = behaviorList.Count;

            for (int ii = 0; ii < baseWeight; ++ii)
            {
                totalWeight += rateList[ii];
            }

            // Each entry owns the range from the running total before it up to the total after it.
            // For example, weights [3,1,0] give total 4: draws 0–2 pick the first entry, draw 3
            // picks the second, and the zero-weight third entry can never be picked.
            int randomWeight = UtilityFunction.rangeInt(0, totalWeight);

            int currentWeight = 0;
            for (int ii = 0; ii < baseWeight; ++ii)
            {
                currentWeight += rateList[ii];
                if (randomWeight < currentWeight)
                    return behaviorList[ii];
            }

			// This is reached when the draw is not below the total. For example, with every weight
			// 0, no non-negative draw is picked.
			return null;
		}

		protected void initTriggerBehaviors()
		{
			if(m_triggerBehaviorMap != null)
				return;

			m_triggerBehaviorMap = new Dictionary<CityAIBehavior.TriggerType, List<CityAIBehavior>>();
			m_triggerBehaviorRateMap = new Dictionary<CityAIBehavior.TriggerType, List<int>>();

			int count =  behaviors.Count;
			List<CityAIBehavior> behaviorList = null;
			List<int> rateList = null;
			for(int ii = 0; ii < count; ++ii)
			{
				// Only nodes flagged as trigger behaviours are grouped. Each trigger type gets its
				// own list of nodes, with a parallel list holding each node's triggerRate as its
				// weight.
				if(behaviors[ii].isTriggerBehavior)
				{
					if(!m_triggerBehaviorMap.ContainsKey(behaviors[ii].triggerType))
					{
						behaviorList = new List<CityAIBehavior>();
						behaviorList.Add(behaviors[ii]);
						m_triggerBehaviorMap.Add(behaviors[ii].triggerType, behaviorList);	

						rateList = new List<int>();
						rateList.Add(behaviors[ii].triggerRate);
						m_triggerBehaviorRateMap.Add(behaviors[ii].triggerType, rateList);
					}
					else
					{
						behaviorList = m_triggerBehaviorMap[behaviors[ii].triggerType];
						rateList = m_triggerBehaviorRateMap[behaviors[ii].triggerType];

						// A node listed twice in behaviors is grouped only once, so it does not
						// get double weight.
						if(!behaviorList.Contains(behaviors[ii]))
						{
							behaviorList.Add(behaviors[ii]);
							rateList.Add(behaviors[ii].triggerRate);
						}
					}
				}
			}
		}
	}
}
