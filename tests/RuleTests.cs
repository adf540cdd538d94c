// The rules, branches and error paths that the jobs rest on.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests that depend on saved state write PlayerPrefs keys first and then call Start, so the game
/// reads those values as it boots. Steps are scripted as Do strings (click, toggle, wait, event),
/// and results are checked through Shown, Logged, PlayerPrefs or the ConfigControl singleton. The
/// final test calls AppConst helpers directly without starting the game.
/// </summary>
public class RuleTests : Play
{
    /// <summary>
    /// Each row gives days since the last login, the saved streak, the streak expected after Start
    /// and the interstitial interval; for example, last seen 2 days ago with a streak of 5 resets
    /// to 1 and a 120 interval.
    /// </summary>
    [Theory]
    [InlineData(1, 3, 4, 240)]
    [InlineData(2, 5, 1, 120)]
    [InlineData(0, 5, 5, 240)]
    public void LoginDaysInARowSetTheInterstitialInterval(int daysAgo, int daysInARow, int expectedDays, int interval)
    {
        PlayerPrefs.SetString("key_logintime", Day(daysAgo));
        PlayerPrefs.SetInt("key_logincontinuous", daysInARow);
        Start();
        Assert.Null(Shown("AwardPanel(Clone)"));
        Assert.Equal(expectedDays, SingletonMono<ConfigControl>.instance.GetLoginTimeContinuousForAD());
        // The interval counter reads 0 right after Start, so the waits below count from boot.
        Assert.Equal(0, SingletonMono<ConfigControl>.instance.GetLoginTimeInterval());
        // Waiting interval minus 2 and then 3 more puts the first interstitial inside that
        // three-unit window.
        Do("wait " + (interval - 2));
        Assert.False(Logged("Ads: interstitial main"));
        Do("wait 3");
        Assert.True(Logged("Ads: interstitial main"));
    }

    [Fact]
    public void NoInterstitialInterruptsAGame()
    {
        Start();
        // The wait of 125 runs past the 120 interval while a level is open, yet no ad appears
        // until the game panel is left.
        Do("click Play", "click CLASSIC", "click Level(Clone)", "wait 125");
        Assert.False(Logged("Ads: interstitial main"));
        Do("click GamePanel(Clone)/Back", "wait 120");
        Assert.True(Logged("Ads: interstitial main"));
    }

    [Fact]
    public void ReplayingALowerLevelKeepsTheHighestPass()
    {
        PlayerPrefs.SetInt("key_pass_CLASSIC_Hard", 5);
        Start();
        // Winning a replayed level must leave Hard at the saved 5. Nomal stays 0 because only the
        // Hard key was seeded.
        Do("click Play", "click CLASSIC", "toggle Hard", "click Level(Clone)[2]", "wait 1.1", "event CenterBreak PlayWin");
        Assert.Equal(5, SingletonMono<ConfigControl>.instance.GetLastPassLevel(GameType.CLASSIC, LevelConfigType.Hard));
        Assert.Equal(0, SingletonMono<ConfigControl>.instance.GetLastPassLevel(GameType.CLASSIC, LevelConfigType.Nomal));
    }

    [Fact]
    public void ShareRewardIsKeptByDateNotByDayOfTheYear()
    {
        // A date exactly one year back can share today's day of the year, yet the gift must still
        // show.
        PlayerPrefs.SetString("key_ShareAward", DateTime.Now.AddYears(-1).ToString("yyyy-MM-dd"));
        Start();
        Assert.NotNull(Shown("Share/obj_gift"));
        PlayerPrefs.SetString("key_ShareAward", DateTime.Now.ToString("yyyy-MM-dd"));
        // The short wait lets the date saved while the game runs be read again, which hides the
        // gift.
        Do("wait 0.1");
        Assert.Null(Shown("Share/obj_gift"));
    }

    [Fact]
    public void ANewDayGivesTheFreeBallsAgain()
    {
        PlayerPrefs.SetString("key_giftday", Day(1));
        PlayerPrefs.SetInt("key_giftcount", ConfigControl.DAYGIFT_COUNT);
        // A full gift count from the previous day should reset on a new day.
        PlayerPrefs.SetString("key_gifttime", DateTime.Now.AddDays(-1).ToString("o"));
        Start();
        Do("click Play");
        Assert.Equal("\"领取奖励\"", Shown("FreeBall/text_countdown"));
        Do("click FreeBall");
        // One claim after the reset brings both the gift count and the ball count to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("key_giftcount"));
        Assert.Equal(1, SingletonMono<ConfigControl>.instance.GetBallNum());
    }

    [Theory]
    [InlineData(720, 1280, 1.25f, 0f, 1f)]
    [InlineData(2340, 1080, 4.0625f, 10f, 1f)]
    [InlineData(768, 1024, 4f / 3, 0f, 0.8f)]
    [InlineData(288, 512, 0.5f, 0f, 1f)]
    public void ContentScalesToTheScreenKeepsClearOfANotchAndShrinksModesOnThreeByFour(int width, int height, float scale, float inset, float modes)
    {
        Start(width: width, height: height);
        Do("click Play");
        var content = (RectTransform)PlayerLoop.FindPath("HomePanel(Clone)/Content").transform;
        // Scale is compared to three decimal places; the inset is compared exactly.
        Assert.Equal(scale, content.localScale.x, 3);
        Assert.Equal(inset, content.anchoredPosition.x);
        Assert.Equal(modes, PlayerLoop.FindPath("Content/Modes").transform.localScale.x, 3);
    }

    [Fact]
    public void AppConstHashesFilesAndReadsBase64Images()
    {
        string file = Path.Combine(data, "abc.txt");
        File.WriteAllText(file, "abc");
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", AppConst.md5file(file));
        // A missing file surfaces as a plain Exception with a fixed message prefix rather than a
        // file error type.
        var missing = Assert.Throws<Exception>(() => AppConst.md5file(Path.Combine(data, "none")));
        Assert.StartsWith("md5file() fail, error:", missing.Message);
        Assert.Equal(data + "/gamename/", AppConst.DataPath);

        var png = new byte[24];
        new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 1, 0, 0, 0, 0, 32 }.CopyTo(png, 0);
        var texture = AppConst.Base64StringToTexture2D(Convert.ToBase64String(png));
        Assert.Equal(256, texture.width);
        Assert.Equal(32, texture.height);
        // Bad base64 returns a 4-wide texture and a log entry instead of throwing.
        var bad = AppConst.Base64StringToTexture2D("not base64!");
        Assert.Equal(4, bad.width);
        Assert.True(Logged("Base-64"));
    }
}
