using UnityEngine;

/// <summary>
/// Rewards of the knife videos: collecting the knife, and taking it in hand.
/// </summary>
public class KnifeAttack : MonoBehaviour
{
    public static bool KnifeAttckbool;
    public static bool KnifeVideoBool;

    public GameObject knife_btn;
    public GameObject video_knife_button;
    public GameObject knife;
    public GameObject knife_attack_btn;
    public GameObject gun;
    public GameObject rifle;

    public void CollectedKnife()
    {
        Time.timeScale = 1;
        knife_btn.SetActive(true);
        video_knife_button.SetActive(false);
    }

    /// <summary>
    /// The knife goes to hand the way GameSetup.lvl1_2_gun_panel_opened does the gun.
    /// </summary>
    public void ButtonFunction_CollectedKnife()
    {
        Time.timeScale = 1;
        gun.SetActive(false);
        rifle.SetActive(false);
        knife.SetActive(true);
        knife_attack_btn.SetActive(true);
    }
}
