using System.Security;

namespace CyviDor
{
  /// <summary>
  /// Channel addresses for one store channel; the SDK_ constants are channel ids that getSdkName
  /// turns into names.
  /// </summary>
  public class GameUrlConfig : BaseXmlConfigData
  {

    public const int SDK_Y = 7;

    public const int SDK_MI = 8;

    public const int SDK_360 = 9;

    public const int SDK_ALI = 10;

    public const int SDK_BAIDU = 11;

    public const int SDK_VIVO = 12;
    public const int SDK_OPPO = 13;

    public const int SDK_HUAWEI = 14;

    public const int SDK_MEIZU = 15;

    public const int SDK_JINLI = 16;

    public const int SDK_LENOVO = 17;

    // 酷派
    public const int SDK_COOLPAD = 18;

    // 爱奇艺
    public const int SDK_AIQIYI = 19;

    // 优酷
    public const int SDK_YOUKU = 20;

    // 4399
    public const int SDK_4399 = 21;

    // 微博
    public const int SDK_SINA = 22;

    // 游龙
    public const int SDK_YOULONG = 23;

    // 当乐
    public const int SDK_DANGLE = 24;

    public const int SDK_LETV = 25;

    // 至游
    public const int SDK_ZHIYOO = 26;

    // 酷狗
    public const int SDK_KUGOO = 27;

    // 迅雷
    public const int SDK_XUNLEI = 28;

    // 7659
    public const int SDK_7659 = 29;

    // 拇指玩
    public const int SDK_MUZHIWAN = 30;

    public const int SDK_PPTV = 31;

    // 起点读书
    public const int SDK_QIDIAN = 32;

    // tt
    public const int SDK_TT = 33;

    public const int SDK_APPCHINA = 34;

    // 冲冲
    public const int SDK_CHONGCHONG = 35;

    // 玩客
    public const int SDK_WANKE = 36;

    // htc
    public const int SDK_HTC = 37;

    // 搜狗
    public const int SDK_SOUGOU = 38;

    // 甜甜
    public const int SDK_TIANTIAN = 39;

    // 泡椒
    public const int SDK_PAOJIAO = 40;

    public const int SDK_XINYOU = 41;

    // 美图
    public const int SDK_MEITU = 42;

    public const int SDK_PAPA = 43;

    // 果盤
    public const int SDK_GUOPAN = 44;

    /// <summary>
    /// Falls outside getSdkName's cases, so it is reported as "unknown".
    /// </summary>
    public const int SDK_1 = 999;

    /// <summary>
    /// The IOS_ values are not handled by getSdkName either and come back as "unknown".
    /// </summary>
    public const int IOS_MAGIC = 2;

    public const int IOS_MFYJL = 3;

    public string sBaseUrl;

    public string sVersionUrl;

    public string sServerList;

    public string sServerListTS;

    public string sCharZone;

    public string sMainNotice;

    public string sStatistics;

    public string sImageUrl;

    public string sVersionTestUrl;

    public string sLoginUrl;

    public string sPayUrl;

    public string sPay2Url;

    public string sGiftBaseUrl;

    public string sRongyunUrl;

    public GameUrlConfig(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    public override void initData(SecurityElement xmlObj)
    {
      this.sBaseUrl = ConfigDataUtility.getXmlAttribute(xmlObj, "baseurl");
      this.sVersionUrl = ConfigDataUtility.getXmlAttribute(xmlObj, "version");
      this.sVersionTestUrl = ConfigDataUtility.getXmlAttribute(xmlObj, "versiontest");
      this.sServerList = ConfigDataUtility.getXmlAttribute(xmlObj, "serverlist");
      this.sServerListTS = ConfigDataUtility.getXmlAttribute(xmlObj, "serverlist_tisheng");
      this.sCharZone = ConfigDataUtility.getXmlAttribute(xmlObj, "charzone");
      this.sMainNotice = ConfigDataUtility.getXmlAttribute(xmlObj, "notice");
      this.sStatistics = ConfigDataUtility.getXmlAttribute(xmlObj, "statistics");
      this.sImageUrl = ConfigDataUtility.getXmlAttribute(xmlObj, "image");
      this.sLoginUrl = ConfigDataUtility.getXmlAttribute(xmlObj, "loginurl");
      this.sPayUrl = ConfigDataUtility.getXmlAttribute(xmlObj, "payurl");
      this.sPay2Url = ConfigDataUtility.getXmlAttribute(xmlObj, "pay2url");
      this.sGiftBaseUrl = ConfigDataUtility.getXmlAttribute(xmlObj, "giftbase");
      this.sRongyunUrl = ConfigDataUtility.getXmlAttribute(xmlObj, "rongyun");
    }

    /// <summary>
    /// The simulateMobile argument is ignored; the result is always 3.
    /// </summary>
    public static int getConfigKey(bool simulateMobile = false)
    {
      // The first assignment is overwritten at once, so only the second value is returned.
      int sdk = 5;
      sdk = 3;//安卓
      return sdk;
    }

    /// <summary>
    /// Always returns 4, the key used for iOS.
    /// </summary>
    public static int getIOSSdk()
    {
      int sdk = 5;
      sdk = 4;//IOS
      return sdk;
    }

    /// <summary>
    /// Always returns 3, the same value as getConfigKey.
    /// </summary>
    public static int getAndroidSdk()
    {
      int sdk = 5;
      sdk = 3;
      return sdk;
    }

    /// <summary>
    /// Returns a short channel name for a channel id; any id without a case, including 3, 4 and
    /// 999, gives "unknown".
    /// </summary>
    public static string getSdkName(int configKey)
    {
      string result = "unknown";
      int num = configKey;
      switch (num)
      {
        // 1 has no SDK_ constant and stands for a build with no channel SDK.
        case 1:
          result = "NOSDK";
          break;
        // SDK_Y (7) is reported as "QQ".
        case 7:
          result = "QQ";
          break;
        case 8:
          result = "Mi";
          break;
        case 9:
          result = "360";
          break;
        case 10:
          result = "ali";
          break;
        case 11:
          result = "baidu";
          break;
        case 12:
          result = "vivo";
          break;
        case 13:
          result = "oppo";
          break;
        case 14:
          result = "huawei";
          break;
        case 15:
          result = "meizu";
          break;
        case 16:
          result = "jinli";
          break;
        case 17:
          result = "lenovo";
          break;
        case 18:
          result = "coolpad";
          break;
        case 19:
          result = "aiqiyi";
          break;
        case 20:
          result = "youku";
          break;
        case 21:
          result = "4399";
          break;
        case 22:
          result = "sina";
          break;
        case 23:
          result = "youlong";
          break;
        case 24:
          result = "dangle";
          break;
        case 25:
          result = "letv";
          break;
        case 26:
          result = "zhiyoo";
          break;
        case 27:
          result = "kugoo";
          break;
        case 28:
          result = "xunlei";
          break;
        case 29:
          result = "7659";
          break;
        // The name here is "muzi", not the spelling used in the constant name.
        case 30:
          result = "muzi";
          break;
        case 31:
          result = "pptv";
          break;
        case 32:
          result = "qidian";
          break;
        case 33:
          result = "tt";
          break;
        case 34:
          result = "appchina";
          break;
        case 35:
          result = "chongchong";
          break;
        case 36:
          result = "wanke";
          break;
        case 37:
          result = "htc";
          break;
        case 38:
          result = "sougo";
          break;
        case 39:
          result = "tiantian";
          break;
        case 40:
          result = "paojiao";
          break;
        case 41:
          result = "xinyou";
          break;
        case 42:
          result = "meitu";
          break;
        case 43:
          result = "papa";
          break;
        case 44:
          result = "guopan";
          break;
      }
      return result;
    }
  }
}
