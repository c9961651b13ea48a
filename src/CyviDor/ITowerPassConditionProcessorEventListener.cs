/*
 * Tower copy callbacks for the player's death and for time running out.
 */
namespace CyviDor
{
    public interface ITowerPassConditionProcessorEventListener
    {
        void onTowerCopyPlayerDead();

        void onTowerCopyTimesOut();
    }
}
