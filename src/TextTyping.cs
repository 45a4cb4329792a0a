/*
 * Types a per-level story line into a UI text one letter at a time with a click sound, then hides
 * its own object. Start picks the text from the level number and calls StartMissionMessage, which
 * launches MissionCorutine. That coroutine adds one letter every interval through missionOne. Once
 * missionOne runs out of letters it sets isMissionTyping, and Update then disables the object a
 * second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextTyping : MonoBehaviour
{
    public string StoryText = string.Empty;
    public AudioClip clip;
    int letterIndex;

    public Text StoryBoard;
    public AudioSource audioSource;
    public bool isMissionTyping;
    
    void Start()
    {
        // Everything after the first five characters of the scene name is read as the level
        // number, e.g. a scene named Level16 gives 16; a non-numeric tail makes Convert.ToInt32
        // throw.
        string str = Application.loadedLevelName.Substring(5);
        int num = System.Convert.ToInt32(str);
        if(num==1)
        {
            
            StoryText = "Cop: Where is MR. RB \nPrisoner: He is in the city club, catch him if u can.";
        }
        if (num == 2)
        {
            
            StoryText = "Cop: Mr. RB finally you are busted.";
        }
        if (num == 6)
        {
            
            StoryText = "Cop: Your brother is involved in drug dealing? \nRB: yes.\nCop: where he is?\nRB: you can find him on country side sea port.\n";
        }
        if (num == 9)
        {
           
            StoryText = "Mr. RB's brother is arrested";
        }
        if (num == 16)
        {
            
            StoryText = "Cop: Who is involved in explosives smuggling.\nRB: Dr. jay\nCOP: where we can find him\nRB: Main city buliding";
        }
        if (num == 17)
        {
            
            StoryText = "Explosives smuggling accused person is arrested";
        }

        // Levels without a case keep the inspector StoryText. At 0.1 seconds per letter a
        // 20-character text takes 2 seconds to type.
        StartMissionMessage(0.1f, StoryText);
        }

    void Update()
    {
        if (isMissionTyping)
        {
            StartCoroutine(DeActiveGameObject(1));
        }
    }

    public void StartMissionMessage(float showtime, string str)
    {
        StopAllCoroutines();
        StoryBoard.gameObject.SetActive(true);
        isMissionTyping = false;
        StartCoroutine(MissionCorutine(showtime, str));
    }

    /// <summary>
    /// Restarts itself after each letter instead of looping, and stops chaining once
    /// isMissionTyping is true.
    /// </summary>
    IEnumerator MissionCorutine(float t, string str)
    {
        if (isMissionTyping == false)
        {
            yield return new WaitForSeconds(t);
            audioSource.GetComponent<AudioSource>().PlayOneShot(clip);
            missionOne(str);
            StartCoroutine(MissionCorutine(t, str));
        }
    }

    

    public void missionOne(string st)
    {
        if (letterIndex < st.Length)
        {
            StoryBoard.text = StoryBoard.text + StoryText[letterIndex];
            letterIndex++;
        }
        else
        {
            isMissionTyping = true;
            Invoke("DeActiveUIlable", 2f);
        }
    }

    IEnumerator DeActiveGameObject(float timeDelay)
    {
        yield return new WaitForSeconds(timeDelay);
        gameObject.SetActive(false);
    }

    public void Skip()
    {
        gameObject.SetActive(false);
    }

    private void DeActiveUIlable()
    {
    }
}
