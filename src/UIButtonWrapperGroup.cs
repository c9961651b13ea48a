/// 同一组的按钮,只能服务于UIButtonWrapper
public class UIButtonWrapperGroup : UIWrapperEventGroup<IUIButtonWrapperEventListener, UIImageButtonWrapper>
{
	/// <summary>
	/// Base addListener calls this once per current child, so the listener is registered directly
	/// on each button.
	/// </summary>
	protected override void onChildAddListener(UIImageButtonWrapper wrapper, IUIButtonWrapperEventListener listener)
	{
		wrapper.addListener(listener);
	}
	
	/// <summary>
	/// Mirror hook used by removeListener.
	/// </summary>
	protected override void onChildRemoveListener(UIImageButtonWrapper wrapper, IUIButtonWrapperEventListener listener)
	{
		wrapper.removeListener(listener);
	}
}
