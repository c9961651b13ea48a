/*
 * An activity scene that hands itself to the floor mediator on init and derives the current floor
 * from the global UI variable "step".
 */
namespace CyviDor
{
    using PureMVC.Interfaces;
    using System.Collections.Generic;

    public class Floor100Scene : ActivityScene
    {
        public Floor100Scene()
        {
        }

        public override void onInit()
        {
            ApplicationFacade.getInstance().SendNotification("DO_INIT_FLOOR_100_COPY", this);
        }

        public override void onPrepared()
        {
        }

        public override void onUnInit()
        {
        }

        public int getMyFloor()
        {
            Dictionary<string, UIVariable> globalMap = UIVariablePool.instance.getGlobalMap();
            if (globalMap.ContainsKey("step"))
            {
                UIFloatVariable variable = globalMap["step"] as UIFloatVariable;
                if (variable != null)
                {
                    // A step of 10 gives floor 1, a step of 12 gives 2, and a step of 13 gives
                    // 2.5, truncated to 2. A missing or non-float step gives 1.
                    return (int) (((variable.value - 10f) * 0.5f) + 1f);
                }
            }
            return 1;
        }
    }
}
