using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using com.bridano.v2.character;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The client's own HTTP and socket code against the server stand-in the start brought up.</summary>
    [Collection("game")]
    public class ServerTests
    {
        public ServerTests(GameStart game) { }

        private class Listener : Mediator
        {
            private readonly List<string> m_interests;
            public readonly List<string> Heard = new List<string>();
            public Listener(params string[] names) : base("TEST_SERVER_LISTENER") { m_interests = new List<string>(names); }
            public override IList<string> ListNotificationInterests() { return m_interests; }
            public override void HandleNotification(INotification notification) { Heard.Add(notification.Name); }
        }

        /// <summary>Frames (and the socket's message queue) until the condition holds, at most 10 s.</summary>
        private static void RunUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed.TotalSeconds < 10)
            {
                EngineHost.Step();
                ApplicationControllerCenter.getInstance().keepConnectionApplicationController().HandleReceivedMessage();
                Thread.Sleep(5);
            }
            Assert.True(done());
        }

        private static void Heard(string notification, Action send)
        {
            Listener listener = new Listener(notification);
            ApplicationFacade.getInstance().RegisterMediator(listener);
            try
            {
                send();
                RunUntil(() => listener.Heard.Count > 0);
            }
            finally
            {
                ApplicationFacade.getInstance().RemoveMediator("TEST_SERVER_LISTENER");
            }
        }

        private static void Connect()
        {
            ApplicationControllerCenter.getInstance().keepConnectionApplicationController().connectServer();
            RunUntil(() => ActSocket.GetInstance().isSocketAlive());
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
            GameCommonInfo.ACCOUNT_ID = "server-test-" + Guid.NewGuid().ToString("N");
            IMyPlayerApplicationController player = ApplicationControllerCenter.getInstance().myPlayerApplicationController();
            Connect();

            Heard("GET_SERVER_ROLE_LIST_END", () => ApplicationFacade.getInstance().SendNotification("GET_SERVER_ROLE_LIST_DO"));
            Assert.Empty(player.getCharList());

            CreateRoleVO vo = new CreateRoleVO { rolename = "Tester", roleModel = 2, avatarID = 1 };
            Heard("CREATE_ROLE_END", () => ApplicationFacade.getInstance().SendNotification("CREATE_ROLE_DO", vo));
            Heard("GET_SERVER_ROLE_LIST_END", () => ApplicationFacade.getInstance().SendNotification("GET_SERVER_ROLE_LIST_DO"));

            CharInfo role = Assert.Single(player.getCharList());
            Assert.Equal("Tester", role.name);
            Assert.Equal(2, role.modelid);

            // The role query over HTTP reports it for the zone too.
            Heard(ApplicationNotificationCenter.ALREADY_GET_SERVER_LIST, () => updater.GetInstance().TryLoadServerListXml());
            updater.GetInstance().FetchServerZoneInfo(updater.GetInstance().getServerList(), GameCommonInfo.ACCOUNT_ID);
            Assert.Equal(1, updater.GetInstance().getServerList()[0].roleCount);
        }

        [Fact]
        public void A_request_with_a_session_is_acknowledged_and_its_end_notification_follows()
        {
            Connect();
            Heard("GET_CD_INFO_END", () => ApplicationFacade.getInstance().SendNotification("GET_CD_INFO_DO"));
        }
    }
}
