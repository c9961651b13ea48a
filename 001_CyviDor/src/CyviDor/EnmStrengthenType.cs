// Project enum (written from its caller VO): daily-limit keys that kDayLimitType does not name.
namespace CyviDor
{
    /// <summary>
    /// Compared with day-limit keys (kDayLimitType values, 0 to 109), so the members follow them.
    /// </summary>
    public enum EnmStrengthenType
    {
        RiskMax = 110,
        RiskReset = 111,
        TIGONG = 112,
        TEMAIR_TASK = 113,
    }
}
