/*
 * Each test pins down one rule that the full game flows depend on, using the same GameTest setup.
 * The rules are: how the level table is parsed, what an outfit needs before grading, the star
 * levels and the saved best, when chapter nine unlocks, when reward icons unlock, which body parts
 * show with which pieces, how icons switch in a list, and where the monologue starts again. Most
 * of them drive the wardrobe through clicks, as JobTests does.
 */
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the jobs rest on, each branch once.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Calling Initiate twice still leaves nine rows, so a second call does not add the rows again.
    /// Chapter 1's star levels are 2, 4 and 5, and brackets are stripped from its wanted list.
    /// Chapter 9's list holds at least eight entries.
    /// </summary>
    [Fact]
    public void LevelTableSplitsStarStandardAndStripsStarMatchBrackets()
    {
        LevelTableParse.Initiate();
        LevelTableParse.Initiate();
        Assert.Equal(9, LevelTableParse.levelList.Count);
        var first = LevelTableParse.levelList[0];
        Assert.Equal((2, 4, 5), (first.oneStar, first.twoStar, first.threeStar));
        Assert.Equal(new[] { "w10009_Bang", "Coat01", "Shirt01", "Bottoms01", "Shoes01" }, first.starMatchList);
        var last = LevelTableParse.levelList[8];
        Assert.Equal((9, "Map09", 3, 5, 7), (last.no, last.map, last.oneStar, last.twoStar, last.threeStar));
        Assert.Equal("w10007_Bang", last.starMatchList[0]);
        Assert.Equal("Handheld03", last.starMatchList[7]);
    }

    /// <summary>
    /// Bottoms alone are refused and the wardrobe stays open. After they are taken off, a coat
    /// alone is refused too, so grading needs bottoms with a shirt or a coat.
    /// </summary>
    [Fact]
    public void GradingNeedsAShirtOrCoatWithBottoms()
    {
        EnterWardrobe(1);
        Dress("Bottoms", 1);
        Click("Canvas/Ui003/Button");
        Wait(0.3f);
        Assert.True(Active("Canvas/LayerDialog/DialogTip"));
        Assert.True(Active("Canvas/Ui003"));
        Click("Canvas/LayerDialog/DialogTip");
        Wait(0.3f);
        Assert.False(Active("Canvas/LayerDialog/DialogTip"));

        Click(Icon("Bottoms", 1));
        Dress("Coat", 1);
        Click("Canvas/Ui003/Button");
        Wait(0.3f);
        Assert.True(Active("Canvas/LayerDialog/DialogTip"));
    }

    /// <summary>Chapter 1: below 2 matches no star, 2-3 one, 4 two; a worse result keeps the saved best.</summary>
    [Fact]
    public void StarBandsAndTheSavedBestIsKept()
    {
        // Chapter 1 is saved at three stars first, so every later grade is worse. Coat 1 and
        // Bottoms 2 make one match, which gives start0 and the hint button.
        SavePrefs(("chapter1StarCount", 3));
        EnterWardrobe(1);
        Dress("Coat", 1);
        Dress("Bottoms", 2);
        Grade();
        Assert.Equal(1, Logged("Spine: Start plays start0"));
        Assert.True(Active("Canvas/Ui004/Button_1/Button_no"));

        // Retry keeps the outfit. With the shirt added there are two matches, which gives one
        // star: continue is offered and the hint button is still shown.
        Click("Canvas/Ui004/Button/Button_no");
        Click("Canvas/LayerMonolog/ButtonSkip");
        Dress("Shirt", 1);
        Grade();
        Assert.Equal(1, Logged("Spine: Start plays start1"));
        Assert.True(Active("Canvas/Ui004/Button/Button_ok"));
        Assert.True(Active("Canvas/Ui004/Button_1/Button_no"));

        // After ok resets the figure, four wanted pieces reach two stars. The saved 3 and the lit
        // third star stay.
        Click("Canvas/Ui004/Button/Button_ok");
        OpenChapter(1);
        Click("Canvas/LayerMonolog/ButtonSkip");
        Dress("Hair", 2);
        Dress("Coat", 1);
        Dress("Shirt", 1);
        Dress("Bottoms", 1);
        Grade();
        Assert.Equal(1, Logged("Spine: Start plays start2"));
        Assert.Equal(3, PlayerPrefs.GetInt("chapter1StarCount"));
        Assert.True(Host.Find("Canvas/Ui002/Panel/Button1/star/star3").activeSelf);
    }

    [Theory]
    [InlineData(3, 3, true)]
    [InlineData(3, 2, false)]
    [InlineData(2, 3, false)]
    public void ChapterNineUncoversOnlyWithThreeStarsInChaptersOneToEight(int chapter1Stars, int chapter8Stars, bool uncovered)
    {
        // Chapters 2 to 7 always have three stars, so chapter 8 is uncovered in every row. Only
        // when chapter 1 and chapter 8 both have three stars does chapter 9 open. Otherwise
        // clicking it stays in chapter select and shows the notice.
        SavePrefs(("chapter1StarCount", chapter1Stars), ("chapter2StarCount", 3), ("chapter3StarCount", 3), ("chapter4StarCount", 3),
            ("chapter5StarCount", 3), ("chapter6StarCount", 3), ("chapter7StarCount", 3), ("chapter8StarCount", chapter8Stars));
        EnterGame();
        Assert.Equal(!uncovered, Active("Canvas/Ui002/Panel/Button9/reverse"));
        Assert.False(Active("Canvas/Ui002/Panel/Button8/reverse"));
        OpenChapter(9);
        Assert.Equal(!uncovered, Active("Canvas/Ui002"));
        Assert.Equal(!uncovered, Active("Canvas/Ui002/Button"));
        if (uncovered) Assert.Equal("Starlight Gala", TextAt("Canvas/Ui003/Title/Text"));
    }

    /// <summary>A chapter-nine reward is locked while its key is missing (then written 0) or 0, shown at 1 or any other value.</summary>
    [Fact]
    public void RewardIconsFollowTheirUnlockKey()
    {
        // w10007_Bang and Coat03 at 1, and Hat03 at 2, are unlocked. Shirt03 at 0 stays locked.
        // Socks03 was never saved, so it stays locked and is written as 0.
        SavePrefs(("w10007_Bang", 1), ("Coat03", 1), ("Hat03", 2), ("Shirt03", 0));
        EnterWardrobe(1);
        Assert.Equal("Icon1000701", ManagerHair.hairIconList.Last().GetComponent<Image>().sprite.name);
        Assert.Equal(3, ManagerCoat.coatIconList.Count);
        Assert.Equal(3, ManagerHat.hatIconList.Count);
        Assert.Equal(2, ManagerShirt.shirtIconList.Count);
        Assert.Equal(2, ManagerSocks.socksIconList.Count);
        Assert.Equal(0, PlayerPrefs.GetInt("Socks03"));
    }

    [Fact]
    public void PajamasShowOnlyWithNoCoatShirtOrBottomsAndAHandheldHidesTheHand()
    {
        EnterWardrobe(1);
        // Socks alone leave pajamas on. A coat swaps them for bra and underwear. Dress on an open
        // tab only clicks, so the second Coat 1 takes the coat off while the bottoms still keep
        // pajamas away.
        Dress("Socks", 1);
        Assert.Contains("Pajamas", Worn("Ontology"));
        Dress("Coat", 1);
        Assert.DoesNotContain("Pajamas", Worn("Ontology"));
        Assert.Contains("Bra", Worn("Ontology"));
        Assert.Contains("Underwear", Worn("Ontology"));
        Dress("Bottoms", 1);
        Dress("Coat", 1);
        Assert.DoesNotContain("Pajamas", Worn("Ontology"));
        Dress("Bottoms", 1);
        Assert.Contains("Pajamas", Worn("Ontology"));
        Assert.DoesNotContain("Bra", Worn("Ontology"));

        // Any handheld hides the hand, and switching handhelds keeps it hidden. Taking the last
        // one off brings the hand back.
        Dress("Handheld", 1);
        Assert.DoesNotContain("Hand", Worn("Ontology"));
        Click(Icon("Handheld", 2));
        Assert.Equal(new[] { "Handheld02" }, Worn("Ontology/Handheld"));
        Assert.DoesNotContain("Hand", Worn("Ontology"));
        Click(Icon("Handheld", 2));
        Assert.Contains("Hand", Worn("Ontology"));
    }

    /// <summary>Switching icons turns the old one off before the new one on, so only the new piece stays.</summary>
    [Fact]
    public void SwitchingIconsInAListLeavesOnlyTheNewPieceAndMark()
    {
        EnterWardrobe(1);
        // Toggle.isOn tells the group before it fires its own event. Icon 1's handler therefore
        // runs with false before icon 2's runs with true, and only FaceWings02 is left.
        Dress("Makeup", 1);
        Click(Icon("Makeup", 2));
        Assert.Equal(new[] { "FaceWings02" }, Worn("Head/FaceWings"));
        Assert.False(Host.Find(Icon("Makeup", 1)).GetComponent<Toggle>().isOn);
        Assert.False(Active(Icon("Makeup", 1) + "/Image"));
        Assert.True(Active(Icon("Makeup", 2) + "/Image"));

        // Going from hair 3 to hair 1 replaces every w10010 part with the matching w10008 part.
        Dress("Hair", 3);
        Click(Icon("Hair", 1));
        Assert.Equal(new[] { "w10008_Bang" }, Worn("Head/Bang"));
        Assert.Equal(new[] { "w10008_HairBefore" }, Worn("Head/HairBefore"));
    }

    [Fact]
    public void MonologueStartsAgainAtItsSecondLineAfterASkip()
    {
        EnterGame();
        OpenChapter(1);
        Click("Canvas/LayerMonolog");
        Click("Canvas/LayerMonolog");
        Click("Canvas/LayerMonolog");
        Assert.Equal("I want to look fresh but not too formal.", TextAt("Canvas/LayerMonolog/Image/Text"));
        Click("Canvas/LayerMonolog/ButtonSkip");
        Assert.False(Active("Canvas/LayerMonolog"));
        Click("Canvas/Ui003/Exit");
        OpenChapter(1);
        Click("Canvas/LayerMonolog");
        Click("Canvas/LayerMonolog");
        Click("Canvas/LayerMonolog");
        Assert.Equal("I want to look fresh but not too formal.", TextAt("Canvas/LayerMonolog/Image/Text"));
    }
}
