/*
 * Declares three helper steps for running a behavior on a visual controller with DoBehaviorParams:
 * a time-stepped parameter update that returns a bool, a key-state update, and completion.
 */
namespace CyviDor
{
    public interface IDoBehaviorHelper
    {
        bool updateParams(IActivityVisualController visual, DoBehaviorParams param, float deltaTime);
        void updateKey(IActivityVisualController visual, DoBehaviorParams param, IActivityKeyStateObjectManager activityKeyStateObjectManager);
        void completeBehavior(IActivityVisualController visual, DoBehaviorParams param);
    }
}
