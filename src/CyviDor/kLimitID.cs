// Project enum (written from its caller GuideApplicationController): the day-limit id (getDayLimitInfo) that counts today's copy wipes.
namespace CyviDor
{
	/// <summary>
	/// Follows the day-limit ids the files use elsewhere (kDayLimitType up to 109, LIMIT_ACTIVITY 110 and 111).
	/// </summary>
	public enum kLimitID
	{
		LIMIT_WIPE_COPY = 112,
	}
}
