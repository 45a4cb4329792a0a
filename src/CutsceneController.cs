using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the level 5 cutscene for duration seconds, then turns it off and, when asked, finishes
/// the level. GamePlay calls StartCutScene every physics step, so only the first call starts it.
/// </summary>
public class CutsceneController : MonoBehaviour
{
    public float duration;

    bool started;

    public void StartCutScene(bool finishLevel)
    {
        if (started)
        {
            return;
        }
        started = true;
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
