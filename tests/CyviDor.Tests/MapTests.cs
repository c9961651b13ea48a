using System;
using com.bridano.v2.gang;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The small and world maps, the routes of the world map's buttons, the scene changes and the luck run.</summary>
    [Collection("loggedin")]
    public class MapTests : IDisposable
    {
        private const string SmallMap = "UIRoot/Camera/topRight/StSmallMapPF(Clone)/";
        private const string WorldMap = "UIRoot/Camera/center/StMapPF(Clone)/";
        private const string Fly = "UIRoot/Camera/center/FlyPF(Clone)/flyWrapper/";

        public MapTests(LoggedInGame game)
        {
            AreaSteps.BackToCity();
        }

        public void Dispose()
        {
            AreaSteps.BackToCity();
        }

        private static void OpenWorldMap()
        {
            LoggedInGame.Input("click " + SmallMap + "btnMap");
            LoggedInGame.Until("the world map", () => LoggedInGame.IsWindowShown("NEW_MAP_MEDIATOR"));
        }

        [Fact]
        public void The_small_maps_button_opens_and_closes_the_world_map_of_the_scene_with_a_button_a_route()
        {
            OpenWorldMap();
            Assert.Equal("Harbour Town", AreaSteps.Text(WorldMap + "codinateTxt/label"));
            Assert.Equal(new[] { "Campus", "Luck Run", "Harbour Sea", "Harbour Academy", "Harbour Master" },
                Array.ConvertAll(new[] { 0, 1, 2, 3, 4 }, i => AreaSteps.Text(WorldMap + "uiNpcContainer/" + i + "/imageLabel")));
            Assert.False(LoggedInGame.Shown(WorldMap + "uiNpcContainer/5"));

            LoggedInGame.Input("click " + SmallMap + "btnMap");
            LoggedInGame.Until("the world map closed", () => !LoggedInGame.Shown(WorldMap + "codinateTxt"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void A_scene_route_enters_the_sea_through_the_server_and_the_seas_map_leads_back()
        {
            OpenWorldMap();
            LoggedInGame.Input("click " + WorldMap + "uiNpcContainer/2");
            AreaSteps.UntilIn(1101);
            Assert.NotNull(Camera.main.GetComponent<SeaCamrea>());
            LoggedInGame.Until("the sea's music", () => ApplicationControllerCenter.getInstance().audioApplicationController().isCurrentBGM(1101, 0, 0, 0));

            OpenWorldMap();
            Assert.Equal("Harbour Sea", AreaSteps.Text(WorldMap + "codinateTxt/label"));
            LoggedInGame.Input("click " + WorldMap + "uiNpcContainer/0");
            AreaSteps.UntilIn(AreaSteps.City);
            Assert.NotNull(Camera.main.GetComponent<HostCityCamera>());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void The_luck_run_route_opens_its_window_which_shows_the_cards_and_rewards_the_server_sends()
        {
            OpenWorldMap();
            LoggedInGame.Input("click " + WorldMap + "uiNpcContainer/1");
            LoggedInGame.Until("the luck run", () => LoggedInGame.IsWindowShown("FLY_MEDIATOR"));

            // The window asked for the run (GET_FLY_INFO_DO); a server answers with the cards drawn: two of three lucky.
            MessageZhuanYunInfoNoti info = new MessageZhuanYunInfoNoti { flee_count = 0, set_over = false };
            info.zy_infos.AddRange(new[] { 1, 0, 1 });
            AreaSteps.Push(info, 17465);

            FlyMediator fly = (FlyMediator)ApplicationFacade.getInstance().RetrieveMediator("FLY_MEDIATOR");
            FlyWrapper wrapper = fly.getView().m_flyWrapper;
            Assert.Equal(new[] { "f1", "f0", "f1" }, wrapper.m_cardList.ConvertAll(c => c.m_SP.spriteName).ToArray());
            Assert.Equal("Gold +200", wrapper.m_attr30Txt.m_label.text);
            Assert.Equal("Gang gold +20", wrapper.m_attr33Txt.m_label.text);
            // Two lucky cards may be claimed; with no free retry left and no price for a paid one, claiming is all.
            Assert.True(wrapper.m_btnGain.visible);
            Assert.True(wrapper.m_btnCenterGain.visible);
            Assert.False(wrapper.m_btnGold.visible);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
