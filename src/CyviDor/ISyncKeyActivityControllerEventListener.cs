/*
 * Key down reports the user key codes and a float direction; key up reports only the codes.
 */
namespace CyviDor
{
    public interface ISyncKeyActivityControllerEventListener
    {
        void onUserKeyDown(int userKeyCodes, float dir);
        void onUserKeyUp(int userKeyCodes);
    }
}
