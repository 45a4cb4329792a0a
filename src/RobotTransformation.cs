/*
 * Switches the player between a human form (basicCharacter) and a robot form (basicRobot), keeping
 * the buttons, minimap target, joystick, fighting system and enemy targets pointed at whichever is
 * active. Transformation freezes game time, shows the transCharacter animation when going to
 * robot, and starts completeTransformation, which after 3.5 real seconds swaps the active objects,
 * carries position and rotation across, flips the static isTransformed and restores time. prisoner
 * returns from robot to human after one real second without pausing. Start derives the initial
 * state from which form is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class RobotTransformation : MonoBehaviour
{
    public GameObject Punch;
    public GameObject Kick;
    public GameObject Gernade;
    public GameObject Gun;
    public GameObject Knife;
    public GameObject Jump;
    public GameObject Fire;
    public GameObject Clap;
    public GameObject basicCharacter;
    public GameObject basicRobot;
    public GameObject transCharacter;

    public GameObject jumpbtn;
    public GameObject rewarded_jump_button;
    public GameObject prisoner_knifeAttack_btn;
    public GameObject prisoner_knife;
    public GameObject video_knife_button;
    public GameObject knife_button_level1;
    public GameObject gernadeButtonlvl1;
    public GameObject gernade_video_button;
    public GameObject firing_btn;
    public GameObject gun_enable_btn;
    public GameObject grenade_attack_btn;
    public GameObject gun;
    public GameObject rifle;
    string vehicleRefPoint;

    public static string transformationMode;
    GameObject GameManager;

    private GameObject player;

    /// <summary>
    /// Static, and read by LaserRewardedVideo to decide on a stamina refill; isTransforming is true
    /// only while the 3.5 second swap is pending.
    /// </summary>
    public static bool isTransformed, isTransforming;
    public GameObject transformationBtn,prisonertransformationBtn,GunBtn;

    bool canTransform;

    public Image StaminaBar;
    public float StaminaDownRate,StaminaFillRate;
    public JoystickEvent joyStickScript;

    public GameObject hulk_panel;
    public static bool transformationbool;

    public bl_MiniMap Map;

    public GameObject UnlockMonster;

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    void Start()
    {
        isTransformed = false;
        isTransforming = false;
        canTransform = true;
        // GameSetup and FightingSystem are fetched from this same object.
        GameManager = gameObject;
        joyStickScript = GetComponent<JoystickEvent>();
        // An inactive basicCharacter means the scene starts in robot form, so the robot buttons
        // are shown and isTransformed begins true.
        Map.m_Target = (basicCharacter.activeSelf == true) ? basicCharacter : basicRobot;
        if (basicCharacter.activeSelf == true)
        {
            PrisonUI();
        }
        else
        {
            MonsterUI();
            isTransformed = true;
        }

    }

    public void Transformation()
    {

        isTransforming = true;
       
        if (Tutorial.isTutorialMode)
        {
            Tutorial.canCheckStatus = false;
            transformationBtn.SetActive(false);
        }
        else
        {
            GameManager.GetComponent<GameSetup>().ClearUI();
            MonsterUI();
        }

        // Health is copied to the destination form now, before the delay, while position and
        // rotation are copied in completeTransformation.
        if (!isTransformed)
        {
            basicCharacter.transform.Find("BodyMesh").gameObject.SetActive(false);
            transCharacter.SetActive(true);
            basicCharacter.transform.Find("ActionCam").gameObject.SetActive(true);

            basicRobot.GetComponent<HealthManager>().currentHealth = basicCharacter.GetComponent<HealthManager>().currentHealth;

            transCharacter.transform.position = basicCharacter.transform.position;
            transCharacter.transform.eulerAngles = basicCharacter.transform.eulerAngles;
        }

        else if (isTransformed)
        {
            basicRobot.transform.Find("ActionCam").gameObject.SetActive(true);
            basicCharacter.GetComponent<HealthManager>().currentHealth = basicRobot.GetComponent<HealthManager>().currentHealth;
        }

        // Time.timeScale is zeroed after the coroutine starts; the coroutine waits with
        // WaitForSecondsRealtime, which still counts down at timeScale 0, whereas WaitForSeconds
        // would never finish.
        StartCoroutine(completeTransformation(3.5f));
        Time.timeScale = 0;

    }


    IEnumerator completeTransformation(float timeDelay)
    {
        yield return new WaitForSecondsRealtime(timeDelay);
        Time.timeScale = 1;
        
        isTransforming = false;

        // Branches on the old isTransformed, which is flipped only further down; e.g. from human
        // form this branch activates the robot, then isTransformed becomes true and enemies are
        // retargeted to basicRobot.
        if (!isTransformed)
        {
            transCharacter.SetActive(false);
            basicCharacter.transform.Find("BodyMesh").gameObject.SetActive(true);
            basicRobot.transform.position = basicCharacter.transform.position;
            basicRobot.transform.eulerAngles = basicCharacter.transform.eulerAngles;
            basicCharacter.transform.Find("ActionCam").gameObject.SetActive(false);
            basicCharacter.SetActive(false);
            Map.m_Target = basicRobot;
            // Robo records the current form in preferences, 1 for robot and 0 for human.
            PlayerPrefs.SetInt("Robo", 1);
            basicRobot.SetActive(true);
            
            
        }

        else
        {
            basicCharacter.transform.position = basicRobot.transform.position;
            basicCharacter.transform.eulerAngles = basicRobot.transform.eulerAngles;
            basicRobot.transform.Find("ActionCam").gameObject.SetActive(false);
            basicRobot.SetActive(false);
            
            transformationBtn.SetActive(true);
            
            basicCharacter.SetActive(true);
            Map.m_Target = basicCharacter;
            PlayerPrefs.SetInt("Robo", 0);
        }

        GetComponent<FightingSystem>().UpdatePlayer();

        // Flipped before UpdateEnemyTarget so the target passed to enemies is the form just
        // activated.
        isTransformed = !isTransformed;
        joyStickScript.AssignCharacter();
        UpdateEnemyTarget(isTransformed ? basicRobot : basicCharacter);
      
        // In the tutorial the GameSetup UI is left hidden and the tutorial step counter advances
        // instead.
        if (Tutorial.isTutorialMode)
        {
            Tutorial.canCheckStatus = false;
            Tutorial.progressCount++;
        }
        else
        {
            GameManager.GetComponent<GameSetup>().ShowUI();

        }
    }

    public void MonsterUI()
    {
       
        prisonertransformationBtn.SetActive(true);
        hulk_panel.SetActive(false);
        transformationBtn.SetActive(false);
        Punch.SetActive(true);
        Kick.SetActive(true);
        Gernade.SetActive(false);
        Gun.SetActive(false);
        Knife.SetActive(false);
        Jump.SetActive(true);
        Fire.SetActive(true);
        Clap.SetActive(true);

    }

    public void prisoner()
    {
        
        
        // Uses a one second real-time delay and leaves timeScale alone; the coroutine does nothing
        // unless the player is still in robot form when it fires.
        StartCoroutine(backtoPrisoner(1f));
        basicCharacter.transform.Find("ActionCam").gameObject.SetActive(true);


        GameAnalytics.NewDesignEvent("UINavigation:GamePlayScreen:PrisonerTransform:TransformCompleted", 0f);
    }


    IEnumerator backtoPrisoner(float timeDelay)
    {
        yield return new WaitForSecondsRealtime(timeDelay);
        if (isTransformed)
        {
            basicCharacter.transform.position = basicRobot.transform.position;
            basicCharacter.transform.eulerAngles = basicRobot.transform.eulerAngles;
            // Health flows robot to human, the reverse of the copy made when transforming.
            basicCharacter.GetComponent<HealthManager>().currentHealth = basicRobot.GetComponent<HealthManager>().currentHealth;
            basicRobot.SetActive(false);
            basicCharacter.SetActive(true);
            Map.m_Target = basicCharacter;
            PlayerPrefs.SetInt("Robo", 0);
            isTransformed = false;
            joyStickScript.AssignCharacter();
            GetComponent<FightingSystem>().UpdatePlayer();
            UpdateEnemyTarget(basicCharacter);
            PrisonUI();
        }

    }

    /// <summary>
    /// Counterpart of MonsterUI: human form shows the grenade, gun and knife buttons and hides
    /// jump, fire and clap.
    /// </summary>
    public void PrisonUI()
    {
        jumpbtn.SetActive(false);
        transformationBtn.SetActive(true);
       
        prisonertransformationBtn.SetActive(false);
        Punch.SetActive(true);
        Kick.SetActive(true);
        Gernade.SetActive(true);
        Gun.SetActive(true);
        Knife.SetActive(true);
        Jump.SetActive(false);
        Fire.SetActive(false);
        Clap.SetActive(false);
    }

    /// <summary>
    /// Enemy-tagged objects are tried first; EnemyCar objects are retargeted only when no Enemy
    /// exists. Each one needs an EnemyAI or EnemyCarAI component respectively.
    /// </summary>
    void UpdateEnemyTarget(GameObject player = null)
    {
        GameObject[] enemies = null;
        if (GameObject.FindGameObjectsWithTag("Enemy").Length != 0)
        {
            enemies = GameObject.FindGameObjectsWithTag("Enemy");

            for (int i = 0, j = enemies.Length; i < j; i++)
            {
                enemies[i].GetComponent<EnemyAI>().UpdateTarget(player);
            }
        }

        else if (GameObject.FindGameObjectsWithTag("EnemyCar").Length != 0)
        {
            enemies = GameObject.FindGameObjectsWithTag("EnemyCar");
            for (int i = 0, j = enemies.Length; i < j; i++)
            {
                enemies[i].GetComponent<EnemyCarAI>().UpdateTarget(player);
            }
        }
    }

    public void hulk_panel_true()
    {
        // On level 1 while CityLevel is not 1, transforming needs LevelOneTransformation set to 1;
        // e.g. LevelSelect 1, CityLevel 0 and LevelOneTransformation 0 opens UnlockMonster
        // instead. Other levels transform at once.
        if (LevelSelection.LevelSelect == 1 && PlayerPrefs.GetInt("CityLevel") != 1)
        {
            if (PlayerPrefs.GetInt("LevelOneTransformation") != 1)
            {
                 UnlockMonster.SetActive(true);
            }
            else
            {
                Transformation();
            }
        }
        else
        {
            Transformation();
        }

       
       
    }

    public void WatchRewardedVideo()
    {
        // Shows a rewarded ad only when one is ready; this method grants nothing itself.
        if (AdsPlugin.Instance.rewardedAvailable())
        {
            AdsPlugin.Instance.showRewardedVideo();
        }
    }

    public void hulk_panel_back()
    {
        // Closes the panel and resumes both game time and the GameSetup UI.
        Time.timeScale = 1;
        hulk_panel.SetActive(false);
        GameManager.GetComponent<GameSetup>().ShowUI();
    }

    public void UnlockHulkButtonPressed()
    {
        Debug.Log("UnlockHulkButtonPressed");
        GameAnalytics.NewDesignEvent("Inapp:GamePlayScreen:HulkTransform_btnClicked", 0f);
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
}
