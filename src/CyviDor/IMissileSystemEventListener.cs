/*
 * Called with the system and the missile it emitted.
 */
namespace CyviDor
{
    public interface IMissileSystemEventListener
    {
        void onEmitMissile(IMissileSystem pMissileSystem, IMissile pMissile);
    }
}
