// Project class (written from its callers): the zero the PK views compare the count of remaining challenges with.
namespace CyviDor
{
    public class Constants
    {
        public const int NUMBER_ZERO = 0;
    }
}
