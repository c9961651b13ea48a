// The start: does the host's part and no more. It points the engine stand-in at Assets and at a
// persistent-data folder, creates the start object with CyviDor.GameIndex and runs the frame loop.
using System;
using System.IO;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public const int DefaultFrames = 300;

        public static int Main(string[] args)
        {
            int frames = args.Length > 0 ? int.Parse(args[0]) : DefaultFrames;
            string root = FindRoot(AppContext.BaseDirectory) ?? FindRoot(Directory.GetCurrentDirectory());
            if (root == null)
            {
                Console.Error.WriteLine("Assets/Resources not found above " + AppContext.BaseDirectory);
                return 2;
            }
            Start(Path.Combine(root, "Assets"), Path.Combine(root, "PersistentData"));
            int ran = EngineHost.RunFrames(frames);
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
