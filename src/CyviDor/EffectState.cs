/*
 * Holds one global pause flag that the effect components poll every frame to pause or resume
 * themselves.
 */
namespace CyviDor
{
    class EffectState
    {
        public static bool paused = false;
    }
}
