// The start: does the host's part and no more. It points the engine stand-in at Assets, at a persistent-data folder
// and at the level files, creates the start object with CyviDor.GameIndex and runs the frame loop in real time,
// raising the touches of an input file (InputFile.cs) when one is given.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public const float DefaultSeconds = 5f;

        /// <summary>dotnet run --project Player [seconds] [input-file] [field=value ...]</summary>
        public static int Main(string[] args)
        {
            string[] settings = args.Where(a => a.Contains('=')).ToArray();
            args = args.Where(a => !a.Contains('=')).ToArray();
            float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : DefaultSeconds;
            InputFile input = args.Length > 1 ? InputFile.Read(args[1]) : null;
            string root = FindRoot(AppContext.BaseDirectory) ?? FindRoot(Directory.GetCurrentDirectory());
            if (root == null)
            {
                Console.Error.WriteLine("Assets/Resources not found above " + AppContext.BaseDirectory);
                return 2;
            }
            Start(Path.Combine(root, "Assets"), Path.Combine(root, "PersistentData"), settings);
            // The files the HTTP stand-in serves (the updater's version file and resources), by their URL path.
            GameServer.Server.Files = Path.Combine(root, "ServerFiles");
            int ran = EngineHost.RunRealTime(seconds, input == null ? null : (Action<float>)input.RaiseDue);
            Console.WriteLine(string.Format("Player: {0} frames, level '{1}', {2} exception(s)", ran, Application.loadedLevelName, EngineHost.Exceptions.Count));
            // The windows on screen at the end: the active copies in the UI camera's areas.
            GameObject ui = GameObject.Find("UIRoot/Camera");
            if (ui != null)
                Console.WriteLine("Player: windows shown: " + string.Join(", ", ui.transform.Cast<Transform>().SelectMany(area => area.Cast<Transform>())
                    .Where(w => w.gameObject.activeInHierarchy && w.name.EndsWith("(Clone)")).Select(w => w.name.Replace("(Clone)", ""))));
            // The engine's process ends with its frames, and the threads the game started (a download retrying) with it.
            Environment.Exit(EngineHost.Exceptions.Count == 0 ? 0 : 1);
            return 0;
        }

        /// <summary>The inspector values the first level gives GameIndex other than its fields' defaults: the client's
        /// version, that of the version file it ships with (Config/VersionMD5.xml's mainVersion).</summary>
        public static readonly string[] FirstLevelSettings = { "m_version=1.0.0" };

        /// <summary>What Unity does on opening the first scene: the start object with its component, its inspector fields
        /// set as the first level sets them ("m_turnOnUpdater=true"). The levels the game loads are the files of Player/Levels
        /// next to the data folder.</summary>
        public static CyviDor.GameIndex Start(string dataPath, string persistentDataPath, params string[] settings)
        {
            EngineHost.Init(dataPath, persistentDataPath, Path.Combine(Path.GetDirectoryName(Path.GetFullPath(dataPath)), "Player", "Levels"));
            // The game server stand-in on this machine; the client's own server address points at it until the server list names one.
            GameServer.Server.Start();
            CyviDor.GameCommonInfo.SERVER_IP = GameServer.Server.Host;
            CyviDor.GameCommonInfo.SERVER_PORT = GameServer.Server.TcpPort;
            CyviDor.GameIndex index = new GameObject("GameIndex").AddComponent<CyviDor.GameIndex>();
            foreach (string[] setting in FirstLevelSettings.Concat(settings).Select(s => s.Split('=', 2)))
            {
                FieldInfo field = typeof(CyviDor.GameIndex).GetField(setting[0]) ?? throw new ArgumentException("GameIndex has no field " + setting[0]);
                field.SetValue(index, Convert.ChangeType(setting[1], field.FieldType, CultureInfo.InvariantCulture));
            }
            return index;
        }

        public static string FindRoot(string dir)
        {
            for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
            {
                if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources")))
                    return d.FullName;
            }
            return null;
        }
    }
}
