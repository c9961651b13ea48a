/*
 * Starts the game once for the xUnit collection named game: the program runs on the repository's
 * Assets and a fresh temporary persistent folder for five engine frames, and disposal deletes that
 * folder.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyviDor.Tests
{
    /// <summary>The program's start, run once as the Player runs it: GameIndex on the engine stand-in.</summary>
    public sealed class GameStart : IDisposable
    {
        public readonly string Assets;
        public readonly string Persistent;

        public GameStart()
        {
            // The binaries' folder is searched first, then the working directory; if both give
            // null, Path.Combine throws.
            string root = global::Player.Program.FindRoot(AppContext.BaseDirectory) ?? global::Player.Program.FindRoot(Directory.GetCurrentDirectory());
            Assets = Path.Combine(root, "Assets");
            Persistent = Path.Combine(Path.GetTempPath(), "cyvidor-tests-" + Guid.NewGuid().ToString("N"));
            Run();
        }

        public void Run()
        {
            global::Player.Program.Start(Assets, Persistent);
            EngineHost.RunFrames(5);
        }

        public void Dispose()
        {
            Directory.Delete(Persistent, true);
        }
    }

    [CollectionDefinition("game")]
    public sealed class GameCollection : ICollectionFixture<GameStart> { }
}
