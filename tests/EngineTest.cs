using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new program: the engine stand-in reset, a new data folder, the statics that a
// scene would leave behind cleared. The server stand-in runs for the whole test run, reached through
// http_proxy as the README says.
public abstract class EngineTest {
    static EngineTest() {
        int port = CardServer.Server.Start(0);
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
    }

    protected EngineTest() {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("cards-test").FullName;
        Restart();
        MainPlayController.defaultShowActive = false;
        ChildTimeLock.isPlayingGame = false;
        ChildTimeLock.timeIsUp = false;
    }

    // A restart of the program: everything gone but the data folder.
    protected static void Restart() {
        Host.Reset();
        Program.AddAssets();
    }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    protected static void WaitFor(Func<bool> done, float seconds = 5f) {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!done() && DateTime.Now < end) {
            Host.Frame();
            System.Threading.Thread.Sleep(5);
        }
        Assert.True(done(), "timed out");
    }
}
