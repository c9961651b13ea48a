/*
 * A listener is set with setInitializerEventListener and work begins with startup. Progress,
 * completion and errors come back through IInitializerEventListener.
 */
namespace CyviDor
{
    public interface IInitializer
    {
        void startup();
        void setInitializerEventListener(IInitializerEventListener listener);
    }
}
