using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's state is static, as Unity's is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh install: no objects, no prefs, the statics at their first values.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Scenes.Register();
        EngineHost.Reset();
        AdsPlugin.Reset();
        PlayerPrefs.DeleteAll();
        GameAnalytics.Events.Clear();
        LevelSelection.LevelSelect = 1;
        MissionSelection.MissionSelect = 1;
        PlayerSelection.SelectCount = 0;
        Tutorial.isTutorialMode = false;
        Tutorial.progressCount = 0;
        RobotTransformation.transformationbool = false;
        LaserRewardedVideo.LASERRewardedVideobool = false;
        Hulk_rewarded_video.hulkrewardedbool = false;
        HealthRewardedVideo.healthincreasebool = false;
        TimerRewardedVideo.timer_rewarded_video_bool = false;
        KnifeAttack.KnifeAttckbool = false;
        KnifeAttack.KnifeVideoBool = false;
        GameSetup.move_to_next_level_bool = false;
        PrivacyPolicyHandler.isPanelActive = false;
    }

    protected static void Run(float seconds) { EngineHost.Run(seconds); }

    protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    protected static void Click(GameObject button) { button.GetComponent<Button>().onClick.Invoke(); }
    protected static void Click(GameObject panel, string button) { Click(panel.transform.Find(button).gameObject); }

    /// <summary>Loads the game scene and runs it past Start.</summary>
    protected static GameSetup PlayGame()
    {
        EngineHost.Load("GamePlay");
        Run(0.1f);
        return Find<GameSetup>("GameManager");
    }

    /// <summary>Loads the game scene at a saved level, in the prison (city 0) or the city (1).</summary>
    protected static GameSetup Level(int level, int city = 0)
    {
        PlayerPrefs.SetInt("Continue", 1); PlayerPrefs.SetInt("PlayerLastLevel", level); PlayerPrefs.SetInt("CityLevel", city);
        return PlayGame();
    }

    protected static bool Sent(string designEvent)
    {
        return GameAnalytics.Events.OfType<GADesignEvent>().Any(e => e.EventName == designEvent);
    }

    protected static void AssertNoException()
    {
        Assert.DoesNotContain(EngineHost.Log, line => line.StartsWith("Exception"));
    }
}
