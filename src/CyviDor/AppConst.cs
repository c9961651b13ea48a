// Project class (written from its callers): the factor SceneProxy unpacks a landing id and index with (landingid = id * 1000 + index).
namespace CyviDor
{
    public class AppConst
    {
        public const int NUM_PER_THOUSAND = 1000;
    }
}
