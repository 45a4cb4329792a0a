using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the level 5 cutscene for duration seconds, then turns it off and, when asked, finishes
/// the level. Setting GamePlay.once stops GamePlay from starting it again.
/// </summary>
public class CutsceneController : MonoBehaviour
{
    public float duration;

    public void StartCutScene(bool finishLevel)
    {
        GamePlay.once = true;
        StartCoroutine(PlayCutScene(finishLevel));
    }

    IEnumerator PlayCutScene(bool finishLevel)
    {
        yield return new WaitForSeconds(duration);
        // The finish comes first: turning this object off stops its coroutines.
        if (finishLevel)
        {
            GameObject.Find("GameManager").GetComponent<GameSetup>().LevelFinish(1f);
        }
        gameObject.SetActive(false);
    }
}
