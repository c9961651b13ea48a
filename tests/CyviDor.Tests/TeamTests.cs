using com.bridano.v2.character;
using com.bridano.v2.copy;
using System.Linq;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The team copy from the activities' path 1601: the team list with a team the
    /// server lists, joining and leaving it, creating a team of the team copy 901 and its start, sent to the server.</summary>
    [Collection("loggedin")]
    public class TeamTests
    {
        private const int TeamBattle = 901;
        private const int TeamCopy = 10601;
        private const int EliteCopy = 20000101;

        public TeamTests(LoggedInGame game) { }

        /// <summary>The activities window's team row (HuoDongPF), its go button: the path 1601, whose row sends
        /// OPEN_TEAM_VIEW with the list panel.</summary>
        private static string OpenTeams()
        {
            Social.Open(Social.Top + "huodong", "HUO_DONG_MEDIATOR");
            Social.Click(Social.Row(Social.Window("HuoDongPF") + "huodongWrapper/MyGrid", "nameTxt", "Team copy").Find("btnFun").gameObject);
            LoggedInGame.Until("the team window", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.TEAM_MEDIATOR));
            return Social.Window("TeamPF");
        }

        /// <summary>The server's news of the role's team: its members (the first the captain).</summary>
        private static void MyTeam(int action, int team, params int[] members)
        {
            MessageMyTeamInfoChangeNoti info = new MessageMyTeamInfoChangeNoti { changeAction = action, teamid = team, battleid = TeamBattle, copyid = TeamCopy };
            foreach (int id in members)
                info.mems.Add(new TeamMemberInfo { charid = id, name = id == GameCommonInfo.MY_UID ? LoggedInGame.RoleName : "Bob", level = 1, career = 1, isCaptain = id == members[0], groupid = PlayerGroupDefine.FRIEND });
            Social.Push(info, MessageMyTeamInfoChangeNoti.msgIdentifity);
        }

        /// <summary>Closes the team windows, and the team battle window that the server's news of a team copy's team opens
        /// (its battle's fight type 2 is the team battle window's TVT), whose count would start a later duel's team.</summary>
        private static void Close()
        {
            Social.Close("GB_WINDOW_MEDIATOR");
            Social.Close(WindowMediatorNameDefine.TEAM_MEDIATOR);
            Social.Close("HUO_DONG_MEDIATOR");
        }

        [Fact]
        public void The_team_list_shows_the_servers_teams_and_the_role_joins_one_and_leaves_it()
        {
            using (Heard heard = new Heard("GET_TEAM_LIST_DO", "JOIN_TEAM_DO", "EXIT_TEAM_DO"))
            try
            {
                string window = OpenTeams();
                Assert.True(heard.Bodies.ContainsKey("GET_TEAM_LIST_DO"));
                MessageTeamListNoti list = new MessageTeamListNoti();
                list.teams.Add(new TeamSimpleInfo { teamid = 31, battleid = TeamBattle, copyid = TeamCopy, captainid = Social.Other, captainname = "Bob", membercount = 1, status = 1 });
                list.teams.Add(new TeamSimpleInfo { teamid = 30, battleid = TeamBattle, copyid = TeamCopy, captainid = 2003, captainname = "Cat", membercount = 3, status = 1 });
                Social.Push(list, MessageTeamListNoti.msgIdentifity);
                // A full team (3 of the battle's 3) can't be joined: its join button is off.
                Transform full = Social.Row(window + "teamListWrapper/MyGrid", "captainTxt", "Cat");
                Assert.Equal("(3/3)", full.Find("countTxt").GetComponent<UILabel>().text);
                Assert.False(full.Find("btnJoin").GetComponent<UIImageButtonWrapper>().isEnabled);
                // A touch does not reach a disabled button: nothing is sent.
                Social.Click(full.Find("btnJoin").gameObject);
                Assert.False(heard.Bodies.ContainsKey("JOIN_TEAM_DO"));
                Transform team = Social.Row(window + "teamListWrapper/MyGrid", "captainTxt", "Bob");
                Assert.Equal("Pirate hunt", team.Find("nameTxt").GetComponent<UILabel>().text);
                Assert.Equal("(1/3)", team.Find("countTxt").GetComponent<UILabel>().text);
                Assert.True(team.Find("btnJoin").GetComponent<UIImageButtonWrapper>().isEnabled);

                Social.Click(team.Find("btnJoin").gameObject);
                Assert.Equal(31, heard.Bodies["JOIN_TEAM_DO"]);
                MyTeam(2, 31, Social.Other, GameCommonInfo.MY_UID);
                Assert.Equal("Pirate hunt", Social.Text(window + "myTeamWrapper/battleNameTxt"));
                Assert.False(LoggedInGame.Shown(window + "myTeamWrapper/btnStart"));

                LoggedInGame.Input("click " + window + "myTeamWrapper/btnExit");
                Assert.True(heard.Bodies.ContainsKey("EXIT_TEAM_DO"));
                Social.Push(new MessageExitTeam { teamid = 31, charid = GameCommonInfo.MY_UID, exitReason = 1 }, MessageExitTeam.msgIdentifity);
                Assert.True(LoggedInGame.Shown(window + "teamListWrapper"));
                Assert.False(LoggedInGame.Shown(window + "myTeamWrapper"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Close();
            }
        }

        [Fact]
        public void The_captain_creates_a_team_of_the_team_copy_and_gets_its_start_button()
        {
            using (Heard heard = new Heard("CREATE_TEAM_DO", "ENTER_TEAM_COPY_DO"))
            try
            {
                string window = OpenTeams();
                LoggedInGame.Input("click " + window + "teamListWrapper/btnCreate");
                LoggedInGame.Until("the create panel", () => LoggedInGame.Shown(window + "createWrapper"));
                Assert.Equal("Pirate hunt", Social.Text(window + "createWrapper/MyGrid/itemTemplate(Clone)/titleTxt/label"));
                LoggedInGame.Input("click " + window + "createWrapper/btnCreate");
                Assert.Equal(TeamBattle, heard.Bodies["CREATE_TEAM_DO"]);

                MyTeam(1, 32, GameCommonInfo.MY_UID);
                Assert.True(LoggedInGame.Shown(window + "myTeamWrapper/btnStart"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Push(new MessageExitTeam { teamid = 32, charid = GameCommonInfo.MY_UID }, MessageExitTeam.msgIdentifity);
                Close();
            }
        }

        /// <summary>The captain's start asks the server to enter the team copy (4896). The server's word that the team
        /// enters (4899) takes the role into the copy 10601, its loading shows the members' progress (MemberLoadPF) and, loaded,
        /// tells the server; the server's start has the client log in to the relay server (the stand-in, as the server names
        /// it), whose frames start the fight: the role's attacks, handed back by the relay frame by frame, fell the pirate, and
        /// the win goes to the relay. At the copy's end the server's fight numbers and end show the team result: each member's
        /// share of the damage.</summary>
        [Fact]
        public void The_captains_start_takes_the_team_into_its_copy_with_the_members_loading_and_its_end_shows_the_team_result()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            using (Heard heard = new Heard("ENTER_TEAM_COPY_DO", "TEAM_COPY_LOADING_PROGRESS_DO", "TELL_SERVER_ENTER_LOAD_FINISH_DO", "SERVER_TOLD_TEAM_START_LOGIN_RELAYSERVER_NOTI"))
            try
            {
                string window = OpenTeams();
                MyTeam(1, 33, GameCommonInfo.MY_UID, Social.Other);
                Operating.Acknowledged((int)kCopy.kMessageCopy_EnterCopy_C, () => LoggedInGame.Input("click " + window + "myTeamWrapper/btnStart"));
                Assert.False(GameObject.Find(window + "myTeamWrapper/btnStart").GetComponent<UIImageButtonWrapper>().isEnabled);

                Social.Push(new MessageEnterTeamCopyNoti { copyid = TeamCopy }, MessageEnterTeamCopyNoti.msgIdentifity);
                string[] loading = null;
                LoggedInGame.Until("the members' loading", () => (loading = Object.FindObjectsOfType<MemberLoadView>().Where(v => v.gameObject.activeInHierarchy).Select(v => v.nameLabel.text).Where(n => n != string.Empty).ToArray()).Length > 0);
                Assert.Equal(new[] { LoggedInGame.RoleName, "Bob" }, loading.OrderBy(n => n != LoggedInGame.RoleName));
                LoggedInGame.Until("the load told to the server", () => heard.Bodies.ContainsKey("TELL_SERVER_ENTER_LOAD_FINISH_DO"));
                Assert.Equal(33, heard.Bodies["TELL_SERVER_ENTER_LOAD_FINISH_DO"]);
                Assert.Equal(100, heard.Bodies["TEAM_COPY_LOADING_PROGRESS_DO"]);
                Assert.Equal(TeamCopy, ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyID());

                int ends = GameServer.Relay.Ends().Count;
                Battle.StartAtRelay(GameServer.Server.RelayPort);
                Assert.True(heard.Bodies.ContainsKey("SERVER_TOLD_TEAM_START_LOGIN_RELAYSERVER_NOTI"));
                Battle.Fighting();
                Battle.HitUntil("the copy's end at the relay", () => GameServer.Relay.Ends().Count > ends);
                Assert.Null(Battle.Fighter(Battle.Pirate));
                CrossRaceEndGameInfo end = GameServer.Relay.Ends()[ends];
                Assert.Equal(new[] { 33, TeamCopy, 1 }, new[] { end.raceid, end.copyid, end.sucess });

                MessageBattleFightInfoNoti fight = new MessageBattleFightInfoNoti { total_hurt = 400 };
                fight.players.Add(new ClientBattleFightPlayerInfo { playerid = GameCommonInfo.MY_UID, name = LoggedInGame.RoleName, career = 2, hurt = 300, kill_count = 2 });
                fight.players.Add(new ClientBattleFightPlayerInfo { playerid = Social.Other, name = "Bob", career = 1, hurt = 100, kill_count = 1 });
                Social.Push(fight, MessageBattleFightInfoNoti.msgIdentifity);
                Social.Push(new MessageCopyEndNoti { copyid = TeamCopy, sucess = 1 }, 4867);
                LoggedInGame.Until("the team result", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.TEAM_RESULT_MEDIATOR));
                string result = Social.Window("TeamResultPF");
                Assert.Equal("Pirate Hunt", Social.Text(result + "winContainer/copyNameTxt/label"));
                LoggedInGame.Input("click " + result + "starThreeAwardContainer/btnStarThreeOK");
                LoggedInGame.Until("the members' awards", () => LoggedInGame.Shown(result + "btnClose"));
                Assert.Equal(GameFunction.getServerMergeName("Bob", Social.Other, -1), Social.Text(result + "normalAwardContainer/layout/1/label"));
                Assert.Equal(ConfigDataUtility.getPercentStr(400, 300), Social.Text(result + "normalAwardContainer/layout/0/content"));
                Assert.Equal("1", Social.Text(result + "normalAwardContainer/layout/1/content2"));
                LoggedInGame.Input("click " + result + "btnClose");
                LoggedInGame.Until("the city's main windows", () => System.Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Push(new MessageExitTeam { teamid = 33, charid = GameCommonInfo.MY_UID }, MessageExitTeam.msgIdentifity);
                Close();
                AreaSteps.BackToCity();
            }
        }
        /// <summary>The team list's elite mode (its toggle 5): its create button opens the team window (TeamWindowPF) with the
        /// elite copies the server says the role has reached; the one picked asks the server for an elite team of it.</summary>
        [Fact]
        public void The_elite_mode_creates_a_team_of_an_elite_copy_picked_in_the_team_window()
        {
            MessageMainCopyBagInfoNoti progress = new MessageMainCopyBagInfoNoti { bagtype = 1, configid = 102 };
            progress.fincopylist.Add(new ClientCopyDetail { copyid = EliteCopy });
            Social.Push(progress, MessageMainCopyBagInfoNoti.msgIdentifity);
            using (Heard heard = new Heard("CREATE_ELITE_TEAM_DO"))
            try
            {
                string window = OpenTeams();
                LoggedInGame.Input("click " + window + "teamListWrapper/5");
                LoggedInGame.Input("click " + window + "teamListWrapper/btnCreate");
                LoggedInGame.Until("the team window", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.TEAM_WINDOW_MEDIATOR));
                Transform elite = Social.Row(Social.Window("TeamWindowPF") + "copyWrapper/MyGrid", "nameTxt/content", "Elite Reef");
                Assert.Equal("Elite 1-1", elite.Find("nameTxt/label").GetComponent<UILabel>().text);
                Social.Click(elite.gameObject);
                Assert.Equal(EliteCopy, heard.Bodies["CREATE_ELITE_TEAM_DO"]);
                LoggedInGame.Until("the team window's closing", () => !LoggedInGame.IsWindowShown(WindowMediatorNameDefine.TEAM_WINDOW_MEDIATOR));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close(WindowMediatorNameDefine.TEAM_WINDOW_MEDIATOR);
                Close();
            }
        }

        /// <summary>The team runs of the day (day limit 47, 3 at level 1): with none left the list shows 0 and its create
        /// button is off. With runs left today but the team copy's own runs used (the server's count of battle 901: 3 of
        /// its 3), the list's create button opens the create panel, whose create button is off.</summary>
        [Fact]
        public void With_no_team_runs_left_today_or_none_of_the_battle_no_team_is_created()
        {
            MessageDayLimitiNoti used = new MessageDayLimitiNoti();
            used.vars.Add(new AttrKeyValue { key = 47, value = 3 });
            Social.Push(used, 4627);
            MessageTeamPVECountNoti played = new MessageTeamPVECountNoti();
            try
            {
                string window = OpenTeams();
                Assert.Equal(Social.Str(916, 0), Social.Text(window + "teamListWrapper/leftCount/label"));
                Assert.False(GameObject.Find(window + "teamListWrapper/btnCreate").GetComponent<UIImageButtonWrapper>().isEnabled);

                used.vars[0].value = 0;
                Social.Push(used, 4627);
                played.stars.Add(new AttrKeyValue { key = TeamBattle, value = 3 });
                Social.Push(played, MessageTeamPVECountNoti.msgIdentifity);
                Assert.Equal(Social.Str(916, 3), Social.Text(window + "teamListWrapper/leftCount/label"));
                LoggedInGame.Input("click " + window + "teamListWrapper/btnCreate");
                LoggedInGame.Until("the create panel", () => LoggedInGame.Shown(window + "createWrapper"));
                Assert.False(GameObject.Find(window + "createWrapper/btnCreate").GetComponent<UIImageButtonWrapper>().isEnabled);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                used.vars[0].value = 0;
                Social.Push(used, 4627);
                played.stars.Clear();
                Social.Push(played, MessageTeamPVECountNoti.msgIdentifity);
                Close();
            }
        }

        /// <summary>A team copy won with its chest (item 1009, one free card) in the chest pack: the result deals the chest's
        /// cards, ready to be turned, and its OK (asking first, a free card being left) leads on to the close.</summary>
        [Fact]
        public void A_team_copy_won_with_a_chest_deals_its_cards_and_its_ok_leads_to_the_close()
        {
            Items.Send(101, ("chest1", 1009, 1));
            MessageCopyEndNoti end = new MessageCopyEndNoti { copyid = TeamCopy, sucess = 1 };
            end.vattr.Add(new AttrKeyValue { key = 1009, value = 1 });
            ApplicationFacade.getInstance().SendNotification("COPY_END_END", end);
            try
            {
                LoggedInGame.Until("the team result", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.TEAM_RESULT_MEDIATOR));
                string result = Social.Window("TeamResultPF");
                LoggedInGame.Until("the cards' OK", () => LoggedInGame.Shown(result + "starThreeAwardContainer/btnStarThreeOK"));
                TeamResultView view = Object.FindObjectOfType<TeamResultView>();
                Assert.Equal(3, view.m_cardList.Count(c => c.enableWrapper && LoggedInGame.Shown(result + "cardContain/" + c.name + "/SP")));
                LoggedInGame.Input("click " + result + "starThreeAwardContainer/btnStarThreeOK");
                string ok = LoggedInGame.Prompt.Replace("/clickable", "/confirm/container/ok");
                LoggedInGame.Until("the ask", () => LoggedInGame.Shown(ok));
                LoggedInGame.Input("click " + ok);
                LoggedInGame.Until("the close", () => LoggedInGame.Shown(result + "btnClose"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close(WindowMediatorNameDefine.TEAM_RESULT_MEDIATOR);
            }
        }
    }
}
