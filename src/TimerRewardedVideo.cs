using UnityEngine;

/// <summary>
/// Reward of the extra-time video. This version has no level timer, so the reward only resumes
/// play.
/// </summary>
public class TimerRewardedVideo : MonoBehaviour
{
    public static bool timer_rewarded_video_bool;

    public void time_increase()
    {
        Time.timeScale = 1;
    }
}
