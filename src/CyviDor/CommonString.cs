// Project class (written from its callers): ids of common language strings (LanguageConfig.getCommonString); numbered names carry their id, the named ones take free ids after the highest id the files use.
namespace CyviDor
{
    public class CommonString
    {
        public const int COMMON_175 = 175;
        public const int Common1779 = 1779;
        public const int Common1781 = 1781;
        public const int Common1789 = 1789;

        public const int Content_ByDay = 2818;
        public const int CostForDrawEx = 2819;
        public const int Dig_Out = 2820;
        public const int EndDig_Continue = 2821;
        public const int Tips_Content_3 = 2822;
        public const int Titile_Any_Money = 2823;
        public const int Titile_Money = 2824;
    }
}
