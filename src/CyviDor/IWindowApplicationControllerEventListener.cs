/// <summary>
/// 专门处理窗口的类
/// </summary>
namespace CyviDor
{
	/// <summary>
	/// 显示完毕后调用的回调类
	/// </summary>
    public interface IWindowApplicationControllerEventListener
    {
        /// <summary>
        /// Listeners are registered per window name through addWindowListener.
        /// </summary>
        void onApplyWindowShowSuccess();

        void onApplyWindowHideSuccess();
    }
}
