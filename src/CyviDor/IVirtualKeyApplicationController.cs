/// <summary>
/// 专门处理键盘按键的类
/// </summary>
namespace CyviDor
{
	/// <summary>
	/// 虚拟鼠标按键 application管理类
	/// </summary>
    public interface IVirtualKeyApplicationController
    {
		void setVirtualKeyEventListener(IVirtualKeyEventListener listener);

        /// <summary>
        /// A second listener slot is kept apart from the first, with its own getter below.
        /// </summary>
        void setSecondVirtualKeyEventListener(IVirtualKeyEventListener listener);

		/// <summary>
		/// Takes the listener itself, so the one to cancel is named by reference.
		/// </summary>
		void cancelVirtualKeyEventListener(IVirtualKeyEventListener listener);

		IVirtualKeyEventListener getVirtualKeyEventListener();

        IVirtualKeyEventListener getSecondVirtualKeyEventListener();
    }
}
