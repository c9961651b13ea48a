// Project class (written from its callers): scene types, landing and copy-bag values that have no constant elsewhere (the other scene types are BaseCopyConfigData.TYPE_*).
namespace CyviDor
{
    public class CommonHead
    {
        // Scene types after BaseCopyConfigData.TYPE_GANG.
        public const int SCENE_TYPE_CAMPUS_SUB = 12;
        public const int SCENE_TYPE_CAMPUS_GAME = 13;

        // A player on no landing point has landing id 0.
        public const int ISLAND_LANDING_ID_INVALID = 0;

        // CopyBagConfigData.getBagType / IsLandBagConfigData.getIslandType; 1 is the single-player bag the other files test for.
        public const int COPY_BAG_TYPE_SINGLE = 1;
        public const int COPY_BAG_TYPE_ELITE = 2;
    }
}
