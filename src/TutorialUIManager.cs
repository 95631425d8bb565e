/*
 * Shows and hides the tutorial's joysticks, panels and indexed tutorialScreens entries when asked,
 * and loads the next scene when the tutorial is left. Each step uses a fixed index: 0 intro, 1
 * movement, 2 shoot, 3 arrow, 4 health. The array must therefore hold at least five entries in
 * that order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialUIManager : MonoBehaviour
{
    public GameObject Movementjoystic;
    public GameObject FireJoystic;
    public GameObject closeTutorialButton;
    public GameObject endTutorialPanel;
    public GameObject Loading;
    public GameObject TutorialScreen;


    public GameObject[] tutorialScreens;
    // Start is called before the first frame update
    void Start()
    {
        // A missing key or a 0 hides the close button, so the tutorial cannot be skipped. Any
        // other stored value shows it.
        if (PlayerPrefs.GetInt(GameConstants.tutorial, 0) == 0)
        {
            closeTutorialButton.SetActive(false);
        }            
        else
        {
            closeTutorialButton.SetActive(true);
        }   
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void enableTutorial0()
    {
        Movementjoystic.SetActive(false);
        FireJoystic.SetActive(false);
        tutorialScreens[0].SetActive(true);
    }
    public void disableTutorial0()
    {        
        tutorialScreens[0].SetActive(false);
    }
    public void enableTutorialMovement()
    {
        tutorialScreens[1].SetActive(true);
    }

    public void enableMovementJoystick()
    {
        Movementjoystic.SetActive(true);
    }
    public void enableTutorialShoot()
    {
        tutorialScreens[2].SetActive(true);
    }
    public void enableShootJoystick()
    {
        FireJoystic.SetActive(true);
    }

    /// <summary>
    /// The naming is inverted relative to the object: disabling controls shows TutorialScreen, and
    /// enabling them hides it again.
    /// </summary>
    public void disableControls()
    {
        TutorialScreen.SetActive(true);
    }

    public void enableControls()
    {
        TutorialScreen.SetActive(false);
    }

    public void enableTutorialArrow()
    {
        tutorialScreens[3].SetActive(true);
    }

    public void enableTutorialHealth()
    {
        tutorialScreens[4].SetActive(true);
    }

    public void enableEndTutorial()
    {
        endTutorialPanel.SetActive(true);
    }

    public void switchScene() {
        Loading.SetActive(true);
        // If the tutorial was opened from the main menu, the flag is reset and MainMenu loads.
        // Otherwise the 001_Main scene loads.
        if (GameConstants.MainMenuTutorial == false)
        {
            SceneManager.LoadScene("001_Main");
        }
        else
        {
            GameConstants.MainMenuTutorial = false;
            SceneManager.LoadScene("MainMenu");
        }
    }
}
