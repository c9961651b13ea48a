// Project class (written from its callers): statistics message type (StatisticsVo.nType) of a guide step; the other types are the literals 8 to 19 the proxies send.
namespace CyviDor
{
    public class StatisticsController
    {
        public const int GUIDE_MSG = 12;
    }
}
