/*
 * Caches one pending action request: its listener, loop count, time, and restart and reverse
 * flags. update stores a request and clears isDirty. clear resets every field to its default and
 * sets isDirty.
 */
namespace CyviDor
{
	public class BehaviorCacheData
	{
		/// <summary>
		/// Set true by clear and false by update. A new instance starts false even though it holds
		/// no stored request.
		/// </summary>
		public bool isDirty;
		public int actionID;
		public IActivityVisualControllerEventListener listener;
		public bool restart;
		public int loop = 1;
		public float fActionTime;
		public bool bExceedNormalTime;
		public bool reverse;

		public void update(int vActionID, IActivityVisualControllerEventListener vListener, bool vRestart, int vLoop, float vActionTime, bool vExceedNormalTime, bool vReverse)
		{
			this.actionID = vActionID;
			this.listener = vListener;
			this.restart = vRestart;
			this.loop = vLoop;
			this.fActionTime = vActionTime;
			this.bExceedNormalTime = vExceedNormalTime;
			this.reverse = vReverse;
			this.isDirty = false;
		}

		public void clear()
		{
			this.isDirty = true;
			this.actionID = 0;
			this.listener = null;
			this.restart = false;
			this.loop = 1;
			this.fActionTime = 0f;
			this.bExceedNormalTime = false;
			this.reverse = false;
		}
	}
}
