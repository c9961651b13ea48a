using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>From the start to the city: the login screen, create role, the first guide, the main windows.</summary>
    [Collection("loggedin")]
    public class LoginTests
    {
        private readonly LoggedInGame m_game;

        public LoginTests(LoggedInGame game)
        {
            m_game = game;
        }

        [Fact]
        public void A_typed_name_logs_in_creates_the_role_and_enters_the_city_with_its_main_windows()
        {
            Assert.Empty(EngineHost.Exceptions);
            Assert.Equal(m_game.Account, GameCommonInfo.ACCOUNT_ID);

            // The role the client holds is the one the create request named.
            RoleData role = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            Assert.Equal(LoggedInGame.RoleName, role.getName());
            Assert.Equal(LoggedInGame.Career, role.getCareer());
            Assert.Equal(1, role.getLevel());
            Assert.Equal(1001, ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene());
            // The server gave it its career's start weapon (const row 2) at its char login.
            Assert.Equal(20001, AppCC.instance.itemController.getWeaponInfo(GameCommonInfo.MY_UID.ToString()).weaponid);

            // A new level-1 role gets the first guide before the city's windows.
            Assert.True(m_game.FirstGuideShown);
            foreach (string window in LoggedInGame.MainWindows)
                Assert.True(LoggedInGame.IsWindowShown(window), window);
            Assert.False(LoggedInGame.Shown(LoggedInGame.Login + "btnLogin"));
        }

        [Fact]
        public void A_returning_player_logs_in_again_through_the_role_screen_to_the_city_and_the_campus_the_server_tells()
        {
            // The settings' change of account leads back to the login screen; the same account has its role now.
            LoggedInGame.Input("click UIRoot/Camera/bottomLeft/OfficialMainPF(Clone)/btnLeftContainer/set");
            LoggedInGame.Until("the settings", () => LoggedInGame.IsWindowShown("SYS_SET_MEDIATOR"));
            LoggedInGame.Input("click UIRoot/Camera/center/SysSetPF(Clone)/btnChangeAcount");
            LoggedInGame.Until("the login button", () => LoggedInGame.Shown(LoggedInGame.Login + "btnLogin"));
            LoggedInGame.Input("type " + LoggedInGame.Login + "nameInputTxt " + m_game.Account);
            LoggedInGame.Input("click " + LoggedInGame.Login + "btnLogin");

            // Login2PF's black fade (tween queue 4) ends in the role screen, which lists the role.
            LoggedInGame.Until("the role screen", () => LoggedInGame.Shown(LoggedInGame.CreateRole + "select/login"));
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<RoleSelectItemView>(), item => item.text == LoggedInGame.RoleName);
            LoggedInGame.Input("click " + LoggedInGame.CreateRole + "select/login");
            // The first guide comes again (the server stand-in keeps no guide's progress); its talk is tapped through.
            LoggedInGame.Until("the first guide's talk", () => LoggedInGame.Shown(LoggedInGame.GuideTalk));
            LoggedInGame.Until("the main windows", () =>
            {
                if (LoggedInGame.Shown(LoggedInGame.GuideTalk))
                    LoggedInGame.Input("click " + LoggedInGame.GuideTalk);
                return !LoggedInGame.Shown(LoggedInGame.GuideTalk) && System.Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown);
            });
            Assert.Equal(LoggedInGame.RoleName, ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getName());
            Assert.Equal(1001, ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene());

            // The change of account dropped the campus the client held; the main bar asked the server for it again
            // (GET_CAMPUS_INFO_DO), and the academy route enters the grade it told, whose gate offers the game it gave.
            CampusTests.EnterCampus();
            CampusTests.WalkUpToTheGate();
            AreaSteps.BackToCity();
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void A_Djoy_login_whose_login_address_fails_is_reported_as_a_failed_login()
        {
            // The stand-in answers the login address 404.
            DjoyLoginIsReportedFailed();
        }

        [Fact]
        public void A_Djoy_login_whose_reply_is_not_the_success_code_is_reported_as_a_failed_login()
        {
            string served = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cyvidor-djoy-" + System.Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(served);
            System.IO.File.WriteAllText(System.IO.Path.Combine(served, "login.php"), "{\"msg_code\":4001}");
            GameServer.Server.Files = served;
            try
            {
                DjoyLoginIsReportedFailed();
            }
            finally
            {
                GameServer.Server.Files = null;
                System.IO.Directory.Delete(served, true);
            }
        }

        private static void DjoyLoginIsReportedFailed()
        {
            // The login window's answer (a reset of the logged-in game) is kept out; the ids the callback sets are restored.
            IMediator login = ApplicationFacade.getInstance().RetrieveMediator(WindowMediatorNameDefine.NEW_LOGIN_MEDIATOR);
            string account = GameCommonInfo.ACCOUNT_ID, user = GameCommonInfo.USER_ID, token = GameCommonInfo.TOKEN;
            PureMVC.Core.View.Instance.RemoveObserver(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED, login);
            try
            {
                using (Heard heard = new Heard(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED))
                {
                    TraditionalProxy.instance.SendMessage("OnDjoyLoginSuccess", "{\"memberId\":\"m1\",\"token\":\"t1\"}");
                    Assert.Empty(EngineHost.Exceptions);
                    Assert.True(heard.Bodies.ContainsKey(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED));
                }
            }
            finally
            {
                PureMVC.Core.View.Instance.RegisterObserver(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED, new Observer("HandleNotification", login));
                GameCommonInfo.ACCOUNT_ID = account;
                GameCommonInfo.USER_ID = user;
                GameCommonInfo.TOKEN = token;
            }
        }

        [Fact]
        public void A_login_click_with_an_empty_name_shows_the_prompt_and_connects_nothing()
        {
            Assert.Equal(string.Format("[f5d096]{0}[-]", LanguageConfig.instance.getCommonString(1852)), m_game.EmptyNamePrompt);
            Assert.True(m_game.EmptyNameLoginEnabled);
        }
    }
}
