/*
 * Stores a set of URL strings read from one XML element, one field per attribute, and provides
 * static helpers for platform and channel keys. getConfigKey and getAndroidSdk return 3 and
 * getIOSSdk returns 4, all fixed in code. getSdkName maps 1 and the SDK_ channel constants to
 * short labels and answers "unknown" for any other value. The keys the static helpers return
 * therefore have no label of their own.
 */
using System.Security;

namespace CyviDor
{
  public class GameUrlConfig : BaseXmlConfigData
  {

    /// <summary>
    /// SDK_Y through SDK_GUOPAN run from 7 to 44 without gaps, and each has a case in getSdkName;
    /// SDK_1 (999) and the two IOS_ keys have none. A new channel needs both a constant and a
    /// matching case, or it is reported as unknown.
    /// </summary>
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

    public const int SDK_1 = 999;

    public const int IOS_MAGIC = 2;

    /// <summary>
    /// IOS_MFYJL has the same value, 3, that getConfigKey and getAndroidSdk return, so the two
    /// can't be told apart by value.
    /// </summary>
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

    /// <summary>
    /// Each field copies one attribute through getXmlAttribute, but the attribute names differ from
    /// the field names. For example, sMainNotice comes from notice, sVersionUrl from version,
    /// sServerListTS from serverlist_tisheng and sGiftBaseUrl from giftbase, so check this list
    /// before renaming XML keys.
    /// </summary>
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
    /// The result is 3 for either value of simulateMobile; the first assignment of 5 is replaced
    /// before it is returned.
    /// </summary>
    public static int getConfigKey(bool simulateMobile = false)
    {
      int sdk = 5;
      sdk = 3;//安卓
      return sdk;
    }

    /// <summary>
    /// Returns 4; the initial 5 is overwritten at once.
    /// </summary>
    public static int getIOSSdk()
    {
      int sdk = 5;
      sdk = 4;//IOS
      return sdk;
    }

    /// <summary>
    /// Returns 3, the same value as getConfigKey.
    /// </summary>
    public static int getAndroidSdk()
    {
      int sdk = 5;
      sdk = 3;
      return sdk;
    }

    /// <summary>
    /// Falls back to "unknown" when no case matches. For example, getSdkName(1) gives "NOSDK",
    /// while getSdkName(3) or getSdkName(999) gives "unknown".
    /// </summary>
    public static string getSdkName(int configKey)
    {
      string result = "unknown";
      switch (configKey)
      {
        case 1:
          result = "NOSDK";
          break;
        case SDK_Y:
          result = "QQ";
          break;
        case SDK_MI:
          result = "Mi";
          break;
        case SDK_360:
          result = "360";
          break;
        case SDK_ALI:
          result = "ali";
          break;
        case SDK_BAIDU:
          result = "baidu";
          break;
        case SDK_VIVO:
          result = "vivo";
          break;
        case SDK_OPPO:
          result = "oppo";
          break;
        case SDK_HUAWEI:
          result = "huawei";
          break;
        case SDK_MEIZU:
          result = "meizu";
          break;
        case SDK_JINLI:
          result = "jinli";
          break;
        case SDK_LENOVO:
          result = "lenovo";
          break;
        case SDK_COOLPAD:
          result = "coolpad";
          break;
        case SDK_AIQIYI:
          result = "aiqiyi";
          break;
        case SDK_YOUKU:
          result = "youku";
          break;
        case SDK_4399:
          result = "4399";
          break;
        case SDK_SINA:
          result = "sina";
          break;
        case SDK_YOULONG:
          result = "youlong";
          break;
        case SDK_DANGLE:
          result = "dangle";
          break;
        case SDK_LETV:
          result = "letv";
          break;
        case SDK_ZHIYOO:
          result = "zhiyoo";
          break;
        case SDK_KUGOO:
          result = "kugoo";
          break;
        case SDK_XUNLEI:
          result = "xunlei";
          break;
        case SDK_7659:
          result = "7659";
          break;
        case SDK_MUZHIWAN:
          result = "muzi";
          break;
        case SDK_PPTV:
          result = "pptv";
          break;
        case SDK_QIDIAN:
          result = "qidian";
          break;
        case SDK_TT:
          result = "tt";
          break;
        case SDK_APPCHINA:
          result = "appchina";
          break;
        case SDK_CHONGCHONG:
          result = "chongchong";
          break;
        case SDK_WANKE:
          result = "wanke";
          break;
        case SDK_HTC:
          result = "htc";
          break;
        case SDK_SOUGOU:
          result = "sougo";
          break;
        case SDK_TIANTIAN:
          result = "tiantian";
          break;
        case SDK_PAOJIAO:
          result = "paojiao";
          break;
        case SDK_XINYOU:
          result = "xinyou";
          break;
        case SDK_MEITU:
          result = "meitu";
          break;
        case SDK_PAPA:
          result = "papa";
          break;
        case SDK_GUOPAN:
          result = "guopan";
          break;
      }
      return result;
    }
  }
}
