// Project enum (written from its caller VO): daily-limit keys of LimitInfo.initData.
namespace CyviDor
{
    /// <summary>
    /// Compared with day-limit keys: RiskMax and RiskReset are the routine-task limits (the day's runs and resets
    /// the risk board reads); TIGONG and TEMAIR_TASK follow the keys kDayLimitType names (0 to 109).
    /// </summary>
    public enum EnmStrengthenType
    {
        RiskMax = (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_FinishRoutineTaskCount,
        RiskReset = (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_ResetRoutineTaskCount,
        TIGONG = 112,
        TEMAIR_TASK = 113,
    }
}
