/*
 * Routes a finished rewarded video to the one reward the player asked for. Each WatchVideo method
 * sets a single static flag true and all the others false. RewardedComplete, subscribed to
 * AdsPlugin's onCompleteRewardedVideo while the object is enabled, then calls the handler for
 * every flag that is true. The flags live on the reward classes, so they stay set until another
 * WatchVideo method overwrites them. Start asks AdsPlugin to load a video, and most WatchVideo
 * methods pause with timeScale 0 and log a GameAnalytics design event.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class HandlingRewarded : MonoBehaviour
{

	public LaserRewardedVideo LRV;

	public RobotTransformation Rb;

	public Hulk_rewarded_video Hrv;

	public HealthRewardedVideo HealthRV;

	public TimerRewardedVideo trv;

	public KnifeAttack KA;

	public GameSetup GS;

	/// <summary>
	/// Subscribing here and removing in OnDisable means a disabled handler grants nothing, and
	/// re-enabling does not add a second subscription.
	/// </summary>
	void OnEnable ()
	{
		AdsPlugin.Instance.onCompleteRewardedVideo += RewardedComplete;
	}

	void OnDisable ()
	{
		AdsPlugin.Instance.onCompleteRewardedVideo -= RewardedComplete;
	}

	// Use this for initialization
	void Start ()
	{
		// Requests a video once when the object starts, using the ad unit from MediationSettings.
		AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	///  Rewarded complete.
	/// </summary>
	public void RewardedComplete ()
	{

		// These checks are independent ifs, so every true flag would grant its reward; the
		// WatchVideo methods keep only one flag true.
		if (LaserRewardedVideo.LASERRewardedVideobool) {
			LRV.LaserLightOff ();
		}
		if (RobotTransformation.transformationbool) {
			Rb.Transformation ();
		}
		if (Hulk_rewarded_video.hulkrewardedbool) {
			Hrv.jump_and_destroy ();
		}
		if (HealthRewardedVideo.healthincreasebool) {
			HealthRV.health_increase ();
		}
		if (TimerRewardedVideo.timer_rewarded_video_bool) {
			trv.time_increase ();
		}
		if (KnifeAttack.KnifeAttckbool) {
			KA.CollectedKnife ();
		}
		if (KnifeAttack.KnifeVideoBool) {
			KA.ButtonFunction_CollectedKnife ();
		}
		if (GameSetup.move_to_next_level_bool) {
			GS.MovetoNextLevelOnVideoComplete ();
		}
	}

	/// <summary>
	/// Unlike the other entry points, this one leaves timeScale unchanged.
	/// </summary>
	public void WatchVideoToTranform ()
	{
		// Every flag is written here, so a flag left over from an earlier request cannot fire as
		// well.
		RobotTransformation.transformationbool = true;
		LaserRewardedVideo.LASERRewardedVideobool = false;
		Hulk_rewarded_video.hulkrewardedbool = false;
		HealthRewardedVideo.healthincreasebool = false;
		TimerRewardedVideo.timer_rewarded_video_bool = false;
		KnifeAttack.KnifeAttckbool = false;
		KnifeAttack.KnifeVideoBool = false;
		GameSetup.move_to_next_level_bool = false;
		// Levels 1 and 2 log an extra level-tagged event before the general one.
		if (LevelSelection.LevelSelect == 1) {
			GameAnalytics.NewDesignEvent ("UINavigation:WatchVideoToTransform_level1:Watch_VideoPanelOpened:WatchVideo_btnClicked", 0);
		}
		if (LevelSelection.LevelSelect == 2) {
			GameAnalytics.NewDesignEvent ("UINavigation:WatchVideoToTransform_level2:Watch_VideoPanelOpened:WatchVideo_btnClicked", 0);
		}
		GameAnalytics.NewDesignEvent ("UINavigation:WatchVideoToTransform:Watch_VideoPanelOpened:WatchVideo_btnClicked", 0);
	}

	public void WatchVideoTojump ()
	{
		Time.timeScale = 0;
		RobotTransformation.transformationbool = false;
		LaserRewardedVideo.LASERRewardedVideobool = false;
		Hulk_rewarded_video.hulkrewardedbool = true;
		HealthRewardedVideo.healthincreasebool = false;
		TimerRewardedVideo.timer_rewarded_video_bool = false;
		KnifeAttack.KnifeAttckbool = false;
		KnifeAttack.KnifeVideoBool = false;
		GameSetup.move_to_next_level_bool = false;
		if (LevelSelection.LevelSelect == 1) {
			GameAnalytics.NewDesignEvent ("UINavigation:WatchVideoToJump_level1:watch_VideoPanelOpened:WatchVideo_btnClicked", 0);
		}
		if (LevelSelection.LevelSelect == 2) {
			GameAnalytics.NewDesignEvent ("UINavigation:WatchVideoToJump_level2:watch_VideoPanelOpened:WatchVideo_btnClicked", 0);
		}
		GameAnalytics.NewDesignEvent ("UINavigation:WatchVideoToJump:watch_VideoPanelOpened:WatchVideo_btnClicked", 0);
	}

	public void WatchVideoTodisableLaser ()
	{
		Time.timeScale = 0;
		RobotTransformation.transformationbool = false;
		LaserRewardedVideo.LASERRewardedVideobool = true;
		Hulk_rewarded_video.hulkrewardedbool = false;
		HealthRewardedVideo.healthincreasebool = false;
		TimerRewardedVideo.timer_rewarded_video_bool = false;
		KnifeAttack.KnifeAttckbool = false;
		KnifeAttack.KnifeVideoBool = false;
		GameSetup.move_to_next_level_bool = false;
		GameAnalytics.NewDesignEvent ("UINavigation:WatchVideoTodisableLaser:watch_VideoPanelOpened:WatchVideo_btnClicked", 0);
	}

	public void WatchVideoToincreaseHealth ()
	{
		Time.timeScale = 0;
		RobotTransformation.transformationbool = false;
		LaserRewardedVideo.LASERRewardedVideobool = false;
		Hulk_rewarded_video.hulkrewardedbool = false;
		HealthRewardedVideo.healthincreasebool = true;
		TimerRewardedVideo.timer_rewarded_video_bool = false;
		KnifeAttack.KnifeAttckbool = false;
		KnifeAttack.KnifeVideoBool = false;
		GameSetup.move_to_next_level_bool = false;
		// This entry point shows the video itself when one is loaded and calls health_increase
		// straight away. Because healthincreasebool is now true, RewardedComplete also calls
		// health_increase when the video finishes. If no video is available, only the flags and
		// the pause remain.
		if (AdsPlugin.Instance.rewardedAvailable()) {
			AdsPlugin.Instance.showRewardedVideo();
			HealthRV.health_increase ();
		} 
	}

	public void WatchVideoToIncreaseTime ()
	{
		Time.timeScale = 0f;
		RobotTransformation.transformationbool = false;
		LaserRewardedVideo.LASERRewardedVideobool = false;
		Hulk_rewarded_video.hulkrewardedbool = false;
		HealthRewardedVideo.healthincreasebool = false;
		TimerRewardedVideo.timer_rewarded_video_bool = true;
		KnifeAttack.KnifeAttckbool = false;
		KnifeAttack.KnifeVideoBool = false;
		GameSetup.move_to_next_level_bool = false;
		GameAnalytics.NewDesignEvent ("UINavigation:WatchVideoToIncreaseTime:watch_VideoPanelOpened:WatchVideo_btnClicked", 0);
	}


	/// <summary>
	/// KnifeAttckbool and KnifeVideoBool are separate flags. This method leads to CollectedKnife,
	/// while WatchVideotoUseKnife leads to ButtonFunction_CollectedKnife.
	/// </summary>
	public void WatchVideoToCollectKnife ()
	{
		Time.timeScale = 0f;
		RobotTransformation.transformationbool = false;
		LaserRewardedVideo.LASERRewardedVideobool = false;
		Hulk_rewarded_video.hulkrewardedbool = false;
		HealthRewardedVideo.healthincreasebool = false;
		TimerRewardedVideo.timer_rewarded_video_bool = false;
		KnifeAttack.KnifeAttckbool = true;
		KnifeAttack.KnifeVideoBool = false;
		GameSetup.move_to_next_level_bool = false;
		GameAnalytics.NewDesignEvent ("UINavigation:WatchVideoToCollectKnife:watch_VideoPanelOpened:WatchVideo_btnClicked", 0);
	}

	public void WatchVideotoUseKnife ()
	{
		Time.timeScale = 0f;
		RobotTransformation.transformationbool = false;
		LaserRewardedVideo.LASERRewardedVideobool = false;
		Hulk_rewarded_video.hulkrewardedbool = false;
		HealthRewardedVideo.healthincreasebool = false;
		TimerRewardedVideo.timer_rewarded_video_bool = false;
		KnifeAttack.KnifeAttckbool = false;
		KnifeAttack.KnifeVideoBool = true;
		GameSetup.move_to_next_level_bool = false;
		GameAnalytics.NewDesignEvent ("UINavigation:WatchVideotoUseKnife:watch_VideoPanelOpened:WatchVideo_btnClicked", 0);
	}

	/// <summary>
	/// RewardedComplete turns move_to_next_level_bool into a call to
	/// GameSetup.MovetoNextLevelOnVideoComplete.
	/// </summary>
	public void WatchVideotoMoveNextLevel ()
	{
		Time.timeScale = 0f;
		RobotTransformation.transformationbool = false;
		LaserRewardedVideo.LASERRewardedVideobool = false;
		Hulk_rewarded_video.hulkrewardedbool = false;
		HealthRewardedVideo.healthincreasebool = false;
		TimerRewardedVideo.timer_rewarded_video_bool = false;
		KnifeAttack.KnifeAttckbool = false;
		KnifeAttack.KnifeVideoBool = false;
		GameSetup.move_to_next_level_bool = true;

		GameAnalytics.NewDesignEvent ("UINavigation:WatchVideotoMoveNextLevel:watch_VideoPanelOpened:WatchVideo_btnClicked", 0);
	}

}
