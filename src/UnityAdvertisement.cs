/*
 * Keeps a single persistent rewarded-video handler for Unity Ads across scenes. ShowRewardedVideo
 * plays the placement and passes its result on through three static events, which an enabled
 * instance subscribes to; a completed video calls RewardedVideoCompleted on the active scene's own
 * menu script. Update separately counts unscaled minutes and latches canShowUnlockReward once
 * maxTriggerMints is reached.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class UnityAdvertisement : MonoBehaviour
{
 
    public delegate void RewardedVideoClicked();
    public static event RewardedVideoClicked OnRewardedVideoCompletedEvent;
    public static event RewardedVideoClicked OnRewardedVideoFailedEvent;
    public static event RewardedVideoClicked OnRewardedVideoSkippedEvent;
    private static UnityAdvertisement _instance;
    public static bool isRewardedAvaliable = false;
    public static bool unlockLevelReady=false;
	static  string gameId = "YOUR_UNITY_ADS_GAME_ID";
    static  string placementId = "rewardedVideo";
	int maxTriggerMints;
	int minutesPassed=0;
	float timePassed = 0.0f;
	static Action<ShowResult> co;
	public static bool  canShowUnlockReward = false;

    // Use this for initialization
    void Start()
    {
       
		// The first instance to start keeps itself across scene loads, and later copies destroy
		// their game object; Destroy is deferred, so LoadRewardedVideo below still runs for them.
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if (_instance != this)
		{
			Destroy(gameObject);
		}
        LoadRewardedVideo();
    }

    // Update is called once per frame
	void Update ()
    {
		isRewardedAvaliable = Advertisement.IsReady (placementId);
		// The cast truncates, so 60.9 s still counts as 60 and a minute is added only from 61 s
		// on; the reset drops any leftover fraction.
		if ((int)timePassed > 60) {
			minutesPassed++;
			timePassed = 0f;
			Debug.Log ("Minutes " + minutesPassed);
		}
			
		// Time builds up only while the unlock reward is not yet available, and unscaled delta
		// keeps counting even when Time.timeScale is zero.
		if (canShowUnlockReward == false) {
			timePassed += Time.unscaledDeltaTime;
			RealTimeCalculation ();
		}
	}

	public void RealTimeCalculation()
	{
		// Once the counted minutes reach the threshold, the flag latches true, and Update stops
		// adding time until other code clears the flag.
		if (minutesPassed >= maxTriggerMints) {
			
			timePassed = 0.0f;
			canShowUnlockReward = true;
		}
	}
    /// LIFE CYCLE
    void OnEnable()
    {
        // Handlers are attached on enable and detached on disable, so a disabled or destroyed
        // instance is not called by the static events.
        OnRewardedVideoCompletedEvent += OnRewardedVideoCompleted;
        OnRewardedVideoFailedEvent += OnRewardedVideoFailed;
		OnRewardedVideoSkippedEvent += OnRewardedVideoSkipped;
        
    }
    void OnDisable()
    {
        OnRewardedVideoCompletedEvent -= OnRewardedVideoCompleted;
        OnRewardedVideoFailedEvent -= OnRewardedVideoFailed;
		OnRewardedVideoSkippedEvent -= OnRewardedVideoSkipped;

    }

    /// FUNCTION TO LOAD VIDEOS
    public static void LoadRewardedVideo()
    {
        if (Advertisement.isSupported)
        {
			Advertisement.Initialize(gameId);
        }
    }

    //////// Func to show the video ad
    public static void ShowRewardedVideo()
    {
        ShowOptions o = new ShowOptions();
        o.resultCallback = HandleShowResult;
        Advertisement.Show(placementId, o);
    }
    /// <summary>
    /// Each outcome raises its matching static event and then calls LoadRewardedVideo, which
    /// initializes the SDK again before the next request.
    /// </summary>
    static void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Rewarded Video Finished");
                OnRewardedVideoCompletedEvent();
                LoadRewardedVideo();
                break;
            case ShowResult.Failed:
                Debug.Log("Rewarded Video Failed");
                OnRewardedVideoFailedEvent();
                LoadRewardedVideo();
                break;
            case ShowResult.Skipped:
                Debug.Log("Rewarded Video Skipped");
                OnRewardedVideoSkippedEvent();
                LoadRewardedVideo();
                break;
            default:
                break;
        }
    }

    ///  Func to be called after the Video Ad
    void OnRewardedVideoCompleted()
    {
        Debug.Log("After Rewarded Video Completed");
        Scene currentseneName = SceneManager.GetActiveScene();

        // Build indexes 0 to 3 each map to that scene's own handler; index 4 and any other scene
        // do nothing.
        if (currentseneName.buildIndex == 0)
        {
            FindObjectOfType<MainMenu>().RewardedVideoCompleted();
        }
        else if (currentseneName.buildIndex == 1)
        {
            FindObjectOfType<PlayerSelection>().RewardedVideoCompleted();
        }
        else if (currentseneName.buildIndex == 2)
        {
            FindObjectOfType<MissionSelection>().RewardedVideoCompleted();
        }
        else if (currentseneName.buildIndex == 3)
        {
            FindObjectOfType<LevelSelection>().RewardedVideoCompleted();
        }
        else if (currentseneName.buildIndex == 4)
        {
        }
    }

    void OnRewardedVideoFailed()
    {
        Debug.Log("After Rewarded Video Failed");
    }

    void OnRewardedVideoSkipped()
    {
        Debug.Log("After Rewarded Video Skipped");
    }
}
