/*
 * Returns the configured bag ID when the terrain controller reports it as the current random bag.
 * Otherwise it falls back to the current random boss bag.
 */
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 怪物袋数据
	/// </summary>
	public class RandomBossBagData : RandomMonsterBagData 
	{
		public override int getMonsterBagID()
		{
			if(ApplicationControllerCenter.getInstance ().terrainApplicationController().isCurrentRandomMonsterBag(monsterBagID))
			{
				return monsterBagID;
			}
			return ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentRandomBossBag();
		}
	}
}
