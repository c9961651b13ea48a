// Project class (written from its caller BattleApplicationController): how the level of monsters spawned by a UI tween is given.
namespace CyviDor
{
	public class CharacterDataConfig
	{
		public enum EnergyLevelType
		{
			// The level is the given value (the copy's energy level when that is 0 or less); any other
			// type scales the copy's energy level by the value.
			Constant = 0,
		}
	}
}
