/*
 * Checks the menu and level buttons: which scenes they load, when level two unlocks from level
 * one's stars, the language choice and its texts, wiping progress, and when an ad is shown or the
 * back key quits. Each test starts from the menu (level 0) or level 1 with empty prefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void MenuAndLevelButtonsLoadTheirScenes()
    {
        Start(0);
        Assert.Equal(Color.gray, Get<Image>("level2").color);
        PlayerPrefs.SetInt("1star", 2);
        Run(1);
        // With two stars saved for level 1, "stars11" is lit and "stars12" stays gray after one
        // frame.
        Assert.Equal(Color.white, Get<Image>("stars11").color);
        Assert.Equal(Color.gray, Get<Image>("stars12").color);
        Click("level1");
        Assert.Equal(1, Application.loadedLevel);
        Click("close");
        Assert.Null(Find("startLevel"));
        Click("next");
        Assert.Equal(2, Application.loadedLevel);
        // Reload brings the money back to 0.
        Player.money = 5;
        Click("reload");
        Assert.Equal(0, Player.money);
        Click("menu");
        Assert.Equal(0, Application.loadedLevel);
    }

    /// <summary>
    /// Stars 1 to 3 open level two. Both 0 and 4 leave the menu loaded.
    /// </summary>
    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 2)]
    [InlineData(2, 2)]
    [InlineData(3, 2)]
    [InlineData(4, 0)]
    public void LevelTwoOpensWhenLevelOneHasOneToThreeStars(int stars, int loaded)
    {
        Start(0);
        PlayerPrefs.SetInt("1star", stars);
        Click("level2");
        Assert.Equal(loaded, Application.loadedLevel);
    }

    [Fact]
    public void ChoosingALanguageSavesItAndSwitchesTexts()
    {
        Start(0);
        Click("rus");
        Assert.Equal("rus", PlayerPrefs.GetString("translation"));
        Assert.Null(Find("eng"));
        // The title switches at once, and the English button is removed.
        Assert.Equal("Мосты и землетрясения", Get<Text>("title").text);
        Click("level1");
        Assert.Equal("Соедините берега балками", Get<Text>("hint").text);
        // The hint follows the saved language on the next frame, without any click.
        PlayerPrefs.SetString("translation", "eng");
        Run(1);
        Assert.Equal("Join the banks with beams", Get<Text>("hint").text);
        Click("menu");
        Assert.Null(Find("translation"));
    }

    [Fact]
    public void ResettingProgressWipesSavedStars()
    {
        Start(0);
        PlayerPrefs.SetInt("1star", 3);
        Click("reset");
        Assert.Equal(0, PlayerPrefs.GetInt("1star"));
        Click("level1");
        PlayerPrefs.SetInt("1star", 3);
        // Setting chitCodes to 207 inside a level wipes the stars that were just saved, after one
        // frame.
        Player.chitCodes = 207;
        Run(1);
        Assert.Equal(0, PlayerPrefs.GetInt("1star"));
    }

    [Fact]
    public void AnAdShowsAfterFDeadsPlaysAndOnTheBackKey()
    {
        Start(1);
        // Plays fDeads + 1 times, and only the last Play prints the ad line.
        for (int play = 0; play <= Player.fDeads; play++)
        {
            Assert.Equal(play == Player.fDeads, Output(Play).Contains("StartApp: ad shown"));
            Click("bReset");
        }
        Start(0);
        // The first escape shows an ad and the game goes on. The second one quits.
        Engine.Key("escape");
        Assert.Contains("StartApp: ad shown", Output(() => Run(1)));
        Assert.False(Engine.Quitted);
        Engine.Key("escape");
        Run(1);
        Assert.True(Engine.Quitted);
    }
}
