/*
 * Tests the main menu and the Loading scene. BuildLoading builds the Loading scene, Scenes maps
 * level names to builders, and Loaded lists loaded levels in order from the log. The menu starts
 * unactivated, playing music and with a time lock. Each button plays its sound and loads its
 * target after a delay, going through Loading for the games. A second press while loading is
 * ignored. Two escapes within two seconds quit. The Loading scene shows the chosen text, turns its
 * spinner, and loads the scene it was given.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest {
    /// <summary>
    /// Blank 4x4 textures for fields where only identity matters.
    /// </summary>
    static Texture Tex() { return new Texture2D(4, 4, TextureFormat.RGB24, false); }

    internal static Loading BuildLoading() {
        var l = Program.Ui("Loading", Program.CreateCanvas()).AddComponent<Loading>();
        l.bg = Program.Ui("bg", l.transform, typeof(RawImage)).GetComponent<RawImage>();
        l.text = Program.Ui("text", l.transform, typeof(RawImage)).GetComponent<RawImage>();
        l.randomBgs = new[] { Tex() };
        l.loadingCamera = Tex();
        l.loading = Tex();
        l.quan = Program.Ui("quan", l.transform).transform;
        return l;
    }

    /// <summary>
    /// Substring(13) removes the 13-character "Loaded level " prefix, so "Loaded level MainMenu"
    /// yields MainMenu.
    /// </summary>
    internal static string[] Loaded() { return Host.Log.Where(s => s.StartsWith("Loaded level ")).Select(s => s.Substring(13)).ToArray(); }

    /// <summary>
    /// Only these three levels get content; any other level loads empty.
    /// </summary>
    internal static void Scenes(string n) {
        if (n == "MainMenu") Program.BuildMainMenu();
        if (n == "Loading") BuildLoading();
        if (n == "MainPlay") MainPlayScene.Build();
    }

    static MainMenuUI Menu() {
        Host.SceneBuilder = Scenes;
        Host.LoadLevel("MainMenu");
        Host.Frame();
        return Find<MainMenuUI>();
    }

    [Fact]
    public void MainMenuStartsUnactivatedWithMusicAndTimeLock() {
        var menu = Menu();
        Assert.True(menu.activationButton.activeSelf);
        Assert.False(menu.riddlesButton.activeSelf || menu.findCardsButton.activeSelf || menu.runningButton.activeSelf);
        // When unactivated, the scan button alone sits at x -340.
        Assert.Equal(new Vector2(-340, 0), menu.scanCardsButton.GetComponent<RectTransform>().anchoredPosition);
        var music = Find<MusicPlayer>().GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Equal("menu music", music.clip.name);
        Assert.NotNull(Find<ChildTimeLock>());
    }

    [Fact]
    public void EachButtonLoadsItsSceneAfterTheButtonSound() {
        var buttons = new (Action<MainMenuUI> press, string[] loads)[] {
            (m => m.GoToMainPlay(), new[] { "Loading", "MainPlay" }),
            (m => m.GoToRunningBunny(), new[] { "Loading", "RunningBunny" }),
            (m => m.GoToRiddles(), new[] { "Loading", "Riddles" }),
            (m => m.GoToFindCards(), new[] { "Loading", "FindCards" }),
            (m => m.OpenParentsCenter(), new[] { "ParentsCenter" }),
        };
        foreach (var (press, loads) in buttons) {
            // Menu() reloads MainMenu before each press so every button starts from a fresh menu.
            press(Menu());
            Assert.Equal("button", Host.Sounds.Last().name);
            // At 0.25 s the menu is still loaded; by 0.45 s the target has loaded. TakeLast
            // compares only the latest loads, since the log keeps earlier iterations.
            Host.RunSeconds(0.25f);
            Assert.Equal("MainMenu", Host.LoadedLevel);
            Host.RunSeconds(0.2f);
            Assert.Equal(loads, Loaded().TakeLast(loads.Length));
        }
        // About loads one frame after OpenAbout, with no sound delay checked.
        Menu().OpenAbout();
        Host.Frame();
        Assert.Equal("About", Host.LoadedLevel);
    }

    [Fact]
    public void ActivationButtonOpensMainPlayInActivation() {
        Menu().GoToActivation();
        Host.RunSeconds(0.5f);
        Assert.Equal("MainPlay", Host.LoadedLevel);
        Assert.Equal(MainPlayController.State.Activation, MainPlayController.Instance().GetState());
        Assert.NotNull(Find<PritaDex.ActivationController>());
    }

    [Fact]
    public void ASecondPressWhileLoadingIsIgnored() {
        var menu = Menu();
        // The second press comes while the first is pending: only one button sound is played, and
        // only Riddles loads.
        menu.GoToRiddles();
        menu.GoToFindCards();
        Host.RunSeconds(0.5f);
        Assert.Single(Host.Sounds, c => c.name == "button");
        Assert.Equal(new[] { "MainMenu", "Loading", "Riddles" }, Loaded());
    }

    [Fact]
    public void OneEscapeShowsTheHintTwoWithinTwoSecondsQuit() {
        Menu();
        Input.KeyDown(KeyCode.Escape);
        Host.Frame();
        Assert.Equal("Canvas", GameObject.Find("ClickAgainExitGame(Clone)").transform.parent.name);
        // The second escape comes 2.1 s after the first, outside the two-second window, so it only
        // counts as a new first press; the third, 1 s later, quits.
        Host.RunSeconds(2.1f);
        Input.KeyDown(KeyCode.Escape);
        Host.Frame();
        Assert.False(Host.QuitRequested);
        Host.RunSeconds(1f);
        Input.KeyDown(KeyCode.Escape);
        Host.Frame();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void LoadingShowsTheTextTypeTurnsTheSpinnerAndLoadsTheScene() {
        foreach (var type in new[] { Loading.TextType.LoadingCamera, Loading.TextType.Loading }) {
            Host.SceneBuilder = n => { if (n == "Loading") BuildLoading(); };
            Global.LoadScene("Riddles", type);
            Host.Frame();
            var loading = Find<Loading>();
            Host.Frame();
            // The text texture matches the type: loading for Loading, loadingCamera for
            // LoadingCamera. After that frame the spinner's z angle is 350.
            Assert.Same(type == Loading.TextType.Loading ? loading.loading : loading.loadingCamera, loading.text.texture);
            Assert.Equal(350f, loading.quan.localEulerAngles.z, 2);
            Host.Frame();
            // One frame later the Loading object is gone and Riddles is loaded.
            Assert.False(loading);
            Assert.Equal("Riddles", Host.LoadedLevel);
        }
    }
}
