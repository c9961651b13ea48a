/*
 * Tests that drive the game's operating and common windows through a logged-in game shared by
 * every class in the "loggedin" collection: sign-in, pay, first pay, notices, settings, activity
 * points, the activity list, operating awards, the gang battle's award window and the common
 * windows. Each test plays the server's part by pushing messages with their ids (Social.Push),
 * clicks or types through LoggedInGame.Input, and checks what the client sends, either as the body
 * of a named notification (Social.Listen) or as a send the server acknowledges (Operating.Watch
 * and Acknowledged). The game is never restarted between tests, so each test sets the state it
 * needs first and puts back in its finally block whatever it changed. This covers windows,
 * prompts, static flags, pushed activities and config rows, so that later tests start from the
 * same city state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.bridano.v2.character;
using com.bridano.v2.daily;
using com.bridano.v2.enm;
using com.bridano.v2.mail;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>What the operating tests share: a request acknowledged by the server stand-in, the sign-in data a real
    /// server would send.</summary>
    internal static class Operating
    {
        /// <summary>
        /// Send listener for one request; only a reported success sets Done, so a failed send
        /// leaves it false and a wait on it keeps running.
        /// </summary>
        private sealed class Sent : IMessageSendEventListener
        {
            /// <summary>
            /// Set once and never reset, so each Sent answers for one wait only.
            /// </summary>
            public bool Done;
            /// <summary>
            /// The id is not checked here because Watch registers this listener for a single
            /// request id.
            /// </summary>
            public void onMessageSendSuccess(int msgId) { Done = true; }
            public void onMessageSendFailed(int msgId) { }
        }

        /// <summary>Whether the server has acknowledged the request since this call (the client's own send listener).</summary>
        public static Func<bool> Watch(int request)
        {
            // A new listener on each call, so an acknowledgement of the same id from an earlier
            // step cannot satisfy this wait. Registration goes through the concrete connection
            // controller type the interface is cast to.
            Sent sent = new Sent();
            ((KeepConnectionApplicationController)ApplicationControllerCenter.getInstance().keepConnectionApplicationController()).registerMsgSendEventListener(request, sent);
            // The closure only reads the flag. Callers hand it to LoggedInGame.Until or read it
            // once after running real time, as SettingsTests does to prove that nothing was sent.
            return () => sent.Done;
        }

        /// <summary>Runs the action and frames until the client hears the server's acknowledgement of the request it sent.</summary>
        public static void Acknowledged(int request, Action act)
        {
            // Registering before the action runs means an acknowledgement that arrives while the
            // action itself runs is still seen.
            Func<bool> acknowledged = Watch(request);
            act();
            // The request id goes into the wait's description, so a wait that never ends names the
            // request it was for.
            LoggedInGame.Until("the acknowledgement of " + request, acknowledged);
        }

        /// <summary>The month's sign-in data (9221): today and the days signed.</summary>
        public static void SignInfo(int today, params int[] signed)
        {
            // curday is the month's day the server calls today. For example, SignInfo(2, 1) makes
            // day 2 today with only day 1 signed, so day 2 shows the current-day mark and the sign
            // button.
            MessageSignInDataNoti message = new MessageSignInDataNoti { curday = today };
            message.signedid.AddRange(signed);
            // Pushing the full list each time replaces what the window shows. The tests re-send
            // the whole set of signed days rather than one new day.
            Social.Push(message, 9221);
        }

        /// <summary>An activity's award mail from the server (6403): its type and the activity row it is for.</summary>
        public static void Mail(int id, int type, int param)
        {
            // Only the id, mail type and param differ between calls; sender, title and content are
            // empty and the send time is fixed. The type and param are what isActMailRead checks
            // later, as in isActMailRead(10, 1) after Mail(21, 10, 1).
            MessageMailInfoNoti mails = new MessageMailInfoNoti();
            mails.mails.Add(new ClientMailInfo { mailid = id, mailtype = type, param1 = param, sendtime = 1700000300, sendername = "", title = "", content = "" });
            Social.Push(mails, 6403);
        }

        /// <summary>The running recharge activities the server sends (14612).</summary>
        public static void Activities(params int[] running)
        {
            com.bridano.v2.gmactivity.MesasgeActivityInfoNotify activities = new com.bridano.v2.gmactivity.MesasgeActivityInfoNotify();
            // Each listed id gets an hour left. With no ids the message carries an empty list,
            // which the finally blocks push to end the activities their test started.
            foreach (int id in running)
                activities.activitys.Add(new com.bridano.v2.gmactivity.ActivityInfo { actid = id, lefttime = 3600 });
            Social.Push(activities, 14612);
        }

        /// <summary>The seven-day login award state (17925): the role's day and the days taken.</summary>
        public static void LoginDays(int today, params int[] taken)
        {
            // current_day is the role's login day and draw_cout the days already drawn.
            // LoginDays(2, 1) leaves day 1 taken, day 2 offered and day 3 not yet reached.
            com.bridano.v2.Operating.MessageCreateLoginAwardNotify message = new com.bridano.v2.Operating.MessageCreateLoginAwardNotify { current_day = today };
            message.draw_cout.AddRange(taken);
            Social.Push(message, 17925);
        }
    }

    /// <summary>Sign-in: today signed from the small map's sign button, the VIP days and the re-sign.</summary>
    [Collection("loggedin")]
    public class SignTests
    {
        /// <summary>
        /// The constructor only takes the shared fixture so that xUnit runs this class against the
        /// already logged-in game.
        /// </summary>
        public SignTests(LoggedInGame game) { }

        /// <summary>
        /// A getter, so the window path is looked up again on each use rather than kept from a
        /// window that may have been closed.
        /// </summary>
        private static string Sign { get { return Social.Window("SignPF") + "signWrapper/"; } }

        [Fact]
        public void Today_is_signed_from_the_small_maps_sign_button_and_the_servers_sign_data_marks_it()
        {
            // Pushed before the window opens, so the window reads day 2 as today with day 1
            // signed.
            Operating.SignInfo(2, 1);
            Social.Open(Social.Map + "sign", "SIGN_MEDIATOR");
            try
            {
                // The total label is string 0x712 filled with the count of signed days, here 1.
                Assert.Equal(Social.Str(0x712, 1), Social.Text(Sign + "tottleTxt/label"));
                // signList0 is day 1 (signed mark shown) and signList1 is day 2 (current-day
                // mark), so list index = day - 1.
                Assert.True(LoggedInGame.Shown(Sign + "signList0/SP"));
                Assert.True(LoggedInGame.Shown(Sign + "signList1/curDaySP"));
                // The sign click must produce request 9223 and its acknowledgement; the button is
                // hidden by then, before any new sign data arrives.
                Operating.Acknowledged(9223, () => LoggedInGame.Input("click " + Sign + "btnSign"));
                Assert.False(LoggedInGame.Shown(Sign + "btnSign"));

                // The server's answer: day 2 now signed too, so the total becomes 2. With no
                // missed day, neither the sign nor the re-sign button shows.
                Operating.SignInfo(2, 1, 2);
                Assert.Equal(Social.Str(0x712, 2), Social.Text(Sign + "tottleTxt/label"));
                Assert.True(LoggedInGame.Shown(Sign + "signList1/SP"));
                Assert.False(LoggedInGame.Shown(Sign + "btnSign"));
                Assert.False(LoggedInGame.Shown(Sign + "btnResign"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("SIGN_MEDIATOR");
            }
        }

        [Fact]
        public void A_VIP_day_below_its_VIP_shows_the_days_award_instead_and_a_missed_day_without_the_cost_asks_for_VIP()
        {
            // Day 3 signs at VIP 1: at VIP 0 the sign button opens the day's award with its VIP button.
            Operating.SignInfo(3, 1, 2);
            // Days 1 and 2 signed and day 3 today, so the sign button acts on day 3.
            Social.Open(Social.Map + "sign", "SIGN_MEDIATOR");
            try
            {
                // Social.Open waits for the award window rather than a request, showing that the
                // click signed nothing at VIP 0.
                Social.Open(Sign + "btnSign", "ALIVE_AWARD_MEDIATOR");
                string award = Social.Window("AliveAwardPF");
                Assert.True(LoggedInGame.Shown(award + "signSingleWrapper/btnVip"));
                // Closed before the re-sign part so the sign window is the one left to click in.
                Social.Close("ALIVE_AWARD_MEDIATOR");

                // Today signed and day 2 missed: the re-sign costs the consume row's diamonds the role has not got.
                Items.Values((kValueType.enmValueType_Gold, 0));
                // Days 1 and 3 signed with 3 as today leaves day 2 missed, which brings up the
                // re-sign button.
                Operating.SignInfo(3, 1, 3);
                // Waited for, since the button shows only once the pushed data has been handled.
                LoggedInGame.Until("the re-sign button", () => LoggedInGame.Shown(Sign + "btnResign"));
                // The cost label reads the count with an x prefix, here 10.
                Assert.Equal("x10", Social.Text(Sign + "btnResign/userLabel"));
                LoggedInGame.Input("click " + Sign + "btnResign");
                // The ?? keeps Contains off a null text while the prompt is not yet there; the
                // wait ends once the prompt holds string 1594.
                LoggedInGame.Until("the VIP question", () => (Social.Text(Social.Window("PromptPF") + "confirm/container/content") ?? string.Empty).Contains(Social.Str(1594)));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Runs even if an assert failed, so no prompt or window from this test is left for
                // the next one in the collection.
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();
                Social.Close("ALIVE_AWARD_MEDIATOR");
                Social.Close("SIGN_MEDIATOR");
            }
        }
    }

    /// <summary>VIP and pay: the role head's pay button opens the VIP window, a pay click reaches the billing SDK on the
    /// device stand-in, which answers unpaid.</summary>
    [Collection("loggedin")]
    public class PayTests
    {
        /// <summary>
        /// Fixture only; the pay tests share the logged-in game.
        /// </summary>
        public PayTests(LoggedInGame game) { }

        [Fact]
        public void A_pay_click_in_the_VIP_window_reaches_the_billing_SDK_which_answers_unpaid_and_nothing_is_granted()
        {
            // The role's VIP level, VIP exp and gold are kept before paying, so the end can prove
            // that an unpaid answer changed none of them.
            RoleData role = AppCC.instance.myPlayerController.getRoleData();
            int vip = role.getVipLevel(), exp = role.getVipExp(), gold = role.getGold();
            // The role head's pay button is the way in; Social.Open waits for the VIP window.
            Social.Open(Social.Window("RoleHeadPF") + "btnPay", "VIP_MEDIATOR");
            try
            {
                string window = Social.Window("VipPF");
                // Social.Row finds the row of the grid whose titleTxt reads the text given; the
                // returned Transform is also what the later isEnabled check reads.
                Transform row = Social.Row(window + "MyGrid", "titleTxt", "60 diamonds");
                // The pay notice shows while the device pays. The billing SDK's Pay call on the device answers unpaid: its
                // prompt, no window left open, the pay buttons back, and no VIP, VIP exp or diamonds with them.
                Social.Listen("SDK_COMMON_PAY_FAILED", () =>
                {
                    // The click runs inside the Listen for SDK_COMMON_PAY_FAILED, so the test goes
                    // on only after the failure notification.
                    Social.Click(row.gameObject);
                    // Checked inside the listened action, that is while the device is still paying
                    // and before the failure arrives.
                    Assert.Equal(Social.Str(0x8f9), Social.Text(Social.Window("CommonWindowpPF") + "npticeWraper/noticeTxt"));
                });
                // The failure's prompt is string 2303.
                Social.Prompted(Social.Str(2303));
                Assert.False(LoggedInGame.IsWindowShown("COMMON_WINDOW_MEDIATOR"));
                // Waited for because the row's pay button comes back only after the failure has
                // been handled.
                LoggedInGame.Until("the pay buttons", () => row.GetComponent<PayItemWrapper>().isEnabled);
                // All three values equal the ones read before the click, so nothing was granted.
                Assert.Equal(vip, role.getVipLevel());
                Assert.Equal(exp, role.getVipExp());
                Assert.Equal(gold, role.getGold());
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Prompts cleared and both windows closed whatever happened, since the notice
                // window may still be up if the failure never came.
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();
                Social.Close("COMMON_WINDOW_MEDIATOR");
                Social.Close("VIP_MEDIATOR");
            }
        }

        [Fact]
        public void A_payment_cancelled_in_the_SDK_is_told_as_a_pay_cancel()
        {
            // Two SDK cancel callbacks, each checked on its own pass through the loop.
            foreach (string cancel in new[] { "OnGuoPanPayCancel", "OnTwAPayCancel" })
            {
                try
                {
                    // Unity's SendMessage calls the named method on the proxy's GameObject with an
                    // empty string, the way the SDK's native side reports a cancel.
                    TraditionalProxy.instance.SendMessage(cancel, string.Empty);
                    // Both callbacks must end in the same cancel prompt, string 1823.
                    Social.Prompted(Social.Str(1823));
                    Assert.Empty(EngineHost.Exceptions);
                }
                finally
                {
                    // Cleared on each pass, so the second callback's check cannot be met by the
                    // first one's prompt.
                    ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();
                }
            }
        }

        [Fact]
        public void With_recharge_forbidden_the_pay_button_only_tells_so()
        {
            // A static flag seen by the whole game; the finally resets it so later pay tests can
            // reach the VIP window.
            GameCommonInfo.FORBIT_RECHARGE = true;
            try
            {
                // A plain click rather than Social.Open, because the VIP window must not open.
                LoggedInGame.Input("click " + Social.Window("RoleHeadPF") + "btnPay");
                // The only result is prompt 1882, and the VIP window stays closed.
                Social.Prompted(Social.Str(1882));
                Assert.False(LoggedInGame.IsWindowShown("VIP_MEDIATOR"));
            }
            finally
            {
                GameCommonInfo.FORBIT_RECHARGE = false;
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();
            }
        }
    }

    /// <summary>First pay: the small map's first-pay button, its pay button while nothing is paid, and the award the
    /// server's first-pay mail brings.</summary>
    [Collection("loggedin")]
    public class FirstPayTests
    {
        /// <summary>
        /// Fixture only.
        /// </summary>
        public FirstPayTests(LoggedInGame game) { }

        [Fact]
        public void First_pay_leads_to_the_VIP_window_until_the_servers_first_pay_mail_whose_award_is_then_taken()
        {
            // No gold, so nothing counts as paid before the mail comes.
            Items.Values((kValueType.enmValueType_Gold, 0));
            Social.Open(Social.Map + "firstpay", "FIRST_PAY_MEDIATOR");
            try
            {
                string first = Social.Window("FirstPayPF") + "firstWrapper/";
                // No take button before the first-pay mail.
                Assert.False(LoggedInGame.Shown(first + "awardWrapper/btnFun"));
                // While nothing is paid, the window's pay button leads to the VIP window, which is
                // closed again at once.
                Social.Open(first + "btnPay", "VIP_MEDIATOR");
                Social.Close("VIP_MEDIATOR");

                // The server's first-pay mail (type 10, day 1): its award is taken by reading it.
                Operating.Mail(21, 10, 1);
                // The mail is handled asynchronously, so the take button is waited for.
                LoggedInGame.Until("the take button", () => LoggedInGame.Shown(first + "awardWrapper/btnFun"));
                // With the award reachable, the pay button gives way to the take button.
                Assert.False(LoggedInGame.Shown(first + "btnPay"));
                // Taking the award reads the mail, which sends request 6401 and waits for its
                // acknowledgement.
                Operating.Acknowledged(6401, () => LoggedInGame.Input("click " + first + "awardWrapper/btnFun"));
                // isActMailRead(10, 1) matches the mail's type and param, so the award counts as
                // taken by its activity rather than by mail id.
                LoggedInGame.Until("the taken award", () => AppCC.instance.mailController.isActMailRead(10, 1));
                // Reading the mail removes mail 21 from the client's list.
                Assert.Null(AppCC.instance.mailController.getMail(21));
                // After taking, the accepted text shows and the take button is gone.
                Assert.True(LoggedInGame.Shown(first + "awardWrapper/accepTxt"));
                Assert.False(LoggedInGame.Shown(first + "awardWrapper/btnFun"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Closed whatever happened, so the small map is free for the next test.
                Social.Close("FIRST_PAY_MEDIATOR");
            }
        }
    }

    /// <summary>Notices: the server list's notices pop up once a session, each one's text, and the check that keeps them
    /// down for the day.</summary>
    [Collection("loggedin")]
    public class NoticeTests
    {
        /// <summary>
        /// Fixture only.
        /// </summary>
        public NoticeTests(LoggedInGame game) { }

        [Fact]
        public void The_notices_pop_up_on_a_sessions_first_pop_and_the_check_for_today_is_stored_and_keeps_them_down()
        {
            // The shipped notice list and the off flag are both static. They are kept here and put
            // back in the finally.
            List<XMLNoticeVO> shipped = XMLNoticeVO.noticeList;
            bool off = GameCommonInfo.NOT_SHOW_GONGGAO;
            // What a server list with notices leaves (the stand-in's has none and turns them off), at a session's first pop.
            GameCommonInfo.NOT_SHOW_GONGGAO = false;
            // Two notices: the second has an empty timeDesc, which is what hides timeTxt when it
            // is chosen.
            XMLNoticeVO.noticeList = new List<XMLNoticeVO>
            {
                new XMLNoticeVO { id = 1, noticeName = "Harbour fair", noticeDesc = "Stalls all week", timeDesc = "All week" },
                new XMLNoticeVO { id = 2, noticeName = "Calm seas", noticeDesc = "No storms today", timeDesc = string.Empty },
            };
            // Clearing IS_NOTICE_POP_YET makes the next judgeFirstPop behave as a session's first
            // pop.
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IS_NOTICE_POP_YET, false);
            try
            {
                // judgeFirstPop both answers true and brings up the notice window that the next
                // line waits for.
                Assert.True(NewSmallMapMediator.judgeFirstPop());
                LoggedInGame.Until("the notices", () => LoggedInGame.IsWindowShown("NOTICE_MEDIATOR"));
                string notice = Social.Window("NoticePF");
                // The window opens on the first notice of the list.
                Assert.Equal("Harbour fair", Social.Text(notice + "titleTxt/label"));
                Assert.True(LoggedInGame.Shown(notice + "timeTxt"));
                // Choosing a row by its title switches the window's title and time to that notice.
                Social.Click(Social.Row(notice + "MyGrid", "imageLabel", "Calm seas").gameObject);
                Assert.Equal("Calm seas", Social.Text(notice + "titleTxt/label"));
                // An empty timeDesc hides the time line rather than showing it blank.
                Assert.False(LoggedInGame.Shown(notice + "timeTxt"));

                // The check mark is off before the click.
                Assert.False(LoggedInGame.Shown(notice + "btnCheckNotice/noticeSP"));
                // The check is stored as client data; request 4624 is the same one the settings
                // window sends when it closes.
                Operating.Acknowledged(4624, () => LoggedInGame.Input("click " + notice + "btnCheckNotice"));
                // Client setting key 8 now holds today's day of the week, the value judgeFirstPop
                // compares on the next session.
                Assert.Equal(UtilityFunction.getDayOfWeek(), AppCC.instance.myPlayerController.getRoleData().getClientSysSetValue(8));
                // The mark shows only after the window has handled the change, so it is waited
                // for.
                LoggedInGame.Until("the check", () => LoggedInGame.Shown(notice + "btnCheckNotice/noticeSP"));
                Social.Close("NOTICE_MEDIATOR");

                // Checked for today: the next session's first pop leaves them down.
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IS_NOTICE_POP_YET, false);
                // With the day stored, a first pop of the same day answers false and opens
                // nothing.
                Assert.False(NewSmallMapMediator.judgeFirstPop());
                Assert.False(LoggedInGame.IsWindowShown("NOTICE_MEDIATOR"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // The list and flag are put back so the notice window does not pop up in other
                // tests.
                XMLNoticeVO.noticeList = shipped;
                GameCommonInfo.NOT_SHOW_GONGGAO = off;
                Social.Close("NOTICE_MEDIATOR");
            }
        }
    }

    /// <summary>System settings: what is changed is sent to the server when the window closes.</summary>
    [Collection("loggedin")]
    public class SettingsTests
    {
        /// <summary>
        /// Fixture only.
        /// </summary>
        public SettingsTests(LoggedInGame game) { }

        /// <summary>
        /// Clicks the settings window's close button, waits for the acknowledgement of 4624 and
        /// returns the SET_CLIENT_KV_DO body as the update the client sent.
        /// </summary>
        private static MessageUpdateClientData Close(string settings)
        {
            return (MessageUpdateClientData)Social.Listen("SET_CLIENT_KV_DO", () => Operating.Acknowledged(4624, () => LoggedInGame.Input("click " + settings + "btnClose")));
        }

        [Fact]
        public void Showing_other_players_is_switched_in_the_settings_and_sent_when_they_close_and_closing_them_unchanged_sends_nothing()
        {
            RoleData role = AppCC.instance.myPlayerController.getRoleData();
            // The key under which the role's client settings keep whether other players are shown.
            int key = (int)RoleData.ClientSysSetKeyDefine.SHOW_ROLE;
            // Stored as 1 for shown; any other value reads as hidden.
            bool shown = role.getClientSysSetValue(key) == 1;
            Social.Open(Social.Main + "btnLeftContainer/set", "SYS_SET_MEDIATOR");
            string settings = Social.Window("SysSetPF");
            UIToggleButtonWrapper check = GameObject.Find(settings + "showPlayerCheck").GetComponent<UIToggleButtonWrapper>();
            // The check box opens on the stored value.
            Assert.Equal(shown, check.isSelected);
            LoggedInGame.Input("click " + settings + "showPlayerCheck");
            MessageUpdateClientData sent = Close(settings);
            // Assert.Single means only the changed key is sent, not the whole settings set.
            AttrKeyValue changed = Assert.Single(sent.vars);
            Assert.Equal(key, changed.key);
            // The value sent is the flipped one, for example 0 when players were shown.
            Assert.Equal(shown ? 0 : 1, changed.value);
            // The role's own copy changes with the send, which is what the next opening reads.
            Assert.Equal(shown ? 0 : 1, role.getClientSysSetValue(key));

            // Opened again it shows the new value; switched back, the old one is sent.
            Social.Open(Social.Main + "btnLeftContainer/set", "SYS_SET_MEDIATOR");
            // Looked up again after reopening rather than kept from the earlier opening.
            check = GameObject.Find(settings + "showPlayerCheck").GetComponent<UIToggleButtonWrapper>();
            Assert.Equal(!shown, check.isSelected);
            LoggedInGame.Input("click " + settings + "showPlayerCheck");
            // Flipping back sends the original value as the one changed key.
            Assert.Equal(shown ? 1 : 0, Assert.Single(Close(settings).vars).value);

            Social.Open(Social.Main + "btnLeftContainer/set", "SYS_SET_MEDIATOR");
            // Watched before the click so that any send from this close would be caught.
            Func<bool> sentAgain = Operating.Watch(4624);
            LoggedInGame.Input("click " + settings + "btnClose");
            // A second of real time gives a send time to be acknowledged before the check below.
            EngineHost.RunRealTime(1f);
            Assert.False(LoggedInGame.IsWindowShown("SYS_SET_MEDIATOR"));
            // No acknowledgement means closing with nothing changed sent nothing.
            Assert.False(sentAgain());
            Assert.Empty(EngineHost.Exceptions);
        }
    }

    /// <summary>Activity points: the small map's activity window shows the awards the day's points reach, one is taken from
    /// its award window; its tabs lead to the activity list, the growth fund and the gold buys.</summary>
    [Collection("loggedin")]
    public class AliveTests
    {
        /// <summary>
        /// Fixture only.
        /// </summary>
        public AliveTests(LoggedInGame game) { }

        [Fact]
        public void An_award_the_days_activity_points_reach_is_taken_from_the_activity_window_and_one_not_reached_is_not_offered()
        {
            // The server's activity points (6154).
            Social.Push(new com.bridano.v2.quest.MessageSendActiveInfoNoti { active = 50 }, 6154);
            // The window reads the 50 points pushed just before it opens.
            Social.Open(Social.Map + "active", "ACT_SHOW_MEDIATOR");
            try
            {
                string act = Social.Window("ActiveShowPF");
                Assert.Equal("50", Social.Text(act + "actTxt/label"));
                // userWrapper marks an award that can be taken: 50 reaches the 40 award but not
                // the 80 one.
                Assert.True(LoggedInGame.Shown(act + "btn40/userWrapper"));
                Assert.False(LoggedInGame.Shown(act + "btn80/userWrapper"));

                // An award not reached still opens its award window, but with the take button
                // disabled.
                Social.Open(act + "btn80", "ALIVE_AWARD_MEDIATOR");
                string award = Social.Window("AliveAwardPF");
                Assert.False(GameObject.Find(award + "btnSure").GetComponent<UIImageButtonWrapper>().isEnabled);
                Social.Close("ALIVE_AWARD_MEDIATOR");

                Social.Open(act + "btn40", "ALIVE_AWARD_MEDIATOR");
                // The take click sends GAIN_ALIVE_AWARD_DO carrying the award's points, 40, and
                // request 6155 must be acknowledged.
                object taken = Social.Listen("GAIN_ALIVE_AWARD_DO", () => Operating.Acknowledged(6155, () => LoggedInGame.Input("click " + award + "btnSure")));
                Assert.Equal(40, taken);
                // The server's answer keeps the points at 50 and lists 40 as drawn.
                com.bridano.v2.quest.MessageSendActiveInfoNoti drawn = new com.bridano.v2.quest.MessageSendActiveInfoNoti { active = 50 };
                drawn.drawnlist.Add(40);
                Social.Push(drawn, 6154);
                // A drawn award shows its imageLabel and loses the take marker.
                LoggedInGame.Until("the taken award", () => LoggedInGame.Shown(act + "btn40/imageLabel") && !LoggedInGame.Shown(act + "btn40/userWrapper"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Both windows closed whatever happened; closing the award window first keeps the
                // order they were opened in reversed.
                Social.Close("ALIVE_AWARD_MEDIATOR");
                Social.Close("ACT_SHOW_MEDIATOR");
            }
        }

        [Fact]
        public void The_activity_windows_tabs_show_the_activity_list_the_growth_fund_bought_and_the_gold_buys()
        {
            // The server's running growth fund and gold buys (activities 311, 312: consts 146, 147) and the day's activity
            // task under way; a VIP 1 role with the fund's 10 gold.
            RoleData role = AppCC.instance.myPlayerController.getRoleData();
            // VIP level and gold are kept so the finally can put them back after the test sets its
            // own.
            int vip = role.getVipLevel(), gold = role.getGold();
            // Activities 311 and 312 must be running for the growth fund and gold buy tabs to have
            // content.
            Operating.Activities(311, 312);
            com.bridano.v2.quest.MessageQuestList tasks = new com.bridano.v2.quest.MessageQuestList();
            // One doing quest, 30101 with status 2, for the activity list's row to count.
            tasks.doings.Add(new com.bridano.v2.quest.QuestInfoBase { questid = 30101, status = 2 });
            Social.Push(tasks, 6149);
            // VIP 1 and 10 gold, enough to buy the fund.
            Items.Values((kValueType.enmValueType_VipLevel, 1), (kValueType.enmValueType_Gold, 10));
            Social.Open(Social.Map + "active", "ACT_SHOW_MEDIATOR");
            try
            {
                string act = Social.Window("ActiveShowPF");
                // The four tabs in order, read from toggleList0 to toggleList3.
                Assert.Equal(new[] { "Achievements", "Activity", "Growth fund", "Buy gold" },
                    new[] { 0, 1, 2, 3 }.Select(i => Social.Text(act + "toggleList" + i + "/imageLabel")));

                LoggedInGame.Input("click " + act + "toggleList1");
                // The errands row shows its count done out of two and the activity points it
                // gives.
                Transform errands = Social.Row(act + "MyGrid", "nameTxt", "Harbour Errands");
                Assert.Equal("0/2", errands.Find("countTxt/content").GetComponent<UILabel>().text);
                Assert.Equal("+10 activity", errands.Find("actPointTxt/content").GetComponent<UILabel>().text);

                LoggedInGame.Input("click " + act + "toggleList2");
                // The fund's grid lists its levels as sprite labels, here 10 and 20.
                Assert.Equal(new[] { "10", "20" }, GameObject.Find(act + "growWrapper/MyGrid").GetComponentsInChildren<UISpriteLabelWrapper>().Select(l => l.text));
                Social.Listen("BUY_GROW_FUND_DO", () => LoggedInGame.Input("click " + act + "growWrapper/btnBuy"));
                // Bought shows yetTxt and hides the buy button; nothing is pushed here, so the
                // client's own handling changes them.
                LoggedInGame.Until("the fund bought", () => LoggedInGame.Shown(act + "growWrapper/yetTxt") && !LoggedInGame.Shown(act + "growWrapper/btnBuy"));

                // Opening the gold buy tab asks the server for its history (BUY_GOLD_HIS_DO) and
                // hides the growth fund panel.
                Social.Listen("BUY_GOLD_HIS_DO", () => LoggedInGame.Input("click " + act + "toggleList3"));
                Assert.True(LoggedInGame.Shown(act + "buyGoldWrapper") && !LoggedInGame.Shown(act + "growWrapper"));
                // The server's history of the buys (a line of one of the panel's texts each), then the role's own buy.
                com.bridano.v2.Operating.MessageBuyGoldNoti history = new com.bridano.v2.Operating.MessageBuyGoldNoti();
                // A buy by another role. use_gold is negative in the log and shows as 10 spent.
                history.logs.Add(new com.bridano.v2.Operating.ClientBuyGoldLog { role_id = Social.Other, role_name = "Bob", use_gold = -10, get_gold = 500 });
                Social.Push(history, 17934);
                // Line breaks are turned into spaces, since the panel may wrap the line.
                Assert.Contains("Bob prayed with 10 gold and got 500", Social.Text(act + "buyGoldWrapper/LabelSystemContent").Replace("\n", " "));
                // Only the pray request is checked; no answer is pushed.
                Social.Listen("BUY_GOLD_DO", () => LoggedInGame.Input("click " + act + "buyGoldWrapper/btnPray"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Puts back what the test changed: fund not bought, VIP and gold, quest 30101
                // ended and no activities running.
                Social.Close("ACT_SHOW_MEDIATOR");
                Social.Push(new com.bridano.v2.Operating.MessageGrowFundNotify { is_buy = 0 }, 17929);
                Items.Values((kValueType.enmValueType_VipLevel, vip), (kValueType.enmValueType_Gold, gold));
                com.bridano.v2.quest.MessageDeleteQuestProgressNoti over = new com.bridano.v2.quest.MessageDeleteQuestProgressNoti();
                over.questids.Add(30101);
                Social.Push(over, 6151);
                Operating.Activities();
            }
        }

        [Fact]
        public void A_growth_fund_level_reached_is_drawn_from_its_row_once()
        {
            // The running growth fund (activity 311) bought by a level 10 VIP 1 role with the fund's 10 gold.
            RoleData role = AppCC.instance.myPlayerController.getRoleData();
            // Level, VIP and gold are kept to be restored in the finally.
            int level = role.getLevel(), vip = role.getVipLevel(), gold = role.getGold();
            Operating.Activities(311);
            // Level 10 reaches the fund's level 10 row; VIP 1 and 10 gold allow buying it.
            Items.Values((kValueType.enmValueType_Level, 10), (kValueType.enmValueType_VipLevel, 1), (kValueType.enmValueType_Gold, 10));
            Social.Open(Social.Map + "active", "ACT_SHOW_MEDIATOR");
            try
            {
                string act = Social.Window("ActiveShowPF");
                LoggedInGame.Input("click " + act + "toggleList2");
                Social.Listen("BUY_GROW_FUND_DO", () => LoggedInGame.Input("click " + act + "growWrapper/btnBuy"));
                LoggedInGame.Until("the fund bought", () => LoggedInGame.Shown(act + "growWrapper/yetTxt"));
                // The level 10 row is found by its button's param. First throws if no row carries
                // 10, failing the test there.
                LevelAwardItemWrapper ten = GameObject.Find(act + "growWrapper/MyGrid").GetComponentsInChildren<LevelAwardItemWrapper>().First(row => (int)row.m_btnFun.getParam() == 10);

                // Drawing sends request 17931, whose acknowledgement is awaited.
                Operating.Acknowledged(17931, () => Social.Click(ten.m_btnFun.gameObject));
                // A second of real time lets the draw reach the client's fund state.
                EngineHost.RunRealTime(1f);
                // draw_level holds exactly the one level drawn.
                Assert.Equal(new[] { 10 }, AppCC.instance.mailController.getGrowFund().draw_level);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Fund reset to not bought and values restored so the buy can run again in the
                // next test.
                Social.Close("ACT_SHOW_MEDIATOR");
                Social.Push(new com.bridano.v2.Operating.MessageGrowFundNotify { is_buy = 0 }, 17929);
                Items.Values((kValueType.enmValueType_Level, level), (kValueType.enmValueType_VipLevel, vip), (kValueType.enmValueType_Gold, gold));
                Operating.Activities();
            }
        }
    }

    /// <summary>Activities: the top bar's activity window lists the activity rows of its table (its competition rows are the
    /// arena's), the chosen one's text, a locked one's open text, an open one's way.</summary>
    [Collection("loggedin")]
    public class HuoDongTests
    {
        /// <summary>
        /// Fixture only.
        /// </summary>
        public HuoDongTests(LoggedInGame game) { }

        [Fact]
        public void The_activity_window_lists_the_activities_shows_the_chosen_ones_text_and_an_open_ones_way_leads_on()
        {
            Social.Open(Social.Top + "huodong", "HUO_DONG_MEDIATOR");
            try
            {
                // Every check below is under the list panel's path.
                string list = Social.Window("HuoDongPF") + "huodongWrapper/";
                Transform race = Social.Row(list + "MyGrid", "nameTxt", "Sea race");
                Transform hunt = Social.Row(list + "MyGrid", "nameTxt", "Treasure hunt");
                // Row returns null for no match; the arena's competition rows are not in this
                // list.
                Assert.Null(Social.Row(list + "MyGrid", "nameTxt", "Arena"));
                // The window opens with the race chosen, so its text shows first.
                Assert.Equal("Race around the harbour", Social.Text(list + "descTxt/content"));
                // noticeSP marks the chosen row.
                Assert.True(race.Find("noticeSP").gameObject.activeSelf);
                // Its system not open yet: the open text instead of the way.
                Assert.False(hunt.Find("btnFun").gameObject.activeSelf);
                // A system not yet open shows its open text where the way button would be.
                Assert.Equal("Opens at level 20", hunt.Find("notOpenTxt").GetComponent<UILabel>().text);

                // Choosing the hunt row moves both the text and the mark to it.
                Social.Click(hunt.gameObject);
                Assert.Equal("Dig for the captain's gold", Social.Text(list + "descTxt/content"));
                Assert.True(hunt.Find("noticeSP").gameObject.activeSelf);
                Assert.False(race.Find("noticeSP").gameObject.activeSelf);
                // The race's way button leads to the BE_STRONG window.
                Social.Click(race.Find("btnFun").gameObject);
                LoggedInGame.Until("the way", () => LoggedInGame.IsWindowShown("BE_STRONG_MEDIATOR"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("BE_STRONG_MEDIATOR");
                Social.Close("HUO_DONG_MEDIATOR");
            }
        }

        /// <summary>A grid's listener that counts the removals it hears.</summary>
        private sealed class Removals : IUIItemContainerWrapperEventListener
        {
            /// <summary>
            /// Bumped only by the remove callback, so the count shows which callback removeAllItems
            /// uses.
            /// </summary>
            public int Count;

            /// <summary>
            /// Left empty; the listener is added after the items are made, so creation is not what
            /// is tested.
            /// </summary>
            public void onUIItemContainerWrapperItemCreate(IUIItemContainerWrapper wrapper, GameObject item, int index) { }

            public void onUIItemContainerWrapperItemCreateAt(IUIItemContainerWrapper wrapper, GameObject item, int index) { }

            public void onUIItemContainerWrapperItemRemove(IUIItemContainerWrapper wrapper, GameObject item, int index) { Count++; }

            /// <summary>
            /// Left empty; the test expects removal to be told through the other callback, two
            /// calls for two items.
            /// </summary>
            public void onUIItemContainerWrapperItemRemoveAt(IUIItemContainerWrapper wrapper, GameObject item, int index) { }
        }

        /// <summary>The activity list is an item grid of rows made from its template; all its items removed with destroy leave
        /// with their objects, and its listeners hear each removal.</summary>
        [Fact]
        public void An_item_grid_emptied_with_destroy_destroys_its_items_and_tells_each_removal()
        {
            // A bare object holding only what the grid needs.
            GameObject grid = new GameObject("grid");
            try
            {
                GameObject template = new GameObject("item");
                // The template is a child of the grid and must survive emptying: the child count
                // of 1 below is the template.
                template.transform.parent = grid.transform;
                UIItemGridWrapper wrapper = grid.AddComponent<UIItemGridWrapper>();
                wrapper.itemTemplate = template;
                // Two items from the template.
                GameObject first = wrapper.createItem();
                GameObject second = wrapper.createItem();
                Removals removals = new Removals();
                wrapper.addListener(removals);
                // true asks for the items' objects to be destroyed as they are removed.
                wrapper.removeAllItems(true);
                Assert.Equal(0, wrapper.getItemCount());
                // Unity's overloaded == reads a destroyed object as null, so both items are gone.
                Assert.True(first == null && second == null);
                // Only the template is left under the grid.
                Assert.Equal(1, grid.transform.childCount);
                Assert.Equal(2, removals.Count);
            }
            finally
            {
                // DestroyImmediate removes the grid and template now, not at the end of the frame.
                UnityEngine.Object.DestroyImmediate(grid);
            }
        }

        /// <summary>
        /// Pushes activity 1 in the given state with ten minutes left: 2 while the test runs, 3 in
        /// its finally.
        /// </summary>
        private static void GangBattle(int state)
        {
            com.bridano.v2.activity.MessageActivityInfoNoti info = new com.bridano.v2.activity.MessageActivityInfoNoti();
            info.activityinfo.Add(new com.bridano.v2.activity.ClientActivityInfo { activityid = 1, state = state, remaintime = 600 });
            Social.Push(info, 7937);
        }

        /// <summary>The gang battle (activity 1) while it runs: the timed tab's row says a role without a gang must join one;
        /// for a role in a gang it leads (path 1613) to the gang battle window, whose island opens its page and the page's
        /// start the match's invite page.</summary>
        [Fact]
        public void The_running_gang_battle_from_the_activity_window_opens_its_window_its_island_and_the_islands_match()
        {
            // The role's gang is kept, possibly null, so the finally can restore either case.
            com.bridano.v2.gang.ClientGangDetailInfo had = AppCC.instance.gangController.MyGangInfo();
            // A demission change leaves the role without a gang for the first check.
            com.bridano.v2.gang.MessageChangeInfoNoti left = new com.bridano.v2.gang.MessageChangeInfoNoti { changetype = com.bridano.v2.gang.kGangChangeType.GangChangeType_Demission };
            Social.Push(left, 17433);
            GangBattle(2);
            Social.Open(Social.Top + "huodong", "HUO_DONG_MEDIATOR");
            try
            {
                string act = Social.Window("HuoDongPF") + "timeWrapper/";
                // The timed tab holds the running activities.
                LoggedInGame.Input("click " + Social.Window("HuoDongPF") + "btnTime");
                Transform row = Social.Row(act + "MyGrid", "imageLabel", "Gang battle");
                Social.Click(row.gameObject);
                // Without a gang the row shows string 2267 instead of a way.
                Assert.Equal(Social.Str(2267), Social.Text(act + "needGangTxt"));

                // The server's news of the role's gang.
                com.bridano.v2.gang.ClientGangDetailInfo gang = new com.bridano.v2.gang.ClientGangDetailInfo { general_info = new com.bridano.v2.gang.ClientGangGeneralInfo { gang_id = 503, gang_name = "Rays", gang_exp = 150, captain_id = GameCommonInfo.MY_UID, member_amount = 1 }, is_update_memeber = true };
                // The role as the only member and captain of gang 503.
                gang.member_list.Add(new com.bridano.v2.gang.ClientGangMemberInfo { role_id = GameCommonInfo.MY_UID, role_name = LoggedInGame.RoleName, role_level = 1, role_model = LoggedInGame.Career, job = com.bridano.v2.gang.kGangJobType.GangJobType_Captain, gang_id = 503 });
                Social.Push(new com.bridano.v2.gang.MessageMyGangInfoNoti { ownDetailInfo = gang }, 17428);
                // Clicked again so the row is read with the new gang.
                Social.Click(row.gameObject);
                Social.Open(act + "btnFun", "GB_MEDIATOR");

                // Island 1 is sent with OPEN_GB_ISLAND and opens the island page.
                Assert.Equal(1, Social.Listen("OPEN_GB_ISLAND", () => LoggedInGame.Input("click " + Social.Window("GBPF") + "1")));
                LoggedInGame.Until("the island's page", () => LoggedInGame.Shown(Social.Window("GBWindowPF") + "islandWrapper/btnStart"));
                Assert.Equal("Palm Island", Social.Text(Social.Window("GBWindowPF") + "islandWrapper/titleTxt"));
                // Starting the match sends the island id, 1.
                Assert.Equal(1, Social.Listen("GB_START_MATCH_DO", () => LoggedInGame.Input("click " + Social.Window("GBWindowPF") + "islandWrapper/btnStart")));
                string invite = Social.Window("GBWindowPF") + "inviteWrapper/";
                // The invite page shows the role's own name in its own slot.
                Assert.Equal(LoggedInGame.RoleName, Social.Text(invite + "myWrapper/nameLB/content"));
                // Closing the invite page cancels the match with the same island id.
                Assert.Equal(1, Social.Listen("GB_CANCEL_MATCH_DO", () => LoggedInGame.Input("click " + invite + "btnClose")));
                LoggedInGame.Until("the match's page closed", () => !LoggedInGame.IsWindowShown("GB_WINDOW_MEDIATOR"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Windows closed, the battle ended with state 3, and the gang put back: the saved
                // one if there was one, else the role left again.
                Social.Close("GB_WINDOW_MEDIATOR");
                Social.Close("GB_MEDIATOR");
                Social.Close("HUO_DONG_MEDIATOR");
                GangBattle(3);
                if (had != null)
                    Social.Push(new com.bridano.v2.gang.MessageMyGangInfoNoti { ownDetailInfo = had }, 17428);
                else
                    Social.Push(left, 17433);
            }
        }
    }

    /// <summary>The other operating windows, each from where the game opens it: the small map's recharge-activity and
    /// seven-day buttons, the open-server window's notification, the gang battle's award window from the gang battle window
    /// (opened here by name, as the login notice is; HuoDongTests enter it from the activity window); a box opened from the window a box NPC's event
    /// opens.</summary>
    [Collection("loggedin")]
    public class OperatingWindowTests
    {
        /// <summary>
        /// Fixture only.
        /// </summary>
        public OperatingWindowTests(LoggedInGame game) { }

        [Fact]
        public void The_recharge_activity_seven_day_open_server_gang_battle_and_login_notice_windows_show()
        {
            try
            {
                // The two small map buttons each open their window, which is closed at once.
                Social.Open(Social.Map + "act", "RECHARGE_ACT_MEDIATOR");
                Social.Close("RECHARGE_ACT_MEDIATOR");
                Social.Open(Social.Map + "7day", "DAY_7_MEDIATOR");
                Social.Close("DAY_7_MEDIATOR");
                // The open-server window is opened by notification with a page param, 1 here and 3
                // in OperatingAwardTests.
                ApplicationFacade.getInstance().SendNotification("OPEN_KAIFU_BY", 1);
                LoggedInGame.Until("the open-server window", () => LoggedInGame.IsWindowShown("KAI_FU_MEDIATOR"));
                Social.Close("KAI_FU_MEDIATOR");

                // Opened by name, then its award button must open the battle's window.
                GameFunction.showMediator("GB_MEDIATOR");
                LoggedInGame.Until("the gang battle", () => LoggedInGame.IsWindowShown("GB_MEDIATOR"));
                Social.Open(Social.Window("GBPF") + "btnAward", "GB_WINDOW_MEDIATOR");
                Social.Close("GB_WINDOW_MEDIATOR");
                Social.Close("GB_MEDIATOR");

                // What the server list's login notice row leaves; its button closes it.
                LoginNoticeMediator.noticeTitle = "Harbour news";
                // The static texts the login notice window shows.
                LoginNoticeMediator.noticeContent = "New ships in port";
                GameFunction.showMediator("LOGIN_NOTICE_MEDIATOR");
                // Waited for by its window object, since the check goes by the window, not a
                // mediator name.
                LoggedInGame.Until("the login notice", () => Social.Window("LoginNoticePF") != null);
                string notice = Social.Window("LoginNoticePF");
                Assert.Equal("Harbour news", Social.Text(notice + "titleLabel"));
                Assert.Equal("New ships in port", Social.Text(notice + "contentLabel"));
                // Its OK button closes it.
                LoggedInGame.Input("click " + notice + "btnOK");
                LoggedInGame.Until("the login notice to close", () => Social.Window("LoginNoticePF") == null);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Reset to empty so a later login notice does not show these texts.
                LoginNoticeMediator.noticeTitle = LoginNoticeMediator.noticeContent = string.Empty;
                // Every window this test may have opened is closed, whichever step failed.
                foreach (string mediator in new[] { "RECHARGE_ACT_MEDIATOR", "DAY_7_MEDIATOR", "KAI_FU_MEDIATOR", "GB_WINDOW_MEDIATOR", "GB_MEDIATOR", "LOGIN_NOTICE_MEDIATOR" })
                    Social.Close(mediator);
            }
        }

        [Fact]
        public void A_once_box_is_opened_from_its_window_which_closes_on_the_servers_acknowledgement()
        {
            // What a box NPC's event sends: its box row.
            ApplicationFacade.getInstance().SendNotification("OPEN_MAGIC_BOX_UI", 1);
            // The box row is sent with the notification; the window opens asynchronously.
            LoggedInGame.Until("the box window", () => LoggedInGame.IsWindowShown("BOX_OPEN_MEDIATOR"));
            try
            {
                // The open click sends OPEN_MAGIC_BOX_DO with the box row and waits for
                // acknowledgement of 4666.
                object box = Social.Listen("OPEN_MAGIC_BOX_DO", () => Operating.Acknowledged(4666, () => LoggedInGame.Input("click " + Social.Window("BoxOpenPF") + "btnOpen")));
                Assert.Equal(1, box);
                // The window closes itself once the acknowledgement is in.
                LoggedInGame.Until("the box window to close", () => !LoggedInGame.IsWindowShown("BOX_OPEN_MEDIATOR"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("BOX_OPEN_MEDIATOR");
            }
        }
    }

    /// <summary>The operating awards taken by the role: a recharge activity's tier, an open-server award, a seven-day award;
    /// each offered once the server says it is reached, refused before, and shown taken after.</summary>
    [Collection("loggedin")]
    public class OperatingAwardTests
    {
        /// <summary>
        /// Fixture only.
        /// </summary>
        public OperatingAwardTests(LoggedInGame game) { }

        /// <summary>
        /// Taken means the accepted text shows and the button is gone. activeInHierarchy also
        /// counts a hidden parent as hidden.
        /// </summary>
        private static bool Taken(Transform row)
        {
            return row.Find("accepTxt").gameObject.activeInHierarchy && !row.Find("btnFun").gameObject.activeInHierarchy;
        }

        private static bool Offered(Transform row)
        {
            // Offered means shown and enabled; a button that shows but is disabled is the
            // not-reached case the tests check apart.
            return row.Find("btnFun").gameObject.activeInHierarchy && row.Find("btnFun").GetComponent<UIImageButtonWrapper>().isEnabled;
        }

        [Fact]
        public void A_daily_rebate_tier_is_taken_once_its_award_mail_comes_and_a_tier_not_reached_is_not_offered()
        {
            // The two pay tiers of the daily rebate running, the first one's award mail (type 2000) sent.
            Operating.Activities(6, 30);
            // Mail type 2000 with param 6 is the award mail for the pay-6 tier.
            Operating.Mail(31, 2000, 6);
            Social.Open(Social.Map + "act", "RECHARGE_ACT_MEDIATOR");
            try
            {
                string loop = Social.Window("RechargeActPF") + "loopWrapper/";
                Transform six = Social.Row(loop + "MyGrid", "labelTxt", "Pay 6 on a day");
                Transform thirty = Social.Row(loop + "MyGrid", "labelTxt", "Pay 30 on a day");
                Assert.True(Offered(six));
                // The pay-30 button shows but stays disabled without its mail.
                Assert.True(thirty.Find("btnFun").gameObject.activeInHierarchy);
                Assert.False(Offered(thirty));

                // Taking reads the mail, request 6401.
                Operating.Acknowledged(6401, () => Social.Click(six.Find("btnFun").gameObject));
                LoggedInGame.Until("the taken tier", () => Taken(six));
                // Read by type and param, 2000 and 6, and mail 31 is gone from the list.
                Assert.True(AppCC.instance.mailController.isActMailRead(2000, 6));
                Assert.Null(AppCC.instance.mailController.getMail(31));
                Assert.False(Offered(thirty));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("RECHARGE_ACT_MEDIATOR");
                // No activities left running.
                Operating.Activities();
            }
        }

        /// <summary>The daily gift (recharge activity 14) shows a row for each pay row it lists whose activity runs; an id it lists
        /// last with no pay row is passed over once those rows are shown.</summary>
        [Fact]
        public void A_daily_gift_whose_last_id_has_no_pay_row_shows_the_rows_before_it()
        {
            // Builds one recharge activity config row from XML, as the table's loader reads rows.
            Mono.Xml.SecurityParser parser = new Mono.Xml.SecurityParser();
            // param_ids lists pay rows 6 and 30, which run, and 99, which has no pay row, last.
            parser.LoadXml("<r id=\"14\" param=\"0\" sys_id=\"23\" sort=\"2\" isopen=\"1\" name=\"Daily gift\" desc=\"\" param_ids=\"6,30,99\"/>");
            System.Security.SecurityElement row = parser.ToXml();
            ReChargeActConfigData gift = new ReChargeActConfigData(row);
            // The row is passed to both the constructor and initData.
            gift.initData(row);
            // Adding to the live table makes row 14 show in the window. Dictionary.Add throws if
            // 14 is already there, and the finally removes it again.
            Dictionary<int, BaseConfigData> acts = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.RECHARGE_ACT);
            acts.Add(14, gift);
            Operating.Activities(6, 30);
            try
            {
                Social.Open(Social.Map + "act", "RECHARGE_ACT_MEDIATOR");
                string window = Social.Window("RechargeActPF");
                Social.Click(Social.Row(window + "MyGrid", "imageLabel", "Daily gift").gameObject);
                Transform grid = GameObject.Find(window + "dayGiftWrapper/MyGrid").transform;
                // Two active rows, for 6 and 30; 99 is passed over.
                Assert.Equal(2, grid.Cast<Transform>().Count(row => row.gameObject.activeInHierarchy));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("RECHARGE_ACT_MEDIATOR");
                // Removed from the shared table so other tests see the table as loaded.
                acts.Remove(14);
                Operating.Activities();
            }
        }

        [Fact]
        public void An_open_server_level_award_is_taken_once_its_award_mail_comes_and_one_not_reached_is_not_offered()
        {
            ApplicationFacade.getInstance().SendNotification("OPEN_KAIFU_BY", 3);
            LoggedInGame.Until("the open-server window", () => LoggedInGame.IsWindowShown("KAI_FU_MEDIATOR"));
            try
            {
                // The personal page's grid of level awards.
                string person = Social.Window("KaiFuPF") + "personWrapper/";
                Transform ten = Social.Row(person + "MyGrid", "titleTxt", "Reach level 10");
                Transform twenty = Social.Row(person + "MyGrid", "titleTxt", "Reach level 20");
                // Not offered before its mail.
                Assert.False(Offered(ten));
                // The server's award mail for the first (type 3000, row 1).
                Operating.Mail(41, 3000, 1);
                // The mail is handled asynchronously, so the offer is waited for.
                LoggedInGame.Until("the award offered", () => Offered(ten));
                Assert.False(Offered(twenty));

                // Taking reads the mail, request 6401, and marks type 3000 row 1 read.
                Operating.Acknowledged(6401, () => Social.Click(ten.Find("btnFun").gameObject));
                LoggedInGame.Until("the taken award", () => Taken(ten));
                Assert.True(AppCC.instance.mailController.isActMailRead(3000, 1));
                Assert.False(Taken(twenty));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("KAI_FU_MEDIATOR");
            }
        }

        [Fact]
        public void A_seven_day_award_of_a_day_reached_is_taken_and_the_day_after_is_not_offered()
        {
            // Indexed by the config row id, days 1 to 3; index 0 stays unused.
            Transform[] days = new Transform[4];
            Operating.LoginDays(2, 1);
            Social.Open(Social.Map + "7day", "DAY_7_MEDIATOR");
            try
            {
                // Each row is mapped by the id of its config row rather than its place in the
                // grid.
                foreach (SevenAwardTempleteWrapper day in GameObject.Find(Social.Window("Day7PF") + "loginWrapper/MyGrid").GetComponentsInChildren<SevenAwardTempleteWrapper>())
                    days[((LoginAwardConfigData)day.getParam()).getId()] = day.transform;
                Assert.True(Taken(days[1]));
                Assert.True(Offered(days[2]));
                // Day 3's button shows but is disabled, as the role is on day 2.
                Assert.True(days[3].Find("btnFun").gameObject.activeInHierarchy);
                Assert.False(Offered(days[3]));

                // Drawing day 2 sends DRAW_LOGIN_AWARD_DO with 2 and request 17924.
                object drawn = Social.Listen("DRAW_LOGIN_AWARD_DO", () => Operating.Acknowledged(17924, () => Social.Click(days[2].Find("btnFun").gameObject)));
                Assert.Equal(2, drawn);
                // The server's answer adds day 2 to the taken days.
                Operating.LoginDays(2, 1, 2);
                LoggedInGame.Until("the taken day", () => Taken(days[2]));
                Assert.False(Offered(days[3]));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("DAY_7_MEDIATOR");
                // Day 0 with nothing taken.
                Operating.LoginDays(0);
            }
        }
    }

    /// <summary>The gang battle's award window, from the gang battle window's award button: the rank awards with the server's
    /// gang ranking and one's own gang's place, then the score awards.</summary>
    [Collection("loggedin")]
    public class GangBattleAwardTests
    {
        /// <summary>
        /// Fixture only.
        /// </summary>
        public GangBattleAwardTests(LoggedInGame game) { }

        /// <summary>
        /// Pushes the contest ranking for id -1, each gang with its score and the role's zone; an
        /// empty call pushes an empty ranking.
        /// </summary>
        private static void Ranking(params (int gang, string name, int score)[] gangs)
        {
            com.bridano.v2.copy.MessageGetContestSingleInfoNoti ranking = new com.bridano.v2.copy.MessageGetContestSingleInfoNoti { contest_id = -1 };
            foreach ((int gang, string name, int score) in gangs)
                ranking.infos.Add(new com.bridano.v2.copy.ClientContestSingleInfo { single_id = gang, single_name = name, single_score = score, single_zoneid = GameCommonInfo.MY_ZONE_ID });
            Social.Push(ranking, com.bridano.v2.copy.MessageGetContestSingleInfoNoti.msgIdentifity);
        }

        [Fact]
        public void The_rank_awards_show_the_servers_gang_ranking_and_ones_own_place_and_the_score_awards_their_ranges()
        {
            // The role's gang id, placed in the ranking later so the window can find it.
            int mine = AppCC.instance.myPlayerController.getRoleData().getGangID();
            GameFunction.showMediator("GB_MEDIATOR");
            LoggedInGame.Until("the gang battle", () => LoggedInGame.IsWindowShown("GB_MEDIATOR"));
            try
            {
                // The award button asks for the ranking with contest id -1.
                object asked = Social.Listen("GET_GB_SINGLE_INFO_DO", () => LoggedInGame.Input("click " + Social.Window("GBPF") + "btnAward"));
                Assert.Equal(-1, asked);
                string award = Social.Window("GBWindowPF") + "awardWrapper/";
                // Rank rows start with their rank string, 2478 for first and 2477 for second.
                Transform first = Social.Row(award + "MyGrid", "rankTxt/label", Social.Str(2478, "1"));
                Assert.NotNull(Social.Row(award + "MyGrid", "rankTxt/label", Social.Str(2477, "2")));

                // The ranking without one's own gang; then with it second.
                Ranking((701, "Sea Wolves", 90), (702, "Gulls", 40));
                // A ranked gang replaces the first row's label with its name and puts its score in
                // the content.
                Assert.Equal("Sea Wolves", first.Find("rankTxt/label").GetComponent<UILabel>().text);
                Assert.Equal("90", first.Find("rankTxt/content").GetComponent<UILabel>().text);
                // Without the role's gang in the list, the own-place line shows string 1724.
                Assert.Equal(Social.Str(1724), Social.Text(award + "myGangRankTxt/content"));
                Ranking((701, "Sea Wolves", 90), (mine, "Mine", 50), (702, "Gulls", 40));
                // With it second, that line is string 1739 filled with 2.
                Assert.Equal(Social.Str(1739, 2), Social.Text(award + "myGangRankTxt/content"));

                LoggedInGame.Input("click " + award + "btnScore");
                // The score tab lists score ranges such as 100 to 499, plus a row for 500.
                Assert.NotNull(Social.Row(award + "MyGrid", "scoreTxt/label", Social.Str(2480, 100, 499)));
                Assert.NotNull(Social.Row(award + "MyGrid", "scoreTxt/label", Social.Str(2481, "500")));
                // The rank rows are gone on the score tab.
                Assert.Null(Social.Row(award + "MyGrid", "rankTxt/label", Social.Str(2478, "1")));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // An empty ranking so the next opening starts blank.
                Ranking();
                Social.Close("GB_WINDOW_MEDIATOR");
                Social.Close("GB_MEDIATOR");
            }
        }
    }

    /// <summary>The common windows, each from where the game opens it: the chat window's loudspeaker and speaker, the role
    /// head's buff icon, next-system button and treasure button, a pet's food slot, the role window's power rise, a system
    /// opened in the city (its guide), an item prompt's content.</summary>
    [Collection("loggedin")]
    public class CommonWindowTests
    {
        /// <summary>
        /// Every chat path starts here.
        /// </summary>
        private const string Chat = Social.Center + "ChatPF(Clone)/";

        /// <summary>
        /// Fixture only.
        /// </summary>
        public CommonWindowTests(LoggedInGame game) { }

        [Fact]
        public void An_item_prompt_naming_an_index_past_its_items_leaves_a_space_there()
        {
            // A bare object to host the prompt box alone.
            GameObject box = new GameObject("box");
            try
            {
                PromptMessageBox prompt = box.AddComponent<PromptMessageBox>();
                prompt.m_label = box.AddComponent<UILabelWrapper>();
                prompt.m_okButton = new GameObject("ok").AddComponent<UIButtonWrapper>();
                prompt.m_cancelButton = new GameObject("cancel").AddComponent<UIButtonWrapper>();
                // Both buttons are children of the box, so destroying the box removes them too.
                prompt.m_okButton.transform.parent = prompt.m_cancelButton.transform.parent = box.transform;
                // Item 1 is not there: its place gets only the space.
                prompt.setData(new PromptItemConfirmMessageInfo("Need {0}{1} now", "", new List<KeyValueVO> { new KeyValueVO(1, 5) }, PromptDefine.ButtonStyle.None));
                // The count 5 fills its place, and where {1} stood only spaces remain.
                Assert.Equal("Need 5   now", prompt.m_label.text);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(box);
            }
        }

        [Fact]
        public void The_loudspeaker_needs_its_item_and_a_text_and_sends_to_the_loud_channel_closing_on_the_servers_acknowledgement()
        {
            // Opening the chat from the main window's chat strip.
            Social.Open(Social.Main + "chatWrapper/ScrollWrapper/OutlineWrapper", "CHAT_MEDIATOR");
            try
            {
                // No loudspeaker (the const 76 package's item) in the bag: the send button is off.
                Social.Open(Chat + "btnLaba", "COMMON_WINDOW2_MEDIATOR");
                string laba = Social.Window("CommonWindowp2PF") + "labaWrapper/";
                // Without the item the send button is off, the left count is string 1641 filled
                // with 0, and the cost is 1.
                Assert.False(GameObject.Find(laba + "btnSure").GetComponent<UIImageButtonWrapper>().isEnabled);
                Assert.Equal(Social.Str(1641, 0), Social.Text(laba + "leftCountTxt"));
                Assert.Equal("1", Social.Text(laba + "btnSure/userLabel"));
                Social.Close("COMMON_WINDOW2_MEDIATOR");

                // Two of item 1008 put in bag 1.
                Items.Send(1, ("laba-1", 1008, 2));
                Social.Open(Chat + "btnLaba", "COMMON_WINDOW2_MEDIATOR");
                Assert.True(GameObject.Find(laba + "btnSure").GetComponent<UIImageButtonWrapper>().isEnabled);
                Assert.Equal(Social.Str(1641, 2), Social.Text(laba + "leftCountTxt"));
                // Sending with no text gives prompt 1638 instead.
                LoggedInGame.Input("click " + laba + "btnSure");
                Social.Prompted(Social.Str(1638));

                LoggedInGame.Input("type " + laba + "nameInputTxt Ships for sale");
                // The CHAT_DO body is the chat message sent.
                com.bridano.v2.chat.MessageChat sent = (com.bridano.v2.chat.MessageChat)Social.Listen("CHAT_DO", () => LoggedInGame.Input("click " + laba + "btnSure"));
                Assert.Equal((int)com.bridano.v2.chat.kChatChannel.kChatChannel_Loud, sent.channel);
                Assert.Equal("Ships for sale", sent.msg);
                // The window closes once the send is done.
                LoggedInGame.Until("the loudspeaker to close", () => !LoggedInGame.IsWindowShown("COMMON_WINDOW2_MEDIATOR"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();
                // Count set back to 0 so the next run starts without the item.
                Items.Send(1, ("laba-1", 1008, 0));
                Social.Close("COMMON_WINDOW2_MEDIATOR");
                Social.Close("CHAT_MEDIATOR");
            }
        }

        [Fact]
        public void A_buff_on_the_role_head_opens_its_details_which_remove_it_and_close_when_its_time_runs_out()
        {
            com.bridano.v2.buff.MessageBuffInfoNoti buffs = new com.bridano.v2.buff.MessageBuffInfoNoti();
            buffs.vbuffinfo.Add(new com.bridano.v2.buff.ClientBuffInfo { buffid = 1, cdendtime = 90 });
            // Buff 1 with 90 left; its details show GameFunction's countdown text for 90.
            Social.Push(buffs, 8449);
            string head = Social.Window("RoleHeadPF");
            try
            {
                Social.Open(head + "buffList/0", "BUFF_DETAILS_MEDIATOR");
                string details = Social.Window("BuffDetailsPF");
                Assert.Equal("Sea breeze", Social.Text(details + "iconHook/labelTxt"));
                Assert.Equal("Attack up for a while", Social.Text(details + "iconHook/Txt"));
                Assert.Equal(GameFunction.getCountDownStr(90, true), Social.Text(details + "timeCountTxt/label"));
                // Removal sends DELETE_ROLE_BUFF_DO with the buff id.
                object removed = Social.Listen("DELETE_ROLE_BUFF_DO", () => LoggedInGame.Input("click " + details + "btnDel"));
                Assert.Equal(1, removed);
                LoggedInGame.Until("the details to close", () => !LoggedInGame.IsWindowShown("BUFF_DETAILS_MEDIATOR"));

                // A buff whose time is nearly out: its details close when it ends; one the role has not opens nothing.
                Social.Push(new com.bridano.v2.buff.MessageBuffDelNoti { buffid = 1 }, 8451);
                // The same message reused with 3 left, pushed after the buff was deleted.
                buffs.vbuffinfo[0].cdendtime = 3;
                Social.Push(buffs, 8449);
                Social.Open(head + "buffList/0", "BUFF_DETAILS_MEDIATOR");
                // The details close on their own when the buff ends.
                LoggedInGame.Until("the details to close at the end", () => !LoggedInGame.IsWindowShown("BUFF_DETAILS_MEDIATOR"));
                // Buff 2 is not on the role, so half a second later no window is open.
                ApplicationFacade.getInstance().SendNotification("OPEN_BUFF_BY_BUFFID", 2);
                EngineHost.RunRealTime(0.5f);
                Assert.False(LoggedInGame.IsWindowShown("BUFF_DETAILS_MEDIATOR"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Buff 1 removed in any case.
                Social.Push(new com.bridano.v2.buff.MessageBuffDelNoti { buffid = 1 }, 8451);
                Social.Close("BUFF_DETAILS_MEDIATOR");
            }
        }

        [Fact]
        public void The_role_heads_next_system_button_shows_the_first_system_not_yet_open_and_opens_its_text()
        {
            string head = Social.Window("RoleHeadPF");
            // The button names the first system not yet open.
            Assert.Equal("Treasure hunt", Social.Text(head + "btnOpenSys/imageLabel"));
            Social.Open(head + "btnOpenSys", "SPRITE_PROMPT_MEDIATOR");
            try
            {
                string prompt = Social.Window("SpritePromptPF");
                Assert.Equal("Treasure hunt", Social.Text(prompt + "sysOpenTxt/label"));
                Assert.Equal("Dig for the captain's gold", Social.Text(prompt + "sysOpenTxt/content"));
                Assert.Equal("Opens at level 20", Social.Text(prompt + "sysOpenTxt/content2"));
                // No pet tips for a system prompt.
                Assert.False(LoggedInGame.Shown(prompt + "petTips"));
                // Clicking the background closes it.
                LoggedInGame.Input("click " + prompt + "background");
                LoggedInGame.Until("the text to close", () => !LoggedInGame.IsWindowShown("SPRITE_PROMPT_MEDIATOR"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("SPRITE_PROMPT_MEDIATOR");
            }
        }

        /// <summary>The locked treasure boxes the server tells of (4665), counted at the city's treasure points once the
        /// treasure system (122) is open; the role head's treasure button tells of them in the static pop.</summary>
        [Fact]
        public void The_role_heads_treasure_button_counts_the_locked_boxes_at_the_scenes_points_and_pops_up_its_text()
        {
            string head = Social.Window("RoleHeadPF");
            // Box 1001901 lies at one of the city's treasure points; 1001902 does not.
            MessageSendLockedMagicBoxListNoti boxes = new MessageSendLockedMagicBoxListNoti { lockedboxlist = { 1001901 } };
            try
            {
                Social.Push(boxes, 4665);
                // Before system 122 opens, the button stays hidden.
                Assert.False(LoggedInGame.Shown(head + "btnMgBox"));

                Social.Push(new MessageSysOpenNoti { sysids = { 122 } }, 4620);
                Social.Push(boxes, 4665);
                // With the system open, the one box at a point is counted.
                Assert.Equal("1", Social.Text(head + "btnMgBox/imageLabel"));
                LoggedInGame.Input("click " + head + "btnMgBox");
                string pop = Social.Window("StaticPopInfoPF");
                // The button pops up string 1849.
                Assert.Equal(Social.Str(1849), Social.Text(pop + "contentWrapper"));

                // A box at none of the scene's points is not counted.
                Social.Push(new MessageSendLockedMagicBoxListNoti { lockedboxlist = { 1001902 } }, 4665);
                // A box at no point gives a count of none and hides the button.
                Assert.False(LoggedInGame.Shown(head + "btnMgBox"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Pops hidden, system 122 closed and an empty box list pushed, so the next push
                // starts fresh.
                AppCC.instance.popUpController.hideAllPopUp();
                AppCC.instance.myPlayerController.removeOpenID(122);
                Social.Push(new MessageSendLockedMagicBoxListNoti(), 4665);
            }
        }

        /// <summary>A system the server opens in the city (4620) triggers its guide (trigger 501), whose new-system step
        /// locks the screen and shows the system's text; closing it ends the guide and unlocks the screen.</summary>
        [Fact]
        public void A_system_opened_in_the_city_starts_its_new_system_guide_and_closing_its_window_ends_it()
        {
            // Kept to check that the guide has ended.
            IGuideApplicationController guide = ApplicationControllerCenter.getInstance().guideApplicationcontroller();
            try
            {
                // System 203 opens while the role is in the city.
                Social.Push(new MessageSysOpenNoti { sysids = { 203 } }, 4620);
                LoggedInGame.Until("the new system", () => LoggedInGame.IsWindowShown("NEW_SYS_MEDIATOR"));
                // The guide's step locks UI events while the window shows.
                Assert.True(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOCK_UI_EVENT));
                string window = Social.Window("NewSysPF");
                Assert.Equal("The exchange is open", Social.Text(window + "smallTxt/label"));
                // The sprite is named by the system id.
                Assert.Equal("203", GameObject.Find(window + "smallTxt/bgSP").GetComponent<UISprite>().spriteName);
                Assert.False(LoggedInGame.Shown(window + "bigTxt"));

                LoggedInGame.Input("click " + window + "background");
                // Both the window and the guide must be gone.
                LoggedInGame.Until("the guide's end", () => !LoggedInGame.IsWindowShown("NEW_SYS_MEDIATOR") && !guide.hasGuide());
                Assert.False(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOCK_UI_EVENT));
                // Neither the UI nor the joystick is left locked.
                Assert.False(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOCK_JOYSTICK_STATE));

                // A system already open starts nothing.
                Social.Push(new MessageSysOpenNoti { sysids = { 203 } }, 4620);
                // A repeat open of 203 starts no guide.
                Assert.False(LoggedInGame.IsWindowShown("NEW_SYS_MEDIATOR"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("NEW_SYS_MEDIATOR");
                // removeOpenID lets the next run's push count as a new system.
                AppCC.instance.myPlayerController.removeOpenID(203);
            }
        }

        [Fact]
        public void Holding_the_chats_speaker_shows_the_voice_window_and_letting_go_with_nothing_recorded_sends_nothing()
        {
            Social.Open(Social.Main + "chatWrapper/ScrollWrapper/OutlineWrapper", "CHAT_MEDIATOR");
            // The speaker object, pressed and released by hand below.
            GameObject speaker = GameObject.Find(Chat + "speaker");
            try
            {
                // UICamera.Notify sends OnPress as a real touch would.
                UICamera.Notify(speaker, "OnPress", true);
                LoggedInGame.Until("the voice window", () => LoggedInGame.IsWindowShown("NO_MASK_WINDOW_MEDIATOR"));
                Assert.Equal(Social.Str(2439), Social.Text(Social.Window("NoMaskWindowPF") + "voiceWrapper/txt"));
                // The device's voice SDK records nothing: the release tells so instead of sending a voice message.
                Social.Listen("HIDE_VOICE_WIN", () => UICamera.Notify(speaker, "OnPress", false));
                // Nothing recorded gives prompt 2441 instead of a send.
                Social.Prompted(Social.Str(2441));
                LoggedInGame.Until("the voice window to close", () => !LoggedInGame.IsWindowShown("NO_MASK_WINDOW_MEDIATOR"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();
                Social.Close("NO_MASK_WINDOW_MEDIATOR");
                Social.Close("CHAT_MEDIATOR");
            }
        }

        /// <summary>
        /// Returns the first active pet cell whose param is the bag item with this uid, or null
        /// when none shows.
        /// </summary>
        private static GameObject Food(string uid)
        {
            foreach (NewPetItemWrapper cell in UnityEngine.Object.FindObjectsOfType<NewPetItemWrapper>())
                if (cell.gameObject.activeInHierarchy && cell.getParam() is com.bridano.v2.item.ClientItem item && item.item_id == uid)
                    return cell.gameObject;
            return null;
        }

        [Fact]
        public void A_pets_empty_food_slot_opens_the_food_pets_and_the_one_chosen_is_fed_and_without_food_pets_it_leads_to_where_to_get_them()
        {
            // pet-1 as the pet to feed; pet-3 with a count of 0, so there is no food yet.
            PetTests.Pets(("pet-1", 1401, 1), ("pet-3", 1403, 0));
            Items.Values((kValueType.enmValueType_Coin, 500));
            Social.Open(Items.Main + "pet", "NPET_MEDIATOR");
            string pets = Social.Window("NPetPF");
            try
            {
                Social.Click(PetTests.Pet(1401));
                Items.Click(pets + "detailsWrapperParts/btnLevelUp");
                // With no food pets, the slot sends OPEN_ATTR_GET for pets instead of opening the
                // food list.
                object where = Social.Listen("OPEN_ATTR_GET", () => Items.Click(pets + "enhanceWrapperParts/shitList/0"));
                Assert.Equal(AttrGetView.ATTR_PET, where);
                Assert.False(LoggedInGame.IsWindowShown("COMMON_WINDOW3_MEDIATOR"));
                Social.Close("ATTR_GET_MEDIATOR");

                // Two pet-3 now, so the slot opens the list.
                PetTests.Pets(("pet-3", 1403, 2));
                Social.Open(pets + "enhanceWrapperParts/shitList/0", "COMMON_WINDOW3_MEDIATOR");
                string list = Social.Window("CommonWindowp3PF") + "petWrapper/";
                // The pet being fed is not offered as its own food.
                Assert.Null(Food("pet-1"));
                Social.Listen("ADD_OR_REMOVE_PET_SHIT_FINISH", () => Social.Click(Food("pet-3")));
                LoggedInGame.Input("click " + list + "btnClose");
                LoggedInGame.Until("the food list to close", () => !LoggedInGame.IsWindowShown("COMMON_WINDOW3_MEDIATOR"));

                // Feeding sends pet-1 as the pet and pet-3 as the food.
                com.bridano.v2.item.MessagePetEnhanceReq fed = (com.bridano.v2.item.MessagePetEnhanceReq)Social.Listen("ENHANCE_PET_DO", () => Items.Click(pets + "enhanceWrapperParts/btnFeed"));
                Assert.Equal("pet-1", fed.item_id);
                Assert.Equal(new[] { "pet-3" }, fed.item_ids);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // All three windows closed.
                Social.Close("ATTR_GET_MEDIATOR");
                Social.Close("COMMON_WINDOW3_MEDIATOR");
                Social.Close("NPET_MEDIATOR");
            }
        }

        [Fact]
        public void A_power_rise_seen_in_the_role_window_pops_up_its_gain_which_closes_at_its_end()
        {
            int power = AppCC.instance.myPlayerController.getRoleData().getPKPower();
            Social.Open(Items.Main + "role", "ROLE_MEDIATOR");
            try
            {
                // Raising the fight points by 120 while the role window is open sends ADD_PK_POWER
                // with the gain.
                object gain = Social.Listen("ADD_PK_POWER", () => Items.Values((kValueType.enmValueType_FightPoint, power + 120)));
                Assert.Equal(120, gain);
                LoggedInGame.Until("the power pop", () => LoggedInGame.IsWindowShown("ST_POP_MEDIATOR"));
                // The pop's number holds the same 120.
                Assert.Equal(120, GameObject.Find(Social.Window("StPopPF") + "ScoreHook").GetComponent<AnimationNumberWrapper>().getParam());
                // The pop closes at its end.
                LoggedInGame.Until("the power pop to close", () => !LoggedInGame.IsWindowShown("ST_POP_MEDIATOR"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("ROLE_MEDIATOR");
                // Power put back to what it was.
                Items.Values((kValueType.enmValueType_FightPoint, power));
                Social.Close("ST_POP_MEDIATOR");
            }
        }
    }
}
