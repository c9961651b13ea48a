/*
 * Picks a monster bag ID. It returns monsterBagID when the terrain controller says that bag is
 * current, and otherwise the current random little-monster bag.
 */
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 怪物袋数据
	/// </summary>
	public class RandomMonsterBagData : MonoBehaviour 
	{
		/// <summary>
		/// Defaults to -1 until it is set in the inspector.
		/// </summary>
		public int monsterBagID = -1;

		public virtual int getMonsterBagID()
		{
			if(ApplicationControllerCenter.getInstance ().terrainApplicationController().isCurrentRandomMonsterBag(monsterBagID))
			{
				return monsterBagID;
			}
			return ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentRandomLittleMonsterBag();
		}
	}
}
