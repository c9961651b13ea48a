/*
 * Caches a config id and step index. update stores both and clears isDirty, while clear zeroes
 * both and sets isDirty.
 */
namespace CyviDor
{
	public class BehaviorConfigCacheData
	{
		public bool isDirty;
		public int configID;
		public int stepIndex;

		public void update(int vConfigID, int vStepIndex)
		{
			this.configID = vConfigID;
			this.stepIndex = vStepIndex;
			this.isDirty = false;
		}

		public void clear()
		{
			this.isDirty = true;
			this.configID = 0;
			this.stepIndex = 0;
		}
	}
}
