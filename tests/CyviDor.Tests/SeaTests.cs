using System;
using com.bridano.v2.character;
using com.bridano.v2.enm;
using com.bridano.v2.item;
using com.bridano.v2.social;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The drift bottles of the sea 1101 and their award window; the boats and their trade waters (ship
    /// scene 500001): the boat window raising the sloop and its trade button, the sea window with the day's runs, the ship select and a run
    /// started through the server; the landing on an island from the sea 1101.</summary>
    [Collection("loggedin")]
    public class SeaTests : IDisposable
    {
        private const string Sea = "ShipSeaPF(Clone)/";
        private const string Start = "ShipSelectPF(Clone)/startWrapper/";
        private const string Boat = "BoatPF(Clone)/buyWrapper/";
        private const string Award = "BottleAwardPF(Clone)/";
        private const string Rob = "ShipRobPF(Clone)/";
        private const int Bottle = 1102901, HarbourSea = 1101, Tern = 13;

        public SeaTests(LoggedInGame game)
        {
            AreaSteps.BackToCity();
            // The boats the server tells of at login: the sloop (boat 601), sailing.
            MessageGetTransportInfoNoti boats = new MessageGetTransportInfoNoti();
            boats.infos.Add(new ClientTransportInfo { transport_id = 601, status = kTransportStatus.kTransportStatus_Active, exp = 0 });
            Social.Push(boats, 5514);
        }

        public void Dispose()
        {
            AreaSteps.DayLimit(kDayLimitType.enmDayLimitType_TravelCount, 0);
            GameFunction.hideMediator(WindowMediatorNameDefine.BOAT_MEDIATOR);
            GameFunction.hideMediator(WindowMediatorNameDefine.SHIP_SELECT_MEDIATOR);
            AreaSteps.BackToCity();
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
            AreaSteps.DayLimit(kDayLimitType.enmDayLimitType_TravelCount, 1);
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
            Social.Push(boats, 5514);
            MessageGetTransportInfoAddExpNoti gains = new MessageGetTransportInfoAddExpNoti();
            gains.infos.Add(30);
            Social.Push(gains, 5520);
            Play.RunUntil(() => Play.Get<UILabelWrapper>(Boat + "PBExp/label").text == "30", 5);
            Play.Hide(WindowMediatorNameDefine.BOAT_MEDIATOR);
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>With the trade runs open (system 193), the boat window's trade button leaves the window's boat scene and
        /// takes the role to the trade waters through the server.</summary>
        [Fact]
        public void The_boat_windows_trade_button_takes_the_role_to_the_trade_waters()
        {
            Social.Push(new MessageSysOpenNoti { sysids = { 193 } }, 4620);
            Play.Click(Social.Main + "btnContainer/boat");
            Play.Shown(WindowMediatorNameDefine.BOAT_MEDIATOR);
            Play.Click(Boat + "btnPaoShang");
            AreaSteps.UntilIn(GameCommonInfo.SHIP_SCENE);
            Play.Shown(WindowMediatorNameDefine.SHIP_SEA_MEDIATOR);
            Assert.False(Play.Visible(WindowMediatorNameDefine.BOAT_MEDIATOR));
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
            AreaSteps.DayLimit(kDayLimitType.enmDayLimitType_TravelCount, 2);
            Sail();
            Assert.Equal("0/2", Play.Get<UILabelWrapper>(Sea + "shipCountTxt/content").text);
            Assert.Null(Play.Find(Sea + "btnShip"));
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>The sea 1101 on the role's boat: entering it asks the server for the day's drift bottles (GET_BOTTLE_DO), and
        /// the count it tells places that many of the sea's bottles.</summary>
        private static ISceneNPCObject SailToTheBottles()
        {
            using (Play.Heard heard = new Play.Heard("GET_BOTTLE_DO"))
            {
                ApplicationFacade.getInstance().SendNotification("REQ_SERVER_ENTER_SCENE_DO", HarbourSea);
                AreaSteps.UntilIn(HarbourSea);
                Play.RunUntil(() => heard.Has("GET_BOTTLE_DO"));
            }
            Social.Push(new MessageBottleInfoNoti { count = 1 }, 8217);
            return AppCC.instance.terrainApplicationController().getStaticNPC(Bottle);
        }

        /// <summary>Walking up to a spot (into its trigger area) offers its event; a tap on the offer runs it.</summary>
        internal static void Open(ISceneNPCObject spot, string offer)
        {
            MapTests.WalkUpTo(spot);
            Tap(offer);
        }

        /// <summary>The boat sailed with the stick toward a spot (a little aslant: the stick straight up reads as let go) until the
        /// spot offers its event (the boat may pass another spot's on its way, as the sea keeps where it left); the boat turns
        /// as it sails, so the stick follows the spot.</summary>
        private static void SailUpTo(ISceneNPCObject spot)
        {
            MapTests.StickToward(spot, () => MapTests.NpcEvent() == spot.getNPCID(), 0.05f);
        }

        /// <summary>The offer of the spot come up to (the bottle's: to open it, OPEN_BOTTLE_DO), read and tapped.</summary>
        internal static void Tap(string offer)
        {
            Play.Shown(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);
            Assert.Equal(offer, Play.Get<UIBackgroundLabelWrapper>("NPCEventPF(Clone)/eventLabel").getText());
            Play.Click("NPCEventPF(Clone)/eventMask");
        }

        /// <summary>A drift bottle in the sea, sailed up to: with the day's picks used up it stays shut; else the server tells what
        /// it holds, the award window shows it, and its pick claims it.</summary>
        [Fact]
        public void A_drift_bottle_in_the_sea_opens_to_its_award_window_whose_pick_claims_it_from_the_server()
        {
            RoleBoat(true);
            try
            {
                ISceneNPCObject bottle = SailToTheBottles();
                Assert.NotNull(bottle);
                AreaSteps.DayLimit(kDayLimitType.enmDayLimitType_BottlePickCount, 3);
                SailUpTo(bottle);
                Tap("Open the bottle");
                Assert.Contains("No bottles left to open today", Play.Prompt());
                Play.DismissPrompt();
                AreaSteps.DayLimit(kDayLimitType.enmDayLimitType_BottlePickCount, 0);

                // Sailed off the bottle and up to it again.
                MapTests.Walk(new Vector2(-0.1f, -1f), 30);
                SailUpTo(bottle);
                Tap("Open the bottle");
                MessageOpenBottleNoti found = new MessageOpenBottleNoti { bottleID = 5, bottle_type = 1, rolename = "Bob", charid = 77, level = 12, modelid = 2 };
                found.vitem.Add(new AttrKeyValue { key = 1101, value = 2 });
                Social.Push(found, 8220);
                Play.Shown(WindowMediatorNameDefine.BOTTLE_AWARD_MEDIATOR);
                Assert.Equal("A bottle from Bob", Play.Get<UILabelWrapper>(Award + "headTxt/label").text);
                Assert.Equal("Lv.12", Play.Get<UILabelWrapper>(Award + "headTxt/content").text);
                Assert.Equal("Wish Bottle", Play.Get<UILabelWrapper>(Award + "bottleTxt/label").text);
                Assert.Equal("3", Play.Get<UILabelWrapper>(Award + "leftCountTxt/content").text);
                Assert.Equal("2", Play.Get<UILabelWrapper>(Award + "awards/0/labelTxt").text);
                // The opened bottle leaves the sea.
                Assert.False(bottle.getVisualObject().activeSelf);

                using (Play.Heard heard = new Play.Heard("SURE_OPEN_BOTTLE_END"))
                {
                    Play.Click(Award + "btnPick");
                    Play.RunUntil(() => heard.Has("SURE_OPEN_BOTTLE_END"));
                }
                Play.RunUntil(() => !Play.Visible(WindowMediatorNameDefine.BOTTLE_AWARD_MEDIATOR));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                AreaSteps.BackToCity();
                RoleBoat(false);
            }
        }

        /// <summary>In the trade waters the server's cargo list (GET_CARGO_INFO_DO) sails another's sloop past; a tap on it
        /// (what the scene's click on its collider calls) shows its owner and the share of its cargo a rob takes. With robs
        /// left its rob button asks the server for the fight, whose start the server then sends; with none it sends nothing.
        /// The server's end of the fight shows its result, whose close takes the role back to the waters.</summary>
        [Fact]
        public void Another_ship_in_the_trade_waters_shows_what_a_rob_takes_and_its_rob_button_starts_the_fight_through_the_server()
        {
            Sail();
            MessageGetAllCargoInfoNoti cargo = new MessageGetAllCargoInfoNoti();
            cargo.cargo_infos.Add(new ClientCargoInfo { cargoid = 9, charid = GameCommonInfo.MY_UID + 5, charname = "Bob", charlevel = 12, power = 340,
                modelid = 2, transportid = 601, state = 1, lefttime = 600, cargo_type = 1 });
            Social.Push(cargo, 8225);
            SceneRobNPCObject ship = null;
            Play.RunUntil(() => (ship = Array.Find(UnityEngine.Object.FindObjectsOfType<SceneRobNPCObject>(), s => s.getId() == 9)) != null);
            PlayerWithTerrainMediator scene = (PlayerWithTerrainMediator)ApplicationFacade.getInstance().RetrieveMediator("PLAYER_WITH_MEDIATOR");

            scene.onClickStaticNPC(ship);
            Play.Frames(2);
            Assert.Equal("Bob", Play.Get<UILabelWrapper>(Rob + "cargoTxt/label").text);
            Assert.Equal("Lv.12", Play.Get<UILabelWrapper>(Rob + "cargoTxt/content").text);
            Assert.Equal("340", Play.Get<UILabelWrapper>(Rob + "powerTxt/label").text);
            Assert.Equal("+200", Play.Get<UILabelWrapper>(Rob + "rob33AwardTxt/label").text);
            Assert.Equal("+10", Play.Get<UILabelWrapper>(Rob + "rob34AwardTxt/label").text);
            Assert.Equal(AppCC.instance.myPlayerController.getRoleData().getGangID() <= 0, Play.Find(Rob + "noGangTxt") != null);

            AreaSteps.DayLimit(kDayLimitType.enmDayLimitType_ShipRobTravelCount, 3);
            using (Play.Heard heard = new Play.Heard("START_ROB_DO", "ENTER_SHIP_ROB_COPY"))
            {
                Play.Click(Rob + "btnRob");
                Assert.Equal(9, heard.Body("START_ROB_DO"));
                Assert.Contains("No robs left today", Play.Prompt());
                Play.DismissPrompt();
                AreaSteps.DayLimit(kDayLimitType.enmDayLimitType_ShipRobTravelCount, 0);

                scene.onClickStaticNPC(ship);
                Play.Frames(2);
                Play.Click(Rob + "btnRob");
                Assert.Null(Play.Find(Rob + "btnRob"));
                // The server matches the robber with the ship's owner and starts the fight.
                Social.Push(new com.bridano.v2.copy.MessageOfflinePKNoti { type = com.bridano.v2.copy.kOfflinePKType.kOfflinePKType_RobTravel },
                    com.bridano.v2.copy.MessageOfflinePKNoti.msgIdentifity);
                Play.RunUntil(() => heard.Has("ENTER_SHIP_ROB_COPY"));
            }
            // The rob fight runs in the waters' fight part; the server's end of it (copy 500001, a ship rob) opens the
            // result window, whose close ends the fight and goes back to the waters.
            Play.RunUntil(() => Battle.Controller.getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING && Play.Find("BattlePF(Clone)/toolsBar/ToolAttack") != null);
            Social.Push(new com.bridano.v2.copy.MessageCopyEndNoti { copyid = GameCommonInfo.SHIP_SCENE, sucess = 1 }, 4867);
            Play.Shown(WindowMediatorNameDefine.PVP_RESULT_MEDIATOR);
            Play.Click("PvPResultPF(Clone)/btnClose");
            Play.Shown(WindowMediatorNameDefine.SHIP_SEA_MEDIATOR);
            Assert.Equal(BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE, Battle.Controller.getBattleState());
            // The ship's run is over: the server's list drops it.
            cargo.cargo_infos[0].state = 3;
            Social.Push(cargo, 8225);
            Assert.Empty(EngineHost.Exceptions);
        }
    

        /// <summary>The role's boat: the avatars the server tells (4614) name a bag item whose avatar row is a boat (type 2).
        /// Without, the role has no boat again.</summary>
        private static void RoleBoat(bool on)
        {
            if (on)
                Items.Send(1, ("boat-601", 601, 1));
            MessageCharDetails details = new MessageCharDetails { charbase = new ClientCharBaseInfo { is_avatarsUpdate = true } };
            if (on)
                details.charbase.avatars.Add("boat-601");
            Social.Push(details, 4614);
            if (!on)
                Items.Send(1, ("boat-601", 601, 0));
        }

        /// <summary>The sea 1101 on the role's boat: the landing spot of island 13 (a newbie island, open with the sea landing)
        /// shows with the island as its landing id. Sailed up to, its event lands the role (LANDING_ISLAND_DO with the id and the
        /// spot's index), who then walks the island off the boat; landed, walked away from and up to again, the same spot offers
        /// the way back, whose event takes the role back onto the boat (LANDING_ISLAND_DO 0), which the stick then sails on.</summary>
        [Fact]
        public void A_landing_spot_in_the_sea_lands_the_role_from_its_boat_on_the_island_and_back()
        {
            RoleBoat(true);
            try
            {
                ApplicationFacade.getInstance().SendNotification("REQ_SERVER_ENTER_SCENE_DO", HarbourSea);
                AreaSteps.UntilIn(HarbourSea);
                IslandLandingNPCObject spot = AppCC.instance.terrainApplicationController().getLandingNPC(Tern, 0);
                Assert.True(spot.isVisible());
                IPlayer me = AppCC.instance.myPlayerController.getPlayer();
                Assert.False(me.isRoleStyle());

                using (Play.Heard heard = new Play.Heard("LANDING_ISLAND_DO", "LANDING_COMPLETE"))
                {
                    SailUpTo(spot);
                    Tap("Land on Tern Isle");
                    Assert.Equal(Tern * 1000, heard.Body("LANDING_ISLAND_DO"));
                    Assert.True(heard.Has("LANDING_COMPLETE"));
                }
                Assert.Equal(Tern, me.getLandingId());
                Assert.True(me.isRoleStyle());

                // Landed on the spot, the role walks off it and up to it again.
                MapTests.Walk(Vector2.down, 30);
                using (Play.Heard heard = new Play.Heard("LANDING_ISLAND_DO", "UNLANDING_COMPLETE"))
                {
                    Open(spot, "Back to the boat");
                    Assert.Equal(0, heard.Body("LANDING_ISLAND_DO"));
                    Assert.True(heard.Has("UNLANDING_COMPLETE"));
                }
                Assert.Equal(0, me.getLandingId());
                Assert.False(me.isRoleStyle());

                // Back on the boat, the stick sails it on.
                MapTests.StickMoves();
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                AreaSteps.BackToCity();
                RoleBoat(false);
            }
        }
    }
}
