// Project class (written from its callers): ids of common language strings (LanguageConfig.getCommonString) used by the PvP invite views, each name carrying its id.
namespace CyviDor
{
    public class StaticValue
    {
        public const int PVP873 = 873;
        public const int PVP2396 = 2396;
        public const int PVP2397 = 2397;
        public const int PVP2673 = 2673;
        public const int PVP2688 = 2688;
    }
}
