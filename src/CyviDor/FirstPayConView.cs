/*
 * Window holding the FirstPayView panel; it only disposes that child, and its reset does nothing.
 */
using UnityEngine;

namespace CyviDor
{
	internal class FirstPayConView : UIWindowWrapper
	{
		public FirstPayView m_firstWrapper;
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_firstWrapper, false, destroy, true);
			this.m_firstWrapper = null;
		}
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
		}
		public void reset()
		{
		}
	}
}
