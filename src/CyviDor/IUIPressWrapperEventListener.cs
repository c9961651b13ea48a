/*
 * Press, move and release callbacks, each given the wrapper and an in-range flag.
 */
namespace CyviDor
{
	public interface IUIPressWrapperEventListener
	{
		void onPress(UIPressWrapper wrapper, bool isInRange);
		void onMove(UIPressWrapper wrapper, bool isInRange);
		void onRelease(UIPressWrapper wrapper, bool isInRange);
	}
}
