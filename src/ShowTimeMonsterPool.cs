/*
 * Holds a list of monster RoleSpriteConfig entries on a scene object.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowTimeMonsterPool : MonoBehaviour
{
	public List<RoleSpriteConfig> monsterList = new List<RoleSpriteConfig>();
}
