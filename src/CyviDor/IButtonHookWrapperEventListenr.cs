namespace CyviDor
{
	/// <summary>
	/// Callback that receives the ButtonHookWrapper that was clicked.
	/// </summary>
	public interface IButtonHookWrapperEventListenr
	{
		void onClickHookWrapper(ButtonHookWrapper wrapper);
	}
}
