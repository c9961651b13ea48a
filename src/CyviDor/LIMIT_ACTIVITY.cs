// Project enum (written from its caller XiuXingMediator): day-limit ids (getDayLimitInfo) of the xiuxing copy's free revives and refinements, which kDayLimitType does not name.
namespace CyviDor
{
	/// <summary>
	/// Ids follow the day-limit ids the files use elsewhere (kDayLimitType up to 109).
	/// </summary>
	public enum LIMIT_ACTIVITY
	{
		COPY_REVIVE = 110,
		COPY_JINGXIU = 111,
	}
}
