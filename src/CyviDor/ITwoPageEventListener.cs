/*
 * Page change callback with the current page number and the TwoBtnPageWrapper.
 */
namespace CyviDor
{
	public interface ITwoPageEventListener
	{
		void onPageChange(int curPage, TwoBtnPageWrapper wrapper);
	}
}
