// Project class (written from its callers): statistics message type (StatisticsVo.nType) sent when a battle copy is left; an unused number next to the literals 8 to 19 the proxies send.
namespace CyviDor
{
    public class StatisticsDefine
    {
        public const int QUIT_BATTLE = 17;
    }
}
