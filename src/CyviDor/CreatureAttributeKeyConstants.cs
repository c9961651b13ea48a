// Project class (written from its caller ItemApplicationController): constants of the attribute arithmetic.
namespace CyviDor
{
    public class CreatureAttributeKeyConstants
    {
        /// <summary>
        /// Percentages of attributes are given in ten-thousandths.
        /// </summary>
        public const int MAX_TEN_THOUSAND = 10000;
    }
}
