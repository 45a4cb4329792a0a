using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PrivacyPolicyHandler : MonoBehaviour
{
	public GameObject _privacyPolicyButton;
	public GameObject _privacyPolicyLink;
	public GameObject _privacyPolicyPanel;
	public GameObject _privacyPolicyCloseButton;

	/// <summary>
	/// Stays true for two seconds after the panel closes, so other scripts reading it keep ignoring
	/// input briefly.
	/// </summary>
	public static bool isPanelActive=false;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
		}
	}

	//Handling On Privacy Pollicy Button
	public void PrivacyPolicyButtonHandler()
	{
		EnablePrivacyLink (true);
	}

	//Handling On Privacy Policy Link
	public void PrivacyPolicyLinkHandler()
	{
		// The panel hides the banner while open; closing it shows the banner again.
		EnablePrivacyLink (false);
		EnablePrivacyButton (false);
		MoPubAds.hideBanner ();
		isPanelActive = true;
		EnablePrivacyPanel (true);
	}

	//Handling On Privacy Policy Close Button Handler
	public void PrivacyPolicyCloseButtonHandler()
	{
		EnablePrivacyButton (true);
		MoPubAds.showBanner ();
		// The flag is cleared after a delay rather than here, unlike opening, which sets it at
		// once.
		StartCoroutine (PanelFlag (2.0f));
		EnablePrivacyPanel (false);
	}

	/// <summary>
	/// If the object is disabled or destroyed before the wait ends, the flag stays true.
	/// </summary>
	IEnumerator PanelFlag(float time)
	{
		yield return new WaitForSeconds (time);
		isPanelActive = false;
	}

	void EnablePrivacyLink(bool status)
	{
		_privacyPolicyLink.SetActive (status);
	}

	void EnablePrivacyButton(bool status)
	{
		_privacyPolicyButton.SetActive (status);
	}

	void EnablePrivacyPanel(bool status)
	{
		_privacyPolicyPanel.SetActive (status);
	}
}
