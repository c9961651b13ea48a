// Project class (written from its callers): id of the common string (LanguageConfig.getCommonString) shown when a boss copy cannot be entered; numbered after OrderDefine's ids.
namespace CyviDor
{
    public class CommonFormatString
    {
        public const int STR_CANNOT_ENTER_BOSS_COPY = 2817;
    }
}
