/*
 * Base contract for one loadable unit. It starts through load or loadNow and is advanced by
 * updateState with a delta time. It exposes progress, completion and error state, carries a free
 * param object, and notifies ILoadAssetEventListener instances.
 */
namespace CyviDor
{
    public interface ILoadAsset
    {
        bool dontDestroyOnLoad { get; set; }
        bool preCreate { get; set; }
        string name { get; set; }

        bool isComplete { get; }
        bool hasError { get; }
        float progress { get; }

        void load();
        void loadNow();
        void updateState(float deltaTime);
        void reset();
        void stopLoad();

        void setParam(object value);
        object getParam();

        void addListener(ILoadAssetEventListener listener);
        void removeListener(ILoadAssetEventListener listener);
        void clearListeners();
        void dispose();
    }
}
