using System;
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

    static DailyBonus Menu(int daysAgo = -1)
    {
        if (daysAgo >= 0) PlayerPrefs.SetString("Monster_First_TimeDate", DateTime.Now.AddDays(-daysAgo).ToString());
        EngineHost.Load("MainMenu");
        return Find<DailyBonus>("DailyBonus");
    }

    static void AssertOnly(DailyBonus b, int current)
    {
        Assert.True(b.dailyBonusUIObject.activeSelf);
        Assert.Equal(Enumerable.Range(0, 4).Select(i => i == current), b.dailyBonuses.Select(x => x.bonusButton.interactable));
    }

    static void AssertAllOpen()
    {
        Assert.All(new[] { "MissionOpen", "Mission1LevelOpen", "Mission2LevelOpen", "Mission3LevelOpen", "Mission4LevelOpen", "Mission5LevelOpen" },
            k => Assert.Equal(5, Pref(k)));
        Assert.All(Enumerable.Range(1, 8), i => Assert.Equal(1, Pref("Player" + i + "Buy")));
    }

    [Fact]
    public void J1_SplashPlaysMovieThenLoadsMainMenuAfter5s()
    {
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
    public void J2_FirstTimeTourThreeStepsThenDone()
    {
        Menu();
        MainMenuFTUE t = Find<MainMenuFTUE>("MainMenuFTUE");
        Button b = t.tutorialImage.GetComponent<Button>();
        Run(0.55f);
        Assert.True(t.tutorialPanel.activeSelf);
        Assert.False(t.tutorialText.gameObject.activeSelf);
        Run(0.35f);
        Assert.Equal(t.JoyStick.position, t.tutorialImage.transform.position);
        Assert.True(t.tutorialText.gameObject.activeSelf);
        Assert.Equal("Touch joystick to move", t.tutorialText.text);
        b.onClick.Invoke();
        Assert.False(t.tutorialPanel.activeSelf);
        Assert.Equal(1, Pref("MainMenuFTUCompleted"));
        Run(0.1f);
        b.onClick.Invoke();
        foreach (var (s, r) in new[] { ("Touch to rotate camera!", t.CameraRotate), ("Press this to active feature!", t.ActionButtonClick),
            ("Press this to perform action!", t.PerformActionButtob) })
        {
            Run(0.9f);
            Assert.True(t.tutorialPanel.activeSelf);
            Assert.Equal(s, t.tutorialText.text);
            Assert.Equal(r.position, t.tutorialImage.transform.position);
            b.onClick.Invoke();
        }
        Run(2);
        Assert.False(t.tutorialPanel.activeSelf);
        Assert.Equal("Press this to perform action!", t.tutorialText.text);
        Menu();
        Run(2);
        Assert.False(Find<MainMenuFTUE>("MainMenuFTUE").tutorialPanel.activeSelf);
        AssertNoException();
    }

    [Fact]
    public void J3_DailyBonusFreshInstallGives200CashAndShowsBonus0()
    {
        DailyBonus b = Menu();
        Run(1.1f);
        Assert.Equal(200, Pref("CashPref"));
        Assert.Equal(1, Pref("Coins_Rewarded_Given"));
        AssertOnly(b, 0);
        AssertNoException();
    }

    [Fact]
    public void J3_Rules_ThreeDaysBackAllRewardsOnce_EarlierBuildGetsAllAtOnce()
    {
        DailyBonus b = Menu(3);
        Run(1.1f);
        AssertAllOpen();
        Assert.Equal(1, Pref("RemoveAds_Rewarded_Given"));
        AssertOnly(b, 3);
        b = Menu();
        Run(1.1f);
        Assert.Equal(200, Pref("CashPref"));
        Assert.False(b.dailyBonusUIObject.activeSelf);

        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("CashPref", 500);
        Menu();
        AssertAllOpen();
        Assert.Equal(1, Pref("LastBuild"));
        Run(1.1f);
        Assert.Equal(700, Pref("CashPref"));
        AssertNoException();
    }

    [Fact]
    public void J3_Rules_GiveBonusLevelsUnlockOpensFromDay1Only()
    {
        DailyBonus b = Menu();
        Run(1.1f);
        b.GiveBonus(1);
        Assert.False(PlayerPrefs.HasKey("MissionOpen"));

        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        b = Menu(1);
        Run(1.1f);
        AssertOnly(b, 1);
        PlayerPrefs.DeleteKey("MissionOpen");
        PlayerPrefs.DeleteKey("Mission3LevelOpen");
        b.dailyBonuses[1].bonusButton.onClick.Invoke();
        Assert.True(Pref("MissionOpen") == 5 && Pref("Mission3LevelOpen") == 5);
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
    public void J4_RemoveAdsButtonHiddenOnceAdsRemoved()
    {
        Menu();
        Run(0.1f);
        Assert.True(GameObject.Find("RemoveAdsCheck").transform.Find("RemoveAdsBtn").gameObject.activeSelf);
        PlayerPrefs.SetInt("RemoveAds", 1);
        Menu();
        Run(0.1f);
        Assert.False(GameObject.Find("RemoveAdsCheck").transform.Find("RemoveAdsBtn").gameObject.activeSelf);
        AssertNoException();
    }

    [Fact]
    public void J5_PrivacyPanelHidesBannerAndClearsFlag2sAfterClose()
    {
        Menu();
        Run(0.1f);
        MoPubAds.showBanner();
        PrivacyPolicyHandler p = Find<PrivacyPolicyHandler>("PrivacyPolicyHandler");
        p._privacyPolicyButton.GetComponent<Button>().onClick.Invoke();
        Assert.True(p._privacyPolicyLink.activeSelf);
        p._privacyPolicyLink.GetComponent<Button>().onClick.Invoke();
        Assert.False(p._privacyPolicyLink.activeSelf || p._privacyPolicyButton.activeSelf || MoPubAds.bannerShown);
        Assert.True(p._privacyPolicyPanel.activeSelf && PrivacyPolicyHandler.isPanelActive);
        p._privacyPolicyCloseButton.GetComponent<Button>().onClick.Invoke();
        Assert.True(p._privacyPolicyButton.activeSelf && MoPubAds.bannerShown);
        Assert.False(p._privacyPolicyPanel.activeSelf);
        Run(1.9f);
        Assert.True(PrivacyPolicyHandler.isPanelActive);
        Run(0.2f);
        Assert.False(PrivacyPolicyHandler.isPanelActive);
        AssertNoException();
    }

    [Fact]
    public void J6_ProgressionEventsWithAndWithoutScore()
    {
        GA_Progression.NewEvent(GAProgressionStatus.Complete, "M1", "L2", 7, null);
        GA_Progression.NewEvent(GAProgressionStatus.Fail, "M1", 0, null);
        GA_Progression.NewEvent(GAProgressionStatus.Start, "M1", null);
        Assert.Equal(new GAEvent[] {
            new GAProgressionEvent(GAProgressionStatus.Complete, "M1", "L2", null, 7, null),
            new GAProgressionEvent(GAProgressionStatus.Fail, "M1", null, null, 0, null),
            new GAProgressionEvent(GAProgressionStatus.Start, "M1", null, null, null, null) }, GameAnalytics.Events);
    }
}
