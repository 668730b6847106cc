/*
 * Tests small model behaviours built with Prefab.Make and plain objects. A Bubble is active only
 * while a Fish is. Fish circling and UpDownLoop bobbing freeze while the off-card controller shows
 * a model. A Cloud follows an InTheSky. A tapped InsectFly flies up and back to its pose.
 * ClickCreatEffect spawns expiring DeleteOneself effects at its parent. UIAnimatorControl switches
 * to its second sprite sequence with sound.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Prefab;

public class ModelBehaviourTests : EngineTest {
    [Fact]
    public void FishCircleWithBubblesAndStopWhileAModelIsOffTheCard() {
        var bubble = new GameObject("Bubble", typeof(Bubble));
        Host.Frame();
        // With no fish in the scene, the bubble switches itself off within a frame; it turns back
        // on as soon as a fish is made.
        Assert.False(bubble.activeSelf);
        var fish = Make<Fish>(Vector3.zero, f => { f.speed = 1; f.radius = 2; f.height = .5f; }).transform;
        Assert.True(bubble.activeSelf);
        var bob = Make<UpDownLoop>(Vector3.zero, u => { u.heightMin = 1; u.heightMax = 3; u.speed = 2; }).transform;
        var ys = new float[120];
        for (int i = 0; i < 120; i++) { Host.Frame(); ys[i] = bob.localPosition.y; }
        var p = fish.localPosition;
        // After 120 frames the fish sits at angle 4 rad, so each frame is 1/30 s at speed 1. That
        // gives x = 2cos4 and z = 2sin4 at radius 2, with y at height 0.5. The bob spans exactly
        // 1..3.
        Assert.Equal(new[] { 2 * Mathf.Cos(4), .5f, 2 * Mathf.Sin(4), 3, 1 }, new[] { p.x, p.y, p.z, ys.Max(), ys.Min() }, (a, b) => Mathf.Abs(a - b) < .01f);
        Host.AddPrefab("whale", () => new GameObject("whale"));
        var off = new GameObject("MainPlay").AddComponent<OffCardModelController>();
        // Showing any off-card model, here the whale, freezes both the fish and the bob for the
        // next ten frames; hiding it resumes the fish.
        off.ShowOffCardModelForTarget(new GameObject("whale", typeof(DynamicLoadingARTrackableEventHandler)));
        Host.Frames(10);
        Assert.True(p == fish.localPosition && ys[119] == bob.localPosition.y);
        off.HideOffCardModel();
        Host.Frame();
        Assert.NotEqual(p, fish.localPosition);
        // Deactivating the only fish deactivates the bubble.
        fish.gameObject.SetActive(false);
        Assert.False(bubble.activeSelf);
    }

    [Fact]
    public void CloudsShowOnlyWhileTheSkyIsActive() {
        var cloud = new GameObject("Cloud", typeof(Cloud));
        Host.Frame();
        Assert.False(cloud.activeSelf);
        var sky = new GameObject("Sky", typeof(InTheSky));
        Assert.True(cloud.activeSelf);
        sky.SetActive(false);
        Assert.False(cloud.activeSelf);
    }

    [Fact]
    public void ATappedInsectFliesUpAndBackToItsPoseOnlyFromItsDefaultState() {
        var pos = new Vector3(1, 2, 3);
        var fly = Make<InsectFly>(pos, i => { i.speedFly = 1; i.timeFly = 1; i.animDefaultName = "Idle"; i.anim = i.GetComponent<Animator>(); }, typeof(Animator));
        var t = fly.transform;
        t.localEulerAngles = new Vector3(0, 0, 30);
        Host.Frame();
        // A tap while the animator is in Walk, not the default Idle, leaves the insect where it
        // is.
        fly.anim.CrossFade("Walk", 0);
        fly.SendMessage("OnMouseUp");
        Host.Frame();
        Assert.Equal(pos, t.localPosition);
        fly.anim.CrossFade("Idle", 0);
        fly.SendMessage("OnMouseUp");
        // From Idle the tap lifts it above y 2.3 within 0.5 s, and by 1.1 s it is back at its
        // start position with its 30 degree z rotation.
        Host.RunSeconds(.5f);
        Assert.True(t.localPosition.y > 2.3f);
        Host.RunSeconds(.6f);
        Assert.Equal(pos, t.localPosition);
        Assert.Equal(30f, t.localEulerAngles.z, .01f);
    }

    [Fact]
    public void EffectsSpawnAtTheParentAndExpire() {
        var fx = Host.AddPrefab("Fx", () => new GameObject("Fx", typeof(DeleteOneself)));
        fx.GetComponent<DeleteOneself>().MyTime = 1;
        var model = new GameObject("Model").transform;
        model.position = Vector3.one;
        // Clicking spawns Fx(Clone) under the model at the model's world position.
        var click = Make<ClickCreatEffect>(Vector3.zero, c => { c.EffectObject = fx; c.i = true; });
        click.transform.SetParent(model);
        click.SendMessage("OnMouseDown");
        Assert.Equal(Vector3.one, model.FindChild("Fx(Clone)").position);
        // MyTime 1 removes the effect by 1.1 s; by 3 s later a clone is present again without
        // another click.
        Host.RunSeconds(1.1f);
        Assert.Null(model.FindChild("Fx(Clone)"));
        Host.RunSeconds(3f);
        Assert.NotNull(model.FindChild("Fx(Clone)"));
    }

    [Fact]
    public void TheUiAnimationSwitchesToItsSecondSequenceWithItsSound() {
        Sprite[] Sprites() { return new[] { Sprite.Create(new Texture2D(4, 4, TextureFormat.RGB24, false), new Rect(0, 0, 4, 4), Vector2.zero) }; }
        var ui = Make<UIAnimatorControl>(Vector3.zero, u => {
            u.anim1 = Sprites();
            u.anim2 = Sprites();
            u.myImage = u.GetComponent<UnityEngine.UI.Image>();
            u.myAudioSource = u.GetComponent<AudioSource>();
            u.myAudioSource.clip = Program.Silence("tune", 1f);
        }, typeof(UnityEngine.UI.Image), typeof(AudioSource));
        Host.Frame();
        // The first frame shows anim1; after PlayAnim2 and one frame anim2 shows and the audio
        // plays.
        Assert.Same(ui.anim1[0], ui.myImage.sprite);
        ui.PlayAnim2();
        Host.Frame();
        Assert.Same(ui.anim2[0], ui.myImage.sprite);
        Assert.True(ui.myAudioSource.isPlaying);
    }
}
