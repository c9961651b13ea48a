// Project class (written from its callers): the sucess value of a lost day copy's end message (a won one sends BattleStateDefine.COPY_PASS_SUCCESS, 1).
namespace CyviDor
{
    public class EntityDefine
    {
        public const int DAY_COPY_RESULT_FAILED = 0;
    }
}
