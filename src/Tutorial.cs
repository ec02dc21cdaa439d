/*
 * Runs a three-step tutorial for zoom, rotation and firing. For each step, a coroutine types the
 * hint one letter at a time and then shows that step's control. The shared index chooses both the
 * hint and the control, and it goes up by one after each step. Each StartTutorial call plays a
 * single step. After the third step, the tutorial is hidden, the tutorial key is set to 1 in
 * PlayerPrefs, and SessionManager.isTutorial is set to false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    public Text objText, xpText, coinText;
    public GameObject tutorialData, swipeHand, zoomBarHand, tutorialBar;
    public Text tutorialText;
    public GameObject swipeScreen, fireButton, zoomSlider;
    public GameObject crossHairObj;
    public GameObject zoomBG;
    public Image crossHairImage;

    string zoomBarText = "Swipe for Zoom";
    string swipeText = "Swipe for Rotation";
    string fireText = "Tap to Shoot";

    public int index;
    string str;

    public UIHandler uiHandlerScript;
    Coroutine tutorialCo;

    void Start()
    {

        objText.text = "Take Out The Man Standing";
        xpText.text = "100";
        coinText.text = "200";

    }
    public void StartTutorial()
    {

        tutorialData.SetActive(true);
        tutorialBar.SetActive(true);
        if (tutorialCo != null)
            StopCoroutine(tutorialCo);
        // Stopping any running coroutine first keeps two animations from appending to tutorialText
        // at the same time.
        tutorialCo = StartCoroutine(StartTextAnimation());

    }
    IEnumerator StartTextAnimation()
    {
        uiHandlerScript.SetControls(false);
        tutorialText.text = string.Empty;
        str = GetNextText();
        yield return new WaitForSeconds(1f);
        // Adds one character every 0.08 s, so the 14-character "Swipe for Zoom" takes about 1.1 s
        // after the 1 s delay.
        for (int i = 0; i < str.Length; i++)
        {
            tutorialText.text += str[i];
            yield return new WaitForSeconds(0.08f);
        }
        // TaskCompleted runs before the increment, so it shows the control that matches the hint
        // just typed.
        TaskCompleted();
        index++;
        yield return new WaitForSeconds(10f);
        // Checked only after the 10 s wait. Once index passes 3, GetNextText returns an empty
        // string and nothing finishes here.
        if (index == 3)
        {
            FinishTutorial();
        }
    }
    string GetNextText()
    {
        if (index == 0)
        {
            return zoomBarText;
        }
        if (index == 1)
        {
            crossHairObj.SetActive(true);
            crossHairImage.enabled = true;
        
                zoomBG.SetActive(true);
            return swipeText;

        }
        if (index == 2)
        {
            crossHairObj.SetActive(true);
            crossHairImage.enabled = true;
            zoomBG.SetActive(true);
            swipeScreen.SetActive(false);
            swipeHand.SetActive(false);
            return fireText;
        }
        return string.Empty;
    }
    void TaskCompleted()
    {
        if (index == 0)
        {

            zoomBarHand.SetActive(true);
            zoomSlider.SetActive(true);


        }
        if (index == 1)
        {
            swipeScreen.SetActive(true);
            swipeHand.SetActive(true);

        }

        else if (index == 2)
        {

            fireButton.SetActive(true);
            fireButton.GetComponent<Animation>().Play();
        }
    }
    void FinishTutorial()
    {

        tutorialData.SetActive(false);
        PlayerPrefs.SetInt(GameConstants.tutorial, 1);
        SessionManager.isTutorial = false;
        ArrangeScales();
    }
    void ArrangeScales()
    {

        fireButton.transform.localScale = Vector3.one;


    }
    public void SkipButtonTutorialClicked()
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);
        StopCoroutine(tutorialCo);
        FinishTutorial();

    }
}
