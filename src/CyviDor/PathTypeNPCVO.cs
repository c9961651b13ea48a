/*
 * Holds an NPC type, id and parameter; the constructor takes the type first, then the id.
 */
using UnityEngine;

namespace CyviDor
{
	public class PathTypeNPCVO
	{
		public int npcId = -1;
		public int npcType;
		public int npcParam;
	
		public PathTypeNPCVO (int vNpcType,int vNpcId,int vNpcParam)
		{
			npcType = vNpcType;
			npcId = vNpcId;
			npcParam = vNpcParam;
		}
	}
}
