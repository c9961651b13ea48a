// Project enum (written from its callers): ids of common language strings (LanguageConfig.getCommonString), each name carrying its id.
namespace CyviDor
{
    public enum CommonStringData
    {
        STRING_1724 = 1724,
        STRING_1804 = 1804,
        STRING_1818 = 1818,
        STRING_1861 = 1861,
        STRING_1862 = 1862,
        STRING_2163 = 2163,
        STRING_2164 = 2164,
        STRING_2317 = 2317,
        STRING_2325 = 2325,
        STRING_2326 = 2326,
    }
}
