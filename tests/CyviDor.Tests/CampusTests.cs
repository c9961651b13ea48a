using System;
using System.Collections.Generic;
using com.bridano.v2.campus;
using com.bridano.v2.character;
using com.bridano.v2.enm;
using com.bridano.v2.copy;
using com.bridano.v2.item;
using com.bridano.v2.shop;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The campus: its scene and entry window, the campus window and its grades, the campus shop.</summary>
    [Collection("loggedin")]
    public class CampusTests : IDisposable
    {
        private const string WorldMap = "UIRoot/Camera/center/StMapPF(Clone)/";
        private const string Entry = "UIRoot/Camera/center/CampusEntryPF(Clone)/";
        private const string Campus = "UIRoot/Camera/center/CampusPF(Clone)/";
        private const string Shop = "UIRoot/Camera/center/RishShopPF(Clone)/";
        private const string Game = "SmallGamePF(Clone)/";

        public CampusTests(LoggedInGame game)
        {
            AreaSteps.BackToCity();
            Gates(4);
        }

        /// <summary>What a server tells on entering: the campus game each grade's entrances hold (entrance 1 and 2 lead to
        /// the box-counting game, 4).</summary>
        private static void Gates(int game)
        {
            // The server answers the client's requests in order (entering the city asks too): once it has answered one more,
            // no answer still on its way replaces what is pushed.
            MessageCampusInfoNoti told = AppCC.instance.campusApplicationcontroller().getCampusBaseInfo();
            ApplicationFacade.getInstance().SendNotification("GET_CAMPUS_INFO_DO");
            LoggedInGame.Until("the server's campus", () => AppCC.instance.campusApplicationcontroller().getCampusBaseInfo() != told);
            MessageCampusInfoNoti info = new MessageCampusInfoNoti { lastgrade = 1 };
            for (int grade = 1; grade <= 2; grade++)
            {
                ClientGradeInfo gradeInfo = new ClientGradeInfo { grade = grade };
                for (int entrance = 1; entrance <= grade; entrance++)
                {
                    gradeInfo.entrances.Add(new AttrKeyValue { key = entrance, value = game });
                }
                info.grades.Add(gradeInfo);
            }
            Social.Push(info, 6657);
        }

        public void Dispose()
        {
            // A count down left running would tick on its window destroyed by the way back: it runs out first (with the fill after it).
            BaseAbstractWindowApplicationViewMediator countDown = (BaseAbstractWindowApplicationViewMediator)ApplicationFacade.getInstance().RetrieveMediator(WindowMediatorNameDefine.CAMPUS_COUNTDOWN_MEDIATOR);
            if (countDown.isWindowWillBecomeVisible() || countDown.isWindowVisibled())
            {
                Play.RunUntil(countDown.isWindowCompleteHiden);
                Play.Frames(60);
            }
            if (AppCC.instance.teamController.getMyTeam() != null)
            {
                Social.Push(new MessageExitTeam { charid = GameCommonInfo.MY_UID }, MessageExitTeam.msgIdentifity);
            }
            GameFunction.hideMediator(WindowMediatorNameDefine.CAMPUS_SMALLGAME_MEDIATOR);
            GameFunction.hideMediator("CAMPUS_SHOP_MEDIATOR");
            GameFunction.hideMediator("CAMPUS_MEDIATOR");
            AreaSteps.BackToCity();
        }

        /// <summary>The world map's campus opens the campus window; its GET_CAMPUS_INFO_DO is answered by the server: grade 1's
        /// two entrances, each with the count-box game.</summary>
        private static void OpenCampusWindow()
        {
            LoggedInGame.Input("click UIRoot/Camera/topRight/StSmallMapPF(Clone)/btnMap");
            LoggedInGame.Until("the world map", () => LoggedInGame.IsWindowShown("NEW_MAP_MEDIATOR"));
            LoggedInGame.Input("click " + WorldMap + "uiNpcContainer/0");
            LoggedInGame.Until("the campus window", () => LoggedInGame.IsWindowShown("CAMPUS_MEDIATOR"));
            LoggedInGame.Until("the campus info", () => LoggedInGame.Shown(Campus + "HeadList/1/boxesMC"));
        }

        internal static void EnterCampus()
        {
            LoggedInGame.Input("click UIRoot/Camera/topRight/StSmallMapPF(Clone)/btnMap");
            LoggedInGame.Until("the world map", () => LoggedInGame.IsWindowShown("NEW_MAP_MEDIATOR"));
            LoggedInGame.Input("click " + WorldMap + "uiNpcContainer/3");
            AreaSteps.UntilIn(200001);
            LoggedInGame.Until("the campus entry", () => LoggedInGame.IsWindowShown("CAMPUS_ENTRY_MEDIATOR"));
        }

        [Fact]
        public void The_academy_route_enters_the_campus_whose_entry_shows_the_scene_grade_and_score_and_leads_back()
        {
            EnterCampus();
            Assert.Equal("Harbour Academy", AreaSteps.Text(Entry + "titleLabel"));
            Assert.Equal("Freshman", AreaSteps.Text(Entry + "levelLabel"));
            Assert.Equal("0/100", AreaSteps.Text(Entry + "scoreLabel"));

            LoggedInGame.Input("click " + Entry + "backButton");
            AreaSteps.UntilIn(AreaSteps.City);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void The_campus_route_opens_the_campus_window_whose_grade_buttons_change_grade_only_up_to_the_players_score()
        {
            ICampusApplicationController campus = ApplicationControllerCenter.getInstance().campusApplicationcontroller();
            OpenCampusWindow();
            Assert.True(LoggedInGame.Shown(Campus + "HeadList/0/boxesMC"));
            Assert.False(LoggedInGame.Shown(Campus + "HeadList/2/boxesMC"));

            // A score of 0 reaches grade 1 only, and there is no grade below 1: neither button asks the server.
            LoggedInGame.Input("click " + Campus + "btnUpperGrade");
            LoggedInGame.Input("click " + Campus + "btnDownGrade");
            Assert.Equal(1, campus.getCurGradeId());

            // With 150 points grade 2 is reached: the server confirms the request and the client enters that grade.
            Items.Values((com.bridano.v2.enm.kValueType.enmValueType_CampusScore, 150));
            LoggedInGame.Input("click " + Campus + "btnUpperGrade");
            LoggedInGame.Until("grade 2", () => campus.getCurGradeId() == 2);
            AreaSteps.UntilIn(200002);
            Items.Values((com.bridano.v2.enm.kValueType.enmValueType_CampusScore, 0));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void An_entrance_of_the_campus_window_picks_its_game()
        {
            ICampusApplicationController campus = ApplicationControllerCenter.getInstance().campusApplicationcontroller();
            campus.setGameId(0);
            campus.setEntanceId(0);
            OpenCampusWindow();

            // Grade 1's second entrance holds the count-box game (4).
            LoggedInGame.Input("click " + Campus + "HeadList/1");
            Assert.Equal(4, campus.getGameId());
            Assert.Equal(2, campus.getEntranceId());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void The_campus_shop_lists_the_goods_the_server_sends_and_buys_only_what_grade_and_purse_allow()
        {
            EnterCampus();
            LoggedInGame.Input("click " + Entry + "campusStoreButton");
            LoggedInGame.Until("the campus shop", () => LoggedInGame.IsWindowShown("CAMPUS_SHOP_MEDIATOR"));
            // The shop asked for its goods (GET_MG_SHOP_DO 2); a server answers with them.
            MessageShopInfoNoti goods = new MessageShopInfoNoti { shoptype = 2 };
            goods.items.Add(new AttrKeyValue { key = 201, value = 0 });
            goods.items.Add(new AttrKeyValue { key = 202, value = 0 });
            Social.Push(goods, MessageShopInfoNoti.msgIdentifity);

            // The first is selected: grade 1 may buy it, for 10 gold the role does not have.
            Assert.Equal("Healing Potion", AreaSteps.Text(Shop + "nameTxt/label"));
            Assert.Equal("10", AreaSteps.Text(Shop + "needTxt/content"));
            Assert.False(GameObject.Find(Shop + "btnBuy").GetComponent<UIImageButtonWrapper>().isEnabled);

            // The second needs grade 2: no buy button, the grade it needs instead.
            LoggedInGame.Input("click " + Shop + "MyGrid/line(Clone)/1");
            Assert.Equal("Strength Elixir", AreaSteps.Text(Shop + "nameTxt/label"));
            Assert.False(LoggedInGame.Shown(Shop + "btnBuy"));
            Assert.Equal("Needs Sophomore", AreaSteps.Text(Shop + "needGradeTxt"));

            // With gold the first can be bought: the server confirms and the client counts the purchase.
            Items.Values((com.bridano.v2.enm.kValueType.enmValueType_Gold, 100));
            LoggedInGame.Input("click " + Shop + "MyGrid/line(Clone)/0");
            LoggedInGame.Input("click " + Shop + "btnBuy");
            LoggedInGame.Until("the purchase", () => ApplicationControllerCenter.getInstance().itemController.getMgShopItem(2, 201).value == 1);
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>The team the server makes for the mini-game (campus battle): the player and, unless alone, another.</summary>
        private static void Team(bool captain)
        {
            MessageMyTeamInfoChangeNoti team = new MessageMyTeamInfoChangeNoti { changeAction = 1, teamid = 7, battleid = GameCommonInfo.CAMPUS_BATTLE_ID };
            team.mems.Add(new TeamMemberInfo { charid = GameCommonInfo.MY_UID, name = "Alice", isCaptain = captain });
            if (!captain)
            {
                team.mems.Add(new TeamMemberInfo { charid = GameCommonInfo.MY_UID + 1, name = "Bob", isCaptain = true });
            }
            Social.Push(team, MessageMyTeamInfoChangeNoti.msgIdentifity);
        }

        /// <summary>The role walked up to the gate: its trigger area starts its event, whose label names the entrance's game.</summary>
        internal static void WalkUpToTheGate(string game = "Count the Boxes")
        {
            MapTests.WalkUpTo(AppCC.instance.terrainApplicationController().getStaticNPC(2000101));
            Play.Shown(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);
            Assert.Equal("Play " + game, Play.Get<UIBackgroundLabelWrapper>("NPCEventPF(Clone)/eventLabel").getText());
        }

        [Fact]
        public void The_campus_gate_opens_its_entrances_mini_game_whose_captain_starts_it_through_the_server()
        {
            EnterCampus();
            WalkUpToTheGate();
            Team(true);
            Play.Click("NPCEventPF(Clone)/eventMask");
            LoggedInGame.Until("the mini-game", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.CAMPUS_SMALLGAME_MEDIATOR));
            Assert.Equal(4, AppCC.instance.campusApplicationcontroller().getGameId());
            Assert.True(Play.Find(Game + "btnStartGame") != null);

            // START_CAMPUS_GAME_DO goes out; once the server confirms it the start button is gone.
            Play.Click(Game + "btnStartGame");
            LoggedInGame.Until("the start confirmed", () => Play.Find(Game + "btnStartGame") == null);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void A_random_entrance_the_server_turns_down_leaves_the_gate_to_open_its_mini_game_next()
        {
            EnterCampus();
            // The random entrance (2) asks the server for a game, which answers with no game (6665, result not 0).
            AppCC.instance.campusApplicationcontroller().setEntanceId(2);
            using (Play.Heard heard = new Play.Heard("RANDOM_CAMPUS_ENTRANCE_DO"))
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.CAMPUS_SMALLGAME_OPEN_REQUEST);
                Assert.True(heard.Has("RANDOM_CAMPUS_ENTRANCE_DO"));
            }
            Social.Push(new MessageRandomEntranceOpenNoti { result = 2 }, 6665);

            // The gate still opens its mini-game.
            WalkUpToTheGate();
            Team(true);
            Play.Click("NPCEventPF(Clone)/eventMask");
            LoggedInGame.Until("the mini-game", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.CAMPUS_SMALLGAME_MEDIATOR));
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>The server's start of the entrance's game (6660): the copy of its template to enter; and of its first
        /// round (6668): the numbers the round is laid out by (of the count-box game's, the second is the boxes' count) and the lives.</summary>
        private static void GameStarts(int game, params int[] randoms)
        {
            Social.Push(new MessageStartGameNoti { gameid = game, grade = 1 }, 6660);
            RoundStarts(1, 3, randoms);
        }

        /// <summary>The server's start of a round (6668): the player's lives and the numbers its boxes are laid out by.</summary>
        private static void RoundStarts(int round, int lives, params int[] randoms)
        {
            MessageCampusSetStartNoti start = new MessageCampusSetStartNoti { set = round };
            start.randomarray.AddRange(randoms);
            start.deadlife.Add(new AttrKeyValue { key = GameCommonInfo.MY_UID, value = lives });
            Social.Push(start, 6668);
        }

        /// <summary>The captain's game from the gate into its copy: the captain asks to enter the team copy once the game
        /// starts, the server lets the team in (4899) and the client loads the game's small-game scene.</summary>
        private static void IntoTheGamesCopy(string name, int game, int copy, params int[] randoms)
        {
            EnterCampus();
            WalkUpToTheGate(name);
            Team(true);
            Play.Click("NPCEventPF(Clone)/eventMask");
            LoggedInGame.Until("the mini-game", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.CAMPUS_SMALLGAME_MEDIATOR));
            Play.Click(Game + "btnStartGame");
            LoggedInGame.Until("the start confirmed", () => Play.Find(Game + "btnStartGame") == null);
            Operating.Acknowledged((int)kCopy.kMessageCopy_EnterCopy_C, () => GameStarts(game, randoms));
            Social.Push(new MessageEnterTeamCopyNoti { copyid = copy }, MessageEnterTeamCopyNoti.msgIdentifity);
            AreaSteps.UntilIn(copy);
        }

        /// <summary>Once the count down has run and the round's boxes have landed (the player's card shows it waits for the
        /// count): the answer button showing this number.</summary>
        private static UIToggleImageButtonWrapper AnswerButton(int number)
        {
            Play.RunUntil(() => !LoggedInGame.IsWindowShown(WindowMediatorNameDefine.CAMPUS_COUNTDOWN_MEDIATOR) && Play.Find(Game + "PlayerCaptain/ThinkingState") != null);
            foreach (UIToggleImageButtonWrapper button in Play.Find("SmallGameCountBoxPF(Clone)/container").GetComponentsInChildren<UIToggleImageButtonWrapper>())
            {
                if (button.transform.Find("imgGe").GetComponent<UISpriteWrapper>().spriteName == "countbox_" + number && button.isCollideEnabled)
                    return button;
            }
            return null;
        }

        /// <summary>A touch on that button; what the game reported of the round (LOOP_END_CAMPUS_GAME_DO), once the server acknowledged it.</summary>
        private static EndCampusGameVO Answer(int number)
        {
            UIToggleImageButtonWrapper button = AnswerButton(number);
            using (Play.Heard heard = new Play.Heard("LOOP_END_CAMPUS_GAME_DO"))
            {
                Operating.Acknowledged(6667, () => Play.Click(button.gameObject));
                return (EndCampusGameVO)heard.Body("LOOP_END_CAMPUS_GAME_DO");
            }
        }

        [Fact]
        public void The_started_game_enters_its_copy_whose_small_game_sets_out_the_count_box_buttons()
        {
            using (Play.Heard heard = new Play.Heard("ENTER_TEAM_COPY_DO"))
            {
                IntoTheGamesCopy("Count the Boxes", 4, 300401, 0, 5, 0, 0, 0);
                Assert.True(heard.Has("ENTER_TEAM_COPY_DO"));
            }
            Assert.Equal(300401, AppCC.instance.campusApplicationcontroller().getCurCopyId());
            Assert.Equal(CopyDefine.COPY_TYPE_CAMPUS, AppCC.instance.terrainApplicationController().getCurrentCopyType());

            // The small game's box game opens its answer buttons: ten numbers from the template's least count (1) up.
            LoggedInGame.Until("the count box buttons", () => LoggedInGame.IsWindowShown("CAMPUS_COUNTBOX_MEDIATOR"));
            Transform container = Play.Find("SmallGameCountBoxPF(Clone)/container").transform;
            List<string> numbers = new List<string>();
            foreach (UISpriteWrapper digit in container.GetComponentsInChildren<UISpriteWrapper>(true))
            {
                if (digit.name == "imgGe" && digit.transform.parent.name != "countNumBtn")
                    numbers.Add(digit.spriteName);
            }
            Assert.Equal(new[] { "countbox_1", "countbox_2", "countbox_3", "countbox_4", "countbox_5", "countbox_6", "countbox_7", "countbox_8", "countbox_9", "countbox_0" }, numbers.ToArray());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void A_round_counts_down_takes_the_captains_count_and_the_servers_end_shows_the_result_then_the_grade_up()
        {
            IntoTheGamesCopy("Count the Boxes", 4, 300401, 0, 5, 0, 0, 0);
            // The copy's load kept the game's window (now its play side) and opened the count down: the game and what passes it.
            LoggedInGame.Until("the count down", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.CAMPUS_COUNTDOWN_MEDIATOR));
            Assert.True(LoggedInGame.IsWindowShown(WindowMediatorNameDefine.CAMPUS_SMALLGAME_MEDIATOR));
            Assert.True(Play.Find(Game + "playWrapper") != null);
            Assert.Equal("Count the falling boxes", Play.Get<UILabelWrapper>("SmallGameCountDownPF(Clone)/GameInfoLabel").text);
            Assert.Equal("Win 5 rounds", Play.Get<UILabelWrapper>("SmallGameCountDownPF(Clone)/PassCountLabel").text);

            // Five boxes fall; the right count wins the round, and the game tells the server so.
            EndCampusGameVO round = Answer(5);
            Assert.Equal(1, round.kv.nKey);
            Assert.Equal(1, round.kv.nValue);

            // The server ends the game won, with its awards (points 26 and hours 25) and the hours that lift the grade.
            MessageAwardDropNoti award = new MessageAwardDropNoti { system = 103 };
            award.awards.Add(new AttrKeyValue { key = 26, value = 20 });
            award.awards.Add(new AttrKeyValue { key = 25, value = 150 });
            Social.Push(award, 5393);
            Items.Values((kValueType.enmValueType_CampusScore, 150));
            Social.Push(new MessageEndGameNoti { result = 1 }, 6662);
            LoggedInGame.Until("the result", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.CAMPUS_RESULT_MEDIATOR));
            Assert.Equal("copy_resultSuccess", Play.Get<UISpriteWrapper>("SmallGameResultPF(Clone)/ConfirmResultLabel").spriteName);
            Assert.Equal("+20", Play.Get<UILabelWrapper>("SmallGameResultPF(Clone)/CampusPointVal").text);
            Assert.Equal("+150", Play.Get<UILabelWrapper>("SmallGameResultPF(Clone)/CampusScoreVal").text);

            // Its button leads back to the campus, where the risen grade shows; that window's button enters the new grade.
            Play.Click("SmallGameResultPF(Clone)/btnOk");
            AreaSteps.UntilIn(200001);
            LoggedInGame.Until("the grade up", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.CAMPUS_GRADEUP_MEDIATOR));
            Assert.Equal("grade_2", Play.Get<UISpriteWrapper>("SmallGameGradeUpPF(Clone)/grade0").spriteName);
            Play.Click("SmallGameGradeUpPF(Clone)/btnOk");
            AreaSteps.UntilIn(200002);
            Assert.Equal(2, AppCC.instance.campusApplicationcontroller().getCurGradeId());
            Items.Values((kValueType.enmValueType_CampusScore, 0));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void A_round_out_of_time_or_counted_wrong_is_lost_and_a_lost_game_shows_the_failure_and_no_grade_up()
        {
            IntoTheGamesCopy("Count the Boxes", 4, 300401, 0, 5, 0, 0, 0);
            // Nobody counts within the round's 30 s once the boxes have landed: the game reports the round lost and shows the time up.
            AnswerButton(5);
            using (Play.Heard heard = new Play.Heard("LOOP_END_CAMPUS_GAME_DO", "CAMPUS_COUNT_TIME_OVER_DO"))
            {
                for (int i = 0; i < 31 * 3; i++)
                    EngineHost.Step(1f / 3);
                Assert.True(heard.Has("CAMPUS_COUNT_TIME_OVER_DO"));
                Assert.Equal(0, ((EndCampusGameVO)heard.Body("LOOP_END_CAMPUS_GAME_DO")).kv.nValue);
            }

            // The server takes a life (6666) and starts round 2, whose boxes number 6: a count of 4 loses it too.
            MessageCampusGameInfoNoti lost = new MessageCampusGameInfoNoti { setid = 1 };
            lost.deadlife.Add(new AttrKeyValue { key = GameCommonInfo.MY_UID, value = 2 });
            Social.Push(lost, 6666);
            Assert.Equal(2, AppCC.instance.campusApplicationcontroller().getLifeCount());
            RoundStarts(2, 2, 0, 6, 0, 0, 0);
            EndCampusGameVO round = Answer(4);
            Assert.Equal(2, round.kv.nKey);
            Assert.Equal(0, round.kv.nValue);

            // The server ends the game lost: no lives left on the player's card, the failure in the result window.
            Social.Push(new MessageEndGameNoti { result = 0 }, 6662);
            LoggedInGame.Until("the result", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.CAMPUS_RESULT_MEDIATOR));
            Assert.Equal("copy_resultFiled", Play.Get<UISpriteWrapper>("SmallGameResultPF(Clone)/ConfirmResultLabel").spriteName);
            Assert.Equal("life_0", Play.Get<UISpriteWrapper>(Game + "PlayerCaptain/Lifes/0").spriteName);

            Play.Click("SmallGameResultPF(Clone)/btnOk");
            AreaSteps.UntilIn(200001);
            Play.Frames(30);
            Assert.False(LoggedInGame.IsWindowShown(WindowMediatorNameDefine.CAMPUS_GRADEUP_MEDIATOR));
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>The shape game (template 3, copy 300301) from the gate of entrance 1, with the server's numbers of its
        /// first round: they lay out fifty of the eighty shapes, Red Moon (cell_0_7) first, and pick Yellow Pentagon
        /// (cell_1_9) and Green Cross (cell_2_6) to find. Once the shapes have moved in the question asks for them and
        /// the player's card shows it waits for the picks.</summary>
        private static void IntoTheShapeGame()
        {
            IntoTheShapeGame(7, 23, 41, 2, 3, 15, 9);
        }

        private static void IntoTheShapeGame(params int[] randoms)
        {
            Gates(3);
            IntoTheGamesCopy("Find the Shapes", 3, 300301, randoms);
            Play.RunUntil(() => !LoggedInGame.IsWindowShown(WindowMediatorNameDefine.CAMPUS_COUNTDOWN_MEDIATOR) && Play.Find(Game + "PlayerCaptain/ThinkingState") != null);
        }

        /// <summary>Back from the ended game's result to the campus, whose gate leads to the count-box game again.</summary>
        private static void ResultBackToCampus(string result)
        {
            LoggedInGame.Until("the result", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.CAMPUS_RESULT_MEDIATOR));
            Assert.Equal(result, Play.Get<UISpriteWrapper>("SmallGameResultPF(Clone)/ConfirmResultLabel").spriteName);
            Play.Click("SmallGameResultPF(Clone)/btnOk");
            AreaSteps.UntilIn(200001);
            Gates(4);
        }

        [Fact]
        public void The_shape_game_asks_for_the_shapes_its_round_lays_out_and_finding_them_all_wins_the_round()
        {
            IntoTheShapeGame();
            Assert.True(LoggedInGame.IsWindowShown(WindowMediatorNameDefine.CAMPUS_SHAPE_MEDIATOR));
            string question = Play.Get<UILabelWrapper>("SmallGameShapePF(Clone)/scrollTextWrapper/numLabel").text;
            foreach (string word in new[] { "[0000ff]Yellow", "Pentagon", "[ff0000]Green", "Cross" })
                Assert.Contains(word, question);

            // The first shape found is no end yet; the second is all the question asks: the round is won and reported.
            using (Play.Heard heard = new Play.Heard("LOOP_END_CAMPUS_GAME_DO"))
            {
                Play.Click("cell_1_9");
                Assert.Empty(heard.All);
                Operating.Acknowledged(6667, () => Play.Click("cell_2_6"));
                EndCampusGameVO round = (EndCampusGameVO)heard.Body("LOOP_END_CAMPUS_GAME_DO");
                Assert.Equal(1, round.kv.nKey);
                Assert.Equal(1, round.kv.nValue);
            }

            Social.Push(new MessageEndGameNoti { result = 1 }, 6662);
            ResultBackToCampus("copy_resultSuccess");
            Assert.False(LoggedInGame.IsWindowShown(WindowMediatorNameDefine.CAMPUS_SHAPE_MEDIATOR));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void Two_questions_drawn_on_one_cell_are_answered_by_finding_that_shape_once()
        {
            // Only two server numbers: both questions draw the same cell of the board.
            IntoTheShapeGame(7, 23);
            GuessShapeItem asked = null;
            foreach (GuessShapeItem cell in UnityEngine.Object.FindObjectsOfType<GuessShapeItem>())
                if (cell.isAnswer)
                    asked = cell;
            using (Play.Heard heard = new Play.Heard("LOOP_END_CAMPUS_GAME_DO"))
            {
                Operating.Acknowledged(6667, () => Play.Click(asked.name));
                Assert.Equal(1, ((EndCampusGameVO)heard.Body("LOOP_END_CAMPUS_GAME_DO")).kv.nValue);
            }

            Social.Push(new MessageEndGameNoti { result = 1 }, 6662);
            ResultBackToCampus("copy_resultSuccess");
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void A_shape_the_question_does_not_ask_for_loses_the_round_and_shows_the_shapes_it_asked_for()
        {
            IntoTheShapeGame();
            using (Play.Heard heard = new Play.Heard("LOOP_END_CAMPUS_GAME_DO"))
            {
                Operating.Acknowledged(6667, () => Play.Click("cell_0_7"));
                Assert.Equal(0, ((EndCampusGameVO)heard.Body("LOOP_END_CAMPUS_GAME_DO")).kv.nValue);
            }
            // The wrong shape turns into the mark of its colour, then the two it should have found turn into theirs.
            Play.RunUntil(() => Play.Find("right1/bg") != null);
            Assert.Equal("ani_0", Play.Get<UISpriteWrapper>("wrong0/bg").spriteName);
            Assert.Equal("ani_1", Play.Get<UISpriteWrapper>("right0/bg").spriteName);
            Assert.Equal("ani_2", Play.Get<UISpriteWrapper>("right1/bg").spriteName);

            Social.Push(new MessageEndGameNoti { result = 0 }, 6662);
            ResultBackToCampus("copy_resultFiled");
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void A_started_game_leaves_a_member_waiting_for_the_captain_to_ask_for_its_copy()
        {
            EnterCampus();
            Team(false);
            using (Play.Heard heard = new Play.Heard("ENTER_TEAM_COPY_DO", "ENTER_SINGLE_COPY_DO"))
            {
                GameStarts(4, 0, 5, 0, 0, 0);
                Play.Frames(10);
                Assert.Empty(heard.All);
            }
            Assert.Equal(200001, AreaSteps.Scene);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void The_gate_opens_no_game_without_plays_left_and_only_the_captain_may_start_one()
        {
            EnterCampus();
            AreaSteps.DayLimit(kDayLimitType.enmDayLimitType_CampusGameCount, 5);
            WalkUpToTheGate();
            Play.Click("NPCEventPF(Clone)/eventMask");
            Play.Frames(10);
            Assert.False(LoggedInGame.IsWindowShown(WindowMediatorNameDefine.CAMPUS_SMALLGAME_MEDIATOR));
            Assert.Contains("No campus games left today", Play.Prompt());
            Play.DismissPrompt();
            AreaSteps.DayLimit(kDayLimitType.enmDayLimitType_CampusGameCount, 0);
            // Walked away from, the gate's event ends.
            MapTests.WalkAway();

            // A member of another's team, walked up to the gate again, waits for the captain: no start button.
            WalkUpToTheGate();
            Team(false);
            Play.Click("NPCEventPF(Clone)/eventMask");
            LoggedInGame.Until("the mini-game", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.CAMPUS_SMALLGAME_MEDIATOR));
            Assert.True(Play.Find(Game + "btnStartGame") == null);
            Assert.True(Play.Find(Game + "startLabel") != null);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
