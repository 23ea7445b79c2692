/*
 * Each test plays one part of the game from the first scene, through GameTest's helpers. It clicks
 * objects by their paths in the scene hierarchy and moves simulated time on with Wait and Frame.
 * Then it checks which objects are active, the text and sprites they show, the PlayerPrefs values,
 * and the lines Host logged. The base constructor resets Host and clears the static level list, so
 * every test starts from the same state. Logged counts exact matches over the whole test, so a
 * count also includes lines from earlier steps.
 */
using System.IO;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game, through the scenes the example builds.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Button2 and Button9 leave the first scene in place, and only Button1 changes the scene.
    /// Click runs one frame, and that frame is enough for the requested scene to replace
    /// Canvas/Select.
    /// </summary>
    [Fact]
    public void FirstSceneLoadsTheMonologueSceneFromButton1()
    {
        Click("Canvas/Select/Button2");
        Click("Canvas/Select/Button9");
        // The two clicks together must have logged exactly two lines that read "1".
        Assert.Equal(2, Logged("1"));
        Assert.NotNull(Host.Find("Canvas/Select"));

        Click("Canvas/Select/Button1");
        Assert.Null(Host.Find("Canvas/Select"));
        Assert.True(Active("Canvas/Begin"));
    }

    /// <summary>
    /// Nine matches the nine rows of the level table, which RuleTests also counts.
    /// </summary>
    [Fact]
    public void StartPanelReadsTheLevelsAndShrinksAwayToChapterSelect()
    {
        LoadGame();
        Assert.Equal(9, Host.Find("Canvas/Begin").GetComponent<ControllerStart>().levelList.Count);

        // The panel stays active while it shrinks. After 0.3 s it is hidden, and its x scale must
        // be back at 1 by then.
        Click("Canvas/Begin/In");
        Assert.True(Active("Canvas/Begin"));
        Wait(0.3f);
        Assert.False(Active("Canvas/Begin"));
        Assert.Equal(1f, Host.Find("Canvas/Begin").transform.localScale.x);
        Assert.True(Active("Canvas/Ui002"));
    }

    /// <summary>
    /// The quit dialog grows in over 0.3 s. Its scale is compared to two decimal places because
    /// animated values only come near 1.
    /// </summary>
    [Fact]
    public void QuitDialogCancelsAndQuits()
    {
        LoadGame();
        Click("Canvas/Begin/Exit");
        Wait(0.3f);
        Assert.True(Active("Canvas/LayerQuit"));
        Assert.Equal(1f, Host.Find("Canvas/LayerQuit").transform.localScale.x, 2);
        Click("Canvas/LayerQuit/Image/ButtonCancel");
        Wait(0.3f);
        Assert.False(Active("Canvas/LayerQuit"));

        // Chapter select has its own Exit, which opens the same dialog. OK sets Host.HasQuit
        // straight away, and this path is expected to log the session-end line twice.
        Click("Canvas/Begin/In");
        Wait(0.3f);
        Click("Canvas/Ui002/Exit");
        Wait(0.3f);
        Click("Canvas/LayerQuit/Image/ButtonOk");
        Assert.True(Host.HasQuit);
        Assert.Equal(2, Logged("TalkingData: session end"));
    }

    /// <summary>
    /// A saved value of 2 lights only the first two stars. With stars saved in chapter 1, chapter
    /// 2's cover is off. Chapter 3 stays covered because chapter 2 has no stars, and chapter 9
    /// stays covered too.
    /// </summary>
    [Fact]
    public void ChapterSelectShowsTitlesSavedStarsAndCovers()
    {
        SavePrefs(("chapter1StarCount", 2));
        EnterGame();
        Assert.Equal("First Day", TextAt("Canvas/Ui002/Panel/Button1/Picture/Text"));
        Assert.Equal("Starlight Gala", TextAt("Canvas/Ui002/Panel/Button9/Picture/Text"));
        Assert.True(Active("Canvas/Ui002/Panel/Button1/star/star1"));
        Assert.True(Active("Canvas/Ui002/Panel/Button1/star/star2"));
        Assert.False(Active("Canvas/Ui002/Panel/Button1/star/star3"));
        Assert.False(Active("Canvas/Ui002/Panel/Button2/reverse"));
        Assert.True(Active("Canvas/Ui002/Panel/Button3/reverse"));
        Assert.True(Active("Canvas/Ui002/Panel/Button9/reverse"));
    }

    /// <summary>
    /// With nothing saved, chapter 2 is still locked, so clicking it leaves chapter select on
    /// screen.
    /// </summary>
    [Fact]
    public void OpeningAChapterSetsTitleMapAndTypesTheFirstLine()
    {
        EnterGame();
        Click("Canvas/Ui002/Panel/Button2");
        Wait(0.5f);
        Assert.True(Active("Canvas/Ui002"));

        // A covered chapter 9 only brings up Ui002/Button, and clicking that button hides it
        // again.
        Click("Canvas/Ui002/Panel/Button9");
        Wait(0.3f);
        Assert.True(Active("Canvas/Ui002/Button"));
        Click("Canvas/Ui002/Button");
        Wait(0.3f);
        Assert.False(Active("Canvas/Ui002/Button"));

        Click("Canvas/Ui002/Panel/Button1");
        Wait(0.3f);
        Assert.False(Active("Canvas/Ui002"));
        Assert.Equal("First Day", TextAt("Canvas/Ui003/Title/Text"));
        Assert.Equal("Map01", SpriteAt("Canvas/Ui004/ImageMap"));
        // Assert.StartsWith takes the expected prefix first. Here the typed text is that prefix of
        // the full line, and NotEqual proves that typing has not finished after 0.2 s. Three more
        // seconds type the whole line.
        Wait(0.2f);
        string typed = TextAt("Canvas/LayerMonolog/Image/Text");
        Assert.NotEmpty(typed);
        Assert.StartsWith(typed, "It is my first day in the city.");
        Assert.NotEqual("It is my first day in the city.", typed);
        Wait(3f);
        Assert.Equal("It is my first day in the city.", TextAt("Canvas/LayerMonolog/Image/Text"));
    }

    /// <summary>
    /// While a line is typing, a click finishes it at once. On a finished line, a click moves to
    /// the next line, which starts typing. Click runs only one frame, so each line is still partial
    /// until the next click.
    /// </summary>
    [Fact]
    public void MonologueCompletesAdvancesAndCloses()
    {
        EnterGame();
        OpenChapter(1);
        Click("Canvas/LayerMonolog");
        Assert.Equal("It is my first day in the city.", TextAt("Canvas/LayerMonolog/Image/Text"));
        Click("Canvas/LayerMonolog");
        Wait(0.1f);
        Assert.StartsWith(TextAt("Canvas/LayerMonolog/Image/Text"), "I want to look fresh but not too formal.");
        Click("Canvas/LayerMonolog");
        Assert.Equal("I want to look fresh but not too formal.", TextAt("Canvas/LayerMonolog/Image/Text"));
        // One click moves to the third line and the next finishes it. A click on the finished last
        // line closes the monologue and its background and shows the wardrobe.
        Click("Canvas/LayerMonolog");
        Click("Canvas/LayerMonolog");
        Assert.Equal("A coat, a shirt and jeans should do.", TextAt("Canvas/LayerMonolog/Image/Text"));
        Assert.True(Active("Canvas/LayerMonolog"));
        Click("Canvas/LayerMonolog");
        Assert.False(Active("Canvas/LayerMonolog"));
        Assert.False(Active("Canvas/BgMonolog"));
        Assert.True(Active("Canvas/Ui003"));
    }

    /// <summary>
    /// The task dialog joins all the chapter's lines with a blank line between each pair.
    /// </summary>
    [Fact]
    public void TaskDialogJoinsTheLinesAndCloses()
    {
        EnterWardrobe(1);
        Click("Canvas/Ui003/Task");
        Wait(0.3f);
        Assert.Equal("It is my first day in the city.\n\nI want to look fresh but not too formal.\n\nA coat, a shirt and jeans should do.",
            TextAt("Canvas/LayerDialog/DialogTask/Image/Text"));
        Click("Canvas/LayerDialog/DialogTask/Image/ButtonClose");
        Wait(0.3f);
        Assert.False(Active("Canvas/LayerDialog/DialogTask"));

        // Clicking the dialog's own background also closes it, just as the close button does.
        Click("Canvas/Ui003/Task");
        Wait(0.3f);
        Click("Canvas/LayerDialog/DialogTask");
        Wait(0.3f);
        Assert.False(Active("Canvas/LayerDialog/DialogTask"));
    }

    /// <summary>
    /// Chapter 1 has three hair icons but two coat, necklace and handheld icons each. The missing
    /// third item is a reward whose key is 0 or, like Handheld03, was absent and has now been
    /// written.
    /// </summary>
    [Fact]
    public void WardrobeListsGetAnIconPerItemButLockedRewards()
    {
        EnterWardrobe(1);
        Assert.Equal(new[] { "Icon2000101", "Icon2000102", "Icon2000103" }, ManagerHair.hairIconList.Select(i => i.GetComponent<Image>().sprite.name));
        Assert.Equal(2, ManagerCoat.coatIconList.Count);
        Assert.Equal(2, ManagerNecklace.necklaceIconList.Count);
        Assert.Equal(2, ManagerHandheld.handheldIconList.Count);
        Assert.Equal(0, PlayerPrefs.GetInt("Coat03"));
        Assert.True(PlayerPrefs.HasKey("Handheld03"));
        Assert.Equal("Trench Coat", TextAt(Icon("Coat", 1) + "/Text"));

        // Reloading the scene takes one frame for the swap and one for the new scripts to start.
        // The static lists are filled again rather than added to: three coat entries, two icons
        // and no third icon object.
        SceneManager.LoadScene("SceneMonologue");
        Host.Frame();
        Host.Frame();
        Assert.Equal(3, ManagerCoat.coatList.Count);
        Assert.Equal(2, ManagerCoat.coatIconList.Count);
        Assert.Null(Host.Find(Icon("Coat", 3)));
    }

    [Fact]
    public void TabsShowTheirListAndHideTheOneBefore()
    {
        EnterWardrobe(1);
        Click(Tips + "Coat");
        Assert.True(Active(Tips + "Coat/ScrollRect"));
        Click(Tips + "Shirt");
        Assert.True(Active(Tips + "Shirt/ScrollRect"));
        Assert.False(Active(Tips + "Coat/ScrollRect"));
    }

    /// <summary>
    /// Dress opens the tab only when its list is hidden. A later Click on the same icon toggles it
    /// off. Hair icon 3 switches all three hair parts to w10010.
    /// </summary>
    [Fact]
    public void DressingPutsOnAPieceAndASecondClickTakesItOff()
    {
        EnterWardrobe(1);
        Dress("Hair", 3);
        Assert.Equal(new[] { "w10010_Bang" }, Worn("Head/Bang"));
        Assert.Equal(new[] { "w10010_HairBefore" }, Worn("Head/HairBefore"));
        Assert.Equal(new[] { "w10010_HairBehind" }, Worn("Behind/HairBehind"));

        Dress("Shirt", 2);
        Assert.Equal(new[] { "Shirt02" }, Worn("Ontology/Shirt"));
        Assert.True(Active(Icon("Shirt", 2) + "/Image"));
        // The second click on the worn icon takes the piece off and hides the icon's check mark.
        Click(Icon("Shirt", 2));
        Assert.Empty(Worn("Ontology/Shirt"));
        Assert.False(Active(Icon("Shirt", 2) + "/Image"));
    }

    /// <summary>
    /// A shirt alone, without bottoms, fails the grading rule, so only the tip dialog opens.
    /// </summary>
    [Fact]
    public void GradingCountsWantedPiecesIntoStarsAndSavesTheBest()
    {
        EnterWardrobe(1);
        Dress("Shirt", 1);
        Click("Canvas/Ui003/Button");
        Wait(0.3f);
        Assert.True(Active("Canvas/LayerDialog/DialogTip"));
        Click("Canvas/LayerDialog/DialogTip/Image/Button");
        Wait(0.3f);
        Assert.False(Active("Canvas/LayerDialog/DialogTip"));

        // The shirt stays on, so these four pieces complete chapter 1's five wanted pieces. Five
        // matches reach the three-star level of 5, which plays start3 and shows both ok buttons.
        Dress("Hair", 2);
        Dress("Coat", 1);
        Dress("Bottoms", 1);
        Dress("Shoes", 1);
        Grade();
        Assert.False(Active("Canvas/Ui003"));
        Assert.Equal(1, Logged("Spine: Start plays start3"));
        Assert.True(Active("Canvas/Ui004/Button/Button_ok"));
        Assert.False(Active("Canvas/Ui004/Button/Button_no"));
        Assert.True(Active("Canvas/Ui004/Button_1/Button_ok"));
        Assert.False(Active("Canvas/Ui004/Button_1/Button_no"));
        Assert.Equal(3, PlayerPrefs.GetInt("chapter1StarCount"));
        // activeSelf is used because Ui002 is hidden while the result shows, and Active would
        // report false. Three stars light star3 and uncover chapter 2.
        Assert.True(Host.Find("Canvas/Ui002/Panel/Button1/star/star3").activeSelf);
        Assert.False(Host.Find("Canvas/Ui002/Panel/Button2/reverse").activeSelf);
    }

    /// <summary>
    /// Coat 2 and Bottoms 2 match none of the wanted pieces. Zero stars show the retry button
    /// instead of ok.
    /// </summary>
    [Fact]
    public void AfterGradingRetryShowsTheFirstLineAndContinueResets()
    {
        EnterWardrobe(1);
        Dress("Coat", 2);
        Dress("Bottoms", 2);
        Grade();
        Assert.True(Active("Canvas/Ui004/Button/Button_no"));
        // Retry brings back the monologue over the wardrobe, with the first line already complete
        // after 3 s, and hides the result buttons.
        Click("Canvas/Ui004/Button/Button_no");
        Wait(3f);
        Assert.True(Active("Canvas/LayerMonolog"));
        Assert.True(Active("Canvas/Ui003"));
        Assert.Equal("It is my first day in the city.", TextAt("Canvas/LayerMonolog/Image/Text"));
        Assert.False(Active("Canvas/Ui004/Button/Button_no"));

        // After a skip, a full three-star outfit and grading, ok returns to chapter select with
        // the figure reset.
        Click("Canvas/LayerMonolog/ButtonSkip");
        DressForThreeStars();
        Grade();
        Click("Canvas/Ui004/Button/Button_ok");
        Assert.True(Active("Canvas/Ui002"));
        AssertResetFigure();
    }

    [Fact]
    public void ExitFromTheWardrobeClearsAndResets()
    {
        EnterWardrobe(1);
        DressForThreeStars();
        Dress("Handheld", 1);
        Click("Canvas/Ui003/Exit");
        Assert.True(Active("Canvas/Ui002"));
        AssertResetFigure();
    }

    /// <summary>
    /// This is the reset state: w10008 hair, no coat or shoes, and pajamas with no bra, because no
    /// coat, shirt or bottoms is on. The hair list is closed and no coat or hair icon is toggled
    /// on.
    /// </summary>
    void AssertResetFigure()
    {
        Assert.Equal(new[] { "w10008_Bang" }, Worn("Head/Bang"));
        Assert.Equal(new[] { "w10008_HairBehind" }, Worn("Behind/HairBehind"));
        Assert.Empty(Worn("Ontology/Coat"));
        Assert.Empty(Worn("Ontology/Shoes"));
        Assert.Contains("Pajamas", Worn("Ontology"));
        Assert.DoesNotContain("Bra", Worn("Ontology"));
        Assert.False(Active(Tips + "Hair/ScrollRect"));
        Assert.All(ManagerCoat.coatIconList.Concat(ManagerHair.hairIconList), icon => Assert.False(icon.GetComponent<Toggle>().isOn));
    }

    /// <summary>
    /// One match, fewer than chapter 1's two, gives no star, so Button_1/Button_no offers the hint
    /// ad.
    /// </summary>
    [Fact]
    public void HintAdShowsOneWantedPieceOfTheChapter()
    {
        EnterWardrobe(1);
        Dress("Coat", 1);
        Dress("Bottoms", 2);
        Grade();
        // The button hides at once, but the tip waits for the ad's TGSDK.AdSeconds of 0.5 s.
        // Wait(1f) lets the scheduled reward run.
        Click("Canvas/Ui004/Button_1/Button_no");
        Assert.False(Active("Canvas/Ui004/Button_1/Button_no"));
        Assert.False(Active("Canvas/LayerTip"));
        Wait(1f);
        Assert.True(Active("Canvas/LayerTip/Image/Image"));
        Assert.False(Active("Canvas/LayerTip/Image/ImageDis"));
        // The hint picks one wanted piece, and the test accepts any of the five. The two arrays
        // pair each icon with its intro by position, so the index found in the first array selects
        // the expected text.
        string[] wanted = { "Icon2000102", "Icon2000301", "Icon2000401", "Icon2000501", "Icon2000701" };
        int shown = System.Array.IndexOf(wanted, SpriteAt("Canvas/LayerTip/Image/Image"));
        Assert.True(shown >= 0);
        string[] intros = { "A neat bob with a straight fringe.", "The coat: trench coat.", "The shirt: white blouse.", "The bottoms: blue jeans.", "The shoes: sneakers." };
        Assert.Equal(intros[shown], TextAt("Canvas/LayerTip/Image/Text"));
        Click("Canvas/LayerTip/Image/Button");
        Wait(0.3f);
        Assert.False(Active("Canvas/LayerTip"));
    }

    [Fact]
    public void PrizeAdUnlocksTheChaptersRewardOnce()
    {
        EnterWardrobe(1);
        DressForThreeStars();
        Grade();
        // At three stars, Button_1/Button_ok plays the prize ad. After 0.5 s it writes 1 to the
        // reward key and to threeStar1, shows the tip with the reward icon, and replaces the hair
        // list's last icon.
        Click("Canvas/Ui004/Button_1/Button_ok");
        Wait(1f);
        Assert.Equal(1, PlayerPrefs.GetInt("w10007_Bang"));
        Assert.Equal(1, PlayerPrefs.GetInt("threeStar1"));
        Assert.Equal("获得新装束", TextAt("Canvas/LayerTip/Image/Text"));
        Assert.Equal("Icon1000701", SpriteAt("Canvas/LayerTip/Image/ImageDis"));
        Assert.Equal("Icon1000701", ManagerHair.hairIconList.Last().GetComponent<Image>().sprite.name);

        Click("Canvas/LayerTip/Image/Button");
        // Continuing and reopening chapter 1 puts the reward in hair slot 4, where it can be worn.
        Click("Canvas/Ui004/Button/Button_ok");
        OpenChapter(1);
        Click("Canvas/LayerMonolog/ButtonSkip");
        Dress("Hair", 4);
        Assert.Equal(new[] { "w10007_Bang" }, Worn("Head/Bang"));
        DressForThreeStars();
        Grade();
        // Because threeStar1 is now 1, another three-star result shows ok but no second prize
        // button.
        Assert.True(Active("Canvas/Ui004/Button/Button_ok"));
        Assert.False(Active("Canvas/Ui004/Button_1/Button_ok"));
    }

    /// <summary>
    /// The options slide in over 0.5 s and hide the Photo button. Cancel slides them back and
    /// returns Border to x 0.
    /// </summary>
    [Fact]
    public void PhotoSavesTheScreenFlashesAndShowsIt()
    {
        EnterWardrobe(1);
        Click("Canvas/Ui003/Photo");
        Wait(0.5f);
        Assert.True(Active("Canvas/Ui003/Options"));
        Assert.False(Active("Canvas/Ui003/Photo"));
        Click("Canvas/Ui003/Options/ButtonCancel");
        Wait(0.5f);
        Assert.False(Active("Canvas/Ui003/Options"));
        Assert.True(Active("Canvas/Ui003/Photo"));
        Assert.Equal(0f, Host.Find("Canvas/Ui003/Border").transform.localPosition.x, 2);

        Click("Canvas/Ui003/Photo");
        Wait(0.5f);
        Click("Canvas/Ui003/Options/ButtonOK");
        // Shortly after OK, the mask's alpha is above 0.5 for the flash. Exactly one file is saved
        // in the test's data folder, and it starts with the PNG signature.
        Wait(0.4f);
        Assert.True(Host.Find("Canvas/ImageMask").GetComponent<Image>().material.color.a > 0.5f);
        string photo = Directory.GetFiles(dataPath, "*.png").Single();
        byte[] bytes = File.ReadAllBytes(photo);
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, bytes.Take(4));
        // By now the photo layer shows a sprite as wide as the screen, and the flash has faded to
        // alpha 0.
        Wait(0.5f);
        Assert.True(Active("Canvas/LayerPhoto"));
        Sprite shown = Host.Find("Canvas/LayerPhoto/ImagePhoto").GetComponent<Image>().sprite;
        Assert.Equal(Screen.width, shown.rect.width);
        Assert.Equal(0f, Host.Find("Canvas/ImageMask").GetComponent<Image>().material.color.a, 2);

        // Sure hides the photo layer and brings back the Photo button within 1 s.
        Click("Canvas/LayerPhoto/ButtonSure");
        Wait(1f);
        Assert.False(Active("Canvas/LayerPhoto"));
        Assert.True(Active("Canvas/Ui003/Photo"));
    }

    /// <summary>
    /// Single requires exactly one saved photo. Each of the three share buttons must log a line
    /// naming that file's full path exactly once.
    /// </summary>
    [Fact]
    public void ShareHandsTheSavedPhotoToEachPlatform()
    {
        EnterWardrobe(1);
        Click("Canvas/Ui003/Photo");
        Wait(0.5f);
        Click("Canvas/Ui003/Options/ButtonOK");
        Wait(1f);
        Click("Canvas/LayerPhoto/ToggleShare");
        Wait(0.2f);
        string photo = Directory.GetFiles(dataPath, "*.png").Single();
        Click("Canvas/LayerPhoto/ToggleShare/ButtonQQ");
        Click("Canvas/LayerPhoto/ToggleShare/ButtonWeChat");
        Click("Canvas/LayerPhoto/ToggleShare/ButtonMoment");
        Assert.Equal(1, Logged("Share: QQ gets " + photo));
        Assert.Equal(1, Logged("Share: WeChat gets " + photo));
        Assert.Equal(1, Logged("Share: WeChatMoments gets " + photo));
        // A second click on the share toggle hides its buttons again after 0.2 s.
        Click("Canvas/LayerPhoto/ToggleShare");
        Wait(0.2f);
        Assert.False(Active("Canvas/LayerPhoto/ToggleShare/ButtonQQ"));
        Assert.False(Active("Canvas/LayerPhoto/ToggleShare/ButtonMoment"));
    }

    /// <summary>
    /// Opening the album records exactly one exception. Dispose allows only exceptions whose stack
    /// trace contains ManageCell.Start, so this one comes from the cell template.
    /// </summary>
    [Fact]
    public void AlbumAddsCellsAndEnlargesAndRemovesThem()
    {
        EnterGame();
        Click("Canvas/Ui002/Photo");
        Assert.True(Active("Canvas/Photo"));
        Assert.False(Active("Canvas/Ui002"));
        Assert.Single(Host.Exceptions);
        // Pressing A on each of two frames adds two cells named Button1(Clone)0 and
        // Button1(Clone)1. A third frame runs before their text is read.
        Host.Key(KeyCode.A);
        Host.Frame();
        Host.Key(KeyCode.A);
        Host.Frame();
        Host.Frame();
        const string cells = "Canvas/Photo/GameObject/Photo1/Image/";
        Assert.NotEmpty(TextAt(cells + "Button1(Clone)0/Text"));
        // Clicking a cell removes it from the grid and from the cells map at once, and shows its
        // picture enlarged in Photo2. Delete then only hides Photo2.
        Click(cells + "Button1(Clone)1");
        Assert.Null(Host.Find(cells + "Button1(Clone)1"));
        Assert.True(Active(cells + "Button1(Clone)0"));
        ManagePhoto album = Host.Find("Canvas/Photo").GetComponent<ManagePhoto>();
        Assert.Equal(new[] { 0 }, album.cells.Keys);
        Assert.True(Active("Canvas/Photo/Photo2"));
        Assert.Equal("AlbumPicture", SpriteAt("Canvas/Photo/Photo2/Image"));
        Click("Canvas/Photo/Photo2/Delete");
        Assert.False(Active("Canvas/Photo/Photo2"));
        // The next cell is numbered 2, so the number of a removed cell is not used again. Clicking
        // it leaves only key 0.
        Host.Key(KeyCode.A);
        Host.Frame();
        Host.Frame();
        Click(cells + "Button1(Clone)2");
        Assert.Equal(new[] { 0 }, album.cells.Keys);
        Click("Canvas/Photo/Exit");
        Assert.True(Active("Canvas/Ui002"));
        // Leaving the album must not add a second exception.
        Assert.Single(Host.Exceptions);
    }

    /// <summary>
    /// Loading the game logs one session start and an anonymous account line. Losing focus ends the
    /// session, and getting focus back starts a second one.
    /// </summary>
    [Fact]
    public void AnalyticsSessionFollowsStartPauseFocusAndQuit()
    {
        const string start = "TalkingData: session start (app YOUR_TALKINGDATA_APP_ID, channel dordano)";
        LoadGame();
        Assert.Equal(1, Logged(start));
        Assert.Contains(Host.Logs, l => l.StartsWith("TalkingData: account") && l.EndsWith(" is ANONYMOUS"));
        Host.Focus(false);
        Assert.Equal(1, Logged("TalkingData: session end"));
        Assert.Equal(1, Logged(start));
        Host.Focus(true);
        Assert.Equal(2, Logged(start));
        // Quit acts on the next frame. It adds two session-end lines, which makes three in total.
        Application.Quit();
        Host.Frame();
        Assert.Equal(3, Logged("TalkingData: session end"));
    }
}
