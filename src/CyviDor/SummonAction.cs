/*
 * Carries only a summon id on top of the base action data.
 */
using UnityEngine;
 

namespace CyviDor
{
    /**
	 * 召唤兽action数据类
	 */
    public class SummonAction : BaseFightAction
    {
        public int summonId;

        public SummonAction()
        {

        }
    }
}
