// Project enum (written from its callers): task type that TaskConfigData has no constant for (the others are TaskConfigData.TYPE_*).
namespace CyviDor
{
    public enum TASKTYPE
    {
        ZHUANSHE_TASK = 7,
    }
}
