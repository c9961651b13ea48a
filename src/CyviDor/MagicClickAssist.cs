/*
 * Runs the assist when MouseState reports isMouseUpRightNow, the player is in range and the cursor
 * hits the target collider, notifying the click guide before call().
 */
using CyviDor;
using UnityEngine;

namespace CyviDor
{
	public class MagicClickAssist : MagicAssistBase
	{
		public MagicClickAssist()
		{

		}

		protected override void update()
		{
			if (MouseState.instance.isMouseUpRightNow () && isInDistance() && isMouseHit()) 
			{
				ApplicationControllerCenter.getInstance ().guideApplicationcontroller ().notifyGuideComplete ("MAGIC_CLICK_GUIDE_COMPLETE");
				call ();
			}	
		}
	}
}
