/*
 * Base for prompt boxes closed by a click. `onInitWrapper` routes clicks on `clickableMask` to
 * `onMaskClick` and takes the arrow's `TweenPosition`. `setDataInner` dims the mask and shows the
 * arrow only for prompts that do not disappear by themselves. Clicks and `notifyClick` both go
 * through `tryClose`.
 */
using UnityEngine;

namespace CyviDor
{
	// 没有用到这个
	[System.Obsolete( "no use" )]
	public abstract class PromptClickableMessageBox : PromptMessageBoxBase
	{
		public int arrowOffsetY;
		public UISpriteWrapper arrow;
		public UISpriteWrapper clickableMask;
        public TweenPosition arrowTween;

		protected PromptClickableMessageBox()
		{
		}

		protected override void onDispose( bool destroy )
		{
			base.onDispose( destroy );
			UIWrapperHelper.instance.dispose( arrow, false, destroy );
			arrow = null;
			UIWrapperHelper.instance.dispose( clickableMask, false, destroy );
			clickableMask = null;
		}

        protected override void onInitWrapper()
        {
			base.onInitWrapper();

            if(clickableMask != null)
            {
                UIEventListener l = UIEventListener.Get(clickableMask.gameObject);
                l.onClick = onMaskClick;
            }
            
            if( arrow != null )
            {
                arrowTween = arrow.GetComponent<TweenPosition>();
            }
        }

		protected override void setDataInner( PromptInfo info )
		{
			base.setDataInner( info );

            if(info.autoDisappear)
            {
				if( clickableMask != null)
				{
					// Auto-disappearing prompts keep the mask at near-zero alpha and hide the
					// arrow; click prompts get a 0.3 dim.
					clickableMask.localAlpha = 0.001f;
				}
                arrow.hide();
            }
            else
            {
				if ( clickableMask != null)
				{
					clickableMask.localAlpha = 0.3f;
				}
				arrow.show();
			}
		}

        protected virtual void onMaskClick( GameObject go )
        {
			// Clicks during a show or hide tween are ignored.
			if( isTweening() )
			{
				return;
			}

            // A close tells the listeners once, through onTweenHideComplete.
            tryClose();
        }

        /// <summary>
        /// Requires `arrowTween`, which is only found when `arrow` was set at init; the arrow bobs
        /// 8 units down from its new spot over 0.5 s.
        /// </summary>
        protected void updateArrowPosition(float baseY)
        {
            arrow.y = baseY + arrowOffsetY;
            arrowTween.from = arrow.transform.localPosition;
            arrowTween.to = arrowTween.from + new Vector3(0, -8, 0);
            arrowTween.duration = 0.5f;
			arrowTween.ResetToBeginning();
            arrowTween.PlayForward();
        }

		/// <summary>
		/// Closes from outside code without the tweening check that mask clicks use.
		/// </summary>
		public void notifyClick()
		{
			tryClose();
		}
	}
}
