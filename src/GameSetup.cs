/*
 * Drives one gameplay scene. Awake picks which of the two player objects is active from a saved
 * flag, sets the level and spawn pose from either a fresh start or saved data, and turns on one
 * entry of Levels. Start sets the mission text for the prison or city chapter and resets the
 * static round flags. Update watches the static isCrashed and gameOver flags, which other scripts
 * or GameOverDelay set, and shows the fail dialogue once. Button methods pause, resume, restart,
 * advance and revive, switching Time.timeScale, the joystick and GamePlayObjects together.
 * Progress is kept in PlayerPrefs keys such as CashPref, Continue, CityLevel, MissionOpen and
 * MissionNLevelOpen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DoozyUI;
using UnityEngine.Purchasing;
using GameAnalyticsSDK;

public class GameSetup : MonoBehaviour
{
    public GameObject DiscountDialog;
    public Image LoadingBar;
    public GameObject cutscene;
    public GameObject gamePlayBar;
    public GameObject timeBar;
    public GameObject howToPlay;
    public GameObject loading;
    public GameObject fbNative;
    public GameObject GotoNextLevelPanel;
    public GameObject Playerhulk;
    public GameObject unlockallmonsters_panel;


    public GameObject Lvl4and5Statement;
    public GameObject directionallight;
    public GameObject successDialogue;
    public GameObject timeUpDialogue;
    public GameObject missionStatementDialogue;
    public GameObject pauseButton;
    public GameObject pauseDialogue;
    public GameObject crashDialogue;
    public GameObject gameOverDialogue;
    public GameObject controls;
    public GameObject vehicleControls;
    public GameObject UseGunInLevel3Panel;
    public GameObject lvl1_2_gun_btn;
    public GameObject firing_btn;

    public GameObject knife_btn;
    public GameObject knife_attack_btn;
    public GameObject grenade_btn;
    public GameObject grenade_attack_btn;
    public GameObject knife;
    public GameObject gun;
    public GameObject rifle;
    public GameObject[] GamePlayObjects;
    public GameObject[] otherUIObjects;
    public TextMesh goalCountText;
    public Text successCoinText;
    public Text distanceText;
    public Text timeText;
    public Text targetText;
    public Text levelCompletetext;
    public Text levelfailtext;
    float seconds;
    float minutes;
    public int maxGoalCount;
    /// <summary>
    /// These statics are shared with other scripts and reset in Start, so their values last across
    /// an in-place level change until Start runs again.
    /// </summary>
    public static bool isLevelFinish;
    public static bool isCrashed;
    public static bool gameOver;
    public static bool pauseActive;
    /// <summary>
    /// One-shot guard for the failure branch in Update. Start and RevivePlayer set it to true, and
    /// Update clears it so the fail sound and dialogue run once per failure.
    /// </summary>
    public static bool adShow;
    public int rewardedCash;
    private AudioSource audioSource;
    private AudioClip buttonSound;
    public GameObject swipeSprite;
    /// <summary>
    /// Stays false from Start until btn_Play starts the mission.
    /// </summary>
    public static bool MissionStart;
    /// <summary>
    /// Seconds that LevelDelay waits before hiding the swipe hint and otherUIObjects.
    /// wait_to_display_newfeature_sprite waits one second longer.
    /// </summary>
    public float maxSwipeTime = 5;
    public float currentHealth, maxHealth;
    public Image healthProgress;
    public Text[] cashTexts;
    public AudioClip levelComplete, levelFail;
    public AudioClip gamePlay;
    private bool instructFlag;
    public Text instructionText;
    public Text levelNoText;
    public Text missionStatement;
    public GameObject levelInstruction;
    public bool isShootingPlay;
    public int maxBullet;
    /// <summary>
    /// Filled from GamePlay.CountTargets in Start. It is only the denominator of the "count/max"
    /// target text.
    /// </summary>
    private int maxTarget;
    /// <summary>
    /// Copied from LevelSelection.LevelSelect in Awake. btn_next tests it before the increment, so
    /// it still holds the level just played at that point.
    /// </summary>
    public static int levelNo;
    public static float bulletCount;
    public GameObject[] players;
    public GameObject[] targets;
    public Texture[] playerTextures;
    public Material playerMaterial;
    public MeshRenderer vehicleMesh;
    public GameObject env;
    public GameObject trafficSystem;
    public GameObject PlayerCam;
    /// <summary>
    /// Index 0 is the fresh-start point, and its children, if any, are picked at random. Index 4 is
    /// the prison level 5 resume point. The array's length also bounds the Levels loop in Awake.
    /// </summary>
    public GameObject[] PlayerSpawnPoints;
    /// <summary>
    /// Entry i is active for levels 1+i, 6+i, 11+i and 16+i. For example, level 7 gives i = 1.
    /// </summary>
    public GameObject[] Levels;    
    public GameObject player;
    public Button[] rewardedVideoBtns;
    public int level1totals, level1totals2;

    public static bool move_to_next_level_bool;
    public GameObject[] NewFeaturesSprites;
    public HWRWeaponSystem.GunHanddle gunhandler;

    public GameObject Dialogues;
    public EasyJoystick Joystic;
    public Text MessageText;
    public GameObject RateUs;
    public GameObject MoreFun;
    public Text GameCompleteFinal;
    public GameObject RevivePanel;
    public bool showMissionStatement = true;
    public delegate void LoadNextLevelStart();
    /// <summary>
    /// Raised with no arguments by LoadNextLevelObjectives after Awake and Start have run again, so
    /// subscribers reset for the next level without a scene load.
    /// </summary>
    public static event LoadNextLevelStart CallAllMethodsToLoadNextLevel;

    /// <summary>
    /// Indexed by level minus one while in the prison chapter.
    /// </summary>
    public static string[] messagesPrison = new string[] { "The Officials Have Taken Permission To Extract Sample From Of Your Blood! You need to escape the prison by taking down all the guards", "Incredible Monster transformation is enabled! Take down the south wing guards before they call for backup!", 
        "Use additional powers to inflict maximum damage",
         "Guards have enabled laser lights to stop you from reaching the roof. Be careful!", 
          "Guards have taken positions on roof! Look out for laser lights! Hurry up and get out of here!" };

    /// <summary>
    /// Indexed by level minus one once CityLevel is 1. The text replaces any prison message Start
    /// picked first.
    /// </summary>
    public static string[] messagesCity = new string[]{ "Take down all the guards on your way.", "The backup is coming at you! Take them down and escape!", "More cops coming! Take them out quickly!", "The army has been called in! Get ANGRY!", "Leave the city before the brigade arrives! Use your special powers to escape!" };


    /// <summary>
    /// Unity calls OnEnable after this component's Awake, so the level in these events is the one
    /// Awake just chose.
    /// </summary>
    private void OnEnable()
    {
        GameAnalytics.NewDesignEvent("UI_Navigation:Gameplay_Screen:Screen_Opened", 0);
        GameAnalytics.NewDesignEvent("Progression_Normal:Level_" + LevelSelection.LevelSelect + ":Level_" + LevelSelection.LevelSelect + "_Started", 0);

    }



    void OnDisable()
    {
    }
    void Awake()
    {
#region IniitalizingAds
        // Ads are requested up front so they can be shown later, on revive, pause and round end.
        AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);
        AdsPlugin.Instance.requestInterstitialAd(MediationSettings.interOnGpEndAdUnitId);
        AdsPlugin.Instance.requestInterstitialAd(MediationSettings.interOnPauseAdUnitId);
#endregion

        // Creates the key with 0 the first time, so the player object shown by default is
        // `player`.
        if (!PlayerPrefs.HasKey("Robo"))
        {
            PlayerPrefs.SetInt("Robo", 0);
        }
        // Exactly one of the two player objects is active. Pause, GameOver and the save calls
        // choose whichever has activeSelf set.
        if (PlayerPrefs.GetInt("Robo") == 1)
        {
            Playerhulk.SetActive(true);
            player.SetActive(false);
        }
        else
        {
            Playerhulk.SetActive(false);
            player.SetActive(true);
        }
        // Continue at 1 resumes the saved level. On an in-place advance btn_next has already set
        // Continue to 1, so this reads PlayerLastLevel again instead of keeping the incremented
        // value.
        if (PlayerPrefs.GetInt("Continue") == 1)
        {
            LevelSelection.LevelSelect = PlayerPrefs.GetInt("PlayerLastLevel");
        }
        else
        {
            LevelSelection.LevelSelect = 1;
        }
        Debug.Log("level Selection"+LevelSelection.LevelSelect);
        // Sets the texture whose index equals PlayerSelection.SelectCount. If no index matches,
        // the material keeps its current texture.
        for (int i = 0; i < playerTextures.Length; i++)
        {
            if (PlayerSelection.SelectCount == i)
            {
                playerMaterial.mainTexture = playerTextures[i];
            }

        }
        // Removes an object named BackgroundMusic, if one exists, before this scene's own
        // AudioSource plays its clip in Start.
        if (GameObject.Find("BackgroundMusic"))
        {
            Destroy(GameObject.Find("BackgroundMusic"));
        }

        levelNo = LevelSelection.LevelSelect;
        levelNoText.text = "Level " + levelNo.ToString("00");
        // Fresh start. Both player objects are placed at the same pose so that whichever is active
        // starts there.
        if (PlayerPrefs.GetInt("Continue") == 0)
        {
            if (PlayerSpawnPoints[0].transform.childCount > 0)
            {
                // The int overload of Random.Range excludes the upper bound. With 3 children, rand
                // is 0, 1 or 2.
                int rand = Random.Range(0, PlayerSpawnPoints[0].transform.childCount);
                player.transform.position = PlayerSpawnPoints[0].transform.GetChild(rand).transform.position;
                player.transform.eulerAngles = PlayerSpawnPoints[0].transform.GetChild(rand).transform.eulerAngles;
                Playerhulk.transform.position = PlayerSpawnPoints[0].transform.GetChild(rand).transform.position;
                Playerhulk.transform.eulerAngles = PlayerSpawnPoints[0].transform.GetChild(rand).transform.eulerAngles;
            }
            else
            {
                player.transform.position = PlayerSpawnPoints[0].transform.position;
                player.transform.eulerAngles = PlayerSpawnPoints[0].transform.eulerAngles;
                Playerhulk.transform.position = PlayerSpawnPoints[0].transform.position;
                Playerhulk.transform.eulerAngles = PlayerSpawnPoints[0].transform.eulerAngles;
            }
        }
        else
        {
            
            // Resume. The pose comes from the strings SaveGameState saved, and is applied to both
            // player objects.
            player.transform.position = SaveGameState.StringToVector3(PlayerPrefs.GetString("PlayerLastPosition"));
            player.transform.eulerAngles = SaveGameState.StringToVector3(PlayerPrefs.GetString("PlayerLastRotation"));
            Playerhulk.transform.position = SaveGameState.StringToVector3(PlayerPrefs.GetString("PlayerLastPosition"));
            Playerhulk.transform.eulerAngles = SaveGameState.StringToVector3(PlayerPrefs.GetString("PlayerLastRotation"));

            // Prison level 5 ignores the saved pose and uses spawn point 4 while CityLevel is not
            // 1.
            if (LevelSelection.LevelSelect == 5 && PlayerPrefs.GetInt("CityLevel") != 1)
            {
                player.transform.position = PlayerSpawnPoints[4].transform.position;
                player.transform.eulerAngles = PlayerSpawnPoints[4].transform.eulerAngles;
                Playerhulk.transform.position = PlayerSpawnPoints[4].transform.position;
                Playerhulk.transform.eulerAngles = PlayerSpawnPoints[4].transform.eulerAngles;
            }
        }

        for (int i = 0; i < PlayerSpawnPoints.Length; i++)
        {
            // With 5 spawn points, level 13 turns on Levels[2] (11+2) and turns off the other
            // four.
            if (LevelSelection.LevelSelect == 1 + i || LevelSelection.LevelSelect == 6 + i || LevelSelection.LevelSelect == 11 + i || LevelSelection.LevelSelect == 16 + i)
            {
                Levels[i].SetActive(true);
            }
            else
            {
                Levels[i].SetActive(false);
            }
        }
        // Re-enables movement, which Pause, GameOver and LevelFinish turn off. This matters when
        // Awake runs again during an in-place advance.
        if (Joystic)
        {
            Joystic.enable = true;
            JoystickEvent.isMoving = true;
        }
        GameAnalytics.NewDesignEvent("levelProgression:"+LevelSelection.LevelSelect+":Level_started", 0);

    }

    // Use this for initialization
    void Start()
    {
        bulletCount = maxBullet;
        // Prison text for levels 1 to 5. Any other level keeps whatever text was already there.
        if (LevelSelection.LevelSelect == 1)
        {
            missionStatement.text = messagesPrison[0];
        }
        else if (LevelSelection.LevelSelect == 2)
        {
            missionStatement.text = messagesPrison[1];
        }
        else if (LevelSelection.LevelSelect == 3)
        {
            missionStatement.text = messagesPrison[2];
        }
        else if (LevelSelection.LevelSelect == 4)
        {
            missionStatement.text = messagesPrison[3];

        }
        else if (LevelSelection.LevelSelect == 5)
        {
            missionStatement.text = messagesPrison[4];
        }
        // Checked after the prison chain, so in the city chapter these messages overwrite the
        // prison one picked above.
        if (LevelSelection.LevelSelect == 1 && PlayerPrefs.GetInt("CityLevel") == 1)
        {
            missionStatement.text = messagesCity[0];
        }
        else if (LevelSelection.LevelSelect == 2 && PlayerPrefs.GetInt("CityLevel") == 1)
        {
            missionStatement.text = messagesCity[1];
        }
        else if (LevelSelection.LevelSelect == 3 && PlayerPrefs.GetInt("CityLevel") == 1)
        {
            missionStatement.text = messagesCity[2];
        }
        else if (LevelSelection.LevelSelect == 4 && PlayerPrefs.GetInt("CityLevel") == 1)
        {
            missionStatement.text = messagesCity[3];
        }
        else if (LevelSelection.LevelSelect == 5 && PlayerPrefs.GetInt("CityLevel") == 1)
        {
            missionStatement.text = messagesCity[4];
        }
        if (LevelSelection.LevelSelect == 3)
        {
            // Rotate is relative to the current rotation, so it adds a half turn about y each time
            // Start runs on level 3.
            PlayerCam.transform.Rotate(0, 180, 0);
        }

        adShow = true;
        rewardedCash = 100;
        MissionStart = false;
        Time.timeScale = 1;
        // Stays true until btn_Play, so Escape cannot open the pause panel while the mission
        // statement is up.
        pauseActive = true;

        isCrashed = false;
        isLevelFinish = false;
        gameOver = false;
        instructFlag = true;

        // Clips are loaded by name from a Resources folder. A missing name yields null.
        levelComplete = Resources.Load<AudioClip>("levelComplete");
        levelFail = Resources.Load<AudioClip>("levelFailed");
        gamePlay = Resources.Load<AudioClip>("gamePlay");
        buttonSound = Resources.Load<AudioClip>("button");
        if (GetComponent<AudioSource>())
        {
            audioSource = GetComponent<AudioSource>();
        }
        // Plays the gameplay clip on this object's AudioSource. Button and result sounds go
        // through PlayOneShot on the same source.
        GetComponent<AudioSource>().clip = gamePlay;
        GetComponent<AudioSource>().Play();
        maxTarget = GetComponent<GamePlay>().CountTargets();

        // Marks the save as resumable, so a later Awake (reload, main menu return, in-place
        // advance) takes the saved-level branch.
        try
        {
            try
            {
                PlayerPrefs.SetInt("Continue", 1);
            }
            catch (System.Exception)
            {

            }
        }
        catch (System.Exception)
        {

        }
    }

    /// <summary>
    /// Darkens the ambient sky colour in two steps, 3 and then 2 seconds apart. Both waits use
    /// scaled time, so they stall while Time.timeScale is 0.
    /// </summary>
    IEnumerator LightDelay()
    {

        yield return new WaitForSeconds(3f);
        RenderSettings.ambientSkyColor = new Color(0.1397059f, 0.1397059f, 0.1397059f, 1f);
        yield return new WaitForSeconds(2f);

        RenderSettings.ambientSkyColor = new Color(0.1911765f, 0.1869593f, 0.1869593f, 1f);


    }
    // Update is called once per frame
    void Update()
    {
        if (gameOver)
        {
            missionStatementDialogue.SetActive(false);
        }

        // Shows targets taken against the total, e.g. "3/8", where GamePlay.targetCount is a
        // static counter.
        if (targetText)
        {
            targetText.text = GamePlay.targetCount + "/" + maxTarget;
        }
        // Reads the balance again every frame, so any change to CashPref shows on the next frame.
        foreach (Text cashText in cashTexts)
        {
            cashText.text = string.Empty + PlayerPrefs.GetInt("CashPref");
        }
        // Escape pauses only when nothing has set pauseActive, which excludes the mission
        // statement, an open pause panel and the success screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (pauseActive == false)
            {
                Pause();
            }
        }

        // Runs once per failure. A crash shows crashDialogue before the game-over check is
        // reached, then the gameplay UI is hidden.
        if (isCrashed || gameOver)
        {
            if (adShow)
            {
                adShow = false;
                audioSource.PlayOneShot(levelFail);
                pauseButton.SetActive(false);
                if (isCrashed)
                {
                    crashDialogue.SetActive(true);
                }
                else if (gameOver)
                {
                    gameOverDialogue.SetActive(true);
                }
                ClearUI();
            }
        }

    }
    /// <summary>
    /// ClearUI and ShowUI toggle every entry of GamePlayObjects. Callers pair them with panels
    /// opening and closing.
    /// </summary>
    public void ClearUI()
    {
        foreach (GameObject gameobj in GamePlayObjects)
        {
            gameobj.SetActive(false);
        }
    }
    public void ShowUI()
    {
        foreach (GameObject gameobj in GamePlayObjects)
        {
            gameobj.SetActive(true);
        }
    }
    /// <summary>
    /// Exceptions from the interstitial call are swallowed so the pause itself still happens.
    /// </summary>
    public void Pause()
    {
        try
        {
            AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnPauseAdUnitId);
        }
        catch (System.Exception)
        {

        }


        audioSource.PlayOneShot(buttonSound);
       
        ClearUI();
        pauseActive = true;

        pauseDialogue.SetActive(true);
        // With timeScale at 0, coroutines waiting on WaitForSeconds stop until Resume sets it back
        // to 1.
        Time.timeScale = 0;
        if (Joystic)
        {
            Joystic.enable = false;
            JoystickEvent.isMoving = false;
        }
        // Saves the pose of whichever player object is active under the current level, which Awake
        // reads back when Continue is 1.
        SaveGameState.SaveLastPosition(player.activeSelf ? player.transform : Playerhulk.transform, LevelSelection.LevelSelect);
        GameAnalytics.NewDesignEvent("UI_Navigation:Gameplay_Screen:Pause_BtnClick", 0);
    }
    /// <summary>
    /// Undoes Pause step by step: input, time, UI, flag and panel.
    /// </summary>
    public void Resume()
    {
        if (Joystic)
        {
            Joystic.enable = true;
            JoystickEvent.isMoving = true;
        }
        Time.timeScale = 1;
        Debug.Log("Resume");
        audioSource.PlayOneShot(buttonSound);
        ShowUI();
        pauseActive = false;
        pauseDialogue.SetActive(false);
        GameAnalytics.NewDesignEvent("UI_Navigation:Pause_Panel:Resume_BtnClick", 0);
    }
    /// <summary>
    /// Freezes time while the help panel is shown.
    /// </summary>
    public void HowToPlay()
    {
        audioSource.PlayOneShot(buttonSound);
        howToPlay.SetActive(true);
        Time.timeScale = 0;
    }
    /// <summary>
    /// Subtracts straight from the stored balance. No lower bound is applied here.
    /// </summary>
    public void CoinsDeduction(int coinsDeduction)
    {
        PlayerPrefs.SetInt("CashPref", PlayerPrefs.GetInt("CashPref") - coinsDeduction);
    }
    /// <summary>
    /// Adds to this component's own field and to the HealthManager on the object found by the name
    /// "Player".
    /// </summary>
    public void HealthIncrement(int health)
    {
        currentHealth += health;
        GameObject.Find("Player").GetComponent<HealthManager>().currentHealth += health;
    }
    /// <summary>
    /// Starts the mission. Time must be running before LevelDelay is started, because its wait is
    /// in scaled time.
    /// </summary>
    public void btn_Play()
    {
        audioSource.PlayOneShot(buttonSound);
        Time.timeScale = 1;
        MissionStart = true;
        StartCoroutine(LevelDelay(maxSwipeTime));
        StartCoroutine(wait_to_display_newfeature_sprite());
        
		pauseActive = false;
		ShowUI ();
        missionStatementDialogue.SetActive(false);
    }
    public IEnumerator wait_to_display_newfeature_sprite()
    {
        yield return new WaitForSeconds(maxSwipeTime + 1f);
    }
    public void btn_BonusBackPanel()
    {
        Time.timeScale = 1;
        Lvl4and5Statement.SetActive(false);
        ShowUI();
    }
    /// <summary>
    /// btn_Bonus freezes time and hides the gameplay UI; btn_BonusBackPanel reverses both.
    /// </summary>
    public void btn_Bonus()
    {
        Time.timeScale = 0;
        Lvl4and5Statement.SetActive(true);
        ClearUI();
        GameAnalytics.NewDesignEvent("UINavigation:GamePlayScreen:BonusBtnClicked:PanelOpened", 0);
    }
    /// <summary>
    /// Continue is set first so the menu can offer to resume this level from the saved pose.
    /// </summary>
    public void btn_main()
    {
        audioSource.PlayOneShot(buttonSound);
        try
        {
            PlayerPrefs.SetInt("Continue", 1);
        }
        catch (System.Exception)
        {

        }

        StartCoroutine(LoadSceneAsyncLoading("MainMenu"));
        GameAnalytics.NewDesignEvent("UI_Navigation:Pause_Panel:MainMenu_BtnClick", 0);
    }
    /// <summary>
    /// The mission counter moves on when the level just played is a multiple of 5, e.g. 5, 10 or
    /// 15.
    /// </summary>
    public void btn_next()
    {

        Time.timeScale = 1;
        if (levelNo % 5 == 0)
        {
            MissionSelection.MissionSelect++;
        }

        audioSource.PlayOneShot(buttonSound);
        PlayerPrefs.SetInt("Continue", 1);
        // Prison level 5 moves to the city chapter. Continue 0 makes the next Awake start at level
        // 1 from spawn point 0. Any other level advances in place.
        if (LevelSelection.LevelSelect == 5)
        {
            PlayerPrefs.SetInt("CityLevel", 1);
            LevelSelection.LevelSelect = 1;
            PlayerPrefs.SetInt("Continue", 0);
            SceneManager.LoadScene("loadingScene");
        }
        else
        {
            LevelSelection.LevelSelect++;
            LoadNextLevelObjectives();
        }

        GameAnalytics.NewDesignEvent("UI_Navigation:LevelComplete_Panel:Next_BtnClick", 0);

    }
    /// <summary>
    /// timeScale is set to 1 because the 1.5 second wait uses scaled time and would never end if
    /// the game were paused.
    /// </summary>
    IEnumerator LoadSceneAsyncLoading(string str)
    {
        loading.SetActive(true);
        Time.timeScale = 1;
        yield return new WaitForSeconds(1.5f);
        AsyncOperation async = SceneManager.LoadSceneAsync(str);

        async.allowSceneActivation = true;

        while (!async.isDone)
        {
            // AsyncOperation.progress rises from 0 toward 1 while loading, and the bar mirrors it
            // until isDone.
            LoadingBar.fillAmount = async.progress;

            yield return null;

        }
    }
    /// <summary>
    /// Order matters. Awake reloads the level and pose, Start resets flags and text, and only then
    /// are subscribers told to set up the new level. Finally the camera delay starts and the
    /// dialogues close.
    /// </summary>
    void LoadNextLevelObjectives()
    {
        Awake();
        Start();
        CallAllMethodsToLoadNextLevel();
        StartCoroutine(ActionCamDelay(0.5f));
        OffAllScreens();
        
    }
    /// <summary>
    /// Deactivates each direct child of Dialogues. Grandchildren keep their own active state.
    /// </summary>
    void OffAllScreens()
    {
        for(int i=0;i<Dialogues.transform.childCount;i++)
        {
            Dialogues.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void ChangeScene(int sceneNo)
    {
        audioSource.PlayOneShot(buttonSound);
        // Loads by build index, not by name.
        Application.LoadLevel(sceneNo);
    }
    public void btn_restart()
    {
        Time.timeScale = 1;
        audioSource.PlayOneShot(buttonSound);
        // Reloads the current scene by name.
        StartCoroutine(LoadSceneAsyncLoading(SceneManager.GetActiveScene().name));
        GameAnalytics.NewDesignEvent("UI_Navigation:Pause_Panel:Restart_BtnClick", 0);
    }
    /// <summary>
    /// After the delay, hides the swipe hint, if one is assigned, and each of otherUIObjects.
    /// </summary>
    IEnumerator LevelDelay(float time)
    {
        yield return new WaitForSeconds(time);
        if (swipeSprite)
        {
            swipeSprite.SetActive(false);
        }
        foreach (GameObject obj in otherUIObjects)
        {
            obj.SetActive(false);
        }
    }
    /// <summary>
    /// GameObject.Find only sees active objects, so the ActionCamera is switched off only if it is
    /// still on.
    /// </summary>
    IEnumerator ActionCamDelay(float time)
    {
        yield return new WaitForSeconds(time);
       
        missionStatementDialogue.SetActive(true);
        PlayerCam.SetActive(true);
        if (GameObject.Find("ActionCamera"))
        {
            GameObject.Find("ActionCamera").SetActive(false);
        }


    }
    /// <summary>
    /// Saves, hides the UI and stops input at once. The gameOver flag, which Update reacts to, is
    /// set only after timeDelay.
    /// </summary>
    public void GameOver(float timeDelay)
    {
        SaveGameState.SaveLastPosition(player.activeSelf ? player.transform : Playerhulk.transform, LevelSelection.LevelSelect);

        ClearUI();
        Debug.Log("LevelFailed");
        if (Joystic)
        {
            Joystic.enable = false;
            JoystickEvent.isMoving = false;
        }
        StartCoroutine(GameOverDelay(timeDelay));

        GameAnalytics.NewDesignEvent("UI_Navigation:FirstTimeBooster_Panel:Panel_Opened", 0);

    }

    public void LevelFinish(float timeDelay)
    {

        // The guard makes repeated calls within one level do nothing until Start clears
        // isLevelFinish.
        if (!isLevelFinish)
        {
            ClearUI();
            
            isLevelFinish = true;
            if (Joystic)
            {
                Joystic.enable = false;
                JoystickEvent.isMoving = false;
            }
            StartCoroutine(LevelFinishDelay(timeDelay));

            GameAnalytics.NewDesignEvent("UI_Navigation:LevelComplete_Panel:Panel_Opened", 0);


        }

    }
    IEnumerator LevelFinishDelay(float time)
    {
        Debug.Log("Finish");
        
        yield return new WaitForSeconds(time);
        Debug.Log("LevelCompleted " + LevelSelection.LevelSelect);
        try
        {
            AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);
        }
        catch (System.Exception)
        {

        }
        // Reward is (300 + remaining health, truncated) × 2 + (targets − 1) × 50. With health 80
        // and 5 targets: 380 × 2 + 4 × 50 = 960. The target count comes from GamePlay.maxTarget,
        // not from this class's own field.
        int coinsEarned = (300 + (int)(player.activeSelf ? player : Playerhulk).GetComponent<HealthManager>().currentHealth) * 2 + (GetComponent<GamePlay>().maxTarget - 1) * 50;
        PlayerPrefs.SetInt("CashPref", PlayerPrefs.GetInt("CashPref") + coinsEarned);
        try
        {
            // City level 5 is the last level, so it shows the final-completion extras.
            if (PlayerPrefs.GetInt("CityLevel") == 1 && LevelSelection.LevelSelect == 5)
            {
                RateUs.SetActive(true);
                MoreFun.SetActive(true);
                GameCompleteFinal.text = "Game Compelete!";
            }
        }
        catch (System.Exception)
        {

        }

        audioSource.PlayOneShot(levelComplete);
        pauseActive = true;
        successDialogue.SetActive(true);
        // Finishing prison level 2 opens the discount offer and stores DiscountIAP.
        if (PlayerPrefs.GetInt("CityLevel") != 1 && LevelSelection.LevelSelect == 2)
        {
            DiscountDialog.SetActive(true);
            PlayerPrefs.SetInt("DiscountIAP", 1);
        }
        successCoinText.text = string.Empty + coinsEarned;
        // Saves under the next level, so a resume starts there.
        SaveGameState.SaveLastPosition(player.activeSelf ? player.transform : Playerhulk.transform, LevelSelection.LevelSelect + 1);
        // The level's position inside its mission is levelNo − (MissionSelect − 1) × 5. The next
        // one is unlocked only if the stored value is lower. For example, level 3 in mission 1
        // raises Mission1LevelOpen to 4.
        if (PlayerPrefs.GetInt("Mission" + MissionSelection.MissionSelect + "LevelOpen") < (levelNo - (MissionSelection.MissionSelect - 1) * 5) + 1)
        {
            PlayerPrefs.SetInt("Mission" + MissionSelection.MissionSelect + "LevelOpen", (levelNo - ((MissionSelection.MissionSelect - 1) * 5) + 1));
        }

        // Every fifth level opens the next mission, and MissionOpen only ever goes up here.
        if (levelNo % 5 == 0 && PlayerPrefs.GetInt("MissionOpen") < MissionSelection.MissionSelect + 1)
        {
            PlayerPrefs.SetInt("MissionOpen", MissionSelection.MissionSelect + 1);
        }

        ClearUI();
    }
    IEnumerator GameOverDelay(float time)
    {
        yield return new WaitForSeconds(time);
        // Setting this lets Update show the game-over dialogue on its next frame, as long as
        // adShow is still set.
        gameOver = true;

        GameAnalytics.NewDesignEvent("levelProgression:"+LevelSelection.LevelSelect+":Level_failed", 0);
        try
        {
            AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);

        }
        catch (System.Exception)
        {

        }
    }
    /// <summary>
    /// Only level 1 gets an instruction text after the delay.
    /// </summary>
    IEnumerator InstructionDelay(float time)
    {
        yield return new WaitForSeconds(time);
        if (LevelSelection.LevelSelect == 1)
        {
            instructionText.text = "Destroy all policemen and clear the level";

        }
    }
    public void ButtonCheck()
    {
        Debug.Log("Button Pressed");
    }
    /// <summary>
    /// Destroys each root object of the scene found by that name.
    /// </summary>
    void DestroyOnLoadObjects()
    {
        Scene _scene = SceneManager.GetSceneByName("DontDestroyOnLoad");
        GameObject[] _gameObjects = _scene.GetRootGameObjects();
        foreach (GameObject item in _gameObjects)
        {
            Destroy(item);
        }
    }
    public void ShowRevivePanel()
    {
        AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);

        RevivePanel.SetActive(true);
    }
    /// <summary>
    /// If no object tagged Player exists or the call fails, the exception is caught and the steps
    /// after it do not run.
    /// </summary>
    public void RevivePlayer()
    {
        AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);
        try
        {
            
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            player.GetComponent<HealthManager>().Revive();
            RevivePanel.SetActive(false);
            gameOverDialogue.SetActive(false);
            ShowUI();
            // Clearing gameOver and setting adShow again re-arms Update for a later failure.
            gameOver = false;
            adShow = true;
            pauseButton.SetActive(true);
            if (Joystic)
            {
                Joystic.enable = true;
                JoystickEvent.isMoving = true;
            }
        }
        catch (System.Exception)
        {

        }
    }
    
    /// <summary>
    /// RevivePlayer runs right after the show call returns, and only when rewardedAvailable reports
    /// true.
    /// </summary>
    public void ShowRewarded()
    {
        AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);
        if (AdsPlugin.Instance.rewardedAvailable())
        {
            AdsPlugin.Instance.showRewardedVideo();
            RevivePlayer();
        }
    }

    
    public void improveScore()
    {
        Time.timeScale = 1;
        audioSource.PlayOneShot(buttonSound);
    }
    public void unlock_all_levels()
    {

        // The unlock needs a balance of at least 10000; no coins are deducted here (a button calls
        // CoinsDeduction for that).
        if (PlayerPrefs.GetInt("CashPref") >= 10000)
        {
            // Sets MissionOpen and each of Mission1LevelOpen to Mission5LevelOpen to 5.
            PlayerPrefs.SetInt("MissionOpen", 5);
            PlayerPrefs.SetInt("Mission1LevelOpen", 5);
            PlayerPrefs.SetInt("Mission2LevelOpen", 5);
            PlayerPrefs.SetInt("Mission3LevelOpen", 5);
            PlayerPrefs.SetInt("Mission4LevelOpen", 5);
            PlayerPrefs.SetInt("Mission5LevelOpen", 5);



            GameAnalytics.NewDesignEvent("UINavigation:Unlock_All_Levels_10000Coins", 0);
        }
    }
    public void remove_ads()
    {
        if (PlayerPrefs.GetInt("CashPref") >= 20000)
        {
            GameAnalytics.NewDesignEvent("UINavigation:RemoveAds_20000Coins", 0);
        }
    }
    /// <summary>
    /// Waits 2 seconds, then freezes time and offers the next-level panel.
    /// </summary>
    IEnumerator GotoNextLevel()
    {
        yield return new WaitForSeconds(2);
        Time.timeScale = 0;
        GotoNextLevelPanel.SetActive(true);
    }
    /// <summary>
    /// Closing the offer counts as a failure. Setting gameOver makes Update show the game-over
    /// dialogue.
    /// </summary>
    public void CrossClicked()
    {
        if (GotoNextLevelPanel.activeSelf)
        {
            GotoNextLevelPanel.SetActive(false);
            gameOver = true;
        }
    }
    /// <summary>
    /// levelNo still holds the level just played, so the multiple-of-5 test and the unlock below
    /// use the old level.
    /// </summary>
    public void MovetoNextLevelOnVideoComplete()
    {
        Time.timeScale = 1;
        if (levelNo % 5 == 0)
        {
            MissionSelection.MissionSelect++;
        }
        audioSource.PlayOneShot(buttonSound);
        // As in btn_next, prison level 5 leads to the city. The level is saved, because the
        // reloaded scene's Awake reads it from the save while Continue is 1.
        if (LevelSelection.LevelSelect == 5)
        {
            PlayerPrefs.SetInt("CityLevel", 1);
            LevelSelection.LevelSelect = 1;
            PlayerPrefs.SetInt("Continue", 0);
        }
        else
        {
            LevelSelection.LevelSelect++;
        }
        // Saves under the new level number after the increment or chapter switch.
        SaveGameState.SaveLastPosition(player.activeSelf ? player.transform : Playerhulk.transform, LevelSelection.LevelSelect);

        SceneManager.LoadScene("loadingScene");
        StartCoroutine("loadingScene");
        // Same unlock rule as in LevelFinishDelay, based on the level just played.
        if (PlayerPrefs.GetInt("Mission" + MissionSelection.MissionSelect + "LevelOpen") < (levelNo - ((MissionSelection.MissionSelect - 1) * 5)) + 1)
        {
            PlayerPrefs.SetInt("Mission" + MissionSelection.MissionSelect + "LevelOpen", (levelNo - ((MissionSelection.MissionSelect - 1) * 5) + 1));
        }
        GameAnalytics.NewDesignEvent("RewardedVideo:GamePlayScreen:MovetoNextLevel:VideoCompleted", 0);

    }
    /// <summary>
    /// Hides the knife and shows the handgun, or the rifle instead on level 5 or in the city
    /// chapter.
    /// </summary>
    public void lvl1_2_gun_panel_opened()
    {
        if (knife.activeSelf)
        {
            knife.SetActive(false);
        }
        gun.SetActive(true);
        if (LevelSelection.LevelSelect == 5 || PlayerPrefs.GetInt("CityLevel") == 1)
        {
            rifle.SetActive(true);
            gun.SetActive(false);
        }

        GameAnalytics.NewDesignEvent("UINavigation:GunButtonPressedLevel4:FiringEnabled", 0);
    }
    /// <summary>
    /// Hands the shot over to the weapon system's gun handler.
    /// </summary>
    public void Firing()
    {
        gunhandler.Shoot_true();
    }
    /// <summary>
    /// Closes the gun panel, restores time and shows the gameplay UI.
    /// </summary>
    public void lvl1_2_gun_panel_back()
    {
        Time.timeScale = 1;
        UseGunInLevel3Panel.SetActive(false);
        ShowUI();
    }
    /// <summary>
    /// SceneManager.LoadScene finishes on the next frame, so the flag set after it is still written
    /// before the new scene starts.
    /// </summary>
    public void Unlock_all_monsters_ButtonPressed()
    {
        GameAnalytics.NewDesignEvent("Inapp:AfterGameOver:Unlock_all_monsters_btnClicked", 0);
        SceneManager.LoadScene("PlayerSelection");
        PlayerPrefs.SetInt("gotoPlayerSelection", 1);
    }
    public void handlerIAPItem(string id)
    {
    }
    public void PurchaseFailed(string Id)
    {
    }
    public void PurchaseSuccessful(string Id)
    {
    }
    /// <summary>
    /// Both this method and rate_us play the button sound, then open an external store page.
    /// </summary>
    public void more_apps()
    {
        audioSource.PlayOneShot(buttonSound);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en");
    }
    public void rate_us()
    {
        audioSource.PlayOneShot(buttonSound);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game&hl=en");
    }

    private void OnApplicationQuit()
    {
        // Quitting saves under the next level and unlocks it, the same way a finish does, only
        // once the level is cleared; otherwise it saves under this level.
        SaveGameState.SaveLastPosition(player.activeSelf ? player.transform : Playerhulk.transform, LevelSelection.LevelSelect + (isLevelFinish ? 1 : 0));

        // Uses the same per-mission level index as LevelFinishDelay, and applies only to a cleared
        // level.
        if (isLevelFinish && PlayerPrefs.GetInt("Mission" + MissionSelection.MissionSelect + "LevelOpen") < (levelNo - ((MissionSelection.MissionSelect - 1) * 5)) + 1)
        {
            PlayerPrefs.SetInt("Mission" + MissionSelection.MissionSelect + "LevelOpen", (levelNo - ((MissionSelection.MissionSelect - 1) * 5) + 1));
        }
    }
}
