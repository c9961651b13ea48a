using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The updater turned on at the program's start, against files the server stand-in serves from a folder.</summary>
    [Collection("game")]
    public class UpdateTests : IDisposable
    {
        private const string Complete = "STARTUP_UPDATE_COMPLETE";
        private const string Retry = "更新遇到問題，正在嘗試重新連接";
        private const string PromptOk = "UIRoot/Camera/staticLayer/Prompt/PromptPF(Clone)/confirm/container/ok";
        private readonly string m_assets;
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "cyvidor-update-" + Guid.NewGuid().ToString("N"));
        private readonly string m_served;
        private readonly string m_persistent;

        public UpdateTests(GameStart game)
        {
            m_assets = game.Assets;
            m_served = Path.Combine(m_dir, "served");
            m_persistent = Path.Combine(m_dir, "persistent");
            GameServer.Server.Files = m_served;
        }

        public void Dispose()
        {
            GameServer.Server.Files = null;
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// The game, the engine stand-in and the start loaded again, with their statics as a new process has them: the
        /// startup update runs once a process (after the opening CG), and this process's start has had it. The server
        /// stand-in stays this process's one. Call runs a method of this class in there.
        /// </summary>
        private sealed class NewProcess : AssemblyLoadContext
        {
            private readonly Type m_tests;

            public NewProcess()
            {
                m_tests = LoadFromAssemblyName(new AssemblyName("CyviDor.Tests")).GetType(typeof(UpdateTests).FullName);
            }

            protected override Assembly Load(AssemblyName name)
            {
                bool again = name.Name == "CyviDor" || name.Name == "UnityEngine" || name.Name == "Player" || name.Name == "CyviDor.Tests";
                return again ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
            }

            public string Call(string method, params object[] args)
            {
                try
                {
                    return (string)m_tests.GetMethod(method).Invoke(null, args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
            }
        }

        private class Listener : Mediator
        {
            public bool Complete;
            public Listener() : base("TEST_UPDATE_LISTENER") { }
            public override IList<string> ListNotificationInterests() { return new List<string> { ApplicationNotificationCenter.STARTUP_UPDATE_COMPLETE }; }
            public override void HandleNotification(INotification notification) { Complete = true; }
        }

        /// <summary>The console, that writes a file to be served once the server stand-in has logged that it does not serve the
        /// URL with this path (before its answer goes out).</summary>
        private sealed class ServedAfterRefusal : StringWriter
        {
            private readonly string m_path, m_file, m_text;

            public ServedAfterRefusal(string path, string file, string text)
            {
                m_path = path;
                m_file = file;
                m_text = text;
            }

            public override void WriteLine(string value)
            {
                if (value.Contains(m_path) && value.EndsWith("not served"))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(m_file));
                    File.WriteAllText(m_file, m_text);
                }
                base.WriteLine(value);
            }
        }

        private static Listener s_listener;
        private static global::Player.InputFile s_click;

        /// <summary>In a new process: the program's start with the updater on, as the first level sets it.</summary>
        public static string Start(string assets, string persistent)
        {
            global::Player.Program.Start(assets, persistent, "m_turnOnUpdater=true", "m_version=1.0.0");
            s_listener = new Listener();
            ApplicationFacade.getInstance().RegisterMediator(s_listener);
            File.WriteAllText(Path.Combine(persistent, "click.txt"), "0 click " + PromptOk);
            s_click = global::Player.InputFile.Read(Path.Combine(persistent, "click.txt"));
            return null;
        }

        /// <summary>In a new process: frames until the startup update is complete or the startup view shows the text, at
        /// most 20 s, a click on the download prompt when it has come; the startup update's state (Complete or the text shown).</summary>
        public static string RunUntil(string text)
        {
            Stopwatch watch = Stopwatch.StartNew();
            int shown = 0;
            while (State() != Complete && State() != text && watch.Elapsed.TotalSeconds < 20)
            {
                shown = GameObject.Find(PromptOk) != null ? shown + 1 : 0;
                if (shown >= 10)
                {
                    s_click.RaiseDue((float)watch.Elapsed.TotalSeconds);
                }
                EngineHost.Step();
                Thread.Sleep(5);
            }
            Assert.Empty(EngineHost.Exceptions);
            return State();
        }

        /// <summary>In a new process: at the download prompt, the OK to download on a mobile network (the startup's chain of
        /// downloads) instead; the file served at <paramref name="to"/> once the chain's first try has failed, then frames until
        /// the chain is over, at most 20 s; whether it is.</summary>
        public static string DownloadOnTheMobileNetwork(string to, string text)
        {
            Play.RunUntil(() => GameObject.Find(PromptOk) != null);
            UIButtonWrapper ok = new GameObject("ok").AddComponent<UIButtonWrapper>();
            ok.buttonKey = "downloadOk";
            updater.GetInstance().onUIButtonWrapperClick(ok);
            string file;
            int percent, index, count, zipIndex, zipCount;
            Stopwatch watch = Stopwatch.StartNew();
            while (updater.GetInstance().getDownloadGameinfo(out file, out percent, out index, out count, out zipIndex, out zipCount) != 0 && watch.Elapsed.TotalSeconds < 20)
            {
                Thread.Sleep(5);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.WriteAllText(to, text);
            Play.RunUntil(() => updater.GetInstance().IsDownloadOver());
            Assert.Empty(EngineHost.Exceptions);
            return updater.GetInstance().IsDownloadOver() ? "over" : "waiting";
        }

        /// <summary>In a new process: the program's start with the image list served only after a first try of it was refused,
        /// an image asked for after the start's first frame; frames until the image has come, at most 20 s; its name, or null.</summary>
        public static string LoadAnImage(string assets, string persistent, string list, string listText, string image)
        {
            TextWriter console = Console.Out;
            Console.SetOut(new ServedAfterRefusal("/image/ImageMD5.xml", list, listText));
            try
            {
                Start(assets, persistent);
                EngineHost.Step();
                Texture loaded = null;
                updater.GetInstance().LoadDynamicTexture(image, t => loaded = t);
                Play.RunUntil(() => loaded != null);
                Assert.Empty(EngineHost.Exceptions);
                return loaded == null ? null : loaded.name;
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        private static string State()
        {
            GameObject label = GameObject.Find("UIRoot/Camera/staticLayer/StartupUpdatePF(Clone)/updateLabel");
            return s_listener.Complete ? Complete : label == null ? null : label.GetComponent<UILabel>().text;
        }

        /// <summary>In a new process: logged in with the updater on (the pack left for later), the world map's route to the
        /// academy, whose scene is in the pack, then the pack window's update button; the academy entered after it.</summary>
        public static string EnterTheAcademy(string packSize)
        {
            const string Map = "UIRoot/Camera/topRight/StSmallMapPF(Clone)/btnMap";
            const string Academy = "UIRoot/Camera/center/StMapPF(Clone)/uiNpcContainer/3";
            const string Pack = "UIRoot/Camera/staticLayer/ResourceUpdatePF(Clone)/";
            LoggedInGame game = new LoggedInGame("m_turnOnUpdater=true", "m_version=1.0.0");
            string bundle = Path.Combine(game.Persistent, "Assets", "scene200001.kassetbundle");
            LoggedInGame.Input("click " + Map);
            LoggedInGame.Until("the world map", () => LoggedInGame.IsWindowShown("NEW_MAP_MEDIATOR"));
            LoggedInGame.Input("click " + Academy);
            LoggedInGame.Until("the pack's window", () => LoggedInGame.Shown(Pack + "btnUpdate"));
            Assert.Equal("This area needs the resource pack (" + packSize + ")", AreaSteps.Text(Pack + "updateLabel"));
            Assert.Equal(AreaSteps.City, AreaSteps.Scene);
            Assert.False(File.Exists(bundle));

            AreaSteps.RaiseNow("click " + Pack + "btnUpdate");
            Assert.Equal("Downloading the resource pack", AreaSteps.Text(Pack + "updateLabel"));
            LoggedInGame.Until("the pack's window closed", () => !LoggedInGame.Shown(Pack + "updateLabel"));
            Assert.Equal("academy", File.ReadAllText(bundle));
            Assert.Contains("filepath=\"/Assets/resourcePack.kpz\"", File.ReadAllText(Path.Combine(game.Persistent, "Assets", "VersionMD5.xml")));

            // The server had told the client into the academy (the role is there for the routes): asked again, it enters,
            // with the campus the server told on entering the city.
            ApplicationFacade.getInstance().SendNotification("REQ_SERVER_ENTER_SCENE_DO", 200001);
            AreaSteps.UntilIn(200001);
            game.Dispose();
            return null;
        }

        /// <summary>In a new process: the academy's preload level started while its bundle file is missing, then once it
        /// is there; the level loaded after each.</summary>
        public static string PreloadTheAcademy(string bundle)
        {
            ApplicationControllerCenter.getInstance().loadApplicationController().startPreloadLevel(200001);
            EngineHost.RunFrames(3);
            Assert.NotEqual("Scene200001_preload", Application.loadedLevelName);
            File.WriteAllText(bundle, "academy");
            EngineHost.RunFrames(3);
            Assert.Equal("Scene200001_preload", Application.loadedLevelName);
            return null;
        }

        /// <summary>In a new process: a task's download of a file the server does not serve; no success told, no file.</summary>
        public static string DownloadAnUnservedTask()
        {
            string file;
            int percent, index, count, zipIndex, zipCount;
            using (Play.Heard heard = new Play.Heard(ApplicationNotificationCenter.DOWNLOAD_ASSET_SUCCESS))
            {
                updater.GetInstance().StartDownLoadTask("Assets/task.txt");
                Play.RunUntil(() => updater.GetInstance().getDownloadGameinfo(out file, out percent, out index, out count, out zipIndex, out zipCount) == 0, 10);
                Play.Frames(2);
                Assert.False(heard.Has(ApplicationNotificationCenter.DOWNLOAD_ASSET_SUCCESS));
            }
            Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "Assets", "task.txt")));
            return null;
        }

        /// <summary>In a new process: two loaders of the academy scene's name, which maps to its bundle, the second asked
        /// while the first's bundle loads; both complete.</summary>
        public static string LoadTheAcademyTwice()
        {
            LoadAssetItem first = new LoadAssetItem("first");
            LoadAssetItem second = new LoadAssetItem("second");
            first.setAsset(LoadApplicationController.LoadAssetType.GameObject, "Scene200001");
            second.setAsset(LoadApplicationController.LoadAssetType.GameObject, "Scene200001");
            first.load();
            second.load();
            EngineHost.RunFrames(3);
            first.updateState(0f);
            second.updateState(0f);
            Assert.True(first.isComplete);
            Assert.True(second.isComplete);
            return null;
        }

        private static string Md5(byte[] content)
        {
            return Convert.ToHexString(MD5.HashData(content)).ToLowerInvariant();
        }

        /// <summary>A version file as updater.saveLocalVersion writes it, each file at the given version.</summary>
        private static void WriteVersion(string file, string version, params KeyValuePair<string, byte[]>[] files)
        {
            StringBuilder xml = new StringBuilder("<config><versions mainVersion=\"1.0.0\"><version mainVersion=\"1.0.0\" update=\"1\" url=\"\"/></versions>");
            xml.AppendFormat("<downloads version=\"{0}\" zip=\"1\">", version);
            foreach (KeyValuePair<string, byte[]> f in files)
            {
                xml.AppendFormat("<download filepath=\"{0}\" md5sum=\"{1}\" force_down=\"0\" version=\"{2}\" size=\"{3}\"/>", f.Key, Md5(f.Value), version, f.Value.Length);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, xml.Append("</downloads></config>").ToString());
        }

        private static byte[] Zip(string entry, string text)
        {
            MemoryStream bytes = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(bytes, ZipArchiveMode.Create))
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry(entry).Open()))
            {
                writer.Write(text);
            }
            return bytes.ToArray();
        }

        private void Serve(string path, byte[] content)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(m_served, "res" + path)));
            File.WriteAllBytes(Path.Combine(m_served, "res" + path), content);
        }

        private string Persistent(string path)
        {
            return Path.Combine(m_persistent, "Assets", path);
        }

        [Fact]
        public void The_startup_update_downloads_the_changed_file_unpacks_the_zip_and_a_second_start_downloads_nothing()
        {
            byte[] changed = Encoding.UTF8.GetBytes("changed resource");
            byte[] zip = Zip("config/unpacked.xml", "<unpacked/>");
            Serve("/Assets/changed.txt", changed);
            Serve("/Assets/xmlconfig.zip", zip);
            WriteVersion(Path.Combine(m_served, "version", "VersionMD5.xml"), "1.0.1",
                new KeyValuePair<string, byte[]>("/Assets/changed.txt", changed), new KeyValuePair<string, byte[]>("/Assets/xmlconfig.zip", zip));

            NewProcess first = new NewProcess();
            first.Call("Start", m_assets, m_persistent);
            Assert.Equal(Complete, first.Call("RunUntil", Complete));

            Assert.Equal("changed resource", File.ReadAllText(Persistent("changed.txt")));
            Assert.Equal("<unpacked/>", File.ReadAllText(Persistent("config/unpacked.xml")));
            Assert.False(File.Exists(Persistent("xmlconfig.zip")));
            string local = File.ReadAllText(Persistent("VersionMD5.xml"));
            Assert.Contains("filepath=\"/Assets/changed.txt\" md5sum=\"" + Md5(changed) + "\" force_down=\"0\" version=\"1.0.1\"", local);
            Assert.Contains("filepath=\"/Assets/xmlconfig.zip\" md5sum=\"" + Md5(zip) + "\" force_down=\"0\" version=\"1.0.1\"", local);

            // Nothing is served any more: a second start that wanted a file would wait at its prompt.
            Directory.Delete(Path.Combine(m_served, "res"), true);
            NewProcess second = new NewProcess();
            second.Call("Start", m_assets, m_persistent);
            Assert.Equal(Complete, second.Call("RunUntil", Complete));
            Assert.Equal("changed resource", File.ReadAllText(Persistent("changed.txt")));
        }

        [Fact]
        public void The_mobile_network_download_chain_tries_a_failed_file_again_and_is_over_once_it_comes()
        {
            byte[] changed = Encoding.UTF8.GetBytes("changed resource");
            WriteVersion(Path.Combine(m_served, "version", "VersionMD5.xml"), "1.0.1", new KeyValuePair<string, byte[]>("/Assets/changed.txt", changed));

            NewProcess start = new NewProcess();
            start.Call("Start", m_assets, m_persistent);
            Assert.Equal("over", start.Call("DownloadOnTheMobileNetwork", Path.Combine(m_served, "res", "Assets", "changed.txt"), "changed resource"));
            Assert.Equal("changed resource", File.ReadAllText(Persistent("changed.txt")));
        }

        [Fact]
        public void A_task_download_the_server_does_not_serve_writes_no_file_and_tells_no_success()
        {
            AfterTheStartupUpdate("DownloadAnUnservedTask");
        }

        [Fact]
        public void An_image_asked_for_while_the_image_list_failed_once_comes_when_the_list_is_tried_again()
        {
            Serve("/image/test.png", Encoding.UTF8.GetBytes("image"));
            string list = Path.Combine(m_served, "image", "ImageMD5.xml");

            string name = new NewProcess().Call("LoadAnImage", m_assets, m_persistent, list, "<images><image path=\"image/test.png\" type=\"0\" md5sum=\"0\"/></images>", "image/test.png");
            Assert.Equal("test", name);
        }

        [Fact]
        public void Entering_a_scene_in_the_resource_pack_downloads_the_pack_into_persistent_data_then_enters()
        {
            byte[] pack = Zip("scene200001.kassetbundle", "academy");
            Serve("/Assets/resourcePack.kpz", pack);
            WriteVersion(Path.Combine(m_served, "version", "VersionMD5.xml"), "1.0.1", new KeyValuePair<string, byte[]>("/Assets/resourcePack.kpz", pack));

            new NewProcess().Call("EnterTheAcademy", pack.Length + "B");
        }

        /// <summary>A new process's startup update with nothing to download, then a method of this class run in there.</summary>
        private void AfterTheStartupUpdate(string method, params object[] args)
        {
            WriteVersion(Path.Combine(m_served, "version", "VersionMD5.xml"), "1.0.0");
            NewProcess start = new NewProcess();
            start.Call("Start", m_assets, m_persistent);
            Assert.Equal(Complete, start.Call("RunUntil", Complete));
            start.Call(method, args);
        }

        [Fact]
        public void A_preload_level_whose_bundle_failed_to_load_is_loaded_once_the_bundle_loads()
        {
            AfterTheStartupUpdate("PreloadTheAcademy", Persistent("scene200001.kassetbundle"));
        }

        [Fact]
        public void A_second_loader_of_a_name_whose_bundle_is_loading_gets_the_bundle_too()
        {
            Directory.CreateDirectory(Persistent(""));
            File.WriteAllText(Persistent("scene200001.kassetbundle"), "academy");
            AfterTheStartupUpdate("LoadTheAcademyTwice");
        }

        [Fact]
        public void A_resource_pack_whose_MD5_does_not_match_is_fetched_again_under_the_retry_text_until_it_matches()
        {
            byte[] good = Zip("pack.txt", "good");
            Serve("/Assets/resourcePack.kpz", Zip("pack.txt", "bad"));
            WriteVersion(Path.Combine(m_served, "version", "VersionMD5.xml"), "1.0.1", new KeyValuePair<string, byte[]>("/Assets/resourcePack.kpz", good));
            // The pack was downloaded before (at 1.0.0), so its new version is fetched at the start.
            WriteVersion(Persistent("VersionMD5.xml"), "1.0.0", new KeyValuePair<string, byte[]>("/Assets/resourcePack.kpz", good));

            NewProcess start = new NewProcess();
            start.Call("Start", m_assets, m_persistent);
            Assert.Equal(Retry, start.Call("RunUntil", Retry));
            Assert.False(File.Exists(Persistent("pack.txt")));

            Serve("/Assets/resourcePack.kpz", good);
            Assert.Equal(Complete, start.Call("RunUntil", Complete));
            Assert.Equal("good", File.ReadAllText(Persistent("pack.txt")));
            Assert.Contains("version=\"1.0.1\"", File.ReadAllText(Persistent("VersionMD5.xml")));
        }
    }
}
