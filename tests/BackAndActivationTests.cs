/*
 * Drives the main play scene through the engine host one frame at a time to test two flows. The
 * first uses Escape to step back from photo preview to taking a photo, then to play, then out of
 * an activation panel opened by seeing a card, and finally to the main menu. The second opens the
 * activation panel at load, checks that a blank code and a server-refused code both fail, and
 * closes the panel back to play.
 */
using UnityEngine;
using Xunit;
using static MainPlayScene;
using State = MainPlayController.State;

public class BackAndActivationTests : EngineTest {
    /// <summary>
    /// The key-up is followed by one frame, so it is handled before the caller checks the state.
    /// </summary>
    static void Back() { Input.KeyUp(KeyCode.Escape); Host.Frame(); }

    [Fact]
    public void TheBackButtonStepsBackOneStateAtATime() {
        var controller = Load();
        Find<PlayPanelUI>().EnterTakePhotoModeButtonPressed();
        Find<TakePhotoUI>().TakeOnePhoto();
        Host.Frames(3);
        Assert.Equal(State.PhotoPreview, controller.GetState());
        Back();
        Assert.Equal(State.TakePhoto, controller.GetState());
        Back();
        Assert.Equal(State.Play, controller.GetState());
        // Seeing a card from Play puts the controller in Activation, and one back press then
        // removes the cloned panel and shows the main panel again.
        See("shark");
        Assert.Equal(State.Activation, controller.GetState());
        Back();
        Assert.Equal(State.Play, controller.GetState());
        Assert.Null(GameObject.Find("ActivationPanel(Clone)"));
        Assert.True(controller.mainPlayUI.mainPanel.activeSelf);
        Back();
        Assert.Equal("MainMenu", Host.LoadedLevel);
    }

    [Fact]
    public void FromTheMenuACodeIsRefusedAndClosingGoesBackToPlay() {
        // Set before Load so that the scene opens straight into the activation state with the main
        // panel hidden.
        MainPlayController.defaultShowActive = true;
        var controller = Load();
        Assert.Equal(State.Activation, controller.GetState());
        Assert.False(controller.mainPlayUI.mainPanel.activeSelf);
        var panel = Find<PritaDex.ActivationController>();
        Assert.Equal("Canvas", panel.transform.parent.name);
        // A code of only spaces gets the prompt message at once, with no request to wait for.
        panel.codeInput.text = "  ";
        panel.Activate();
        Assert.Equal("请输入激活码", panel.messageText.text);
        panel.codeInput.text = "1234-5678";
        panel.Activate();
        // The refusal comes back asynchronously, so the test waits until the panel is gone or its
        // message has changed from the prompt.
        WaitFor(() => !panel || panel.messageText.text != "请输入激活码");
        Assert.Equal("激活失败，请检查激活码或网络", panel.messageText.text);
        // Refused is locked while it is read because the card server may be adding to it; the sent
        // form must carry both the typed code and this machine's device id.
        lock (CardServer.Server.Refused) Assert.Contains(CardServer.Server.Refused, f => f["code"] == "1234-5678" && f["deviceId"] == SystemInfo.deviceUniqueIdentifier);
        // A refusal must leave neither the in-memory flag set nor a saved preference.
        Assert.False(PritaDex.ActivationStore.Instance.isActivated);
        Assert.False(PlayerPrefs.HasKey("Activated"));
        Assert.True(panel);
        Assert.Equal(State.Activation, controller.GetState());
        panel.Close();
        // The closed panel compares as false only after a frame has run.
        Host.Frame();
        Assert.False(panel);
        Assert.Equal(State.Play, controller.GetState());
        Assert.True(controller.mainPlayUI.mainPanel.activeSelf);
        See("elephant");
        Assert.NotNull(GameObject.Find("elephant").GetComponentInChildren<ModelControl>());
        Assert.Equal("大象", Find<PlayPanelUI>().chineseText.text);
        // Menu scenes are swapped in so that the Escape from play can load the main menu and
        // GoToMainPlay can come back; after half a second, play must start in Play with its main
        // panel shown.
        Host.SceneBuilder = MenuTests.Scenes;
        Back();
        Find<MainMenuUI>().GoToMainPlay();
        Host.RunSeconds(0.5f);
        Assert.Equal(State.Play, MainPlayController.Instance().GetState());
        Assert.True(MainPlayController.Instance().mainPlayUI.mainPanel.activeSelf);
    }
}
