/*
 * Listener given the trigger area and the player on enter and on exit.
 */
namespace CyviDor
{
    public interface ISceneTriggerAreaEventListener
    {
        void onSceneTriggerEnter(SceneTriggerArea area, IFightPlayer player);

        void onSceneTriggerExit(SceneTriggerArea area, IFightPlayer player);
    }
}
