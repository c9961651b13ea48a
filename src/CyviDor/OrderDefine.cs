// Project class (written from its callers): ids of the common strings (LanguageConfig.getCommonString) the rank and invite windows show, and the button keys of the invite log.
namespace CyviDor
{
    public class OrderDefine
    {
        public const int COMMON_LV = 2801;
        public const int COMMON_LV_NAME = 2802;
        public const int COMMON_FIND_TIME = 2803;
        public const int COMMON_SIM_POWER = 2804;
        public const int COMMON_PK_RANK_NAME = 2805;
        public const int UI_UPBOSS_TITLE = 2806;
        public const int UI_FBBOSS_TITLE = 2807;
        public const int UI_PLATFORM_TITLE = 2808;
        public const int COMMON_CAMPUS_GRADE_INVITE = 2809;
        public const int COMMON_NEED_LEVEL_START = 2810;
        public const int COMMON_SECRET_NO_CHALLENGE = 2811;
        public const int COMMON_CF_NO_OPEN = 2812;
        public const int COMMON_NO_ENERGY = 2813;
        public const int COMMON_XIUXING_NOT_OPEN = 2814;
        public const int COMMON_SECRET_TEAM_EXIST = 2815;
        public const int COMMON_SYS_CLOSE = 2816;

        public const string OPRT_OK = "ok";
        public const string OPRT_NO = "no";
        public const string OPRT_CHECK = "check";
    }
}
