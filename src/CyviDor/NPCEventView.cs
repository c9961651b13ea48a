/*
 * Holds an event label and a mask object for a view; disposing it releases both through the shared
 * UI helper and then nulls the fields.
 */
using UnityEngine;

namespace CyviDor
{
    public class NPCEventView : UIWrapper
    {
		public UIBackgroundLabelWrapper eventLabel;
		public GameObject eventMask;

        public NPCEventView()
        {

        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(eventLabel, false, destroy);
			eventLabel = null;
			UIWrapperHelper.instance.dispose(eventMask, false, destroy);
			eventMask = null;
        }
    }
}
