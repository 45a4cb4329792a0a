/*
 * Shows a full-screen intro movie on handheld devices, waits five seconds, then loads sceneToLoad
 * asynchronously; Start runs this sequence and logs the splash screen as opened.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using GameAnalyticsSDK;


public class SplashScreen : MonoBehaviour {
    public Image InnerBar;
    public string sceneToLoad;

    public GameObject dummyloading;
    public VideoPlayer vd;
	// Use this for initialization
	void Start ()
    {

        StartCoroutine(SceneLoad());
        GameAnalytics.NewDesignEvent("UI_Navigation:Static_Splash_Screen:Screen_Opened", 0f);
    }

    IEnumerator seenLoad1() 
    {
        yield return new WaitForSeconds(3);
        StartCoroutine(SceneLoad());
    }


    IEnumerator SceneLoad()
    {
        Handheld.PlayFullScreenMovie("PELSALIA.mp4", Color.black, FullScreenMovieControlMode.Hidden);
        yield return new WaitForSeconds(5);
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneToLoad);
        // Yields one frame at a time until the async load reports done, keeping this coroutine
        // alive for the whole load.
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
}
