// Project class (written from its callers): the start-up constants GameIndex sets GameCommonInfo from.
namespace CyviDor
{
    public class GameConstant
    {
        /// <summary>
        /// Platform of this build, stored in GameCommonInfo.PLATFORM_MODE. 0 is the build without a
        /// platform SDK (the plain login path of LoginView).
        /// </summary>
        public enum PlatformType
        {
            PLATFORM_YINGXIONG = 0,
        }

        /// <summary>
        /// Run mode stored in GameCommonInfo.GameRunMode; it follows that class's RUN_MODE_TEST (0),
        /// RUN_MODE_ANDROID_SDK (1) and RUN_MODE_IOS (2).
        /// </summary>
        public enum GameRunMode
        {
            TEST_FILE_MODE = 3,
        }
    }
}
