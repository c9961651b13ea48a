/*
 * Called with the previous state; the current state can be read from the passed controller through
 * getConnectState.
 */
namespace CyviDor
{
    public interface IKeepConnectionStateEventListener
    {
        void onConnectStateChange(int oldState, IKeepConnectionApplicationController controller);
    }
}
