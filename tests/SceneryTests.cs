/*
 * Checks how the environment card picks, shows and hides scenery prefabs. Shows asserts that a
 * scenery instance exists under the environment card, and LoseEnvironment loses that card and
 * advances simulated time. The tests cover cycling through sceneries on successive sightings and
 * the delay before a lost card's scenery hides. They also cover preference for a tracked animal
 * card's own scenery, unloading of unused sceneries after many card sightings, and moving a loaded
 * scenery to another environment target.
 */
using UnityEngine;
using Vuforia;
using Xunit;

public class SceneryTests : EngineTest {
    static GameObject Shows(string scenery) {
        var s = GameObject.Find(scenery + "(Clone)");
        Assert.NotNull(s);
        Assert.Equal("environment", s.transform.parent.name);
        return s;
    }

    static void LoseEnvironment(float wait) { MainPlayScene.Lose("environment"); Host.RunSeconds(wait); }

    [Fact]
    public void TheEnvironmentCardShowsSceneriesInTurnAndHidesThemLateWhenLost() {
        MainPlayScene.Load();
        MainPlayScene.See("environment");
        var shown = Shows("SpringFestival");
        // A 0.6 s loss followed by a new sighting shows the same SpringFestival instance, so a
        // short loss does not advance the cycle.
        LoseEnvironment(0.6f);
        MainPlayScene.See("environment");
        Host.RunSeconds(1f);
        Assert.Same(shown, Shows("SpringFestival"));
        foreach (var next in new[] { "Forest", "Sea", "SpringFestival" }) {
            // After each 1.1 s loss the scenery is still active, and by 1.3 s it is inactive. The
            // next sighting then shows the following scenery in the order Forest, Sea,
            // SpringFestival.
            LoseEnvironment(1.1f);
            Assert.True(shown.activeSelf);
            Host.RunSeconds(0.2f);
            Assert.False(shown.activeSelf);
            MainPlayScene.See("environment");
            shown = Shows(next);
        }
    }

    [Fact]
    public void ATrackedCardsOwnSceneryIsPreferred() {
        MainPlayScene.Load();
        MainPlayScene.See("zebra");
        MainPlayScene.See("environment");
        var forest = Shows("Forest");
        Assert.Null(GameObject.Find("SpringFestival(Clone)"));
        LoseEnvironment(1.3f);
        MainPlayScene.Lose("zebra");
        MainPlayScene.See("environment");
        var spring = Shows("SpringFestival");
        MainPlayScene.See("zebra");
        Assert.Same(forest, Shows("Forest"));
        Assert.False(spring.activeSelf);
    }

    [Fact]
    public void UnusedSceneriesUnloadAfterMoreThanTwentyCards() {
        MainPlayScene.Load();
        MainPlayScene.See("environment");
        var spring = Shows("SpringFestival");
        LoseEnvironment(1.3f);
        MainPlayScene.See("environment");
        var forest = Shows("Forest");
        for (int i = 1; i <= 21; i++) {
            MainPlayScene.See("elephant");
            MainPlayScene.Lose("elephant");
            // Unity's overloaded equality makes spring compare equal to null once it is destroyed.
            // It survives twenty elephant sightings and is gone after the twenty-first, while the
            // forest in use stays.
            Assert.Equal(i <= 20, spring != null);
        }
        Assert.Same(forest, Shows("Forest"));
    }

    [Fact]
    public void AnAlreadyLoadedSceneryMovesToTheCardThatShowsItAgain() {
        MainPlayScene.Load();
        // A second environment target is built by hand and parented under the
        // EnvironmentController, like the scene's own environment card.
        var other = new GameObject("environment2", typeof(TrackableBehaviour), typeof(EnvironmentTarget)).transform;
        other.SetParent(Find<EnvironmentController>().transform, false);
        MainPlayScene.See("environment");
        var spring = Shows("SpringFestival");
        LoseEnvironment(1.3f);
        for (int i = 0; i < 2; i++) {
            MainPlayScene.See("environment2");
            MainPlayScene.Lose("environment2");
            Host.RunSeconds(1.3f);
        }
        MainPlayScene.See("environment2");
        Assert.True(spring.activeSelf);
        // After the second target has been seen and lost twice, seeing it again reactivates the
        // existing SpringFestival instance and reparents it to that target.
        Assert.Same(other, spring.transform.parent);
    }
}
