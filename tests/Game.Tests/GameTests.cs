/*
 * Plays the game end to end through Player.Run commands (click, tap, wait, drag, escape) and
 * checks Player.Show's printed screen. On that screen each object appears as its name followed by
 * its text in quotes or its state in brackets. The tests also check the active scene and
 * DataManager values. Each test begins with Fresh.Game, so it starts on the home screen with a new
 * temporary save. Tests that change environment variables or the culture put them back in a
 * finally block, since every test shares the process.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The game's jobs, played through the Player's commands as a user types them.</summary>
public class GameTests
{
    /// <summary>
    /// Runs the commands in order and returns only the screen shown after the last one.
    /// </summary>
    static string Run(params string[] commands)
    {
        foreach (var c in commands) Player.Run(c);
        return Player.Show();
    }

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>From the home screen into level 1 with the first knife.</summary>
    static string EnterLevel() => Run("click PlayBtn", "click ConfirmBtn", "click ChooseBtn");

    /// <summary>Level 1 turns 60 degrees a second: a knife thrown a full turn after another meets it.</summary>
    static string Lose() => Run("tap", "wait 330", "tap");

    [Fact]
    public void LaunchStartsTheSdkAndShowsTheHomeScreen()
    {
        Fresh.Game();
        string screen = Player.Show();
        Assert.Equal("Start", Scene);
        Assert.NotNull(GameObject.Find("SDKLinkUI"));
        Assert.Contains("Diamonds \"0\"", screen);
        Assert.Contains("SoundToggle [on]", screen);
        Assert.Contains("RankBtn [button]", screen);
        Assert.True(DataManager.isGet(6001));
    }

    [Fact]
    public void TheLastKnifeWinsAndTheNextLevelStarts()
    {
        Fresh.Game();
        // Level 1 starts with 6 knives. Six taps stick all of them, and 60 frames let the win lead
        // to the Finish scene with level and max level both at 2.
        Assert.Contains("Knives left: 6", EnterLevel());
        for (int i = 0; i < 6; i++) Player.Run("tap");
        Assert.Equal(6, CenterRotate.balls.Count);
        string finish = Run("wait 60");
        Assert.Equal("Finish", Scene);
        Assert.Contains("LevelText \"2\"", finish);
        Assert.Equal((2, 2), (DataManager.GetGameLevel(), DataManager.GetMaxLevel()));
        Assert.Contains("LevelNum \"2\"", Run("click ConfirmBtn"));
    }

    [Fact]
    public void ALostRoundRevivesWithDiamondsOrAnAdFirst()
    {
        Fresh.Game();
        EnterLevel();
        Assert.Contains("FailUI", Lose());
        Assert.False(GameManager.Instance.isWin);
        // With 0 diamonds, reviving first opens a confirm dialog, and FreeDiamBtn then grants 10.
        Assert.Contains("ConfirmUITemp", Run("click ReviveBtn"));
        Run("click FreeDiamBtn");
        Assert.Equal(10, DataManager.GetDiamCount());
        // The revive costs 4 diamonds (10 − 4 = 6). The one knife stuck before the loss stays on
        // the wheel, leaving 5 of the 6 to throw.
        string revived = Run("click ReviveBtn");
        Assert.DoesNotContain("FailUI", revived);
        Assert.Contains("Knives left: 5", revived);
        Assert.Equal(6, DataManager.GetDiamCount());
        Assert.True(GameManager.Instance.canFire && CenterRotate.canRotate);
        Assert.Single(CenterRotate.balls);
    }

    [Fact]
    public void RetryReplaysHomeFinishesAndTheKnifeOfferComesAfterFiveLosses()
    {
        Fresh.Game();
        EnterLevel();
        Lose();
        Assert.Contains("ChooseKnifePanel", Run("click RetryBtn"));
        Assert.Equal("NewMain", Scene);
        // Saving 4 straight losses makes the next loss the fifth, which shows PushUI before
        // FailUI; NoBtn declines the offer.
        UPlayerUtils.Save("continuesFailTime", 4);
        Run("click ChooseBtn");
        Assert.Contains("PushUI", Lose());
        Assert.Contains("FailUI", Run("click NoBtn"));
        Run("click CloseBtn");
        Assert.Equal("Finish", Scene);
        // Offered over the knife chooser after five wins, declining goes back to the chooser.
        UPlayerUtils.Save("continuesWinTime", 5);
        Assert.Contains("PushUI", Run("click ConfirmBtn", "click ConfirmBtn"));
        string declined = Run("click NoBtn");
        Assert.DoesNotContain("FailUI", declined);
        Assert.Contains("ChooseKnifePanel", declined);
    }

    [Fact]
    public void TheLastKnifeLosesWhenItHitsTheOneThrownJustBefore()
    {
        Fresh.Game();
        EnterLevel();
        for (int i = 0; i < 4; i++) Player.Run("tap");
        // With four knives stuck, a raw tap and a single frame put the fifth knife in flight, so
        // the sixth tap hits it at once and the round is lost at level 1.
        EngineHost.Tap();
        EngineHost.Step(1);
        Assert.Contains("FailUI", Run("tap", "wait 60"));
        Assert.Equal("NewMain", Scene);
        Assert.Equal(1, DataManager.GetGameLevel());
    }

    [Fact]
    public void KnivesUnlockByShareAndDiamondsAndUpgradeForTheShownDiamonds()
    {
        Fresh.Game();
        Run("click PlayBtn", "click ConfirmBtn", "click RightBtn");
        Assert.Contains("Share the game to unlock", Player.Show());
        // Knife 6002, one step to the right, unlocks by sharing.
        Run("click UnlockBtn");
        Assert.True(DataManager.isGet(6002));
        DataManager.AddDiamCount(9);
        // With 9 diamonds the upgrade only opens a confirm dialog and changes nothing. With 10 it
        // costs all 10, reaching level 2 with 0 left and showing 20 as the next cost.
        Assert.Contains("ConfirmUITemp", Run("click UpgradeBtn"));
        Assert.Equal((1, 9), (DataManager.getLevel(6002), DataManager.GetDiamCount()));
        DataManager.AddDiamCount(1);
        Assert.Contains("Cost \"20\"", Run("click CloseBtn", "click UpgradeBtn"));
        Assert.Equal((2, 0), (DataManager.getLevel(6002), DataManager.GetDiamCount()));
        DataManager.AddDiamCount(100);
        // The newline and indent check that Text sits under Price in the printed tree. Knife3
        // shows 100, and unlocking knife 6004 then takes all 100 diamonds.
        Assert.Contains("Price\n        Text \"100\"", Run("click CloseBtn", "click Knife3"));
        Run("click UnlockBtn");
        Assert.Equal((true, 0), (DataManager.isGet(6004), DataManager.GetDiamCount()));
        // Dragging Knife3 by −150 brings a price of 150 into view. The knife then chosen becomes
        // current, and the chooser closes.
        Assert.Contains("Text \"150\"", Run("drag Knife3 -150"));
        Run("click Knife3", "click ChooseBtn");
        Assert.Equal(6004, DataManager.curKnifeID);
        Assert.DoesNotContain("ChooseKnifePanel", Player.Show());
    }

    [Fact]
    public void ChooseLevelJumpsAheadAfterAnAd()
    {
        Fresh.Game();
        // On a fresh save the bracketed slider shows the value 2 within the range 1..2.
        Assert.Contains("LevelSlider [2 of 1..2]", Run("click PlayBtn", "click JumpBtn"));
        Assert.Contains("LevelNum \"2\"", Run("click ConfirmBtn"));
    }

    [Fact]
    public void EnergyCountsDownOnRetryAndRefillsWithDiamonds()
    {
        Fresh.Game(useHP: true);
        Assert.Contains("Energy \"20\"", Player.Show());
        EnterLevel();
        Lose();
        Run("click RetryBtn", "click ChooseBtn");
        // The retry took one of the 20 energy.
        Assert.Equal(19, DataManager.EnergyCount);
        Lose();
        DataManager.AddDiamCount(20);
        // The 20 diamonds buy the refill, leaving 0 diamonds and at least 20 energy.
        Run("click BuyEnergyBtn");
        Assert.Equal(0, DataManager.GetDiamCount());
        Assert.True(DataManager.EnergyCount >= 20);
    }

    [Fact]
    public void OutOfEnergyTheChooserComesBackAfterNoHpUI()
    {
        Fresh.Game(useHP: true);
        Run("click PlayBtn", "click ConfirmBtn");
        DataManager.EnergyCount = 0;
        // With zero energy, ChooseBtn opens NoHpUI instead. Closing it returns to the chooser, and
        // escape goes back to Start.
        Assert.Contains("NoHpUI", Run("click ChooseBtn"));
        Assert.Contains("ChooseKnifePanel", Run("click CloseBtn"));
        Run("escape");
        Assert.Equal("Start", Scene);
        // Energy saved long ago on a device whose dates read day first is credited at the next launch.
        UPlayerUtils.Save(DataManager.c_keyTime, new DateTime(2026, 1, 13, 8, 0, 0).ToString(CultureInfo.InvariantCulture));
        // The saved time is written with the invariant culture and read back while the culture is
        // de-DE, and energy must come back full at 20.
        EngineHost.Reset();
        Fresh.Culture("de-DE", () => Player.Start(true));
        Assert.Equal(20, DataManager.EnergyCount);
        // A clock set back since the last refill (daylight saving ends) takes no energy.
        DataManager.EnergyCount = 10;
        // A refill time 30 minutes ahead of now must leave energy at 10.
        UPlayerUtils.Save(DataManager.c_keyTime, DateTime.Now.AddMinutes(30).ToString(CultureInfo.InvariantCulture));
        EngineHost.Reset();
        Player.Start(true);
        Assert.Equal(10, DataManager.EnergyCount);
    }

    [Fact]
    public void ChineseTextsWhenTheDeviceIsChinese()
    {
        string lang = Environment.GetEnvironmentVariable("LANG");
        try
        {
            // LANG decides the start language here, and its old value is restored in finally.
            Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
            Fresh.Game();
            Assert.Contains("\"开始游戏\"", Player.Show());
            Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
            Fresh.Game();
            Assert.Contains("\"Play\"", Player.Show());
        }
        finally { Environment.SetEnvironmentVariable("LANG", lang); }
    }

    [Fact]
    public void SoundToggleSilencesTheKnives()
    {
        Fresh.Game();
        Assert.Contains("SoundToggle [off]", Run("click SoundToggle"));
        Assert.True(GameManager.Instance.isMute);
        var audio = GameManager.Instance.GetComponent<AudioSource>();
        EnterLevel();
        Run("tap");
        // While muted, a thrown knife plays nothing; AudioSource here counts each clip it is asked
        // to play.
        Assert.Equal(0, audio.playCount);
        GameManager.Instance.isMute = false;
        Run("tap");
        // Once unmuted, the next throw plays the clip named hit.
        Assert.Equal("hit", audio.lastPlayed.name);
    }

    [Fact]
    public void SignInShowsTheFriendsRankAndSharesSucceed()
    {
        Fresh.Game();
        Assert.Contains("Shared", Run("click ShareBtn"));
        string rank = Run("click RankBtn");
        Assert.Contains("RankUI", rank);
        // The rank lists the signed-in user's nickname as the SDK reports it.
        Assert.Contains("Name \"" + JALDELIX.user.getNickName() + "\"", rank);
    }

    [Fact]
    public void PromotionButtonShowsTheSdkEntryAndLogsClicks()
    {
        string file = Path.Combine(Path.GetTempPath(), "promotion-" + Guid.NewGuid().ToString("N") + ".json");
        // A one-entry promotion list is written to a temporary file, and PROMOTION_FILE points to
        // that file.
        File.WriteAllText(file, "[{\"id\":7,\"title\":\"Other game\",\"download_link\":\"market://other\"}]");
        Environment.SetEnvironmentVariable("PROMOTION_FILE", file);
        try
        {
            Fresh.Game();
            var log = new List<string>();
            EngineHost.Log = log.Add;
            // After 180 frames the button shows, and clicking it logs the entry's id and download
            // link.
            Assert.Contains("PromotionBtn [button]", Run("wait 180"));
            Run("click PromotionBtn");
            Assert.Contains(log, l => l.Contains("promotion 7 clicked") && l.Contains("market://other"));
        }
        finally { Environment.SetEnvironmentVariable("PROMOTION_FILE", null); }
        // PROMOTION_FILE has been cleared by now, so a new game shows no promotion button.
        Fresh.Game();
        Assert.DoesNotContain("PromotionBtn", Run("wait 180"));
    }

    [Fact]
    public void CommentAndExitDialogs()
    {
        Fresh.Game();
        var log = new List<string>();
        EngineHost.Log = log.Add;
        Run("click CommentDialogBtn", "click CommentBtn");
        // Rating the game logs a store page, and closing the dialog removes CommentUI.
        Assert.Contains(log, l => l.Contains("store page"));
        Assert.DoesNotContain("CommentUI", Run("click CloseBtn"));
        // ContinueBtn closes the exit dialog, while ExitBtn asks the engine to quit.
        Assert.DoesNotContain("ExitUI", Run("click ExitDialogBtn", "click ContinueBtn"));
        Run("click ExitDialogBtn", "click ExitBtn");
        Assert.True(EngineHost.QuitRequested);
    }
}
