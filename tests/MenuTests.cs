/*
 * Checks the splash screen, the main-menu tour, the daily bonus, the remove-ads button, the
 * privacy panel and analytics progression events. Menu loads MainMenu, runs the given seconds and
 * returns the DailyBonus component. With a daysAgo value it first stores a first-launch date that
 * many days back. Most checks land just before and just after a delay runs out.
 */
using System;
using System.Globalization;
using System.Linq;
using GameAnalyticsSDK;
using GameAnalyticsSDK.Events;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static int Pref(string key) { return PlayerPrefs.GetInt(key); }

    static DailyBonus Menu(float run, int daysAgo = -1)
    {
        // The date is written with the invariant culture. When daysAgo is left at -1, no date is
        // written and the game's own first-launch handling runs.
        if (daysAgo >= 0) PlayerPrefs.SetString("Monster_First_TimeDate", DateTime.Now.AddDays(-daysAgo).ToString(CultureInfo.InvariantCulture));
        EngineHost.Load("MainMenu");
        Run(run);
        return Find<DailyBonus>("DailyBonus");
    }

    static void AssertOnly(DailyBonus b, int current)
    {
        Assert.True(b.dailyBonusUIObject.activeSelf);
        // Exactly one of the four bonus buttons, the one at index current, may be pressed.
        Assert.Equal(Enumerable.Range(0, 4).Select(i => i == current), b.dailyBonuses.Select(x => x.bonusButton.interactable));
    }

    static void AssertAllOpen()
    {
        // This is the unlock-everything reward: every mission flag at 5 and all eight players
        // bought.
        Assert.All(new[] { "MissionOpen" }.Concat(Enumerable.Range(1, 5).Select(i => "Mission" + i + "LevelOpen")), k => Assert.Equal(5, Pref(k)));
        Assert.All(Enumerable.Range(1, 8), i => Assert.Equal(1, Pref("Player" + i + "Buy")));
    }

    [Fact]
    public void SplashPlaysMovieThenLoadsMainMenuAfter5s()
    {
        // The movie starts within 0.1 s, and MainMenu loads between 4.9 and 5.1 s.
        EngineHost.Load("Splash");
        Run(0.1f);
        Assert.Equal(new[] { "PELSALIA.mp4" }, Handheld.PlayedMovies);
        Assert.True(Sent("UI_Navigation:Static_Splash_Screen:Screen_Opened"));
        Run(4.8f);
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        Run(0.2f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        AssertNoException();
    }

    [Fact]
    public void FirstTimeTourThreeStepsThenDone()
    {
        Menu(0.55f);
        MainMenuFTUE t = Find<MainMenuFTUE>("MainMenuFTUE");
        Button b = t.tutorialImage.GetComponent<Button>();
        // At 0.55 s the panel is up but the text is not yet. By 0.9 s the hand sits on the
        // joystick with the first hint.
        Assert.True(t.tutorialPanel.activeSelf);
        Assert.False(t.tutorialText.gameObject.activeSelf);
        Run(0.35f);
        Assert.Equal(t.JoyStick.position, t.tutorialImage.transform.position);
        Assert.True(t.tutorialText.gameObject.activeSelf);
        Assert.Equal("Touch joystick to move", t.tutorialText.text);
        // The first click closes the panel and records the tour as completed, so a later menu load
        // does not show it again.
        b.onClick.Invoke();
        Assert.False(t.tutorialPanel.activeSelf);
        Assert.Equal(1, Pref("MainMenuFTUCompleted"));
        Run(0.1f);
        b.onClick.Invoke();
        Run(0.55f);
        Vector3 scale = t.tutorialImage.transform.localScale;
        Run(0.1f);
        Assert.Equal(scale, t.tutorialImage.transform.localScale);
        // Each later hint is in place 0.9 s after the previous click, and two seconds after the
        // last click the panel is closed.
        foreach (string s in new[] { "Touch to rotate camera!", "Press this to active feature!", "Press this to perform action!" })
        {
            Run(0.9f);
            Assert.Equal(s, t.tutorialText.text);
            b.onClick.Invoke();
        }
        Run(2);
        Assert.False(t.tutorialPanel.activeSelf);
        Menu(2);
        Assert.False(Find<MainMenuFTUE>("MainMenuFTUE").tutorialPanel.activeSelf);
        AssertNoException();
    }

    [Fact]
    public void DailyBonusFreshInstallGives200CashAndShowsBonus0()
    {
        // A first launch pays 200 cash once and offers bonus 0. Pressing bonus 1 out of turn
        // unlocks nothing.
        DailyBonus b = Menu(1.1f);
        Assert.Equal(200, Pref("CashPref"));
        Assert.Equal(1, Pref("Coins_Rewarded_Given"));
        AssertOnly(b, 0);
        b.GiveBonus(1);
        Assert.False(PlayerPrefs.HasKey("MissionOpen"));
        AssertNoException();
    }

    [Fact]
    public void DailyBonusThreeDaysBackAllRewardsOnce_EarlierBuildGetsAllAtOnce()
    {
        // A first launch three days back makes bonus 3 current and grants the rewards up to it,
        // including unlock-everything and remove-ads. A second load on the same day keeps the
        // dialog shut.
        DailyBonus b = Menu(1.1f, 3);
        AssertAllOpen();
        Assert.Equal(1, Pref("RemoveAds_Rewarded_Given"));
        AssertOnly(b, 3);
        Assert.False(Menu(1.1f).dailyBonusUIObject.activeSelf);

        // With the host and preferences cleared, 500 cash and no first-launch date also get
        // everything unlocked at once.
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("CashPref", 500);
        Menu(0);
        AssertAllOpen();
        AssertNoException();
    }

    [Fact]
    public void DailyBonusAfterRegionChangedSinceFirstLaunch()
    {
        CultureInfo was = CultureInfo.CurrentCulture;
        try
        {
            // The first-launch date is written under en-US and read under fi-FI, whose date order
            // and separators differ. The bonus must still pay 200 and stay claimable, and the
            // restore in finally keeps the culture from leaking into other tests.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Menu(0);
            CultureInfo.CurrentCulture = new CultureInfo("fi-FI");
            DailyBonus b = Menu(1.1f);
            Assert.Equal(200, Pref("CashPref"));
            b.GiveBonus(0);
            Assert.False(b.dailyBonuses[0].bonusButton.interactable);
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Menu(0);
        }
        finally { CultureInfo.CurrentCulture = was; }
        AssertNoException();
    }

    [Fact]
    public void GiveBonusLevelsUnlockOpensFromDay1Only()
    {
        // The day-1 bonus unlocks every mission, disables its button, records bonus number 1 and
        // the claim time, and closes the dialog about two seconds later.
        DailyBonus b = Menu(1.1f, 1);
        AssertOnly(b, 1);
        PlayerPrefs.DeleteKey("MissionOpen");
        b.dailyBonuses[1].bonusButton.onClick.Invoke();
        Assert.Equal(5, Pref("MissionOpen"));
        Assert.False(b.dailyBonuses[1].bonusButton.interactable);
        Assert.Equal(1, Pref(TimeManagement.DAILY_BONUS_NUMBER));
        Assert.True(PlayerPrefs.HasKey(TimeManagement.DAILY_BONUS_LAST_TIME));
        Run(1.9f);
        Assert.True(b.dailyBonusUIObject.activeSelf);
        Run(0.2f);
        Assert.False(b.dailyBonusUIObject.activeSelf);
        AssertNoException();
    }

    [Fact]
    public void RemoveAdsButtonHiddenOnceAdsRemoved()
    {
        foreach (bool removed in new[] { false, true })
        {
            // The remove-ads button shows only while RemoveAds is not 1.
            if (removed) PlayerPrefs.SetInt("RemoveAds", 1);
            Menu(0.1f);
            Assert.Equal(!removed, Find<RemoveAdsCheck>("RemoveAdsCheck").removeAdsBtn.activeSelf);
        }
        AssertNoException();
    }

    [Fact]
    public void PrivacyPanelHidesBannerAndClearsFlag2sAfterClose()
    {
        Menu(0.1f);
        MoPubAds.showBanner();
        PrivacyPolicyHandler p = Find<PrivacyPolicyHandler>("PrivacyPolicyHandler");
        p.PrivacyPolicyButtonHandler();
        Assert.True(p._privacyPolicyLink.activeSelf);
        // Opening the policy hides the link, the button and the banner. Closing brings the button
        // and banner back, but isPanelActive stays true for two more seconds.
        p.PrivacyPolicyLinkHandler();
        Assert.False(p._privacyPolicyLink.activeSelf || p._privacyPolicyButton.activeSelf || MoPubAds.bannerShown);
        Assert.True(p._privacyPolicyPanel.activeSelf && PrivacyPolicyHandler.isPanelActive);
        p.PrivacyPolicyCloseButtonHandler();
        Assert.True(p._privacyPolicyButton.activeSelf && MoPubAds.bannerShown && !p._privacyPolicyPanel.activeSelf);
        Run(1.9f);
        Assert.True(PrivacyPolicyHandler.isPanelActive);
        Run(0.2f);
        Assert.False(PrivacyPolicyHandler.isPanelActive);
        AssertNoException();
    }

    [Fact]
    public void ProgressionEventsWithAndWithoutScore()
    {
        // The three overloads fill progression 2 and the score only when they are given. A missing
        // score stays null, while a score of 0 is kept as 0.
        GA_Progression.NewEvent(GAProgressionStatus.Complete, "M1", "L2", 7, null);
        GA_Progression.NewEvent(GAProgressionStatus.Fail, "M1", 0, null);
        GA_Progression.NewEvent(GAProgressionStatus.Start, "M1", null);
        Assert.Equal(new GAEvent[] {
            new GAProgressionEvent(GAProgressionStatus.Complete, "M1", "L2", null, 7, null),
            new GAProgressionEvent(GAProgressionStatus.Fail, "M1", null, null, 0, null),
            new GAProgressionEvent(GAProgressionStatus.Start, "M1", null, null, null, null) }, GameAnalytics.Events);
    }
}
