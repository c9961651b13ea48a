/*
 * Holds one refine candidate. initWeapon fills it from a weapon and counts how many initial
 * attributes match the requested attribute type, while initStone fills it from an item with a
 * fixed count of one.
 */
using UnityEngine;


namespace CyviDor
{
	public class RefineShitVO{
		public string uid;
		public int configid;//武器或装备基础id
		public int shitType;//冰 火 雷 毒 神圣 自由四元素装备或者是武器
		public int attrType;//属性类型根据装备冰在两个属性类型存在 就是冰攻击和冰防御
		public int attrCount;//属性数目取得最大的一个
		public static int SHIT_ITEM = 1;
		public static int SHIT_WEAPON = 2;
		
		public void initWeapon(com.bridano.v2.item.ClientWeapon weapon,int curAttrtype)
		{
			shitType = SHIT_WEAPON;
			uid = weapon.uniqueid;
			configid  = weapon.weaponid;
			attrType = curAttrtype;
			int count = 0;//结果
			// Duplicate keys each count, so two entries matching attrType give attrCount 2.
			foreach(com.bridano.v2.character.AttrKeyValue item in weapon.init_attr){
				if(item.key == attrType)
					count ++;
			}
			attrCount = count;
		}
		
		public void initStone(com.bridano.v2.item.ClientItem item,int curAttrtype)
		{
			shitType = SHIT_ITEM;
			uid = item.item_id;
			configid = item.base_id;
			attrType = curAttrtype;
			attrCount = 1;
		}
	}
}
