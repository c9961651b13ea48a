// Project class (written from its caller, the WeaponEffectInfo struct in CyviDor.cs): fixed sizes of the marshalled config structs.
namespace CyviDor
{
    public class Def
    {
        /// <summary>
        /// Length of the inline path buffer (the usual MAX_PATH).
        /// </summary>
        public const int MAX_SRCPATH = 260;
    }
}
