/*
 * Drives the off-card model rig with simulated touches. OffCard loads MainPlay, shows and then
 * loses the giraffe target so its model is moved off the card, and records the yaw, pitch and root
 * transforms above the model's control. One finger turns yaw and tilts pitch, two fingers pan and
 * zoom the root, and a short tap on the model plays its yell. A tap elsewhere triggers a one-shot
 * focus. With the front camera the rig is raised, tilted the other way and rolled 180 degrees.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Vuforia;
using Xunit;
using F = Vuforia.CameraDevice.FocusMode;

public class GestureTests : EngineTest {
    /// <summary>
    /// yaw is the parent of the model's control, pitch is yaw's parent, and root is pitch's parent.
    /// </summary>
    Transform yaw, pitch, root;

    void OffCard(bool load = true) {
        if (load) MainPlayScene.Load();
        MainPlayScene.See("giraffe");
        MainPlayScene.Lose("giraffe");
        Host.Frame();
        yaw = Find<OffCardModelController>().GetOffCardModelControl().transform.parent;
        pitch = yaw.parent;
        root = pitch.parent;
    }

    /// <summary>
    /// Builds a touch at (x, y) in phase p, with a horizontal delta dx and no vertical delta; the
    /// pinch and pan checks read these deltas.
    /// </summary>
    static Touch T(float x, float y, TouchPhase p, float dx = 0) { return new Touch(new Vector2(x, y), new Vector2(dx, 0), p); }
    static void Set(params Touch[] t) { Input.SetTouches(t); Host.Frame(); }
    /// <summary>
    /// A tap is a press and a release in consecutive frames, followed by two more frames so its
    /// effect can land.
    /// </summary>
    static void Tap(float x, float y) { Set(T(x, y, TouchPhase.Began)); Set(T(x, y, TouchPhase.Ended)); Host.Frames(2); }
    static int Yells { get { return Host.Sounds.Count(c => c.name == "giraffe yell"); } }
    /// <summary>
    /// Maps localEulerAngles.x from the 0..360 range into -180..180, so 340 reads as -20 and upward
    /// and downward tilts compare by sign.
    /// </summary>
    float Pitch { get { var x = pitch.localEulerAngles.x; return x > 180 ? x - 360 : x; } }

    [Fact]
    public void FingersTurnTiltMoveAndZoomTheOffCardModelAndTapsAct() {
        OffCard();
        // One finger moving 100 px right and 100 px up sets yaw 5 and pitch 25. A second such move
        // gives yaw 325 and pitch 30. A 400 px move back down reaches pitch -70.
        Set(T(540, 960, TouchPhase.Began));
        Set(T(640, 1060, TouchPhase.Moved));
        Assert.Equal(5f, yaw.localEulerAngles.y, 3);
        Assert.Equal(25f, Pitch, 3);
        Set(T(740, 1160, TouchPhase.Moved));
        Assert.Equal(325f, yaw.localEulerAngles.y, 3);
        Assert.Equal(30f, Pitch, 3);
        Set(T(740, 760, TouchPhase.Moved));
        Assert.Equal(-70f, Pitch, 3);

        Host.Frame();
        // The first finger keeps moving while a second begins; then both moving 100 px right pans
        // root x to about 0.09, with y at -0.3 and z at 1.5.
        Set(T(400, 960, TouchPhase.Moved), T(680, 960, TouchPhase.Began));
        Set(T(500, 960, TouchPhase.Moved, 100), T(780, 960, TouchPhase.Moved, 100));
        Assert.Equal(0.09f, root.localPosition.x, 2);
        Assert.Equal(-0.3f, root.localPosition.y, 3);
        Assert.Equal(1.5f, root.localPosition.z, 3);

        // Zoom follows the finger deltas. Spreading by 50 px brings z from 1.5 to 1, a 350 px
        // spread stops at 0.8, and a 400 px pinch stops at 3, so z stays within 0.8..3 and x is
        // untouched.
        Set(T(475, 960, TouchPhase.Moved, -25), T(605, 960, TouchPhase.Moved, 25));
        Assert.Equal(1f, root.localPosition.z, 3);
        Set(T(300, 960, TouchPhase.Moved, -175), T(780, 960, TouchPhase.Moved, 175));
        Assert.Equal(0.8f, root.localPosition.z, 3);
        Set(T(500, 960, TouchPhase.Moved, 200), T(580, 960, TouchPhase.Moved, -200));
        Assert.Equal(3f, root.localPosition.z, 3);
        Assert.Equal(0.09f, root.localPosition.x, 2);

        Host.Frame();
        // A tap away from the model plays no yell and switches focus to trigger-auto; about a
        // second later focus is back on continuous-auto.
        Tap(50, 50);
        Assert.Equal(0, Yells);
        Assert.Equal(F.FOCUS_MODE_TRIGGERAUTO, CameraDevice.Instance.focusMode);
        Host.RunSeconds(1f);
        Assert.Equal(F.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
        Tap(540, 960);
        Assert.Equal(1, Yells);

        // On the front camera root y becomes 0.2, pitch 70 and the pitch node's z roll 180. A 100
        // px drag to the left then gives yaw 285.
        MainPlayController.Instance().SwitchCamera();
        Assert.Equal(CameraDevice.CameraDirection.CAMERA_FRONT, CameraDevice.Instance.GetCameraDirection());
        Assert.Equal(0.2f, root.localPosition.y, 3);
        Assert.Equal(70f, Pitch, 3);
        Assert.Equal(180f, pitch.localEulerAngles.z, 3);
        Set(T(540, 960, TouchPhase.Began));
        Set(T(440, 960, TouchPhase.Moved));
        Assert.Equal(285f, yaw.localEulerAngles.y, 3);
    }

    [Fact]
    public void ATouchOverSelectedUiOrALongPressIsNoTap() {
        OffCard();
        Host.RunSeconds(1f);
        // A tap made while a UI object is selected is ignored, so focus stays on continuous-auto.
        EventSystem.current.SetSelectedGameObject(GameObject.Find("Play"));
        Tap(540, 960);
        Assert.Equal(F.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
        EventSystem.current.SetSelectedGameObject(null);
        // A press held through ten stationary frames before release counts as a long press, not a
        // tap: no yell follows, but a normal tap afterwards still yells.
        Set(T(540, 960, TouchPhase.Began));
        for (int i = 0; i < 10; i++) Set(T(540, 960, TouchPhase.Stationary));
        Set(T(540, 960, TouchPhase.Ended));
        Host.Frames(2);
        Assert.Equal(0, Yells);
        Tap(540, 960);
        Assert.Equal(1, Yells);
    }

    [Fact]
    public void LiftingOneOfTwoFingersGoesOnTurningFromTheOtherWithoutAJump() {
        OffCard();
        Set(T(400, 960, TouchPhase.Began));
        Set(T(400, 960, TouchPhase.Stationary), T(680, 960, TouchPhase.Began));
        Set(T(500, 960, TouchPhase.Moved, 100), T(780, 960, TouchPhase.Moved, 100));
        // The second finger lifts while the first stays; the remaining finger's 10 px move then
        // turns yaw to 41 from where it was, rather than jumping.
        Set(T(500, 960, TouchPhase.Stationary), T(780, 960, TouchPhase.Ended));
        Set(T(510, 960, TouchPhase.Moved, 10));
        Assert.Equal(41f, yaw.localEulerAngles.y, 3);
    }

    [Fact]
    public void AModelTakenOffItsCardWhileTheFrontCameraIsOnIsMirrored() {
        // The front camera is chosen in take-photo mode before the tiger is seen, and
        // OffCard(false) reuses this scene. The off-card model then starts mirrored at y 0.2 and
        // pitch 15, and switching back gives y -0.3 and pitch -15.
        var c = MainPlayScene.Load();
        Find<PlayPanelUI>().EnterTakePhotoModeButtonPressed();
        Host.Frame();
        Find<TakePhotoUI>().SwitchCamera();
        MainPlayScene.See("tiger");
        c.BackButtonPressed();
        OffCard(false);
        Assert.Equal(0.2f, root.localPosition.y, 3);
        Assert.Equal(15f, Pitch, 3);
        Assert.Equal(180f, pitch.localEulerAngles.z, 3);
        c.SwitchCamera();
        Assert.Equal(-0.3f, root.localPosition.y, 3);
        Assert.Equal(-15f, Pitch, 3);
    }
}
