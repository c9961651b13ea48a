/*
 * Declares three parameterless hooks, onInit, onPrepared and onUnInit, for custom scene part data.
 */
namespace CyviDor
{
    public interface ISceneCustomPartData
    {
        void onInit();

        void onPrepared();

        void onUnInit();
    }
}
