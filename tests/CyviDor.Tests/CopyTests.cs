using com.bridano.v2.character;
using com.bridano.v2.copy;
using com.bridano.v2.enm;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The copy windows and their jobs on the logged-in game (copy rows of Config/copy.xml).</summary>
    [Collection("loggedin")]
    public class CopyTests
    {
        private const string Details = "CopyDetailsPF(Clone)/";

        public CopyTests(LoggedInGame game)
        {
        }

        private static void OpenDetails(int copyId)
        {
            // What a click on the copy's spot on the island sends.
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_COPY_DETAILS, copyId);
            Play.Shown(WindowMediatorNameDefine.COPY_DETAILS_MEDIATOR);
        }

        /// <summary>The server's progress of copy bag 101's copy: attempts used today and stars won.</summary>
        private static void Progress(int copyId, int doneCount, int stars = 0)
        {
            MessageMainCopyBagInfoNoti progress = new MessageMainCopyBagInfoNoti { bagtype = 1, configid = 101 };
            ClientCopyDetail detail = new ClientCopyDetail { copyid = copyId, donecount = doneCount, totalcount = doneCount };
            for (int star = 1; star <= stars; star++)
                detail.stars.Add(new AttrKeyValue { key = star, value = 1 });
            progress.fincopylist.Add(detail);
            Play.Feed(progress, MessageMainCopyBagInfoNoti.msgIdentifity);
        }

        [Fact]
        public void The_details_of_a_copy_show_its_row_and_the_fight_click_enters_it()
        {
            Play.Value(kValueType.enmValueType_Energy, 20);
            OpenDetails(10101);
            Assert.Equal("1-1", Play.Get<UILabelWrapper>(Details + "nameTxt/label").text);
            Assert.Equal("Pirate Cove", Play.Get<UILabelWrapper>(Details + "nameTxt/content").text);
            Assert.Equal("20/100", Play.Get<UILabelWrapper>(Details + "energyTxt/label").text);
            Assert.Equal("5/5", Play.Get<UILabelWrapper>(Details + "countTxt/content").text);
            Assert.Equal("x6", Play.Get<UILabelWrapper>(Details + "btnFight/userLabel").text);

            using (Play.Heard heard = new Play.Heard("TRY_ENTER_COPY", "REQ_SERVER_ENTER_SCENE_DO"))
            {
                Play.Click(Details + "btnFight");
                // The server stand-in acknowledges the entry; the client then asks to enter the copy's scene.
                Play.RunUntil(() => heard.Has("REQ_SERVER_ENTER_SCENE_DO"));
                Assert.Equal(10101, heard.Body("TRY_ENTER_COPY"));
                Assert.Equal(2001, heard.Body("REQ_SERVER_ENTER_SCENE_DO"));
            }
            Play.LeaveCopy("PROCESS_END_SINGLE_COPY", 10101);
        }

        /// <summary>The main copy list as the world map leads to it: on the isle 1102, a copy island whose progress the server
        /// gives (a new role's: the isle and its copy bag 103 open), the map's "Gull Cove" (a copy bag's route) finds the bag's
        /// spot and opens its first copy's details.</summary>
        [Fact]
        public void The_isles_map_leads_to_its_copy_spot_whose_first_copy_details_open()
        {
            ApplicationFacade.getInstance().SendNotification("REQ_SERVER_ENTER_SCENE_DO", 1102);
            AreaSteps.UntilIn(1102);
            try
            {
                LoggedInGame.Input("click UIRoot/Camera/topRight/StSmallMapPF(Clone)/btnMap");
                LoggedInGame.Until("the world map", () => LoggedInGame.IsWindowShown("NEW_MAP_MEDIATOR"));
                Assert.Equal("Gull Cove", AreaSteps.Text("UIRoot/Camera/center/StMapPF(Clone)/uiNpcContainer/0/imageLabel"));
                LoggedInGame.Input("click UIRoot/Camera/center/StMapPF(Clone)/uiNpcContainer/0");
                Play.Shown(WindowMediatorNameDefine.COPY_DETAILS_MEDIATOR);
                Assert.Equal("2-1", Play.Get<UILabelWrapper>(Details + "nameTxt/label").text);
                Assert.Equal("Gull Cove", Play.Get<UILabelWrapper>(Details + "nameTxt/content").text);
                Assert.Empty(UnityEngine.EngineHost.Exceptions);
            }
            finally
            {
                Play.Hide(WindowMediatorNameDefine.COPY_DETAILS_MEDIATOR);
                AreaSteps.BackToCity();
            }
        }

        /// <summary>The server's stars of the isle's island 12: its copy 10103's, its bag 103 finished, and the star awards drawn.</summary>
        private static void IslandStars(int stars, params int[] drawn)
        {
            MessageMainCopyBagInfoNoti copies = new MessageMainCopyBagInfoNoti { bagtype = 1, configid = 103 };
            ClientCopyDetail detail = new ClientCopyDetail { copyid = 10103 };
            for (int star = 1; star <= stars; star++)
                detail.stars.Add(new AttrKeyValue { key = star, value = 1 });
            copies.fincopylist.Add(detail);
            Play.Feed(copies, MessageMainCopyBagInfoNoti.msgIdentifity);
            MessageMainCopyBagInfoNoti island = new MessageMainCopyBagInfoNoti { bagtype = 2, configid = 12 };
            island.finlist.Add(103);
            island.drawlist.AddRange(drawn);
            Play.Feed(island, MessageMainCopyBagInfoNoti.msgIdentifity);
        }

        /// <summary>On the isle 1102 the main navigation's star chest (island 12's award of 3 stars) shows the stars won of the
        /// island's; its tap opens the chest's award, claimed only once the stars are won: the claim asks the server for it and
        /// the window closes on the answer; a drawn chest shows so.</summary>
        [Fact]
        public void The_isles_star_chest_opens_its_award_which_is_claimed_once_its_stars_are_won()
        {
            const string Chest = "UIRoot/Camera/bottomLeft/OfficialMainPF(Clone)/islandContainer/PBCopyStarAward/", Award = "StarAwardPF(Clone)/";
            ApplicationFacade.getInstance().SendNotification("REQ_SERVER_ENTER_SCENE_DO", 1102);
            AreaSteps.UntilIn(1102);
            try
            {
                IslandStars(2);
                Assert.Equal("2/3", Play.Get<UILabelWrapper>(Chest + "label").text);
                Play.Click(Chest + "starAward");
                Play.Shown(WindowMediatorNameDefine.STAR_AWARD_MEDIATOR);
                Assert.Equal("X100", Play.Get<UILabelWrapper>(Award + "awardList/0/labelTxt").text);
                Assert.False(Play.Get<UIImageButtonWrapper>(Award + "btnGet").isEnabled);
                Play.Click(Award + "btnClose");
                Play.RunUntil(() => !Play.Visible(WindowMediatorNameDefine.STAR_AWARD_MEDIATOR));

                IslandStars(3);
                Assert.Equal("3/3", Play.Get<UILabelWrapper>(Chest + "label").text);
                Play.Click(Chest + "starAward");
                Play.Shown(WindowMediatorNameDefine.STAR_AWARD_MEDIATOR);
                using (Play.Heard heard = new Play.Heard("GAIN_COPY_STAR_AWARD_DO", "GAIN_COPY_STAR_AWARD_END"))
                {
                    Play.Click(Award + "btnGet");
                    Play.RunUntil(() => heard.Has("GAIN_COPY_STAR_AWARD_END") && !Play.Visible(WindowMediatorNameDefine.STAR_AWARD_MEDIATOR));
                    KeyValueVO chest = (KeyValueVO)heard.Body("GAIN_COPY_STAR_AWARD_DO");
                    Assert.Equal((12, 3), (chest.m_key, chest.m_value));
                }

                IslandStars(3, 3);
                Play.Click(Chest + "starAward");
                Play.Shown(WindowMediatorNameDefine.STAR_AWARD_MEDIATOR);
                Assert.NotNull(Play.Find(Award + "getYetSP"));
                Assert.Null(Play.Find(Award + "btnGet"));
                Assert.Empty(UnityEngine.EngineHost.Exceptions);
            }
            finally
            {
                if (Play.Visible(WindowMediatorNameDefine.STAR_AWARD_MEDIATOR))
                    Play.Hide(WindowMediatorNameDefine.STAR_AWARD_MEDIATOR);
                IslandStars(0);
                AreaSteps.BackToCity();
            }
        }

        [Fact]
        public void A_copy_is_not_entered_without_the_energy_or_attempts_it_needs()
        {
            using (Play.Heard heard = new Play.Heard("ENTER_SINGLE_COPY_DO"))
            {
                Play.Value(kValueType.enmValueType_Energy, 5);
                OpenDetails(10101);
                Assert.Equal("[ff0000]5[-]/100", Play.Get<UILabelWrapper>(Details + "energyTxt/label").text);
                Play.DismissPrompt();
                Play.Click(Details + "btnFight");
                Play.RunUntil(() => (Play.Prompt() ?? "").Contains("Not enough energy"));
                Play.DismissPrompt();

                // With the energy but every attempt of the day used, the click does nothing.
                Play.Value(kValueType.enmValueType_Energy, 20);
                Progress(10101, 5);
                Assert.Equal("0/5", Play.Get<UILabelWrapper>(Details + "countTxt/content").text);
                Play.Click(Details + "btnFight");
                Play.Frames(10);
                Assert.False(heard.Has("ENTER_SINGLE_COPY_DO"));
                // Nor with the equipment bag full: no bag prompt, whose cancel would enter the copy.
                PackageVolomeVO equips = AppCC.instance.itemController.getPackBagVolome(com.bridano.v2.item.kPackageType.kPackageType_EquipPack);
                int used = equips.useCount;
                equips.useCount = equips.totleCount;
                try
                {
                    Play.Click(Details + "btnFight");
                    Play.Frames(10);
                    if (Play.Find("PromptPF(Clone)/confirm/container/cancel") != null)
                        Play.Click("PromptPF(Clone)/confirm/container/cancel");
                    Play.Frames(10);
                    Assert.False(heard.Has("ENTER_SINGLE_COPY_DO"));
                }
                finally
                {
                    equips.useCount = used;
                }
                Progress(10101, 0);
            }
            Play.Hide(WindowMediatorNameDefine.COPY_DETAILS_MEDIATOR);
        }
        private static void DayLimit(kDayLimitType type, int done)
        {
            MessageDayLimitiNoti limits = new MessageDayLimitiNoti();
            limits.vars.Add(new AttrKeyValue { key = (int)type, value = done });
            Play.Feed(limits, 4627);
        }

        /// <summary>What BattleMediator sends when a copy's fight has ended and the server's end message arrived.</summary>
        private static void CopyEnd(int copyId, int success, params int[] awards)
        {
            MessageCopyEndNoti end = new MessageCopyEndNoti { copyid = copyId, sucess = success, daycopyprogress = new AttrKeyValue { key = 1, value = 1 } };
            for (int i = 0; i + 1 < awards.Length; i += 2)
                end.vattr.Add(new AttrKeyValue { key = awards[i], value = awards[i + 1] });
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COPY_END_END, end);
        }

        [Fact]
        public void A_day_copy_lists_its_stages_and_enters_the_chosen_one_while_attempts_are_left()
        {
            // The gold copies (type 4), as the daily result's "again" and the activity list open them.
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_DAY_COPY, 4);
            Play.Shown(WindowMediatorNameDefine.DAY_COPY_MEDIATOR);
            Assert.Equal("Gold", Play.Get<UILabelWrapper>("DayCopyPF(Clone)/infoTxt/label").text);
            Assert.Equal("Gold", Play.Get<UILabelWrapper>("DayCopyPF(Clone)/Grid/item(Clone)/userLabel").text);

            DayLimit(kDayLimitType.enmDayLimitType_GoldCopyTimes, 3);
            Assert.False(Play.Get<UIImageButtonWrapper>("DayCopyPF(Clone)/btnFight").isEnabled);
            DayLimit(kDayLimitType.enmDayLimitType_GoldCopyTimes, 0);
            Assert.True(Play.Get<UIImageButtonWrapper>("DayCopyPF(Clone)/btnFight").isEnabled);
            using (Play.Heard heard = new Play.Heard("TRY_ENTER_COPY"))
            {
                Play.Click("DayCopyPF(Clone)/btnFight");
                Play.RunUntil(() => heard.Has("TRY_ENTER_COPY"));
                Assert.Equal(10401, heard.Body("TRY_ENTER_COPY"));
            }
            // The day copy's return reopens its window.
            Play.LeaveCopy(ApplicationNotificationCenter.PROCESS_END_DAY_COPY, 10401);
            Play.Shown(WindowMediatorNameDefine.DAY_COPY_MEDIATOR);
            Play.Hide(WindowMediatorNameDefine.DAY_COPY_MEDIATOR);
        }

        [Fact]
        public void A_day_trial_card_opens_its_stages_and_the_fight_button_enters_the_selected_stage()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_DAY_FIGHT);
            Play.Shown(WindowMediatorNameDefine.DAY_FIGHT_MEDIATOR);
            Assert.Equal("Gold trial", Play.Get<UILabelWrapper>("DayFightPF(Clone)/fightList/0/titleTxt/label").text);

            // Every attempt of the day used: the card (its system open) gives the prompt, not the stages.
            DayLimit(kDayLimitType.enmDayLimitType_DayCopy1, 3);
            Play.DismissPrompt();
            Social.Click(Play.Find("DayFightPF(Clone)/fightList/0"));
            Play.RunUntil(() => (Play.Prompt() ?? "").Contains("No attempts left"));
            Play.DismissPrompt();
            DayLimit(kDayLimitType.enmDayLimitType_DayCopy1, 0);

            Social.Click(Play.Find("DayFightPF(Clone)/fightList/0"));
            Play.RunUntil(() => Play.Find("daySeletWrapper/MyGrid/item(Clone)") != null);
            Play.Click("daySeletWrapper/MyGrid/item(Clone)");
            Assert.Equal("Fight", Play.Get<UILabelWrapper>("daySeletWrapper/btnFun/imageLabel").text);
            Assert.Equal("Gold Trial", Play.Get<UILabelWrapper>("daySeletWrapper/copyDescTxt/label").text);
            using (Play.Heard heard = new Play.Heard("TRY_ENTER_COPY"))
            {
                Play.Click("daySeletWrapper/btnFun");
                Play.RunUntil(() => heard.Has("TRY_ENTER_COPY"));
                Assert.Equal(11901, heard.Body("TRY_ENTER_COPY"));
            }
            // The stage's pirate beaten counts the trial's gold up (its kill is 1 of the stage's 2 steps: half of the 100); the
            // role walked to the stage's trigger point (its action) counts the rest and wins the stage.
            Play.RunUntil(() => Battle.Controller.getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING, 60);
            Battle.HitUntil("the trial's gold", () => Play.Get<UILabelWrapper>("dayCopyInfo/itemGetLabel").text == "50");
            Assert.Equal("100", Play.Get<UILabelWrapper>("dayCopyInfo/itemHasLabel").text);
            using (Play.Heard heard = new Play.Heard("COPY_END_DO", "EXIT_BATTLE_COPY_NOTI", "FIGHT_COPY_AGAIN"))
            {
                MapTests.Stick("On_JoystickTouchStart", UnityEngine.Vector2.zero);
                // The stick held down, toward the point, while the fight goes on (the won stage takes the stick away).
                for (int i = 0; i < 150 && Battle.Controller.getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING; i++)
                {
                    MapTests.Stick("On_JoystickMove", UnityEngine.Vector2.down);
                    Play.Frames(1);
                }
                Play.RunUntil(() => Play.Get<UILabelWrapper>("dayCopyInfo/itemGetLabel").text == "100");
                Assert.Equal("100", Play.Get<UILabelWrapper>("dayCopyInfo/itemGetLabel").text);
                // The won stage's result (the server's end of what the client reported) offers it again only while
                // attempts are left today; its close returns to the city and the trials.
                Play.Shown(WindowMediatorNameDefine.DAY_FIGHT_RESULT_MEDIATOR);
                Assert.NotNull(Play.Find("DayFightResultPF(Clone)/winContainer"));
                // The copy end sent (4867) carries the stage's progress: both steps of 2.
                AttrKeyValue progress = ((MessageCopyEndNoti)heard.Body("COPY_END_DO")).daycopyprogress;
                Assert.Equal("2:2", progress.key + ":" + progress.value);
                Assert.Null(Play.Find("DayFightResultPF(Clone)/loseContainer"));
                DayLimit(kDayLimitType.enmDayLimitType_DayCopy1, 3);
                Play.Click("DayFightResultPF(Clone)/btnAgain");
                Play.RunUntil(() => (Play.Prompt() ?? "").Contains("No attempts left"));
                Assert.False(heard.Has("FIGHT_COPY_AGAIN"));
                Play.DismissPrompt();
                DayLimit(kDayLimitType.enmDayLimitType_DayCopy1, 0);
                Play.Click("DayFightResultPF(Clone)/btnClose2");
                Play.RunUntil(() => System.Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown) && Play.Visible(WindowMediatorNameDefine.DAY_FIGHT_MEDIATOR), 60);
                Assert.Equal(11901, heard.Body("EXIT_BATTLE_COPY_NOTI"));
            }
            Play.Hide(WindowMediatorNameDefine.DAY_FIGHT_MEDIATOR);
            Play.DismissPrompt();
        }

        [Fact]
        public void The_end_of_a_day_copy_shows_its_result_with_the_awards()
        {
            CopyEnd(11901, 1, 9, 100);
            Play.Shown(WindowMediatorNameDefine.DAY_FIGHT_RESULT_MEDIATOR);
            Assert.NotNull(Play.Find("DayFightResultPF(Clone)/winContainer"));
            Assert.Equal("Copper", Play.Get<UILabelWrapper>("DayFightResultPF(Clone)/hookWrapper/Txt").text);
            Assert.NotNull(Play.Find("DayFightResultPF(Clone)/btnClose"));
            Play.Hide(WindowMediatorNameDefine.DAY_FIGHT_RESULT_MEDIATOR);

            CopyEnd(10401, 1, 9, 100);
            Play.Shown(WindowMediatorNameDefine.DAY_RESULT_MEDIATOR);
            Assert.Equal("Gold", Play.Get<UILabelWrapper>("DayResultPF(Clone)/nameTxt/content").text);
            Assert.Equal("Gold Mine", Play.Get<UILabelWrapper>("DayResultPF(Clone)/nameTxt/content2").text);
            Assert.NotNull(Play.Find("DayResultPF(Clone)/awardHookList/0"));
            Play.Hide(WindowMediatorNameDefine.DAY_RESULT_MEDIATOR);

            CopyEnd(10401, 0);
            Play.Shown(WindowMediatorNameDefine.DAY_RESULT_MEDIATOR);
            Assert.NotNull(Play.Find("DayResultPF(Clone)/labelFailTxt"));
            Assert.Null(Play.Find("DayResultPF(Clone)/winContainer"));
            Play.Hide(WindowMediatorNameDefine.DAY_RESULT_MEDIATOR);
        }

        /// <summary>The server's count of the wipe cards (item 3101) in the bag.</summary>
        private static void WipeCards(int count)
        {
            com.bridano.v2.item.MessageSendItems items = new com.bridano.v2.item.MessageSendItems();
            items.items.Add(new com.bridano.v2.item.ClientItem { item_id = "wipe-cards", base_id = 3101, count = count, positon = new com.bridano.v2.item.ItemPos { pack_type = 1 } });
            Play.Feed(items, 5378);
        }

        private const string Wipe = "WipeWindowPF(Clone)/singleWipeWrapper/";

        [Fact]
        public void A_cleared_copy_is_wiped_with_wipe_cards_and_the_awards_of_its_rounds_show()
        {
            Progress(10101, 0, 3);
            WipeCards(2);
            OpenDetails(10101);
            Play.Click(Details + "btnWipe");
            Play.Shown(WindowMediatorNameDefine.WIPE_MEDIATOR);
            Assert.Equal("0/2", Play.Get<UILabelWrapper>(Wipe + "WipeItemList/3101/countTxt").text);
            // No card chosen: no wipe yet.
            Assert.False(Play.Get<UIImageButtonWrapper>(Wipe + "btnWipe").isEnabled);
            Play.Click(Wipe + "WipeItemList/3101/btnRight");
            Assert.Equal("1/2", Play.Get<UILabelWrapper>(Wipe + "WipeItemList/3101/countTxt").text);
            Assert.Equal("+200", Play.Get<UILabelWrapper>(Wipe + "attr9Txt/label").text);

            using (Play.Heard heard = new Play.Heard("WIPE_COPY_DO", "WIPE_COPY_END"))
            {
                Play.Click(Wipe + "btnWipe");
                Play.RunUntil(() => heard.Has("WIPE_COPY_END"));
                MessageStartWipeCopyExRequest request = (MessageStartWipeCopyExRequest)heard.Body("WIPE_COPY_DO");
                Assert.Equal(10101, request.copyid);
                Assert.Equal(new[] { 3101 }, request.use_items.ToArray());
                Assert.Equal(new[] { 1 }, request.use_items_count.ToArray());
            }
            // The server's awards of the wipe's round.
            MessageWipeCopyEndExNoti end = new MessageWipeCopyEndExNoti { copyid = 10101 };
            ClientWipeCopyInfoEx round = new ClientWipeCopyInfoEx();
            round.vattr.Add(new AttrKeyValue { key = 9, value = 100 });
            end.vawards.Add(round);
            Play.Feed(end, MessageWipeCopyEndExNoti.msgIdentifity);
            Play.RunUntil(() => Play.Find("WipeWindowPF(Clone)/singleReslutWrapper/attr9Txt/label") != null);
            Assert.Equal("+100", Play.Get<UILabelWrapper>("WipeWindowPF(Clone)/singleReslutWrapper/attr9Txt/label").text);
            // After the last round its close button.
            Play.RunUntil(() => Play.Find("WipeWindowPF(Clone)/singleReslutWrapper/btnClose") != null);
            Play.Click("WipeWindowPF(Clone)/singleReslutWrapper/btnClose");
            Play.RunUntil(() => !Play.Visible(WindowMediatorNameDefine.WIPE_MEDIATOR));
            Play.Hide(WindowMediatorNameDefine.COPY_DETAILS_MEDIATOR);
        }

        [Fact]
        public void Without_wipe_cards_the_pocket_leads_to_the_list_of_cleared_copies_and_back_to_their_wipe()
        {
            Progress(10101, 0, 3);
            WipeCards(0);
            ApplicationFacade.getInstance().SendNotification("OPEN_WIPE_COPY", 10101);
            Play.Shown(WindowMediatorNameDefine.WIPE_MEDIATOR);
            Assert.Null(Play.Find(Wipe + "btnWipe"));
            Play.Click(Wipe + "btnDall");
            Play.Shown(WindowMediatorNameDefine.POCKET_WIPE_MEDIATOR);
            Play.Click("PocketWipePF(Clone)/gotoWipeButton");
            Play.Shown(WindowMediatorNameDefine.WIPE_COPY_LIST_MEDIATOR);
            Play.Click("WipeCopyListPF(Clone)/Grid/item(Clone)");
            Assert.Equal("Pirate Cove", Play.Get<UILabelWrapper>("WipeCopyListPF(Clone)/nameTxt/content").text);
            using (Play.Heard heard = new Play.Heard("OPEN_WIPE_COPY"))
            {
                Play.Click("WipeCopyListPF(Clone)/btnWipe");
                Assert.Equal(10101, heard.Body("OPEN_WIPE_COPY"));
            }
            foreach (string window in new[] { WindowMediatorNameDefine.WIPE_MEDIATOR, WindowMediatorNameDefine.WIPE_COPY_LIST_MEDIATOR, WindowMediatorNameDefine.POCKET_WIPE_MEDIATOR })
                if (Play.Visible(window))
                    Play.Hide(window);
        }

        /// <summary>The game reset (LoadMediator's RESET_GAME_NOTI) with the pocket open, then its window destroyed with the
        /// others, as the reset does: nothing throws.</summary>
        [Fact]
        public void The_pocket_open_at_a_game_reset_is_destroyed_with_the_other_windows()
        {
            Play.Show(WindowMediatorNameDefine.POCKET_WIPE_MEDIATOR);
            ApplicationFacade.getInstance().RetrieveMediator(WindowMediatorNameDefine.POCKET_WIPE_MEDIATOR)
                .HandleNotification(new PureMVC.Patterns.Notification(ApplicationNotificationCenter.RESET_GAME_NOTI));
            ((WindowApplicationController)ApplicationControllerCenter.getInstance().windowApplicationController()).destroyWindow(WindowMediatorNameDefine.POCKET_WIPE_MEDIATOR, true);
            Play.Frames(2);
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        [Fact]
        public void The_pocket_buys_wine_at_its_price_only_with_a_buy_left_today_and_the_buy_draws_it()
        {
            Progress(10101, 0, 3);
            WipeCards(0);
            using (Play.Heard heard = new Play.Heard("ASK_UP_VIP", "BUY_WINE_DO", "DRAW_WINE_DO"))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_WIPE_COPY", 10101);
                Play.Shown(WindowMediatorNameDefine.WIPE_MEDIATOR);
                Play.Click(Wipe + "btnDall");
                Play.Shown(WindowMediatorNameDefine.POCKET_WIPE_MEDIATOR);
                // No buy at VIP 0: the buy asks for the VIP level that has one.
                Assert.Null(Play.Find("PocketWipePF(Clone)/buyLeftContainer"));
                Play.Click("PocketWipePF(Clone)/buyButton");
                Assert.Equal("A higher VIP buys more wine.", heard.Body("ASK_UP_VIP"));
                Play.Click("PromptPF(Clone)/confirm/container/cancel");
                Assert.False(heard.Has("BUY_WINE_DO"));

                // VIP 1's buy of the day at its price (buy_attri 1); its OK buys, and the bought wine is drawn (const 102).
                Play.Value(kValueType.enmValueType_VipLevel, 1);
                Play.RunUntil(() => Play.Find("PocketWipePF(Clone)/buyLeftContainer") != null);
                Play.Click("PocketWipePF(Clone)/buyButton");
                Assert.Contains("Buy a wine for 20Diamond? It draws 1 at once.", Play.Get<UILabelWrapper>("PromptPF(Clone)/confirm/container/content").text);
                Play.Click("PromptPF(Clone)/confirm/container/ok");
                Play.RunUntil(() => heard.Has("DRAW_WINE_DO"));
                Assert.True(heard.Has("BUY_WINE_DO"));
            }
            Play.Value(kValueType.enmValueType_VipLevel, 0);
            AppCC.instance.myPlayerController.refreshDayLimit();
            foreach (string window in new[] { WindowMediatorNameDefine.POCKET_WIPE_MEDIATOR, WindowMediatorNameDefine.WIPE_MEDIATOR })
                if (Play.Visible(window))
                    Play.Hide(window);
            Assert.False(Play.Visible(WindowMediatorNameDefine.WIPE_MEDIATOR));
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }
            private static MessageCopyEndNoti End(int copyId, int success)
        {
            return new MessageCopyEndNoti { copyid = copyId, sucess = success, daycopyprogress = new AttrKeyValue { key = 1, value = 1 } };
        }

        private static void ShownAndHidden(string mediator, MessageCopyEndNoti end, System.Action check)
        {
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COPY_END_END, end);
            Play.Shown(mediator);
            check();
            Play.Hide(mediator);
        }

        [Fact]
        public void The_end_of_an_expedition_secret_or_elite_copy_shows_its_own_result()
        {
            ShownAndHidden(WindowMediatorNameDefine.EXPEDITION_RESULT_MEDIATOR, End(10901, 1), () =>
            {
                Assert.NotNull(Play.Find("ExpeditionResultPF(Clone)/winContainer"));
                Assert.Null(Play.Find("ExpeditionResultPF(Clone)/loseContainer"));
            });
            ShownAndHidden(WindowMediatorNameDefine.EXPEDITION_RESULT_MEDIATOR, End(10901, 0), () =>
                Assert.NotNull(Play.Find("ExpeditionResultPF(Clone)/loseContainer")));

            // A secret floor won with the server's next floor pending: its time, its award, and going on allowed.
            Play.Feed(new MessageSecretCopyNoti { copyid = 11302 }, MessageSecretCopyNoti.msgIdentifity);
            MessageCopyEndNoti secret = End(11301, 1);
            secret.time = 75;
            secret.vattr.Add(new AttrKeyValue { key = 9, value = 100 });
            ShownAndHidden(SecretResult, secret, () =>
            {
                Assert.Equal("75s", Play.Get<UILabelWrapper>("SecretCopyResultPF(Clone)/passTimeTxt/content").text);
                Assert.NotNull(Play.Find("SecretCopyResultPF(Clone)/awardCon"));
                Assert.True(Play.Get<UIImageButtonWrapper>("SecretCopyResultPF(Clone)/btnWinGoOn").isEnabled);
            });
            // The last floor: no going on.
            Play.Feed(new MessageSecretCopyNoti { copyid = -1 }, MessageSecretCopyNoti.msgIdentifity);
            ShownAndHidden(SecretResult, secret, () =>
            {
                Assert.False(Play.Get<UIImageButtonWrapper>("SecretCopyResultPF(Clone)/btnWinGoOn").isEnabled);
                Assert.Equal("Last floor", Play.Get<UILabelWrapper>("SecretCopyResultPF(Clone)/btnWinGoOn/imageLabel").text);
            });

            // An elite wipe: a row for each boss copy the server cleared, with its awards.
            MessageCopyEndNoti elite = End(10501, 1);
            CopyIDAttrKeyValue boss = new CopyIDAttrKeyValue { copyid = 10501 };
            boss.extraAttr.Add(new AttrKeyValue { key = 9, value = 300 });
            elite.ballextraAttr.Add(boss);
            ShownAndHidden(WindowMediatorNameDefine.ELITE_WIPE_RESULT_MEDIATOR, elite, () =>
            {
                Assert.Equal("Elite Cove", Play.Get<UILabelWrapper>("EliteWipeResultPF(Clone)/bossList/0/nameTxt").text);
                Assert.Equal("300", Play.Get<UILabelWrapper>("EliteWipeResultPF(Clone)/bossList/0/itemAwardList/0/labelTxt").text);
            });
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        [Fact]
        public void A_training_run_ends_with_the_awards_of_its_stages_and_a_pet_copy_with_no_retry()
        {
            // What BattleMediator sends after each training stage won.
            for (int stage = 0; stage < 2; stage++)
            {
                MessageCopyEndNoti won = End(12601, 1);
                won.vattr.Add(new AttrKeyValue { key = 9, value = 100 });
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.SAVE_XIUXING_COPY_REWARD, won);
            }
            ShownAndHidden(WindowMediatorNameDefine.XIUXING_RESULT_MEDIATOR, End(12601, 1), () =>
            {
                Assert.Equal("x200", Play.Get<XiuXingResultView>("XiuXingResultPF(Clone)").awardItemLabels[0].text);
                Assert.NotNull(Play.Find("XiuXingResultPF(Clone)/fightAgainButton"));
            });
            // A pet copy lost: no retry, no awards, its lose text.
            ShownAndHidden(WindowMediatorNameDefine.XIUXING_RESULT_MEDIATOR, End(12801, 0), () =>
            {
                Assert.Null(Play.Find("XiuXingResultPF(Clone)/fightAgainButton"));
                Assert.Null(Play.Find("XiuXingResultPF(Clone)/awardsContainer"));
                Assert.NotNull(Play.Find("XiuXingResultPF(Clone)/petLoseZiCon"));
            });
            // A pet copy won with a treasure left to dig: no result yet.
            MessageCopyEndNoti dig = End(12801, 1);
            dig.diguniqueid = "dig-1";
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COPY_END_END, dig);
            Play.Frames(10);
            Assert.False(Play.Visible(WindowMediatorNameDefine.XIUXING_RESULT_MEDIATOR));
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        /// <summary>A pet copy won with its chest to dig (item 1010, no free card, the server's details of its cards first): the
        /// dig shows at the copy's end, and once its cards are dealt its close ends the dig with the copy end's dig id.</summary>
        [Fact]
        public void A_chest_dug_at_a_copys_end_is_ended_by_its_close_with_the_copy_ends_dig_id()
        {
            const string Dig = "CommonWindowp2PF(Clone)/digWrapper/";
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.COPY_END_DIG_UID, "dig-7");
            com.bridano.v2.item.MessageDigItemDetailNoti chest = new com.bridano.v2.item.MessageDigItemDetailNoti { itemid = 1010 };
            chest.dropinfos.Add(new AttrKeyValue { key = 1001, value = 2 });
            Play.Feed(chest, 5445);
            MessageCopyEndNoti won = End(12801, 1);
            won.diguniqueid = "dig-7";
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COPY_END_END, won);
            Play.Shown("COMMON_WINDOW2_MEDIATOR");
            using (Play.Heard heard = new Play.Heard("END_DIG_DO"))
            {
                Play.Click(Dig + "btnStart");
                Play.RunUntil(() => Play.Find(Dig + "btnClose") != null);
                Play.Click(Dig + "btnClose");
                Play.RunUntil(() => !Play.Visible("COMMON_WINDOW2_MEDIATOR"));
                Assert.Equal("dig-7", heard.Body("END_DIG_DO"));
            }
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.COPY_END_DIG_UID, string.Empty);
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        private static void WantedTask(int status)
        {
            Play.Feed(new com.bridano.v2.quest.MessageQuestProgress { progress = new com.bridano.v2.quest.QuestInfoBase { questid = 11401, status = status } }, 6150);
        }

        /// <summary>The server's wanted targets: task 11401 hunts in copy 11401, dropping bag 2001.</summary>
        private static void WantedTarget()
        {
            com.bridano.v2.quest.MessageSendShowWantedQuestNoti wanted = new com.bridano.v2.quest.MessageSendShowWantedQuestNoti();
            wanted.targetlist.Add(new com.bridano.v2.quest.WantedTaskTarget { taskid = 11401, copyid = 11401, dropid = 2001 });
            Play.Feed(wanted, 6159);
        }

        [Fact]
        public void A_wanted_target_can_be_fought_while_its_task_is_on_and_the_win_hands_the_task_in()
        {
            WantedTarget();
            WantedTask(3);
            // What the wanted spot on the sea sends: a target already hunted shows its kill mark and no fight.
            ApplicationFacade.getInstance().SendNotification("OPEN_WANTED_COPY_DETAILS", 11401);
            Play.Shown(WindowMediatorNameDefine.WANTED_FIGHT_MEDIATOR);
            Assert.Equal("Bounty Hunt", Play.Get<UILabelWrapper>("WantedFightPF(Clone)/nameTxt").text);
            Assert.NotNull(Play.Find("WantedFightPF(Clone)/killSP"));
            Assert.Null(Play.Find("WantedFightPF(Clone)/btnFight"));
            Play.Hide(WindowMediatorNameDefine.WANTED_FIGHT_MEDIATOR);

            WantedTask(2);
            ApplicationFacade.getInstance().SendNotification("OPEN_WANTED_COPY_DETAILS", 11401);
            Play.Shown(WindowMediatorNameDefine.WANTED_FIGHT_MEDIATOR);
            Assert.Null(Play.Find("WantedFightPF(Clone)/killSP"));
            Assert.NotNull(Play.Find("WantedFightPF(Clone)/btnFight"));
            Assert.Equal(11401, Play.Get<UIImageButtonWrapper>("WantedFightPF(Clone)/btnFight").getParam());
            Play.Hide(WindowMediatorNameDefine.WANTED_FIGHT_MEDIATOR);

            // The hunt won (the server marks the task done): the result hands the task in.
            WantedTask(3);
            using (Play.Heard heard = new Play.Heard("COMMIT_TASK_DO", "COMMIT_TASK_END"))
            {
                ShownAndHidden(WindowMediatorNameDefine.WANTED_RESULT_MEDIATOR, End(11401, 1), () =>
                {
                    Assert.Equal("Bounty Hunt", Play.Get<UILabelWrapper>("WantedResultPF(Clone)/nameTxt").text);
                    Assert.NotNull(Play.Find("WantedResultPF(Clone)/winContainer"));
                    Play.RunUntil(() => heard.Has("COMMIT_TASK_END"));
                    Assert.Equal(11401, heard.Body("COMMIT_TASK_DO"));
                });
            }
            Play.DismissPrompt();
            TaskTests.TakeTheAward();
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        /// <summary>The wanted spot as a user reaches it: with the server's target under way, the city's world map "Bounty Hunt"
        /// walks the role to the spot; walking up to it (its trigger area) ends the route, which runs the spot's event (the
        /// wanted window), and with the target known goes on into the hunt's copy on its fight level, its pirate standing,
        /// whether the window is fought or not, and its stick walks the role; back in the city, the stick walks the role.</summary>
        [Fact]
        public void The_world_maps_bounty_route_leads_to_the_wanted_spot_whose_arrival_enters_the_hunt()
        {
            WantedTarget();
            WantedTask(2);
            using (Play.Heard heard = new Play.Heard("OPEN_WANTED_COPY_DETAILS", "ENTER_SINGLE_COPY_DO", "REQ_SERVER_ENTER_SCENE_DO"))
            {
                LoggedInGame.Input("click UIRoot/Camera/topRight/StSmallMapPF(Clone)/btnMap");
                LoggedInGame.Until("the world map", () => LoggedInGame.IsWindowShown("NEW_MAP_MEDIATOR"));
                Assert.Equal("Bounty Hunt", AreaSteps.Text("UIRoot/Camera/center/StMapPF(Clone)/uiNpcContainer/5/imageLabel"));
                LoggedInGame.Input("click UIRoot/Camera/center/StMapPF(Clone)/uiNpcContainer/5");
                Battle.Fighting();
                Assert.Equal(11401, heard.Body("OPEN_WANTED_COPY_DETAILS"));
                Assert.Equal(11401, heard.Body("ENTER_SINGLE_COPY_DO"));
                Assert.Equal(2014, heard.Body("REQ_SERVER_ENTER_SCENE_DO"));
                Assert.Equal(11401, Battle.Controller.getCurrentCopyId());
                Assert.True(Battle.Fighter(Battle.Pirate).getRoleData().getCurrentHP() > 0);
                // The hunt's stick shows and walks the role.
                UnityEngine.Vector3 from = Battle.Fighter(GameCommonInfo.MY_UID).getFighter().getPosition();
                MapTests.Walk(UnityEngine.Vector2.left, 30);
                Assert.True(UnityEngine.Vector3.Distance(from, Battle.Fighter(GameCommonInfo.MY_UID).getFighter().getPosition()) > 1f);
            }
            // The hunt returns to the sea.
            Play.LeaveCopy("PROCESS_END_WANTED_COPY", 11401);
            AreaSteps.BackToCity();
            MapTests.StickMoves();
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        private const string SecretResult = "SECRET_COPY_RESULT_MEDIATOR";

        /// <summary>What BattleMediator sends when a secret floor's time runs out.</summary>
        private static void SecretTimeOut()
        {
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_COPY_DEAD_TIME, End(11301, 0));
            Play.Frames(5);
        }

        [Fact]
        public void When_a_secret_floor_runs_out_of_time_a_vip_buys_more_time_once_with_copper()
        {
            using (Play.Heard heard = new Play.Heard("COPY_END_DO", "COPY_RESCUE_DO", "COPY_RESCUE_END", "ASK_OPEN_VIP"))
            {
                // Without the VIP level that buys time the copy ends at once.
                SecretTimeOut();
                Assert.True(heard.Has("COPY_END_DO"));
                Assert.False(Play.Visible(WindowMediatorNameDefine.TOWER_DEAD_MEDIATOR));
                if (Play.Visible(SecretResult))
                    Play.Hide(SecretResult);
                heard.All.Clear();

                Play.Value(kValueType.enmValueType_VipLevel, 1);
                Play.Value(kValueType.enmValueType_Coin, 10);
                SecretTimeOut();
                Play.Shown(WindowMediatorNameDefine.TOWER_DEAD_MEDIATOR);
                Assert.Equal("X50", Play.Get<UIImageButtonWrapper>("TowerDeadPF(Clone)/btnTimeNoraml").m_userLabel.text);
                Assert.Equal("30S", Play.Get<UILabelWrapper>("TowerDeadPF(Clone)/addNorTimeTxt").text);
                // Too little copper: the VIP offer instead of a request.
                Play.Click("TowerDeadPF(Clone)/btnTimeNoraml");
                Assert.True(heard.Has("ASK_OPEN_VIP"));
                Assert.False(heard.Has("COPY_RESCUE_DO"));
                Play.Click("PromptPF(Clone)/confirm/container/cancel");

                Play.Value(kValueType.enmValueType_Coin, 500);
                Play.Click("TowerDeadPF(Clone)/btnTimeNoraml");
                Play.RunUntil(() => heard.Has("COPY_RESCUE_END"));
                Assert.Equal(13, ((KeyValueVO)heard.Body("COPY_RESCUE_DO")).m_key);
                Play.RunUntil(() => !Play.Visible(WindowMediatorNameDefine.TOWER_DEAD_MEDIATOR));
                Assert.Equal(1, AppCC.instance.copyController.getCopyExtendCount(13));

                // The time bought once, the next time out ends the copy.
                heard.All.Clear();
                SecretTimeOut();
                Assert.True(heard.Has("COPY_END_DO"));
                Assert.False(Play.Visible(WindowMediatorNameDefine.TOWER_DEAD_MEDIATOR));
            }
            if (Play.Visible(SecretResult))
                Play.Hide(SecretResult);
            Play.Value(kValueType.enmValueType_VipLevel, 0);
            // A VIP level never drops in the game: the day limits' totals (VIP 1's since the rise) are VIP 0's again.
            AppCC.instance.myPlayerController.refreshDayLimit();
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        [Fact]
        public void A_secret_floor_entered_from_its_path_is_fought_and_its_win_goes_on_to_the_next_floor_until_the_last_returns()
        {
            // The secret floors' window, as its window path opens it.
            ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH_BY_PATHID", 1607);
            Play.Shown(WindowMediatorNameDefine.SECRET_FIGHT_MEDIATOR);
            Play.Hide(WindowMediatorNameDefine.SECRET_FIGHT_MEDIATOR);
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            // The server's floor for the player: 11301 (floor 1).
            Play.Feed(new MessageSecretCopyNoti { copyid = 11301 }, MessageSecretCopyNoti.msgIdentifity);
            using (Play.Heard heard = new Play.Heard("ENTER_SINGLE_COPY_DO", "EXIT_BATTLE_COPY_NOTI"))
            {
                ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH_BY_PATHID", 1608);
                Play.RunUntil(() => ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING, 60);
                Assert.Equal(11301, heard.Body("ENTER_SINGLE_COPY_DO"));
                Assert.Equal(2013, AreaSteps.Scene);
                Assert.Equal("1", Play.Get<TextFieldWrapper>("BattlePF(Clone)/secretBarWrapper/centTxt").m_label.text);

                // The server: the floor won in 40 s with its extra awards, the next floor open.
                Play.Feed(new MessageSecretCopyNoti { copyid = 11302 }, MessageSecretCopyNoti.msgIdentifity);
                MessageCopyEndNoti won = End(11301, 1);
                won.time = 40;
                CopyIDAttrKeyValue extra = new CopyIDAttrKeyValue { copyid = 11301 };
                extra.extraAttr.Add(new AttrKeyValue { key = 9, value = 50 });
                won.ballextraAttr.Add(extra);
                Play.Feed(won, MessageCopyEndNoti.msgIdentifity);
                Play.Shown(SecretResult);
                Play.Click("SecretCopyResultPF(Clone)/btnWinGoOn");
                Play.Shown(WindowMediatorNameDefine.SECRET_EXTRA_MEDIATOR);
                Assert.Equal("Next: floor 2", Play.Get<TextFieldWrapper>("SecretExtraPF(Clone)/nextCopyTxt").m_label.text);
                Assert.Equal("Secret Grotto", Play.Get<TextFieldWrapper>("SecretExtraPF(Clone)/MyGrid/item(Clone)/floorCoinTxt").m_label.text);
                Assert.Equal("50", Play.Get<UILabelWrapper>("SecretExtraPF(Clone)/MyGrid/item(Clone)/itemAwardList/0/labelTxt").text);
                // Going on: its close asks for the next floor, which is fought in turn.
                heard.All.Clear();
                Play.Click("SecretExtraPF(Clone)/extraCloseBtn");
                Play.RunUntil(() => heard.Has("ENTER_SINGLE_COPY_DO") && ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING, 60);
                Assert.Equal(11301, heard.Body("EXIT_BATTLE_COPY_NOTI"));
                Assert.Equal(11302, heard.Body("ENTER_SINGLE_COPY_DO"));
                Assert.Equal("2", Play.Get<TextFieldWrapper>("BattlePF(Clone)/secretBarWrapper/centTxt").m_label.text);

                // The last floor won: the result's close shows the extra awards, whose close leaves the copy back to the city.
                Play.Feed(new MessageSecretCopyNoti { copyid = -1 }, MessageSecretCopyNoti.msgIdentifity);
                Play.Feed(End(11302, 1), MessageCopyEndNoti.msgIdentifity);
                Play.Shown(SecretResult);
                Play.Click("SecretCopyResultPF(Clone)/btnWinClose");
                Play.Shown(WindowMediatorNameDefine.SECRET_EXTRA_MEDIATOR);
                heard.All.Clear();
                Play.Click("SecretExtraPF(Clone)/extraCloseBtn");
                Play.RunUntil(() => System.Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown), 60);
                Assert.Equal(11302, heard.Body("EXIT_BATTLE_COPY_NOTI"));
                Assert.False(heard.Has("ENTER_SINGLE_COPY_DO"));
            }
            Play.RunUntil(() => System.Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown), 60);
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        /// <summary>The server's word on an activity (7937): its state (2 running, 3 ended).</summary>
        private static void Activity(int id, int state)
        {
            com.bridano.v2.activity.MessageActivityInfoNoti info = new com.bridano.v2.activity.MessageActivityInfoNoti();
            info.activityinfo.Add(new com.bridano.v2.activity.ClientActivityInfo { activityid = id, state = state });
            Play.Feed(info, 7937);
        }

        /// <summary>What the course's triggers in the climb's level keep in a global variable (the step or distance reached).</summary>
        private static void Course(string name, UIVariable value)
        {
            value.name = name;
            UIVariablePool.instance.getGlobalMap()[name] = value;
        }

        private const string Floor100 = "Floor100PF(Clone)/";

        [Fact]
        public void The_hundred_floors_entered_on_the_servers_word_report_each_new_best_floor_and_end_with_the_activity()
        {
            // The role's fight attributes, which the end report carries.
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            Activity(3, 2);
            using (Play.Heard heard = new Play.Heard("GET_ACT_RANK_DATA_DO", "UPDATE_100_DATE_DO", "COPY_END_DO"))
            {
                // The server sends the player into the climb's copy (activity 3, of the hundred floors' type).
                Play.Feed(new MessageActivityCopyEnterNoti { activityid = 3, sceneid = 13001 }, MessageActivityCopyEnterNoti.msgIdentifity);
                Play.RunUntil(() => Play.Visible(WindowMediatorNameDefine.FLOOR_100_MEDIATOR), 60);
                Assert.Equal(2030, AreaSteps.Scene);
                Assert.Equal(3, heard.Body("GET_ACT_RANK_DATA_DO"));
                // The ranking it asked for, the player first; then the player's best so far, floor 5.
                MessageActivityCopyAllDataInfoNoti rank = new MessageActivityCopyAllDataInfoNoti();
                rank.players.Add(new ClientActivityCopyPlayerInfo { name = "Alice", playerid = GameCommonInfo.MY_UID, floor = 5 });
                Play.Feed(rank, MessageActivityCopyAllDataInfoNoti.msgIdentifity);
                Assert.Equal("1", Play.Get<UILabelWrapper>(Floor100 + "selfRankLabel/label").text);
                Play.Feed(new MessageActivityCopyMyDataNoti { floor = 5 }, MessageActivityCopyMyDataNoti.msgIdentifity);
                Assert.Equal("5", Play.Get<UILabelWrapper>(Floor100 + "selfRankLabel/content2").text);

                // Step 16 is floor 4, below the best: nothing is reported. Step 22 is floor 7: reported once.
                Course("step", new UIFloatVariable(16f));
                Play.Frames(10);
                Assert.False(heard.Has("UPDATE_100_DATE_DO"));
                Course("step", new UIFloatVariable(22f));
                Play.RunUntil(() => heard.Has("UPDATE_100_DATE_DO"));
                MessageMyActivityCopyDataReq best = (MessageMyActivityCopyDataReq)heard.Body("UPDATE_100_DATE_DO");
                Assert.Equal(7, best.floor);
                Assert.Equal(3, best.activityid);
                Play.Frames(10);
                Assert.Single(heard.All.FindAll(kv => kv.Key == "UPDATE_100_DATE_DO"));

                // The activity's end ends the climb as passed.
                Activity(3, 3);
                Play.RunUntil(() => heard.Has("COPY_END_DO"));
                Assert.Equal(13001, ((MessageCopyEndNoti)heard.Body("COPY_END_DO")).copyid);
            }
            UIVariablePool.instance.getGlobalMap().Remove("step");
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.PROCESS_END_20_COPY, 13001);
            Play.RunUntil(() => System.Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown), 60);
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        [Fact]
        public void The_hundred_meters_report_the_distance_once_it_reaches_the_best_and_end_with_the_activity()
        {
            // The role's fight attributes, which the end report carries.
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            Activity(4, 2);
            using (Play.Heard heard = new Play.Heard("UPDATE_100_DATE_DO", "COPY_END_DO"))
            {
                Play.Feed(new MessageActivityCopyEnterNoti { activityid = 4, sceneid = 13101 }, MessageActivityCopyEnterNoti.msgIdentifity);
                Play.RunUntil(() => Play.Visible(WindowMediatorNameDefine.METER_100_MEDIATOR), 60);
                Assert.Equal(2031, AreaSteps.Scene);
                // The player's best so far, 50 m: 40 m is not reported, 50 m (the best reached again) is.
                Play.Feed(new MessageActivityCopyMyDataNoti { floor = 50 }, MessageActivityCopyMyDataNoti.msgIdentifity);
                Course("far", new UIIntVariable("far", 40));
                Play.Frames(5);
                heard.All.Clear();
                Play.Frames(10);
                Assert.False(heard.Has("UPDATE_100_DATE_DO"));
                Course("far", new UIIntVariable("far", 50));
                Play.RunUntil(() => heard.Has("UPDATE_100_DATE_DO"));
                Assert.Equal(50, ((MessageMyActivityCopyDataReq)heard.Body("UPDATE_100_DATE_DO")).floor);

                Activity(4, 3);
                Play.RunUntil(() => heard.Has("COPY_END_DO"));
                Assert.Equal(13101, ((MessageCopyEndNoti)heard.Body("COPY_END_DO")).copyid);
            }
            UIVariablePool.instance.getGlobalMap().Remove("far");
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.PROCESS_END_21_COPY, 13101);
            Play.RunUntil(() => System.Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown), 60);
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        [Fact]
        public void The_hundred_floors_and_meters_are_listed_with_the_timed_activities_and_their_go_button_asks_to_join()
        {
            Activity(3, 2);
            Activity(4, 2);
            Social.Open(Social.Top + "huodong", "HUO_DONG_MEDIATOR");
            using (Play.Heard heard = new Play.Heard("JOIN_ACITIVITY_DO"))
            try
            {
                string list = Social.Window("HuoDongPF") + "timeWrapper/";
                Social.Click(Play.Find(Social.Window("HuoDongPF") + "btnTime"));
                foreach (int id in new[] { 3, 4 })
                {
                    heard.All.Clear();
                    Social.Click(Social.Row(list + "MyGrid", "imageLabel", id == 3 ? "Hundred floors" : "Hundred meters").gameObject);
                    Social.Click(Play.Find(list + "btnFun"));
                    Play.RunUntil(() => heard.Has("JOIN_ACITIVITY_DO"));
                    Assert.Equal(id, ((KeyValueVO)heard.Body("JOIN_ACITIVITY_DO")).m_key);
                }
            }
            finally
            {
                Social.Close("HUO_DONG_MEDIATOR");
                Activity(3, 3);
                Activity(4, 3);
            }
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        [Fact]
        public void The_single_duels_history_button_lists_the_servers_matches_latest_first()
        {
            // The single duel as the arena's list opens it, with the server's record and ranking.
            ApplicationFacade.getInstance().SendNotification("OPEN_SINGLE_SCORE");
            Play.Feed(new com.bridano.v2.pkmatch.MessageSinglePKScoreListNoti { my_player = new com.bridano.v2.pkmatch.ClientSinglePKScorePlayerInfo { charid = GameCommonInfo.MY_UID, score = 20, rank = 3 } }, 16705);
            Play.Feed(new com.bridano.v2.pkmatch.MessageSinglePKScoreRankInfoNoti(), 16711);
            Play.Shown(WindowMediatorNameDefine.SINGLE_SCORE_MEDIATOR);
            using (Play.Heard heard = new Play.Heard("GET_SINGLE_SCORE_HISTORY_DO"))
            {
                Play.Click("SingleScorePF(Clone)/btnHistory");
                Play.Shown(WindowMediatorNameDefine.SINGLE_SCORE_WINDOW_MEDIATOR);
                Assert.True(heard.Has("GET_SINGLE_SCORE_HISTORY_DO"));
            }
            // The server's matches, oldest first: a win of 12 points over Bob, then a loss of 5 to Carl.
            com.bridano.v2.pkmatch.MessageSinglePKScoreMatchInfoNoti history = new com.bridano.v2.pkmatch.MessageSinglePKScoreMatchInfoNoti();
            history.infos.Add(new com.bridano.v2.pkmatch.ClientSinglePKScoreSingleMatchInfo { home = 1, win = 1, alter = 12, pk_charid = GameCommonInfo.MY_UID + 1,
                roles = { new com.bridano.v2.pkmatch.ClientSingleRoleInfo { name = "Bob", zoneid = 1, career = 1, pkpower = 300 } } });
            history.infos.Add(new com.bridano.v2.pkmatch.ClientSinglePKScoreSingleMatchInfo { home = 0, win = 0, alter = -5, pk_charid = GameCommonInfo.MY_UID + 2,
                roles = { new com.bridano.v2.pkmatch.ClientSingleRoleInfo { name = "Carl", zoneid = 1, career = 2, pkpower = 200 } } });
            Play.Feed(history, 16709);
            UnityEngine.Transform grid = Play.Get<UnityEngine.Transform>("SingleScoreWindowPF(Clone)/historyWrapper/MyGrid");
            System.Collections.Generic.List<PkScoreReportItemWrapper> rows = new System.Collections.Generic.List<PkScoreReportItemWrapper>();
            for (int i = 0; i < grid.childCount; i++)
                if (grid.GetChild(i).gameObject.activeSelf)
                    rows.Add(grid.GetChild(i).GetComponent<PkScoreReportItemWrapper>());
            Assert.Equal(2, rows.Count);
            PkScoreReportItemWrapper latest = rows[0], older = rows[1];
            Assert.Contains("Carl", latest.m_bandTxt.text);
            Assert.Equal("-5", latest.m_scoreTxt.m_content.text);
            Assert.Contains("Bob", older.m_bandTxt.text);
            Assert.Equal("+12", older.m_scoreTxt.m_label.text);

            Play.Click("SingleScoreWindowPF(Clone)/historyWrapper/btnClose");
            Play.RunUntil(() => !Play.Visible(WindowMediatorNameDefine.SINGLE_SCORE_WINDOW_MEDIATOR));
            Play.Hide(WindowMediatorNameDefine.SINGLE_SCORE_MEDIATOR);
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        private const string Elite = "ElitePF(Clone)/";

        /// <summary>On the isle 1102, with boss bag 105 open on the server (its elite info), elite spot 1 shows its bag; a tap on it
        /// (what the scene's click on its collider hands on) enters the floor's copy, whose level holds the bosses.</summary>
        private static void EnterEliteFloor()
        {
            ApplicationFacade.getInstance().SendNotification("REQ_SERVER_ENTER_SCENE_DO", 1102);
            AreaSteps.UntilIn(1102);
            MessageOtherIslandInfoNoti island = new MessageOtherIslandInfoNoti { islandid = 500 };
            island.opencopybag.Add(105);
            Play.Feed(island, MessageOtherIslandInfoNoti.msgIdentifity);
            CopyBagNPCItem spot = (CopyBagNPCItem)AppCC.instance.terrainApplicationController().getStaticNPC(1102109);
            Assert.True(spot.isVisible());
            Assert.Equal("Elite Cove", spot.m_labelTxt.text);
            ((PlayerWithTerrainMediator)ApplicationFacade.getInstance().RetrieveMediator("PLAYER_WITH_MEDIATOR")).onClickStaticNPC(spot);
            Play.RunUntil(() => Play.Visible(WindowMediatorNameDefine.ELITE_MEDIATOR), 60);
            Play.Frames(5);
        }

        [Fact]
        public void The_elite_info_opens_its_bags_and_its_copies_each_by_their_own_ids()
        {
            MessageOtherIslandInfoNoti island = new MessageOtherIslandInfoNoti { islandid = 500 };
            island.opencopybag.Add(105);
            island.opencopyid.Add(10501);
            Play.Feed(island, MessageOtherIslandInfoNoti.msgIdentifity);
            ICopyApplicationController copies = AppCC.instance.copyApplicationController();
            Assert.Equal(CopyConfigData.NOT_FINISH, copies.getEliteCopyBagState(105));
            Assert.Equal(CopyConfigData.NOT_FINISH, copies.getEliteCopyState(10501));
            Assert.Equal(CopyConfigData.NOT_START, copies.getEliteCopyState(105));
        }

        [Fact]
        public void An_elite_spot_enters_its_floor_where_the_picked_bosses_are_fought_while_fights_are_left()
        {
            using (Play.Heard heard = new Play.Heard("ENTER_SINGLE_COPY_DO", "REQ_SERVER_ENTER_SCENE_DO", "ADD_DYNAMIC_KILL_TARGET", "TRY_ENTER_REAL_ELITE_COPY"))
            {
                EnterEliteFloor();
                Assert.Equal(10500, heard.Body("ENTER_SINGLE_COPY_DO"));
                Assert.Equal(2005, AreaSteps.Scene);
                Assert.Equal("Elite Floor", Play.Get<UILabelWrapper>(Elite + "titleTxt").text);
                Assert.Equal("Fights left: 0", Play.Get<TextFieldWrapper>(Elite + "leftcountTxt").m_content.text);
                Assert.Null(Play.Find(Elite + "btnFight"));

                // A touch on the boss picks it: its head and the fight button show.
                Play.Click(Elite + "sceneBtnDelegate");
                Assert.Equal("Elite Cove", Play.Get<UILabelWrapper>(Elite + "HeadList/0/nameTxt").text);
                Assert.Equal("Elite_1", Play.Get<UISpriteWrapper>(Elite + "vsCountSP").spriteName);
                // No fight left today: the prompt, no fight.
                Play.DismissPrompt();
                Play.Click(Elite + "btnFight");
                Assert.Contains("Not enough fights left for 1 bosses", Play.Prompt());
                Assert.False(heard.Has("TRY_ENTER_REAL_ELITE_COPY"));
                Play.DismissPrompt();

                // One fight bought: the picked boss joins the fight.
                DayLimit(kDayLimitType.enmDayLimitType_BuyEliteCopyCount, 1);
                Assert.Equal("Fights left: 1", Play.Get<TextFieldWrapper>(Elite + "leftcountTxt").m_content.text);
                Play.Click(Elite + "btnFight");
                Play.RunUntil(() => !Play.Visible(WindowMediatorNameDefine.ELITE_MEDIATOR));
                Assert.Equal(10500, heard.Body("TRY_ENTER_REAL_ELITE_COPY"));
                Assert.Equal(200501, heard.Body("ADD_DYNAMIC_KILL_TARGET"));
                Assert.NotNull(ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(200501));
            }
            DayLimit(kDayLimitType.enmDayLimitType_BuyEliteCopyCount, 0);
            Play.LeaveCopy("PROCESS_END_ELITE_COPY", 10500);
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        [Fact]
        public void The_world_boss_is_entered_from_its_activity_while_it_runs_and_its_end_ranks_the_damage()
        {
            using (Play.Heard heard = new Play.Heard("JOIN_ACITIVITY_DO", "REQ_SERVER_ENTER_SCENE_DO", "LEAVE_ACITIVITY_DO", "TEAM_COPY_REVIVE_AUTO_DO", "TEAM_COPY_REVIVE_DO"))
            {
                // Before it runs, the activity's enter button (its path 1605) only tells so.
                Activity(5, 4);
                Play.DismissPrompt();
                ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH_BY_PATHID", 1605);
                Play.RunUntil(() => (Play.Prompt() ?? "").Contains("The event is not open now"));
                Play.DismissPrompt();
                Assert.False(heard.Has("JOIN_ACITIVITY_DO"));

                Activity(5, 2);
                ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH_BY_PATHID", 1605);
                Play.RunUntil(() => heard.Has("JOIN_ACITIVITY_DO"));
                Assert.Equal(5, ((KeyValueVO)heard.Body("JOIN_ACITIVITY_DO")).m_key);
                // The server sends the player into the boss's lair; its fight opens the boss window.
                Play.Feed(new MessageBossCopyEnterNoti { sceneid = 2022 }, MessageBossCopyEnterNoti.msgIdentifity);
                Play.RunUntil(() => Play.Visible(WindowMediatorNameDefine.WORLD_BOSS_MEDIATOR), 60);
                Assert.Equal(2022, heard.Body("REQ_SERVER_ENTER_SCENE_DO"));
                // The activity runs, but no boss phase has reached its fight: the window keeps the keys locked.
                Assert.False(ApplicationControllerCenter.getInstance().myPlayerApplicationController().isEnableKeyControl());

                // The server's damage ranking: Bob 300, Alice 100.
                MessageBattleFightInfoNoti ranking = new MessageBattleFightInfoNoti { total_hurt = 400 };
                ranking.players.Add(new ClientBattleFightPlayerInfo { playerid = GameCommonInfo.MY_UID + 1, name = "Bob", hurt = 300, career = 1 });
                ranking.players.Add(new ClientBattleFightPlayerInfo { playerid = GameCommonInfo.MY_UID, name = "Alice", hurt = 100, career = 2 });
                Play.Feed(ranking, MessageBattleFightInfoNoti.msgIdentifity);
                Assert.Equal("Bob", Play.Get<UILabelWrapper>("WorldBossPF(Clone)/rankListIDLabels/0/content").text);
                Assert.Equal("2", Play.Get<UILabelWrapper>("WorldBossPF(Clone)/selfRankLabel/label").text);

                // The server: the boss felled the player. Its first revive costs 10 copper (const 91), too much for 5: the
                // window counts down to the revive the battle asks for by itself.
                int copper = Copper;
                Play.Value(kValueType.enmValueType_Coin, 5);
                Play.Feed(new MessageTeamCopyReviveNoti { cd = 2, revivetimes = 0 }, MessageTeamCopyReviveNoti.msgIdentifity);
                Play.RunUntil(() => Play.Find("WorldBossPF(Clone)/reviveContainer") != null);
                Assert.Equal("10", Play.Get<UILabelWrapper>("WorldBossPF(Clone)/costTxt/label").text);
                Assert.False(Play.Get<UIImageButtonWrapper>("WorldBossPF(Clone)/reviveButton").isEnabled);
                Play.RunUntil(() => heard.Has("TEAM_COPY_REVIVE_AUTO_DO"));
                Play.Feed(new MessageTeamCopyReviveNoti { cd = 0, revivetimes = 1 }, MessageTeamCopyReviveNoti.msgIdentifity);
                Play.RunUntil(() => Play.Find("WorldBossPF(Clone)/reviveContainer") == null);
                Assert.False(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.PLAYER_DEAD_STATE_IN_WORLDBOSS));
                // The second fall costs 100 copper: with 500 the revive button pays for it at once.
                Play.Value(kValueType.enmValueType_Coin, 500);
                Play.Feed(new MessageTeamCopyReviveNoti { cd = 2, revivetimes = 1 }, MessageTeamCopyReviveNoti.msgIdentifity);
                Play.RunUntil(() => Play.Find("WorldBossPF(Clone)/reviveContainer") != null);
                Assert.Equal("100", Play.Get<UILabelWrapper>("WorldBossPF(Clone)/costTxt/label").text);
                Play.Click("WorldBossPF(Clone)/reviveButton");
                Assert.True(heard.Has("TEAM_COPY_REVIVE_DO"));
                Play.Feed(new MessageTeamCopyReviveNoti { cd = 0, revivetimes = 2 }, MessageTeamCopyReviveNoti.msgIdentifity);
                Play.RunUntil(() => Play.Find("WorldBossPF(Clone)/reviveContainer") == null);
                Play.Value(kValueType.enmValueType_Coin, copper);

                // The activity's end shows the ranking.
                Activity(5, 3);
                Play.Shown(WindowMediatorNameDefine.WORLD_BOSS_RESULT_MEDIATOR);
                Assert.Equal("Bob", Play.Get<UILabelWrapper>("WorldBossResultPF(Clone)/grid/item(Clone)/nameTxt").text);
                Assert.Equal("300", Play.Get<UILabelWrapper>("WorldBossResultPF(Clone)/grid/item(Clone)/demageTxt").text);
                Play.Click("WorldBossResultPF(Clone)/btnClose");
                Play.RunUntil(() => heard.Has("LEAVE_ACITIVITY_DO"));
            }
            Play.RunUntil(() => System.Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown), 60);
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        [Fact]
        public void A_fall_in_an_elite_fight_offers_one_revive_whose_click_pays_copper_for_it()
        {
            // A weak role (2 HP), as the server sends it.
            Battle.RoleFromServer(1, 50, 2, 10, 3, 2, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 2, 10, 100);
            Play.Value(kValueType.enmValueType_Coin, 10);
            EnterEliteFloor();
            Play.Click(Elite + "sceneBtnDelegate");
            DayLimit(kDayLimitType.enmDayLimitType_BuyEliteCopyCount, 1);
            using (Play.Heard heard = new Play.Heard("SINGLE_COPY_REVIVE_DO", "SINGLE_COPY_REVIVE_END", "ASK_UP_VIP"))
            {
                // The boss strikes the role until it falls: an elite fight (copy_fight row of type 5) offers a revive.
                Play.Click(Elite + "btnFight");
                Play.RunUntil(() => Play.Visible(WindowMediatorNameDefine.REVIVE_MEDIATOR), 60);
                Assert.Equal("x20", Play.Get<UILabelWrapper>("RevivePF(Clone)/reviveCostLabel").text);
                // 10 copper is too little: the VIP offer, no request.
                Play.Click("RevivePF(Clone)/reviveButton");
                Assert.True(heard.Has("ASK_UP_VIP"));
                Assert.False(heard.Has("SINGLE_COPY_REVIVE_DO"));
                Play.Click("PromptPF(Clone)/confirm/container/cancel");

                Play.Value(kValueType.enmValueType_Coin, 500);
                Play.Click("RevivePF(Clone)/reviveButton");
                Play.RunUntil(() => heard.Has("SINGLE_COPY_REVIVE_END"));
                Assert.Equal(5, ((KeyValue)heard.Body("SINGLE_COPY_REVIVE_DO")).nKey);
                Assert.Equal(0, ((KeyValue)heard.Body("SINGLE_COPY_REVIVE_DO")).nValue);
                Play.RunUntil(() => !Play.Visible(WindowMediatorNameDefine.REVIVE_MEDIATOR));
                Assert.Equal(1, ApplicationControllerCenter.getInstance().battleApplicationController().getReviveCount());
            }
            DayLimit(kDayLimitType.enmDayLimitType_BuyEliteCopyCount, 0);
            ApplicationFacade.getInstance().SendNotification("PROCESS_END_ELITE_COPY", 10500);
            Play.RunUntil(() => System.Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown), 60);
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        private const string DayShop = "DayCopyShopPF(Clone)/";

        [Fact]
        public void The_day_copy_shop_sells_the_servers_goods_for_risk_points_only_to_who_has_them()
        {
            using (Play.Heard heard = new Play.Heard("GET_MG_SHOP_DO", "BUY_MG_SHOP_DO"))
            {
                // Where the game's links lead to it: its path (a window path).
                ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH_BY_PATHID", 1606);
                Play.Shown(WindowMediatorNameDefine.DAYCOPY_SHOP_MEDIATOR);
                Assert.Equal(5, heard.Body("GET_MG_SHOP_DO"));
                // The server's goods of shop 5: goods 501, a healing potion for 10 risk points.
                com.bridano.v2.shop.MessageShopInfoNoti goods = new com.bridano.v2.shop.MessageShopInfoNoti { shoptype = 5 };
                goods.items.Add(new AttrKeyValue { key = 501, value = 0 });
                Play.Feed(goods, com.bridano.v2.shop.MessageShopInfoNoti.msgIdentifity);
                Assert.Equal("Healing Potion", Play.Get<UILabelWrapper>(DayShop + "nameTxt/label").text);
                Assert.Equal("10", Play.Get<UILabelWrapper>(DayShop + "mySelectList/0/labelTxt").text);
                // No points: no buying.
                Assert.Equal("0", Play.Get<UILabelWrapper>(DayShop + "myScoreTxt/content").text);
                Assert.False(Play.Get<UIImageButtonWrapper>(DayShop + "btnBuy").isEnabled);

                Play.Value(kValueType.enmValueType_RiskPoint, 50);
                Assert.Equal("50", Play.Get<UILabelWrapper>(DayShop + "myScoreTxt/content").text);
                Play.Click(DayShop + "mySelectList/0");
                Assert.True(Play.Get<UIImageButtonWrapper>(DayShop + "btnBuy").isEnabled);
                Play.Click(DayShop + "btnBuy");
                Play.RunUntil(() => AppCC.instance.itemController.getMgShopItem(5, 501).value == 1);
                Assert.Equal(501, ((KeyValueVO)heard.Body("BUY_MG_SHOP_DO")).m_value);
            }
            Play.Value(kValueType.enmValueType_RiskPoint, 0);
            Play.Click(DayShop + "btnClose");
            Play.RunUntil(() => !Play.Visible(WindowMediatorNameDefine.DAYCOPY_SHOP_MEDIATOR));
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        #region Expedition
        private const string ExpeditionEntry = "ExpeditionEntryPF(Clone)/";
        private const string ExpeditionFight = "ExpeditionFightPF(Clone)/";

        private const string Foe = "part1/pass/fight";

        /// <summary>A spot of the current scene (a static NPC of its level): walking up to it and a tap on its offer.</summary>
        private static void Spot(int npcId, string offer)
        {
            SeaTests.Open(AppCC.instance.terrainApplicationController().getStaticNPC(npcId), offer);
        }

        [Fact]
        public void The_expedition_gate_leads_to_the_first_gate_whose_foe_offers_its_fight_won_in_the_fight_part_with_the_expedition_result()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            using (Play.Heard heard = new Play.Heard("GET_EXPEDITION_INFO_DO", "EXPEDITION_START_PK_DO", "ENTER_EXPEDITION_COPY", "COPY_END_DO"))
            {
                // The city's expedition gate sends the player to the expedition scene, which asks the server for its state.
                Spot(1001902, "Set out");
                Play.RunUntil(() => heard.Has("GET_EXPEDITION_INFO_DO"), 60);
                Assert.Equal(GameCommonInfo.YZ_SCENE, AreaSteps.Scene);
                // The server: gate 1 is being fought, against Bob.
                com.bridano.v2.expedition.MessageSendExpeditionInfoNoti info = new com.bridano.v2.expedition.MessageSendExpeditionInfoNoti
                    { passgate = 1, gatestatus = 0, targetcharid = 9001, targetzoneid = 1, name = "Bob", level = 12, career = 2, pkpower = 300 };
                Play.Feed(info, com.bridano.v2.expedition.MessageSendExpeditionInfoNoti.msgIdentifity);
                // The gate's building shows, then the foe, the expedition window and the foe's spot.
                Play.RunUntil(() => Play.Visible(WindowMediatorNameDefine.EXPEDITION_ENTRY_MEDIATOR), 60);
                Assert.Equal("1/3", Play.Get<UILabelWrapper>(ExpeditionEntry + "progressTxt/content").text);
                Assert.NotNull(Play.Find("part1/pass/fight"));
                Play.Value(kValueType.enmValueType_ExpeditionPoint, 40);
                Assert.Equal("40", Play.Get<UILabelWrapper>(ExpeditionEntry + "myAttrTxt/label").text);
                Play.Value(kValueType.enmValueType_ExpeditionPoint, 0);

                // Walked up to the foe from where the gate puts the role, the foe's spot offers its fight, whose tap opens the
                // fight window with both sides.
                SceneNPCObject foe = Play.Get<SceneNPCObject>(Foe);
                MapTests.StickToward(foe, () => MapTests.NpcEvent() == foe.getNPCID(), 0.05f);
                SeaTests.Tap("Challenge");
                Play.Shown(WindowMediatorNameDefine.EXPEDITION_FIGHT_MEDIATOR);
                Assert.Equal("Bob", Play.Get<UILabelWrapper>(ExpeditionFight + "otherWrapper/nameLB/content").text);
                Assert.Equal("Lv.12", Play.Get<UILabelWrapper>(ExpeditionFight + "otherWrapper/nameLB/label").text);
                Assert.Equal("S1", Play.Get<UILabelWrapper>(ExpeditionFight + "otherWrapper/serverTxt/content").text);
                Assert.Equal("Alice", Play.Get<UILabelWrapper>(ExpeditionFight + "myWrapper/nameLB/content").text);
                // Its fight goes to the server, whose yes starts the expedition's fight.
                Play.Click(ExpeditionFight + "btnFight");
                Play.RunUntil(() => heard.Has("ENTER_EXPEDITION_COPY"));
                Assert.IsType<com.bridano.v2.expedition.MessageStartExpeditionRequest>(heard.Body("EXPEDITION_START_PK_DO"));
                Assert.False(Play.Visible(WindowMediatorNameDefine.EXPEDITION_FIGHT_MEDIATOR));

                // With its yes the server sends Bob's fight info (a weak Bob); the fight in the scene's fight part is won, the win
                // goes to the server, and its answer opens the expedition's result, whose close goes back to the scene's part.
                MessageCharFightInfoNoti bob = new MessageCharFightInfoNoti { publicinfo = new ClientCharPublicInfo { charid = 9001, name = "Bob", career = 2 } };
                foreach (int[] attr in new[] { new[] { 1, 50 }, new[] { 2, 10 }, new[] { 3, 10 }, new[] { 5, 10 }, new[] { 6, 40 }, new[] { 7, 20 }, new[] { 8, 100 }, new[] { 9, 10 }, new[] { 10, 100 } })
                    bob.publicinfo.vAttr.Add(new AttrKeyValue { key = attr[0], value = attr[1] });
                Play.Feed(bob, MessageCharFightInfoNoti.msgIdentifity);
                LoggedInGame.Until("the expedition's fight", () => Battle.Controller.getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING && LoggedInGame.Shown(Battle.Attack));
                Battle.HitUntil("Bob's end", () => heard.Has("COPY_END_DO"));
                MessageCopyEndNoti sent = (MessageCopyEndNoti)heard.Body("COPY_END_DO");
                Assert.Equal(new[] { GameCommonInfo.YZ_SCENE, GameCommonInfo.MY_UID, 9001 }, new[] { sent.copyid, sent.wincharid, sent.losecharid });
                heard.All.Clear();
                Play.Feed(End(GameCommonInfo.YZ_SCENE, 1), 4867);
                Play.Shown(WindowMediatorNameDefine.EXPEDITION_RESULT_MEDIATOR);
                Assert.NotNull(Play.Find("ExpeditionResultPF(Clone)/winContainer"));
                Play.Click("ExpeditionResultPF(Clone)/btnClose");
                Play.RunUntil(() => heard.Has("GET_EXPEDITION_INFO_DO"), 60);
                Assert.Equal(GameCommonInfo.YZ_SCENE, AreaSteps.Scene);
            }
            AreaSteps.BackToCity();
            Assert.False(Play.Visible(WindowMediatorNameDefine.EXPEDITION_ENTRY_MEDIATOR));
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }
        [Fact]
        public void A_passed_gates_chest_gives_its_award_and_opens_the_next_gate_whose_made_up_foe_is_fought()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            using (Play.Heard heard = new Play.Heard("GET_EXPEDITION_INFO_DO", "GAIN_EXPEDITION_AWARD_DO", "EXPEDITION_START_PK_DO", "COPY_END_DO"))
            {
                // The server: gate 1 was won against Bob, its chest still shut.
                Spot(1001902, "Set out");
                Play.RunUntil(() => heard.Has("GET_EXPEDITION_INFO_DO"), 60);
                Play.Feed(new com.bridano.v2.expedition.MessageSendExpeditionInfoNoti { passgate = 1, gatestatus = 1, targetcharid = 9001, targetzoneid = 1, name = "Bob" },
                    com.bridano.v2.expedition.MessageSendExpeditionInfoNoti.msgIdentifity);
                Play.RunUntil(() => Play.Visible(WindowMediatorNameDefine.EXPEDITION_ENTRY_MEDIATOR), 60);
                TreasureNPCObject chest = AppCC.instance.terrainApplicationController().getStaticNPC(5103001) as TreasureNPCObject;
                Assert.Equal(TreasureNPCObject.TREASURE_STATE_NOTOPEN, chest.getCurrentState());
                Assert.Null(Play.Find("part1/pass/fight"));

                // The chest's event (what the route to it runs on arrival) claims the award; the server's yes opens it, its award
                // shows, and the server's next gate (2, against a made-up foe) follows.
                heard.All.Clear();
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.EXECUTE_NPC_EVENT, 5103001);
                Play.RunUntil(() => heard.Has("GET_EXPEDITION_INFO_DO"));
                Assert.True(heard.Has("GAIN_EXPEDITION_AWARD_DO"));
                com.bridano.v2.item.MessageAwardDropNoti award = new com.bridano.v2.item.MessageAwardDropNoti { system = 105 };
                award.awards.Add(new AttrKeyValue { key = (int)kValueType.enmValueType_Coin, value = 100 });
                Play.Feed(award, 5393);
                Play.Feed(new com.bridano.v2.expedition.MessageSendExpeditionInfoNoti { passgate = 2, gatestatus = 0, targetcharid = -3 },
                    com.bridano.v2.expedition.MessageSendExpeditionInfoNoti.msgIdentifity);
                Play.RunUntil(() => Play.Visible(WindowMediatorNameDefine.EXPEDITION_ENTRY_MEDIATOR) && Play.Find("part1/pass/fight") != null, 60);
                Assert.Equal("2/3", Play.Get<UILabelWrapper>(ExpeditionEntry + "progressTxt/content").text);
                Assert.Equal(1, chest.getCurrentState());

                // A made-up foe is fought at once, with no fight window: the expedition's foe (role 1502) at the role's level.
                SeaTests.Open(Play.Get<SceneNPCObject>(Foe), "Challenge");
                Play.RunUntil(() => heard.Has("EXPEDITION_START_PK_DO"));
                Assert.False(Play.Visible(WindowMediatorNameDefine.EXPEDITION_FIGHT_MEDIATOR));
                LoggedInGame.Until("the made-up foe's fight", () => Battle.Controller.getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING && LoggedInGame.Shown(Battle.Attack));
                Assert.Equal(1502, Battle.Fighter(-3).getRoleData().getConfigID());
                Assert.True(Battle.Fighter(-3).getRoleData().getCurrentHP() > 0);

                // The fight is left as it ends: the foe beaten, the win sent, the server's answer's result closed.
                Battle.HitUntil("the made-up foe's end", () => heard.Has("COPY_END_DO"));
                heard.All.Clear();
                Play.Feed(End(GameCommonInfo.YZ_SCENE, 1), 4867);
                Play.Shown(WindowMediatorNameDefine.EXPEDITION_RESULT_MEDIATOR);
                Play.Click("ExpeditionResultPF(Clone)/btnClose");
                Play.RunUntil(() => heard.Has("GET_EXPEDITION_INFO_DO"), 60);
            }
            AreaSteps.BackToCity();
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }
        #endregion

        #region XiuXing and the pet copy
        private const string XiuXing = "XiuXingPF(Clone)/";

        /// <summary>The copper the role has: what a test gives back after changing it.</summary>
        private static int Copper
        {
            get { return ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getNumAttriBy(kValueType.enmValueType_Coin); }
        }

        /// <summary>The training window as its window path (1609) opens it, on its mode's difficulties.</summary>
        private static void OpenTraining()
        {
            ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH_BY_PATHID", 1609);
            Play.Shown(WindowMediatorNameDefine.XIUXING_MEDIATOR);
            Assert.Equal("Training Ground", Play.Get<UILabelWrapper>(XiuXing + "copyScrollGrid/item(Clone)/label").text);
            Play.Click(XiuXing + "copyScrollGrid/item(Clone)");
            Assert.Equal("Easy", Play.Get<UILabelWrapper>(XiuXing + "diffItemGroup/children/0/label").text);
            Assert.Equal("10", Play.Get<UILabelWrapper>(XiuXing + "diffCostLabel").text);
        }

        [Fact]
        public void A_training_mode_from_its_path_draws_its_stage_on_the_servers_word_whose_win_shows_the_result_and_returns_to_the_training()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            int copper = Copper;
            Play.Value(kValueType.enmValueType_Coin, 500);
            using (Play.Heard heard = new Play.Heard("ENTER_XIUXING_COPY_DO", "ENTER_SINGLE_XIUXING_COPY_DO", "REQ_SERVER_ENTER_SCENE_DO", "COPY_END_DO"))
            {
                OpenTraining();
                Play.Click(XiuXing + "diffEnterButton");
                Play.RunUntil(() => heard.Has("ENTER_XIUXING_COPY_DO"));
                Assert.Equal(1, ((KeyValuePair)heard.Body("ENTER_XIUXING_COPY_DO")).key);
                // The server's draw for field 1: one stage (key 1), gate 1 of the training copy, one monster to beat.
                MessageXiuXingCopyInfoNoti drawn = new MessageXiuXingCopyInfoNoti { field_id = 1 };
                drawn.copy_list.Add(new AttrKeyValue { key = 1, value = 1 });
                drawn.monster_count.Add(1);
                drawn.boss_show_count.Add(0);
                drawn.boss_count.Add(0);
                Play.Feed(drawn, MessageXiuXingCopyInfoNoti.msgIdentifity);
                Assert.Equal("+1", Play.Get<UILabelWrapper>(XiuXing + "partDiffLabel").text);
                Play.Click(XiuXing + "partsItemGroup/children/0/enterButton");
                KeyValueVO stage = (KeyValueVO)heard.Body("ENTER_SINGLE_XIUXING_COPY_DO");
                Assert.Equal(12601, stage.m_key);
                Assert.Equal(1, stage.m_value);

                // The server lets the player in at gate 1: the copy's fight level, its stage fought to the win.
                Play.Feed(new MessageEnterSingleXXCopyNoti { copyid = 12601, current_gate = 1 }, MessageEnterSingleXXCopyNoti.msgIdentifity);
                Play.RunUntil(() => Battle.Controller.getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING, 60);
                Assert.Equal(2026, heard.Body("REQ_SERVER_ENTER_SCENE_DO"));
                Battle.HitUntil("the stage's win", () => heard.Has("COPY_END_DO"));
                Assert.Equal(12601, ((MessageCopyEndNoti)heard.Body("COPY_END_DO")).copyid);
                // The server's end, the stand-in's answer to that report (without awards: A_training_run_ends_with_the_awards_...
                // shows them), has the last stage won and opens the result.
                Play.Shown(WindowMediatorNameDefine.XIUXING_RESULT_MEDIATOR);
                Play.Click("XiuXingResultPF(Clone)/exitButton");
                Play.RunUntil(() => System.Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown) && Play.Visible(WindowMediatorNameDefine.XIUXING_MEDIATOR), 60);
            }
            Play.Hide(WindowMediatorNameDefine.XIUXING_MEDIATOR);
            Play.Value(kValueType.enmValueType_Coin, copper);
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        [Fact]
        public void Training_is_not_entered_without_the_copper_of_its_stages_and_the_prompt_says_so()
        {
            int copper = Copper;
            using (Play.Heard heard = new Play.Heard("ENTER_XIUXING_COPY_DO"))
            {
                Play.Value(kValueType.enmValueType_Coin, 5);
                OpenTraining();
                Assert.NotNull(Play.Find(XiuXing + "diffCostNotEnoughContainer"));
                Play.Click(XiuXing + "diffEnterButton");
                Play.RunUntil(() => Play.Find("PromptPF(Clone)/confirm/container/content") != null);
                Assert.Contains("Not enough copper to train", Play.Get<UILabelWrapper>("PromptPF(Clone)/confirm/container/content").text);
                Assert.False(heard.Has("ENTER_XIUXING_COPY_DO"));
                Play.Click("PromptPF(Clone)/confirm/container/cancel");
            }
            Play.Hide(WindowMediatorNameDefine.XIUXING_MEDIATOR);
            Play.Value(kValueType.enmValueType_Coin, copper);
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }

        private const string PetCopy = "PetCopyPF(Clone)/";

        /// <summary>The pet isle's window as its window path (1610) opens it, with the pet copy fights the server gives the role.</summary>
        private static void OpenPetIsle(int fights)
        {
            Play.Value(kValueType.enmValueType_PetCopyFight, fights);
            ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH_BY_PATHID", 1610);
            Play.Shown(WindowMediatorNameDefine.PET_COPY_MEDIATOR);
        }

        [Fact]
        public void The_pet_isle_from_its_path_shows_the_servers_copy_whose_fight_is_won_by_the_attack_button_and_returns_to_the_isle()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            int fights = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getNumAttriBy(kValueType.enmValueType_PetCopyFight);
            using (Play.Heard heard = new Play.Heard("GET_PET_COPY_INFO_DO", "ENTER_SINGLE_COPY_DO", "REQ_SERVER_ENTER_SCENE_DO", "COPY_END_DO", "EXIT_BATTLE_COPY_NOTI"))
            {
                // No pet copy fight left: the window asks for the server's copy (one monster to beat, of level and energy level 1) and offers no fight.
                OpenPetIsle(0);
                Assert.True(heard.Has("GET_PET_COPY_INFO_DO"));
                Play.Feed(new MessagePetCopyInfoNoti { copyid = 12801, monster_count = 1, copy_level = 1, copy_energy = 1 }, MessagePetCopyInfoNoti.msgIdentifity);
                Assert.Equal("Pet Isle", Play.Get<UILabelWrapper>(PetCopy + "titleLabel").text);
                Assert.NotNull(Play.Find(PetCopy + "noFightCountLabel"));
                Assert.Null(Play.Find(PetCopy + "fightButton"));
                Play.Hide(WindowMediatorNameDefine.PET_COPY_MEDIATOR);

                OpenPetIsle(3);
                Assert.Equal("3", Play.Get<UILabelWrapper>(PetCopy + "fightCountLabels/0").text);
                // Of the VIP row's 5 a day: below them, the server's recovery cooldown counts down.
                Assert.Equal("5", Play.Get<UILabelWrapper>(PetCopy + "fightCountLabels/1").text);
                MessageCDInfo recovery = new MessageCDInfo { localtime = 1000 };
                recovery.cds.Add(new ClientCDInfo { cdtype = (int)kCDType.enmCDType_PetCopyCount, endtime = 1060 });
                Play.Feed(recovery, 4616);
                Assert.Equal("(" + GameFunction.getCountDownStr(60) + ")", Play.Get<UILabelWrapper>(PetCopy + "fightCDLabel").text);
                Play.Click(PetCopy + "fightButton");
                // The pet copy's fight level: the server's monster comes and is beaten with the attack button.
                Play.RunUntil(() => Battle.Controller.getAllPlayer().Exists(p => p.getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER), 60);
                Assert.Equal(12801, heard.Body("ENTER_SINGLE_COPY_DO"));
                Assert.Equal(2028, heard.Body("REQ_SERVER_ENTER_SCENE_DO"));
                Battle.HitUntil("the pet copy's win", () => heard.Has("COPY_END_DO"));
                Assert.Equal(1, ((MessageCopyEndNoti)heard.Body("COPY_END_DO")).sucess);

                // The server's end (the stand-in's answer to that report), won with nothing to dig: the result, whose exit returns to the isle.
                Play.Shown(WindowMediatorNameDefine.XIUXING_RESULT_MEDIATOR);
                Assert.Null(Play.Find("XiuXingResultPF(Clone)/petLoseZiCon"));
                Assert.Null(Play.Find("XiuXingResultPF(Clone)/fightAgainButton"));
                Play.Click("XiuXingResultPF(Clone)/exitButton");
                Play.RunUntil(() => Play.Visible(WindowMediatorNameDefine.PET_COPY_MEDIATOR), 60);
                Assert.Equal(12801, heard.Body("EXIT_BATTLE_COPY_NOTI"));
            }
            Play.Hide(WindowMediatorNameDefine.PET_COPY_MEDIATOR);
            Play.Value(kValueType.enmValueType_PetCopyFight, fights);
            Play.RunUntil(() => System.Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown), 60);
            Assert.Empty(UnityEngine.EngineHost.Exceptions);
        }
        #endregion
    }
}
