/*
 * Window holding a background sprite and the FlyWrapper panel; reset clears the panel and then
 * hides it, so it stays hidden until shown again.
 */
using UnityEngine;

namespace CyviDor
{
	public class FlyView : UIWindowWrapper
	{
		public UISpriteWrapper m_bgSp;
		public FlyWrapper m_flyWrapper;
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_bgSp, false, destroy, true);
			this.m_bgSp = null;
			UIWrapperHelper.instance.dispose(this.m_flyWrapper, false, destroy, true);
			this.m_flyWrapper = null;
		}
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
		}
		public void reset()
		{
			this.m_flyWrapper.reset();
			this.m_flyWrapper.hide();
		}
	}
}
