/*
 * Plays the prison and city levels through the simulated engine and checks setup, goals, pickups,
 * rewards, level changes, death, pausing and coin spending. Each test advances simulated seconds
 * with Run, changes state directly (position, health, preferences, active level roots) and asserts
 * on UI objects, preferences and static flags. KillAll, Walk and Finish stand in for play.
 * Preferences written early in a test stay visible later in it, so the order of steps matters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Looked up again on every access, so after Level(...) sets up another level this gives that
    /// level's GamePlay, not a stale one.
    /// </summary>
    static GamePlay Goals { get { return Find<GamePlay>("GameManager"); } }
    static HealthManager Hp(GameObject o) { return o.GetComponent<HealthManager>(); }
    /// <summary>
    /// LevelFinish(1f) delays the success dialog by one second, and the extra 0.1 s makes sure that
    /// delay has passed; the 0.9 s and 1.1 s checks in LevelComplete_CoinsAndUnlock show the same
    /// delay.
    /// </summary>
    static GameSetup Finish(GameSetup g) { g.LevelFinish(1f); Run(1.1f); return g; }
    /// <summary>
    /// Health is set straight to zero, with no damage dealt. The 0.1 s run lets the game register
    /// the deaths, which is what counts targets and reveals the key.
    /// </summary>
    static void KillAll()
    {
        foreach (GameObject e in GameObject.FindGameObjectsWithTag("Enemy")) Hp(e).currentHealth = 0;
        Run(0.1f);
    }
    static void Walk(GameSetup g, GameObject to) { g.player.transform.position = to.transform.position; Run(0.1f); }
    static void ClearLevel5(GameSetup g) { KillAll(); Walk(g, Goals.keys[4]); Walk(g, Goals.destinations[4]); }

    [Fact] // fresh start at level 1; a saved level 3; the robot and city texts from prefs
    public void LevelSetUp_FromSaveOrLevel1()
    {
        GameSetup g = PlayGame();
        Vector3 spawn = g.PlayerSpawnPoints[0].transform.position;
        Assert.Equal("Level 01", g.levelNoText.text);
        Assert.True(g.player.activeSelf && !g.Playerhulk.activeSelf); Assert.Equal(0, PlayerPrefs.GetInt("Robo"));
        Assert.Equal(spawn, g.player.transform.position);
        Assert.Equal(spawn, g.Playerhulk.transform.position);
        Assert.Equal(new[] { true, false, false, false, false }, g.Levels.Select(l => l.activeSelf));
        Assert.Equal(GameSetup.messagesPrison[0], g.missionStatement.text);
        Assert.True(g.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("Continue"));
        Assert.Equal("0/4", g.targetText.text);

        // The saved position and rotation use the Vector3.ToString form. Setting up level 3 parses
        // them back, so the player starts at (210, 0, 5) instead of the spawn point.
        PlayerPrefs.SetString("PlayerLastPosition", "(210, 0, 5)");
        PlayerPrefs.SetString("PlayerLastRotation", "(0, 90, 0)");
        g = Level(3);
        Assert.Equal(new Vector3(210, 0, 5), g.player.transform.position);
        Assert.Equal(new[] { false, false, true, false, false }, g.Levels.Select(l => l.activeSelf));
        Assert.Equal(1f, g.PlayerCam.transform.forward.y, 3);

        // Robo = 1 makes setup start with the robot. A second argument of 1 selects the city set,
        // as the first city message shows.
        PlayerPrefs.SetInt("Robo", 1);
        g = Level(1, 1);
        Assert.True(g.Playerhulk.activeSelf && !g.player.activeSelf);
        Assert.Equal(GameSetup.messagesCity[0], g.missionStatement.text);
        AssertNoException();
    }

    [Fact] // prison: enemies down -> key -> door -> finish; city: at the target count; level 5: after its cutscene or at once
    public void Goals_PrisonCityAndLevel5()
    {
        GameSetup g = PlayGame();
        GamePlay gp = Goals;
        KillAll();
        // With every enemy down, key 0 appears with a weapon hint that hides within one second.
        // Taking the key alone does not finish the level; only reaching the door does.
        Assert.True(gp.keys[0].activeSelf && gp.InstText.activeSelf);
        Assert.Equal("Get new weapon!", gp.InstText.GetComponent<Text>().text);
        Run(1);
        Assert.False(gp.InstText.activeSelf);
        Walk(g, gp.keys[0]);
        Assert.True(gp.destinations[0].activeSelf);
        Assert.Equal("Reach to the door !", gp.InstText.GetComponent<Text>().text);
        Assert.False(GameSetup.isLevelFinish);
        Walk(g, gp.destinations[0]);
        Assert.True(GameSetup.isLevelFinish);

        Level(1, 1);
        // Forcing the City kind after setup makes the kill count alone finish the level, with no
        // key or door.
        Goals.levelDiscription = GamePlay.LevelDiscription.City;
        KillAll();
        Assert.True(GameSetup.isLevelFinish);

        g = Level(5);
        ClearLevel5(g);
        // With a cutscene present, the level 5 finish waits three seconds, and the cutscene turns
        // off a step after it. With no cutscene the finish is immediate.
        Assert.True(g.cutscene.activeSelf);
        Assert.False(GameSetup.isLevelFinish);
        Run(3.1f);
        Assert.True(GameSetup.isLevelFinish);
        Run(0.1f);
        Assert.False(g.cutscene.activeSelf);

        g = Level(5);
        Goals.Cutscene = null;
        ClearLevel5(g);
        Assert.True(GameSetup.isLevelFinish);
        AssertNoException();
    }

    [Fact] // keys and doors count once, turn off, leave the minimap; keys 2 and 3 unlock weapons
    public void Pickups_CountOnceAndUnlock()
    {
        GameSetup g = PlayGame();
        GamePlay gp = Goals;
        GameObject key = gp.keys[0], door = gp.destinations[0];
        key.SetActive(true); door.SetActive(true);
        // Crossing the key and the door twice adds 2 to targetCount, not 4. A collected item
        // counts once and loses its collider, renderer and minimap entry, and the key also hides
        // its first child.
        Walk(g, key); Walk(g, door); Walk(g, key); Walk(g, door);
        Assert.Equal(2, GamePlay.targetCount);
        foreach (GameObject o in new[] { key, door })
        {
            Assert.False(o.GetComponent<BoxCollider>().enabled);
            Assert.False(o.GetComponent<MeshRenderer>().enabled);
            Assert.Null(o.GetComponent<bl_MiniMapItem>());
        }
        Assert.False(key.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Grenade"));

        // Keys 1 and 2 belong to levels 2 and 3, whose roots are switched on first. After both
        // pickups, Grenade and Riffle are each 1.
        for (int i = 1; i <= 2; i++) { g.Levels[i].SetActive(true); gp.keys[i].SetActive(true); Walk(g, gp.keys[i]); }
        Assert.Equal(1, PlayerPrefs.GetInt("Grenade"));
        Assert.Equal(1, PlayerPrefs.GetInt("Riffle"));
        AssertNoException();
    }

    [Fact] // level 1, health 80, 4 targets: 910 coins, dialog after 1 s, level 2 opened, paid once; level 5 opens mission 2; discount on prison level 2 only
    public void LevelComplete_CoinsAndUnlock()
    {
        GameSetup g = PlayGame();
        // The two coin results differ by 80 for 40 points of health: health 80 gives 910, and
        // health 40 on the robot gives 830.
        Hp(g.player).currentHealth = 80;
        g.LevelFinish(1f);
        Run(0.9f);
        Assert.False(g.successDialogue.activeSelf);
        Run(0.2f);
        Assert.True(g.successDialogue.activeSelf);
        Assert.Equal("910", g.successCoinText.text);
        Assert.Equal(910, PlayerPrefs.GetInt("CashPref"));
        Assert.Equal(2, PlayerPrefs.GetInt("Mission1LevelOpen"));
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerLastLevel"));
        // A second finish of the same level pays nothing more, and finishing prison level 5 opens
        // mission 2. The discount offer follows prison level 2 only, not city level 2.
        Finish(g);
        Assert.Equal(910, PlayerPrefs.GetInt("CashPref"));

        Finish(Level(5));
        Assert.Equal(2, PlayerPrefs.GetInt("MissionOpen"));
        Assert.True(Finish(Level(2)).DiscountDialog.activeSelf);
        Assert.False(Finish(Level(2, 1)).DiscountDialog.activeSelf);
        PlayerPrefs.SetInt("Robo", 1);
        g = Level(1);
        Hp(g.Playerhulk).currentHealth = 40;
        Assert.Equal("830", Finish(g).successCoinText.text);
        AssertNoException();
    }

    [Fact] // btn_next sets level 2 up in place; after prison level 5 it goes to the city
    public void NextLevel_InPlaceThenCity()
    {
        GameSetup g = PlayGame();
        KillAll();
        // NextBtn sets level 2 up inside the same scene. The heading, level root, message and the
        // 0/3 target count change, and the mission dialog reappears half a second later.
        Click(Finish(g).successDialogue, "NextBtn");
        Run(0.1f);
        Assert.Equal("Level 02", g.levelNoText.text);
        Assert.Equal(new[] { false, true, false, false, false }, g.Levels.Select(l => l.activeSelf));
        Assert.Equal(GameSetup.messagesPrison[1], g.missionStatement.text);
        Assert.Equal("0/3", g.targetText.text);
        Assert.False(g.missionStatementDialogue.activeSelf);
        Run(0.5f);
        Assert.True(g.missionStatementDialogue.activeSelf);

        // After prison level 5 the next button goes to the city instead. It stores city level 1
        // and mission 2, clears Continue, and passes through the loading scene to a new GamePlay
        // within 5.1 s.
        Click(Finish(Level(5)).successDialogue, "NextBtn");
        Run(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("CityLevel"));
        Assert.Equal(1, LevelSelection.LevelSelect);
        Assert.Equal(0, PlayerPrefs.GetInt("Continue"));
        Assert.Equal(2, MissionSelection.MissionSelect);
        Assert.Equal("loadingScene", SceneManager.GetActiveScene().name);
        Run(5.1f);
        g = Find<GameSetup>("GameManager");
        Assert.Equal("Level 01", g.levelNoText.text);
        Assert.Equal(GameSetup.messagesCity[0], g.missionStatement.text);
        Click(g.controls, "GunBtn");
        Assert.True(g.rifle.activeSelf);
        AssertNoException();
    }

    [Fact] // death: position saved, UI cleared, fail dialog 1 s later; revive by button and by video; cross on the offer ends the game
    public void Death_FailDialogAndRevive()
    {
        GameSetup g = PlayGame();
        g.btn_Play();
        g.player.transform.position = new Vector3(3, 0, 4);
        // Within one step of death the position is saved in two-decimal Vector3 form and the
        // controls are cleared. The fail dialog, the fail sound and the hidden pause button come
        // one second later.
        Hp(g.player).currentHealth = 0;
        Run(0.1f);
        Assert.Equal("(3.00, 0.00, 4.00)", PlayerPrefs.GetString("PlayerLastPosition"));
        Assert.False(g.controls.activeSelf);
        Assert.False(g.gameOverDialogue.activeSelf);
        Run(1);
        Assert.True(g.gameOverDialogue.activeSelf);
        Assert.False(g.pauseButton.activeSelf);
        Assert.Contains(g.levelFail, g.GetComponent<AudioSource>().Played);
        g.RevivePlayer();
        Assert.Equal(100, Hp(g.player).currentHealth);
        Assert.True(g.controls.activeSelf && g.pauseButton.activeSelf);

        // A second death needs 1.2 s: one step to register it plus the one-second delay. The
        // revive panel's video then revives just as RevivePlayer does.
        Hp(g.player).currentHealth = 0;
        Run(1.2f);
        Assert.True(g.gameOverDialogue.activeSelf);
        Click(g.gameOverDialogue, "ReviveBtn");
        Click(g.RevivePanel, "WatchVideoBtn");
        Assert.Equal(100, Hp(g.player).currentHealth);
        Assert.True(g.controls.activeSelf);

        g = PlayGame();
        g.GotoNextLevelPanel.SetActive(true);
        Click(g.GotoNextLevelPanel, "CrossBtn");
        Run(0.1f);
        Assert.False(g.GotoNextLevelPanel.activeSelf);
        Assert.True(g.gameOverDialogue.activeSelf);
        AssertNoException();
    }

    [Fact] // Escape pauses only in play; resume, how-to-play, bonus panel, main menu, restart, quit
    public void PauseAndMenuButtons()
    {
        GameSetup g = PlayGame();
        // Escape is ignored while the mission dialog is up. After PlayBtn it pauses and saves the
        // position, and it shows exactly one interstitial even when pressed again.
        EngineHost.PressKey(KeyCode.Escape); Run(0.1f);
        Assert.False(g.pauseDialogue.activeSelf);
        Click(g.missionStatementDialogue, "PlayBtn");
        g.player.transform.position = new Vector3(1, 0, 2);
        EngineHost.PressKey(KeyCode.Escape); Run(0.1f);
        Assert.True(g.pauseDialogue.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { MediationSettings.interOnPauseAdUnitId }, AdsPlugin.Instance.shownInterstitials);
        Assert.Equal("(1.00, 0.00, 2.00)", PlayerPrefs.GetString("PlayerLastPosition"));
        EngineHost.PressKey(KeyCode.Escape); Run(0.1f);
        Assert.Single(AdsPlugin.Instance.shownInterstitials);
        Click(g.pauseDialogue, "HowToPlayBtn");
        Assert.True(g.howToPlay.activeSelf); Assert.Equal(0, Time.timeScale);
        Click(g.howToPlay, "BackBtn");
        Assert.True(!g.howToPlay.activeSelf && g.pauseDialogue.activeSelf);
        Click(g.pauseDialogue, "ResumeBtn");
        Assert.Equal(1, Time.timeScale);

        Time.timeScale = 0;
        g.improveScore();
        Assert.Equal(1, Time.timeScale);
        g.btn_Bonus();
        Assert.True(g.Lvl4and5Statement.activeSelf); Assert.Equal(0, Time.timeScale);
        Click(g.Lvl4and5Statement, "BackBtn");
        Assert.False(g.Lvl4and5Statement.activeSelf); Assert.Equal(1, Time.timeScale);

        g.player.transform.position = new Vector3(5, 0, 6);
        EngineHost.Quit();
        Assert.Equal("(5.00, 0.00, 6.00)", PlayerPrefs.GetString("PlayerLastPosition"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerLastLevel"));
        // Restart reloads GamePlay within 1.6 s, giving a new GameSetup. The main menu button
        // shows the loading screen and switches scenes between 1.4 and 1.6 s.
        Click(g.pauseDialogue, "RestartBtn");
        Run(1.6f);
        GameSetup again = Find<GameSetup>("GameManager");
        Assert.NotSame(g, again);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Click(again.pauseDialogue, "MainMenuBtn");
        Assert.True(again.loading.activeSelf);
        Run(1.4f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Run(0.2f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        AssertNoException();
    }

    [Fact] // coins spent; unlock-all at 10000+ only; remove-ads at 20000+ only; health +20 in either form
    public void Coins_UnlockRemoveAdsHealth()
    {
        GameSetup g = PlayGame();
        // 10299 − 300 = 9999, one short of the 10000 that unlock-all needs, so nothing unlocks. At
        // 10001 every mission and level flag becomes 5, while remove-ads still waits for 20000.
        PlayerPrefs.SetInt("CashPref", 10299);
        g.CoinsDeduction(300);
        Assert.Equal(9999, PlayerPrefs.GetInt("CashPref"));
        g.unlock_all_levels(); g.remove_ads();
        Assert.False(PlayerPrefs.HasKey("MissionOpen"));
        PlayerPrefs.SetInt("CashPref", 10001);
        g.unlock_all_levels(); g.remove_ads();
        Assert.Equal(5, PlayerPrefs.GetInt("MissionOpen"));
        Assert.All(Enumerable.Range(1, 5), m => Assert.Equal(5, PlayerPrefs.GetInt("Mission" + m + "LevelOpen")));
        Assert.False(Sent("UINavigation:RemoveAds_20000Coins"));
        PlayerPrefs.SetInt("CashPref", 20000);
        g.remove_ads();
        Assert.True(Sent("UINavigation:RemoveAds_20000Coins"));

        // HealthIncrement adds to whichever character is active: 100 + 20 = 120 for the prisoner,
        // and the same for the robot once it is the active one.
        g.HealthIncrement(20);
        Assert.Equal(120, Hp(g.player).currentHealth);
        g.player.SetActive(false); g.Playerhulk.SetActive(true);
        g.HealthIncrement(20);
        Assert.Equal(120, Hp(g.Playerhulk).currentHealth);
        AssertNoException();
    }
}
