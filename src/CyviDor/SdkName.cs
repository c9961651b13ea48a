// Project class (written from its callers NewLoginMediator and UpdateMediator): the platform SDK a build signs in with, as stored in GameCommonInfo.PLATFORM_MODE.
namespace CyviDor
{
    /// <summary>
    /// 0 is the build without an SDK (GameConstant.PlatformType.PLATFORM_YINGXIONG); UpdateMediator
    /// sends mode 1 to the Android market and mode 2 to the iOS app store.
    /// </summary>
    public enum SdkName
    {
        None = 0,
        QuickSdk = 1,
        QuickAppStore = 2,
    }
}
