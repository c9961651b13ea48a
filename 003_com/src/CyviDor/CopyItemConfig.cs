namespace CyviDor
{
	public class CopyItemConfig
	{
		public enum ItemType : int
		{
			ITEM_TYPE_MONSTER = 1,
			ITEM_TYPE_NPC = 2,
			ITEM_TYPE_DECORATOR = 3,
			ITEM_TYPE_BRON = 4,
		}

		public enum ItemSubType : int
		{
			ITEM_SUBTYPE_MONSTER_COMMON = 0,
			/// <summary>
			/// The misspelled ITME prefix is part of the name that callers use.
			/// </summary>
			ITME_SUBTYPE_MONSTER_TRANSPORT = 1,	//运输类型
			ITEM_SUBTYPE_TRAP = 2,
			ITEM_SUBTYPE_BREAK_TRAP = 3,
			ITEM_SUBTYPE_BOSS = 4,
			ITEM_SUBTYPE_BROKEN_THING = 5,
			ITEM_SUBTYPE_FREE = 6,
			ITEM_SUBTYPE_OTHERS = 7,
			ITEM_SUBTYPE_DUMMY_PLAYER = 8,
			ITEM_SUBTYPE_BOX = 9,
			ITEM_SUBTYPE_DROP = 10,
			ITEM_SUBTYPE_DECORATOR = 11,
			ITEM_SUBTYPE_PET = 12,
			ITEM_SUBTYPE_OBSERVER = 13,
            ITEM_SUBTYPE_LINGSHOU = 14,
			ITEM_SUBTYPE_MAGICSKILL_DUMMY = 15,   //法宝技能临时单位 ITEM_TYPE_DECORATOR 类型
            ITEM_SUBTYPE_CHARSKILL_SUMMON = 16,
        }
	}
}
