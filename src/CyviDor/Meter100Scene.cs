/*
 * Activity scene that passes itself to Meter100Mediator on init and exposes two values read from
 * the global UI variable map.
 */
using System.Collections.Generic;
namespace CyviDor
{
    public class Meter100Scene : ActivityScene
    {
        public Meter100Scene()
            : base()
        {
        }


        public override void onInit()
        {
            // The mediator keeps this instance and polls it on every timer tick.
            ApplicationFacade.getInstance().SendNotification("DO_INIT_METER_100_COPY", this); 
        }
        public override void onPrepared()
        {
        }

        public override void onUnInit()
        {
        }

        public int getMyMeter()
        {
            // Reads "far" as an int variable. A missing key or a variable of another type yields
            // 1.
            Dictionary<string, UIVariable> map1 = UIVariablePool.instance.getGlobalMap();
            if (map1.ContainsKey("far"))
            {
                UIIntVariable t = map1["far"] as UIIntVariable;
                if (t != null)
                {
                    return t.value;
                }
            }
            return 1;
        }

        public int getMySpeed()
        {
            // Reads "plant" as a float truncated toward zero, e.g. 3.9 gives 3. A missing key or
            // another type yields 1.
            Dictionary<string, UIVariable> map1 = UIVariablePool.instance.getGlobalMap();
            if (map1.ContainsKey("plant"))
            {
                UIFloatVariable t = map1["plant"] as UIFloatVariable;
                if (t != null)
                {
                    return (int)t.value;
                }
            }
            return 1;
        }
    }
}
