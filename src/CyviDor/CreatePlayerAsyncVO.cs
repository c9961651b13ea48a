/*
 * Bundles the inputs for creating a player asynchronously, with a callback that receives this
 * object and the resulting IPlayer.
 */
using UnityEngine;

namespace CyviDor
{
	public class CreatePlayerAsyncVO
	{
		public int modelId;
		public int carrierModelId;
		public GameObject go;
		public RoleData roleData;
		public int sceneType;
		public int sceneMoveType;
		public int defaultBehavior;

		public global::UIStatic.UIDelegate<CreatePlayerAsyncVO, IPlayer> createCallback;
		public object createParam;
	}
}
