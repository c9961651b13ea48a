// Project class (written from its callers): the skill-slot ids the battle view reads the player's slot skills by.
namespace CyviDor
{
	public class SlotReadWriteController
	{
		public enum SLOT_TYPE
		{
			SLOT1 = 1,
			SLOT2 = 2,
			SLOT3 = 3,
			SLOT4 = 4,
		}
	}
}
