/*
 * Global load listener. Full-screen loads report prepare, start, progress (overall and detail
 * values with loaded and total counts) and completion with the total. Package loads report start,
 * progress and completion by name. Level loads report completion with a part flag.
 */
namespace CyviDor
{
    public interface ILoadApplicationControllerEventListener
    {
        void onFullScreenLoadPrepare(string name);
        void onFullScreenLoadStart(string name);
        void onFullScrennLoadProgress(string name, string detailName, float progress, float detailProgress, int loaded, int loadTotal);
		void onFullScreenLoadComplete(int loadTotal);
        void onPackageLoadStart(string name);
        void onPackageLoadProgress(string name, float progress, int loaded, int loadTotal);
        void onPackageLoadComplete(string named, int loadTotal);
		void onLevelLoadComplete(bool part);
    }
}
