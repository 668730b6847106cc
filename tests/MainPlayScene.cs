/*
 * Assembles the MainPlay scene in code. It registers a model prefab per card with silent clips
 * named after the card, plus the halo and activation panel prefabs. It also builds the AR camera,
 * the controller with its off-card, input, autofocus and screenshot components, the play UI with
 * its prefab-backed panels, and the environment with its own target. Each card gets a trackable
 * target whose CardInfo index is looked up by name in the catalogue. Load sets Build as the scene
 * builder and loads the level. See and Lose change a target's tracking status and run a frame.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuforia;

// The MainPlay scene as the scene and its prefabs would hold it, with blank placeholder art: the AR
// camera, the controller object, the play UI, one image target per card, and the environment card's
// target under the environment.
public static class MainPlayScene {
    /// <summary>
    /// Registers a builder under a Resources path and returns what Host.AddPrefab returns, which
    /// callers keep as prefab references.
    /// </summary>
    static GameObject Prefab(string path, Func<GameObject> build) { return Host.AddPrefab(path, build); }

    // A card's model prefab, found in Resources under the card's (and its target's) name.
    public static void AddModel(string card) {
        Prefab(card, () => {
            var root = new GameObject(card);
            var model = new GameObject("model", typeof(Animator), typeof(SphereCollider));
            model.transform.SetParent(root.transform, false);
            // ModelControl sits on the child named model, not on the root, alongside the Animator
            // it drives.
            var mc = model.AddComponent<ModelControl>();
            mc.anim = model.GetComponent<Animator>();
            // Clip names are the card name plus a role, for example giraffe yell, which
            // GestureTests counts in Host.Sounds.
            mc.modelName = Program.Silence(card + " zh", 1f);
            mc.modelNameEn = Program.Silence(card + " en", 1f);
            mc.modelYell = Program.Silence(card + " yell", 1f);
            mc.modelIntroduction = Program.Silence(card + " intro", 2f);
            mc.modelDescription = Program.Silence(card + " description", 2f);
            return root;
        });
    }

    public static void AddAssets(params string[] cards) {
        foreach (var card in cards) AddModel(card);
        // halo and the activation panel are registered whichever cards are passed.
        Prefab("halo", () => new GameObject("halo"));
        Prefab("Prefabs/ActivationPanel", () => {
            var panel = Program.Ui("ActivationPanel", null).AddComponent<PritaDex.ActivationController>();
            panel.codeInput = Program.Ui("Code", panel.transform, typeof(InputField)).GetComponent<InputField>();
            panel.messageText = Program.Ui("Message", panel.transform, typeof(Text)).GetComponent<Text>();
            return panel.gameObject;
        });
    }

    public static readonly string[] Cards = { "giraffe", "zebra", "elephant", "tiger", "shark" };

    public static MainPlayController Build() {
        AddAssets(Cards);
        var canvas = Program.CreateCanvas();
        // The EventSystem makes EventSystem.current available, which GestureTests uses to select
        // UI.
        new GameObject("EventSystem", typeof(EventSystem));
        var camera = new GameObject("ARCamera", typeof(VuforiaBehaviour), typeof(Camera)).GetComponent<Camera>();

        var controller = new GameObject("MainPlay", typeof(AudioSource)).AddComponent<MainPlayController>();
        var off = controller.gameObject.AddComponent<OffCardModelController>();
        off.vCamera = camera;
        controller.gameObject.AddComponent<MainPlayInputHandler>();
        controller.gameObject.AddComponent<CameraAutofocus>();
        controller.screenshot = controller.gameObject.AddComponent<Fancy.Screenshot>();
        // The screenshot's shutter sound uses the controller's own AudioSource.
        controller.screenshot.takePhotoSoundSource = controller.GetComponent<AudioSource>();

        var ui = new GameObject("MainPlayUI").AddComponent<MainPlayUI>();
        controller.mainPlayUI = ui;
        ui.mainPanel = Program.Ui("MainPanel", canvas);
        var play = ui.mainPanel.AddComponent<PlayPanelUI>();
        play.englishButton = Program.Ui("English", ui.mainPanel.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        play.chineseButton = Program.Ui("Chinese", ui.mainPanel.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        play.playButton = Program.Ui("Play", ui.mainPanel.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        play.chineseText = Program.Ui("ChineseText", ui.mainPanel.transform, typeof(Text)).GetComponent<Text>();
        play.englishText = Program.Ui("EnglishText", ui.mainPanel.transform, typeof(Text)).GetComponent<Text>();
        // Both icons are tiny blank sprites; only which one is assigned matters.
        play.playIcon = Sprite.Create(new Texture2D(4, 4, TextureFormat.RGB24, false), new Rect(0, 0, 4, 4), Vector2.zero);
        play.pauseIcon = Sprite.Create(new Texture2D(4, 4, TextureFormat.RGB24, false), new Rect(0, 0, 4, 4), Vector2.zero);
        ui.textPanel = Program.Ui("TextPanel", canvas);
        ui.onlyOncePanel = Program.Ui("OnlyOncePanel", canvas);
        // Take-photo, preview and toast panels are prefabs that the UI instantiates on demand,
        // while the main, text and only-once panels exist from the start.
        ui.takePhotoPanelPrefab = Prefab("TakePhotoPanel", () => Program.Ui("TakePhotoPanel", null, typeof(TakePhotoUI)));
        ui.previewPanelPrefab = Prefab("PreviewPanel", () => {
            var preview = Program.Ui("PreviewPanel", null).AddComponent<PhotoPreviewUI>();
            preview.photoPreviewImage = Program.Ui("Photo", preview.transform, typeof(Image)).GetComponent<Image>();
            preview.photoPreviewImage2 = Program.Ui("Photo2", preview.transform, typeof(Image)).GetComponent<Image>();
            return preview.gameObject;
        });
        ui.toastPanelPrefab = Prefab("ToastPanel", () => {
            var toast = Program.Ui("ToastPanel", null).AddComponent<ToastPanelUI>();
            toast.toastBg = Program.Ui("Bg", toast.transform, typeof(Image)).GetComponent<Image>();
            // The toast background and text get explicit sizes.
            toast.toastBg.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 100);
            toast.toastText = Program.Ui("Text", toast.toastBg.transform, typeof(Text)).GetComponent<Text>();
            toast.toastText.fontSize = 40;
            return toast.gameObject;
        });

        var environment = new GameObject("Environment").AddComponent<EnvironmentController>();
        environment.forestPrefab = Prefab("Forest", () => new GameObject("Forest"));
        environment.seaPrefab = Prefab("Sea", () => new GameObject("Sea"));
        environment.springFestivalPrefab = Prefab("SpringFestival", () => new GameObject("SpringFestival"));
        // The environment card's target is a child of the EnvironmentController rather than a free
        // object like the card targets.
        new GameObject("environment", typeof(TrackableBehaviour), typeof(EnvironmentTarget)).transform.SetParent(environment.transform, false);
        foreach (var card in Cards) {
            var target = new GameObject(card, typeof(TrackableBehaviour), typeof(DynamicLoadingARTrackableEventHandler),
                typeof(MainPlayTrackableEventHelper), typeof(CardInfo));
            // FindIndex gives -1 for a name not in the catalogue.
            target.GetComponent<CardInfo>().cardIndex = Array.FindIndex(ZalveNix.CardStore.Instance.cards, c => c.name == card);
        }
        return controller;
    }

    // Loads the scene as the menu does and runs until the controller has reached its first state.
    public static MainPlayController Load() {
        Host.SceneBuilder = name => {
            if (name == "MainPlay") Build();
        };
        Host.LoadLevel("MainPlay");
        // Two frames let the controller reach its first state before Instance() is read.
        Host.Frames(2);
        return MainPlayController.Instance();
    }

    /// <summary>
    /// Finds the target by object name, so it relies on each target being named after its card and
    /// returns the first object with that name.
    /// </summary>
    public static TrackableBehaviour Target(string card) { return GameObject.Find(card).GetComponent<TrackableBehaviour>(); }
    /// <summary>
    /// Each status change is followed by a frame so the tracking handlers act on it.
    /// </summary>
    public static void See(string card) { Target(card).SetStatus(TrackableBehaviour.Status.TRACKED); Host.Frame(); }
    public static void Lose(string card) { Target(card).SetStatus(TrackableBehaviour.Status.NOT_FOUND); Host.Frame(); }
}
