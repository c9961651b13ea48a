/*
 * Full-screen window mediator that passes fixed values for several base constructor flags. Before
 * the base adds the display child, in the editor or in game, it sets the wrapper pivot to Center.
 * After the child is first added, and on every screen resize, it sizes a UIWindowWrapper to the
 * protected UI width and height from GameCommonInfo.
 */
namespace CyviDor
{
	public class BaseFullScreenApplicationViewMediator : BaseAbstractWindowApplicationViewMediator,
	IUITweenerWrapperQueuePlayerEventListener, ILoadAssetEventListener, IWindowApplicationControllerEventListener
	{
		public BaseFullScreenApplicationViewMediator(string mediatorName = "Mediator", string viewType = "",
		 CommonEnumDefine.WindowLayerIndex layerIndex = CommonEnumDefine.WindowLayerIndex.UI - 1,
		 int openSystemID = -1, bool modeWindow = false, float modeAlpha = 0, bool ignoreTweenInOut = false,
		 bool showLoadUI = false, bool ignoreVolumeDown = false)
		: base(mediatorName, viewType, layerIndex, openSystemID, true, modeWindow, modeAlpha, ignoreTweenInOut, true, showLoadUI,
		ignoreVolumeDown, false)
		{ }

		protected override void doAddDisplayChildInEditor()
		{
			//处理自适应边界

			move2Center();

			base.doAddDisplayChildInEditor();
		}

		protected override void doAddDisplayChildInGame()
		{
			//处理自适应边界

			move2Center();

			// move2Center runs first so the wrapper already has its Center pivot when the base
			// adds it.
			base.doAddDisplayChildInGame();//do it at last step
		}

		protected void move2Center()
		{
			// Only a UIWindowWrapper has a pivot here; a null or other wrapper type is left
			// unchanged.
			UIWindowWrapper wrapper = m_windowWrapper as UIWindowWrapper;
			if (wrapper != null) {
				//调整支点
				wrapper.pivot = UIWidget.Pivot.Center;
			}
		}

		protected override void onInitAddedDisplayChild()
		{
			base.onInitAddedDisplayChild();

			if (m_windowWrapper != null) {
				UIWindowWrapper wrapper = m_windowWrapper as UIWindowWrapper;
				if (wrapper != null) {
					// Same sizing as onScreenResize, so the size is right both on the first add
					// and after each resize.
					wrapper.width = GameCommonInfo.GAME_UI_WIDTH_PROTECT;
					wrapper.height = GameCommonInfo.GAME_UI_HEIGHT_PROTECT;
				}
			}
		}

		protected override void onScreenResize()
		{
			base.onScreenResize();

			if (m_windowWrapper != null) {
				UIWindowWrapper wrapper = m_windowWrapper as UIWindowWrapper;
				if (wrapper != null) {
					wrapper.width = GameCommonInfo.GAME_UI_WIDTH_PROTECT;
					wrapper.height = GameCommonInfo.GAME_UI_HEIGHT_PROTECT;
				}
			}
		}
	}

}
