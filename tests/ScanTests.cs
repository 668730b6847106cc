using UnityEngine;
using Xunit;

public class ScanTests : EngineTest {
    [Fact]
    public void ATrialCardSeenShowsItsModelNamesAndScenery() {
        var controller = MainPlayScene.Load();
        Assert.Equal(MainPlayController.State.Play, controller.GetState());
        MainPlayScene.See("giraffe");
        var target = GameObject.Find("giraffe");
        Assert.NotNull(target.GetComponentInChildren<ModelControl>());
        Assert.Equal("长颈鹿", GameObject.Find("ChineseText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("giraffe", GameObject.Find("EnglishText").GetComponent<UnityEngine.UI.Text>().text);
        Host.Frames(2);
        Assert.Contains(Host.Sounds, c => c.name == "giraffe zh");
        Assert.NotNull(GameObject.Find("halo(Clone)"));
    }
}
