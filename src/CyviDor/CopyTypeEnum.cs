// Project class (written from its callers): the annihilation copy type (the copy mode with free revives), numbered after CopyType.
namespace CyviDor
{
    public class CopyTypeEnum
    {
        public const int ANNIHILATION = 47;
    }
}
