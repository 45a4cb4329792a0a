using UnityEngine;

/// <summary>
/// Flag of the extra-time video. This version has no level timer, so nothing is granted.
/// </summary>
public class TimerRewardedVideo : MonoBehaviour
{
    public static bool timer_rewarded_video_bool;
}
