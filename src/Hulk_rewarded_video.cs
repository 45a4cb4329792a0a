using UnityEngine;

/// <summary>
/// Reward of the jump video: the jump button shows and the rewarded-jump button goes.
/// </summary>
public class Hulk_rewarded_video : MonoBehaviour
{
    public static bool hulkrewardedbool;

    public GameObject jumpbtn;
    public GameObject rewarded_jump_button;

    public void jump_and_destroy()
    {
        Time.timeScale = 1;
        jumpbtn.SetActive(true);
        Destroy(rewarded_jump_button);
    }
}
