// Project class (written from its caller BattleApplicationController): the day-limit id (getDayLimitInfo) of the calamity tower's free revives.
namespace CyviDor
{
	/// <summary>
	/// Follows the day-limit ids the files use elsewhere (kDayLimitType up to 109, LIMIT_ACTIVITY and kLimitID 110 to 112).
	/// </summary>
	public class ModelDefine
	{
		public const int LIMIT_TOWER_RELIVE = 113;
	}
}
