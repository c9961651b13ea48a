// Project class (written from its caller SGamePlayer): the battle-prop ids a pet throws (the drop types BattleMediator turns into HP, MP and SP drops: 3, 8, 12).
namespace CyviDor
{
	public class ItemsManager
	{
		public const int HP_ID = 3;
		public const int MP_ID = 8;
		public const int THROW_GAS_ID = 12;
	}
}
