/*
 * Drives the client's server list, role list, socket request and statistics thread code against a
 * local server and checks what comes back. Connect opens the client socket and waits until it is
 * alive. Heard sends a notification and waits for the matching reply notification. The tests share
 * client singletons, so the role test uses a fresh account id and the socket tests connect before
 * sending.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Reflection;
using com.bridano.v2.character;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The client's own HTTP and socket code against the server stand-in the start brought up.</summary>
    [Collection("game")]
    public class ServerTests
    {
        public ServerTests(GameStart game) { }

        /// <summary>
        /// The Play.Heard is created before send runs and disposed only after the wait, so it
        /// covers both the send and the wait; RunUntil stops once heard.Has reports the
        /// notification, with a limit of 10.
        /// </summary>
        private static void Heard(string notification, Action send)
        {
            using (Play.Heard heard = new Play.Heard(notification))
            {
                send();
                Play.RunUntil(() => heard.Has(notification), 10);
            }
        }

        private static void Connect()
        {
            // connectServer is followed by a wait on isSocketAlive, so callers send only once the
            // socket reports itself alive.
            ApplicationControllerCenter.getInstance().keepConnectionApplicationController().connectServer();
            Play.RunUntil(() => ActSocket.GetInstance().isSocketAlive(), 10);
        }

        [Fact]
        public void The_updater_fetches_and_parses_the_server_list_with_the_one_local_server()
        {
            Heard(ApplicationNotificationCenter.ALREADY_GET_SERVER_LIST, () => updater.GetInstance().TryLoadServerListXml());

            ServerItemData server = Assert.Single(updater.GetInstance().getServerList());
            Assert.Equal("127.0.0.1", server.serverip);
            Assert.Equal(GameCommonInfo.SERVER_PORT.ToString(), server.serverport);
            Assert.Equal(ServerItemData.STATE_OPEN, server.state);
        }

        [Fact]
        public void The_char_list_holds_the_roles_of_the_account_none_then_the_created_one()
        {
            // A fresh account per run makes the first role list empty, even when earlier runs
            // created roles on the same server.
            GameCommonInfo.ACCOUNT_ID = "server-test-" + Guid.NewGuid().ToString("N");
            IMyPlayerApplicationController player = ApplicationControllerCenter.getInstance().myPlayerApplicationController();
            Connect();

            Heard("GET_SERVER_ROLE_LIST_END", () => ApplicationFacade.getInstance().SendNotification("GET_SERVER_ROLE_LIST_DO"));
            Assert.Empty(player.getCharList());

            // Another device of the account creates a role (ActSocket's framing on a plain socket).
            using (TcpClient other = new TcpClient(GameCommonInfo.SERVER_IP, GameCommonInfo.SERVER_PORT))
            {
                MessageCreateCharRequest create = new MessageCreateCharRequest { account_id = GameCommonInfo.ACCOUNT_ID, char_name = "Tester", modelid = 2 };
                byte[] packet = ActSocket.PackMessageBody(ActSocket.SerializeProtobuf(create), (ushort)kChar.kMessageChar_CreateChar_C, 1);
                other.GetStream().Write(packet, 0, packet.Length);
                // Waiting for any reply bytes before asking for the list again keeps the second
                // query from running before the create has been handled.
                Assert.True(other.GetStream().Read(new byte[256], 0, 256) > 0);
            }
            Heard("GET_SERVER_ROLE_LIST_END", () => ApplicationFacade.getInstance().SendNotification("GET_SERVER_ROLE_LIST_DO"));

            CharInfo role = Assert.Single(player.getCharList());
            Assert.Equal("Tester", role.name);
            Assert.Equal(2, role.modelid);

            // The role query over HTTP reports it for the zone too.
            Heard(ApplicationNotificationCenter.ALREADY_GET_SERVER_LIST, () => updater.GetInstance().TryLoadServerListXml());
            // FetchServerZoneInfo reads the list loaded just above; the single server's roleCount
            // must be 1 for the one role created.
            updater.GetInstance().FetchServerZoneInfo(updater.GetInstance().getServerList(), GameCommonInfo.ACCOUNT_ID);
            Assert.Equal(1, updater.GetInstance().getServerList()[0].roleCount);
        }

        [Fact]
        public void Closing_the_statistics_thread_at_quit_ends_its_loop_and_not_the_process()
        {
            HttpThread http = HttpThread.instance;
            http.addData(new Dictionary<string, string> { { "type", "35" } });
            // What TimerMono.OnApplicationQuit does first; the queued record is posted to the stand-in, then the
            // thread's loop ends and the thread returns (a Thread.Abort there would end this process).
            HttpThread.close();
            // m_thread is private, so reflection reads it; the wait ends once close has let the
            // loop finish and the field is null.
            FieldInfo thread = typeof(HttpThread).GetField("m_thread", BindingFlags.NonPublic | BindingFlags.Instance);
            Play.RunUntil(() => thread.GetValue(http) == null, 10);
        }

        [Fact]
        public void A_request_with_a_session_is_acknowledged_and_its_end_notification_follows()
        {
            // The request goes out over the client socket, so the socket must be alive before
            // BUY_WINE_DO is sent.
            Connect();
            Heard("BUY_WINE_END", () => ApplicationFacade.getInstance().SendNotification("BUY_WINE_DO"));
        }
    }
}
