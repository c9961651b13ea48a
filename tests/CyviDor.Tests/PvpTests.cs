using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using com.bridano.v2.character;
using com.bridano.v2.copy;
using com.bridano.v2.gang;
using com.bridano.v2.pkmatch;
using com.bridano.v2.relay;
using com.bridano.v2.scene;
using com.bridano.v2.skill;
using com.bridano.v2.social;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The arena modes from the top bar's arena button (PkShowPF): their windows, the single duel's matching, the band duel's fight.</summary>
    [Collection("loggedin")]
    public class PvpTests
    {
        private const int SingleDuel = 800001;
        private const string Arena = "UIRoot/Camera/topRight/TopPF(Clone)/btnRightContainer/jingji";

        public PvpTests(LoggedInGame game) { }

        private static List<GameObject> Items(string window, string grid)
        {
            return Object.FindObjectsOfType<GameObject>().Where(go => go.activeInHierarchy && go.name == "itemTemplate(Clone)"
                && go.transform.parent.name == grid && go.transform.parent.parent.name == window + "(Clone)").ToList();
        }

        private static string Label(GameObject parent, string path)
        {
            return parent.transform.Find(path).GetComponent<UILabelWrapper>().text;
        }

        /// <summary>The server's news of the role's band 601 (the role its captain) and of its band duels left.</summary>
        private static void Band(int fights)
        {
            Social.Push(new MessageCharDetails { charbase = new ClientCharBaseInfo { bandid = 601, bandname = "Gulls" } }, 4614);
            ClientGangDetailInfo band = new ClientGangDetailInfo { is_update_memeber = true, general_info = new ClientGangGeneralInfo { gang_id = 601, gang_name = "Gulls", gang_type = kGangType.kGangType_Band, captain_id = GameCommonInfo.MY_UID, member_amount = 1 } };
            band.member_list.Add(new ClientGangMemberInfo { role_id = GameCommonInfo.MY_UID, role_name = LoggedInGame.RoleName, role_level = 1, role_model = LoggedInGame.Career, job = kGangJobType.GangJobType_Captain, gang_id = 601 });
            Social.Push(new MessageMyGangInfoNoti { ownDetailInfo = band }, 17428);
            CyviDor.Tests.Items.Values((com.bridano.v2.enm.kValueType.enmValueType_PKBandScoreFight, fights));
        }

        /// <summary>The server's band duel list: the role's band (score 30, rank 2) and the NPC band -1 to fight.</summary>
        private static MessagePKScoreListNoti BandList(int fighting)
        {
            MessagePKScoreListNoti list = new MessagePKScoreListNoti { fight_charid = fighting, my_player = new ClientPKScorePlayerInfo { bandid = 601, playertype = 1, score = 30, rank = 2 } };
            list.my_player.roles.Add(new ClientBandRoleInfo { charid = GameCommonInfo.MY_UID, playertype = 1, career = 2, level = 1, pkpower = 120 });
            list.players.Add(new ClientPKScorePlayerInfo { bandid = -1, playertype = 2, score = 20 });
            return list;
        }

        [Fact]
        public void The_arena_lists_its_modes_and_the_single_duel_starts_matching_only_while_its_season_runs()
        {
            Social.Open(Arena, "JINGJI_MEDIATOR");
            List<GameObject> modes = Items("PkShowPF", "MyGrid");
            Assert.Equal(new[] { "Arena", "Band duel", "Single duel" }, modes.Select(m => Label(m, "titleTxt/label")));

            using (Heard heard = new Heard("GET_SINGLE_SCORE_LIST_DO", "GET_SINGLE_SCORE_RANK_DO", "START_SINGLE_SCORE_DO"))
            {
                Social.Click(modes[2]);
                Assert.True(heard.Bodies.ContainsKey("GET_SINGLE_SCORE_LIST_DO") && heard.Bodies.ContainsKey("GET_SINGLE_SCORE_RANK_DO"));
                // The server's answers: the role's duel record and the ranking.
                Social.Push(new MessageSinglePKScoreListNoti { my_player = new ClientSinglePKScorePlayerInfo { charid = GameCommonInfo.MY_UID, score = 20, rank = 3 } }, 16705);
                Social.Push(new MessageSinglePKScoreRankInfoNoti(), 16711);
                LoggedInGame.Until("the single duel", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.SINGLE_SCORE_MEDIATOR));
                string duel = Social.Window("SingleScorePF");
                Assert.Equal("20", Social.Text(duel + "scoreTxt/content"));
                Assert.Equal("3", Social.Text(duel + "rankTxt/content"));
                Assert.Equal("Bronze", Social.Text(duel + "levelTxt/label"));

                // Without the season's time left (cooldown 1006) the duels are being settled: no fight. With it (it counts
                // down each second) the fight opens the matching window, which asks the server to match the role.
                LoggedInGame.Input("click " + duel + "btnFight");
                Social.Prompted(Social.Str(2406));
                LoggedInGame.Input("click " + LoggedInGame.Prompt + "/clickableMask");
                Assert.False(LoggedInGame.IsWindowShown(WindowMediatorNameDefine.SINGLE_INVITE_MEDIATOR));

                MessageCDInfo season = new MessageCDInfo { localtime = 1000 };
                season.cds.Add(new ClientCDInfo { cdtype = 1006, endtime = 100000 });
                Social.Push(season, 4616);
                EngineHost.RunRealTime(1.2f);
                LoggedInGame.Input("click " + duel + "btnFight");
                LoggedInGame.Until("the matching window", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.SINGLE_INVITE_MEDIATOR));
                Assert.Equal(true, heard.Bodies["START_SINGLE_SCORE_DO"]);
                Assert.Empty(EngineHost.Exceptions);

                LoggedInGame.Input("click " + Social.Window("SingleInvitePF") + "btnClose");
                Assert.Equal(false, heard.Bodies["START_SINGLE_SCORE_DO"]);
                Social.Close(WindowMediatorNameDefine.SINGLE_SCORE_MEDIATOR);
            }
        }

        /// <summary>The single duel's matching window, as its fight button opens it while the duel season runs (the server's
        /// cooldown 1006, counted down each second).</summary>
        private static string Matching()
        {
            Social.Click(Items("PkShowPF", "MyGrid")[2]);
            Social.Push(new MessageSinglePKScoreListNoti { my_player = new ClientSinglePKScorePlayerInfo { charid = GameCommonInfo.MY_UID, score = 20, rank = 3 } }, 16705);
            Social.Push(new MessageSinglePKScoreRankInfoNoti(), 16711);
            LoggedInGame.Until("the single duel", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.SINGLE_SCORE_MEDIATOR));
            MessageCDInfo season = new MessageCDInfo { localtime = 1000 };
            season.cds.Add(new ClientCDInfo { cdtype = 1006, endtime = 100000 });
            Social.Push(season, 4616);
            EngineHost.RunRealTime(1.2f);
            LoggedInGame.Input("click " + Social.Window("SingleScorePF") + "btnFight");
            LoggedInGame.Until("the matching window", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.SINGLE_INVITE_MEDIATOR));
            return Social.Window("SingleInvitePF");
        }

        /// <summary>The server's match: the role (the captain, side 1) and a computer-run opponent (the role's negated id, side
        /// 2, of the role's career) made a team of the single duel 804.</summary>
        private static void Matched()
        {
            MessageMyTeamInfoChangeNoti team = new MessageMyTeamInfoChangeNoti { changeAction = 1, teamid = 9, battleid = 804 };
            team.mems.Add(new TeamMemberInfo { charid = GameCommonInfo.MY_UID, name = LoggedInGame.RoleName, isCaptain = true, groupid = PlayerGroupDefine.FRIEND });
            team.mems.Add(new TeamMemberInfo { charid = -GameCommonInfo.MY_UID, career = LoggedInGame.Career, groupid = PlayerGroupDefine.ENEMY });
            Social.Push(team, MessageMyTeamInfoChangeNoti.msgIdentifity);
        }

        /// <summary>The single duel matched, and the server's answer to the captain's start after the countdown: the duel's copy
        /// entered, the opponent in it as the server sends a player (its fight values, 20 HP, and its career's common attack
        /// skill), until the client says it has loaded.</summary>
        private static void EnterDuel()
        {
            using (Heard heard = new Heard("START_PK_DO", "TELL_SERVER_ENTER_LOAD_FINISH_DO"))
            {
                Matching();
                Matched();
                LoggedInGame.Until("the duel's start", () => heard.Bodies.ContainsKey("START_PK_DO"));
                Social.Push(new MessageEnterTeamCopyNoti { copyid = SingleDuel }, MessageEnterTeamCopyNoti.msgIdentifity);
                ClientCharPublicInfo opponent = new ClientCharPublicInfo { charid = -GameCommonInfo.MY_UID, name = "Dummy", career = LoggedInGame.Career, level = 1 };
                foreach (int[] attr in new[] { new[] { 1, 10 }, new[] { 2, 5 }, new[] { 3, 20 }, new[] { 9, 20 } })
                    opponent.vAttr.Add(new AttrKeyValue { key = attr[0], value = attr[1] });
                ScenePlayerInfo player = new ScenePlayerInfo { char_id = -GameCommonInfo.MY_UID, publicinfo = opponent };
                player.skills.Add(new ClientSkillInfo { id = 11, level = 1, realSkillID = 1101 });
                MessageAddPlayer add = new MessageAddPlayer { enter_copyid = SingleDuel };
                add.infos.Add(player);
                Social.Push(add, MessageAddPlayer.msgIdentifity);
                LoggedInGame.Until("the duel's load told to the server", () => heard.Bodies.ContainsKey("TELL_SERVER_ENTER_LOAD_FINISH_DO"));
            }
        }

        /// <summary>The server's news that the role left the duel's team, the season's time given back (none left, as the first
        /// single duel test begins without it) and the duel's windows closed.</summary>
        private static void LeaveDuel()
        {
            Social.Push(new MessageExitTeam { teamid = 9, charid = GameCommonInfo.MY_UID }, MessageExitTeam.msgIdentifity);
            GameFunction.hideMediator(WindowMediatorNameDefine.SINGLE_INVITE_MEDIATOR);
            MessageCDInfo over = new MessageCDInfo { localtime = 1000 };
            over.cds.Add(new ClientCDInfo { cdtype = 1006, endtime = 1000 });
            Social.Push(over, 4616);
            Social.Close(WindowMediatorNameDefine.SINGLE_SCORE_MEDIATOR);
            Social.Close("JINGJI_MEDIATOR");
        }

        /// <summary>The single duel matched: unmatched through its wait (const 131: 30 s, the server asked to go on every 5 s)
        /// the matching window asks whether to keep waiting, and yes asks the server to match the role again. Then the server
        /// makes the role (its captain) and a computer-run opponent (the role's negated id) a team; the matching window shows
        /// the opponent under the computer's name and counts down to the fight, whose start the captain's client asks of the
        /// server (the fight itself goes through the relay).</summary>
        [Fact]
        public void A_single_duel_waits_for_its_match_and_the_captain_starts_it_after_the_countdown()
        {
            Social.Open(Arena, "JINGJI_MEDIATOR");
            using (Heard heard = new Heard("START_PK_DO", "START_SINGLE_SCORE_DO", "CONTINUE_SINGLE_SCORE_DO"))
            try
            {
                string invite = Matching();
                Assert.Equal(Social.Str(2396, 30), Social.Text(invite + "otherWrapper/infoTxt"));
                heard.Bodies.Clear();
                Play.Frames(31 * 30);
                Assert.True(heard.Bodies.ContainsKey("CONTINUE_SINGLE_SCORE_DO") && !heard.Bodies.ContainsKey("START_SINGLE_SCORE_DO"));
                string prompt = Social.Window("PromptPF") + "confirm/container/";
                Assert.Contains(Social.Str(2391), Social.Text(prompt + "content"));
                LoggedInGame.Input("click " + prompt + "ok");
                Assert.Equal(true, heard.Bodies["START_SINGLE_SCORE_DO"]);
                Assert.Equal(Social.Str(2396, 30), Social.Text(invite + "otherWrapper/infoTxt"));

                Matched();
                Assert.Equal(GameFunction.getServerMergeName(Social.Str(2411), -GameCommonInfo.MY_UID), Social.Text(invite + "otherWrapper/nameLB/content"));
                Assert.Equal(Social.Str(2397, 5), Social.Text(invite + "countTxt/label"));
                LoggedInGame.Until("the duel's start", () => heard.Bodies.ContainsKey("START_PK_DO"));
                Assert.Equal(0, heard.Bodies["START_PK_DO"]);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                LeaveDuel();
            }
        }

        /// <summary>The matched single duel fought through the relay stand-in: the server's start (its copy 800001 loaded, the
        /// relay at 127.0.0.1 and Server.RelayPort) has the captain's client connect to the relay and log in, and the relay's
        /// frames start the fight. The role's attacks go to the relay and come back as frames until the opponent (run by the
        /// client) falls, and the win goes to the relay as the duel's end (the role the winner, the opponent the loser). The
        /// server's end shows the win, whose close goes back to the city.</summary>
        [Fact]
        public void The_matched_single_duel_is_fought_through_the_relay_until_the_opponent_falls_and_its_win_shows()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            Social.Open(Arena, "JINGJI_MEDIATOR");
            using (Heard heard = new Heard("RELAY_SERVER_PLAYER_INPUT_DO"))
            try
            {
                EnterDuel();
                int ends = GameServer.Relay.Ends().Count;
                Battle.StartAtRelay(GameServer.Server.RelayPort);
                Battle.Fighting();
                Assert.True(ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().isRelayServerLogin() && GlobalTimer.getInstance().isSyncMode());

                Battle.HitUntil("the duel's end at the relay", () => GameServer.Relay.Ends().Count > ends);
                PlayerInput attack = (PlayerInput)heard.Bodies["RELAY_SERVER_PLAYER_INPUT_DO"];
                Assert.Equal(new[] { GameCommonInfo.MY_UID, (int)RelayServerAppDefine.PlayerInputKeycode.ATTACK }, new[] { attack.charid, attack.keycode });
                Assert.True(Battle.Fighter(-GameCommonInfo.MY_UID).getRoleData().getCurrentHP() <= 0);
                CrossRaceEndGameInfo end = GameServer.Relay.Ends()[ends];
                Assert.Equal(new[] { 9, SingleDuel, 1, GameCommonInfo.MY_UID, -GameCommonInfo.MY_UID }, new[] { end.raceid, end.copyid, end.sucess, end.pk_info.wincharid, end.pk_info.losecharid });

                Social.Push(new MessageCopyEndNoti { copyid = SingleDuel, sucess = 1 }, 4867);
                LoggedInGame.Until("the duel's result", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.PVP_RESULT_MEDIATOR));
                string won = Social.Window("PvPResultPF");
                Assert.True(LoggedInGame.Shown(won + "winContainer"));
                LoggedInGame.Input("click " + won + "btnClose");
                LoggedInGame.Until("the city's main windows", () => System.Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                LeaveDuel();
                AreaSteps.BackToCity();
            }
        }

        private sealed class RelayFrames : RelayServerApplicationController
        {
            public int Max { get { return m_currentMaxFrame; } }
        }

        /// <summary>Frames the relay sends again (a reconnect's) or an empty batch leave the highest frame received, which a
        /// reconnect resumes from and the sync runs to.</summary>
        [Fact]
        public void Frames_sent_again_or_an_empty_batch_keep_the_highest_frame_received()
        {
            RelayFrames relay = new RelayFrames();
            FrameData last = new FrameData { frame = 4, inputs = { new PlayerInput() } };
            relay.onReceiveFrames(new List<FrameData> { new FrameData { frame = 3, inputs = { new PlayerInput() } }, last });
            relay.onReceiveFrames(new List<FrameData> { last });
            Assert.Equal(4, relay.Max);
            relay.onReceiveFrames(new List<FrameData>());
            Assert.Equal(4, relay.Max);
        }

        /// <summary>A relay that does not answer (a port on 127.0.0.1 that takes the connect and says nothing): the connect's
        /// countdown (the server list's sync conn_cd, 5 s) runs out, the client connects once more without asking (conn_app_retry
        /// 1), and when that runs out too it asks whether to retry; its back button leaves the duel for the city.</summary>
        [Fact]
        public void A_relay_that_does_not_answer_has_the_duel_ask_whether_to_retry()
        {
            Social.Open(Arena, "JINGJI_MEDIATOR");
            using (UdpClient silent = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            try
            {
                EnterDuel();
                Battle.StartAtRelay(((IPEndPoint)silent.Client.LocalEndPoint).Port);
                string prompt = Social.Window("PromptPF") + "confirm/container/";
                LoggedInGame.Until("the retry prompt", () => LoggedInGame.Shown(prompt + "content"));
                Assert.Contains(Social.Str(2414), Social.Text(prompt + "content"));
                int connects = 0;
                IPEndPoint from = null;
                while (silent.Available > 0 && silent.Receive(ref from)[0] == UdpDLL.KIND_CONNECT)
                    connects++;
                Assert.Equal(2, connects);
                Assert.False(ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().isRelayServerConnected());

                LoggedInGame.Input("click " + prompt + "cancel");
                LoggedInGame.Until("the city's main windows", () => System.Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown));
                Assert.False(ActSocket.GetInstance().isRelaySocketAvailable());
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // The prompt's back button's own cleanup, should the test stop before it: no connect is left retrying.
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();
                ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().closeConnection();
                LeaveDuel();
                AreaSteps.BackToCity();
            }
        }

        /// <summary>The single duel's award page (its award button): the rank awards of the pksinglescore_rank rows, by their
        /// rank names.</summary>
        [Fact]
        public void The_single_duels_award_button_lists_its_rank_awards()
        {
            Social.Open(Arena, "JINGJI_MEDIATOR");
            try
            {
                Social.Click(Items("PkShowPF", "MyGrid")[2]);
                Social.Push(new MessageSinglePKScoreListNoti { my_player = new ClientSinglePKScorePlayerInfo { charid = GameCommonInfo.MY_UID, score = 20, rank = 3 } }, 16705);
                Social.Push(new MessageSinglePKScoreRankInfoNoti(), 16711);
                LoggedInGame.Until("the single duel", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.SINGLE_SCORE_MEDIATOR));
                LoggedInGame.Input("click " + Social.Window("SingleScorePF") + "btnAward");
                LoggedInGame.Until("the award page", () => LoggedInGame.Shown(Social.Window("SingleScoreWindowPF") + "awardWrapper/MyGrid"));
                string award = Social.Window("SingleScoreWindowPF") + "awardWrapper/";
                Assert.Equal(new[] { "Champion", "Top three", "Top fifty" }, RankNames(award));
                Assert.Equal("3", Social.Text(award + "rankTxt/content"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("SINGLE_SCORE_WINDOW_MEDIATOR");
                Social.Close(WindowMediatorNameDefine.SINGLE_SCORE_MEDIATOR);
                Social.Close("JINGJI_MEDIATOR");
            }
        }

        [Fact]
        public void The_band_duel_fights_an_npc_band_picked_in_its_window_and_the_win_shows_the_bands_new_score()
        {
            // The role's band, its duel count and the server's band list with one NPC band (-1, npc.xml's pkscore_band).
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            Band(3);
            MessagePKScoreListNoti list = BandList(0);
            Social.Open(Arena, "JINGJI_MEDIATOR");
            using (Heard heard = new Heard("GET_PK_SCORE_LIST_DO", "GET_PK_SCORE_RANK_DO", "START_PK_SCORE_DO"))
            try
            {
                Social.Click(Items("PkShowPF", "MyGrid")[1]);
                Assert.True(heard.Bodies.ContainsKey("GET_PK_SCORE_LIST_DO") && heard.Bodies.ContainsKey("GET_PK_SCORE_RANK_DO"));
                Social.Push(list, 16673);
                Social.Push(new MessagePKScoreRankInfoNoti(), 16679);
                LoggedInGame.Until("the band duel", () => LoggedInGame.IsWindowShown("PK_SCORE_MEDIATOR"));
                string duel = Social.Window("PkScorePF");
                Assert.Equal("30", Social.Text(duel + "scoreTxt/content"));
                Assert.Equal("120", Social.Text(duel + "powerTxt/content"));
                Assert.Equal("3", Social.Text(duel + "leftCountTxt/label"));

                // The fight window asks for the list again and offers the NPC band with its member.
                heard.Bodies.Clear();
                LoggedInGame.Input("click " + duel + "btnFight");
                LoggedInGame.Until("the fight panel", () => LoggedInGame.IsWindowShown("PK_SCORE_WINDOW_MEDIATOR"));
                Assert.True(heard.Bodies.ContainsKey("GET_PK_SCORE_LIST_DO"));
                Social.Push(list, 16673);
                string fight = Social.Window("PkScoreWindowPF") + "fightWrapper/";
                Assert.Equal("Gull Band", Social.Text(fight + "mySelectList/0/NameTxt"));
                LoggedInGame.Input("click " + fight + "mySelectList/0/btnFight");
                Assert.Equal(-1, heard.Bodies["START_PK_SCORE_DO"]);
                Assert.Empty(EngineHost.Exceptions);

                // The server matches the bands: the fight against the NPC band's Gull in the duel's copy, won with the
                // attack button; the win goes to the server as the two bands' result, and its answer to the result window.
                Social.Push(list, 16673);
                using (Heard end = new Heard("COPY_END_DO"))
                {
                    Social.Push(new MessageOfflinePKNoti { type = kOfflinePKType.kOfflinePKType_PkScore, opp_bandid = -1 }, MessageOfflinePKNoti.msgIdentifity);
                    LoggedInGame.Until("the duel's fight", () => Battle.Controller.getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING && LoggedInGame.Shown(Battle.Attack));
                    // The role's own attack may land in the frame the fight starts, so Gull's HP from its config is read as its maximum.
                    Assert.Equal(30, Battle.Fighter(-1).getRoleData().getHP());
                    // The band's new score comes before the server stand-in's answer to the end.
                    list.my_player.score = 40;
                    Social.Push(list, 16673);
                    Battle.HitUntil("the NPC band's end", () => end.Bodies.ContainsKey("COPY_END_DO"));
                    MessageCopyEndNoti sent = (MessageCopyEndNoti)end.Bodies["COPY_END_DO"];
                    Assert.Equal(new[] { GameCommonInfo.PK_SCORE_SCENE, 601, -1 }, new[] { sent.copyid, sent.wincharid, sent.losecharid });
                }
                LoggedInGame.Until("the duel's result", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.PVP_RESULT_MEDIATOR));
                string won = Social.Window("PvPResultPF");
                Assert.True(LoggedInGame.Shown(won + "pkScoreCon"));
                Assert.Equal(Social.Str(2322, 30, 10), Social.Text(won + "scoreTxt/label"));
                LoggedInGame.Input("click " + won + "btnClose");
                LoggedInGame.Until("the city's main windows", () => System.Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // A fight not ended goes back as the result window's close does (PVPResultMediator.goBack).
                if (Battle.Controller.getBattleState() != BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.PROCESS_END_PVP_COPY, GameCommonInfo.PK_SCORE_SCENE);
                AreaSteps.BackToCity();
                GameFunction.hideMediator("PK_SCORE_WINDOW_MEDIATOR");
                Social.Close("PK_SCORE_MEDIATOR");
            }
        }

        /// <summary>The rank names of an award page's rows (the shown clones of its grid's template).</summary>
        private static string[] RankNames(string award)
        {
            Transform grid = GameObject.Find(award + "MyGrid").transform;
            return Enumerable.Range(0, grid.childCount).Select(grid.GetChild)
                .Where(row => row.gameObject.activeSelf && row.name != "itemTemplate").Select(row => row.Find("rankCon/rankTxt").GetComponent<UILabel>().text).ToArray();
        }

        /// <summary>The band duel's award page (its award button): the rank awards of the pkscore_rank rows, by their rank
        /// names, and the band's rank.</summary>
        [Fact]
        public void The_band_duels_award_button_lists_its_rank_awards()
        {
            Band(3);
            Social.Open(Arena, "JINGJI_MEDIATOR");
            try
            {
                Social.Click(Items("PkShowPF", "MyGrid")[1]);
                Social.Push(BandList(0), 16673);
                Social.Push(new MessagePKScoreRankInfoNoti(), 16679);
                LoggedInGame.Until("the band duel", () => LoggedInGame.IsWindowShown("PK_SCORE_MEDIATOR"));
                LoggedInGame.Input("click " + Social.Window("PkScorePF") + "btnAward");
                LoggedInGame.Until("the award page", () => LoggedInGame.Shown(Social.Window("PkScoreWindowPF") + "awardWrapper/MyGrid"));
                string award = Social.Window("PkScoreWindowPF") + "awardWrapper/";
                Assert.Equal(new[] { "Band champion", "Top three bands", "Top fifty bands" }, RankNames(award));
                Assert.Equal("2", Social.Text(award + "rankTxt/content"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("PK_SCORE_WINDOW_MEDIATOR");
                Social.Close("PK_SCORE_MEDIATOR");
                Social.Close("JINGJI_MEDIATOR");
            }
        }

        /// <summary>The band duel's checks: it needs a band; without fights left the fight button offers to buy more (none
        /// left to buy at VIP 0); while a band member (here the role itself) is in a duel no other fight starts.</summary>
        [Fact]
        public void The_band_duel_needs_a_band_a_fight_left_and_no_band_member_in_a_duel()
        {
            Social.Push(new MessageCharDetails { charbase = new ClientCharBaseInfo { bandid = 0 } }, 4614);
            Social.Open(Arena, "JINGJI_MEDIATOR");
            using (Heard heard = new Heard("GET_PK_SCORE_LIST_DO", "START_PK_SCORE_DO"))
            try
            {
                Social.Click(Items("PkShowPF", "MyGrid")[1]);
                Social.Prompted(Social.Str(2337));
                Assert.False(heard.Bodies.ContainsKey("GET_PK_SCORE_LIST_DO"));
                LoggedInGame.Input("click " + LoggedInGame.Prompt + "/clickableMask");

                Band(0);
                Social.Click(Items("PkShowPF", "MyGrid")[1]);
                Social.Push(BandList(GameCommonInfo.MY_UID), 16673);
                Social.Push(new MessagePKScoreRankInfoNoti(), 16679);
                LoggedInGame.Until("the band duel", () => LoggedInGame.IsWindowShown("PK_SCORE_MEDIATOR"));
                string duel = Social.Window("PkScorePF");
                LoggedInGame.Input("click " + duel + "btnFight");
                Social.Prompted(Social.Str(674));
                Assert.False(LoggedInGame.IsWindowShown("PK_SCORE_WINDOW_MEDIATOR"));
                LoggedInGame.Input("click " + LoggedInGame.Prompt + "/clickableMask");

                CyviDor.Tests.Items.Values((com.bridano.v2.enm.kValueType.enmValueType_PKBandScoreFight, 1));
                LoggedInGame.Input("click " + duel + "btnFight");
                LoggedInGame.Until("the fight panel", () => LoggedInGame.IsWindowShown("PK_SCORE_WINDOW_MEDIATOR"));
                Social.Push(BandList(GameCommonInfo.MY_UID), 16673);
                LoggedInGame.Input("click " + Social.Window("PkScoreWindowPF") + "fightWrapper/mySelectList/0/btnFight");
                Social.Prompted(Social.Str(2318, GameFunction.getServerMergeName(LoggedInGame.RoleName, GameCommonInfo.MY_UID)));
                Assert.False(heard.Bodies.ContainsKey("START_PK_SCORE_DO"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();
                GameFunction.hideMediator("PK_SCORE_WINDOW_MEDIATOR");
                GameFunction.hideMediator("PK_SCORE_MEDIATOR");
                Social.Close("JINGJI_MEDIATOR");
            }
        }
        /// <summary>The server's arena list: the role at rank 8 and the five NPC opponents -1 to -5 (npc.xml's pkmatch_npc)
        /// ranked 1 to 5, above it and on the boat's top rooms.</summary>
        private static com.bridano.v2.pkmatch.MessagePKMatchListNoti ArenaList()
        {
            var list = new com.bridano.v2.pkmatch.MessagePKMatchListNoti { my_player = new com.bridano.v2.pkmatch.ClientPKMatchPlayerInfo { playerid = GameCommonInfo.MY_UID, playertype = 1, rank = 8 } };
            for (int i = 1; i <= 5; i++)
            {
                list.players.Add(new com.bridano.v2.pkmatch.ClientPKMatchPlayerInfo { playerid = -i, playertype = 2, rank = i });
                list.top_players.Add(new com.bridano.v2.pkmatch.ClientPKMatchPlayerInfo { playerid = -i, playertype = 2, rank = i });
            }
            return list;
        }

        /// <summary>The arena window's first mode: the boat asks for the server's list and, with it, shows the arena window.</summary>
        private static string EnterArena(Heard heard)
        {
            Social.Click(Items("PkShowPF", "MyGrid")[0]);
            return Listed(heard);
        }

        /// <summary>Once the boat asks for the server's list (on entering, and again when the result closes), the list sent shows the arena window.</summary>
        private static string Listed(Heard heard)
        {
            LoggedInGame.Until("the arena list request", () => heard.Bodies.ContainsKey("GET_PK_MATCH_FIGHT_LIST_DO"));
            Social.Push(ArenaList(), 16643);
            LoggedInGame.Until("the arena", () => LoggedInGame.IsWindowShown("PK_MATCH_MEDIATOR"));
            return Social.Window("PkMatchPF");
        }

        /// <summary>The arena's windows closed, back to the city.</summary>
        private static void LeaveArena()
        {
            GameFunction.hideMediator("PK_LIST_MEDIATOR");
            GameFunction.hideMediator("PK_MATCH_MEDIATOR");
            GameFunction.hideMediator("JINGJI_MEDIATOR");
            AreaSteps.BackToCity();
        }

        /// <summary>The arena from the arena window's first mode: the boat scene 300001 asks for the server's list, builds its
        /// rooms and shows the arena window; its fight button lists the opponents, and a fight against one goes to the server,
        /// whose start (the offline PK news) takes the role to the boat's fight part against the NPC. The win goes to the
        /// server, and its answer to the result window with the rank the role rose to; its close goes back to the boat.</summary>
        [Fact]
        public void The_arena_boat_lists_its_opponents_and_the_fight_against_one_ends_in_the_pvp_result()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            Social.Open(Arena, "JINGJI_MEDIATOR");
            using (Heard heard = new Heard("GET_PK_MATCH_FIGHT_LIST_DO", "PK_MATCH_START_PK_DO", "COPY_END_DO"))
            try
            {
                string arena = EnterArena(heard);
                Assert.Equal(AreaSteps.Scene, GameCommonInfo.JJC_SCENE);
                Assert.Equal("5", Social.Text(arena + "leftCountTxt/content"));

                // The opponents, the highest rank last (the list's first row is rank 5), and the role's own rank.
                LoggedInGame.Input("click " + arena + "btnFight");
                LoggedInGame.Until("the opponents", () => LoggedInGame.IsWindowShown("PK_LIST_MEDIATOR"));
                string list = Social.Window("PkMatchListPF");
                Assert.Equal("Puffin", Social.Text(list + "HeadList/0/nameLB"));
                Assert.Equal("5", Social.Text(list + "HeadList/0/rankLB"));
                Assert.Equal("8", Social.Text(list + "myInfoTxt/label"));
                LoggedInGame.Input("click " + list + "HeadList/0/btnFight");
                Assert.Equal(-5, ((com.bridano.v2.pkmatch.MessageStartPKRequest)heard.Bodies["PK_MATCH_START_PK_DO"]).pkcharid);

                Social.Push(new MessageOfflinePKNoti { type = kOfflinePKType.kOfflinePKType_JJC, opp_charid = -5 }, MessageOfflinePKNoti.msgIdentifity);
                LoggedInGame.Until("the arena's fight", () => Battle.Controller.getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING && LoggedInGame.Shown(Battle.Attack));
                Assert.Equal("Puffin", Battle.Fighter(-5).getRoleData().getName());
                Battle.HitUntil("the opponent's end", () => heard.Bodies.ContainsKey("COPY_END_DO"));
                MessageCopyEndNoti sent = (MessageCopyEndNoti)heard.Bodies["COPY_END_DO"];
                Assert.Equal(new[] { GameCommonInfo.JJC_SCENE, GameCommonInfo.MY_UID, -5 }, new[] { sent.copyid, sent.wincharid, sent.losecharid });

                // The server stand-in's answer.
                LoggedInGame.Until("the arena's result", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.PVP_RESULT_MEDIATOR));
                string won = Social.Window("PvPResultPF");
                Assert.Equal(Social.Str(309, 8, 5), Social.Text(won + "rankTxt/content"));
                heard.Bodies.Clear();
                LoggedInGame.Input("click " + won + "btnClose");
                Listed(heard);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                LeaveArena();
            }
        }

        /// <summary>The arena fight lost: the opponent's skill fells a weak role; the loss goes to the server with the opponent
        /// as the winner, and the server's answer shows the result's loss panel with no rank risen to.</summary>
        [Fact]
        public void The_arena_opponent_beats_a_weak_role_and_the_loss_goes_to_the_server_and_the_pvp_result()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 2, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 2, 10, 100);
            Social.Open(Arena, "JINGJI_MEDIATOR");
            using (Heard heard = new Heard("GET_PK_MATCH_FIGHT_LIST_DO", "PK_MATCH_START_PK_DO", "COPY_END_DO"))
            try
            {
                string arena = EnterArena(heard);
                LoggedInGame.Input("click " + arena + "btnFight");
                LoggedInGame.Until("the opponents", () => LoggedInGame.IsWindowShown("PK_LIST_MEDIATOR"));
                LoggedInGame.Input("click " + Social.Window("PkMatchListPF") + "HeadList/0/btnFight");
                Social.Push(new MessageOfflinePKNoti { type = kOfflinePKType.kOfflinePKType_JJC, opp_charid = -5 }, MessageOfflinePKNoti.msgIdentifity);
                LoggedInGame.Until("the role's fall", () => heard.Bodies.ContainsKey("COPY_END_DO"));
                MessageCopyEndNoti sent = (MessageCopyEndNoti)heard.Bodies["COPY_END_DO"];
                Assert.Equal(new[] { GameCommonInfo.JJC_SCENE, 0, -5, GameCommonInfo.MY_UID }, new[] { sent.copyid, sent.sucess, sent.wincharid, sent.losecharid });
                Assert.Equal(BattleStateDefine.BattleState.TYPE_BATTLE_FAILED, Battle.Controller.getBattleState());

                // The server stand-in's answer.
                LoggedInGame.Until("the arena's result", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.PVP_RESULT_MEDIATOR));
                string lost = Social.Window("PvPResultPF");
                Assert.True(LoggedInGame.Shown(lost + "loseContainer"));
                Assert.False(LoggedInGame.Shown(lost + "winContainer") || LoggedInGame.Shown(lost + "rankTxt"));
                heard.Bodies.Clear();
                LoggedInGame.Input("click " + lost + "btnClose");
                Listed(heard);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                LeaveArena();
            }
        }

        /// <summary>The server's arena rank list: its NPC -5 is filled from npc.xml's pkmatch_npc, one the client has no row
        /// for (-99) is left as sent, and the list still goes on to the rank window.</summary>
        [Fact]
        public void The_arena_rank_list_fills_its_npcs_and_keeps_one_the_client_has_no_row_for()
        {
            MessagePKMatchRankNoti rank = new MessagePKMatchRankNoti { rankType = 1 };
            rank.players.Add(new ClientPKMatchPlayerInfo { playerid = -99, playertype = 2, rank = 1, name = "Tern" });
            rank.players.Add(new ClientPKMatchPlayerInfo { playerid = -5, playertype = 2, rank = 2 });
            using (Heard heard = new Heard("PK_MATCH_RANK_NOTI"))
            {
                Social.Push(rank, 16645);
                Assert.True(heard.Bodies.ContainsKey("PK_MATCH_RANK_NOTI"));
                List<ClientPKMatchPlayerInfo> players = ((MessagePKMatchRankNoti)heard.Bodies["PK_MATCH_RANK_NOTI"]).players;
                Assert.Equal(new[] { "Tern", "Puffin" }, players.Select(p => p.name));
            }
        }

        /// <summary>The arena's checks: with today's fights used (the server's day limit 13, VIP 0 has 5) the opponent's fight
        /// says so and starts nothing; with no buys left (VIP 0 buys none) the add button says so and buys nothing.</summary>
        [Fact]
        public void The_arena_fights_only_with_fights_left_and_buys_only_with_buys_left()
        {
            AreaSteps.DayLimit(com.bridano.v2.enm.kDayLimitType.enmDayLimitType_PKMatchTimes, 5);
            Social.Open(Arena, "JINGJI_MEDIATOR");
            using (Heard heard = new Heard("GET_PK_MATCH_FIGHT_LIST_DO", "PK_MATCH_START_PK_DO", "PK_MATCH_BUY_DO"))
            try
            {
                string arena = EnterArena(heard);
                Assert.Equal("0", Social.Text(arena + "leftCountTxt/content"));
                LoggedInGame.Input("click " + arena + "btnAddCount");
                Social.Prompted(Social.Str(674));
                LoggedInGame.Input("click " + LoggedInGame.Prompt + "/clickableMask");

                LoggedInGame.Input("click " + arena + "btnFight");
                LoggedInGame.Until("the opponents", () => LoggedInGame.IsWindowShown("PK_LIST_MEDIATOR"));
                LoggedInGame.Input("click " + Social.Window("PkMatchListPF") + "HeadList/0/btnFight");
                Social.Prompted(Social.Str(204));
                Assert.False(heard.Bodies.ContainsKey("PK_MATCH_START_PK_DO") || heard.Bodies.ContainsKey("PK_MATCH_BUY_DO"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();
                AreaSteps.DayLimit(com.bridano.v2.enm.kDayLimitType.enmDayLimitType_PKMatchTimes, 0);
                LeaveArena();
            }
        }

        /// <summary>The duel from a player's name menu (a chat row's name): the invite goes to the server, and once the
        /// server tells the player is online and sends the player, the invite window shows both sides.</summary>
        private static string Invite()
        {
            FriendTests.NameMenu(Social.Other, "Bob");
            Social.Listen("INVITE_PK_END", () => FriendTests.MenuItem(792));
            MessageGetOnlineStatueNoti online = new MessageGetOnlineStatueNoti();
            online.statusinfolist.Add(Social.Other);
            Social.Push(online, 8205);
            Social.Push(new MessageCharPublicInfoNoti { pub = new ClientCharPublicInfo { charid = Social.Other, zoneid = AppCC.instance.myPlayerController.getMyZoneId(), name = "Bob", career = 1 } }, 4618);
            LoggedInGame.Until("the invite window", () => LoggedInGame.IsWindowShown("PK_INVITE_MEDIATOR"));
            return Social.Window("PkInvitePF");
        }

        /// <summary>The invite answered yes: the captain starts the duel, and lost to Bob (career 1) the fight ends when Bob's
        /// win pose (his career's win trigger in the battle window) has played; the loss shows and its close goes to the city.</summary>
        [Fact]
        public void A_duel_invite_answered_yes_starts_the_duel_and_its_loss_shows_after_the_winners_pose()
        {
            using (Heard heard = new Heard("INVITE_PK_DO", "START_PK_DO", "TELL_SERVER_ENTER_LOAD_FINISH_DO", "END_BATTLE_NOW"))
            try
            {
                string invite = Invite();
                KeyValueVO sent = (KeyValueVO)heard.Bodies["INVITE_PK_DO"];
                Assert.Equal(new[] { Social.Other, 803 }, new[] { sent.m_key, sent.m_value });
                Assert.Equal("Bob", Social.Text(invite + "otherWrapper/nameLB/content"));
                Assert.Equal(LoggedInGame.RoleName, Social.Text(invite + "myWrapper/nameLB/content"));
                Assert.Equal(Social.Str(794, 30), Social.Text(invite + "otherWrapper/infoTxt"));

                // Bob says yes; the server makes the two a team (the role its captain, Bob its other side) and the countdown
                // starts the duel.
                MessageMyTeamInfoChangeNoti team = new MessageMyTeamInfoChangeNoti { changeAction = 1, teamid = 9, battleid = 803 };
                team.mems.Add(new TeamMemberInfo { charid = GameCommonInfo.MY_UID, name = LoggedInGame.RoleName, isCaptain = true, groupid = PlayerGroupDefine.FRIEND });
                team.mems.Add(new TeamMemberInfo { charid = Social.Other, name = "Bob", groupid = PlayerGroupDefine.ENEMY });
                Social.Push(team, MessageMyTeamInfoChangeNoti.msgIdentifity);
                Social.Push(new MessageAnswerInvitePKNoti { agree = true }, MessageAnswerInvitePKNoti.msgIdentifity);
                Assert.Equal(Social.Str(795, 5), Social.Text(invite + "countTxt/label"));
                LoggedInGame.Until("the duel's start", () => heard.Bodies.ContainsKey("START_PK_DO"));
                Assert.Equal(Social.Other, heard.Bodies["START_PK_DO"]);

                // The server enters the two into the duel's copy 800002 and starts it at the relay; then its end: the role lost.
                Social.Push(new MessageEnterTeamCopyNoti { copyid = 800002 }, MessageEnterTeamCopyNoti.msgIdentifity);
                MessageAddPlayer add = new MessageAddPlayer { enter_copyid = 800002 };
                add.infos.Add(new ScenePlayerInfo { char_id = Social.Other, publicinfo = new ClientCharPublicInfo { charid = Social.Other, name = "Bob", career = 1, level = 1 } });
                Social.Push(add, MessageAddPlayer.msgIdentifity);
                LoggedInGame.Until("the duel's load told to the server", () => heard.Bodies.ContainsKey("TELL_SERVER_ENTER_LOAD_FINISH_DO"));
                Battle.StartAtRelay(GameServer.Server.RelayPort);
                Battle.Fighting();
                Social.Push(new MessageCopyEndNoti { copyid = 800002, sucess = 0 }, 4867);
                LoggedInGame.Until("the duel's loss", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.PVP_RESULT_MEDIATOR) && LoggedInGame.Shown(Social.Window("PvPResultPF") + "loseContainer"));
                Assert.True(heard.Bodies.ContainsKey("END_BATTLE_NOW"));
                LoggedInGame.Input("click " + Social.Window("PvPResultPF") + "btnClose");
                LoggedInGame.Until("the city's main windows", () => System.Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // The server's news that the role left the duel's team.
                Social.Push(new MessageExitTeam { teamid = 9, charid = GameCommonInfo.MY_UID }, MessageExitTeam.msgIdentifity);
                GameFunction.hideMediator("PK_INVITE_MEDIATOR");
                Social.Close("CHAT_MEDIATOR");
                AreaSteps.BackToCity();
            }
        }

        /// <summary>A duel invite not taken up: where no duel battle names the scene (the isle 1102; the duel 803 is the city's)
        /// the menu's duel says so and invites no one; to a player the server says is offline it says so and opens no invite window;
        /// unanswered through its wait (const 59, 30 s) it asks whether to invite again, and no takes the invite back, whose
        /// acknowledgement closes the window; declined, the player's no stops the wait and says so, and the tap on it closes
        /// the invite window. No duel starts.</summary>
        [Fact]
        public void A_duel_invite_outside_the_duels_scene_or_to_an_offline_unanswering_or_declining_player_starts_no_duel()
        {
            using (Heard heard = new Heard("START_PK_DO", "CANCEL_INVITE_PK_DO", "INVITE_PK_DO"))
            try
            {
                ApplicationFacade.getInstance().SendNotification("REQ_SERVER_ENTER_SCENE_DO", 1102);
                AreaSteps.UntilIn(1102);
                FriendTests.NameMenu(Social.Other, "Bob");
                FriendTests.MenuItem(792);
                Social.Prompted(Social.Str(837));
                Assert.False(heard.Bodies.ContainsKey("INVITE_PK_DO"));
                LoggedInGame.Input("click " + LoggedInGame.Prompt + "/clickableMask");
                Social.Close("CHAT_MEDIATOR");
                AreaSteps.BackToCity();

                FriendTests.NameMenu(Social.Other, "Bob");
                Social.Listen("INVITE_PK_END", () => FriendTests.MenuItem(792));
                Social.Push(new MessageGetOnlineStatueNoti(), 8205);
                Social.Prompted(Social.Str(175));
                Assert.False(LoggedInGame.IsWindowShown("PK_INVITE_MEDIATOR"));
                LoggedInGame.Input("click " + LoggedInGame.Prompt + "/clickableMask");

                Invite();
                Play.Frames(31 * 30);
                string prompt = Social.Window("PromptPF") + "confirm/container/";
                Assert.Contains(Social.Str(797), Social.Text(prompt + "content"));
                LoggedInGame.Input("click " + prompt + "cancel");
                Assert.Equal(Social.Other, heard.Bodies["CANCEL_INVITE_PK_DO"]);
                LoggedInGame.Until("the invite window's closing", () => !LoggedInGame.IsWindowShown("PK_INVITE_MEDIATOR"));

                string invite = Invite();
                Social.Push(new MessageAnswerInvitePKNoti { agree = false }, MessageAnswerInvitePKNoti.msgIdentifity);
                Social.Prompted(Social.Str(796));
                Assert.Equal(string.Empty, Social.Text(invite + "otherWrapper/infoTxt"));
                LoggedInGame.Input("click " + LoggedInGame.Prompt + "/clickableMask");
                LoggedInGame.Until("the invite window's closing", () => !LoggedInGame.IsWindowShown("PK_INVITE_MEDIATOR"));
                Assert.False(heard.Bodies.ContainsKey("START_PK_DO"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();
                GameFunction.hideMediator("PK_INVITE_MEDIATOR");
                Social.Close("CHAT_MEDIATOR");
                AreaSteps.BackToCity();
            }
        }

        /// <summary>Bob's invite to a duel (with the duel system 145 open) shows the answer window with Bob and the wait
        /// (const 59, 30 s) on its refuse button; refuse and accept each send the answer and close it, and an invite left
        /// unanswered closes at the wait's end.</summary>
        [Fact]
        public void A_duel_invite_from_the_server_shows_the_answer_window_whose_refuse_and_accept_answer_and_whose_wait_closes_it()
        {
            Social.Push(new MessageSysOpenNoti { sysids = { 145 } }, 4620);
            using (Heard heard = new Heard("ANSWER_INVITE_PK_DO"))
            try
            {
                string answer = Invited();
                Assert.Equal("Bob", Social.Text(answer + "nameLB/content"));
                Assert.Equal(Social.Str(873, 12), Social.Text(answer + "nameLB/label"));
                Assert.Equal(Social.Str(798, 30), Social.Text(answer + "btnRefuse/imageLabel"));
                LoggedInGame.Input("click " + answer + "btnRefuse");
                KeyValueVO sent = (KeyValueVO)heard.Bodies["ANSWER_INVITE_PK_DO"];
                Assert.Equal(new[] { Social.Other, 0 }, new[] { sent.m_key, sent.m_value });
                LoggedInGame.Until("the answer window's closing", () => !LoggedInGame.IsWindowShown("PK_ANSWER_MEDIATOR"));

                LoggedInGame.Input("click " + Invited() + "btnAgree");
                sent = (KeyValueVO)heard.Bodies["ANSWER_INVITE_PK_DO"];
                Assert.Equal(new[] { Social.Other, 1 }, new[] { sent.m_key, sent.m_value });
                LoggedInGame.Until("the answer window's closing", () => !LoggedInGame.IsWindowShown("PK_ANSWER_MEDIATOR"));
                // The server's acknowledgement asks for Bob, whom the server sends: the duel's window shows both sides.
                Social.Push(new MessageCharPublicInfoNoti { pub = new ClientCharPublicInfo { charid = Social.Other, zoneid = AppCC.instance.myPlayerController.getMyZoneId(), name = "Bob", career = 1 } }, 4618);
                LoggedInGame.Until("the duel's window", () => LoggedInGame.IsWindowShown("PK_INVITE_MEDIATOR"));
                Social.Close("PK_INVITE_MEDIATOR");

                Invited();
                Play.Frames(31 * 30);
                Assert.False(LoggedInGame.IsWindowShown("PK_ANSWER_MEDIATOR"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                GameFunction.hideMediator("PK_ANSWER_MEDIATOR");
                GameFunction.hideMediator("PK_INVITE_MEDIATOR");
            }
        }

        /// <summary>The invite windows' countdown timer (a tick a second) stopped partway through a second and continued ticks
        /// at the rest of that second, not a whole second later.</summary>
        [Fact]
        public void A_countdown_timer_stopped_and_continued_ticks_at_the_rest_of_its_second()
        {
            int ticks = 0;
            STTimer timer = new STTimer(1f, () => ticks++);
            try
            {
                timer.Start();
                EngineHost.RunFrames(21);
                timer.Stop();
                timer.Continue();
                EngineHost.RunFrames(12);
                Assert.Equal(1, ticks);
            }
            finally
            {
                timer.unregisterEvent();
            }
        }

        private static string Invited()
        {
            Social.Push(new MessageInvitePKNoti { inviterid = Social.Other, inviter_name = "Bob", career = 1, inviter_level = 12, inviter_pkpower = 150 }, MessageInvitePKNoti.msgIdentifity);
            LoggedInGame.Until("the answer window", () => LoggedInGame.IsWindowShown("PK_ANSWER_MEDIATOR"));
            return Social.Window("AnswerPkPF");
        }
    }
    /// <summary>The quiz (activity 8, copy 12501 on the quiz deck 2501): entered from the main window's activity button
    /// while the server says it runs; in the quiz's copy its window shows the server's questions and, when the server reveals
    /// an answer, sends the side the role stands on (the deck's global "a": 1 left, 0 right, 2 none) and marks the question.</summary>
    [Collection("loggedin")]
    public class QuizTests
    {
        public QuizTests(LoggedInGame game) { }

        private static void Quiz(int state)
        {
            com.bridano.v2.activity.MessageActivityInfoNoti info = new com.bridano.v2.activity.MessageActivityInfoNoti();
            info.activityinfo.Add(new com.bridano.v2.activity.ClientActivityInfo { activityid = 8, state = state, remaintime = 600 });
            Social.Push(info, 7937);
        }

        /// <summary>The server's question (or its answer, 1 left / 0 right) number progress of 3.</summary>
        private static void Progress(kAnswerCopyProgressStatus status, int progress, int answer = -1)
        {
            MessageAnswerCopyProgressNoti msg = new MessageAnswerCopyProgressNoti { activityid = 8, status = status, total_progress = 3, progress = progress, cd_time = 10, catalog = "Sea", question = "Is the sea salty?" };
            if (answer >= 0)
                msg.answer = answer;
            Social.Push(msg, MessageAnswerCopyProgressNoti.msgIdentifity);
        }

        /// <summary>The role stands on a side, then the server asks question n and reveals its answer (left); what the
        /// client sent for it and the mark of its cell.</summary>
        private static string Answer(DaTiView view, Heard heard, int side, int n)
        {
            UIVariablePool.instance.getGlobalMap()["a"] = new UIIntVariable(side);
            heard.Bodies.Remove("ANSWER_DATE_DO");
            Progress(kAnswerCopyProgressStatus.kAnswerCopyProgressStatusQuestion, n);
            Progress(kAnswerCopyProgressStatus.kAnswerCopyProgressStatus_Answer, n, 1);
            KeyValueVO sent = heard.Bodies.ContainsKey("ANSWER_DATE_DO") ? (KeyValueVO)heard.Bodies["ANSWER_DATE_DO"] : null;
            TextFieldWrapper cell = view.m_resultList[n - 1];
            return (sent == null ? "none" : sent.m_key + ":" + sent.m_value) + " " + (cell.m_SP.gameObject.activeSelf ? cell.m_SP.spriteName : "-");
        }

        [Fact]
        public void The_quiz_is_joined_from_the_activity_button_and_the_side_the_role_stands_on_is_its_answer()
        {
            Quiz(2);
            using (Heard heard = new Heard("JOIN_ACITIVITY_DO", "GET_MY_RIGHT_ANSWER_DATE_DO", "ANSWER_DATE_DO"))
            try
            {
                Assert.Equal("Quiz", Social.Text(Social.Main + "btnAct/imageLabel"));
                LoggedInGame.Input("click " + Social.Main + "btnAct");
                Assert.Equal(8, ((KeyValueVO)heard.Bodies["JOIN_ACITIVITY_DO"]).m_key);

                // The server sends the role to the quiz deck; in the quiz's copy the quiz window shows.
                Social.Push(new MessageAnswerCopyEnterNoti { sceneid = 2501 }, MessageAnswerCopyEnterNoti.msgIdentifity);
                LoggedInGame.Until("the quiz window", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.DA_TI_MEDIATOR));
                DaTiView view = GameObject.Find(Social.Window("DaTiPF").TrimEnd('/')).GetComponent<DaTiView>();
                Progress(kAnswerCopyProgressStatus.kAnswerCopyProgressStatusStart, 0);
                Assert.True(heard.Bodies.ContainsKey("GET_MY_RIGHT_ANSWER_DATE_DO"));
                MessageAnswerMyDataNoti mine = new MessageAnswerMyDataNoti();
                mine.question.AddRange(new[] { -1, -1, -1 });
                Social.Push(mine, MessageAnswerMyDataNoti.msgIdentifity);

                Assert.Equal("1:1 s_ggggg", Answer(view, heard, 1, 1));
                Assert.Equal("Is the sea salty?", view.m_questionTxt.m_content.text);
                Assert.Equal("2:0 s_xxxxx", Answer(view, heard, 0, 2));
                Assert.Equal("none -", Answer(view, heard, 2, 3));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                UIVariablePool.instance.getGlobalMap().Remove("a");
                Quiz(3);
                ApplicationFacade.getInstance().SendNotification("PROCESS_END_DA_TI_COPY");
                AreaSteps.BackToCity();
            }
        }
    }
}
