/*
 * Drives the engine host against the test data folder. Before each test, EngineHost.Init points
 * the host at that data and at a fresh temp persistent folder, and engine error logs are gathered
 * so the prefab test can assert on them. Frames advance only when a test asks for them, through
 * RunFrames or through RunRealTime with a per-frame callback. Level loads and destruction
 * therefore take effect only after such a run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The host's part of the engine stand-in: prefab files, level files, the start's input file. Runs on its own data (tests/CyviDor.Tests/Data).</summary>
    [Collection("engine")]
    public sealed class EngineHostTests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test, so each test gets its own folder, and Dispose
        /// deletes that folder with its contents.
        /// </summary>
        private readonly string m_Persistent = Path.Combine(Path.GetTempPath(), "cyvidor-engine-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> m_Errors = new List<string>();

        public EngineHostTests()
        {
            string data = Path.Combine(global::Player.Program.FindRoot(AppContext.BaseDirectory), "tests", "CyviDor.Tests", "Data");
            EngineHost.Init(data, m_Persistent, Path.Combine(data, "Levels"));
            Application.logMessageReceived += OnLog;
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Error)
                m_Errors.Add(condition);
        }

        public void Dispose()
        {
            // The log event belongs to the static Application class. A handler left subscribed
            // would keep adding later tests' errors to this test's list.
            Application.logMessageReceived -= OnLog;
            Directory.Delete(m_Persistent, true);
        }

        [Fact]
        public void PrefabLoadsAsTemplateWhoseCloneIsLive()
        {
            GameObject template = Resources.Load<GameObject>("test/Timer");
            Assert.Same(template, Resources.Load("test/Timer"));
            TimerMono original = template.GetComponent<TimerMono>();
            Assert.Equal(0.5f, original.deltaTime);
            Assert.Same(template.transform.Find("late").GetComponent<LateTimerMono>(), original.lateMono);
            // The test expects the loaded template to stay inactive and its TimerMono not to be
            // TimerMono.instance; only the clone made below takes that place.
            Assert.False(template.activeInHierarchy);
            Assert.NotSame(original, TimerMono.instance);
            // Field names in the prefab that cannot be set are expected to show up as logged
            // errors, caught by OnLog, while the load itself still succeeds.
            Assert.Contains(m_Errors, e => e.Contains("'mVolObject': not a field Unity serializes"));
            Assert.Contains(m_Errors, e => e.Contains("'m_missing': no such field"));

            GameObject clone = (GameObject)UnityEngine.Object.Instantiate(template);
            TimerMono live = clone.GetComponent<TimerMono>();
            Assert.Same(live, TimerMono.instance);
            Assert.Same(clone.transform.Find("late").GetComponent<LateTimerMono>(), live.lateMono);
            // The level change applies only on the next frame. After it, the clone compares equal
            // to null as destroyed, while the template loaded from resources survives.
            Application.LoadLevel("Blank");
            EngineHost.RunFrames(1);
            Assert.True(template != null && clone == null);
        }

        [Fact]
        public void LevelFileIsInstantiatedOnLoadAndOtherLevelsAreBlank()
        {
            Application.LoadLevel("TestLevel");
            EngineHost.RunFrames(1);
            GameObject timer = GameObject.Find("levelTimer");
            Assert.Same(timer.GetComponent<TimerMono>(), TimerMono.instance);
            EngineHost.RunFrames(1);
            Assert.NotNull(TimerMono.instance.lateMono);
            Assert.Empty(EngineHost.Exceptions);

            Application.LoadLevel("Blank");
            EngineHost.RunFrames(1);
            Assert.Equal("Blank", Application.loadedLevelName);
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<GameObject>());
        }

        [Fact]
        public void InputLinesReachTheObjectAtTheirPathAtTheirTime()
        {
            GameObject button = new GameObject("button");
            button.transform.parent = new GameObject("ui").transform;
            GameObject field = new GameObject("field");
            UIInput input = field.AddComponent<UIInput>();
            System.Diagnostics.Stopwatch clock = new System.Diagnostics.Stopwatch();
            double clickedAt = -1;
            bool submitted = false;
            UIEventListener.Get(button).onClick = go => clickedAt = clock.Elapsed.TotalSeconds;
            UIEventListener.Get(field).onSubmit = go => submitted = input.value == "Hello world";
            string file = Path.Combine(m_Persistent, "input.txt");
            // Each line holds a time, an action, a target path and then any text. The lines are
            // deliberately out of time order, with the type at 0.05 s coming before the click at
            // 0.25 s. The test expects the type line both to fill the input and to submit it.
            File.WriteAllLines(file, new[] { "0.25 click ui/button", "0.05 type field Hello world" });

            global::Player.InputFile lines = global::Player.InputFile.Read(file);
            clock.Start();
            EngineHost.RunRealTime(0.5f, lines.RaiseDue);
            Assert.True(submitted);
            // The stopwatch starts just before the run, so a click raised at its 0.25 s time
            // should land between 0.25 and the 0.5 s run length.
            Assert.InRange(clickedAt, 0.25, 0.5);
        }
    }
}
