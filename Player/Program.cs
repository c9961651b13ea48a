// The start: does the host's part and no more. It points the engine stand-in at Assets, at a persistent-data folder
// and at the level files, creates the start object with CyviDor.GameIndex and runs the frame loop in real time,
// raising the touches of an input file (InputFile.cs) when one is given.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public const float DefaultSeconds = 5f;

        /// <summary>dotnet run --project Player [seconds] [input-file]</summary>
        public static int Main(string[] args)
        {
            float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : DefaultSeconds;
            InputFile input = args.Length > 1 ? InputFile.Read(args[1]) : null;
            string root = FindRoot(AppContext.BaseDirectory) ?? FindRoot(Directory.GetCurrentDirectory());
            if (root == null)
            {
                Console.Error.WriteLine("Assets/Resources not found above " + AppContext.BaseDirectory);
                return 2;
            }
            Start(Path.Combine(root, "Assets"), Path.Combine(root, "PersistentData"));
            int ran = EngineHost.RunRealTime(seconds, input == null ? null : (Action<float>)input.RaiseDue);
            Console.WriteLine(string.Format("Player: {0} frames, level '{1}', {2} exception(s)", ran, Application.loadedLevelName, EngineHost.Exceptions.Count));
            return EngineHost.Exceptions.Count == 0 ? 0 : 1;
        }

        /// <summary>What Unity does on opening the first scene: the start object with its component. The levels the game
        /// loads are the files of Player/Levels next to the data folder.</summary>
        public static CyviDor.GameIndex Start(string dataPath, string persistentDataPath)
        {
            EngineHost.Init(dataPath, persistentDataPath, Path.Combine(Path.GetDirectoryName(Path.GetFullPath(dataPath)), "Player", "Levels"));
            // The game server stand-in on this machine; the client's own server address points at it until the server list names one.
            GameServer.Server.Start();
            CyviDor.GameCommonInfo.SERVER_IP = GameServer.Server.Host;
            CyviDor.GameCommonInfo.SERVER_PORT = GameServer.Server.TcpPort;
            return new GameObject("GameIndex").AddComponent<CyviDor.GameIndex>();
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
