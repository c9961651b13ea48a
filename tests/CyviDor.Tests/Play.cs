using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>What a player does on the running game (touches, waiting) and what only the server would send.</summary>
    public static class Play
    {
        /// <summary>Frames (with the socket's message queue) until the condition holds, at most the given seconds.</summary>
        public static void RunUntil(Func<bool> done, double seconds = 20)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed.TotalSeconds < seconds)
            {
                EngineHost.Step();
                ApplicationControllerCenter.getInstance().keepConnectionApplicationController().HandleReceivedMessage();
                Thread.Sleep(2);
            }
            Assert.True(done());
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                EngineHost.RunFrames(1);
                ApplicationControllerCenter.getInstance().keepConnectionApplicationController().HandleReceivedMessage();
            }
        }

        /// <summary>The active object at the end of this path (the windows sit under the UI root's areas).</summary>
        public static GameObject Find(string path)
        {
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
            {
                if (go.activeInHierarchy && ("/" + Items.PathOf(go.transform)).EndsWith("/" + path))
                    return go;
            }
            return null;
        }

        public static T Get<T>(string path) where T : Component
        {
            GameObject go = Find(path);
            Assert.True(go != null, "no active object at " + path);
            return go.GetComponent<T>();
        }

        /// <summary>A touch on the object: what the input file's click raises.</summary>
        public static void Click(string path)
        {
            GameObject go = Find(path);
            Assert.True(go != null, "no active object at " + path);
            Click(go);
        }

        /// <summary>The same on one object of several that share a path (clones of a template).</summary>
        public static void Click(GameObject go)
        {
            // Where a touch on the screen would be (not the corner some handlers ignore).
            Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            UICamera.Notify(go, "OnPress", true);
            UICamera.selectedObject = go;
            UICamera.Notify(go, "OnPress", false);
            UICamera.Notify(go, "OnClick", null);
            Frames(2);
        }

        public static void Type(string path, string text)
        {
            GameObject go = Find(path);
            Assert.True(go != null, "no active object at " + path);
            UICamera.selectedObject = go;
            go.GetComponent<UIInput>().value = text;
            Frames(2);
        }

        /// <summary>The text of the prompt shown last (PromptPF's guide box), or null.</summary>
        public static string Prompt()
        {
            GameObject go = Find("PromptPF(Clone)/clickable/container/content");
            return go == null ? null : go.GetComponent<UILabelWrapper>().text;
        }

        public static bool Visible(string mediator)
        {
            return LoggedInGame.IsWindowShown(mediator);
        }

        /// <summary>Until the window is up and its opening tweens have played.</summary>
        public static void Shown(string mediator)
        {
            RunUntil(() => Visible(mediator));
            Frames(5);
        }

        public static void Hide(string mediator)
        {
            GameFunction.hideMediator(mediator);
            RunUntil(() => (ApplicationFacade.getInstance().RetrieveMediator(mediator) as BaseAbstractWindowApplicationViewMediator).isWindowCompleteHiden());
        }

        public static void Show(string mediator)
        {
            GameFunction.showMediator(mediator);
            Shown(mediator);
        }

        /// <summary>A message from the server, through ActSocket's receive path.</summary>
        public static void Feed(global::ProtoBuf.IExtensible message, int id)
        {
            byte[] packet = ActSocket.PackMessageBody(ActSocket.SerializeProtobuf(message), (ushort)id, 0);
            int datalen = packet.Length, datasize = packet.Length, offset = 0;
            ActSocket.GetInstance().onActSocketClientReceiveTCPBytes(ref datalen, ref datasize, ref packet, ref offset);
            ApplicationControllerCenter.getInstance().keepConnectionApplicationController().HandleReceivedMessage();
            Frames(2);
        }

        /// <summary>The server's change of one of the role's values (MessageAttrChange).</summary>
        public static void Value(com.bridano.v2.enm.kValueType type, int value)
        {
            com.bridano.v2.host.MessageAttrChange change = new com.bridano.v2.host.MessageAttrChange();
            change.values.Add(new com.bridano.v2.host.ClientAttrChange { attrtype = (int)type, value = value });
            Feed(change, 4352);
        }

        /// <summary>Notifications heard from now on (a mediator listening to them), with their bodies.</summary>
        public sealed class Heard : Mediator, IDisposable
        {
            private static int s_count;
            private readonly List<string> m_names;
            public readonly List<KeyValuePair<string, object>> All = new List<KeyValuePair<string, object>>();

            public Heard(params string[] names) : base("TEST_HEARD_" + (s_count++))
            {
                m_names = new List<string>(names);
                ApplicationFacade.getInstance().RegisterMediator(this);
            }

            public override IList<string> ListNotificationInterests() { return m_names; }
            public override void HandleNotification(INotification n) { All.Add(new KeyValuePair<string, object>(n.Name, n.Body)); }

            public object Body(string name)
            {
                foreach (KeyValuePair<string, object> kv in All)
                    if (kv.Key == name)
                        return kv.Value;
                return null;
            }

            public bool Has(string name) { return All.Exists(kv => kv.Key == name); }

            public void Dispose() { ApplicationFacade.getInstance().RemoveMediator(MediatorName); }
        }

        /// <summary>After a test entered a copy: once its fight has begun, back to the city with the notification the copy's
        /// result window sends on closing (its return flow), until the city's main windows are up again.</summary>
        public static void LeaveCopy(string endNotification, int copyId)
        {
            RunUntil(() => ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING, 60);
            ApplicationFacade.getInstance().SendNotification(endNotification, copyId);
            RunUntil(() => System.Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown), 60);
            Frames(10);
        }

        /// <summary>Closes the guide prompt if one shows (a tap on its mask, as a user does to go on).</summary>
        public static void DismissPrompt()
        {
            if (Find("PromptPF(Clone)/clickable/clickableMask") != null)
                Click("PromptPF(Clone)/clickable/clickableMask");
            Frames(5);
        }
    }
}
