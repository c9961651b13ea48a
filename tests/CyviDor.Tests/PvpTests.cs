using System.Collections.Generic;
using System.Linq;
using com.bridano.v2.character;
using com.bridano.v2.copy;
using com.bridano.v2.pkmatch;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The arena modes from the top bar's arena button (PkShowPF): their windows, the single duel's matching.</summary>
    [Collection("loggedin")]
    public class PvpTests
    {
        private const string Arena = "UIRoot/Camera/topRight/TopPF(Clone)/btnRightContainer/jingji";

        public PvpTests(LoggedInGame game) { }

        private static List<GameObject> Items(string window, string grid)
        {
            return Object.FindObjectsOfType<GameObject>().Where(go => go.activeInHierarchy && go.name == "itemTemplate(Clone)"
                && go.transform.parent.name == grid && go.transform.parent.parent.name == window + "(Clone)").ToList();
        }

        private static void Click(GameObject go)
        {
            UICamera.Notify(go, "OnPress", true);
            UICamera.Notify(go, "OnPress", false);
            UICamera.Notify(go, "OnClick", null);
            EngineHost.RunRealTime(0.3f);
        }

        private static string Label(GameObject parent, string path)
        {
            return parent.transform.Find(path).GetComponent<UILabelWrapper>().text;
        }

        [Fact]
        public void The_arena_lists_its_modes_and_the_single_duel_starts_matching_only_while_its_season_runs()
        {
            Social.Open(Arena, "JINGJI_MEDIATOR");
            List<GameObject> modes = Items("PkShowPF", "MyGrid");
            Assert.Equal(new[] { "Arena", "Band duel", "Single duel" }, modes.Select(m => Label(m, "titleTxt/label")));

            using (Heard heard = new Heard("GET_SINGLE_SCORE_LIST_DO", "GET_SINGLE_SCORE_RANK_DO", "START_SINGLE_SCORE_DO"))
            {
                Click(modes[2]);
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
    }
}
