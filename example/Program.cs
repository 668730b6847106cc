// The host's part, no more: it sets the data folder, registers the blank placeholder assets that the
// first scene's scripts load, builds the MainMenu scene as the scene would hold it, and runs frames
// of the engine stand-in, whose log goes to the console.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    public static AudioClip Silence(string name, float seconds) {
        // The length is given in samples at 44100 Hz, so 60 seconds is 2,646,000 mono samples, and
        // AudioClip.Create divides by the frequency to get 60 seconds back.
        return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
    }

    public static GameObject Ui(string name, Transform parent, params Type[] components) {
        var go = new GameObject(name, components);
        // The RectTransform is added after construction; with SetParent's false argument the
        // object keeps its local values rather than its world position.
        go.AddComponent<RectTransform>();
        if (parent) go.transform.SetParent(parent, false);
        return go;
    }

    public static Transform CreateCanvas() {
        var canvas = Ui("Canvas", null, typeof(Canvas), typeof(CanvasScaler));
        canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1080, 1920);
        return canvas.transform;
    }

    public static void AddAssets() {
        // Registers a builder under the prefab name ClickAgainExitGame that makes a parentless
        // object with an Image.
        Host.AddPrefab("ClickAgainExitGame", () => Ui("ClickAgainExitGame", null, typeof(Image)));
    }

    public static MainMenuUI BuildMainMenu() {
        var canvas = CreateCanvas();
        var music = new GameObject("MusicPlayer", typeof(AudioSource));
        var player = music.AddComponent<MusicPlayer>();
        // The music player's source and clips are set by field name through Host.SetField, while
        // the bunny and menu below get plain assignments.
        Host.SetField(player, "source", music.GetComponent<AudioSource>());
        Host.SetField(player, "menuMusic", Silence("menu music", 60f));
        Host.SetField(player, "runningBunnyMusic", Silence("running bunny music", 60f));
        var bunny = new GameObject("Bunny", typeof(Animator), typeof(AudioSource), typeof(SphereCollider)).AddComponent<MainMenuBunnyControl>();
        bunny.anim = bunny.GetComponent<Animator>();
        bunny.voice = bunny.GetComponent<AudioSource>();
        bunny.voice.clip = Silence("bunny voice", 1f);
        var menu = new GameObject("MainMenuUI", typeof(AudioSource), typeof(ExitApp)).AddComponent<MainMenuUI>();
        menu.source = menu.GetComponent<AudioSource>();
        menu.buttonSound = Silence("button", 0.3f);
        menu.scanCardsButton = Ui("ScanCardsButton", canvas, typeof(Image), typeof(Button));
        menu.riddlesButton = Ui("RiddlesButton", canvas, typeof(Image), typeof(Button));
        menu.findCardsButton = Ui("FindCardsButton", canvas, typeof(Image), typeof(Button));
        menu.runningButton = Ui("RunningButton", canvas, typeof(Image), typeof(Button));
        menu.activationButton = Ui("ActivationButton", canvas, typeof(Image), typeof(Button));
        return menu;
    }

    public static void Main(string[] args) {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "picture-cards-example");
        Directory.CreateDirectory(Application.persistentDataPath);
        AddAssets();
        // Only the name MainMenu makes the builder create objects; other names build nothing here.
        Host.SceneBuilder = name => {
            if (name == "MainMenu") BuildMainMenu();
        };
        Host.LoadLevel("MainMenu");
        // The menu is looked up again because the scene builder discards BuildMainMenu's return
        // value.
        var menu = UnityEngine.Object.FindObjectOfType<MainMenuUI>();
        float seconds = args.Length > 0 ? float.Parse(args[0]) : 3f;
        // Frames are fixed steps of a thirtieth of a second, so the default 3 seconds runs about
        // 90 frames; the loop stops early once Application.Quit sets QuitRequested.
        for (float t = 0; t < seconds && !Host.QuitRequested; t += 1f / 30f) Host.Frame();
        // These report, after the frames, whether the activation button is active, the menu music
        // is playing and a ChildTimeLock exists.
        Console.WriteLine("activation button shown: " + menu.activationButton.activeSelf);
        Console.WriteLine("menu music playing: " + UnityEngine.Object.FindObjectOfType<MusicPlayer>().GetComponent<AudioSource>().isPlaying);
        Console.WriteLine("time lock running: " + (UnityEngine.Object.FindObjectOfType<ChildTimeLock>() != null));
    }
}
