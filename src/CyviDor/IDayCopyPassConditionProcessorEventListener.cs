namespace CyviDor
{
	/// <summary>
	/// Receives day-copy progress as pass and total counts with a position.
	/// </summary>
	public interface IDayCopyPassConditionProcessorEventListener
	{
		void onDayCopyProgress(int pass, int total, UnityEngine.Vector3 pos);
	}
}
