using UnityEngine;

/// <summary>
/// Reward of the health video. WatchVideoToincreaseHealth calls health_increase and the video's
/// completion calls it again, so the flag lets one video raise the health only once.
/// </summary>
public class HealthRewardedVideo : MonoBehaviour
{
    public static bool healthincreasebool;

    public int healthAmount = 50;

    public void health_increase()
    {
        Time.timeScale = 1;
        if (healthincreasebool)
        {
            healthincreasebool = false;
            GameObject.Find("GameManager").GetComponent<GameSetup>().HealthIncrement(healthAmount);
        }
    }
}
