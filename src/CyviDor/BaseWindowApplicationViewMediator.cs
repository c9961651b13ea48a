/*
 * General window mediator that shows the window in game through one of four
 * UIRootWrapper.showWindow calls. A given parent GameObject takes precedence over the pivot area,
 * and the wrapper is shown when present, otherwise the raw window. Layer, mode flag and alpha come
 * from base fields, and a fixed 0.5 mode alpha is passed to the base. The area and offsets are
 * stored by this constructor.
 */
using UnityEngine;

namespace CyviDor
{
	public class BaseWindowApplicationViewMediator : BaseAbstractWindowApplicationViewMediator,
	IUITweenerWrapperQueuePlayerEventListener, ILoadAssetEventListener, IWindowApplicationControllerEventListener
	{
		/// <summary>
		/// When non-null, the window is shown under this object and m_winArea is not used.
		/// </summary>
		protected GameObject m_displayParent;
		protected UIWidget.Pivot m_winArea;
		protected int m_offsetX;
		protected int m_offsetY;

		/// <summary>
		/// The default layer is the enum value one below UI.
		/// </summary>
		public BaseWindowApplicationViewMediator(string mediatorName = "Mediator", string viewType = "",
		 UIWidget.Pivot winArea = UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex layerIndex = CommonEnumDefine.WindowLayerIndex.UI - 1,
		 int openSystemID = -1, bool modeWindow = false, GameObject displayObjectParent = null, int offsetX = 0, int offsetY = 0,
		 bool ignoreTweenInOut = false, bool initLayout = false, bool showLoadUI = false, bool ignoreVolumeDown = false, bool tweenIgnoreLock = false)
		: base(mediatorName, viewType, layerIndex, openSystemID, false, modeWindow, 0.5f, ignoreTweenInOut, initLayout,
		showLoadUI, ignoreVolumeDown, tweenIgnoreLock)
		{
			m_displayParent = displayObjectParent;
			m_winArea = winArea;
			m_offsetX = offsetX;
			m_offsetY = offsetY;
		}

		protected override void doAddDisplayChildInGame()
		{
			if (m_displayParent != null) {
				// The wrapper overload is preferred, so any wrapper-specific layout is used when a
				// wrapper exists.
				if (m_windowWrapper != null) {
					UIRootWrapper.instance.showWindow(m_windowWrapper, m_displayParent, m_layerIndex, m_modeWindow, m_modeAlpha, m_offsetX, m_offsetY);
				} else {
					UIRootWrapper.instance.showWindow(m_window, m_displayParent, m_layerIndex, m_modeWindow, m_modeAlpha, m_offsetX, m_offsetY);
				}
			} else {

				if (m_windowWrapper != null) {
					UIRootWrapper.instance.showWindow(m_windowWrapper, m_winArea, m_layerIndex, m_modeWindow, m_modeAlpha, m_offsetX, m_offsetY);
				} else {
					UIRootWrapper.instance.showWindow(m_window, m_winArea, m_layerIndex, m_modeWindow, m_modeAlpha, m_offsetX, m_offsetY);
				}
			}
		}
	}

}
