/*
 * Mediator for navigation windows that fixes the layer to Navigation and keeps the anchor pivot
 * and pixel offsets given to the constructor. In game these go to UIRootWrapper.showNavigation. In
 * the editor the window is instead parented under the first UIRoot found, at unit scale.
 */
using UnityEngine;

namespace CyviDor
{
	public class BaseNavigationApplicationViewMediator : BaseAbstractWindowApplicationViewMediator
	{
		protected UIWidget.Pivot m_winArea;
		protected int m_offsetX;
		protected int m_offsetY;

		public BaseNavigationApplicationViewMediator(string mediatorName = "Mediator", string viewType = "",
		 UIWidget.Pivot winArea = UIWidget.Pivot.Center, int openSystemID = -1, int offsetX = 0, int offsetY = 0,
		 bool initLayout = false, bool tweenIgnoreLock = false)
		: base(mediatorName, viewType, CommonEnumDefine.WindowLayerIndex.Navigation, openSystemID, false, false, 0,
		false, initLayout, false, true, tweenIgnoreLock)
		{
			m_winArea = winArea;
			m_offsetX = offsetX;
			m_offsetY = offsetY;
		}

		protected override void doAddDisplayChildInEditor()
		{
			// If the scene has no UIRoot, the window keeps its current parent and scale.
			UIRoot root = Object.FindObjectOfType(typeof(UIRoot)) as UIRoot;
			if (root != null) {
				m_window.transform.parent = root.transform;
				m_window.transform.localScale = Vector3.one;
			}
		}

		protected override void doAddDisplayChildInGame()
		{
			UIRootWrapper.instance.showNavigation(m_window, m_winArea, m_offsetX, m_offsetY);
		}

	}
}
