// Project class (written from its callers): guide ids of the newbie house steps that RoleData checks in the finished-guide list; numbered after the freshman guides 100000-100005.
namespace CyviDor
{
    public class GameStepInfo
    {
        public enum NEW_GAME_STEP
        {
            STEP_FRESH_HOUSE = 100006,
            STEP_FRESH_HOUSE_PROP = 100007,
        }
    }
}
