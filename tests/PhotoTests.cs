/*
 * Drives the main play scene into photo mode and follows one photo through capture, preview,
 * saving, sharing and closing. At each step it checks the controller state, which panels exist,
 * the camera direction and whether Vuforia is enabled. PhotoMode loads the scene, has the giraffe
 * card seen, presses the photo-mode button and runs one frame so the switch has taken effect
 * before the assertions.
 */
using System.IO;
using UnityEngine;
using Vuforia;
using Xunit;
using S = MainPlayController.State;

public class PhotoTests : EngineTest {
    static MainPlayController PhotoMode() {
        var c = MainPlayScene.Load();
        MainPlayScene.See("giraffe");
        Find<PlayPanelUI>().EnterTakePhotoModeButtonPressed();
        Host.Frame();
        return c;
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so this is false both for a destroyed panel and
    /// for a deactivated one.
    /// </summary>
    static bool Shown(string name) { return GameObject.Find(name) != null; }

    [Fact]
    public void APhotoIsPreviewedSavedSharedAndClosedBackToPlay() {
        var c = PhotoMode();
        Assert.Equal(S.TakePhoto, c.GetState());
        Assert.False(Shown("MainPanel"));
        Assert.True(Shown("TakePhotoPanel(Clone)"));
        Assert.True(Find<OffCardModelController>().IsShowingOffCardModel());
        // Entering photo mode takes the model off the card: the off-card controller reports
        // showing a model, while no ModelControl is left under the giraffe target.
        Assert.Null(GameObject.Find("giraffe").GetComponentInChildren<ModelControl>());

        var take = Find<TakePhotoUI>();
        take.SwitchCamera();
        Assert.Equal(CameraDevice.CameraDirection.CAMERA_FRONT, CameraDevice.Instance.GetCameraDirection());
        take.TakeOnePhoto();
        // Several frames pass before the state is checked, so capture is not expected to finish in
        // the frame it was requested.
        Host.Frames(3);
        Assert.Equal(S.PhotoPreview, c.GetState());
        Assert.False(Shown("TakePhotoPanel(Clone)"));
        var preview = GameObject.Find("PreviewPanel(Clone)").GetComponent<PhotoPreviewUI>();
        Assert.NotNull(preview.photoPreviewImage.sprite);
        Assert.False(Find<VuforiaBehaviour>().enabled);
        var path = Fancy.Screenshot.screenshotFilePath;
        // Compares the first two bytes of the saved file with a fixed signature; the path is read
        // from the screenshot helper's static field.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(path)[..2]);
        Assert.Equal("照片已保存", Find<ToastPanelUI>().toastText.text);

        preview.SharePhotoToWechat();
        preview.SharePhotoToMoments();
        Assert.Contains("HandyShare: shared " + path + " to Weixin (title)", Host.Log);
        Assert.Contains("HandyShare: shared " + path + " to WeixinMoments (title)", Host.Log);

        // Closing the preview returns to TakePhoto rather than Play and re-enables Vuforia. Only
        // closing the take-photo panel afterwards returns to Play, with the default camera and an
        // active object tracker.
        preview.ClosePanel();
        Assert.Equal(S.TakePhoto, c.GetState());
        Assert.True(Shown("TakePhotoPanel(Clone)"));
        Assert.False(Shown("PreviewPanel(Clone)"));
        Assert.True(Find<VuforiaBehaviour>().enabled);
        VuforiaTrackingControl.StopTracking();
        take.ClosePanel();
        Assert.Equal(S.Play, c.GetState());
        Assert.True(Shown("MainPanel"));
        Assert.False(Shown("TakePhotoPanel(Clone)"));
        Assert.Equal(CameraDevice.CameraDirection.CAMERA_DEFAULT, CameraDevice.Instance.GetCameraDirection());
        Assert.True(TrackerManager.Instance.GetTracker<ObjectTracker>().IsActive);
    }
}
