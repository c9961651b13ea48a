using System.IO;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    [Collection("game")]
    public class StartTests
    {
        private readonly GameStart m_game;

        public StartTests(GameStart game)
        {
            m_game = game;
        }

        [Fact]
        public void Start_goes_through_GameIndex_and_the_facade_to_LoadScene()
        {
            Assert.Empty(EngineHost.Exceptions);
            Assert.Equal("LoadScene", Application.loadedLevelName);

            // StartupCommand ran models, views and controllers.
            ApplicationFacade facade = ApplicationFacade.getInstance();
            Assert.True(facade.HasProxy(ProxyNameDefine.USER_INFO_PROXY));
            Assert.True(facade.HasMediator(WindowMediatorNameDefine.NEW_LOGIN_MEDIATOR));

            // GameIndex's fields and the game_url row reached GameCommonInfo.
            Assert.Equal(m_game.Persistent, GameCommonInfo.persistentDataPath);
            Assert.True(GameCommonInfo.bCanUseKeyboard);
            Assert.Equal(3, GameCommonInfo.PF_ID);
            Assert.Equal("http://127.0.0.1:8080/serverlist.xml", GameCommonInfo.SERVERLIST_URL);

            // The updater object was created and kept across the level load.
            Assert.NotNull(GameObject.Find("__updater"));

            // The LoadScene level's file: UIRootWrapper set up the UI root, TimerMono ticks the global timer every frame.
            Assert.Same(UIRootWrapper.instance.uiCamera, GameCommonInfo.mainUICamera);
            float time = GlobalTimer.time;
            EngineHost.RunFrames(1);
            Assert.Equal(time + EngineHost.FrameTime, GlobalTimer.time, 0.001f);
        }

        [Fact]
        public void First_enter_is_reported_until_the_marker_file_exists()
        {
            Assert.True(File.Exists(Path.Combine(m_game.Persistent, "koa.xml")));
            m_game.Run();
            Assert.False(GameCommonInfo.bGameFirstEnter);
        }
    }
}
