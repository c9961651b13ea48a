/*
 * Turns callbacks from native platform SDKs into notifications for the rest of the game, and
 * during logins updates the shared player state in GameCommonInfo. Most handlers are private and
 * have no caller in this class, so they are entered from outside by method name, as Unity messages
 * are; renaming one cuts that link without a compile error. Simple handlers only forward one
 * ApplicationFacade or CommonGameNotes notification, some with the raw info string as body. Login
 * handlers parse the SDK payload (JSON or comma-separated), some confirm it with a POST to
 * GameUrlConfig.sLoginUrl, then write USER_ID, ACCOUNT_ID and TOKEN and announce success or
 * failure. Pay successes go through TimerMono.SendNotiyByNextFrame, while pay failures and cancels
 * call SendNotification directly.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Collections.Generic;
using LitJson;
using UnityEngine;


namespace CyviDor
{
    /// <summary>
    /// 接收Native SDK的回调
    /// </summary>

	public class TraditionalProxy : MonoBehaviour 
	{
        /// <summary>
        /// Set by Awake; stays null until a TraditionalProxy has woken, and the last instance to
        /// wake replaces any earlier one.
        /// </summary>
        static TraditionalProxy m_instance = null;

        /// <summary>
        /// Cache for the jo property; it is filled on first access and reused after that.
        /// </summary>
        AndroidJavaObject m_jo;

        /// <summary>
        /// nPlatform, pf and pfkey keep the values from the last QQOnLoginSuccuss call that reached
        /// them and are passed together to SdkHelperQQ.SetPfkey; before any such call nPlatform is
        /// 0 and both strings are null.
        /// </summary>
        int nPlatform;
        string pf;
        string pfkey;

        // 当前Android对象
        private AndroidJavaObject jo
        {
            // Looks up the static currentActivity field of com.unity3d.player.UnityPlayer only
            // once, so later reads return the same cached Java object; this works only on Android,
            // where that Java class exists.
            get
            {                
                if (m_jo == null)
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    m_jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                }
                return m_jo;
            }
        }

        /// <summary>
        /// Returns whatever Awake stored, so callers get null if they read it before the component
        /// has woken.
        /// </summary>
        public static TraditionalProxy instance
        {
            get
            {
                return m_instance;
            }
        }


        /// <summary>
        /// Registers this component as the shared instance; no check is made for an instance that
        /// already exists.
        /// </summary>
        void Awake()
		{
			m_instance = this;
        }

        /// <summary>
        /// Confirms an SDK login with the game server and then announces it. The steps are: read
        /// the login URL from config, parse info, post the credentials, and treat a body of exactly
        /// "0" as success. The success branch uses the login/relogin split that the other confirmed
        /// logins repeat.
        /// </summary>
        private void OnSdk1LoginSuccess(string info)
        {
            {
                GameUrlConfig urlConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.GAME_URL_CONFIG_DATA, GameUrlConfig.getConfigKey()) as GameUrlConfig;
                // With no GameUrlConfig loaded the handler returns without sending any
                // notification, so listeners waiting for a login result get neither success nor
                // failure.
                if (urlConfig == null)
                {
                    return;
                }


                string urlStr = urlConfig.sLoginUrl;



                // info must be a JSON object with string values under account, token, appid and
                // sdk; these reads sit before the try below, so a bad payload throws out of the
                // handler instead of becoming a failure notification.
                JsonData jd = JsonMapper.ToObject(info);
                string username = (string)jd["account"];
                string sElsestr = (string)jd["token"];
                string sAppId = (string)jd["appid"];
                string sSdkNumber = (string)jd["sdk"];
                // PF_SUB is written before the server is asked, so it keeps the new sdk value even
                // when the login then fails.
                GameCommonInfo.PF_SUB = sSdkNumber;


                Dictionary<string, string> p = new Dictionary<string, string>();
                Debug.Log(string.Format("{0} {1} {2}", sSdkNumber, sAppId, username));
                // CreatePostHttpResponse URL-encodes each value.
                p.Add("sdk", sSdkNumber);
                p.Add("app", sAppId);
                p.Add("uin", username);
                p.Add("sess", sElsestr);
                p.Add("a", "auth");

                // 处理认证回调信息
                HttpWebResponse response = null;
                // Any exception from the request is turned into a null response, so a network
                // error and an empty reply both take the failure branch below.
                try
                {
                    response = HttpWebResponseUtility.CreatePostHttpResponse(urlStr, p, 10000, String.Empty, Encoding.UTF8, null);
                }
                catch (Exception )
                {
                    response = null;
                }

                if (response == null || response.GetResponseStream() == null)
                {
                    // 登陆失败
                    ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED);
                    return;
                }

                // The whole body is read into one string before the response is closed; the reader
                // itself is not closed separately.
                StreamReader postResult = new StreamReader(response.GetResponseStream());
                string strResult = postResult.ReadToEnd();
                response.Close();

                Debug.Log(strResult);
                
                // The comparison is exact: a body of "0" succeeds, while "0\n", " 0" or "1" all
                // report COMMON_SDK_LOGIN_FAILED.
                if (strResult.Equals("0"))
                {
                    //登录成功
                    string sOldId = GameCommonInfo.USER_ID;
                    FtSdkLoginVo vo = new FtSdkLoginVo();
                    vo.pid = username;
                    vo.username = username;
                    vo.token = sElsestr;
                    //Pid为平台唯一ID
                    GameCommonInfo.USER_ID = username;
                    GameCommonInfo.ACCOUNT_ID = username;
                    GameCommonInfo.TOKEN = sElsestr;
                    // sOldId was read before USER_ID was overwritten, so it holds the previous
                    // player; GameCommonInfo.USER_ID must not be null here because Equals is
                    // called on it. Example: while already logged in, old id "u1" and new "u1"
                    // send RELOGIN_BACK_SUCCESS, new "u2" sends RELOGIN_SUCCESS; when not yet
                    // logged in, plain LOGIN_SUCCESS is sent whatever the id.
                    if (GameCommonInfo.bGameSDKLoginIn)
                    {
                        if (sOldId.Equals(GameCommonInfo.USER_ID))
                        {
                            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COMMON_SDK_RELOGIN_BACK_SUCCESS, vo);
                        }
                        else
                        {
                            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COMMON_SDK_RELOGIN_SUCCESS, vo);
                        }
                    }
                    else
                    {
                        ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_SUCCESS, vo);
                    }

                }
                else
                {
                    // 登陆失败
                    ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED);
                }
            }
        }


        /// <summary>
        /// Takes no parameter, unlike the other Sdk1 callbacks, and only logs and forwards the init
        /// result.
        /// </summary>
        private void OnSdk1InitComplete()
        {
            Debug.Log("OnSdk1InitComplete");
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_INIT_SUCCESS);
        }

        private void OnSdk1LoginFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED);
        }

        private void OnSdk1Logout(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_OUT);
        }

        //可以退出游戏
        private void OnSdk1CanExitGame(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_EXIT_GAME);
        }

        //玩家取消退出游戏
        private void OnSdk1ExitGameCancel(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_EXIT_GAME_CANCEL);
        }

        //使用游戏退出界面
        private void OnSdk1UseGameExit(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_USE_GAME_EXIT);
        }

        /// <summary>
        /// Success is routed through TimerMono.SendNotiyByNextFrame, while the failure handler
        /// below calls SendNotification directly; info is ignored in both.
        /// </summary>
        private void OnSdk1PaySuccess(string info)
        {
            TimerMono.SendNotiyByNextFrame(ApplicationNotificationCenter.SDK_COMMON_PAY_SUCCESS);
        }

        private void OnSdk1PayFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_PAY_FAILED);
        }


        /// <summary>
        /// QQ登录成功，弹出鉴权界面，获取token
        /// 获取用户信息
        /// </summary>
        /// <param name="sLoginInfo"></param>
        public void QQOnLoginSuccuss(string sLoginInfo)
        {
            // sLoginInfo is split on every comma, so a comma inside a field shifts all later
            // indices. Fields read are 0 platform number, 1 user id, 3 token, 4 pf and 5 pfkey;
            // field 2 is not used.
            Debug.LogWarning("QQ_LOGIN_SDK_SUCCESS");
            string[] strs = sLoginInfo.Split(',');
            // Fewer than six fields makes the call do nothing at all, not even send a failure
            // notification; an empty string splits into one field and falls here.
            if (strs.Length > 5)
            {
                // The same user logging in again only refreshes TOKEN, pf and pfkey and sends no
                // notification. nPlatform is parsed only in the other branch, so SetPfkey here
                // gets the value stored by an earlier login. Example: with USER_ID "abc", the
                // input "1,abc,x,tok,pfv,key" sets TOKEN to "tok" and calls SetPfkey(nPlatform,
                // "pfv", "key").
                if (GameCommonInfo.USER_ID.Equals(strs[1]))
                {
                    GameCommonInfo.TOKEN = strs[3];
                    pf = strs[4];
                    pfkey = strs[5];
                    SdkHelperQQ.instance.SetPfkey(nPlatform, pf, pfkey);
                }
                else
                {
                    FtSdkLoginVo vo = new FtSdkLoginVo();
                    // TryParse writes 0 into nPlatform when field 0 is not a number, and that 0 is
                    // then stored in GameCommonInfo.PLATFORM.
                    Int32.TryParse(strs[0], out nPlatform);
                    vo.pid = strs[1];
                    vo.username = strs[1];
                    vo.token = strs[3];
                    pf = strs[4];
                    pfkey = strs[5];
                    GameCommonInfo.PLATFORM = nPlatform; //登录成功的时候再赋予平台，否则会覆盖chanId

                    //QQ登录传入参数较多，作为特例，直接修改游戏数据
                    bool bOldRole = GameCommonInfo.USER_ID.Equals(vo.pid);
                    GameCommonInfo.USER_ID = vo.pid;
                    GameCommonInfo.ACCOUNT_ID = vo.pid;
                    GameCommonInfo.TOKEN = vo.token;
                    SdkHelperQQ.instance.SetPfkey(nPlatform, pf, pfkey);
                    // This path always sends plain COMMON_SDK_LOGIN_SUCCESS, never the relogin
                    // variants that the other login handlers choose from bGameSDKLoginIn.
                    ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_SUCCESS, vo);
                }
            }
        }

        /// <summary>
        /// Unlike most failure handlers, this one passes the SDK's info string on as the
        /// notification body.
        /// </summary>
        public void QQOnLoginFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED, info);
        }

        /// <summary>
        /// QQ登出
        /// </summary>
        public void QQLogout()
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_OUT);
        }


        /// <summary>
        /// 已登录，没有其他角色
        /// </summary>
        public void QQNeedSelectAccount()
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_NEED_SELECT_ACCOUNT);
        }

        /// <summary>
        /// 需要重新登录
        /// </summary>
        public void OnQQNeedLogin()
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_NEED_LOGIN);
        }

        public void QQRelationNotify(string sinfo)
        {
        }
        /// <summary>
        /// The pay info is sent to the server (with false) before success is announced; the pay
        /// string from the SDK is not read.
        /// </summary>
        public void OnQQPaySuccess(string pay)
        {
            SdkHelperQQ.instance.SendPayInfo2Server(false);

            TimerMono.SendNotiyByNextFrame(ApplicationNotificationCenter.SDK_COMMON_PAY_SUCCESS);
        }

        /// <summary>
        /// Cancel, unknown and error results all call FinishPay before notifying. Only cancel maps
        /// to SDK_COMMON_PAY_CANCEL; unknown and error both map to SDK_COMMON_PAY_FAILED.
        /// </summary>
        public void OnQQPayCancel()
        {
            SdkHelperQQ.instance.FinishPay();
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_PAY_CANCEL);
        }

        public void OnQQPayUnknown()
        {
            SdkHelperQQ.instance.FinishPay();
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_PAY_FAILED);
        }

        public void OnQQPayError()
        {
            SdkHelperQQ.instance.FinishPay();
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_PAY_FAILED);
        }


        /// <summary>
        /// 360初始化成功
        /// </summary>
        private void OnSdk360InitSuccuss()
        {
        }

        /// <summary>
        /// info is ignored; only the switch is announced, and no player state is changed here.
        /// </summary>
        private void Sdk360SwitchAccount(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_SWITCH_ACCOUNT);
        }

        /// <summary>
        /// 360登录，获取到token，服务端换取账户信息
        /// </summary>
        /// <param name="token"></param>
        private void OnSdk360LoginSuccuss(string token)
        {
            {
                // Exchanges the SDK token for an account id on the game server. The reply must be
                // JSON with a string id, which becomes both ACCOUNT_ID and USER_ID.
                GameUrlConfig urlConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.GAME_URL_CONFIG_DATA, GameUrlConfig.getConfigKey()) as GameUrlConfig;
                // Without a GameUrlConfig nothing happens and no notification is sent.
                if (urlConfig != null)
                {
                    Dictionary<string, string> p = new Dictionary<string, string>();
                    p.Add("token", token);
                    p.Add("a", "auth");

                    GameUrlConfig GameUrl = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.GAME_URL_CONFIG_DATA, GameUrlConfig.getConfigKey()) as GameUrlConfig;

                    // Request, JSON parse and field reads all share this try, so a network error,
                    // a reply that is not JSON, or a missing or non-string id all end in
                    // COMMON_SDK_LOGIN_FAILED.
                    try
                    {
                        HttpWebResponse response = HttpWebResponseUtility.CreatePostHttpResponse(GameUrl.sLoginUrl, p, 10000, String.Empty, Encoding.UTF8, null);

                        StreamReader postResult = new StreamReader(response.GetResponseStream());
                        string strResult = postResult.ReadToEnd();
                        response.Close();

                        // 记录旧ID
                        string sOldId = GameCommonInfo.USER_ID;
                        // 获取SSOID
                        JsonData jo = JsonMapper.ToObject(strResult);
                        // The token itself is neither stored in TOKEN nor set on the vo; only the
                        // id returned by the server is kept.
                        GameCommonInfo.ACCOUNT_ID = (string)jo["id"];
                        GameCommonInfo.USER_ID = (string)jo["id"];
                        SdkHelper360.instance.SetQihoid(GameCommonInfo.USER_ID); //一定要赋值到Sdk里
                        FtSdkLoginVo vo = new FtSdkLoginVo();
                        vo.pid = GameCommonInfo.ACCOUNT_ID;
                        vo.username = GameCommonInfo.USER_ID;
                        // Same login/relogin split as OnSdk1LoginSuccess, compared against the id
                        // in force before this login.
                        if (GameCommonInfo.bGameSDKLoginIn)
                        {
                            if (sOldId.Equals(GameCommonInfo.USER_ID))
                            {
                                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COMMON_SDK_RELOGIN_BACK_SUCCESS, vo);
                            }
                            else
                            {
                                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COMMON_SDK_RELOGIN_SUCCESS, vo);
                            }
                        }
                        else
                        {
                            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_SUCCESS, vo);
                        }
                    }
                    catch
                    {
                        // 登陆失败
                        ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED);
                    }
                }
            }
        }


        private void OnSdk360LoginFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED, info);
        }

        private void OnSdk360LoginCancel(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED);
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        /// <param name="info"></param>
        private void OnSdk360QuitGame(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_EXIT_GAME);
        }

        private void OnSdk360QuitGameCancel(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_EXIT_GAME_CANCEL);
        }

        private void OnSdk360TokenFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_NEED_LOGIN);
        }

        private void OnSdk360PaySuccess(string info)
        {
            TimerMono.SendNotiyByNextFrame(ApplicationNotificationCenter.SDK_COMMON_PAY_SUCCESS);
        }

        private void OnSdk360PayFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_PAY_FAILED);
        }

        private void OnSdk360PayCancel(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_PAY_CANCEL);
        }

        /// <summary>
        /// 百度登录成功
        /// </summary>
        /// <param name="uid"></param>
        private void OnBaiduLoginSuccess(string uid)
        {
            // The uid is taken as given, with no server check and no token. USER_ID and ACCOUNT_ID
            // are both set to it before the login/relogin split.
            string sOldId = GameCommonInfo.USER_ID;
            FtSdkLoginVo vo = new FtSdkLoginVo();
            vo.pid = uid;
            vo.username = uid;
            //Pid为平台唯一ID
            GameCommonInfo.USER_ID = uid;
            GameCommonInfo.ACCOUNT_ID = vo.pid;
            if (GameCommonInfo.bGameSDKLoginIn)
            {
                if (sOldId.Equals(GameCommonInfo.USER_ID))
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COMMON_SDK_RELOGIN_BACK_SUCCESS, vo);
                }
                else
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COMMON_SDK_RELOGIN_SUCCESS, vo);
                }
            }
            else
            {
                ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_SUCCESS, vo);
            }
        }

        private void OnBaiduLoginCancel(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED, info);
        }

        private void OnBaiduLoginFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED, info);
        }

        private void OnBaiduNeedLogin(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_NEED_LOGIN);
        }

        private void OnBaiduPaySuccess(string info)
        {
            TimerMono.SendNotiyByNextFrame(ApplicationNotificationCenter.SDK_COMMON_PAY_SUCCESS);
        }

        private void OnBaiduPayFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_PAY_FAILED);
        }

        private void OnBaiduPayOrdering(string info)
        {
            
        }

        private void OnBaiduPayCancel(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_PAY_CANCEL);
        }

        /// <summary>
        /// Takes no parameter, unlike the other Baidu callbacks.
        /// </summary>
        private void OnBaiduCanExitGame()
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_EXIT_GAME);
        }

        #region SDK20131205

        private void OnDjoyInitComplete()
        {
            Debug.Log("OnDjoyInitComplete");
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COMMON_SDK_INIT_SUCCESS);
        }

        /// <summary>
        /// info must be JSON with string memberId and token. These reads happen before the try, so
        /// a bad payload throws out of the handler without a failure notification.
        /// </summary>
        private void OnDjoyLoginSuccess(string info)
        {
            JsonData jd = JsonMapper.ToObject(info);
            string pid = (string)jd["memberId"];
            // USER_ID, ACCOUNT_ID and TOKEN are written before the server is asked and are not
            // rolled back, so they keep the new values even when the login fails.
            GameCommonInfo.USER_ID = pid;
            GameCommonInfo.ACCOUNT_ID = GameCommonInfo.USER_ID;

            string token = (string)jd["token"];
            GameCommonInfo.TOKEN = token;

            GameUrlConfig urlConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.GAME_URL_CONFIG_DATA, GameUrlConfig.getConfigKey()) as GameUrlConfig;

            string urlStr = urlConfig.sLoginUrl;


            Dictionary<string, string> p = new Dictionary<string, string>();
            p.Add("umid", GameCommonInfo.ACCOUNT_ID);
            p.Add("token", token);
            p.Add("a", "auth");

            // The request and the parse sit in one try block, as in the other login handlers, so a
            // network error or a reply that is not JSON is reported as SDK_LOGIN_FAILED.
            JsonData jResult;
            try
            {
                HttpWebResponse response = HttpWebResponseUtility.CreatePostHttpResponse(urlStr, p, 10000, String.Empty, Encoding.UTF8, null);

                StreamReader postResult = new StreamReader(response.GetResponseStream());
                string result = postResult.ReadToEnd();
                response.Close();
                Debug.Log(result);

                jResult = JsonMapper.ToObject(result);
            }
            catch (Exception)
            {
                ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED);
                return;
            }
            // Login success needs a msg_code of 2000; any other msg_code, or none, is reported as
            // SDK_LOGIN_FAILED. The age state and its notification below are processed for any
            // msg_code.
            if (jResult.Keys.Contains("msg_code"))
            {
                // msg_code must be a JSON integer for this cast to work. Example:
                // {"msg_code":2000,"is_certified":1} sends COMMON_SDK_LOGIN_SUCCESS, leaves
                // AntiAddictionState unchanged and then announces that unchanged state.
                int nCode = (int)jResult["msg_code"];
                if (nCode == 2000)
                {
                    FtSdkLoginVo vo = new FtSdkLoginVo();
                    vo.pid = GameCommonInfo.ACCOUNT_ID;
                    vo.username = GameCommonInfo.USER_ID;
                    // The login result is sent before the age fields are read, so listeners that
                    // handle login success still see the previous AntiAddictionState.
                    ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_SUCCESS, vo);
                }
                else
                {
                    ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED);
                }

                // is_adult wins when present: 1 gives adult, and any other integer gives
                // immaturity. is_certified is read only when is_adult is missing.
                if (jResult.Keys.Contains("is_adult"))
                {
                    if ((int)jResult["is_adult"] == 1)
                    {
                        GameCommonInfo.AntiAddictionState = GameCommonInfo.AntiAddictionadult;
                    }
                    else
                    {
                        GameCommonInfo.AntiAddictionState = GameCommonInfo.AntiAddictionImmaturity;
                    }
                }
                else if (jResult.Keys.Contains("is_certified"))
                {
                    // A certified value of 1 leaves the state as it was; any other value marks it
                    // unknown.
                    if ((int)jResult["is_certified"] != 1)
                    {
                        GameCommonInfo.AntiAddictionState = GameCommonInfo.AntiAddictionUnkonwn;
                    }
                }

                // This is sent whenever msg_code exists, even after a failed login and even if
                // neither age field was present.
                ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.ANTI_ADDICTION_STATE_CHANGE, GameCommonInfo.AntiAddictionState);
            }
            else
            {
                ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED);
            }
        }

        private void OnDjoyLoginFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED, info);
        }

        private void OnDjoyLoginCancel(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED, info);
        }

        private void OnDjoyLogoutSuccess(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_OUT);
        }

        private void OnDjoyLogoutError(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_OUT_FAILED);
        }

        private void OnDjoyPaySuccess(string info)
        {
            TimerMono.SendNotiyByNextFrame(ApplicationNotificationCenter.SDK_COMMON_PAY_SUCCESS);
        }

        private void OnDjoyPayFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_PAY_FAILED);
        }

        private void OnDjoyGetUserInfoSuccess(string info)
        {
        }

        private void OnDjoyGetUserInfoFailed(string info)
        {
            
        }

        private void OnDjoyExitGame(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_EXIT_GAME);
        }

        private void OnDjoyExitGameCancel(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_EXIT_GAME_CANCEL);
        }
        #endregion

        #region SDK7251

        

        /// <summary>
        /// oppo登录成功
        /// </summary>
        /// <param name="sLoginInfo"></param>
        public void OnOppoLoginSuccess(string sLoginInfo)
        {
            // sLoginInfo is expected as "token,id": field 0 becomes the token and field 1 the user
            // id. With fewer than two fields the handler skips straight to the failure
            // notification at the end.
            string[] strs = sLoginInfo.Split(new char[] { ',' });
            if (strs.Length > 1)
            {
                FtSdkLoginVo vo = new FtSdkLoginVo();

                vo.pid = strs[1];
                vo.username = strs[1];
                vo.token = strs[0];
                // The ids and token are stored before verification and stay set even if the server
                // rejects them.
                GameCommonInfo.USER_ID = vo.pid;
                GameCommonInfo.ACCOUNT_ID = vo.pid;
                GameCommonInfo.TOKEN = vo.token;

                GameUrlConfig urlConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.GAME_URL_CONFIG_DATA, GameUrlConfig.getConfigKey()) as GameUrlConfig;

                string urlStr = urlConfig.sLoginUrl;


                Dictionary<string, string> p = new Dictionary<string, string>();
                p.Add("token", GameCommonInfo.TOKEN);
                p.Add("ssoid", GameCommonInfo.USER_ID);
                p.Add("a", "auth");

                try
                {

                    // Every exit from this try that does not return, whether by exception, a
                    // missing resultCode or another code, falls through to the failure
                    // notification at the end.
                    HttpWebResponse response = HttpWebResponseUtility.CreatePostHttpResponse(urlStr, p, 10000, String.Empty, Encoding.UTF8, null);

                    StreamReader postResult = new StreamReader(response.GetResponseStream());
                    string result = postResult.ReadToEnd();
                    response.Close();
                    Debug.Log(result);

                    JsonData jResult = JsonMapper.ToObject(result);
                    if (jResult.Keys.Contains("resultCode"))
                    {                        
                        // resultCode is compared as a string, so {"resultCode":"200"} succeeds; a
                        // numeric 200 makes the cast throw, which is caught and reported as a
                        // failure.
                        if ("200" == (string)jResult["resultCode"])
                        {
                            Debug.Log("OPPO Login Success");
                            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_SUCCESS, vo);

                            // The anti-addiction query is started only after success has been
                            // announced.
                            SdkHrlperOppo.instance.GetAntiAddictionInfo();
                            return;
                        }
                    }
                }
                catch (Exception e)
                {

                }
            }
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED);
        }

        public void OnOppoLoginFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED, info);
        }

        /// <summary>
        /// Forwards the raw info string as the notification body, without parsing it.
        /// </summary>
        public void OnOppoGetUserInfo(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_OPPO_GETINFO_SUCCESS, info);         
        }

        public void OnOppoGetUserInfoFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_OPPO_GETINFO_FAILED);
        }

        public void OnOppoCommitUserInfoSuccess(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_COMMIT_INFO_SUCCESS);
        }

        public void OnOppoCommitUserInfoFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_COMMIT_INFO_FAILED);
        }

        public void OnOppoPaySuccess(string info)
        {
            TimerMono.SendNotiyByNextFrame(ApplicationNotificationCenter.SDK_COMMON_PAY_SUCCESS);
        }

        public void OnOppoPayFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_PAY_FAILED);
        }

        public void OnOppoPayCancel(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_PAY_CANCEL);
        }    

        public void OnOppoExitGame(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_EXIT_GAME);
        }

        #endregion
        #region CoolpadSDK

        /// <summary>
        /// The SDK token is exchanged for openid, access_token, refresh_token and expires_in.
        /// Success requires both openid and access_token in the reply.
        /// </summary>
        public void OnCoolpadLoginSuccess(string token)
        {
            GameUrlConfig urlConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.GAME_URL_CONFIG_DATA, GameUrlConfig.getConfigKey()) as GameUrlConfig;

            Dictionary<string, string> p = new Dictionary<string, string>();
            p.Add("token", token);
            p.Add("a", "auth");

           
            try
            {
                HttpWebResponse response = HttpWebResponseUtility.CreatePostHttpResponse(urlConfig.sLoginUrl, p, 10000, String.Empty, Encoding.UTF8, null);

                StreamReader postResult = new StreamReader(response.GetResponseStream());
                string result = postResult.ReadToEnd();
                response.Close();
                Debug.Log("httpresult length: " + result.Length);

                JsonData jResult = JsonMapper.ToObject(result);
                // refresh_token and expires_in are read without a key check and must be strings;
                // if either is missing or of another JSON type, the exception lands in the catch
                // and the login is reported failed.
                if (jResult.Keys.Contains("openid") &&
                    jResult.Keys.Contains("access_token"))
                {
                    //登录成功
                    string sOldId = GameCommonInfo.USER_ID;
                    GameCommonInfo.TOKEN2 = (string)jResult["refresh_token"];
                    GameCommonInfo.EXPIRES = (string)jResult["expires_in"];

                    FtSdkLoginVo vo = new FtSdkLoginVo();
                    vo.pid = (string)jResult["openid"]; //区分账号，获得唯一openid，CP侧需在游戏中使用openid代替imei作为用户唯一身份标识，保证SDK调用正常
                    vo.username = vo.pid;
                    vo.token = (string)jResult["access_token"]; //使用AccessToken进行授权验证

                    //Pid为平台唯一ID
                    GameCommonInfo.USER_ID = vo.pid;
                    GameCommonInfo.ACCOUNT_ID = vo.pid;
                    GameCommonInfo.TOKEN = vo.token;
                    // Same login/relogin split as OnSdk1LoginSuccess, run after USER_ID,
                    // ACCOUNT_ID and TOKEN take the new openid and access token.
                    if (GameCommonInfo.bGameSDKLoginIn)
                    {
                        if (sOldId.Equals(GameCommonInfo.USER_ID))
                        {
                            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COMMON_SDK_RELOGIN_BACK_SUCCESS, vo);
                        }
                        else
                        {
                            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COMMON_SDK_RELOGIN_SUCCESS, vo);
                        }
                    }
                    else
                    {
                        ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_SUCCESS, vo);
                    }

                    return;
                }
            }
            catch(Exception e)
            {
            }

            // Reached when the reply lacks openid or access_token, or when anything in the try
            // threw.
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED);
        }

        public void OnCoolpadLoginFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED);
        }

        public void OnCoolpadLoginCancel(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED);
        }

        public void OnCoolpadPaySuccess(string info)
        {
            TimerMono.SendNotiyByNextFrame(ApplicationNotificationCenter.SDK_COMMON_PAY_SUCCESS);
        }

        public void OnCoolpadPayFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_PAY_FAILED);
        }

        public void OnCoolpadPayCancel(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_PAY_CANCEL);
        }

        #endregion
        #region 国盘
        /// <summary>
        /// info is ignored: the id and account name come from SdkHelperGuopan, so that helper must
        /// already hold the logged-in user. The pid goes into USER_ID and ACCOUNT_ID, while the
        /// separate account name goes only into vo.username.
        /// </summary>
        public void OnGuoPanLoginSuccess(string info)
        {
            string sOldId = GameCommonInfo.USER_ID;
            FtSdkLoginVo vo = new FtSdkLoginVo();
            vo.pid = SdkHelperGuopan.instance.getUin();
            vo.username = SdkHelperGuopan.instance.getAccount();
            //Pid为平台唯一ID
            GameCommonInfo.USER_ID = vo.pid;
            GameCommonInfo.ACCOUNT_ID = vo.pid;
            if (GameCommonInfo.bGameSDKLoginIn)
            {
                if (sOldId.Equals(GameCommonInfo.USER_ID))
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COMMON_SDK_RELOGIN_BACK_SUCCESS, vo);
                }
                else
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COMMON_SDK_RELOGIN_SUCCESS, vo);
                }
            }
            else
            {
                ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_SUCCESS, vo);
            }
        }

        public void OnGuoPanLoginFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED, info);
        }


        public void OnGuoPanPaySuccess(string info)
        {
            TimerMono.SendNotiyByNextFrame(ApplicationNotificationCenter.SDK_COMMON_PAY_SUCCESS);
        }
        public void OnGuoPanPayCancel(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_PAY_CANCEL);
        }

        public void OnGuoPanPayFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_PAY_FAILED);
        }
        public void OnGuoPanExitGame(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_EXIT_GAME);
        }
        #endregion
        /// <summary>
        /// 防沉迷查询结果
        /// </summary>
        /// <param name="state"></param>
        public void OnCommonSdkAntiAddictionQueryResult(string state)
        {
            // TryParse writes straight into GameCommonInfo.AntiAddictionState, which must
            // therefore be a field. Input that does not parse sets it to 0, and the change is
            // announced anyway. Example: "2" gives 2, "abc" gives 0.
            Int32.TryParse(state, out GameCommonInfo.AntiAddictionState);
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.ANTI_ADDICTION_STATE_CHANGE, GameCommonInfo.AntiAddictionState);
        }

        public void OnCommonSdkExitGame(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_EXIT_GAME);
        }

        public void OnCommonSdkExitCancel(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_EXIT_GAME_CANCEL);
        }

        //成功
        public void OnCommonSdkPaySuccess(string info)
        {
            TimerMono.SendNotiyByNextFrame(ApplicationNotificationCenter.SDK_COMMON_PAY_SUCCESS);
        }

        //失败
        public void OnCommonSdkPayFailed(string info)
        {
            // Unlike the per-SDK pay failure handlers, this one passes info along as the
            // notification body; OnTwAPayFailed and OnTwIosPayFailed reuse it.
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_PAY_FAILED, info);
        }

        /// <summary>
        /// Takes no parameter; the log text differs from the method name.
        /// </summary>
        public void OnCommonSdkInitComplete()
        {
            Debug.Log("OnSdkInitComplete");
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COMMON_SDK_INIT_SUCCESS);
        }

        #region 台湾移动手机
        /// <summary>
        /// info must be JSON with string account, name and token. There is no server check and no
        /// relogin split: success is announced directly.
        /// </summary>
        private void OnTwALoginSuccess(string info ) {
            JsonData jd = JsonMapper.ToObject( info );
            FtSdkLoginVo vo = new FtSdkLoginVo( );
            vo.pid = (string)jd["account"];
            // Unlike most handlers here, username comes from a separate field, so it can differ
            // from pid.
            vo.username = (string)jd["name"];
            vo.token = (string)jd["token"];
            //Pid为平台唯一ID
            GameCommonInfo.USER_ID = vo.pid;
            GameCommonInfo.ACCOUNT_ID = vo.pid;
            GameCommonInfo.TOKEN = vo.token;
            ApplicationFacade.instance.SendNotification( ApplicationNotificationCenter.COMMON_SDK_LOGIN_SUCCESS , vo );
        }
        private void OnTwALoginFailed(string info) {
            ApplicationFacade.instance.SendNotification( ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED , info );
        }
        private void OnTwALogout(string info) {
            ApplicationFacade.instance.SendNotification( ApplicationNotificationCenter.COMMON_SDK_LOGIN_OUT );
        }
        private void OnTwAPaySuccess(string info)
        {
            // Delegates so that this SDK's pay success takes the same next-frame path as
            // OnCommonSdkPaySuccess.
            OnCommonSdkPaySuccess(info);
        }
        private void OnTwAPayFailed(string info) {
            OnCommonSdkPayFailed(info);
        }
        private void OnTwAPayCancel(string info) {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.SDK_COMMON_PAY_CANCEL);
        }

        #endregion
        #region 台湾移动苹果
        /// <summary>
        /// 台湾移动iOS登录成功
        /// </summary>
        /// <param name="info"></param>
        public void OnTwIosLoginSuccess(string info) {
            // info must be JSON with string tp_user_id, tp_login_sign and tp_whiteListFlag. The
            // user id doubles as the username and tp_login_sign becomes the token, with no server
            // check.
            JsonData jd = JsonMapper.ToObject( info );
            FtSdkLoginVo vo = new FtSdkLoginVo( );
            vo.pid = (string)jd["tp_user_id"];
            vo.username = vo.pid;
            vo.token = (string)jd["tp_login_sign"];
            string whiteListFlag = (string)jd["tp_whiteListFlag"];
            //Pid为平台唯一ID
            GameCommonInfo.USER_ID = vo.pid;
            GameCommonInfo.ACCOUNT_ID = vo.pid;
            GameCommonInfo.TOKEN = vo.token;
            ApplicationFacade.instance.SendNotification( ApplicationNotificationCenter.COMMON_SDK_LOGIN_SUCCESS , vo );
        }

        /// <summary>
        /// 台湾移动iOS登出
        /// </summary>
        /// <param name="info"></param>
        public void OnTwIosLogout(string info ) {
            ApplicationFacade.instance.SendNotification( ApplicationNotificationCenter.COMMON_SDK_LOGIN_OUT );
        }

        /// <summary>
        /// 台湾移动iOS支付成功
        /// </summary>
        /// <param name="info"></param>
        public void OnTwIosPaySuccess(string info)
        {
            // Delegates to the common handler; the common failure handler is likewise reused
            // below, so info reaches listeners as the body.
            OnCommonSdkPaySuccess(info);
        }

        /// <summary>
        /// 台湾移动iOS支付失败
        /// </summary>
        /// <param name="info"></param>
        public void OnTwIosPayFailed(string info) {
            OnCommonSdkPayFailed(info);
        }
     

        #endregion

        #region 融云相关
        /// <summary>
        /// 融云连接成功
        /// </summary>
        /// <param name="user"></param>
        private void onRYConnectedSuccess(string user)
        {
            // The connection is announced first, and then gang info is synced and the chat room
            // for the current SERVER_ID is joined, so SERVER_ID must be set before the connection
            // succeeds.
            ApplicationFacade.instance.SendNotification(CommonGameNotes.RONG_CONNECTED_SUCCESS);
            RongyunFactory.rongyunHelper.SyncGangInfo();
            RongyunFactory.rongyunHelper.JoinChatRoom(GameCommonInfo.SERVER_ID);
        }

        /// <summary>
        /// 融云连接失败
        /// </summary>
        /// <param name="error"></param>
        private void onRYConnectedFailed(string error)
        {
            ApplicationFacade.instance.SendNotification(CommonGameNotes.RONG_CONNECTED_FAILED);
        }

        /// <summary>
        /// 收到语音
        /// </summary>
        /// <param name="info"></param>
        private void OnRYReceiveVoiceMessage(string info)
        {
            // info must be JSON with string content, src and target, and integer type and
            // duration; a wrong type makes the cast throw out of the handler.
            JsonData jd = JsonMapper.ToObject(info);
            string content = (string)jd["content"];
            string src = (string)jd["src"];
            int type = (int)jd["type"];
            string target = (string)jd["target"];
            int nDuration = (int)jd["duration"];

            RongyunMessage message = new RongyunMessage();
            message.nSender = RongyunHelperBase.GetPlayerId(src);
            message.nTarget = RongyunHelperBase.GetPlayerId(target);
            message.nType = type;
            message.content = content;
            message.nDuration = nDuration;
            Debug.Log(string.Format("voice message {0} {1} {2} {3}", message.nType, message.nSender, message.nTarget, message.content));
            // Only sender and type are checked here, so a voice message whose target resolves to 0
            // is still forwarded, whereas text messages also need a positive target.
            if (message.nSender > 0 && message.nType > 0)
            {
                Debug.Log(string.Format("voice message noti  {0} {1} {2} {3}", message.nType, message.nSender, message.nTarget, message.content));
                //接受方角色id也可以解出来
                ApplicationFacade.instance.SendNotification(CommonGameNotes.RONG_RECEIVE_VOICE, message);
            }
        }

        /// <summary>
        /// 收到文字消息
        /// </summary>
        /// <param name="info"></param>
        private void OnRYReceiveTextMessage(string info)
        {
            // Same JSON shape as the voice handler, without duration; content is set on the
            // message only when it passes the check below.
            JsonData jd = JsonMapper.ToObject(info);
            string content = (string)jd["content"];
            string src = (string)jd["src"];
            int type = (int)jd["type"];
            string target = (string)jd["target"];
            RongyunMessage message = new RongyunMessage();
            message.nSender = RongyunHelperBase.GetPlayerId(src);
            message.nTarget = RongyunHelperBase.GetPlayerId(target);
            message.nType = type;
            // Any sender, target or type that is 0 or below drops the message silently.
            if (message.nSender > 0 && message.nTarget > 0 && message.nType > 0)
            {
                message.content = content;
                ApplicationFacade.instance.SendNotification(CommonGameNotes.RONG_RECEIVE_TEXT, message);
            }
        }

        /// <summary>
        /// 发送消息失败
        /// </summary>
        /// <param name="info"></param>
        private void onRYSendMessageFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(CommonGameNotes.RONG_SEND_FAILED);
        }

        /// <summary>
        /// 发送消息成功
        /// </summary>
        /// <param name="info"></param>
        private void onRYSendMessageSuccess(string info)
        {
            ApplicationFacade.instance.SendNotification(CommonGameNotes.RONG_SEND_SUCCESS);
        }

        /// <summary>
        /// 加入聊天室成功
        /// </summary>
        /// <param name="info"></param>
        private void OnRYJoinChatRoomSuccess(string info)
        {
            ApplicationFacade.instance.SendNotification(CommonGameNotes.RONG_JOIN_CHATROOM_SUCCESS);
        }

        /// <summary>
        /// 加入聊天室失败
        /// </summary>
        /// <param name="info"></param>
        private void OnRYJoinChatRoomFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(CommonGameNotes.RONG_JOIN_CHATROOM_FAILED);
        }

        /// <summary>
        ///  建立组队会话失败
        /// </summary>
        /// <param name="info"></param>
        private void OnRYCreateDiscussionFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(CommonGameNotes.RONG_CREATE_TEAM_FAILED);
        }

        /// <summary>
        /// 建立组队会话成功
        /// </summary>
        /// <param name="info"></param>
        private void OnRYCreateDiscussionSuccess(string info)
        {
            Debug.LogWarning("OnRYCreateDiscussionSuccess:" + info);
            // The raw info string is forwarded as the body and also stored, so the stored session
            // value is exactly what the SDK sent.
            ApplicationFacade.instance.SendNotification(CommonGameNotes.RONG_CREATE_TEAM_SUCCESS, info);

            //如果是队伍语音session，缓存到状态中心，用于退队时候退出
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.TEAM_VOICE_SESSION, info);
        }


        private void OnRYAddToDiscussionFailed(string info)
        {
            // info is a comma-separated list of player ids that could not be added. Entries that
            // do not parse are skipped. Example: "12,abc,34" gives [12, 34], and an empty string
            // still sends an empty list.
            List<int> failedList = new List<int>();
            string[] split = info.Split(',');
            int id = 0;
            for (int i = 0, length = split.Length; i < length; ++i)
            {
                if (Int32.TryParse(split[i], out id))
                {
                    failedList.Add(id);
                }
            }
            ApplicationFacade.instance.SendNotification(CommonGameNotes.RONG_ADDTO_TEAM_FAILED,failedList);
        }

        private void OnRYAddToDiscussionSuccess(string info)
        {
            ApplicationFacade.instance.SendNotification(CommonGameNotes.RONG_ADDTO_TEAM_SUCCESS);
        }

        private void OnRYQuitDiscussionFailed(string info)
        {
            ApplicationFacade.instance.SendNotification(CommonGameNotes.RONG_QUIT_TEAM_FAILED);
        }

        private void OnRYQuitDiscussionSuccess(string info)
        {
            ApplicationFacade.instance.SendNotification(CommonGameNotes.RONG_QUIT_TEAM_SUCCESS);
        }

        /// <summary>
        /// Forwards the url of the voice clip that finished playing as the notification body.
        /// </summary>
        private void OnRYPlayVoiceEnd(string url)
        {
            ApplicationFacade.instance.SendNotification(CommonGameNotes.RONG_PLAY_VOICE_END, url);
        }

        /// <summary>
        /// Although placed with the chat callbacks, this raises an ApplicationNotificationCenter
        /// notification rather than a CommonGameNotes one, and ignores info.
        /// </summary>
        private void OnNoRecordPermission(string info)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.NO_RECORD_PERMISSION);
        }
        #endregion
    }
}
