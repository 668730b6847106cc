/*
 * Builds Spring Festival scene objects in code and checks their aimed or pressed behaviour over
 * simulated time. Prefab.Make creates an inactive GameObject, adds the component and lets the
 * caller fill its fields, then activates it so Awake sees them; Part adds a named child at a local
 * height. Aimed builds an ARCamera with a child Camera and registers a Zhunxing prefab holding
 * Quan and Fire images. It then creates an SPFBaiNian that holds the prefab and places the tested
 * component 5 units ahead, with a trigger naming the method to call. Each test then steps time and
 * checks effects, renderers, colliders, animator state and sounds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Prefab;

// Objects as a prefab holds them: the fields are set before Awake.
static class Prefab {
    internal static T Make<T>(Vector3 pos, Action<T> set, params Type[] types) where T : Component {
        var g = new GameObject(typeof(T).Name, types);
        // Because the object is inactive when AddComponent runs, Awake is deferred until
        // SetActive(true), after set has filled the fields.
        g.SetActive(false);
        g.transform.position = pos;
        var c = g.AddComponent<T>();
        set(c);
        g.SetActive(true);
        return c;
    }
    internal static T Part<T>(Component p, string name, float y = 0) where T : Component {
        var g = new GameObject(name, typeof(T));
        g.transform.SetParent(p.transform, false);
        g.transform.localPosition = new Vector3(0, y, 0);
        // The GameObject constructor already added T, so GetComponent returns that same instance.
        return g.GetComponent<T>();
    }
}

public class SpringFestivalTests : EngineTest {
    // A trigger 5 ahead of the ARCamera that calls fn.
    static T Aimed<T>(string fn, Action<T> set) where T : Component {
        new GameObject("Camera", typeof(Camera)).transform.SetParent(new GameObject("ARCamera").transform);
        var ui = Host.AddPrefab("Zhunxing", () => {
            var z = new GameObject("Zhunxing").AddComponent<SPFZhunxing>();
            z.quan = Part<Image>(z, "Quan"); z.fire = Part<Image>(z, "Fire");
            return z.gameObject;
        });
        Make<SPFBaiNian>(Vector3.zero, b => b.zhunxingUIPrefab = ui);
        return Make<T>(new Vector3(0, 0, 5), c => {
            var t = c.gameObject.AddComponent<SPFZhunxingTrigger>();
            t.triggerFunctionName = fn; t.canShowFire = true;
            set(c);
        }, typeof(SphereCollider), typeof(AudioSource), typeof(Animator));
    }

    [Fact]
    public void AimingBurnsTheFirecrackerOnceThenRestoresAndRearms() {
        var f = Aimed<SPFFirecracker>("Fire", c => {
            c.effectTrans = Part<Transform>(c, "Spark"); c.effect1 = Part<ParticleSystem>(c, "E1");
            c.effect2 = Part<ParticleSystem>(c, "E2"); c.effectSmoke = Part<ParticleSystem>(c, "Smoke");
            c.effectTop = 2; c.effectSpeed = .5f; c.audio.clip = Program.Silence("crackle", 1);
            var objs = Part<Transform>(c, "Objs");
            Part<Renderer>(objs, "Low", .2f); Part<Renderer>(objs, "High", 1.9f);
        });
        var ui = Find<SPFZhunxing>();
        var r = f.GetComponentsInChildren<Renderer>();
        // The aim UI is instantiated under the scene's Canvas rather than at the root.
        Assert.Same(Find<Canvas>().transform, ui.transform.parent);
        Host.RunSeconds(.9f);
        // At 0.9 s aiming has turned the ring red and shown the fire image, but the effects have
        // not started. By 1.1 s they play and the collider is off, so the trigger cannot fire
        // again meanwhile.
        Assert.True(!f.effect1.isPlaying && ui.quan.color == Color.red && ui.fire.enabled);
        Host.RunSeconds(.2f);
        Assert.True(f.effect1.isPlaying && f.effect2.isPlaying && f.effectSmoke.isPlaying && !f.collider.enabled);
        Host.RunSeconds(4.5f);
        // The firecracker root has no Renderer, so r[0] is Low at height 0.2 and r[1] is High at
        // 1.9. At 5.6 s the effects have stopped, Low is hidden and High still shows. By 8.6 s Low
        // is back and the collider is on again.
        Assert.False(f.effect1.isPlaying || f.effectSmoke.isPlaying || r[0].enabled || !r[1].enabled);
        Host.RunSeconds(3f);
        Assert.True(r[0].enabled && f.collider.enabled);
        Host.RunSeconds(1.1f);
        Assert.Equal(2, Host.Sounds.Count);
    }

    [Fact]
    public void TheFireworkRisesExplodesAndComesBack() {
        var w = Aimed<SPFFirework>("Fire", c => {
            c.speed = 5; c.gravity = 2; c.exploHeight = 3; c.effect = Part<Transform>(c, "Trail").gameObject;
            c.exploPrefab = Host.AddPrefab("Explo", () => new GameObject("Explo"));
        });
        Host.RunSeconds(1.2f);
        // At 1.2 s the trail is on and the firework has risen above 0.5. By 1.8 s it has
        // deactivated itself and an Explo instance exists.
        Assert.True(w.effect.activeSelf && w.transform.position.y > .5f);
        Host.RunSeconds(.6f);
        Assert.True(!w.gameObject.activeSelf && GameObject.Find("Explo(Clone)"));
        Host.RunSeconds(1f);
        // After a further second the firework is active again at exactly its start position, with
        // the trail off and the collider re-enabled.
        Assert.True(w.gameObject.activeSelf && w.collider.enabled && !w.effect.activeSelf && w.transform.position == new Vector3(0, 0, 5));
    }

    [Fact]
    public void TheLanternSwingsAndSettles() {
        var d = Aimed<SPFDenglong>("Trigger", c => { });
        Host.RunSeconds(1.3f);
        // Unity reports Euler z in the range 0 to 360, so a value from 1 to 359 means the lantern
        // is tilted by at least a degree either way.
        Assert.InRange(d.transform.eulerAngles.z, 1f, 359f);
        Host.RunSeconds(1.6f);
        Assert.True(d.transform.eulerAngles.z == 0 && d.collider.enabled);
    }

    [Fact]
    public void TheBunnyGreetsAlternatingItsSounds() {
        var b = Aimed<SPFBunny>("Bainian", c => { c.sound1 = Program.Silence("hi", 1); c.sound2 = Program.Silence("ho", 1); });
        var a = b.GetComponent<Animator>();
        Host.RunSeconds(1.1f);
        Assert.Equal("Bainian", a.state);
        Host.RunSeconds(1f);
        Assert.True(a.state == "Idle" && b.collider.enabled);
        Host.RunSeconds(1.1f);
        // The two greetings play sound1 and then sound2.
        Assert.Equal(new[] { "hi", "ho" }, Host.Sounds.ConvertAll(s => s.name));
    }

    [Fact]
    public void AnAnimalWalksItsPointsAndStops() {
        // Waypoints carry a Renderer so the test can check that they are hidden once movement
        // starts.
        Transform P(float x) { var p = new GameObject("P", typeof(Renderer)).transform; p.position = new Vector3(x, 0, 2); return p; }
        var m = Make<SPFAnimalMove>(Vector3.zero, c => {
            c.moveSpeed = 1; c.triggerAnimClipName = "Eat"; c.sound = Program.Silence("moo", 1); c.points = new[] { P(0), P(2) };
        }, typeof(Animator));
        var a = m.GetComponent<Animator>();
        var t = m.transform;
        Assert.False(m.points[0].renderer.enabled || m.points[1].renderer.enabled);
        Host.RunSeconds(1.5f);
        var at = t.position;
        // After 1.5 s at speed 1 the animal has passed z = 1 on its way toward the waypoints at z
        // = 2, and has turned more than 5 degrees about y.
        Assert.True(at.z > 1 && t.eulerAngles.y > 5);
        m.SendMessage("StopMove");
        Host.Frames(5);
        // StopMove plays the Eat clip and the sound and holds the position. OnClipEnd returns the
        // animator to Idle, and movement resumes.
        Assert.True(a.state == "Eat" && Host.Sounds[0].name == "moo" && at == t.position);
        m.SendMessage("OnClipEnd");
        Host.Frame();
        Assert.True(a.state == "Idle" && at != t.position);
    }

    [Fact]
    public void APressBurnsTheBigFuseThenItExplodesAndComesBack() {
        var f = Make<SPFBigFirecracker>(Vector3.zero, c => {
            c.effectTrans = Part<Transform>(c, "Spark", .3f); c.fireSpeed = 1; c.cubeMaxIndex = 2;
            c.effects = new[] { Part<ParticleSystem>(c, "Sparks") };
            c.rmbPrefab = Host.AddPrefab("RMB", () => new GameObject("RMB"));
            for (int i = 0; i < 3; i++) Part<Renderer>(c, "Cube" + i, i * .1f);
        }, typeof(Renderer));
        var r = f.GetComponentsInChildren<Renderer>();
        var e = f.effects[0];
        Host.Frame();
        Assert.False(e.isPlaying);
        // A mouse press starts the fuse. Within five frames the sparks play and the cube renderers
        // at the higher index are already hidden.
        Input.MouseDown(0, Vector3.zero);
        Host.Frames(5);
        Assert.True(e.isPlaying && r[2].enabled && !r[3].enabled);
        Host.RunSeconds(.5f);
        Assert.All(r, x => Assert.False(x.enabled || e.isPlaying));
        // After 0.5 s every renderer is hidden and the sparks have stopped, and an RMB instance
        // sits under the firecracker away from its origin. Two seconds later all renderers show
        // again.
        Assert.Contains(f.GetComponentsInChildren<Transform>(), t => t.name == "RMB(Clone)" && t.localPosition != Vector3.zero);
        Host.RunSeconds(2f);
        Assert.All(r, x => Assert.True(x.enabled));
    }
}
