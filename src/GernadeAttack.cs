/*
 * Grenade controls for the player. It opens and closes the locked-grenade panel, pausing through
 * timeScale and hiding the game UI through GameSetup, and it hides carried weapons, plays the
 * throw animation and hands the throw itself to ThrowGrenade. Start also runs on
 * CallAllMethodsToLoadNextLevel, which refreshes the panel text for levels 1 and 2.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class GernadeAttack : MonoBehaviour {
	public GameObject gernadePanel;
	public GameObject gernade_btn_lvl1;
	public GameObject gernade_video_button;
	public GameObject grenade_attackBtn;

	public GameObject gun;
	public GameObject knife;
	public GameObject gun_attack_btn;
	public GameObject knife_attack_btn;
	public GameObject knife_btn;
	public GameObject gun_btn;
	public GameObject rifle;

	GameObject GameManager;
	Animator anim;
	public ThrowGrenade TG;

	public float grenadeThrowDuration;

	public Text GrenadePanelText;

	void OnEnable ()
	{
		GameSetup.CallAllMethodsToLoadNextLevel += Start;    
	}

	void OnDisable ()
	{
		GameSetup.CallAllMethodsToLoadNextLevel -= Start;
	}


	void Start () {
		anim = GetComponent<Animator> ();
		GameManager = GameObject.Find ("GameManager");

		if (LevelSelection.LevelSelect == 1) {
			GrenadePanelText.text = "Play next levels to unlock Grenade";
		}

		if (LevelSelection.LevelSelect == 2) {
			GrenadePanelText.text = "Play level 3 to unlock Grenade";
		}
	}

	/// <summary>
	/// Pauses with timeScale 0; GernadeAttacklevel3backBtn is the matching call that resumes the
	/// game and restores the UI.
	/// </summary>
	public void GernadeAttacklevel3()
	{
		Time.timeScale = 0f;
		gernadePanel.SetActive (true);
		GameManager.GetComponent<GameSetup> ().ClearUI ();
		if (LevelSelection.LevelSelect == 1) 
		{
			GameAnalytics.NewDesignEvent ("UINavigation:GernadePanelLevel1:PanelOpened", 0);
		}
		if (LevelSelection.LevelSelect == 2) 
		{
			GameAnalytics.NewDesignEvent ("UINavigation:GernadePanelLevel2:PanelOpened", 0);
		}

		GameAnalytics.NewDesignEvent ("UINavigation:GernadePanel:PanelOpened", 0);

	}

	public void GernadeAttacklevel3backBtn()
	{
		Time.timeScale = 1f;
		gernadePanel.SetActive (false);
		GameManager.GetComponent<GameSetup> ().ShowUI ();
	}

	/// <summary>
	/// Root motion stays on only for the throw. The coroutine turns it and the animator bool off
	/// after grenadeThrowDuration of scaled time, so a timeScale of 0 delays that reset.
	/// </summary>
	public void gernadeAnim_true()
	{
		anim.SetBool ("gernade_throw", true);
		anim.applyRootMotion = true;
		StartCoroutine (gernadeAnim_false ());
		GameAnalytics.NewDesignEvent ("UINavigation:Granade_btn_clicked:Granade_Used", 0);
	}

	public void GrenadeAttacktrue()
	{
		if(gun.activeSelf){

			gun.SetActive(false);
		}
		if(rifle.activeSelf){

			rifle.SetActive(false);
		}
		if(knife.activeSelf){

			knife.SetActive(false);
		}
	}
	public IEnumerator gernadeAnim_false()
	{
		yield return new WaitForSeconds (grenadeThrowDuration);
		anim.applyRootMotion = false;
		anim.SetBool ("gernade_throw", false);
	}

	public void throwgrenade()
	{
		TG.throwgrenade();
		Debug.Log ("Animation is played");
	}
}
