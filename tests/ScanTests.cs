/*
 * Exercises card scanning in the main play scene through MainPlayScene's Load, See, Lose and
 * Target helpers, with Host supplying simulated time, frames and a log of played sounds. Each test
 * loads the scene afresh. The tests check which model, name texts, halo and scenery end up under a
 * seen card, and which card counts as current after losses. They cover a card that needs
 * activation and a card seen in photo mode. They also check the name and narration buttons, the
 * play icon and tapping the model.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MainPlayScene;

public class ScanTests : EngineTest {
    /// <summary>
    /// Ors the Animator's pose flag into posed on every OnGUI call, so a flag that is set and
    /// cleared again before the test looks is still recorded.
    /// </summary>
    class PoseProbe : MonoBehaviour {
        public bool posed;
        void OnGUI() { posed |= GetComponent<Animator>().GetBool("pose"); }
    }

    static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
    static ModelControl Model(string card) { return GameObject.Find(card).GetComponentInChildren<ModelControl>(); }
    /// <summary>
    /// Names of the clips Host has recorded as played, in the order they were recorded.
    /// </summary>
    static string[] Heard() { return Host.Sounds.Select(c => c.name).ToArray(); }

    [Fact]
    public void ATrialCardSeenShowsItsModelNamesAndScenery() {
        var controller = Load();
        Assert.Equal(MainPlayController.State.Play, controller.GetState());
        See("environment");
        Assert.NotNull(GameObject.Find("SpringFestival(Clone)"));
        See("zebra");
        var zebra = GameObject.Find("zebra").transform;
        // The model and the halo both sit two levels below the card's transform, so each check
        // compares the grandparent.
        Assert.Same(zebra, Model("zebra").transform.parent.parent);
        Assert.Same(zebra, GameObject.Find("halo(Clone)").transform.parent.parent);
        Assert.Equal("斑马", Text("ChineseText"));
        Assert.Equal("zebra", Text("EnglishText"));
        Assert.Equal(new[] { "zebra zh" }, Heard());
        // Seeing an animal card removes the festival scenery and shows that card's own forest
        // scenery, still parented under the environment card.
        Assert.Null(GameObject.Find("SpringFestival(Clone)"));
        Assert.Equal("environment", GameObject.Find("Forest(Clone)").transform.parent.name);
    }

    [Fact]
    public void TheLastCardSeenIsCurrentAndALostModelStaysOffTheCard() {
        var controller = Load();
        See("giraffe");
        See("zebra");
        Assert.Equal("斑马", Text("ChineseText"));
        // Losing the current card hands the name text back to the card still tracked. Losing the
        // last card keeps its model off the card, where it becomes the current model control.
        Lose("zebra");
        Assert.Null(Model("zebra"));
        Assert.Equal("长颈鹿", Text("ChineseText"));
        Lose("giraffe");
        Assert.Null(Model("giraffe"));
        var off = controller.GetComponent<OffCardModelController>();
        Assert.True(off.IsShowingOffCardModel());
        Assert.Same(off.GetOffCardModelControl(), controller.GetCurrentModelControl());
        Assert.Equal("giraffe zh", controller.GetCurrentModelControl().modelName.name);
        Assert.Equal("长颈鹿", Text("ChineseText"));
    }

    [Fact]
    public void ANonTrialCardUnactivatedOpensActivation() {
        var controller = Load();
        See("tiger");
        Assert.Equal(MainPlayController.State.Activation, controller.GetState());
        Assert.Equal("Canvas", GameObject.Find("ActivationPanel(Clone)").transform.parent.name);
        Assert.False(controller.mainPlayUI.mainPanel.activeSelf);
        Assert.Null(Model("tiger"));
        Assert.False(PritaDex.ActivationStore.Instance.isActivated);
    }

    [Fact]
    public void ACardSeenInPhotoModeGivesTheToast() {
        var controller = Load();
        Find<PlayPanelUI>().EnterTakePhotoModeButtonPressed();
        See("giraffe");
        Assert.Equal(MainPlayController.State.TakePhoto, controller.GetState());
        Assert.Null(Model("giraffe"));
        Assert.Equal("请点击“返回”退出拍照模式，再扫卡片。", GameObject.Find("ToastPanel(Clone)").GetComponent<ToastPanelUI>().toastText.text);
    }

    [Fact]
    public void NameButtonsAndNarrationPlayWithTheIconFollowing() {
        Load();
        var panel = Find<PlayPanelUI>();
        See("giraffe");
        // Three seconds let the sound played on seeing the card finish before the log is cleared.
        Host.RunSeconds(3);
        Host.Sounds.Clear();
        panel.PlayChineseSoundButtonPressed();
        panel.PlayEnglishSoundButtonPressed();
        Assert.Equal(new[] { "giraffe zh", "giraffe en" }, Heard());
        // The statement button toggles. The first press starts the intro and shows the pause icon,
        // the second stops it and shows play. A later press restarts from the intro, the
        // description follows on its own, and the icon returns to play once both are done.
        panel.PlayStatementSoundButtonPressed();
        Assert.Same(panel.pauseIcon, panel.playButton.image.sprite);
        panel.PlayStatementSoundButtonPressed();
        Assert.Same(panel.playIcon, panel.playButton.image.sprite);
        Host.RunSeconds(3);
        panel.PlayStatementSoundButtonPressed();
        Assert.Same(panel.pauseIcon, panel.playButton.image.sprite);
        Host.RunSeconds(5);
        Assert.Equal(new[] { "giraffe zh", "giraffe en", "giraffe intro", "giraffe intro", "giraffe description" }, Heard());
        Assert.Same(panel.playIcon, panel.playButton.image.sprite);
    }

    [Fact]
    public void ATapOnTheModelPosesItAndSaysYellThenNames() {
        var controller = Load();
        // Placing the target at z = 2 gives the model a known world position for the screen point
        // computed below.
        Target("giraffe").transform.position = new Vector3(0, 0, 2);
        See("giraffe");
        Host.RunSeconds(3);
        var model = controller.GetCurrentModelControl();
        var probe = model.gameObject.AddComponent<PoseProbe>();
        Host.Sounds.Clear();
        // The touch point is the model's position projected through the off-card controller's
        // camera, and a Began touch followed by an Ended touch counts as a tap.
        Vector2 at = controller.GetComponent<OffCardModelController>().vCamera.WorldToScreenPoint(model.transform.position);
        Input.SetTouches(new Touch(at, Vector2.zero, TouchPhase.Began));
        Host.Frame();
        Input.SetTouches(new Touch(at, Vector2.zero, TouchPhase.Ended));
        Host.Frame();
        Assert.True(probe.posed);
        // The tap raises the pose flag, and it is already cleared by the end of the frames, which
        // is why the probe is needed to see it.
        Assert.False(model.anim.GetBool("pose"));
        Host.RunSeconds(4);
        Assert.Equal(new[] { "giraffe yell", "giraffe zh", "giraffe en" }, Heard());
    }

    [Fact]
    public void WithNoCardThePlayButtonsAreDisabled() {
        Load();
        var panel = Find<PlayPanelUI>();
        Assert.False(panel.chineseButton.interactable || panel.englishButton.interactable || panel.playButton.interactable);
        panel.PlayChineseSoundButtonPressed();
        panel.PlayStatementSoundButtonPressed();
        // The handlers are called directly even though the buttons are not interactable, and still
        // nothing may play.
        Assert.Empty(Host.Sounds);
    }
}
