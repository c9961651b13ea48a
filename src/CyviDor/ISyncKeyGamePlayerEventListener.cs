/*
 * Key code down and up callbacks, each tagged with the IFightPlayer involved.
 */
namespace CyviDor
{
     public interface ISyncKeyGamePlayerEventListener
    {
         void onUserKeyCodeDown(IFightPlayer fighter, int userKeyCodes);
         void onUserKeyCodeUp(IFightPlayer fighter, int userKeyCodes);
    }
}
