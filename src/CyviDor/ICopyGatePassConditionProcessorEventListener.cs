namespace CyviDor
{
	/// <summary>
	/// Receives pass success with a group id, pass failure, and a wait-for-result notice.
	/// </summary>
	public interface ICopyGatePassConditionProcessorEventListener
	{
		void onCopyGatePassSuccess(CopyPartConfigData part, int groupID);
		void onCopyGatePassFailed(CopyPartConfigData part);
		void onNotifyWaitResult();
	}
}
