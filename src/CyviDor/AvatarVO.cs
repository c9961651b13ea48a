/*
 * Bundles an avatar item id with its shop attribute pair and an owned client item.
 */
using UnityEngine;
using com.bridano.v2.item;
using com.bridano.v2.character;

namespace CyviDor
{
	public class AvatarVO {
		public int itemID;
		public AttrKeyValue shopKv; //虚拟道具叠加系数
		public ClientItem ownAvatar;
	}
}
