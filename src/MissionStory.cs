/*
 * Plays an intro story as a series of images, each narrated by its own list of audio clips with
 * matching text objects, then hands over to gameplay. Update picks the clip and text set for the
 * current image, shows that image and starts the clip at audioCount. The AudioDelay coroutine
 * waits for that clip's length, then advances audioCount and, after an image's last clip, moves to
 * the next image. When the last image's clips finish, or SkipBtn is pressed, GameStarted is set
 * and the main camera takes over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionStory : MonoBehaviour
{
    public AudioClip[] audioClip1;
    public AudioClip[] audioClip2;
    public AudioClip[] audioClip3;
    public AudioClip[] audioClip4;

    public GameObject[] text1;
    public GameObject[] text2;
    public GameObject[] text3;
    public GameObject[] text4;

    GameObject[] text;
    AudioClip[] audioClip;
    List<AudioClip[]> audioClipArrayList;

    public GameObject[] Images;
    AudioSource audioSource;
    public int imageCount;
    public int audioCount;
    bool nextSound;
    public GameObject MainCamera;

    /// <summary>
    /// Cleared in Start and set by SkipBtn once the story ends or is skipped.
    /// </summary>
    public static bool GameStarted;

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        GameStarted = false;
        imageCount = 0;
        audioCount = 0;
        nextSound = true;
        if (GetComponent<AudioSource>())
        {
            audioSource = GetComponent<AudioSource>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Completion means the last image is showing and every one of its clips has played; the
        // null check covers the first frame, before any clip set has been copied.
        if (imageCount == Images.Length - 1 && audioClip != null && audioCount == audioClip.Length)
        {
            SkipBtn();
            Debug.Log("Complete");

        }

        Debug.Log("AudioCount" + audioCount);
        Debug.Log("Image Count" + imageCount);


        //This if statements determines which audio array game objects array are used.
        //FIRST IMAGE AND AUDIO and text
        if (imageCount == 0)
        {
            // Each frame copies the set for imageCount into audioClip and text; only the first
            // four images have sets, so a fifth image would keep the fourth set.
            audioClip = new AudioClip[audioClip1.Length];
            text = new GameObject[text1.Length];

            for (int i = 0; i < audioClip1.Length; i++)
            {
                audioClip[i] = audioClip1[i];
            }

            for (int i = 0; i < text1.Length; i++)
            {
                text[i] = text1[i];
            }
        }
        //SECOND IMAGE AND AUDIO
        if (Images.Length >= 2)
        {
            if (imageCount == 1)
            {
                
                Debug.Log("Image Count" + imageCount);
                audioClip = new AudioClip[audioClip2.Length];
                text = new GameObject[text2.Length];

                for (int i = 0; i < audioClip2.Length; i++)
                {
                    audioClip[i] = audioClip2[i];
                }

                for (int i = 0; i < text2.Length; i++)
                {
                    text[i] = text2[i];
                }
            }
        }
        //THRID IMAGE AND AUDIO
        if (Images.Length >= 3)
        {
            if (imageCount == 2)
            {
                Debug.Log("Image Count" + imageCount);
                audioClip = new AudioClip[audioClip3.Length];
                text = new GameObject[text3.Length];

                for (int i = 0; i < audioClip3.Length; i++)
                {
                    audioClip[i] = audioClip3[i];
                }

                for (int i = 0; i < text3.Length; i++)
                {
                    text[i] = text3[i];
                }
            }
        }
        //FOURTH IMAGE AND AUDIO
        if (Images.Length >= 4)
        {
            if (imageCount == 3)
            {
                Debug.Log("Image Count" + imageCount);
                audioClip = new AudioClip[audioClip4.Length];
                text = new GameObject[text4.Length];

                for (int i = 0; i < audioClip4.Length; i++)
                {
                    audioClip[i] = audioClip4[i];
                }

                for (int i = 0; i < text4.Length; i++)
                {
                    text[i] = text4[i];
                }
            }
        }

        for (int i = 0; i < Images.Length; i++)
        {
            if (i == imageCount)
            {
                Images[i].SetActive(true);

                // Only the clip at audioCount starts, and only while nextSound allows it;
                // nextSound stays false until AudioDelay finishes, so each clip starts once. Texts
                // at other indices are hidden, and once audioCount equals the clip count nothing
                // starts.
                for (int j = 0; j < audioClip.Length; j++)
                {
                    if (audioCount == j && nextSound)
                    {
                        text[j].SetActive(true);

                        nextSound = false;
                        audioSource.clip = audioClip[j];
                        audioSource.PlayOneShot(audioClip[j]);
                        StartCoroutine(AudioDelay(audioClip[j].length));
                    }
                    else if (audioCount != j)
                    {
                        text[j].SetActive(false);
                    }
                }
            }

            else
            {
                Images[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Example with two clips on image 0 of three: after clip 0 ends audioCount is 1 and clip 1
    /// plays; after it ends audioCount reaches 2, so it resets to 0 and imageCount becomes 1. On
    /// the last image audioCount stays at the count, which Update reads as completion.
    /// </summary>
    IEnumerator AudioDelay(float time)
    {
        text[audioCount].SetActive(true);
        yield return new WaitForSeconds(time);
        audioCount++;
        nextSound = true;

        if (audioCount == audioClip.Length && imageCount != Images.Length - 1)
        {
            audioCount = 0;
            imageCount++;
        }
    }

    /// <summary>
    /// Ends the story by enabling the main camera and disabling this object, which also stops its
    /// Update and running coroutines.
    /// </summary>
    public void SkipBtn()
    {
        GameStarted = true;
        MainCamera.SetActive(true);
        this.gameObject.SetActive(false);
    }
}
