/*
 * Tracks level progress by comparing the static targetCount, which this class only resets, against
 * maxTarget, which is counted from tagged objects at Start. It finishes the level through
 * GameSetup.LevelFinish. Start also runs on GameSetup.CallAllMethodsToLoadNextLevel, which resets
 * the counters for the next level. Prison levels have three stages: targetCount equal to maxTarget
 * reveals the key and a weapon prompt, one more reveals the destination and a door prompt, and two
 * more ends the level. City levels end once targetCount reaches maxTarget, and the static once
 * flag keeps LevelFinish from being called on every physics step.
 */
using UnityEngine;
using UnityEngine.UI;


public class GamePlay : MonoBehaviour
{
    public GameObject Cutscene;
    public int maxTarget;
    [HideInInspector]
    public static int targetCount;
    public GameObject InstText;
    public GameObject[] destinations;
    public GameObject[] keys;

    public static bool once;
    bool weapon, door;

    public LevelDiscription levelDiscription;

    public enum LevelDiscription
    {
        Prison,
        City

    }

    GameObject player;

    void OnEnable()
    {
        GameSetup.CallAllMethodsToLoadNextLevel += Start;
    }

    void OnDisable()
    {
        GameSetup.CallAllMethodsToLoadNextLevel -= Start;
    }

    // Use this for initialization
    public void Start()
    {
        targetCount = 0;
        weapon = false;
        door = false;
        player = GameObject.FindGameObjectWithTag("Player");
        InstText.GetComponent<Text>().text = string.Empty;
        once = false;

        CountTargets();
    }

	/// <summary>
	/// Uses the Enemy count if there is one, otherwise twice the EnemyCar count (3 cars give 6).
	/// With neither present, maxTarget keeps its previous or Inspector value.
	/// </summary>
	public int CountTargets()
	{
        if (GameObject.FindGameObjectsWithTag("Enemy").Length != 0)
        {
            maxTarget = GameObject.FindGameObjectsWithTag("Enemy").Length;
        }
        else if(GameObject.FindGameObjectsWithTag("EnemyCar").Length != 0)
        {
            maxTarget = GameObject.FindGameObjectsWithTag("EnemyCar").Length*2;
        }
       
        
        return maxTarget;
    }

    void FixedUpdate()
    {
		if(levelDiscription == LevelDiscription.Prison)
		{
			if (targetCount == (maxTarget + 1))
			{
				for (int i = 0; i < destinations.Length; i++)
				{
					// Entry i serves levels i+1, i+6, i+11 and i+16, so level 7 uses index 1. The
					// keys array needs at least as many entries as destinations.
					if (LevelSelection.LevelSelect == (1 + i) || LevelSelection.LevelSelect == (6 + i) || LevelSelection.LevelSelect == (11 + i) || LevelSelection.LevelSelect == (16 + i))
					{
						destinations[i].SetActive(true);
					}
				}
				InstText.GetComponent<Text>().text = "Reach to the door !";
				// The text is rewritten on every step, but these bools let the prompt pop up only
				// once per stage.
				if (!door)
				{
					door = true;
					InstText.SetActive(true);
					Invoke("OffText", 1);
				}
			}

			else if (targetCount == maxTarget)
			{
				for (int i = 0; i < destinations.Length; i++)
				{
					if (LevelSelection.LevelSelect == (1 + i) || LevelSelection.LevelSelect == (6 + i) || LevelSelection.LevelSelect == (11 + i) || LevelSelection.LevelSelect == (16 + i))
					{
						keys[i].SetActive(true);
					}
				}
				InstText.GetComponent<Text>().text = "Get new weapon!";
				if (!weapon)
				{
					weapon = true;
					InstText.SetActive(true);
					Invoke("OffText", 1);
				}
			}
		}
        

        if (levelDiscription == LevelDiscription.Prison)
        {
            if (targetCount >= maxTarget + 2 && !once)
            {
                // Level 5 plays the cutscene instead when one is assigned; the cutscene sets once.
                if (LevelSelection.LevelSelect == 5)
                {
                    if (Cutscene != null)
                    {
                        Cutscene.SetActive(true);
                        Cutscene.GetComponent<CutsceneController>().StartCutScene(true);
                    }
                    else
                    {
                        GameObject.Find("GameManager").GetComponent<GameSetup>().LevelFinish(1f);
                        once = true;
                    }
                }
                else
                {
                    GameObject.Find("GameManager").GetComponent<GameSetup>().LevelFinish(1f);
                    once = true;
                }

            }
        }
		else if (targetCount >= maxTarget  && !once)
		{
			GameObject.Find("GameManager").GetComponent<GameSetup>().LevelFinish(1f);
			once = true;
		}

    }

    void OffText()
    {
        InstText.SetActive(false);
    }



}
