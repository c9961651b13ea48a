/*
 * Drives the logged-in game through its social windows (chat, mail, friends and flowers, gangs and
 * bands, the diamond shop and ranks) by faking server traffic and player input. The static Social
 * helper feeds protobuf messages into ActSocket's own receive handler as if the server had sent
 * them. It also clicks UI objects, waits frame by frame for windows and labels, and briefly
 * registers a PureMVC mediator to catch one notification and hand back its body. Every test class
 * joins the "loggedin" collection and so shares one running game: tests change shared state such
 * as diamonds, coin, gang membership, prompts and open windows, and most put it back in finally
 * blocks. The order of pushes, clicks and waits matters, because each assertion reads what the
 * previous step left on screen or in a controller.
 */
using System;
using com.bridano.v2.character;
using com.bridano.v2.chat;
using com.bridano.v2.social;
using ProtoBuf;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>What the social tests share: the main windows' paths, pushes from the server through ActSocket's receive path,
    /// and reading what a window shows.</summary>
    internal static class Social
    {
        /// <summary>
        /// Each path constant ends in '/', so a child's name can be appended directly. Row trims
        /// the slash again before it calls GameObject.Find.
        /// </summary>
        public const string Center = "UIRoot/Camera/center/";
        /// <summary>
        /// Unity names an instantiated prefab with a "(Clone)" suffix, so these paths reach the
        /// live copies of the main bar, top bar and small map rather than the prefabs.
        /// </summary>
        public const string Main = "UIRoot/Camera/bottomLeft/OfficialMainPF(Clone)/";
        public const string Top = "UIRoot/Camera/topRight/TopPF(Clone)/btnRightContainer/";
        public const string Map = "UIRoot/Camera/topRight/StSmallMapPF(Clone)/btnList/";
        /// <summary>
        /// The character id of the fake second player, "Bob", used in chat, friend, mail, rank and
        /// gang messages. Assertions compare ids that the game reports against it.
        /// </summary>
        public const int Other = 2002;

        /// <summary>A notification only a real server would send, received as ActSocket receives it.</summary>
        public static void Push(IExtensible message, int id)
        {
            // Serializes the message and wraps the body with the id (cast to ushort) and a
            // trailing 0 into one packet, using the socket class's own packing.
            byte[] packet = ActSocket.PackMessageBody(ActSocket.SerializeProtobuf(message), (ushort)id, 0);
            // The buffer holds exactly one whole packet, so the data length and the buffer size
            // are both its length, and reading starts at offset 0.
            int datalen = packet.Length, datasize = packet.Length, offset = 0;
            // Calls the socket's TCP receive handler directly, so the message goes through the
            // same decoding and dispatch as bytes from a real connection. The ref arguments follow
            // the handler's signature.
            ActSocket.GetInstance().onActSocketClientReceiveTCPBytes(ref datalen, ref datasize, ref packet, ref offset);
            // Gives the game 0.2 seconds of real time so the dispatched handlers and any UI
            // refresh have run before the caller asserts. Several tests assert on controller state
            // right after Push and rely on this pause.
            EngineHost.RunRealTime(0.2f);
        }

        /// <summary>A click on the object at the path, then frames until the window is shown.</summary>
        public static void Open(string click, string mediator)
        {
            // The driver takes a verb followed by a scene path; the click lands on the object at
            // that path.
            LoggedInGame.Input("click " + click);
            // Blocks frame by frame until the named mediator reports its window shown. The
            // mediator name doubles as the wait's description when it times out.
            LoggedInGame.Until(mediator, () => LoggedInGame.IsWindowShown(mediator));
        }

        /// <summary>
        /// Hides through the game's hideMediator rather than a close button, so it serves any
        /// window, and the finally blocks use it for cleanup. If the window is already hidden, the
        /// wait's condition holds at once.
        /// </summary>
        public static void Close(string mediator)
        {
            GameFunction.hideMediator(mediator);
            LoggedInGame.Until("closing " + mediator, () => !LoggedInGame.IsWindowShown(mediator));
        }

        /// <summary>
        /// Returns null, not an empty string, when nothing is at the path, so a wait can poll for a
        /// label that appears later. Callers that go on to call Contains first turn null into
        /// string.Empty.
        /// </summary>
        public static string Text(string path)
        {
            GameObject go = GameObject.Find(path);
            // Expects a UILabel on the found object; the path must name the label itself, not its
            // parent.
            return go == null ? null : go.GetComponent<UILabel>().text;
        }

        /// <summary>The grid's shown row whose label (a path under the row) reads the text, or null.</summary>
        public static Transform Row(string grid, string label, string text)
        {
            // The grid paths passed in end in '/' (for example Chat + "MyGrid" built from a
            // slash-ended constant), so the slash is trimmed to give the grid object's own path.
            GameObject go = GameObject.Find(grid.TrimEnd('/'));
            if (go == null)
                return null;
            // Walks the children from last to first, so when several rows match, the one with the
            // highest sibling index is returned. For example, with matching rows at indexes 1 and
            // 3, row 3 wins.
            for (int i = go.transform.childCount - 1; i >= 0; i--)
            {
                Transform row = go.transform.GetChild(i);
                // The label path is relative to the row, such as "nameTxt" or
                // "container/nameLabel". A row without it gives null here and is skipped.
                Transform l = row.Find(label);
                // Both the row and its label must be active in the hierarchy, so hidden rows that
                // still hold old text do not count as a match.
                if (row.gameObject.activeInHierarchy && l != null && l.gameObject.activeInHierarchy && l.GetComponent<UILabel>().text == text)
                    return row;
            }
            // Null also covers a grid that exists but has no matching row yet, which lets callers
            // poll in LoggedInGame.Until.
            return null;
        }

        /// <summary>What the start's input-file click raises, on one of a grid's rows (their clones share one name, so a path
        /// names only the first).</summary>
        public static void Click(GameObject go)
        {
            // Press reports whether it took the press. Only then is the release sent, one frame
            // later, so press and release fall in separate frames as in a real tap.
            if (global::Player.InputFile.Press(go))
            {
                EngineHost.RunFrames(1);
                global::Player.InputFile.Release(go);
            }
            // The 0.3-second pause runs whether or not the press was taken, letting the click's
            // handlers and any window it opens settle before the next step.
            EngineHost.RunRealTime(0.3f);
        }

        /// <summary>The path of a shown window (its prefab's live copy, wherever the UI root placed it).</summary>
        public static string Window(string prefab)
        {
            // Scans every GameObject in the scene, so the window is found whatever parent the UI
            // root gave it. Only an active copy named after the prefab plus "(Clone)" matches.
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
                if (go.name == prefab + "(Clone)" && go.activeInHierarchy)
                    return Items.PathOf(go.transform) + "/";
            // With no active copy the result is null. String concatenation treats null as empty,
            // so a caller appending a child name then gets just that name.
            return null;
        }

        /// <summary>Frames until the prompt shows the text (the game's guide prompt box).</summary>
        public static void Prompted(string text)
        {
            // The prompt's content label may not exist yet, so null is read as an empty string.
            // The wait ends once the shown text contains the expected text, not only when it
            // equals it.
            LoggedInGame.Until("the prompt \"" + text + "\"", () => (Text(LoggedInGame.Prompt + "/container/content") ?? string.Empty).Contains(text));
        }

        /// <summary>
        /// A throwaway mediator subscribed to exactly one notification name that records the body
        /// it receives. Its registered name is that notification name with a fixed prefix, and
        /// Listen repeats the prefix when removing it, so the two must change together.
        /// </summary>
        private sealed class Listener : PureMVC.Patterns.Mediator
        {
            private readonly string m_name;
            public object Body;
            public bool Heard;
            /// <summary>
            /// The mediator's name and its notification interest are derived from the same string:
            /// the name with the prefix, the interest without it.
            /// </summary>
            public Listener(string name) : base("SOCIAL_TEST_LISTENER " + name) { m_name = name; }
            public override System.Collections.Generic.IList<string> ListNotificationInterests() { return new[] { m_name }; }
            /// <summary>
            /// Heard is set and never reset, and Body is overwritten on every delivery. A fresh
            /// listener per Listen call keeps a notification from an earlier call from satisfying a
            /// later wait.
            /// </summary>
            public override void HandleNotification(PureMVC.Interfaces.INotification notification) { Heard = true; Body = notification.Body; }
        }

        /// <summary>Runs the action and frames until the game sends the notification (a request's command notification or the
        /// one the client sends on the server's acknowledgement); its body.</summary>
        public static object Listen(string notification, Action act)
        {
            // A new listener is built for each call, so each wait starts with Heard false.
            Listener listener = new Listener(notification);
            ApplicationFacade.getInstance().RegisterMediator(listener);
            try
            {
                // The action runs only after registration, so a notification it sends at once,
                // inside the same call, is still caught.
                act();
                LoggedInGame.Until(notification, () => listener.Heard);
                // If the notification fires several times before the wait ends, the body returned
                // is the last one delivered. Callers cast it to the type the game sends with that
                // notification, such as an int id or a request message.
                return listener.Body;
            }
            finally
            {
                // Removal uses the same prefixed name the Listener constructor registered. It runs
                // even when the action or the wait throws, so a failing test leaves no listener on
                // the shared facade.
                ApplicationFacade.getInstance().RemoveMediator("SOCIAL_TEST_LISTENER " + notification);
            }
        }

        public static string Str(int id, params object[] values)
        {
            // Looks up common string id and formats it with the values, so expected labels are
            // built the same way the game builds them rather than written out as literals.
            return LanguageConfig.instance.getCommonString(id, values);
        }

        /// <summary>
        /// Sets up Bob as the only friend and reports him online. The list is pushed first so the
        /// online report names a known friend.
        /// </summary>
        public static void Friends()
        {
            MessageFriendListNoti friends = new MessageFriendListNoti();
            // Status 1, level 12 and model 1 are the values the friend tests reuse for Bob.
            friends.friends.Add(new ClientFriendInfo { charid = Other, status = 1, rolename = "Bob", level = 12, modelid = 1 });
            Push(friends, 8193);
            MessageGetOnlineStatueNoti online = new MessageGetOnlineStatueNoti();
            online.statusinfolist.Add(Other);
            // The online report lists only Bob's character id. Tests that need a friend shown as
            // online call this before opening or while on the friend window.
            Push(online, 8205);
        }
    }

    /// <summary>Chat: the world channel from the main window's chat area, private chat with a friend, what others send, the
    /// scrolling notice.</summary>
    [Collection("loggedin")]
    public class ChatTests
    {
        /// <summary>
        /// The chat window's live copy under the centre camera; the class's Text helper prefixes
        /// this path.
        /// </summary>
        private const string Chat = Social.Center + "ChatPF(Clone)/";

        /// <summary>
        /// The fixture parameter places the class on the shared logged-in game; the constructor
        /// keeps nothing from it.
        /// </summary>
        public ChatTests(LoggedInGame game) { }

        [Fact]
        public void World_chat_is_sent_from_the_chat_window_and_starts_the_speaking_cooldown_and_others_messages_fill_the_list()
        {
            // Clicking the chat area of the main window opens the chat window; the wait ends when
            // CHAT_MEDIATOR reports it shown.
            Social.Open(Social.Main + "chatWrapper/ScrollWrapper/OutlineWrapper", "CHAT_MEDIATOR");
            try
            {
                // An empty text sends nothing and starts no cooldown.
                LoggedInGame.Input("click " + Chat + "btnSend");
                // The player's cooldown entry read under key 999. Before anything is sent, there
                // is either no entry or one with no time left.
                ClientCDInfo none = AppCC.instance.myPlayerController.getCDInfo(999);
                Assert.True(none == null || none.lefttime <= 0);

                // The type command sets the input field's text; the next click sends it.
                LoggedInGame.Input("type " + Chat + "chatInputWrapper Ahoy");
                LoggedInGame.Input("click " + Chat + "btnSend");
                // VIP 0 waits chat_cd seconds between messages: the send button counts down and takes no click.
                ClientCDInfo cd = AppCC.instance.myPlayerController.getCDInfo(999);
                // The cooldown is running and at most 10 seconds, which bounds how long the
                // chat_cd setting for VIP 0 can be in this game's data.
                Assert.True(cd.lefttime > 0 && cd.lefttime <= 10);
                UIImageButtonWrapper send = GameObject.Find(Chat + "btnSend").GetComponent<UIImageButtonWrapper>();
                // While the cooldown runs, the send button is disabled as well as relabelled.
                Assert.False(send.isEnabled);
                // The class's own Text prefixes the chat path. The expected label is string 703
                // formatted with the same lefttime value just read from the cooldown entry.
                Assert.Equal(Social.Str(703, cd.lefttime), Text("btnSend/imageLabel"));
                // After a successful send, the input field is cleared to an empty string.
                Assert.Equal(string.Empty, GameObject.Find(Chat + "chatInputWrapper").GetComponent<UIInput>().value);

                // Bob's message arrives as a server push, with the id 5888 that the chat message
                // is sent under in these tests. NameMenu reuses the same shape.
                Social.Push(new MessageChat { player_id = Social.Other, name = "Bob", channel = 1, msg = "Fair winds", chat_date = 1700000000, modelid = 1 }, 5888);
                Transform row = null;
                // The lambda stores the found row in the outer variable as a side effect, so the
                // row matched by its content text is kept for the name check that follows.
                LoggedInGame.Until("Bob's message", () => (row = Social.Row(Chat + "MyGrid", "contentTxt", "Fair winds")) != null);
                Assert.Equal("Bob", row.Find("nameTxt").GetComponent<UILabel>().text);
                // Checks that no exception was recorded by the engine host during the steps above;
                // every test ends with this check.
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Closing in finally keeps the chat window from staying open for the next test on
                // the shared game, even after a failed assertion.
                Social.Close("CHAT_MEDIATOR");
            }
        }

        [Fact]
        public void Private_chat_goes_to_an_online_friend_and_the_confirmed_message_shows_in_the_friend_window()
        {
            // The friend button on the main bar's left container opens the friend window.
            Social.Open(Social.Main + "btnLeftContainer/friend", "FriendMediator");
            try
            {
                // The window asks for the friends' online state; the server's answer (and the list) is pushed.
                Social.Friends();
                const string Friend = Social.Center + "FriendPF(Clone)/";
                // Bob's row appears only after both pushes have been handled. The path names the
                // first row clone, which is Bob's, since he is the only friend.
                LoggedInGame.Until("the friend row", () => Social.Text(Friend + "gridFriend/itemTemplate(Clone)/nameTxt") == "Bob");
                LoggedInGame.Input("click " + Friend + "gridFriend/itemTemplate(Clone)");
                LoggedInGame.Input("type " + Friend + "chatInputWrapper Hello Bob");
                // Bob must be selected by the previous click so that the typed text goes to him.
                LoggedInGame.Input("click " + Friend + "btnSend");
                // The stored chat with Bob reaches one message only once the client has recorded
                // it; the test treats that count as the confirmation.
                LoggedInGame.Until("the confirmed message", () => AppCC.instance.friendController.getChatMsg(Social.Other).Count == 1);
                // The sent text shows in the message list's own-message wrapper of the first row;
                // null before the row exists is read as empty.
                LoggedInGame.Until("its row", () => (Social.Text(Friend + "MyGrid/itemTemplate(Clone)/myWrapper/label") ?? string.Empty).Contains("Hello Bob"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("FriendMediator");
            }
        }

        [Fact]
        public void A_world_notice_from_the_server_scrolls_in_the_notice_bar()
        {
            // A system message with msgtype 49 and no parameters. Type 49 is matched to the notice
            // config of the same id below.
            Social.Push(new MessageSysMsg { msgtype = 49 }, 5889);
            LoggedInGame.Until("the notice bar", () => LoggedInGame.IsWindowShown("PAO_MA_DENG_MEDIATOR"));
            // The expected scrolling text comes from the same notice config the client reads, so
            // the test does not depend on the wording in the game data.
            LanguageNoticeConfigData notice = ConfigDataManagerCenter.hasNoticeLanConfigData(49);
            // The notice bar's prefab copy is found by name wherever it sits, and its scrolling
            // label must equal the config's content text.
            LoggedInGame.Until("its text", () => Social.Text(Social.Window("PaoMaDengPF") + "scrollTextWrapper/numLabel") == notice.getContentTV());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void A_VIP_notice_takes_the_VIP_level_param_as_the_VIP_and_the_level_param_as_the_level()
        {
            Mono.Xml.SecurityParser parser = new Mono.Xml.SecurityParser();
            // A one-row notice config whose content templates put the character name at {0} and
            // the VIP level at {1}; it has no placeholder for the level.
            parser.LoadXml("<n id=\"22\" msgtype=\"22\" showplace=\"3\" content_tv=\"{0} reached VIP {1}\" content_chat=\"{0} reached VIP {1}\"/>");
            System.Security.SecurityElement row = parser.ToXml();
            // The row is passed both to the constructor and to initData, as the config class takes
            // it in both places.
            LanguageNoticeConfigData config = new LanguageNoticeConfigData(row);
            config.initData(row);
            MessageSysMsg msg = new MessageSysMsg { msgtype = 22 };
            // Three parameters in the order char, VIP level, level. Each carries its kParamID, so
            // the formatter can tell the VIP value 5 from the level value 30.
            msg.vparam.Add(new ParamInfo { id = kParamID.kParamID_Char, value = Social.Other, name = "Bob" });
            msg.vparam.Add(new ParamInfo { id = kParamID.kParamID_VIPLevel, value = 5 });
            msg.vparam.Add(new ParamInfo { id = kParamID.kLevel, value = 30 });
            CenterNoticeVO vo = new CenterNoticeVO();
            // Traced: {0} takes "Bob" from the char parameter and {1} takes 5 from the VIP
            // parameter, giving "Bob reached VIP 5". The level, 30, goes only into vo.level, and
            // vo.vip gets 5.
            CenterNoticeVO.getMsgFormatStr(kClientMsgType.kClientMessageType_ReachVIP, ref msg, config, ref vo);
            Assert.Equal("Bob reached VIP 5", vo.content);
            Assert.Equal(5, vo.vip);
            Assert.Equal(30, vo.level);
        }

        /// <summary>
        /// Shortens the chat window's label reads to a path relative to ChatPF.
        /// </summary>
        private static string Text(string path)
        {
            return Social.Text(Chat + path);
        }
    }
}

namespace CyviDor.Tests
{
    /// <summary>Mail: the list the server pushes, reading a mail and taking its attachments, reading all.</summary>
    [Collection("loggedin")]
    public class MailTests
    {
        /// <summary>
        /// The mail window's live copy; all label paths below are relative to it.
        /// </summary>
        private const string Mail = Social.Center + "MailPF(Clone)/";

        public MailTests(LoggedInGame game) { }

        [Fact]
        public void Mails_are_listed_newest_first_and_reading_one_takes_its_attachment_and_removes_it()
        {
            com.bridano.v2.mail.MessageMailInfoNoti mails = new com.bridano.v2.mail.MessageMailInfoNoti();
            // A system mail (type 1) with empty sender, title and content and one attachment
            // entry, key 9 with value 100. Its sendtime is 100 seconds later than Bob's mail,
            // making it the newest.
            com.bridano.v2.mail.ClientMailInfo gift = new com.bridano.v2.mail.ClientMailInfo { mailid = 11, mailtype = 1, sendtime = 1700000100, sendername = "", title = "", content = "" };
            gift.vkv.Add(new com.bridano.v2.def.ProtoKeyValue { key = 9, value = 100 });
            mails.mails.Add(gift);
            // A personal mail from Bob with no attachment, older than the gift.
            mails.mails.Add(new com.bridano.v2.mail.ClientMailInfo { mailid = 12, mailtype = 2, sendtime = 1700000000, senderid = Social.Other, sendername = "Bob", title = "Hi", content = "See you at the harbour" });
            // The list is pushed before the window opens, so the window shows both mails as soon
            // as it opens.
            Social.Push(mails, 6403);

            Social.Open(Social.Main + "btnLeftContainer/mail", "MAIL_MEDIATOR");
            try
            {
                // The system mail takes its sender and title from the mail texts; being the newest it is shown first.
                Assert.Equal("2/" + ConfigDataManagerCenter.getConstConfig(40).getFirstIntValue(), Social.Text(Mail + "count"));
                // The system mail has an empty title, so the title shown is the mail-type text
                // from getMailTitle(1). Being newest, it is the one selected first.
                Assert.Equal(ConfigDataManagerCenter.getMailTitle(1), Social.Text(Mail + "titleTxt/content"));
                // With the selected mail holding an attachment, the function button reads string
                // 198 and the one-key button string 270.
                Assert.Equal(Social.Str(198), Social.Text(Mail + "btnFun/imageLabel"));
                Assert.Equal(Social.Str(270), Social.Text(Mail + "btnOneKey/imageLabel"));

                // Taking the attachment also removes the mail, so the controller no longer returns
                // mail 11.
                LoggedInGame.Input("click " + Mail + "btnFun");
                LoggedInGame.Until("the read mail to go", () => AppCC.instance.mailController.getMail(11) == null);
                // The list refreshes to one mail, Bob's, which becomes the selection: its title
                // "Hi" shows and the function button switches to string 199.
                LoggedInGame.Until("the list to refresh", () => Social.Text(Mail + "count").StartsWith("1/"));
                Assert.Equal("Hi", Social.Text(Mail + "titleTxt/content"));
                Assert.Equal(Social.Str(199), Social.Text(Mail + "btnFun/imageLabel"));

                // With no attachment left the one-key button reads every mail.
                Assert.Equal(Social.Str(271), Social.Text(Mail + "btnOneKey/imageLabel"));
                // With no attachment left, the one-key button reads every remaining mail, which
                // empties the box.
                LoggedInGame.Input("click " + Mail + "btnOneKey");
                LoggedInGame.Until("an empty box", () => AppCC.instance.mailController.getMailBoxList().Count == 0);

                // With attachments in the box the one-key button takes them all: only the mails that hold one are read.
                mails = new com.bridano.v2.mail.MessageMailInfoNoti();
                gift = new com.bridano.v2.mail.ClientMailInfo { mailid = 13, mailtype = 1, sendtime = 1700000300, sendername = "", title = "", content = "" };
                gift.vkv.Add(new com.bridano.v2.def.ProtoKeyValue { key = 9, value = 50 });
                mails.mails.Add(gift);
                mails.mails.Add(new com.bridano.v2.mail.ClientMailInfo { mailid = 14, mailtype = 2, sendtime = 1700000200, senderid = Social.Other, sendername = "Bob", title = "Again", content = "Ahoy" });
                Social.Push(mails, 6403);
                // Both new mails show, so the count starts with "2/" again.
                LoggedInGame.Until("the two new mails", () => Social.Text(Mail + "count").StartsWith("2/"));
                Assert.Equal(Social.Str(270), Social.Text(Mail + "btnOneKey/imageLabel"));
                LoggedInGame.Input("click " + Mail + "btnOneKey");
                // Only mail 13 goes: mail 14 holds no attachment, so the one-key take leaves it in
                // the box.
                LoggedInGame.Until("the gift to go", () => AppCC.instance.mailController.getMail(13) == null);
                Assert.NotNull(AppCC.instance.mailController.getMail(14));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Hides the mail window even when an assertion fails, so later tests start without
                // it.
                Social.Close("MAIL_MEDIATOR");
            }
        }
    }
}

namespace CyviDor.Tests
{
    /// <summary>Friends: adding one from a player's name menu, the friend limit, flowers to a friend, the simple friend list,
    /// the flower rank.</summary>
    [Collection("loggedin")]
    public class FriendTests
    {
        /// <summary>
        /// Chat and popup paths: the player menu is a popup under the static layer, not under the
        /// centre camera.
        /// </summary>
        private const string Chat = Social.Center + "ChatPF(Clone)/";
        private const string Menu = "UIRoot/Camera/staticLayer/Popup/PopUpPF(Clone)/";

        /// <summary>
        /// The fixture parameter places the class on the shared logged-in game.
        /// </summary>
        public FriendTests(LoggedInGame game) { }

        /// <summary>Opens the chat, receives a message from the player and clicks the row's name: the player menu.</summary>
        internal static void NameMenu(int charid, string name)
        {
            // Leaves the chat window open; every caller closes CHAT_MEDIATOR itself, in finally.
            Social.Open(Social.Main + "chatWrapper/ScrollWrapper/OutlineWrapper", "CHAT_MEDIATOR");
            // A channel-1 chat message from the given player, so the chat list gets a row carrying
            // that player's name.
            Social.Push(new com.bridano.v2.chat.MessageChat { player_id = charid, name = name, channel = 1, msg = "Ahoy", chat_date = 1700000000, modelid = 1 }, 5888);
            Transform row = null;
            // The row is matched by its name label, so the clicked button belongs to this player
            // even when older rows from other players are still in the list.
            LoggedInGame.Until("the message", () => (row = Social.Row(Chat + "MyGrid", "nameTxt", name)) != null);
            // The row's own "btn" child is clicked through Social.Click, because a scene path
            // would reach only the first of the same-named clones.
            Social.Click(row.Find("btn").gameObject);
            // The menu counts as shown once the popup's path reports shown.
            LoggedInGame.Until("the player menu", () => LoggedInGame.Shown(Menu));
        }

        internal static void MenuItem(int stringId)
        {
            // The menu has up to eight buttons, btnList0 to btnList7. The first whose label equals
            // the common string is clicked.
            for (int i = 0; i < 8; i++)
            {
                if (Social.Text(Menu + "btnList" + i + "/imageLabel") == Social.Str(stringId))
                {
                    LoggedInGame.Input("click " + Menu + "btnList" + i);
                    return;
                }
            }
            // Builds the failure text from all eight labels, each followed by ';'. A missing label
            // is null and adds nothing, so "Chat;;" means one label and an empty slot.
            string shown = string.Empty;
            for (int i = 0; i < 8; i++)
                shown += Social.Text(Menu + "btnList" + i + "/imageLabel") + ";";
            // The message also carries the first recorded engine exception, if any, since a menu
            // that failed to build shows no items.
            Assert.Fail("no menu item " + Social.Str(stringId) + " in " + shown + (EngineHost.Exceptions.Count > 0 ? EngineHost.Exceptions[0].ToString() : ""));
        }

        /// <summary>A tap anywhere but on the open name menu hides it: the press (the mouse button, as a touch is on a device)
        /// hides the popups unless it lands on one.</summary>
        [Fact]
        public void A_tap_outside_the_name_menu_hides_it()
        {
            NameMenu(Social.Other, "Bob");
            try
            {
                // The chat's send button lies outside the popup, so pressing it should hide the
                // menu.
                LoggedInGame.Input("click " + Chat + "btnSend");
                LoggedInGame.Until("the menu's hiding", () => !LoggedInGame.Shown(Menu));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("CHAT_MEDIATOR");
            }
        }

        [Fact]
        public void A_player_is_added_as_a_friend_from_the_name_menu_of_a_chat_row_up_to_the_VIP_friend_limit()
        {
            NameMenu(3003, "Carl");
            try
            {
                // Menu item 210 adds the player as a friend; the prompt showing string 232 marks
                // that step.
                MenuItem(210);
                Social.Prompted(Social.Str(232));

                // At VIP 0's friend limit, with more friends at the next VIP level, the player is asked to raise the VIP.
                int limit = (CDMC.instance.getData(56, 0) as VipConfigData).getMaxFriend();
                MessageFriendListNoti friends = new MessageFriendListNoti();
                // Fills the list to exactly the limit. For example, a limit of 20 gives friends
                // with character ids 5000 to 5019, named Sailor0 to Sailor19.
                for (int i = 0; i < limit; i++)
                    friends.friends.Add(new ClientFriendInfo { charid = 5000 + i, status = 1, rolename = "Sailor" + i, level = 5, modelid = 1 });
                Social.Push(friends, 8193);
                // The chat is closed before NameMenu opens it again for Dora, so the wait in
                // Social.Open sees the window newly shown.
                Social.Close("CHAT_MEDIATOR");
                NameMenu(4004, "Dora");
                MenuItem(210);
                // At the limit the add asks a confirm question containing string 1826; the
                // prompt's copy is found by prefab name.
                LoggedInGame.Until("the VIP question", () => (Social.Text(Social.Window("PromptPF") + "confirm/container/content") ?? string.Empty).Contains(Social.Str(1826)));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Clears the confirm question and any other prompts so they do not block the next
                // test's clicks.
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();
                Social.Close("CHAT_MEDIATOR");
            }
        }

        [Fact]
        public void Flowers_are_sent_to_a_friend_from_the_name_menu_and_the_flower_rank_shows_the_server_ranks()
        {
            // Bob must be a friend, with the list and online state pushed, before the flower
            // window can target him.
            Social.Friends();
            com.bridano.v2.host.MessageAttrChange coins = new com.bridano.v2.host.MessageAttrChange();
            coins.values.Add(new com.bridano.v2.host.ClientAttrChange { attrtype = 9, value = 100 });
            // An attribute change for attrtype 9 with value 100, pushed before the flower window
            // opens.
            Social.Push(coins, 4352);
            NameMenu(Social.Other, "Bob");
            try
            {
                // Menu item 211 opens the flower window for the player whose name was clicked.
                MenuItem(211);
                LoggedInGame.Until("the flower window", () => LoggedInGame.IsWindowShown("FLOWER_MEDIATOR"));
                com.bridano.v2.character.MessageCharPublicInfoNoti bob = new com.bridano.v2.character.MessageCharPublicInfoNoti();
                bob.pub = new com.bridano.v2.character.ClientCharPublicInfo { charid = Social.Other, name = "Bob", career = 1, level = 12 };
                // The flower window shows the friend's public info, so the server's answer for Bob
                // is pushed after the window opens.
                Social.Push(bob, 4618);
                string flower = Social.Window("FlowerPF");
                // The first flower entry's name comes from the game's flower data; the wait also
                // covers the list being built.
                LoggedInGame.Until("the flowers", () => Social.Text(flower + "flowerList0/nameTxt") == "Rose");
                LoggedInGame.Input("click " + flower + "flowerList0/btnSend");
                // The friend controller marks Bob as given flowers once the send has been handled.
                LoggedInGame.Until("the confirmed flowers", () => AppCC.instance.friendController.isCharBeSend(Social.Other));

                // Choosing the next friend: the simple friend list, its rows once the server says who is online, offers only the
                // friends not given flowers yet; choosing one closes it and the flower window takes that friend.
                MessageFriendListNoti two = new MessageFriendListNoti();
                // Carl is pushed as a friend so the simple list has someone not yet given flowers.
                two.friends.Add(new ClientFriendInfo { charid = 2003, status = 1, rolename = "Carl", level = 9, modelid = 1 });
                Social.Push(two, 8193);
                LoggedInGame.Input("click " + flower + "btnSelect");
                LoggedInGame.Until("the friend list", () => LoggedInGame.IsWindowShown("SIMPLE_FRIEND_MEDIATOR"));
                MessageGetOnlineStatueNoti online = new MessageGetOnlineStatueNoti();
                online.statusinfolist.Add(Social.Other);
                // Only Bob is reported online, yet the test expects a row for Carl below.
                Social.Push(online, 8205);
                string list = Social.Window("FriendSimplePF") + "MyGrid";
                Transform carl = null;
                LoggedInGame.Until("Carl's row", () => (carl = Social.Row(list, "container/nameLabel", "Carl")) != null);
                // Bob's select button is hidden because he already has flowers. activeSelf is read
                // on the button itself, since the row is shown.
                Assert.False(Social.Row(list, "container/nameLabel", "Bob").Find("container/btnSelect").gameObject.activeSelf);
                // The body of SELECT_SIMPLE_FRIEND is the chosen friend's info, so its charid
                // shows which row was clicked.
                ClientFriendInfo chosen = (ClientFriendInfo)Social.Listen("SELECT_SIMPLE_FRIEND", () => Social.Click(carl.Find("container/btnSelect").gameObject));
                Assert.Equal(2003, chosen.charid);
                LoggedInGame.Until("the list to close", () => !LoggedInGame.IsWindowShown("SIMPLE_FRIEND_MEDIATOR"));
                com.bridano.v2.character.MessageCharPublicInfoNoti carlInfo = new com.bridano.v2.character.MessageCharPublicInfoNoti();
                // Carl's public info carries the role's own zone id along with his name, career
                // and level.
                carlInfo.pub = new com.bridano.v2.character.ClientCharPublicInfo { charid = 2003, zoneid = AppCC.instance.myPlayerController.getMyZoneId(), name = "Carl", career = 1, level = 9 };
                Social.Push(carlInfo, 4618);
                // The flower window's friend label switches to the newly chosen friend.
                LoggedInGame.Until("Carl in the flower window", () => Social.Text(flower + "nameFriTxt") == "Carl");
                Social.Close("FLOWER_MEDIATOR");

                // The flower rank (a window the configured paths open by name) asks for the list the server sends.
                GameFunction.showMediator("FLOWER_RANK_MEDIATOR");
                LoggedInGame.Until("the flower rank", () => LoggedInGame.IsWindowShown("FLOWER_RANK_MEDIATOR"));
                MessageFlowerRankListNoti ranks = new MessageFlowerRankListNoti { myrank = 2 };
                ranks.ranks.Add(new ClientFlowerRank { charid = Social.Other });
                ranks.ranks.Add(new ClientFlowerRank { charid = 1001 });
                // myrank 2 with two entries, Bob's and another character's.
                Social.Push(ranks, 8207);
                // Read straight after Push, relying on its 0.2-second pause for the controller to
                // store both entries.
                Assert.Equal(2, AppCC.instance.friendController.getFlowerRankList().Count);
                Social.Close("FLOWER_RANK_MEDIATOR");
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Closes the chat that NameMenu opened; the flower and rank windows were already
                // closed in the try.
                Social.Close("CHAT_MEDIATOR");
            }
        }

        /// <summary>A VIP's red packet the server sends shows on the main bar for its VIP level's time (vip_bonus), the server's
        /// messages after it are still handled, and a tap takes it.</summary>
        [Fact]
        public void A_red_packet_from_the_server_shows_on_the_main_bar_the_messages_after_it_are_handled_and_a_tap_takes_it()
        {
            // The coin count read here is restored at the end; the update pushed after the packet
            // adds 10 to it.
            int copper = ConsumeUtility.getMyCountBy(9);
            // A red packet from Bob's VIP 1 bonus with bonus id 71; the id is checked again when
            // it is taken.
            Social.Push(new MessageVIPBonusInfoNoti { vip = 1, bonus_id = 71, charid = Social.Other, name = "Bob" }, 8250);
            // A coin update pushed after the red packet. It arriving as copper + 10 shows that
            // messages following the packet are still handled.
            Items.Values((com.bridano.v2.enm.kValueType.enmValueType_Coin, copper + 10));
            Assert.Equal(copper + 10, ConsumeUtility.getMyCountBy(9));
            // The packet's remaining time falls between 1 and 60 seconds, taken from the vip_bonus
            // time of VIP level 1.
            Assert.InRange(AppCC.instance.friendController.getHongBaoBy(71).cd, 1, 60);
            LoggedInGame.Until("the red packet", () => LoggedInGame.Shown(Social.Main + "btnHongBao"));
            // The button label is string 1561 formatted with the packet's VIP level, 1.
            Assert.Equal(Social.Str(1561, 1), Social.Text(Social.Main + "btnHongBao/imageLabel"));

            // Tapping the button sends GAIN_HONG_BAO_DO with the bonus id as body, here 71.
            Assert.Equal(71, (int)Social.Listen("GAIN_HONG_BAO_DO", () => LoggedInGame.Input("click " + Social.Main + "btnHongBao")));
            LoggedInGame.Until("the packet taken", () => !LoggedInGame.Shown(Social.Main + "btnHongBao"));
            // Puts the coin count back to the value read at the start, for the other tests on the
            // shared game.
            Items.Values((com.bridano.v2.enm.kValueType.enmValueType_Coin, copper));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}

namespace CyviDor.Tests
{
    /// <summary>Gang and band: the gang list and applying to join, creating a gang, one's own gang and a member's job, the
    /// gang task and entry windows, creating a band and the band the server then sends.</summary>
    [Collection("loggedin")]
    public class GangTests
    {
        /// <summary>
        /// The fixture parameter places the class on the shared logged-in game.
        /// </summary>
        public GangTests(LoggedInGame game) { }

        [Fact]
        public void Applying_to_a_listed_gang_marks_it_applied_and_in_ones_own_gang_a_members_job_is_changed_from_the_job_menu()
        {
            // The test starts with the role in no gang, so the top bar's gang button opens the
            // gang list.
            Assert.True(AppCC.instance.myPlayerController.getRoleData().getGangID() <= 0);
            // The diamond count is restored in finally, after being set to 0 and to 100 below.
            int had = ConsumeUtility.getMyCountBy(8);
            Social.Open(Social.Top + "gang", "GANG_MEDIATOR");
            try
            {
                string gang = Social.Window("GangPF");
                // An empty gang number asks for one and searches nothing.
                LoggedInGame.Input("click " + gang + "btnSearch");
                // Searching with an empty gang number only prompts with string 751.
                Social.Prompted(Social.Str(751));

                com.bridano.v2.gang.MessageFetchListGangNoti list = new com.bridano.v2.gang.MessageFetchListGangNoti();
                // One listed gang, Sea Wolves, with id 501 and gang_exp 150.
                list.gang_list.Add(new com.bridano.v2.gang.ClientGangGeneralInfo { gang_id = 501, gang_name = "Sea Wolves", gang_exp = 150, member_amount = 8, captain_name = "Wolf", captain_id = 3003, rank = 1 });
                Social.Push(list, 17409);
                Transform row = null;
                LoggedInGame.Until("the gang row", () => (row = Social.Row(gang + "myGrid", "NameTxt", "Sea Wolves")) != null);
                // gang_exp 150 is shown as level "2" in the row's level label.
                Assert.Equal("2", row.Find("LevelTxt").GetComponent<UILabel>().text);
                Social.Click(row.Find("btnApply").gameObject);
                // The application is confirmed once the controller lists gang 501 as applied.
                LoggedInGame.Until("the confirmed application", () => AppCC.instance.gangController.isGangApply(501));
                // The same row Transform is read again, so the list is expected to swap its
                // buttons in place: cancel shown, apply hidden.
                LoggedInGame.Until("the cancel button", () => row.Find("btnCancelApply").gameObject.activeInHierarchy && !row.Find("btnApply").gameObject.activeInHierarchy);

                // The create panel (tween queue 2) shows the cost, consume row 1001's 100 diamonds: with fewer it asks to
                // become a VIP, with them it sends the typed name.
                Items.Values((com.bridano.v2.enm.kValueType.enmValueType_Gold, 0));
                // The panel opens with 0 diamonds, so the create cost cannot be paid.
                LoggedInGame.Input("click " + gang + "btnCreate");
                // The create panel sits inside the gang window prefab's copy under the centre
                // camera.
                string create = "UIRoot/Camera/center/MyGangWindowpPF(Clone)/createWrapper/";
                LoggedInGame.Until("the create panel", () => LoggedInGame.Shown(create + "btnCreate"));
                Assert.Equal("100", Social.Text(create + "costTxt/content"));
                LoggedInGame.Input("type " + create + "nameInputTxt Corsairs");
                // With 0 diamonds against a cost of 100, the create click raises ASK_OPEN_VIP
                // instead of sending a request; the body is not used.
                Social.Listen("ASK_OPEN_VIP", () => LoggedInGame.Input("click " + create + "btnCreate"));
                Items.Values((com.bridano.v2.enm.kValueType.enmValueType_Gold, 100));
                // With exactly the 100 diamonds the cost needs, the click sends the create request
                // as the CREATE_GANG_DO body, carrying the typed name.
                com.bridano.v2.gang.MessageCreateGangRequest request = (com.bridano.v2.gang.MessageCreateGangRequest)Social.Listen("CREATE_GANG_DO", () => LoggedInGame.Input("click " + create + "btnCreate"));
                Assert.Equal("Corsairs", request.gang_name);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Prompts are cleared before closing, so no prompt is left over the windows.
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();
                // Both the create panel's window and the gang list are hidden, then the diamonds
                // are put back to the starting count.
                Social.Close("GANG_WINDOW_MEDIATOR");
                Social.Close("GANG_MEDIATOR");
                Items.Values((com.bridano.v2.enm.kValueType.enmValueType_Gold, had));
            }

            // The server then sends the gang the player is in: the gang button opens it.
            com.bridano.v2.gang.ClientGangDetailInfo info = new com.bridano.v2.gang.ClientGangDetailInfo { general_info = new com.bridano.v2.gang.ClientGangGeneralInfo { gang_id = 502, gang_name = "Sharks", gang_exp = 150, member_amount = 2, captain_id = GameCommonInfo.MY_UID, captain_name = LoggedInGame.RoleName, invitation = "Join us", gang_type = com.bridano.v2.gang.kGangType.kGangType_Normal, boat_level = 2 }, fund = 500, is_update_memeber = true };
            info.member_list.Add(new com.bridano.v2.gang.ClientGangMemberInfo { role_id = GameCommonInfo.MY_UID, role_name = LoggedInGame.RoleName, role_level = 1, role_model = LoggedInGame.Career, job = com.bridano.v2.gang.kGangJobType.GangJobType_Captain, gang_id = 502 });
            // Bob joins as cook, the member whose job is changed below.
            info.member_list.Add(new com.bridano.v2.gang.ClientGangMemberInfo { role_id = Social.Other, role_name = "Bob", role_level = 12, role_model = 1, job = com.bridano.v2.gang.kGangJobType.GangJobType_Cook, gang_id = 502 });
            Social.Push(new com.bridano.v2.gang.MessageMyGangInfoNoti { ownDetailInfo = info }, 17428);
            // The push sets the role's gang id at once; the gang button then opens one's own gang
            // instead of the list.
            Assert.Equal(502, AppCC.instance.myPlayerController.getRoleData().getGangID());

            Social.Open(Social.Top + "gang", "MY_GANG_MEDIATOR");
            try
            {
                string gang = Social.Window("MyGangNewPF");
                // btn2 switches the own-gang window to its member tab.
                LoggedInGame.Input("click " + gang + "btn2");
                Transform bob = null;
                LoggedInGame.Until("Bob's row", () => (bob = Social.Row(gang + "MemberWrapper/MyGrid", "NameTxt", "Bob")) != null);
                // The job button is clicked through Social.Click because the member rows' buttons
                // share one name.
                Social.Click(bob.Find("btnJob").gameObject);
                string jobs = Social.Window("PopSetGangJobPF");
                // The job popup's btn2 is disabled for Bob.
                Assert.False(GameObject.Find(jobs + "btn2").GetComponent<UIImageButtonWrapper>().isEnabled);
                // Choosing btn3 sends CHANGE_CABIN_ROLE_DO with a change request naming Bob and
                // job 3.
                com.bridano.v2.gang.MessageChangePostionRequest change = (com.bridano.v2.gang.MessageChangePostionRequest)Social.Listen(ApplicationNotificationCenter.CHANGE_CABIN_ROLE_DO, () => LoggedInGame.Input("click " + jobs + "btn3"));
                Assert.Equal(Social.Other, change.char_id);
                Assert.Equal(3, change.job);

                // The gang window the configured paths open by name: the gang entry.
                GameFunction.showMediator("GANG_ENTRY_MEDIATOR");
                LoggedInGame.Until("the gang entry", () => LoggedInGame.IsWindowShown("GANG_ENTRY_MEDIATOR"));
                Social.Close("GANG_ENTRY_MEDIATOR");

                // The houses' tab lists each house at its level; the overview's activities open the gang window's offering,
                // tech and salary panels with their rows, and its week button the week's award of the gang's boat level.
                Social.Close("MY_GANG_MEDIATOR");
                // The window is reopened, and the gang path found earlier is reused for it.
                Social.Open(Social.Top + "gang", "MY_GANG_MEDIATOR");
                LoggedInGame.Input("click " + gang + "btn5");
                // Waits until at least one house item exists; the houses are built after the tab
                // click.
                LoggedInGame.Until("the houses", () => UnityEngine.Object.FindObjectsOfType<GangHouseItemWrapper>().Length > 0);
                // The house descriptions come from the game data and must include the shrine's
                // text.
                Assert.Contains("A shrine to the sea god.", Array.ConvertAll(UnityEngine.Object.FindObjectsOfType<GangHouseItemWrapper>(), h => h.m_descTxt.text));
                LoggedInGame.Input("click " + gang + "btn1");
                string window = "UIRoot/Camera/center/MyGangWindowpPF(Clone)/";
                // Each triple is the activity's button label, the panel label it opens and that
                // label's expected text. For example, "Offer" opens the sign list, whose first
                // title is "Copper offering".
                foreach (string[] act in new[] { new[] { "Offer", "signWrapper/signList0/titleTxt", "Copper offering" }, new[] { "Train", "skillWrapper/1/nameTxt", "Sharp blades" }, new[] { "Draw", "salaryWrapper/awardList0/titleTxt", "Noon" } })
                {
                    // The activity wrapper is found by its button label among active wrappers,
                    // since the overview's items share one name.
                    GangTypeItemWrapper item = Array.Find(UnityEngine.Object.FindObjectsOfType<GangTypeItemWrapper>(), w => w.gameObject.activeInHierarchy && w.m_btnFun.m_imageLabel.text == act[0]);
                    Social.Click(item.m_btnFun.gameObject);
                    LoggedInGame.Until(act[0], () => LoggedInGame.Shown(window + act[1]));
                    Assert.Equal(act[2], Social.Text(window + act[1]));
                }
                // The week button opens the week award list; the wait ends at its first row.
                LoggedInGame.Input("click " + gang + "TotleWrapper/btnWeek");
                LoggedInGame.Until("the week", () => LoggedInGame.Shown(window + "weekWrapper/awardList0"));
                Social.Close("GANG_WINDOW_MEDIATOR");
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("MY_GANG_MEDIATOR");
            }
        }

        /// <summary>The gang's tasks (gang_act 3, the business house's), from the gang window's activity: the server's gang
        /// quests (task.xml's qt 6) listed with their targets, the day's runs (the VIP row's gang_task_count) and each
        /// quest's button; a gang quest's hand-in in the task window leads back to them.</summary>
        [Fact]
        public void The_gang_tasks_list_the_servers_gang_quests_and_their_buttons_accept_go_and_hand_in()
        {
            // Remembered so that the finally block takes the role out of the gang only when it was
            // in none at the start.
            int had = AppCC.instance.myPlayerController.getRoleData().getGangID();
            // A one-member gang, 502, with the role as captain, pushed so the gang window and its
            // activities are available.
            com.bridano.v2.gang.ClientGangDetailInfo info = new com.bridano.v2.gang.ClientGangDetailInfo { general_info = new com.bridano.v2.gang.ClientGangGeneralInfo { gang_id = 502, gang_name = "Sharks", gang_exp = 150, member_amount = 1, captain_id = GameCommonInfo.MY_UID, captain_name = LoggedInGame.RoleName, gang_type = com.bridano.v2.gang.kGangType.kGangType_Normal, boat_level = 2 }, is_update_memeber = true };
            info.member_list.Add(new com.bridano.v2.gang.ClientGangMemberInfo { role_id = GameCommonInfo.MY_UID, role_name = LoggedInGame.RoleName, role_level = 1, role_model = LoggedInGame.Career, job = com.bridano.v2.gang.kGangJobType.GangJobType_Captain, gang_id = 502 });
            Social.Push(new com.bridano.v2.gang.MessageMyGangInfoNoti { ownDetailInfo = info }, 17428);
            com.bridano.v2.quest.MessageQuestList quests = new com.bridano.v2.quest.MessageQuestList();
            // Quest 60101 is pushed as in progress with status 2, and 60102 as acceptable.
            quests.doings.Add(new com.bridano.v2.quest.QuestInfoBase { questid = 60101, status = 2 });
            quests.acceptids.Add(60102);
            Social.Push(quests, 6149);
            Social.Open(Social.Top + "gang", "MY_GANG_MEDIATOR");
            try
            {
                LoggedInGame.Input("click " + Social.Window("MyGangNewPF") + "btn1");
                // The trade activity is found by its button label, as in the previous test.
                GangTypeItemWrapper trade = Array.Find(UnityEngine.Object.FindObjectsOfType<GangTypeItemWrapper>(), w => w.gameObject.activeInHierarchy && w.m_btnFun.m_imageLabel.text == "Trade");
                Social.Click(trade.m_btnFun.gameObject);
                LoggedInGame.Until("the gang tasks", () => LoggedInGame.IsWindowShown("GANG_TASK_MEDIATOR"));
                string window = Social.Window("GangTaskPF");
                string details = window + "detalsWrapper/";
                // The quest offered: its target and gang gold, and Accept while the day's runs (5) last, then a prompt.
                Transform cargo = Social.Row(window + "Grid", "taskNameTxt", "Harbour Cargo");
                Social.Click(Social.Row(window + "Grid", "taskNameTxt", "Gull Cove Escort").gameObject);
                // The escort's target reads string 330 with the map label "2-1Gull Cove" and count
                // 1, and the gang gold reward reads "20".
                Assert.Equal(Social.Str(330, "2-1Gull Cove", 1), Social.Text(details + "taskNameTxt/content"));
                Assert.Equal("20", Social.Text(details + "gangGoldTxt/label"));
                // The day's runs left read string 501 with 5, before any run is used.
                Assert.Equal(Social.Str(501, 5), Social.Text(window + "energyTxt/label"));
                // Accepting sends ACCEPT_TASK_DO with the quest id as body, 60102 for the escort.
                Assert.Equal(60102, (int)Social.Listen("ACCEPT_TASK_DO", () => LoggedInGame.Input("click " + details + "btnFun")));
                // Sets the gang-task day limit to 5, which uses up the day's runs.
                AreaSteps.DayLimit(com.bridano.v2.enm.kDayLimitType.enmDayLimitType_GangTaskCount, 5);
                // With all runs used the label reads string 501 with 0, and a further accept only
                // prompts with string 1707.
                Assert.Equal(Social.Str(501, 0), Social.Text(window + "energyTxt/label"));
                Play.DismissPrompt();
                LoggedInGame.Input("click " + details + "btnFun");
                Social.Prompted(Social.Str(1707));

                // The quest in hand: its target, and "Go" walks to it (path 1, the harbour master).
                Social.Click(cargo.gameObject);
                Assert.Equal("Harbour Cargo", Social.Text(details + "taskNameTxt/label"));
                // Its target reads string 327 with the target's name and count 1.
                Assert.Equal(Social.Str(327, "Harbour Master", 1), Social.Text(details + "taskNameTxt/content"));
                // "Go" sends TRY_FIND_PATH with a PathVO whose path id is 1.
                Assert.Equal(1, ((PathVO)Social.Listen(ApplicationNotificationCenter.TRY_FIND_PATH, () => LoggedInGame.Input("click " + details + "btnFun"))).pathID);
                // Done, its hand-in in the task window (the risks tab, system 37) leads to the gang tasks, whose button hands it in.
                Social.Close("GANG_TASK_MEDIATOR");
                // Status 3 for quest 60101 marks it done, so a prompt with its name shows.
                Social.Push(new com.bridano.v2.quest.MessageQuestProgress { progress = new com.bridano.v2.quest.QuestInfoBase { questid = 60101, status = 3 } }, 6150);
                Social.Prompted("Harbour Cargo");
                Play.DismissPrompt();
                // Opens system 37 so the task window's tab for it is available.
                Social.Push(new MessageSysOpenNoti { sysids = { 37 } }, 4620);
                Social.Open(Social.Window("RoleHeadPF") + "TaskBtn", "TASK_PANEL_MEDIATOR");
                // btn_9 switches the task window to the tab that lists the gang quest.
                LoggedInGame.Input("click " + Social.Window("NewTaskPF") + "toggleList/btn_9");
                Social.Click(Social.Row(Social.Window("NewTaskPF") + "Grid", "taskNameTxt", "Harbour Cargo").gameObject);
                // The hand-in button of a gang quest in the task window leads to the gang task
                // window instead of handing in there.
                LoggedInGame.Input("click " + Social.Window("NewTaskPF") + "detalsWrapper/btnFun");
                LoggedInGame.Until("the gang tasks", () => LoggedInGame.IsWindowShown("GANG_TASK_MEDIATOR"));
                // The gang task window's button then hands in, sending COMMIT_TASK_DO with the
                // quest id, 60101.
                Assert.Equal(60101, (int)Social.Listen("COMMIT_TASK_DO", () => LoggedInGame.Input("click " + details + "btnFun")));
                TaskTests.TakeTheAward();
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();
                // Resets the shared game's gang-task day limit to 0, so the daily runs are
                // available to later tests.
                AreaSteps.DayLimit(com.bridano.v2.enm.kDayLimitType.enmDayLimitType_GangTaskCount, 0);
                // Closes system 37 again and deletes both pushed quests, so later tests see
                // neither.
                AppCC.instance.myPlayerController.removeOpenID(37);
                Social.Push(new com.bridano.v2.quest.MessageDeleteQuestProgressNoti { questids = { 60101, 60102 } }, 6151);
                Social.Close("TASK_PANEL_MEDIATOR");
                Social.Close("GANG_TASK_MEDIATOR");
                Social.Close("MY_GANG_MEDIATOR");
                // Hiding and then showing the role head window leaves it shown again after the
                // task steps.
                Play.Hide(WindowMediatorNameDefine.ROLE_HEAD_MEDIATOR);
                Play.Show(WindowMediatorNameDefine.ROLE_HEAD_MEDIATOR);
                // Only a role that had no gang at the start is taken out of gang 502 again, by a
                // demission push.
                if (had <= 0)
                    Social.Push(new com.bridano.v2.gang.MessageChangeInfoNoti { changetype = com.bridano.v2.gang.kGangChangeType.GangChangeType_Demission }, 17433);
            }
        }

        [Fact]
        public void A_band_is_created_from_the_band_window_and_shown_once_the_server_sends_it()
        {
            // The role has the diamonds a band costs (consume row 1002).
            int had = ConsumeUtility.getMyCountBy(8);
            // Sets the diamonds to 50 for the band's create cost; the starting count is restored
            // in finally.
            Items.Values((com.bridano.v2.enm.kValueType.enmValueType_Gold, 50));
            Social.Open(Social.Top + "band", "MY_BAND_MEDIATOR");
            try
            {
                // The band window's create panel is found through the band prefab's copy.
                string band = Social.Window("BandPF") + "createBand/";
                // A name is needed, and one without spaces.
                LoggedInGame.Input("click " + band + "btnCreate");
                // An empty name is refused with an auto prompt containing string 2163.
                LoggedInGame.Until("the name prompt", () => (Social.Text(Social.Window("PromptPF") + "auto/content") ?? string.Empty).Contains(Social.Str(2163)));
                LoggedInGame.Input("type " + band + "nameInputTxt Sea Gulls");
                LoggedInGame.Input("click " + band + "btnCreate");
                // A name with a space is refused with string 2164.
                LoggedInGame.Until("the space prompt", () => (Social.Text(Social.Window("PromptPF") + "auto/content") ?? string.Empty).Contains(Social.Str(2164)));

                // A name without spaces goes through, and CREATE_GANG_END is heard. The band
                // itself arrives only with the server's push that follows.
                Social.Listen("CREATE_GANG_END", () =>
                {
                    LoggedInGame.Input("type " + band + "nameInputTxt Gulls");
                    LoggedInGame.Input("click " + band + "btnCreate");
                });
                // The band is sent as a gang detail with type Band and id 601, with the role as
                // captain.
                com.bridano.v2.gang.ClientGangDetailInfo info = new com.bridano.v2.gang.ClientGangDetailInfo { general_info = new com.bridano.v2.gang.ClientGangGeneralInfo { gang_id = 601, gang_name = "Gulls", gang_type = com.bridano.v2.gang.kGangType.kGangType_Band, captain_id = GameCommonInfo.MY_UID, captain_name = LoggedInGame.RoleName, member_amount = 1 } };
                info.member_list.Add(new com.bridano.v2.gang.ClientGangMemberInfo { role_id = GameCommonInfo.MY_UID, role_name = LoggedInGame.RoleName, role_level = 1, role_model = LoggedInGame.Career, job = com.bridano.v2.gang.kGangJobType.GangJobType_Captain, gang_id = 601 });
                Social.Push(new com.bridano.v2.gang.MessageMyGangInfoNoti { ownDetailInfo = info }, 17428);
                // The band is kept apart from the gang: getMyBandInfo holds it under its name.
                Assert.Equal("Gulls", AppCC.instance.gangController.getMyBandInfo().general_info.gang_name);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();
                Social.Close("MY_BAND_MEDIATOR");
                Items.Values((com.bridano.v2.enm.kValueType.enmValueType_Gold, had));
            }
        }

        [Fact]
        public void Joining_a_band_tells_the_band_join_and_not_a_gang_join()
        {
            // A band demission pushed first, so the join below starts with the role in no band; it
            // is pushed again in finally.
            com.bridano.v2.gang.MessageChangeInfoNoti dismiss = new com.bridano.v2.gang.MessageChangeInfoNoti { gang_type = com.bridano.v2.gang.kGangType.kGangType_Band, changetype = com.bridano.v2.gang.kGangChangeType.GangChangeType_Demission };
            Social.Push(dismiss, 17433);
            // Band 602 with Bob as captain and the role as a member.
            com.bridano.v2.gang.ClientGangDetailInfo info = new com.bridano.v2.gang.ClientGangDetailInfo { general_info = new com.bridano.v2.gang.ClientGangGeneralInfo { gang_id = 602, gang_name = "Terns", gang_type = com.bridano.v2.gang.kGangType.kGangType_Band, captain_id = Social.Other, member_amount = 2 } };
            info.member_list.Add(new com.bridano.v2.gang.ClientGangMemberInfo { role_id = GameCommonInfo.MY_UID, role_name = LoggedInGame.RoleName, gang_id = 602 });
            try
            {
                // The Heard scope records the bodies of the two named notifications. Its Bodies
                // dictionary is keyed by notification name and is read before disposal.
                using (Heard heard = new Heard(ApplicationNotificationCenter.PLAYER_ME_JOIN_BAND_NOTI, ApplicationNotificationCenter.PLAYER_ME_JOIN_GANG_NOTI))
                {
                    Social.Push(new com.bridano.v2.gang.MessageChangeInfoNoti { gang_type = com.bridano.v2.gang.kGangType.kGangType_Band, changetype = com.bridano.v2.gang.kGangChangeType.GangChangeType_Join, own_gang_detail_info = info }, 17433);
                    // A band join raises only the band-join notification, not the gang-join one.
                    Assert.True(heard.Bodies.ContainsKey(ApplicationNotificationCenter.PLAYER_ME_JOIN_BAND_NOTI));
                    Assert.False(heard.Bodies.ContainsKey(ApplicationNotificationCenter.PLAYER_ME_JOIN_GANG_NOTI));
                }
            }
            finally
            {
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();
                Social.Push(dismiss, 17433);
            }
        }
    }
}

namespace CyviDor.Tests
{
    /// <summary>Shops: the diamond shop from the top bar's shop button, its goods, buying (not enough diamonds, a limited
    /// good selling out).</summary>
    [Collection("loggedin")]
    public class ShopTests
    {
        /// <summary>
        /// The fixture parameter places the class on the shared logged-in game.
        /// </summary>
        public ShopTests(LoggedInGame game) { }

        [Fact]
        public void The_diamond_shop_asks_to_become_VIP_without_diamonds_and_buys_a_good_until_its_limit()
        {
            // The starting diamond count; the test expects fewer than 10 and restores the count in
            // finally.
            int had = ConsumeUtility.getMyCountBy(8);
            // The window asks for the goods of its shop (the diamond shop, 6).
            Assert.Equal(6, (int)Social.Listen("GET_MG_SHOP_DO", () => Social.Open(Social.Top + "shop", "DIAMOND_SHOP_MEDIATOR")));
            try
            {
                // The server's list: good 601, and the limited good 602 (five a day) bought four times.
                com.bridano.v2.shop.MessageShopInfoNoti list = new com.bridano.v2.shop.MessageShopInfoNoti { shoptype = 6 };
                list.items.Add(new AttrKeyValue { key = 601, value = 0 });
                list.items.Add(new AttrKeyValue { key = 602, value = 4 });
                Social.Push(list, 16897);
                string shop = Social.Window("DiamondShopPF");
                // bagList1, the second slot in the first row clone, is the good under test, 602.
                string good = shop + "MyGrid/itemTemplate(Clone)/bagList1/";
                // Waits for the slot's name and its price label "10"; the price is the bar that
                // the starting diamonds must fall below.
                LoggedInGame.Until("the goods", () => Social.Text(good + "nameTxt") != null && Social.Text(good + "normalTxt/label") == "10");

                // Without diamonds the buy button asks to become a VIP.
                Assert.True(had < 10);
                LoggedInGame.Input("click " + good + "btnBuy");
                // Without enough diamonds the buy click asks a confirm question containing string
                // 1594.
                LoggedInGame.Until("the VIP question", () => (Social.Text(Social.Window("PromptPF") + "confirm/container/content") ?? string.Empty).Contains(Social.Str(1594)));
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();

                Diamonds(100);
                // With 100 diamonds the click sends the buy. BUY_MG_SHOP_END's body is the request
                // naming shop 6 and good 602.
                com.bridano.v2.shop.MessageBuyShopItem buy = (com.bridano.v2.shop.MessageBuyShopItem)Social.Listen("BUY_MG_SHOP_END", () => LoggedInGame.Input("click " + good + "btnBuy"));
                Assert.Equal(6, buy.shoptype);
                Assert.Equal(602, buy.itemid);
                // The fifth is the last: the good is sold out.
                Assert.Equal(5, AppCC.instance.itemController.getMgShopItem(6, 602).value);
                // Sold out: the sold-out mark shows and the buy button is hidden.
                LoggedInGame.Until("sold out", () => LoggedInGame.Shown(good + "sellOutSP") && !LoggedInGame.Shown(good + "btnBuy"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();
                Social.Close("DIAMOND_SHOP_MEDIATOR");
                // Puts the diamonds back to the starting count, for the other tests on the shared
                // game.
                Diamonds(had);
            }
        }

        /// <summary>The diamonds the server says the role holds (the shared game's other tests expect their own).</summary>
        private static void Diamonds(int count)
        {
            Items.Values((com.bridano.v2.enm.kValueType.enmValueType_Gold, count));
        }
    }
}

namespace CyviDor.Tests
{
    /// <summary>Ranks: the rank window from the small map's rank button (the list the server sends, one's own rank, liking
    /// a player, the daily likes used up, an empty rank), the rank-up prompt.</summary>
    [Collection("loggedin")]
    public class RankTests
    {
        /// <summary>
        /// The fixture parameter places the class on the shared logged-in game.
        /// </summary>
        public RankTests(LoggedInGame game) { }

        private static void Ranks(int type, params ClientRankInfo[] players)
        {
            // Pushes a rank list of the given type with the players in order; with no players it
            // is an empty rank.
            MessageRankNoti ranks = new MessageRankNoti { rankType = type };
            ranks.players.AddRange(players);
            Social.Push(ranks, 8223);
        }

        [Fact]
        public void The_power_rank_lists_the_server_ranks_and_a_like_counts_once_while_likes_are_left()
        {
            // Opening the rank window asks for rank 12 first; GET_RANK_DO's body is the rank type.
            Assert.Equal(12, (int)Social.Listen(ApplicationNotificationCenter.GET_RANK_DO, () => Social.Open(Social.Map + "rank", "RANK_MEDIATOR")));
            try
            {
                string rank = Social.Window("RankPF");
                // Bob first with param 900 and 3 likes, the role second.
                Ranks(12, new ClientRankInfo { playerid = Social.Other, rank = 1, name = "Bob", level = 12, param = 900, career = 1, zancount = 3 },
                    new ClientRankInfo { playerid = GameCommonInfo.MY_UID, rank = 2, name = LoggedInGame.RoleName, level = 1, param = 100, career = LoggedInGame.Career });
                Transform bob = null;
                LoggedInGame.Until("Bob's row", () => (bob = Social.Row(rank + "MyGrid", "nameLvTxt", "Bob")) != null);
                // The role's own rank reads string 1645 with 2, its position in the pushed list.
                Assert.Equal(Social.Str(1645, 2), Social.Text(rank + "myRankTxt"));
                Assert.Equal(Social.Str(730), Social.Text(rank + "titleTxt"));
                // The rank value is shown in bold, formatted by the game's bold-text helper.
                Assert.Equal(ConfigDataUtility.getBoldText("900"), bob.Find("valueTxt").GetComponent<UILabel>().text);
                Assert.Equal("3", bob.Find("zanTxt/content").GetComponent<UILabel>().text);

                // A like is sent once: the button goes, the count goes up and the server's acknowledgement marks Bob liked.
                Assert.True(bob.Find("btnZan").gameObject.activeInHierarchy);
                // The like click waits for ZAN_NOTI, which marks Bob liked for rank 12.
                Social.Listen("ZAN_NOTI", () => Social.Click(bob.Find("btnZan").gameObject));
                Assert.True(AppCC.instance.friendController.getIsZan(Social.Other, 12));
                // The like count goes from 3 to 4; the button is hidden and the liked mark shown.
                Assert.Equal("4", bob.Find("zanTxt/content").GetComponent<UILabel>().text);
                Assert.False(bob.Find("btnZan").gameObject.activeInHierarchy);
                Assert.True(bob.Find("zanTxt/SP").gameObject.activeInHierarchy);

                // With the day's likes used up a player not yet liked gets no like button.
                Ranks(12, new ClientRankInfo { playerid = 3003, rank = 1, name = "Carl", level = 20, param = 1200, career = 1 });
                Transform carl = null;
                LoggedInGame.Until("Carl's row", () => (carl = Social.Row(rank + "MyGrid", "nameLvTxt", "Carl")) != null);
                Assert.True(carl.Find("btnZan").gameObject.activeInHierarchy);
                com.bridano.v2.character.MessageDayLimitiNoti limits = new com.bridano.v2.character.MessageDayLimitiNoti();
                // The likes day limit set to 5, the day's likes used up.
                limits.vars.Add(new AttrKeyValue { key = (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_DianZang, value = 5 });
                Social.Push(limits, 4627);
                // Read right after the push: Carl's like button is hidden once the limit is
                // reached.
                Assert.False(carl.Find("btnZan").gameObject.activeInHierarchy);
                // The second list has no row for the role, and the own-rank label then reads
                // string 1646.
                Assert.Equal(Social.Str(1646), Social.Text(rank + "myRankTxt"));

                // The level rank's tab asks for its list; an empty one shows the no-rank mark.
                Assert.Equal(11, (int)Social.Listen(ApplicationNotificationCenter.GET_RANK_DO, () => LoggedInGame.Input("click " + rank + "11")));
                Ranks(11);
                // An empty rank shows the no-rank mark, and the previous list's rows are no longer
                // shown.
                Assert.True(LoggedInGame.Shown(rank + "noRankSP"));
                Assert.Null(Social.Row(rank + "MyGrid", "nameLvTxt", "Carl"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("RANK_MEDIATOR");
            }
        }

        [Fact]
        public void The_rank_up_prompt_shows_the_reached_rank_and_closes_on_a_tap()
        {
            // The role rank-up prompt is opened with body 2, and its notice reads string 589
            // formatted with 0.
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_ROLE_RANK_UP_PROMPT, 2);
            LoggedInGame.Until("the rank-up prompt", () => LoggedInGame.IsWindowShown("RANK_UP_PROMPT_MEDIATOR"));
            string prompt = Social.Window("RankUpPromptPF");
            Assert.Equal(Social.Str(589, 0), Social.Text(prompt + "noticeLabel"));
            // The role section shows and the skill section stays hidden.
            Assert.True(LoggedInGame.Shown(prompt + "roleUI") && !LoggedInGame.Shown(prompt + "skillUI"));
            // A tap on the click mask closes the prompt, and RANK_UP_PROMPT_CLOSE carries the role
            // type as body.
            Assert.Equal(RankUpPromptMediator.TYPE_ROLE, (int)Social.Listen(ApplicationNotificationCenter.RANK_UP_PROMPT_CLOSE, () => LoggedInGame.Input("click " + prompt + "clickMask")));
            Assert.False(LoggedInGame.IsWindowShown("RANK_UP_PROMPT_MEDIATOR"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void The_skill_rank_up_prompt_shows_the_skill_section()
        {
            // Slash (skill 11) reaching its first rank.
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_SKILL_RANK_UP_PROMPT, new KeyValueVO(1, 11));
            // The skill prompt is opened with a key-value pair of rank 1 and skill 11.
            LoggedInGame.Until("the rank-up prompt", () => LoggedInGame.IsWindowShown("RANK_UP_PROMPT_MEDIATOR"));
            string prompt = Social.Window("RankUpPromptPF");
            // The notice reads string 588 with the skill's name and 0.
            Assert.Equal(Social.Str(588, "Slash", 0), Social.Text(prompt + "noticeLabel"));
            // The skill section shows and the role section stays hidden.
            Assert.True(LoggedInGame.Shown(prompt + "skillUI") && !LoggedInGame.Shown(prompt + "roleUI"));
            // Its one added attribute fills the first row; the row past it stays hidden.
            Assert.True(LoggedInGame.Shown(prompt + "skillAddAttrListTxt0") && !LoggedInGame.Shown(prompt + "skillAddAttrListTxt1"));
            // Closing sends RANK_UP_PROMPT_CLOSE with the skill type as body.
            Assert.Equal(RankUpPromptMediator.TYPE_SKILL, (int)Social.Listen(ApplicationNotificationCenter.RANK_UP_PROMPT_CLOSE, () => LoggedInGame.Input("click " + prompt + "clickMask")));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
