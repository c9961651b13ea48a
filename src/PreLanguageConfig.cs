/*
 * Fixed Traditional Chinese messages for the startup, connection, server-list, update and
 * resource-unpacking steps. Because they are const, their text is copied into each calling
 * assembly when it is compiled.
 */
using UnityEngine;

public class PreLanguageConfig
{
    public const string LOGIN_LOAD = "資源載入中，不消耗流量…";
    public const string SERVER_CONNECT_SUCCESS = "連接伺服器成功！";
    public const string SERVER_CONNECT_FAILED = "連接伺服器失敗！";
    public const string SERVER_CONNECT_ING = "正在連接伺服器…";
    public const string SERVER_CONNECT_TIMEOUT = "連接伺服器超時，請重試";
    public const string SERVER_UNDER_MAINTENANCE = "伺服器維護中";
    public const string LOCAL_NETWORK_CHECK = "網路連接失敗，請檢查網路";

    public const string FETCH_SERVER_LIST = "獲取伺服器列表";
    public const string FETCH_SERVER_LIST_FAILED = "獲取伺服器列表失敗，請重試";


    public const string GET_ROLE_LIST = "獲取角色列表";

    public const string STARTUP_CHECK_UPDATE = "檢測更新";
    public const string STARTUP_CHECK_UPDATE_GAME = "檢測到新的遊戲版本，是否更新新";
    public const string STARTUP_CHECK_UPDATE_GAME_SUB = "（需前往應用商店下載）";
    
    public const string STARTUP_UPDATE_GAME = "檢測到新的遊戲版本，更新中";
    public const string STARTUP_UPDATE_RESOURCES = "更新遊戲資源包";
    public const string STARTUP_UNZIP_RESOURCES = "解壓遊戲資源包";

    public const string STARTUP_SKIP_CG = "再次點擊螢幕可跳過";
    public const string STARTUP_UPDATE_FAILED = "更新遇到問題，正在嘗試重新連接";
    public const string STARTUP_ZIP_RESOURCES = "正在解壓資源包";

    public const string STARTUP_NETWORK_FAILED = "連接出錯，請檢查本地網路";
    /// <summary>
    /// Holds a {0} placeholder and needs string.Format with one argument; the text asks whether to
    /// keep downloading a new resource pack.
    /// </summary>
    public const string STARTUP_NETWORK_CHECK = "有新資源包更新({0})，是否繼續下載";
    /// <summary>
    /// The wording suggests continuing on Wi-Fi; like STARTUP_CHECK_UPDATE_GAME_SUB, it is wrapped
    /// in full-width parentheses.
    /// </summary>
    public const string STARTUP_NETWORK_CHECK_SUB = "（友情提示：建議在Wifi環境下繼續）";
    /// <summary>
    /// These three are button captions: go to download, continue download, and quit the game.
    /// </summary>
    public const string STARTUP_GOTO_BUTTON = "前往下載";
    public const string STARTUP_OK_BUTTON = "繼續下載";
    public const string STARTUP_CANCEL_BUTTON = "退出遊戲";

    public const string STARTUP_UPDATE_COMPLETE = "更新完成，準備進入遊戲";

    public const string STARTUP_VERSION_ERROR = "載入版本資訊";

    public const string STARTUP_UPDATE_COMMON_RES = "更新本地資源";

    public const string STARTUP_INIT_RES_DIC = "初始化資源目錄";

    public const string STARTUP_INIT_SDK = "初始化遊戲框架";

    public const string STARTUP_INIT_SDK_FAILED = "遊戲框架初始化失敗，請嘗試重新打開用戶端";

    public const string STARTUP_NULL_VERSION = "版本檔異常，請嘗試重新打開用戶端";

}
