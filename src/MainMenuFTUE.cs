/*
 * Runs a one-time main-menu tutorial that highlights four controls in turn. Start checks a saved
 * flag and launches the first step. Each step coroutine places an overlay image over a target
 * control and starts a DOTween sequence that moves it there, reveals the text, then pulses it.
 * Clicking the overlay hides the panel and advances a shared step counter, which picks the next
 * target, while a short timer coroutine ignores repeat clicks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class MainMenuFTUE : MonoBehaviour
{


    public RectTransform JoyStick;
    public RectTransform CameraRotate;
    public RectTransform ActionButtonClick;
    public RectTransform PerformActionButtob;
    public Image tutorialImage;
    public Text tutorialText;
    public GameObject tutorialPanel;
    private int tutorialButtonCounter;
    private bool isClicked;
    private Sequence seq;
    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 for a key never set, so a fresh install runs the tutorial.
        if (PlayerPrefs.GetInt("MainMenuFTUCompleted") == 0)
        {
            StartCoroutine(StartTutorial("Touch joystick to move", JoyStick));
        }
    }
    IEnumerator StartTutorial(string tutorialName, RectTransform targetTransform )
    {
        yield return new WaitForSeconds(0.5f);
        // The text stays hidden until the tween callback reveals it after the move finishes.
        tutorialText.gameObject.SetActive(false);
        tutorialText.text = tutorialName;
        tutorialImage.rectTransform.anchoredPosition = targetTransform.position;
        tutorialImage.rectTransform.sizeDelta = targetTransform.sizeDelta;

        if (targetTransform.GetComponent<Button>())
        {
            targetTransform.GetComponent<Button>().interactable = false;
            // Assigning the event object means clicking the overlay also runs the target button's
            // own handlers.
            tutorialImage.GetComponent<Button>().onClick = targetTransform.GetComponent<Button>().onClick;
            targetTransform.GetComponent<Button>().interactable = true;
            tutorialImage.sprite = targetTransform.GetComponent<Image>().sprite;
        }
        tutorialImage.GetComponent<Button>().onClick.AddListener(() =>
        {

            tutorialPanel.SetActive(false);
            OnTurorialButtonClick();
            

        });
        tutorialPanel.SetActive(true);
  CreateSequenceTween(tutorialImage.rectTransform,targetTransform,0.3f);
        yield return null;
    }
    private void CreateSequenceTween(Transform t,Transform toMoveTransform, float timeToComplete)
    {
        // The previous step's pulse stops, so only this step's tweens drive the image.
        if (seq != null)
        {
            seq.Kill();
        }
        seq = DOTween.Sequence();
        // Moves over timeToComplete, shows the text, sets scale to 1 in 0.3 s, then yoyos between
        // 1 and 1.2 for 10000 loops, which only stops when the next step kills it.
        seq.Append(t.DOMove(toMoveTransform.position, timeToComplete)).AppendCallback(ShowTutorialText).Append(t.DOScale(new Vector3(1,1,0),0.3f)).Append(t.DOScale(new Vector3(1.2f, 1.2f, 0), 1.2f).SetLoops(10000,LoopType.Yoyo).SetEase(Ease.Linear));

    }
    private void ShowTutorialText()
    {
        tutorialText.gameObject.SetActive(true);
    }
    private void OnTurorialButtonClick()
    {

        if (!isClicked)
        {
            // Counter 1 starts the camera step, 2 the action button, 3 the perform button; a
            // fourth click starts no step.
            tutorialButtonCounter++;
            isClicked = true;
            // isClicked clears after 0.8 s, so clicks inside that window do nothing.
            StartCoroutine(WaitfornextTask());
            if (tutorialButtonCounter == 1)
            {
                StartCoroutine(StartTutorial("Touch to rotate camera!", CameraRotate));
            }
            else if(tutorialButtonCounter == 2)
            {
                StartCoroutine(StartTutorial("Press this to active feature!", ActionButtonClick));
            }
            else if(tutorialButtonCounter == 3)
            {

                StartCoroutine(StartTutorial("Press this to perform action!", PerformActionButtob));
            }
            // Set on the first advance, so later launches skip the tutorial even after only one
            // step.
            PlayerPrefs.SetInt("MainMenuFTUCompleted",1);
        }
        

    }
    IEnumerator WaitfornextTask()
    {
        yield return new WaitForSeconds(0.8f);
        isClicked = false;
    }
}
