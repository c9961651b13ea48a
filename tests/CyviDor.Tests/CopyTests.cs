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

        private static void Progress(int copyId, int doneCount)
        {
            MessageMainCopyBagInfoNoti progress = new MessageMainCopyBagInfoNoti { bagtype = 1, configid = 101 };
            progress.fincopylist.Add(new ClientCopyDetail { copyid = copyId, donecount = doneCount, totalcount = doneCount });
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
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_DAY_FIGHT);
            Play.Shown(WindowMediatorNameDefine.DAY_FIGHT_MEDIATOR);
            Assert.Equal("Gold trial", Play.Get<UILabelWrapper>("DayFightPF(Clone)/fightList/0/titleTxt/label").text);

            // Every attempt of the day used: the card gives the prompt, not the stages.
            DayLimit(kDayLimitType.enmDayLimitType_DayCopy1, 3);
            Play.DismissPrompt();
            Play.Click("DayFightPF(Clone)/fightList/0");
            Play.RunUntil(() => (Play.Prompt() ?? "").Contains("No attempts left"));
            Play.DismissPrompt();
            DayLimit(kDayLimitType.enmDayLimitType_DayCopy1, 0);

            Play.Click("DayFightPF(Clone)/fightList/0");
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
            Play.LeaveCopy("PROCESS_END_DAY_FIGHT_COPY", 11901);
            if (Play.Visible(WindowMediatorNameDefine.DAY_FIGHT_MEDIATOR))
                Play.Hide(WindowMediatorNameDefine.DAY_FIGHT_MEDIATOR);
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
    }
}
