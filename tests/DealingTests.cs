/*
 * Checks that each card generator deals its templates as pairs onto the positions in its
 * cardLocations field. That field is read by reflection, so one theory covers all five generator
 * types. A second test checks that the main menu attaches AdMobPlugin and logs the banner.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// Card dealing (cardGenerator4/8/12/20/24) and the ad banner.
public class DealingTests : Play
{
    public static IEnumerable<object[]> Tables()
    {
        return new[]
        {
            new object[] { "food4", typeof(cardGenerator4) }, new object[] { "flag8", typeof(cardGenerator8) },
            new object[] { "letter12", typeof(cardGenerator12) }, new object[] { "vehicle20", typeof(cardGenerator20) },
            new object[] { "challenge04_24_70", typeof(cardGenerator24) }
        };
    }

    [Theory]
    [MemberData(nameof(Tables))]
    public void EveryTemplateIsDealtTwiceOntoEveryPlace(string level, System.Type generator)
    {
        Load(level);
        // The generator type is a theory parameter, so its cardLocations field is fetched by
        // reflection and cast to UnityScript's Array.
        var places = (UnityScript.Lang.Array)generator.GetField("cardLocations").GetValue(Find("GameController").GetComponent(generator));
        // Only cards whose parent is a cardParent clone count as dealt, and their number sets the
        // table size.
        var cards = GameObject.FindGameObjectsWithTag("Cards").Where(c => c.transform.parent.name == "cardParent(Clone)").ToList();
        var size = cards.Count;

        // The first size entries of cardLocations must match the card positions one for one in
        // some order, so both sides are compared as sorted strings.
        Assert.Equal(Enumerable.Range(0, size).Select(i => places[i].ToString()).OrderBy(p => p), cards.Select(c => c.transform.position.ToString()).OrderBy(p => p));
        Assert.All(cards.GroupBy(c => c.name), pair => Assert.Equal(2, pair.Count()));
        Assert.Equal(size / 2, cards.Select(c => c.name).Distinct().Count());
        // Each dealt card's parent holds exactly one shadowPlane clone.
        Assert.All(cards, c => Assert.Single(c.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform)), t => t.name == "shadowPlane(Clone)"));

        // The allCards object exists right after loading and is gone within 0.1 seconds, while all
        // size cards remain on the table.
        Assert.Contains(Engine.Objects, o => o.name == "allCards");
        Engine.Run(0.1);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "allCards");
        Assert.Equal(size, Scenes.Cards().Count);
    }

    [Fact]
    public void TheMainMenuShowsTheAdBanner()
    {
        Load("mainScene");

        Assert.NotNull(Find("AdMob").GetComponent<AdMobPlugin>());
        Assert.Contains("ad banner shown", Events);
    }
}
