using UnityEngine;
using UnityEngine.UI;

public class RemoveAdsCheck : MonoBehaviour
{
	public GameObject removeAdsBtn;
	// Use this for initialization
	void Awake ()
	{
	}

	// Use this for initialization
	void Start ()
	{
		// This object needs a child named "RemoveAdsBtn".
		removeAdsBtn = transform.Find("RemoveAdsBtn").gameObject;
		// A missing key reads as 0, so the button shows until 1 is stored.
		if(PlayerPrefs.GetInt("RemoveAds") == 1)
		{
			removeAdsBtn.SetActive(false);
		}
	}
	
	public void IAPPurchase(string key)
	{
		key = "remove_ads";
 	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
