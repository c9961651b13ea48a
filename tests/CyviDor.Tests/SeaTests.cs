using System;
using com.bridano.v2.character;
using com.bridano.v2.item;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The boat's trade waters (ship scene 500001): the sea window with the day's runs, the ship select and a
    /// run started through the server.</summary>
    [Collection("loggedin")]
    public class SeaTests : IDisposable
    {
        private const string Sea = "ShipSeaPF(Clone)/";
        private const string Start = "ShipSelectPF(Clone)/startWrapper/";

        public SeaTests(LoggedInGame game)
        {
            AreaSteps.BackToCity();
            // The boats the server tells of at login: the sloop (boat 1), sailing.
            MessageGetTransportInfoNoti boats = new MessageGetTransportInfoNoti();
            boats.infos.Add(new ClientTransportInfo { transport_id = 1, status = kTransportStatus.kTransportStatus_Active, exp = 0 });
            AreaSteps.Push(boats, 5514);
        }

        public void Dispose()
        {
            Runs(0);
            GameFunction.hideMediator(WindowMediatorNameDefine.SHIP_SELECT_MEDIATOR);
            AreaSteps.BackToCity();
        }

        /// <summary>The trade runs the server counts as done today.</summary>
        private static void Runs(int done)
        {
            MessageDayLimitiNoti limits = new MessageDayLimitiNoti();
            limits.vars.Add(new AttrKeyValue { key = (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_TravelCount, value = done });
            AreaSteps.Push(limits, 4627);
        }

        /// <summary>What the boat window's sail button sends (ENTER_SHIP_SCENE): to the trade waters and their window.</summary>
        private static void Sail()
        {
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENTER_SHIP_SCENE);
            AreaSteps.UntilIn(GameCommonInfo.SHIP_SCENE);
            Play.Shown(WindowMediatorNameDefine.SHIP_SEA_MEDIATOR);
        }

        [Fact]
        public void The_trade_waters_ship_button_opens_the_ship_select_whose_start_sends_a_run_to_the_server()
        {
            Sail();
            Assert.Equal("2/2", Play.Get<UILabelWrapper>(Sea + "shipCountTxt/content").text);
            Assert.Equal("0/3", Play.Get<UILabelWrapper>(Sea + "robCountTxt/content").text);

            Play.Click(Sea + "btnShip");
            Play.Shown(WindowMediatorNameDefine.SHIP_SELECT_MEDIATOR);
            Assert.Equal("Sloop", Play.Get<UILabelWrapper>(Start + "shipIconHook/labelTxt").text);
            Assert.Equal("2", Play.Get<UILabelWrapper>(Start + "countTxt/label").text);
            Assert.Equal("Cargo +0%", Play.Get<UILabelWrapper>(Start + "talantList/1/content").text);

            // START_CARGO_DO goes out and the window closes; the server confirms and counts the run.
            using (Play.Heard heard = new Play.Heard("START_CARGO_END"))
            {
                Play.Click(Start + "btnStart");
                Play.RunUntil(() => heard.Has("START_CARGO_END"));
            }
            Assert.False(Play.Visible(WindowMediatorNameDefine.SHIP_SELECT_MEDIATOR));
            Runs(1);
            Assert.Equal("1/2", Play.Get<UILabelWrapper>(Sea + "shipCountTxt/content").text);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void With_no_runs_left_the_ship_button_is_gone()
        {
            Runs(2);
            Sail();
            Assert.Equal("0/2", Play.Get<UILabelWrapper>(Sea + "shipCountTxt/content").text);
            Assert.Null(Play.Find(Sea + "btnShip"));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
