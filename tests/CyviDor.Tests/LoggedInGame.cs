using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("CyviDor.Tests.CollectionOrder", "CyviDor.Tests")]

namespace CyviDor.Tests
{
    /// <summary>
    /// The one logged-in game the tests after login share (collection "loggedin"): the Player's start on a fresh engine
    /// (with the server stand-in), then what a user does, raised as the start's input lines: a login click with the
    /// name field cleared, the new account's name and a login click, career 2 and a role name on the create-role
    /// screen, taps through the first guide's talk, until the city's main windows show. Each step waits only until the
    /// game shows what the next one needs.
    /// </summary>
    public sealed class LoggedInGame : IDisposable
    {
        public const string Login = "UIRoot/Camera/center/Login2PF(Clone)/";
        public const string CreateRole = "UIRoot/Camera/center/CreateRolePF(Clone)/";
        public const string GuideTalk = "UIRoot/Camera/center/GuideTalkPF(Clone)";
        public const string Prompt = "UIRoot/Camera/staticLayer/Prompt/PromptPF(Clone)/clickable";
        public const string RoleName = "Alice";
        public const int Career = 2;
        public static readonly string[] MainWindows = { "OFFICIAL_MAIN_NAVIGATION_MEDIATOR", "TOP_MEDIATOR", "ROLE_HEAD_MEDIATOR", "MAP_MEDIATOR", "CONTROL_PANEL_MEDIATOR" };

        /// <summary>A new account each run: the server stand-in keeps the roles of earlier ones for the whole process.</summary>
        public readonly string Account = "tester" + Guid.NewGuid().ToString("N").Substring(0, 8);
        public readonly string Persistent = Path.Combine(Path.GetTempPath(), "cyvidor-login-" + Guid.NewGuid().ToString("N"));

        /// <summary>What the login click with an empty name left: the prompt's text, and whether the login button stayed
        /// enabled (a connection attempt disables it).</summary>
        public readonly string EmptyNamePrompt;
        public readonly bool EmptyNameLoginEnabled;
        public readonly bool FirstGuideShown;

        public LoggedInGame() : this(new string[0])
        {
        }

        /// <summary>The same with GameIndex's fields given as the start's arguments (UpdateTests: the updater on).</summary>
        internal LoggedInGame(params string[] settings)
        {
            string root = global::Player.Program.FindRoot(AppContext.BaseDirectory);
            global::Player.Program.Start(Path.Combine(root, "Assets"), Persistent, settings);

            Until("the login button", () => Shown(Login + "btnLogin"));
            UIInput name = GameObject.Find(Login + "nameInputTxt").GetComponent<UIInput>();
            name.value = string.Empty;
            Input("click " + Login + "btnLogin");
            Until("the empty-name prompt", () => Shown(Prompt));
            EmptyNamePrompt = GameObject.Find(Prompt + "/container/content").GetComponent<UILabelWrapper>().text;
            EmptyNameLoginEnabled = GameObject.Find(Login + "btnLogin").GetComponent<UIImageButtonWrapper>().isEnabled;
            Input("click " + Prompt + "/clickableMask");

            Input("type " + Login + "nameInputTxt " + Account);
            Input("click " + Login + "btnLogin");
            Until("the create-role screen", () => Shown(CreateRole + "careers/" + Career));
            Input("click " + CreateRole + "careers/" + Career);
            Until("the create button", () => Shown(CreateRole + "create/createTry"));
            Input("click " + CreateRole + "create/createTry");
            Until("the role name field", () => Shown(CreateRole + "confirm/nameInput"));
            Input("type " + CreateRole + "confirm/nameInput " + RoleName);
            Input("click " + CreateRole + "confirm/ok");

            Until("the first guide's talk", () => Shown(GuideTalk));
            FirstGuideShown = true;
            Until("the end of the talk", () =>
            {
                if (Shown(GuideTalk))
                    Input("click " + GuideTalk);
                return !Shown(GuideTalk);
            });
            Until("the main windows", () => Array.TrueForAll(MainWindows, IsWindowShown));
        }

        public static bool Shown(string path)
        {
            return GameObject.Find(path) != null;
        }

        public static bool IsWindowShown(string mediator)
        {
            BaseAbstractWindowApplicationViewMediator m = ApplicationFacade.getInstance().RetrieveMediator(mediator) as BaseAbstractWindowApplicationViewMediator;
            return m != null && m.isWindowCompleteShown();
        }

        /// <summary>One line of the start's input file ("click path" or "type path text"), raised once its object shows (a
        /// user touches only what is on the screen).</summary>
        public static void Input(string line)
        {
            string path = line.Split(' ')[1];
            Until(path, () => Shown(path));
            AreaSteps.RaiseNow(line);
            EngineHost.RunRealTime(0.3f);
        }

        /// <summary>Frames in real time until the condition holds (at most 60 s) or the game throws.</summary>
        public static void Until(string what, Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (EngineHost.Exceptions.Count > 0)
                    throw new InvalidOperationException("waiting for " + what + ": the game threw", EngineHost.Exceptions[0]);
                if (watch.Elapsed.TotalSeconds > 60)
                    throw new TimeoutException("waiting for " + what);
                EngineHost.RunRealTime(0.2f);
            }
        }

        /// <summary>The tests after it start their own game: the connection is closed (the stand-in keeps the role).</summary>
        public void Dispose()
        {
            ApplicationControllerCenter.getInstance().keepConnectionApplicationController().disconnectServer();
            EngineHost.RunFrames(1);
            Directory.Delete(Persistent, true);
        }
    }

    [CollectionDefinition("loggedin")]
    public sealed class LoggedInCollection : ICollectionFixture<LoggedInGame> { }

    /// <summary>The logged-in game's collection first, then the others in name order (xunit's own order is random): the
    /// game is started once for it, as the Player starts it; a game started again in the same process keeps the static
    /// state of the first (windows half loaded, the login screen's progress) and may not reach the login screen.</summary>
    public sealed class CollectionOrder : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            return collections.OrderBy(c => c.DisplayName != "loggedin").ThenBy(c => c.DisplayName, StringComparer.Ordinal);
        }
    }
}
