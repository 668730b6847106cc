/*
 * Checks the card catalogue served by CardStore.Instance, a card prefab's lookup of its card, and
 * the download dialog. The five colour getters, joined in red, blue, green, purple, yellow order,
 * must give back the whole cards array. CheckCards logs four lines per group. A CardInfo index
 * resolves to a card with its names and colour. Pressing OK destroys the dialog one frame later.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using ZalveNix;

public class CatalogueTests : EngineTest {
    [Fact]
    public void TheColourGroupsHoldTheirCardsInOrderAndCheckCardsLogsEach() {
        var s = CardStore.Instance;
        var groups = new[] { s.GetRedCards(), s.GetBlueCards(), s.GetGreenCards(), s.GetPurpleCards(), s.GetYellowCards() };
        var ends = new[] { "tiger", "rabbit", "crocodile", "rocket", "snake", "SUV", "shark", "polar bear", "crab", "pigeon" };
        Assert.Equal(s.cards, groups.SelectMany(g => g));
        Assert.Equal(new[] { 14, 18, 19, 20, 31 }, groups.Select(g => g.Length));
        Assert.Equal(ends, groups.SelectMany(g => new[] { g[0].name, g.Last().name }));
        // Group i holds only cards whose CardColor value is i, so the getter order follows the
        // enum order.
        for (int i = 0; i < 5; i++) Assert.All(groups[i], c => Assert.Equal((CardColor)i, c.color));
        // Writing into the returned array leaves the next GetRedCards result untouched, so each
        // call hands out its own array.
        groups[0][0] = null;
        Assert.Equal("tiger", s.GetRedCards()[0].name);
        CardStore.CheckCards();
        // For group i the expected lines are its colour, its count, and the names at ends[2i] and
        // ends[2i+1]; the first group yields tiger and rabbit.
        Assert.Equal(groups.SelectMany((g, i) => new[] { "Error: " + (CardColor)i, "Cards count: " + g.Length, "First: " + ends[2 * i], "Last: " + ends[2 * i + 1] }), Host.Log);
    }

    [Fact]
    public void ACardPrefabNamesItsCard() {
        // Catalogue index 71 is expected to be the yellow crab card.
        var prefab = Host.AddPrefab("crab", () => { var g = new GameObject("crab"); g.AddComponent<CardInfo>().cardIndex = 71; return g; });
        var model = new CardModel();
        Assert.Null(model.card);
        model.UpdateWithTarget(Object.Instantiate(prefab));
        Assert.Equal(("crab", "螃蟹", CardColor.Yellow), (model.card.name, model.card.chineseName, model.card.color));
    }

    [Fact]
    public void TheDownloadLinkOpensAndOkCloses() {
        var ui = Program.Ui("CardDownload", Program.CreateCanvas(), typeof(CardDownloadUI)).GetComponent<CardDownloadUI>();
        ui.DownloadLinkPressed();
        Assert.Equal(new[] { "http://cards.example/cards/" }, Host.OpenedUrls);
        ui.OKButtonPressed();
        // The dialog object still exists right after OK and only compares as destroyed after the
        // next frame, so the destroy is deferred.
        Assert.True(ui);
        Host.Frame();
        Assert.False(ui);
    }
}
