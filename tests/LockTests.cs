/*
 * Checks ChildTimeLock against the Lock scene. Start builds MainMenu, which brings the time lock,
 * and a Lock scene with a one-second sound. Run steps time in one-second ticks and checks the
 * level. Past 900 s of play Lock loads for a five-minute rest and then returns to MainMenu. The
 * locked flag and start time in PlayerPrefs carry a lock through a restart. Time spent in the
 * background is counted, and isPlayingGame holds the lock off until the parents center is left.
 */
using System;
using UnityEngine;
using Xunit;

public class LockTests : EngineTest {
    static void Start() {
        Host.SceneBuilder = n => {
            if (n == "MainMenu") Program.BuildMainMenu();
            if (n == "Lock") new GameObject("LockScene").AddComponent<LockScene>().audioClip = Program.Silence("lock sound", 1f);
        };
        Host.LoadLevel("MainMenu");
        Host.Frame();
    }

    static void Run(float seconds, string level) {
        // Advances the given seconds in 1 s steps, then checks the loaded level.
        Host.RunSeconds(seconds, 1f);
        Assert.Equal(level, Host.LoadedLevel);
    }

    [Fact]
    public void PastThePlayLimitTheLockSceneRestsFiveMinutes() {
        Start();
        // 895 s stays on the menu, and 10 s more (905 in all) is past the limit.
        Run(895, "MainMenu");
        Run(10, "Lock");
        Assert.Contains(Host.Sounds, c => c.name == "lock sound");
        Assert.Equal(1, PlayerPrefs.GetInt(ChildTimeLock.kLockedState));
        // The rest ends between 290 s and 300 s into the lock, and play counting starts over after
        // it.
        Run(290, "Lock");
        Run(10, "MainMenu");
        Assert.Equal(0, PlayerPrefs.GetInt(ChildTimeLock.kLockedState));
        Run(890, "MainMenu");
    }

    [Fact]
    public void ALockIsKeptThroughARestartWithItsElapsedRest() {
        PlayerPrefs.SetInt(ChildTimeLock.kLockedState, 1);
        // A lock that started 200 s ago has about 100 s left, so Lock still shows at 90 s and
        // MainMenu is back by 105 s.
        PlayerPrefs.SetString(ChildTimeLock.kLockStartTime, DateTime.Now.AddSeconds(-200).ToString());
        Restart();
        Start();
        Assert.Equal("Lock", Host.LoadedLevel);
        Run(90, "Lock");
        Run(15, "MainMenu");
    }

    static void Away(double seconds) {
        var timeLock = Find<ChildTimeLock>();
        timeLock.SendMessage("OnApplicationPause", true);
        // Backdating the background entry time makes the resume count that many seconds spent
        // away.
        Host.SetField(timeLock, "_enterBackgroundTime", DateTime.Now.AddSeconds(-seconds));
        timeLock.SendMessage("OnApplicationPause", false);
    }

    [Fact]
    public void TimeInTheBackgroundCounts() {
        Start();
        Run(600, "MainMenu");
        // The expected levels show a 300 s absence clears the play count, since 895 s more stays
        // on the menu. A 240 s absence is added to play and trips the lock. An absence during the
        // lock counts toward the rest.
        Away(300);
        Run(895, "MainMenu");
        Away(240);
        Run(10, "Lock");
        Away(200);
        Run(90, "Lock");
        Run(15, "MainMenu");
    }

    [Fact]
    public void PlayingAGamePutsTheLockOffAndTheButtonsLeadOn() {
        Start();
        ChildTimeLock.isPlayingGame = true;
        // isPlayingGame keeps the menu up past 905 s; ExitParentsCenter then lets the lock through
        // within a second.
        Run(905, "MainMenu");
        SceneParentsCenter.ExitParentsCenter();
        Run(1, "Lock");
        Find<LockScene>().OnBtnParentsCenterCli();
        Run(1, "ParentsCenter");
    }
}
