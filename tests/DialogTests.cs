/*
 * Exercises ExitConfirmation and the play and about menus. Show registers a GameExit prefab and
 * opens it from the Game level. The dialog is parented under the canvas, or under one it makes
 * itself. Its plate grows from zero to 2.4 over about 0.3 s, and only then is time paused. Confirm
 * and Cancel each play the click. Confirm loads the named level once the sound has had time to
 * play, while Cancel removes the dialog and restores time. The last test walks the shop, help and
 * about buttons and checks the order of loaded levels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DialogTests : EngineTest {
    static AudioClip Click() { return Program.Silence("click", 0.3f); }

    /// <summary>
    /// Passing canvas false leaves the scene with no Canvas, so the dialog has to create one.
    /// </summary>
    static ExitConfirmation Show(bool canvas) {
        Host.AddPrefab("GameExit", () => {
            var exit = Program.Ui("GameExit", null).AddComponent<ExitConfirmation>();
            exit.plate = Program.Ui("plate", exit.transform).transform;
            exit.btnSound = Click();
            return exit.gameObject;
        });
        // Loading Game first means a later switch to MainMenu can be told apart.
        Host.LoadLevel("Game");
        if (canvas) Program.CreateCanvas();
        ExitConfirmation.Show("MainMenu");
        var shown = Find<ExitConfirmation>();
        Assert.Same(Find<Canvas>().transform, shown.transform.parent);
        Assert.Equal(Vector3.zero, shown.plate.localScale);
        // One frame in, the plate has begun to grow while timeScale is still 1; the pause to 0
        // comes only after the 0.3 s grow is done.
        Host.Frame();
        Assert.True(shown.plate.localScale.x > 0);
        Assert.Equal(1f, Time.timeScale);
        Host.RunSeconds(0.3f);
        Assert.Equal(Vector3.one * 2.4f, shown.plate.localScale);
        Assert.Equal(0f, Time.timeScale);
        return shown;
    }

    [Fact]
    public void ConfirmLoadsTheLevelAfterTheSound() {
        Show(true).Confirm();
        Assert.Equal("click", Host.Sounds.Last().name);
        // At 0.2 s after Confirm the level is still Game, and by 0.4 s it is MainMenu, so the load
        // waits out the 0.3 s click.
        Host.RunSeconds(0.2f);
        Assert.Equal("Game", Host.LoadedLevel);
        Host.RunSeconds(0.2f);
        Assert.Equal("MainMenu", Host.LoadedLevel);
    }

    [Fact]
    public void CancelClosesWithTimeRunningAndACanvasIsMadeIfNone() {
        Show(false).Cancel();
        // A canvas created by the dialog uses a 1080 by 1920 reference resolution.
        Assert.Equal(new Vector2(1080, 1920), Find<UnityEngine.UI.CanvasScaler>().referenceResolution);
        Host.RunSeconds(0.4f);
        Assert.Null(Find<ExitConfirmation>());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("click", Host.Sounds.Last().name);
    }

    [Fact]
    public void AboutAndPlayMenuButtons() {
        Host.AddPrefab("Prefabs/DialogHelp", () => Program.Ui("DialogHelp", null, typeof(DialogHelp)));
        // SceneBuilder fills each level as it loads; any level not matched here loads empty.
        Host.SceneBuilder = n => {
            if (n == "Loading") MenuTests.BuildLoading();
            if (n == "MainPlay") {
                var menu = new GameObject("PlayMenu", typeof(AudioSource)).AddComponent<MainPlayUIControl>();
                menu.source = menu.GetComponent<AudioSource>();
                menu.buttonSound = Click();
                menu.gengduo = Program.Ui("gengduo", Program.CreateCanvas());
                // gengduo starts inactive, and the check after one frame shows the play menu turns
                // it on by itself.
                menu.gengduo.SetActive(false);
            }
            if (n == "About") {
                var about = new GameObject("About", typeof(AudioSource)).AddComponent<AboutControl>();
                about.source = about.GetComponent<AudioSource>();
                about.buttonSound = Click();
            }
        };
        Host.LoadLevel("MainPlay");
        Host.Frame();
        var play = Find<MainPlayUIControl>();
        Assert.True(play.gengduo.activeSelf);
        // OpenShop plays one sound and opens the shop page only after a delay: nothing is opened
        // at 0.2 s, and one URL is opened by 0.4 s.
        play.DoSomething("OpenShop");
        Assert.Single(Host.Sounds);
        Host.RunSeconds(0.2f);
        Assert.Empty(Host.OpenedUrls);
        Host.RunSeconds(0.2f);
        Assert.Equal("http://shop.example/store/", Host.OpenedUrls.Single());
        play.OpenDialogHelp();
        var help = Find<DialogHelp>();
        Assert.Equal("Canvas", help.transform.parent.name);
        help.Close();
        Host.Frame();
        Assert.Null(Find<DialogHelp>());
        // LoadMainPlay passes through the Loading scene and is back in MainPlay within three
        // frames.
        play.LoadMainPlay();
        Host.Frames(3);
        Find<MainPlayUIControl>().OpenAbout();
        Host.Frame();
        Find<AboutControl>().GoToMainMenu();
        Assert.Equal(2, Host.Sounds.Count);
        Host.Frame();
        // The log holds every level load in order: the first MainPlay, then the Loading round
        // trip, About, and finally MainMenu one frame after GoToMainMenu.
        Assert.Equal(new[] { "MainPlay", "Loading", "MainPlay", "About", "MainMenu" }, MenuTests.Loaded());
    }
}
