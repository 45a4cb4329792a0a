/*
 * Pauses play to offer switching off every active object tagged healthlight, then turns them off,
 * hides the offer panel and its button, restores the GameSetup UI and resumes time.
 * Laser_panel_True opens the offer unless the DisableLaser preference is nonzero, in which case it
 * calls LaserLightOff at once; DisableLaserButtonPressed shows a rewarded ad when one is ready and
 * then calls LaserLightOff.
 */
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class LaserRewardedVideo : MonoBehaviour
{
    GameObject[] Laser_lights;
    public GameObject Laser_light_btn;
    public GameObject LaserPanel;
    public RobotTransformation Rb;

    public static bool LASERRewardedVideobool;
    GameObject GameManager;
    void Start()
    {
        AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);

        GameManager = GameObject.Find("GameManager");

        Laser_lights = GameObject.FindGameObjectsWithTag("healthlight");
    }

    public void LaserLightOff()
    {
        Time.timeScale = 1;
        // Queried again because FindGameObjectsWithTag returns only active objects, so the set may
        // differ from the one found in Start.
        Laser_lights = GameObject.FindGameObjectsWithTag("healthlight");
        for (int i = 0; i < Laser_lights.Length; i++)
        {
            Laser_lights[i].SetActive(false);

        }
        Laser_light_btn.SetActive(false);
        LaserPanel.SetActive(false);
        GameManager.GetComponent<GameSetup>().ShowUI();

        // A player in robot form also gets a full stamina bar.
        if (RobotTransformation.isTransformed)
        {
            Rb.StaminaBar.fillAmount = 1;
        }


        GameAnalytics.NewDesignEvent("RewardedVideo:GamePlayScreen:DisableLaserLight:VideoCompleted", 0f);
    }
    public void Laser_panel_True()
    {
        Time.timeScale = 0;
        if (PlayerPrefs.GetInt("DisableLaser", 0) == 0)
        {
            LaserPanel.SetActive(true);
            GameManager.GetComponent<GameSetup>().ClearUI();
        }
        else
        {
            LaserLightOff();
        }
    }
    public void laser_panel_false()
    {
        Time.timeScale = 1;
        // Declining closes the panel but shows Laser_light_btn again so the offer can be reopened.
        LaserPanel.SetActive(false);
        Laser_light_btn.SetActive(true);
        GameManager.GetComponent<GameSetup>().ShowUI();
    }
    public void DisableLaserButtonPressed()
    {
        if (AdsPlugin.Instance.rewardedAvailable())
        {
            AdsPlugin.Instance.showRewardedVideo();
            LaserLightOff();
        }
    }
}
