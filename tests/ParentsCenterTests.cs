/*
 * Builds the ParentsCenter scene in code and tests it. Build wires SceneParentsCenter on the
 * canvas to its main menu, login, baby info with name, birthday and sex sub-panels, rest-time,
 * help, about, unlock gate and feedback panels. It also registers a SimpleAlert prefab. Load loads
 * the level and, by default, swipes the gate open. The tests cover the swipe threshold, the page
 * slide-in, the about page, leaving to MainMenu or Lock, unlocking early, and baby info saved to
 * PlayerPrefs across a restart. They also cover cancel and back order, the play-time choice
 * reaching the running lock, and feedback posted to CardServer with its alerts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The ParentsCenter scene as the scene would hold it, with blank placeholder art.
public static class ParentsCenterScene {
    /// <summary>
    /// Creates a UI object with component T; a null parent leaves it at the root, and Component's
    /// bool conversion also treats a destroyed parent as none.
    /// </summary>
    static T Ui<T>(string name, Component parent) where T : Component {
        return Program.Ui(name, parent ? parent.transform : null, typeof(T)).GetComponent<T>();
    }
    static Transform Plate(Component panel) { return Program.Ui("Plate", panel.transform).transform; }
    /// <summary>
    /// Makes a child named after the menu entry with a Text child named Text2, the path that
    /// ParentsCenterTests.Label reads back as MenuN/Text2.
    /// </summary>
    static void Label(Component page, string menu) { Ui<Text>("Text2", Program.Ui(menu, page.transform).transform); }
    static void Art(Component c, params string[] fields) {
        // Assigns a sprite named after each field, so tests can tell which sprite a panel shows by
        // its name.
        foreach (var f in fields) Host.SetField(c, f, new Sprite { name = f });
    }
    static NumberScroll Scroll(Component date, int min, int max) {
        var s = Ui<NumberScroll>("Scroll", date);
        s.min = min;
        s.max = max;
        return s;
    }
    /// <summary>
    /// The three clocks sit at x -300, 0 and 300; the tick mark gou is expected to move to the
    /// chosen clock's x.
    /// </summary>
    static Image Clock(Component rest, float x) {
        var c = Ui<Image>("Clock", rest);
        c.transform.localPosition = new Vector3(x, 0, 0);
        return c;
    }

    public static void Build() {
        Host.AddPrefab("Prefabs/SimpleAlert", () => {
            // The alert's text is a child Text; Alerted finds the clone under the panel that
            // raised it.
            var a = Ui<Alert>("SimpleAlert", null);
            a.text = Ui<Text>("Text", a);
            return a.gameObject;
        });
        var canvas = Program.CreateCanvas();
        var s = canvas.gameObject.AddComponent<SceneParentsCenter>();
        // Every panel's click uses this clip, whose name button is what the tests look for in
        // Host.Sounds.
        s.btnSound = Program.Silence("button", 0.3f);
        var menu = s.panelMainMenu = Ui<PanelMainMenu>("PanelMainMenu", canvas);
        Label(menu, "Menu3");
        // BtnUnlockNow is a plain object whose active state shows whether a lock is running.
        menu.btnUnlockNow = Program.Ui("BtnUnlockNow", menu.transform, typeof(Button));
        s.panelLogin = Ui<PanelLogin>("PanelLogin", canvas);
        var baby = s.panelBabyInfo = Ui<PanelBabyInfo>("PanelBabyInfo", canvas);
        for (int i = 1; i <= 3; i++) Label(baby, "Menu" + i);
        var name = baby.panelSetName = Ui<PanelSetName>("PanelSetName", baby);
        name.plate = Plate(name);
        name.inputField = Ui<InputField>("Input", name.plate);
        var birthday = baby.panelSetBirthday = Ui<PanelSetBirthday>("PanelSetBirthday", baby);
        birthday.plate = Plate(birthday);
        var date = birthday.dateSelector = Ui<DateSelector>("DateSelector", birthday.plate);
        // The year, month and day scrolls span 1990..2030, 1..12 and 1..31.
        date.yearScroll = Scroll(date, 1990, 2030);
        date.monthScroll = Scroll(date, 1, 12);
        date.dayScroll = Scroll(date, 1, 31);
        var sex = baby.panelSetSex = Ui<PanelSetSex>("PanelSetSex", baby);
        sex.plate = Plate(sex);
        sex.btnBoy = Ui<Image>("Boy", sex.plate);
        sex.btnGirl = Ui<Image>("Girl", sex.plate);
        Art(sex, "btnBoy1Tex", "btnBoy2Tex", "btnGirl1Tex", "btnGirl2Tex");
        var rest = s.panelSetRest = Ui<PanelSetRest>("PanelSetRest", canvas);
        rest.clock1 = Clock(rest, -300);
        rest.clock2 = Clock(rest, 0);
        rest.clock3 = Clock(rest, 300);
        Art(rest, "pic1_1", "pic1_2", "pic2_1", "pic2_2", "pic3_1", "pic3_2");
        rest.gou = Program.Ui("Gou", rest.transform).transform;
        s.panelHelp = Ui<PanelHelp>("PanelHelp", canvas);
        s.panelAbout = Ui<PanelAbout>("PanelAbout", canvas);
        s.panelAbout.versionText = Ui<Text>("Version", s.panelAbout);
        s.panelUnlock = Ui<PanelUnlock>("PanelUnlock", canvas);
        var feedback = s.panelFeedback = Ui<PanelFeedback>("PanelFeedback", canvas);
        feedback.content = Ui<InputField>("Content", feedback);
        feedback.contact = Ui<InputField>("Contact", feedback);
    }

    // Loads the scene and runs Start; unless told otherwise, swipes the gate open.
    public static SceneParentsCenter Load(bool open = true) {
        Host.SceneBuilder = n => { if (n == "ParentsCenter") Build(); };
        Host.LoadLevel("ParentsCenter");
        Host.Frame();
        // A 700 px right swipe, well over the threshold, opens the gate.
        if (open) Swipe(100, 800);
        return SceneParentsCenter.instance;
    }

    // A drag on the gate: pressed at x = from in one frame, released at x = to in the next.
    public static void Swipe(float from, float to) {
        // The mouse goes down before OnTriggerDown so the trigger sees the start position; the
        // release comes a frame later at the end position.
        Input.MouseDown(0, new Vector3(from, 900));
        SceneParentsCenter.instance.panelUnlock.OnTriggerDown();
        Host.Frame();
        Input.MouseUp(0, new Vector3(to, 900));
        Host.Frame();
    }
}

public class ParentsCenterTests : EngineTest {

    /// <summary>
    /// Reads the label of menu entry n on a page through its MenuN/Text2 path.
    /// </summary>
    static string Label(Component page, int n) { return page.transform.FindChild("Menu" + n + "/Text2").GetComponent<Text>().text; }
    static string Alerted(Component panel) { return panel.transform.FindChild("SimpleAlert(Clone)").GetComponent<Alert>().text.text; }
    /// <summary>
    /// The server adds to this list from its own thread, so reads take a lock on it.
    /// </summary>
    static List<Dictionary<string, string>> Received => CardServer.Server.Feedback;

    [Fact]
    public void TheSwipeGateOpensOnlyOnARightSwipeOverThirtyPercent() {
        var s = ParentsCenterScene.Load(false);
        var gate = s.panelUnlock.gameObject;
        // Right after loading, both the gate and the main menu beneath it are active.
        Assert.True(gate.activeSelf && s.panelMainMenu.gameObject.activeSelf);
        // A release with no trigger press does nothing.
        Input.MouseUp(0, new Vector3(1000, 900));
        Host.Frame();
        // A 300 px swipe leaves the gate up and a 340 px swipe opens it, so the threshold lies
        // between them.
        ParentsCenterScene.Swipe(100, 400);
        Assert.True(gate.activeSelf);
        ParentsCenterScene.Swipe(100, 440);
        Assert.False(gate.activeSelf);
    }

    [Fact]
    public void EachMenuEntrySlidesItsPageInAndCloseRestoresTheMenu() {
        var s = ParentsCenterScene.Load();
        var menu = s.panelMainMenu;
        Assert.False(menu.btnUnlockNow.activeSelf);
        // Menu numbers paired with the page each opens; number 6 is not covered here.
        var pages = new (int, MonoBehaviour)[] { (1, s.panelLogin), (2, s.panelBabyInfo), (3, s.panelSetRest), (4, s.panelHelp), (5, s.panelAbout), (7, s.panelFeedback) };
        foreach (var (n, page) in pages) {
            int sounds = Host.Sounds.Count;
            menu.OnMenuCli(n);
            Assert.Equal("button", Host.Sounds[sounds].name);
            // The page starts off screen at x 1080, is part way in after three frames with the
            // menu still shown, and reaches zero by 0.2 s later, when the menu hides.
            Assert.Equal(1080f, page.transform.localPosition.x);
            Host.Frames(3);
            Assert.InRange(page.transform.localPosition.x, 1f, 1079f);
            Assert.True(menu.gameObject.activeSelf);
            Host.RunSeconds(0.2f);
            Assert.Equal(Vector3.zero, page.transform.localPosition);
            Assert.False(menu.gameObject.activeSelf);
            // Close hides the page and brings the menu back at once, with no slide.
            page.SendMessage("Close");
            Assert.False(page.gameObject.activeSelf);
            Assert.True(menu.gameObject.activeSelf);
        }
    }

    [Fact]
    public void AboutShowsTheVersionAndOpensTheSite() {
        var s = ParentsCenterScene.Load();
        s.panelMainMenu.OnMenuCli(5);
        Host.Frame();
        Assert.Contains("V1.0.0 (build 8)", s.panelAbout.versionText.text);
        s.panelAbout.OpenURL();
        Assert.Equal("http://www.cardsite.example/cards/", Assert.Single(Host.OpenedUrls));
    }

    [Fact]
    public void LeavingGoesToMainMenuOrToLockOnceTimeIsUp() {
        // Back from the menu loads MainMenu; with timeIsUp set, closing the gate loads Lock
        // instead.
        ParentsCenterScene.Load().panelMainMenu.Back();
        Host.Frame();
        Assert.Equal("MainMenu", Host.LoadedLevel);
        ChildTimeLock.timeIsUp = true;
        ParentsCenterScene.Load(false).panelUnlock.Close();
        Host.Frame();
        Assert.Equal("Lock", Host.LoadedLevel);
    }

    [Fact]
    public void UnlockNowClearsTheLockAndGoesToMainMenu() {
        ChildTimeLock.Create();
        // With ChildTimeLock created directly, 901 s of ticks reach Lock, and the button then
        // shows in ParentsCenter.
        Host.RunSeconds(901, 1f);
        Assert.Equal("Lock", Host.LoadedLevel);
        var menu = ParentsCenterScene.Load().panelMainMenu;
        Assert.True(menu.btnUnlockNow.activeSelf);
        // UnlockNow clears timeIsUp and the saved locked state and loads MainMenu.
        menu.UnlockNow();
        Host.Frame();
        Assert.Equal("MainMenu", Host.LoadedLevel);
        Assert.False(ChildTimeLock.timeIsUp);
        Assert.Equal(0, PlayerPrefs.GetInt(ChildTimeLock.kLockedState));
    }

    [Fact]
    public void ConfirmedNameBirthdayAndSexAreSavedAndShown() {
        var baby = ParentsCenterScene.Load().panelBabyInfo;
        SceneParentsCenter.instance.panelMainMenu.OnMenuCli(2);
        // Before anything is saved, labels 1 and 3 show their default texts.
        Assert.Equal("未设置|小王子", Label(baby, 1) + "|" + Label(baby, 3));
        var input = baby.panelSetName.inputField;
        baby.OnMenuCli(1);
        // The name field opens with a hint text. Confirming it, and then confirming an empty
        // field, both leave no name key in PlayerPrefs.
        Assert.Equal("输入宝宝小名", input.text);
        baby.panelSetName.Confirm();
        baby.OnMenuCli(1);
        input.text = "";
        baby.panelSetName.Confirm();
        Assert.False(PlayerPrefs.HasKey("name"));
        baby.OnMenuCli(1);
        input.text = "豆豆";
        baby.panelSetName.Confirm();
        baby.OnMenuCli(2);
        var date = baby.panelSetBirthday.dateSelector;
        // The scroll values are set before Confirm, which saves year, month and day and shows them
        // as year-month-day.
        date.yearScroll.SetCurr(2020);
        date.monthScroll.SetCurr(5);
        date.dayScroll.SetCurr(17);
        baby.panelSetBirthday.Confirm();
        var sex = baby.panelSetSex;
        baby.OnMenuCli(3);
        // The default selection shows the boy as chosen (the _1 sprite) and the girl unchosen (the
        // _2 sprite); OnBtnCli(2) swaps them.
        Assert.Equal("btnBoy1Tex btnGirl2Tex", sex.btnBoy.sprite.name + " " + sex.btnGirl.sprite.name);
        sex.OnBtnCli(2);
        Assert.Equal("btnBoy2Tex btnGirl1Tex", sex.btnBoy.sprite.name + " " + sex.btnGirl.sprite.name);
        sex.Confirm();
        // Confirm closes the sex sub-panel and updates all three labels.
        Assert.False(sex.gameObject.activeSelf);
        Assert.Equal("豆豆|2020-5-17|小公主", Label(baby, 1) + "|" + Label(baby, 2) + "|" + Label(baby, 3));
        // Restart clears everything but the data folder, so the same labels afterwards show the
        // values were read back from PlayerPrefs.
        Restart();
        baby = ParentsCenterScene.Load().panelBabyInfo;
        SceneParentsCenter.instance.panelMainMenu.OnMenuCli(2);
        Assert.Equal("豆豆|2020-5-17|小公主", Label(baby, 1) + "|" + Label(baby, 2) + "|" + Label(baby, 3));
    }

    [Fact]
    public void CancelKeepsTheOldValuesAndBackClosesTheOpenSubPanelFirst() {
        // Saved values are preset under the keys the panels read; sex 2 is the girl, as the girl's
        // _1 sprite shows.
        PlayerPrefs.SetString("name", "豆豆");
        PlayerPrefs.SetInt("year", 2020);
        PlayerPrefs.SetInt("month", 5);
        PlayerPrefs.SetInt("day", 17);
        PlayerPrefs.SetInt("sex", 2);
        var s = ParentsCenterScene.Load();
        var baby = s.panelBabyInfo;
        s.panelMainMenu.OnMenuCli(2);
        baby.OnMenuCli(1);
        Assert.Equal("豆豆", baby.panelSetName.inputField.text);
        baby.panelSetName.inputField.text = "乐乐";
        // Each Cancel closes its sub-panel without writing, so the saved values and the labels
        // keep the preset values.
        baby.panelSetName.Cancel();
        baby.OnMenuCli(2);
        var year = baby.panelSetBirthday.dateSelector.yearScroll;
        Assert.Equal(2020, year.GetCurr());
        year.SetCurr(2021);
        baby.panelSetBirthday.Cancel();
        baby.OnMenuCli(3);
        Assert.Equal("btnGirl1Tex", baby.panelSetSex.btnGirl.sprite.name);
        baby.panelSetSex.OnBtnCli(1);
        baby.panelSetSex.Cancel();
        Assert.Equal("豆豆|2020|2", PlayerPrefs.GetString("name") + "|" + PlayerPrefs.GetInt("year") + "|" + PlayerPrefs.GetInt("sex"));
        Assert.Equal("豆豆|2020-5-17|小公主", Label(baby, 1) + "|" + Label(baby, 2) + "|" + Label(baby, 3));
        baby.OnMenuCli(3);
        // The first Close shuts only the open sex sub-panel and the second closes the baby page,
        // bringing the menu back.
        baby.Close();
        Assert.False(baby.panelSetSex.gameObject.activeSelf);
        Assert.True(baby.gameObject.activeSelf);
        baby.Close();
        Assert.False(baby.gameObject.activeSelf);
        Assert.True(s.panelMainMenu.gameObject.activeSelf);
    }

    [Fact]
    public void PlayTimeIsSavedTickedAndAppliedToTheRunningLockAtOnce() {
        ChildTimeLock.Create();
        var s = ParentsCenterScene.Load();
        var rest = s.panelSetRest;
        var clocks = new[] { rest.clock1, rest.clock2, rest.clock3 };
        void Ticked(int n) {
            // Interval n of 1, 2, 3 saves MaxPlayTime 15, 30 or 60, and 15 is read when nothing is
            // saved. The chosen clock shows its _1 sprite, the others their _2 sprite, and gou
            // sits at the chosen clock's x.
            Assert.Equal(new[] { 15, 30, 60 }[n - 1], PlayerPrefs.GetInt("MaxPlayTime", 15));
            for (int i = 0; i < 3; i++) Assert.Equal("pic" + (i + 1) + (i == n - 1 ? "_1" : "_2"), clocks[i].sprite.name);
            Assert.Equal(clocks[n - 1].transform.localPosition.x, rest.gou.localPosition.x);
        }
        Assert.Equal("每隔15分钟休息一次", Label(s.panelMainMenu, 3));
        s.panelMainMenu.OnMenuCli(3);
        Ticked(1);
        // Picking 3, then 1, then 2 leaves interval 2, which is 30 minutes once the page closes.
        foreach (int n in new[] { 3, 1, 2 }) {
            rest.OnTimeIntervalCli(n);
            Ticked(n);
        }
        rest.Close();
        Assert.Equal("每隔30分钟休息一次", Label(s.panelMainMenu, 3));
        // 960 s is past 15 minutes but under 30, and no lock follows, so the new limit already
        // applies to the lock that was running.
        Host.RunSeconds(960, 1f);
        Assert.Equal("ParentsCenter", Host.LoadedLevel);
        Assert.False(ChildTimeLock.timeIsUp);
    }

    [Fact]
    public void FeedbackReachesTheServerAndTheThanksAlertGoes() {
        var s = ParentsCenterScene.Load();
        var f = s.panelFeedback;
        s.panelMainMenu.OnMenuCli(7);
        f.content.text = "卡片很好玩";
        f.contact.text = "13800000000";
        int n = Received.Count;
        // The thanks alert appears a frame after Submit, while the post reaches the server on its
        // own schedule, so WaitFor polls until a new entry arrives.
        f.Submit();
        Host.Frame();
        Assert.Equal("提交成功，感谢您的反馈！", Alerted(f));
        WaitFor(() => Received.Count > n);
        Dictionary<string, string> got;
        lock (Received) got = Received[n];
        // The server receives the text under content and the contact under mobile.
        Assert.Equal("卡片很好玩|13800000000", got["content"] + "|" + got["mobile"]);
        // The alert removes itself within a second.
        Host.RunSeconds(1);
        Assert.True(f.transform.FindChild("SimpleAlert(Clone)") == null);
    }

    [Fact]
    public void EmptyContentOrNoNetworkGivesItsAlertAndSendsNothing() {
        var s = ParentsCenterScene.Load();
        var f = s.panelFeedback;
        s.panelMainMenu.OnMenuCli(7);
        int n = Received.Count;
        f.contact.text = "13800000000";
        f.Submit();
        // Empty content raises its alert at once and sends nothing.
        Assert.Equal("未填写任何信息！", Alerted(f));
        Host.RunSeconds(1);
        f.content.text = "卡片很好玩";
        // With content filled in but the network marked unreachable, Submit raises the network
        // alert instead.
        Application.internetReachability = NetworkReachability.NotReachable;
        f.Submit();
        Assert.Equal("网络不可用，无法提交！", Alerted(f));
        // The 300 ms wait gives any request that did go out time to reach the server before the
        // count is checked.
        System.Threading.Thread.Sleep(300);
        Host.Frame();
        Assert.Equal(n, Received.Count);
    }
}
