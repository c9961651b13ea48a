/*
 * Reports time left, with bHurry defaulting to true, and time spent.
 */
namespace CyviDor
{
    public interface ITimePassConditionProcessorEventListener
    {
        void onPassConditionTimeLeft(float time, bool bHurry = true);

        void onPassConditionTimeCost(float time);
    }
}
