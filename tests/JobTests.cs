// One test a job of the design, played from the start as a player would.
using System;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so each one gets Play's fresh temp data folder and a
/// PlayerLoop.Reset at dispose; parallel runs are off because the stubs' state is static.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void FirstStartOpensHomeWithConsentMusicColoursAndRepeatingInterstitials()
    {
        // With firstStart, key_FirstOpen stays unset, so home and the consent panel both come up;
        // the consent text is matched only by its start because a Text's view is cut at 80
        // characters.
        Start(firstStart: true);
        Assert.NotNull(Shown("HomePanel(Clone)/Content/Play"));
        Assert.StartsWith("\"1.信息的记录", Shown("GDPRPanel(Clone)/Text_content"));
        Assert.True(Logged("AudioSource plays Armor (loop)"));
        Do("click No");
        Assert.Null(Shown("GDPRPanel(Clone)"));
        Assert.True(Logged("Ads: initialised, consent False"));
        // Timeline after the consent answer: at 416 s no interstitial has run, by 422 s the first
        // is logged, and once the log is cleared another comes within 121 s.
        Do("wait 1");
        Assert.NotNull(Shown("Main/ColorData(Clone)"));
        Do("wait 415");
        Assert.False(Logged("Ads: interstitial main"));
        Do("wait 6");
        Assert.True(Logged("Ads: interstitial main"));
        log.Clear();
        Do("wait 121");
        Assert.True(Logged("Ads: interstitial main"));
    }

    [Fact]
    public void ReturningAfterThreeDaysGivesTheAwardOnce()
    {
        // Day(3) stores a login date three days back as yyyy-MM-dd, which brings up the return
        // award on the next start.
        PlayerPrefs.SetString("key_logintime", Day(3));
        Start();
        Assert.Equal("\"回归奖励\"", Shown("AwardPanel(Clone)/text_title"));
        Assert.Equal("\"好久不见！送你一份回归奖励\"", Shown("AwardPanel(Clone)/text_content"));
        Do("click Get");
        Assert.Null(Shown("AwardPanel(Clone)"));
        Assert.Equal("\"5\"", Shown("Main/Reward/text_num"));
        Assert.Equal(5, SingletonMono<ConfigControl>.instance.GetBallNum());
        // Starting again on the same prefs must not bring the award back.
        Start();
        Assert.Null(Shown("AwardPanel(Clone)"));
    }

    [Fact]
    public void HomeOpensPlaySettingsAndStoreShowsShareAndEscapeExits()
    {
        Start();
        Assert.NotNull(Shown("Content/Share"));
        Assert.Null(Shown("Content/Rate"));
        Do("click HomePanel(Clone)/Content/Setting");
        Assert.NotNull(Shown("SettingPanel(Clone)"));
        Do("click SettingPanel(Clone)/Setting/Close", "click HomePanel(Clone)/Content/Store");
        Assert.NotNull(Shown("StorePanel(Clone)"));
        Do("key Escape");
        Assert.Null(Shown("StorePanel(Clone)"));
        Assert.False(Application.isQuitting);
        Do("click Play");
        Assert.Equal("anim to_gamemode", Shown("HomePanel(Clone)/animator_home"));
        Assert.Equal("\"选择模式\"", Shown("text_ChooseTitle"));
        // From the mode list the first Escape does not quit; the second quits and logs the SDK
        // exit.
        Do("key Escape");
        Assert.False(Application.isQuitting);
        Do("key Escape");
        Assert.True(Application.isQuitting);
        Assert.True(Logged("SDK: exit"));
    }

    [Fact]
    public void ChooseModeShowsEachModesProgressAndBackGoesHome()
    {
        // Progress is read from the key for each mode and difficulty. CLASSIC's 7/75 = 9.3 shows
        // 9%, and ROUND's 35/135 = 25.9 shows 25%, so the rate is cut down, not rounded.
        PlayerPrefs.SetInt("key_pass_CLASSIC_Nomal", 7);
        PlayerPrefs.SetInt("key_pass_ROUND_Hard", 35);
        Start();
        Do("click Play");
        Assert.Equal("\"7/75\"", Shown("CLASSIC/text_progress"));
        Assert.Equal("\"9%\"", Shown("CLASSIC/text_rate"));
        Assert.Equal("\"0/60\"", Shown("TERMINATION/text_progress"));
        Assert.Equal("\"0/85\"", Shown("EXPANSION/text_progress"));
        Assert.Equal("\"35/135\"", Shown("ROUND/text_progress"));
        Assert.Equal("\"25%\"", Shown("ROUND/text_rate"));
        Do("click ChoosePanel(Clone)/Content/Back");
        Assert.Equal("anim to_home", Shown("HomePanel(Clone)/animator_home"));
        Assert.Equal("anim to_home", Shown("ChoosePanel(Clone)/animator_home"));
    }

    [Fact]
    public void LevelListPagesByTwentyPerDifficultyAndBackShowsAnInterstitial()
    {
        PlayerPrefs.SetInt("key_pass_CLASSIC_Nomal", 6);
        Start();
        // Later same-named siblings are suffixed [n]: Group(Clone)[2] is the third group, and
        // Level(Clone)[n] is level n+1, so the third Normal group holds exactly five levels.
        Do("click Play", "click CLASSIC", "wait 1");
        Assert.Equal("\"经典模式\"", Shown("text_ChooseTitle"));
        Assert.Equal("\"第三组\"", Shown("Group(Clone)[2]/text_title"));
        Assert.NotNull(Shown("Group(Clone)[2]/Level(Clone)[4]"));
        Assert.Null(Shown("Group(Clone)[2]/Level(Clone)[5]"));
        // With six passed, the seventh level (Level(Clone)[6] of the first group) is green, and
        // the eighth is grey with its number 8 in grey.
        Assert.Equal("#2EB872FF", Shown("Group(Clone)/Level(Clone)[6]/img_color"));
        Assert.Equal("#4C4C4CFF", Shown("Group(Clone)/Level(Clone)[7]/img_color"));
        Assert.Equal("\"8\" #999999FF", Shown("Group(Clone)/Level(Clone)[7]/text_levelidx"));
        // Hard turns Normal off through their group. With nothing passed on Hard, the second level
        // is grey, and Hard has two groups, the second with at least ten levels.
        Do("toggle Hard", "wait 1");
        Assert.Equal("[off]", Shown("Difficulty/Normal"));
        Assert.Equal("#4C4C4CFF", Shown("Group(Clone)/Level(Clone)[1]/img_color"));
        Assert.NotNull(Shown("Group(Clone)[1]/Level(Clone)[9]"));
        Assert.Null(Shown("Group(Clone)[2]"));
        // Back resets the difficulty to Normal, returns to the mode list and shows an
        // interstitial.
        Do("click ChoosePanel(Clone)/Content/Back");
        Assert.Equal("\"选择模式\"", Shown("text_ChooseTitle"));
        Assert.Equal("[on]", Shown("Difficulty/Normal"));
        Assert.True(Logged("Ads: interstitial main"));
    }

    [Fact]
    public void ChoosingALockedLevelAlertsAndAnUnlockedOneFadesIntoTheGame()
    {
        Start();
        // On EXPANSION Hard with nothing passed, the second level alerts. The first level opens:
        // 0.3 s later a black image is fading in, and 1.3 s after the click the game panel has
        // replaced the choose panel.
        Do("click Play", "click EXPANSION", "toggle Hard", "click Level(Clone)[1]");
        Assert.Equal("\"请先通过第1关\"", Shown("Alert(Clone)/text_tips"));
        Assert.NotNull(Shown("Alert(Clone)/btn_ok"));
        Do("click btn_ok", "click Level(Clone)", "wait 0.3");
        Assert.Null(Shown("Alert(Clone)"));
        Assert.StartsWith("#000000", Shown("ChoosePanel(Clone)/img_black"));
        Do("wait 1");
        Assert.Null(Shown("ChoosePanel(Clone)"));
        Assert.Equal("\"扩张模式\"", Shown("GamePanel(Clone)/text_mode"));
        Assert.Equal("\"1\"", Shown("GamePanel(Clone)/text_level"));
        Do("click GamePanel(Clone)/Back");
        Assert.Equal("\"扩张模式\"", Shown("text_ChooseTitle"));
        Assert.Equal("[on]", Shown("Difficulty/Hard"));
    }

    [Fact]
    public void GameRunsTheGuideTimingCentreBreakAndWin()
    {
        // guideDone false leaves key_guide unset, so the guide opens once the level has faded in.
        Start(guideDone: false);
        Do("click Play", "click ROUND", "click Level(Clone)", "wait 1.1");
        Assert.Equal("\"点击屏幕任意位置，让星体撞碎发亮的屏障以及中心圈圈，注意不要撞击到灰色的屏障。\"", Shown("Main/Guide/text_content"));
        // The timer stays blank while the guide is open and starts only when it is closed, reading
        // 00:02 two seconds later.
        Do("wait 2");
        Assert.Equal("\"\"", Shown("GamePanel(Clone)/text_time"));
        Do("click Guide/Close", "wait 2");
        Assert.Equal("\"00:02\"", Shown("GamePanel(Clone)/text_time"));
        // After these events on CenterBreak the circle is gone and the third trail's time is 1/3
        // s, compared to three decimal places.
        Do("wait 4", "event CenterBreak StartShake", "event CenterBreak ClearCircle", "event CenterBreak PlayTrailBreak");
        Assert.Equal("anim shake", Shown("GamePanel(Clone)/animator_game"));
        Assert.Null(Shown("Circles/obj_circle"));
        Assert.True(Logged("AudioSource plays break_center"));
        Assert.Equal(1f / 3, Get<GameTrailItem>("Trails/Trail[2]").trailrender.time, 3);
        // Winning stops the timer: 2 + 4 = 6 s had run, and two seconds after the win it still
        // reads 00:06.
        Do("event CenterBreak PlayWin", "wait 2");
        Assert.True(Logged("AudioSource plays win"));
        Assert.NotNull(Shown("GamePanel(Clone)/Win"));
        Assert.Null(Shown("Win/WinParticle"));
        Assert.Equal("\"00:06\"", Shown("GamePanel(Clone)/text_time"));
        // The win counts one ROUND level, so the second level turns blue. Close only hid the
        // guide, so it shows again on the next level, while Finish ends it for good.
        Do("click GamePanel(Clone)/Back", "wait 1");
        Assert.Equal("\"1/135\"", Shown("ROUND/text_progress"));
        Assert.Equal("#1F8EC1FF", Shown("Group(Clone)/Level(Clone)[1]/img_color"));
        Do("click Level(Clone)[1]", "wait 1.1");
        Assert.NotNull(Shown("Circles/obj_circle"));
        Assert.Null(Shown("GamePanel(Clone)/Win"));
        Assert.NotNull(Shown("Main/Guide"));
        Do("click Guide/Finish");
        Assert.Null(Shown("Main/Guide"));
        Do("click GamePanel(Clone)/Back", "click Level(Clone)", "wait 1.1");
        Assert.Null(Shown("Main/Guide"));
    }

    [Fact]
    public void FreeBallsCountDownBetweenClaimsAndRunOutForTheDay()
    {
        Start();
        Do("click Play");
        // A claim gives one ball, counted on the gift and on the reward display, and starts a
        // five-minute countdown.
        Assert.Equal("\"领取奖励\"", Shown("FreeBall/text_countdown"));
        Assert.Equal("anim gift", Shown("FreeBall/animator_gift"));
        Do("click FreeBall");
        Assert.Equal("\"1\"", Shown("FreeBall/text_num"));
        Assert.Equal("\"1\"", Shown("Main/Reward/text_num"));
        Assert.Equal("\"05:00\"", Shown("FreeBall/text_countdown"));
        // Real time passes through Thread.Sleep, so the countdown follows the wall clock: 1.1 s
        // after 05:00 it reads 04:59, and the gift animation has gone idle.
        Thread.Sleep(1100);
        Do("wait 1.1");
        Assert.Equal("\"04:59\"", Shown("FreeBall/text_countdown"));
        Assert.Equal("anim gift_idle", Shown("FreeBall/animator_gift"));
        Do("key Space");
        Assert.Null(Shown("Main/Reward"));
        Do("click FreeBall");
        Assert.Equal("\"时间还没到哦，请等会儿再来哦~\"", Shown("Alert(Clone)/text_tips"));
        Assert.Equal("\"1\"", Shown("FreeBall/text_num"));

        // Setting key_giftcount to the daily limit directly makes the next frames show the count
        // as used up, and a claim then gives the day's-limit alert.
        PlayerPrefs.SetInt("key_giftcount", ConfigControl.DAYGIFT_COUNT);
        Do("wait 1.1");
        Assert.Equal("\"次数耗尽\"", Shown("FreeBall/text_countdown"));
        Do("click FreeBall");
        Assert.Equal("\"本日免费赠送次数已用尽，请明天再来哦~\"", Shown("Alert(Clone)/text_tips"));
    }

    [Fact]
    public void ShareGivesOneBallADayAndRatingThanksOnReturn()
    {
        Start();
        Do("click Share");
        Assert.True(Logged("SDK: share Ball and Circle"));
        // Spending 5.2 s of real time away after sharing, then pausing and resuming, gives one
        // ball; a second share on the same day gives none.
        Thread.Sleep(5200);
        Do("pause", "resume");
        Assert.Equal(1, SingletonMono<ConfigControl>.instance.GetBallNum());
        Assert.Null(Shown("Share/obj_gift"));
        Do("click Share");
        Thread.Sleep(5200);
        Do("pause", "resume");
        Assert.Equal(1, SingletonMono<ConfigControl>.instance.GetBallNum());

        // The rating thanks appears only after returning and a further 0.6 s.
        Do("click HomePanel(Clone)/Content/Store", "click StorePanel(Clone)/Rate", "pause", "resume");
        Assert.True(Logged("SDK: open the market"));
        Assert.Null(Shown("Tips(Clone)"));
        Do("wait 0.6");
        Assert.Equal("\"感谢您的评价！\"", Shown("Tips(Clone)/text_tips"));
    }

    [Fact]
    public void SettingsShowAboutAndRefuseRedemptionCodes()
    {
        Start();
        Do("click HomePanel(Clone)/Content/Setting");
        Assert.NotNull(Shown("Setting/OpenAbout"));
        Assert.Null(Shown("SettingPanel(Clone)/CDKey"));
        Assert.NotNull(Shown("Language/obj_chinese"));
        Assert.Null(Shown("Language/obj_english"));
        Do("click OpenAbout");
        Assert.Null(Shown("SettingPanel(Clone)/Setting"));
        Assert.Equal("\"版本:1.0\"", Shown("About/text_version"));
        Do("click About/QQ", "click About/Phone", "click About/Wechat");
        Assert.True(Logged("SDK: join QQ group 123456"));
        Assert.True(Logged("SDK: call 0000-00000000"));
        Assert.StartsWith("\"复制Demo-Game成功", Shown("Tips(Clone)/text_tips"));
        Do("click Tips(Clone)/btn_ok", "click About/Mail");
        Assert.Equal("\"复制kefu@game.example成功\"", Shown("Tips(Clone)/text_tips"));
        // A refused code gives the invalid alert and no balls. Reopening the panel empties the
        // input, and an empty code is still sent and refused.
        Do("click Tips(Clone)/btn_ok", "click About/Close", "click OpenCDKey", "type input_cdkey GIFT2026", "click CDKey/Ok");
        Assert.True(Logged("Redemption server: refused \"GIFT2026\""));
        Assert.Equal("\"兑换码无效\"", Shown("Alert(Clone)/text_tips"));
        Assert.Equal(0, SingletonMono<ConfigControl>.instance.GetBallNum());
        Do("click Alert(Clone)/btn_ok", "click CDKey/Close", "click OpenCDKey");
        Assert.Equal("input \"\"", Shown("input_cdkey"));
        Do("click CDKey/Ok");
        Assert.True(Logged("Redemption server: refused \"\""));
    }

    [Fact]
    public void StoreListsPricesAnswersUnpaidAndCoolsDownTheRewardedAd()
    {
        Start();
        Do("click HomePanel(Clone)/Content/Store");
        Assert.Equal("\"￥6\"", Shown("StorePanel(Clone)/Item[1]/text_price"));
        Assert.NotNull(Shown("StorePanel(Clone)/NoAds"));
        Assert.Equal("slider 0.00", Shown("slider_monetary"));
        // An unpaid purchase logs, alerts and shows the loading panel, which is gone a second
        // after the alert is dismissed; the slider stays at 0.
        Do("click StorePanel(Clone)/Item[2]");
        Assert.True(Logged("Billing: ball_150 unpaid"));
        Assert.Equal("\"支付未完成\"", Shown("Alert(Clone)/text_tips"));
        Assert.NotNull(Shown("LoadingPanel(Clone)"));
        Do("click btn_ok", "wait 1");
        Assert.Null(Shown("LoadingPanel(Clone)"));
        Assert.Equal("slider 0.00", Shown("slider_monetary"));
        // No frame runs before the check, so the slider follows SetAllMonetary at once: 3 shows
        // 0.50.
        SingletonMono<Purchaser>.instance.SetAllMonetary(3);
        Assert.Equal("slider 0.50", Shown("slider_monetary"));

        // Offline, no rewarded ad is requested and an alert shows. Online, the ad plays, hides the
        // store's gift marker and starts a 01:30 cooldown.
        Application.internetReachability = NetworkReachability.NotReachable;
        Do("click PlayAd");
        Assert.Equal("\"网络未连接，请检查网络后重试\"", Shown("Alert(Clone)/text_tips"));
        Assert.False(Logged("Ads: rewarded video"));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Do("click btn_ok", "click PlayAd");
        Assert.True(Logged("Ads: rewarded video shop"));
        Assert.Null(Shown("Alert(Clone)"));
        Assert.Equal("\"01:30\"", Shown("text_playadTime"));
        Assert.Null(Shown("StorePanel(Clone)/obj_gift"));
        // One second into the cooldown a second request only alerts. After Escape, the home Store
        // button lacks its gift marker too.
        Do("wait 1", "click PlayAd");
        Assert.Equal("\"01:29\"", Shown("text_playadTime"));
        Assert.Equal("\"广告请求异常，请稍后重试\"", Shown("Alert(Clone)/text_tips"));
        Do("click btn_ok", "key Escape");
        Assert.Null(Shown("StorePanel(Clone)"));
        Assert.Null(Shown("HomePanel(Clone)/Content/Store/obj_gift"));
    }

    [Fact]
    public void TipsLayoutsReportTheirButtonAndLoadingClosesItself()
    {
        Start();
        // pressed starts at OK, and each check expects a change (Sure, Cancel, then OK), so every
        // assertion proves that the callback ran with that button.
        var pressed = UITips.TipsBtnType.OK;
        var panels = SingletonMono<UIPanelManager>.instance;
        panels.OpenTipPanel(UITips.TipsType.SureCancel, b => pressed = b, "content", "title");
        Do("wait 0.1");
        Assert.Equal("\"title\"", Shown("Tips(Clone)/text_title"));
        // SureCancel shows btn_sure but neither btn_ok nor btn_sure2; CancelSure has no btn_sure
        // and is answered through btn_cancle2.
        Assert.Null(Shown("btn_ok"));
        Assert.Null(Shown("btn_sure2"));
        Do("click Tips(Clone)/btn_sure");
        Assert.Equal(UITips.TipsBtnType.Sure, pressed);
        Assert.Null(Shown("Tips(Clone)"));
        panels.OpenTipPanel(UITips.TipsType.CancelSure, b => pressed = b, "content");
        Assert.Null(Shown("Tips(Clone)/btn_sure"));
        Do("click btn_cancle2");
        Assert.Equal(UITips.TipsBtnType.Cancel, pressed);
        panels.OpenTipPanel(UITips.TipsType.Ok, b => pressed = b, "content");
        Do("click btn_ok");
        Assert.Equal(UITips.TipsBtnType.OK, pressed);
        Assert.Null(Shown("Tips(Clone)"));

        // Given "2", the loading panel is gone somewhere between 1.9 s and 2.1 s.
        panels.OpenPanel(PanelName.LoadingPanel, "2");
        Do("wait 1.9");
        Assert.NotNull(Shown("LoadingPanel(Clone)"));
        Do("wait 0.2");
        Assert.Null(Shown("LoadingPanel(Clone)"));
    }

    [Fact]
    public void EnglishDevicesGetEnglishTextsFontsAndObjects()
    {
        // An English device gets English titles, the font named english and the obj_english
        // markers instead of the Chinese ones.
        Start(SystemLanguage.English);
        Do("click Play", "click TERMINATION", "wait 1");
        Assert.Equal("\"Termination\"", Shown("text_ChooseTitle"));
        Assert.Equal("\"Group 1\"", Shown("Group(Clone)/text_title"));
        Assert.Equal("\"Classic\"", Shown("CLASSIC/name"));
        Assert.Equal("english", Get<UnityEngine.UI.Text>("CLASSIC/name").font.name);
        Assert.NotNull(Shown("CLASSIC/name/obj_english"));
        Do("click HomePanel(Clone)/Content/Setting");
        Assert.NotNull(Shown("Language/obj_english"));
        Assert.Null(Shown("Language/obj_chinese"));
    }

    [Fact]
    public void VolumeToggleSilencesClicksAndMusicAndIsKept()
    {
        Start();
        Do("click HomePanel(Clone)/Content/Volume");
        // Muting shows spr_close and the next click logs volume 0. A new Start keeps
        // SoundManager's source at 0, and unmuting brings back spr_open and volume 1.
        Assert.EndsWith("spr_close", Shown("Content/Volume/img_volume"));
        log.Clear();
        Do("click Play");
        Assert.True(Logged("AudioSource plays ui volume 0"));
        Start();
        Assert.Equal(0f, SingletonMono<SoundManager>.instance.GetComponent<AudioSource>().volume);
        Do("click HomePanel(Clone)/Content/Volume", "click Play");
        Assert.EndsWith("spr_open", Shown("Content/Volume/img_volume"));
        Assert.True(Logged("AudioSource plays ui volume 1"));
    }
}
