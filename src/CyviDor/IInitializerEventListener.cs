/*
 * Each callback passes the initializer itself, so one listener can serve several initializers.
 * Progress carries a name string and errors carry an error string.
 */
namespace CyviDor
{
    public interface IInitializerEventListener
    {
        void onInitializeCompleted(IInitializer initializer);
        void onInitializeProgress(IInitializer initializer, string name);
        void onInitializeError(IInitializer initializer, string error);
    }
}
