using System;
using com.bridano.v2.character;
using com.bridano.v2.item;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The boats and their trade waters (ship scene 500001): the boat window raising the sloop, the sea window with
    /// the day's runs, the ship select and a run started through the server.</summary>
    [Collection("loggedin")]
    public class SeaTests : IDisposable
    {
        private const string Sea = "ShipSeaPF(Clone)/";
        private const string Start = "ShipSelectPF(Clone)/startWrapper/";
        private const string Boat = "BoatPF(Clone)/buyWrapper/";

        public SeaTests(LoggedInGame game)
        {
            AreaSteps.BackToCity();
            // The boats the server tells of at login: the sloop (boat 601), sailing.
            MessageGetTransportInfoNoti boats = new MessageGetTransportInfoNoti();
            boats.infos.Add(new ClientTransportInfo { transport_id = 601, status = kTransportStatus.kTransportStatus_Active, exp = 0 });
            AreaSteps.Push(boats, 5514);
        }

        public void Dispose()
        {
            Runs(0);
            GameFunction.hideMediator(WindowMediatorNameDefine.BOAT_MEDIATOR);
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

        /// <summary>The main menu's boat button: the sloop's level panel, a raise paid in copper sent for it, and the exp the
        /// server then gives played into the panel.</summary>
        [Fact]
        public void The_boat_window_raises_the_sloop_with_copper_and_shows_the_exp_the_server_gave()
        {
            Play.Value(com.bridano.v2.enm.kValueType.enmValueType_Coin, 1000);
            Play.Click(Social.Main + "btnContainer/boat");
            Play.Shown(WindowMediatorNameDefine.BOAT_MEDIATOR);
            Assert.Equal("0", Play.Get<UILabelWrapper>(Boat + "PBExp/label").text);
            Assert.Equal("101", Play.Get<UILabelWrapper>(Boat + "PBExp/content").text);

            using (Play.Heard heard = new Play.Heard("FOSTER_TRANSPORT_DO"))
            {
                Play.Click(Boat + "btnLow");
                MessageRiseTransportReq raise = (MessageRiseTransportReq)heard.Body("FOSTER_TRANSPORT_DO");
                Assert.Equal(601, raise.transport_id);
                Assert.Equal(1, raise.rise_count);
                Assert.Equal(1, raise.rise_type);
            }
            MessageGetTransportInfoNoti boats = new MessageGetTransportInfoNoti();
            boats.infos.Add(new ClientTransportInfo { transport_id = 601, status = kTransportStatus.kTransportStatus_Active, exp = 30 });
            AreaSteps.Push(boats, 5514);
            MessageGetTransportInfoAddExpNoti gains = new MessageGetTransportInfoAddExpNoti();
            gains.infos.Add(30);
            AreaSteps.Push(gains, 5520);
            Play.RunUntil(() => Play.Get<UILabelWrapper>(Boat + "PBExp/label").text == "30", 5);
            Play.Hide(WindowMediatorNameDefine.BOAT_MEDIATOR);
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>Without the copper a raise costs, the raise sends nothing and opens where to get it.</summary>
        [Fact]
        public void Without_the_copper_the_raise_sends_nothing_and_opens_where_to_get_it()
        {
            Play.Value(com.bridano.v2.enm.kValueType.enmValueType_Coin, 0);
            Play.Click(Social.Main + "btnContainer/boat");
            Play.Shown(WindowMediatorNameDefine.BOAT_MEDIATOR);
            using (Play.Heard heard = new Play.Heard("FOSTER_TRANSPORT_DO"))
            {
                Play.Click(Boat + "btnLow");
                Play.Shown("ATTR_GET_MEDIATOR");
                Assert.False(heard.Has("FOSTER_TRANSPORT_DO"));
            }
            Play.Hide("ATTR_GET_MEDIATOR");
            Play.Hide(WindowMediatorNameDefine.BOAT_MEDIATOR);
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
