using com.bridano.v2.copy;
using com.bridano.v2.enm;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The copy windows and their jobs on the logged-in game (copy rows of Config/copy.xml).</summary>
    [Collection("game")]
    public class CopyTests
    {
        private const string Details = "CopyDetailsPF(Clone)/";

        public CopyTests(GameStart game)
        {
            Play.LogIn();
        }

        private static void OpenDetails(int copyId)
        {
            // What a click on the copy's spot on the island sends.
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_COPY_DETAILS, copyId);
            Play.RunUntil(() => Play.Visible(WindowMediatorNameDefine.COPY_DETAILS_MEDIATOR));
            Play.Frames(3);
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
            Play.Hide(WindowMediatorNameDefine.COPY_DETAILS_MEDIATOR);
        }

        [Fact]
        public void A_copy_is_not_entered_without_the_energy_or_attempts_it_needs()
        {
            using (Play.Heard heard = new Play.Heard("ENTER_SINGLE_COPY_DO"))
            {
                Play.Value(kValueType.enmValueType_Energy, 5);
                OpenDetails(10101);
                Assert.Equal("[ff0000]5[-]/100", Play.Get<UILabelWrapper>(Details + "energyTxt/label").text);
                Play.Click(Details + "btnFight");
                Play.RunUntil(() => (Play.Prompt() ?? "").Contains("Not enough energy"));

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
    }
}
