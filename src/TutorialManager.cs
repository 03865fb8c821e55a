/*
 * Shows numbered tutorial panels on first play, gated by the PlayerPrefs key TutorialComplete,
 * which reads 0 when unset. While the tutorial runs, the control buttons start hidden, and panels
 * 1, 2 and 3 reveal them step by step. Other scripts start the show and hide coroutines through
 * the static instance. Hiding the last panel writes 1 to the key so later sessions skip the
 * tutorial.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager : MonoBehaviour
{
    public GameObject[] tutorialPannels;

    public GameObject attackButton;

    public GameObject hasteButton;

    public GameObject aoeButton;

    public GameObject camChangeButton;

    public static TutorialManager instance;

    [HideInInspector]
    public bool isTutorialActive = true;

    public bool resetTutorial;

    void Start()
    {
        instance = this;

        // When checked in the inspector, clears the saved flag so the tutorial plays again.
        if (resetTutorial)
        {
            PlayerPrefs.SetInt("TutorialComplete", 0);
            PlayerPrefs.Save();
        }
            

        if (PlayerPrefs.GetInt("TutorialComplete") == 0)
        {
            StartCoroutine(ActiveTutorial(0));

            //hide buttons
            attackButton.SetActive(false);
            hasteButton.SetActive(false);
            aoeButton.SetActive(false);
            camChangeButton.SetActive(false);

            isTutorialActive = true;
        }
        else
        {
            isTutorialActive = false;
        }
    }

    /// <summary>
    /// Active a tut pannel with a delay
    /// </summary>
    /// <param name="tutNumb"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    public IEnumerator ActiveTutorial(int tutNumb, float time = 0)
    {
        yield return new WaitForSeconds(time);

        tutorialPannels[tutNumb].SetActive(true);

        // Buttons are revealed here but never hidden again, so after panel 3 all four are visible.
        if(tutNumb == 1)
        {
            attackButton.SetActive(true);
        }
        else if(tutNumb == 2)
        {
            hasteButton.SetActive(true);
            aoeButton.SetActive(true);
        }
        else if (tutNumb == 3)
        {
            camChangeButton.SetActive(true);
        }
    }

    /// <summary>
    /// DeActive a tut pannel with a delay
    /// </summary>
    /// <param name="tutNumb"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    public IEnumerator DeActiveTutorial(int tutNumb, float time = 0)
    {
        yield return new WaitForSeconds(time);

        tutorialPannels[tutNumb].SetActive(false);

        // Only closing the last panel marks the tutorial complete; closing any other panel leaves
        // the key at 0.
        if (tutNumb == tutorialPannels.Length - 1)
        {
            PlayerPrefs.SetInt("TutorialComplete", 1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Deactivate map tutorial when user click ok
    /// </summary>
    public void mapTutorialOK()
    {
        // Closes panel 4, which also completes the tutorial when the array holds exactly five
        // panels.
        StartCoroutine(instance.DeActiveTutorial(4));
    }
}
