// Project class (written from its callers): the kinds of "can upgrade" tip a socketed stone raises (weapon, pet, clothes).
namespace CyviDor
{
	public class CommonTipData
	{
		public const int AVTIVE_TYPE_DIAMOND = 1;
		public const int AVTIVE_TYPE_DIAMOND_SHOU = 2;
		public const int AVTIVE_TYPE_DIAMOND_CLOTH = 3;
	}
}
