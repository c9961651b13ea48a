using com.bridano.v2.character;
using com.bridano.v2.enm;
using com.bridano.v2.item;
using com.bridano.v2.quest;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>Tasks and NPCs on the logged-in game: task 10101 of Config/task.xml, given and taken by the harbour
    /// master (NPC 1101001), who stands in city scene 1001.</summary>
    [Collection("loggedin")]
    public class TaskTests
    {
        private const int Task = 10101;
        private const string Panel = "NewTaskPF(Clone)/";

        public TaskTests(LoggedInGame game)
        {
        }

        /// <summary>The server's task list (what answers FETCH_TASK_LIST_DO at login): the task can be accepted.</summary>
        private static void Acceptable()
        {
            MessageQuestList list = new MessageQuestList();
            list.acceptids.Add(Task);
            Play.Feed(list, 6149);
        }

        /// <summary>The server's progress of the task (2 doing, 3 done).</summary>
        private static void Progress(int status)
        {
            Play.Feed(new MessageQuestProgress { progress = new QuestInfoBase { questid = Task, status = status } }, 6150);
        }

        /// <summary>What a real server pushes with a hand-in: the task's award (5393, the task system 0x52), 100 copper.
        /// The hand-in prompt (TaskPromptPF) keeps it and shows it when tapped away, which ends the hand-in.</summary>
        internal static void TakeTheAward()
        {
            Play.Shown(WindowMediatorNameDefine.TASK_PROMPT_MEDIATOR);
            MessageAwardDropNoti award = new MessageAwardDropNoti { system = 0x52 };
            award.awards.Add(new AttrKeyValue { key = (int)kValueType.enmValueType_Coin, value = 100 });
            Play.Feed(award, 5393);
            Play.Click("TaskPromptPF(Clone)/background");
            Play.RunUntil(() => !Play.Visible(WindowMediatorNameDefine.TASK_PROMPT_MEDIATOR));
        }

        private static int State()
        {
            return AppCC.instance.taskController.getTaskState(Task);
        }

        /// <summary>The player walks up to the harbour master: his trigger area starts his event.</summary>
        private static void WalkUpToTheHarbourMaster()
        {
            MapTests.WalkUpTo(AppCC.instance.terrainApplicationController().getStaticNPC(1101001));
            Play.Shown(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);
        }

        /// <summary>The harbour master's talk (NPCTalkPF) with the task's text for its state: a tap while the text is still
        /// typed only speeds it up, a tap on the whole text ends the talk, which hands the task on (accept or hand-in).</summary>
        private static void TalkThrough(string text)
        {
            Play.Shown(WindowMediatorNameDefine.NPC_TALK_MEDIATOR);
            UITalkLabelWrapper label = Play.Get<UITalkLabelWrapper>("NPCTalkPF(Clone)/talkLabel");
            Assert.Equal("Harbour Master", Play.Get<UILabelWrapper>("NPCTalkPF(Clone)/talkName").text);
            Assert.True(label.isTalking);
            Play.Click("NPCTalkPF(Clone)");
            Assert.True(Play.Visible(WindowMediatorNameDefine.NPC_TALK_MEDIATOR));
            Play.RunUntil(() => !label.isTalking);
            Assert.Equal(text, label.getText());
            Play.Click("NPCTalkPF(Clone)");
        }

        [Fact]
        public void The_task_list_shows_in_the_task_panel_where_a_task_is_accepted()
        {
            Acceptable();
            Play.Click("RoleHeadPF(Clone)/TaskBtn");
            Play.Shown(WindowMediatorNameDefine.TASK_PANEL_MEDIATOR);
            Assert.Equal("Main tasks", Play.Get<UILabelWrapper>(Panel + "titleTxt").text);
            Assert.Equal("Pirate Trouble", Play.Get<UILabelWrapper>(Panel + "Grid/item(Clone)/taskNameTxt").text);
            Assert.Equal("Pirates have taken the cove.", Play.Get<UILabelWrapper>(Panel + "detalsWrapper/taskNameTxt/content").text);
            Assert.Equal("accept", Play.Get<UIImageButtonWrapper>(Panel + "detalsWrapper/btnFun").buttonKey);

            using (Play.Heard heard = new Play.Heard("ACCEPT_TASK_END"))
            {
                Play.Click(Panel + "detalsWrapper/btnFun");
                Play.RunUntil(() => heard.Has("ACCEPT_TASK_END"));
                Assert.Equal(Task, heard.Body("ACCEPT_TASK_END"));
            }
            Play.DismissPrompt();
            Progress(2);
            Assert.Equal(2, State());
            Play.Hide(WindowMediatorNameDefine.TASK_PANEL_MEDIATOR);
        }

        [Fact]
        public void A_task_is_accepted_only_while_it_can_be_and_handed_in_only_once_done()
        {
            Acceptable();
            Progress(2);
            using (Play.Heard heard = new Play.Heard("ACCEPT_TASK_END", "COMMIT_TASK_END"))
            {
                ApplicationFacade.getInstance().SendNotification("ACCEPT_TASK_DO", Task);
                ApplicationFacade.getInstance().SendNotification("COMMIT_TASK_DO", Task);
                Play.Frames(30);
                Assert.Empty(heard.All);

                Progress(3);
                ApplicationFacade.getInstance().SendNotification("COMMIT_TASK_DO", Task);
                Play.RunUntil(() => heard.Has("COMMIT_TASK_END"));
            }
            // A level up the hand-in brings waits for the hand-in's award, then shows.
            Play.Value(kValueType.enmValueType_Level, 2);
            Play.Frames(10);
            Assert.False(Play.Visible(WindowMediatorNameDefine.LEVEL_UP_MEDIATOR));
            TakeTheAward();
            Play.Shown(WindowMediatorNameDefine.LEVEL_UP_MEDIATOR);
            Play.Click("LevelUpPF(Clone)/clickMask");
            Play.Value(kValueType.enmValueType_Level, 1);
            Play.DismissPrompt();
        }

        [Fact]
        public void The_harbour_master_gives_the_task_and_takes_it_back_when_done()
        {
            Acceptable();
            WalkUpToTheHarbourMaster();
            Assert.Equal("Pirate Trouble", Play.Get<UIBackgroundLabelWrapper>("NPCEventPF(Clone)/eventLabel").getText());
            using (Play.Heard heard = new Play.Heard("NPC_TALK_START", "ACCEPT_TASK_END"))
            {
                Play.Click("NPCEventPF(Clone)/eventMask");
                Play.RunUntil(() => heard.Has("NPC_TALK_START"));
                Assert.Equal(1101001, ((NPCTalkVO)heard.Body("NPC_TALK_START")).npcId);
                TalkThrough("Pirates have taken the cove. Will you drive them out?");
                Play.RunUntil(() => heard.Has("ACCEPT_TASK_END"));
            }
            Play.RunUntil(() => !Play.Visible(WindowMediatorNameDefine.NPC_TALK_MEDIATOR));
            Play.DismissPrompt();
            // The task done, its prompt tapped away, the player walks up to him again.
            Progress(3);
            Play.RunUntil(() => Play.Prompt() != null);
            Play.DismissPrompt();
            WalkUpToTheHarbourMaster();
            using (Play.Heard heard = new Play.Heard("COMMIT_TASK_END", "SHOW_TASK_PROMPT"))
            {
                Play.Click("NPCEventPF(Clone)/eventMask");
                TalkThrough("The cove is ours again. Well done!");
                Play.RunUntil(() => heard.Has("COMMIT_TASK_END"));
            }
            // The hand-in's prompt (TaskPromptPF) shows the award the server sent when tapped away.
            using (Play.Heard heard = new Play.Heard("SHOW_COMMIT_TASK_AWARD"))
            {
                TakeTheAward();
                KeyValueVO copper = Assert.Single((System.Collections.Generic.List<KeyValueVO>)heard.Body("SHOW_COMMIT_TASK_AWARD"));
                Assert.Equal((int)kValueType.enmValueType_Coin, copper.m_key);
                Assert.Equal(Task, copper.m_value2);
            }
            Play.RunUntil(() => Play.Find("FloatPromptPF(Clone)/label") != null);
            Assert.Equal("+100 Copper", Play.Get<UILabelWrapper>("FloatPromptPF(Clone)/label").text);
            Play.DismissPrompt();
        }

        [Fact]
        public void A_task_target_to_talk_to_the_harbour_master_turns_his_event_into_its_talk_whose_button_tells_the_server()
        {
            // Task 10101 under way, and the server's side task 10102, whose target (type 2) is a word with the harbour master.
            Progress(2);
            Play.Feed(new MessageQuestProgress { progress = new QuestInfoBase { questid = 10102, status = 2 } }, 6150);
            WalkUpToTheHarbourMaster();
            Assert.Equal("Psst, captain!", Play.Get<UIBackgroundLabelWrapper>("NPCEventPF(Clone)/eventLabel").getText());
            using (Play.Heard heard = new Play.Heard("TALK_NPC_TASK_DO"))
            {
                Play.Click("NPCEventPF(Clone)/eventMask");
                Play.RunUntil(() => Play.Find("NPCTalkPF(Clone)/btnFun") != null);
                Assert.Equal("Listen", Play.Get<UILabelWrapper>("NPCTalkPF(Clone)/btnFun/imageLabel").text);
                Play.Click("NPCTalkPF(Clone)/btnFun");
                Play.RunUntil(() => heard.Has("TALK_NPC_TASK_DO"));
                Assert.Equal(1101001, heard.Body("TALK_NPC_TASK_DO"));
            }
            Play.RunUntil(() => !Play.Visible(WindowMediatorNameDefine.NPC_TALK_MEDIATOR));
            // The server's word that the side task is over.
            MessageDeleteQuestProgressNoti over = new MessageDeleteQuestProgressNoti();
            over.questids.Add(10102);
            Play.Feed(over, 6151);
            Assert.False(AppCC.instance.taskController.isCityNpcTaskTrigger(1101001));
            // With nothing more to say to the player (his task under way), his area sleeps and his event ends.
            Play.RunUntil(() => MapTests.NpcEvent() == 0
                && !Play.Visible(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR));
        }

        /// <summary>The role raised to level 20, then the server's daily quests (type 4): 40101 in the given status and 40102
        /// to take, and its opening of the risk tasks (system 37, at level 20).</summary>
        private static void DailyQuests(int status)
        {
            Play.Value(kValueType.enmValueType_Level, 20);
            Play.Shown(WindowMediatorNameDefine.LEVEL_UP_MEDIATOR);
            Play.Click("LevelUpPF(Clone)/clickMask");
            MessageQuestList list = new MessageQuestList();
            list.doings.Add(new QuestInfoBase { questid = 40101, status = status });
            list.acceptids.Add(40102);
            Play.Feed(list, 6149);
            Play.Feed(new MessageSysOpenNoti { sysids = { 37 } }, 4620);
        }

        /// <summary>Back to level 1 with no daily quests and the risk tasks closed.</summary>
        private static void NoDailyQuests()
        {
            AreaSteps.DayLimit(kDayLimitType.enmDayLimitType_FinishRoutineTaskCount, 0);
            AppCC.instance.myPlayerController.removeOpenID(37);
            Play.Value(kValueType.enmValueType_Level, 1);
            foreach (string window in new[] { WindowMediatorNameDefine.RISK_MEDIATOR, WindowMediatorNameDefine.TASK_PANEL_MEDIATOR })
                if (Play.Visible(window))
                    Play.Hide(window);
            MessageDeleteQuestProgressNoti over = new MessageDeleteQuestProgressNoti();
            over.questids.AddRange(new[] { 40101, 40102 });
            Play.Feed(over, 6151);
            // The role head names its next system (37 again) as it is shown.
            Play.Hide(WindowMediatorNameDefine.ROLE_HEAD_MEDIATOR);
            Play.Show(WindowMediatorNameDefine.ROLE_HEAD_MEDIATOR);
        }

        [Fact]
        public void The_risk_boards_task_panel_lists_the_daily_quests_and_details_the_one_tapped()
        {
            DailyQuests(2);
            try
            {
                Play.Click("StSmallMapPF(Clone)/btnList/risk");
                Play.Shown(WindowMediatorNameDefine.RISK_MEDIATOR);
                Play.Click("RiskPF(Clone)/btnTask");
                string board = Social.Window("RiskPF") + "taskWrapper/";
                Play.RunUntil(() => Play.Find(board + "detalsWrapper") != null);
                Transform patrol = Social.Row(board + "Grid", "taskNameTxt", "Cove Patrol");
                Transform sweep = Social.Row(board + "Grid", "taskNameTxt", "Cove Sweep");
                Assert.NotNull(patrol);
                Assert.NotNull(sweep);

                Play.Click(sweep.gameObject);
                Assert.Equal("Cove Sweep", Play.Get<UILabelWrapper>(board + "detalsWrapper/taskNameTxt/label").text);
                Assert.Equal("accept", Play.Get<UIImageButtonWrapper>(board + "detalsWrapper/btnFun").buttonKey);
                Play.Click(patrol.gameObject);
                Assert.Equal("Keep the cove clear of pirates.", Play.Get<UILabelWrapper>(board + "detalsWrapper/taskNameTxt/content").text);
                Assert.Equal("100", Play.Get<UILabelWrapper>(board + "detalsWrapper/coinTxt/label").text);
                Assert.Equal("doing", Play.Get<UIImageButtonWrapper>(board + "detalsWrapper/btnFun").buttonKey);
                // The day's runs are the VIP row's (risk_day_count 5); the server's word of a hand-in (the quest gone, one
                // routine task done today) counts down, and with nothing in hand the day's other quest stays listed.
                Assert.Equal("Runs left today: 5", Social.Text(board + "energyTxt/label"));
                Play.Feed(new MessageDeleteQuestProgressNoti { questids = { 40101 } }, 6151);
                AreaSteps.DayLimit(kDayLimitType.enmDayLimitType_FinishRoutineTaskCount, 1);
                Assert.Equal("Runs left today: 4", Social.Text(board + "energyTxt/label"));
                Assert.NotNull(Social.Row(board + "Grid", "taskNameTxt", "Cove Sweep"));
                // The day's last run done: the board empties, its label says so, and the details (with Accept) slide away.
                AreaSteps.DayLimit(kDayLimitType.enmDayLimitType_FinishRoutineTaskCount, 5);
                Assert.Equal("Runs left today: 0", Social.Text(board + "energyTxt/label"));
                Assert.Null(Social.Row(board + "Grid", "taskNameTxt", "Cove Sweep"));
                Assert.Equal(Social.Str(1710), Social.Text(board + "notaskTxt"));
                Play.RunUntil(() => Play.Find(board + "detalsWrapper/btnFun") == null);
            }
            finally
            {
                NoDailyQuests();
            }
        }

        /// <summary>The task window's daily tab (what a main task aiming at the daily quests opens) hands a done daily quest
        /// in at the risk board: the route walks the role to the board (NPC 1001904) and walking up to it opens the board on
        /// its task tab.</summary>
        [Fact]
        public void Handing_in_a_daily_quest_from_the_task_window_walks_to_the_risk_boards_task_tab()
        {
            DailyQuests(3);
            try
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_OPEN_TASK_TAP, "4");
                Play.Shown(WindowMediatorNameDefine.TASK_PANEL_MEDIATOR);
                Play.Click(Social.Row(Social.Window("NewTaskPF") + "Grid", "taskNameTxt", "Cove Patrol").gameObject);
                Assert.Equal("finish", Play.Get<UIImageButtonWrapper>(Panel + "detalsWrapper/btnFun").buttonKey);
                Play.Click(Panel + "detalsWrapper/btnFun");
                Play.Shown(WindowMediatorNameDefine.RISK_MEDIATOR);
                Assert.NotNull(Social.Row(Social.Window("RiskPF") + "taskWrapper/Grid", "taskNameTxt", "Cove Patrol"));
                Assert.Equal(1001904, MapTests.NpcEvent());
                // Closed, then walked away from, the board's event ends.
                Play.Click(Social.Window("RiskPF") + "btnClose");
                Play.RunUntil(() => !Play.Visible(WindowMediatorNameDefine.RISK_MEDIATOR));
                MapTests.WalkAway();
            }
            finally
            {
                NoDailyQuests();
            }
        }

        [Fact]
        public void Going_on_with_a_task_finds_the_way_to_its_target_with_a_hint()
        {
            Acceptable();
            Progress(2);
            Play.Click("RoleHeadPF(Clone)/TaskBtn");
            Play.Shown(WindowMediatorNameDefine.TASK_PANEL_MEDIATOR);
            Assert.Equal("doing", Play.Get<UIImageButtonWrapper>(Panel + "detalsWrapper/btnFun").buttonKey);
            Play.Click(Panel + "detalsWrapper/btnFun");
            Play.Shown(WindowMediatorNameDefine.NPC_FIND_MEDIATOR);
            Assert.Equal("Going to Harbour Master", Play.Get<UIBackgroundLabelWrapper>("NPCFindPF(Clone)/findLabel").getText());
            ApplicationFacade.getInstance().SendNotification("NPC_FIND_END");
            Play.RunUntil(() => !Play.Visible(WindowMediatorNameDefine.NPC_FIND_MEDIATOR));
        }

        /// <summary>Side task 10103 under way, whose target (type 10) asks for wanted quests, with the wanted quest 11402 (its
        /// hunt in copy 11401) taken: going on with it opens the task window on the wanted tab, which lists that quest.</summary>
        [Fact]
        public void Going_on_with_a_task_that_asks_for_wanted_quests_opens_the_wanted_tab()
        {
            MessageSendShowWantedQuestNoti wanted = new MessageSendShowWantedQuestNoti();
            wanted.targetlist.Add(new WantedTaskTarget { taskid = 11402, copyid = 11401, dropid = 2001 });
            Play.Feed(wanted, 6159);
            Play.Feed(new MessageQuestProgress { progress = new QuestInfoBase { questid = 10103, status = 2 } }, 6150);
            Play.Feed(new MessageQuestProgress { progress = new QuestInfoBase { questid = 11402, status = 2 } }, 6150);
            try
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.MAIN_TASK_FIND_TAEGET, 10103);
                Play.Shown(WindowMediatorNameDefine.TASK_PANEL_MEDIATOR);
                Assert.NotNull(Social.Row(Social.Window("NewTaskPF") + "Grid", "taskNameTxt", "Bounty: Bounty Hunt"));
            }
            finally
            {
                if (Play.Visible(WindowMediatorNameDefine.TASK_PANEL_MEDIATOR))
                    Play.Hide(WindowMediatorNameDefine.TASK_PANEL_MEDIATOR);
                Play.Feed(new MessageDeleteQuestProgressNoti { questids = { 10103, 11402 } }, 6151);
                AppCC.instance.taskController.removeWantedTask(11402);
            }
        }

        /// <summary>The risk board's wanted tab (its system 114 open) shows its reset button beside its buy button.</summary>
        [Fact]
        public void The_risk_boards_wanted_tab_shows_its_reset_button()
        {
            Play.Feed(new MessageSysOpenNoti { sysids = { 114 } }, 4620);
            try
            {
                Play.Show(WindowMediatorNameDefine.RISK_MEDIATOR);
                Play.Click(Social.Window("RiskPF") + "btnWanted");
                Play.RunUntil(() => Play.Find(Social.Window("RiskPF") + "wantedWrapper/btnBuy") != null);
                Assert.NotNull(Play.Find(Social.Window("RiskPF") + "wantedWrapper/btnReset"));
            }
            finally
            {
                Play.Hide(WindowMediatorNameDefine.RISK_MEDIATOR);
                AppCC.instance.myPlayerController.removeOpenID(114);
            }
        }

        /// <summary>The server's wanted quests 11401 and 11402 (both of rank 1, hunts in copy 11401), under way.</summary>
        private static void WantedQuests(params int[] ids)
        {
            MessageSendShowWantedQuestNoti wanted = new MessageSendShowWantedQuestNoti();
            foreach (int id in ids)
            {
                wanted.targetlist.Add(new WantedTaskTarget { taskid = id, copyid = 11401, dropid = 2001 });
                Play.Feed(new MessageQuestProgress { progress = new QuestInfoBase { questid = id, status = 2 } }, 6150);
            }
            Play.Feed(wanted, 6159);
        }

        /// <summary>The risk board's wanted tab (its system 114 open) lists the rank's wanted quests: one gone (the server's word
        /// that it is, then its new wanted list) leaves one row shown, not the row it had.</summary>
        [Fact]
        public void A_wanted_quest_gone_leaves_its_row_off_the_risk_boards_wanted_tab()
        {
            WantedQuests(11401, 11402);
            Play.Feed(new MessageSysOpenNoti { sysids = { 114 } }, 4620);
            try
            {
                Play.Show(WindowMediatorNameDefine.RISK_MEDIATOR);
                Play.Click(Social.Window("RiskPF") + "btnWanted");
                Play.RunUntil(() => Play.Find(Social.Window("RiskPF") + "wantedWrapper/MyGrid") != null);
                Transform grid = Play.Find(Social.Window("RiskPF") + "wantedWrapper/MyGrid").transform;
                System.Func<int> rows = () => System.Linq.Enumerable.Count(System.Linq.Enumerable.Range(0, grid.childCount),
                    i => grid.GetChild(i).name == "item(Clone)" && grid.GetChild(i).gameObject.activeSelf);
                Assert.Equal(2, rows());
                Play.Feed(new MessageDeleteQuestProgressNoti { questids = { 11402 } }, 6151);
                AppCC.instance.taskController.removeWantedTask(11402);
                WantedQuests(11401);
                Assert.Equal(1, rows());
            }
            finally
            {
                Play.Hide(WindowMediatorNameDefine.RISK_MEDIATOR);
                AppCC.instance.myPlayerController.removeOpenID(114);
                Play.Feed(new MessageDeleteQuestProgressNoti { questids = { 11401, 11402 } }, 6151);
                AppCC.instance.taskController.removeWantedTask(11401);
                AppCC.instance.taskController.removeWantedTask(11402);
            }
        }
    }
}
