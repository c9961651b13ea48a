/*
 * Holds the path-finding label and button that NPCFindMediator fills and positions; disposing it
 * releases and nulls both.
 */
using UnityEngine;

namespace CyviDor
{
    public class NPCFindView : UIWrapper
    {
		public UIBackgroundLabelWrapper findLabel;
		public UIButtonWrapper findButton;
		/// <summary>
		/// Horizontal gap, in UI units, left between the label's edge and the button's left side.
		/// </summary>
		public int findGap = 10;

        public NPCFindView()
        {

        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(findLabel, false, destroy);
			findLabel = null;
			UIWrapperHelper.instance.dispose(findButton, false, destroy);
			findButton = null;
        }
    }
}
