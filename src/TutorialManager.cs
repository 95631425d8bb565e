/*
 * Runs a timed tutorial sequence. At start it hides the enemies and pickups and shows the intro
 * screen. Coroutine delays, the first movement input and outside calls to the public step methods
 * then reveal UI screens and scene objects one after another. TutorialUIManager shows each screen,
 * and TutorialTargetIndicator is pointed at whichever pickup was just activated. Finishing writes
 * a PlayerPrefs flag that TutorialUIManager reads in its Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Cached by the instance getter. FindObjectOfType runs only while this is unset or refers to a
    /// destroyed object, because Unity's bool conversion treats destroyed objects as false.
    /// </summary>
    private static TutorialManager _instance;
    public TutorialTargetIndicator targetIndicator;
    public TutorialUIManager uiManager;

    public GameObject FiringEnemy;
    public GameObject idleEnemy;
    public GameObject HealthKit;
    public GameObject FireExtinguisher;

    /// <summary>
    /// Makes sure the shoot tutorial is scheduled only once. It is cleared on the first frame that
    /// has any movement input.
    /// </summary>
    private bool firstTimeMovement = true;
    public static TutorialManager instance
    {
        get
        {
            // if _instance wasn't set, 
            // set it to be the object of this type that is inside the current Scene
            if (!_instance)
            {
                _instance = FindObjectOfType<TutorialManager>();
            }

            return _instance;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        initialize();
    }

    // Update is called once per frame
    void Update()
    {
        // A nonzero value on either axis counts as movement, whether it is positive or negative.
        if(CrossPlatformInputManager.GetAxis("Horizontal") != 0 || CrossPlatformInputManager.GetAxis("Vertical") != 0 )
        {
            if(firstTimeMovement == true)
            {
                firstTimeMovement = false;
                StartCoroutine(delayActivateShootTutorial());
            }
        }
    }

    /// <summary>
    /// The enemies and pickups are hidden before the intro, so each one appears only when its step
    /// activates it.
    /// </summary>
    void initialize()
    {
        FiringEnemy.SetActive(false);
        idleEnemy.SetActive(false);
        HealthKit.SetActive(false);
        FireExtinguisher.SetActive(false);
        ActivateTutorialIntro();
    }

    public void activateIdleEnemy()
    {
        idleEnemy.SetActive(true);
    }
    public void activateAttackingEnemy()
    {
        FiringEnemy.SetActive(true);
    }
    public void activateFireExtinguisher()
    {
        FireExtinguisher.SetActive(true);
        setExtinguisherTarget();
    }

    public void activateHealthKit()
    {
        HealthKit.SetActive(true);
        setHealthKitTarget();
    }
    public void setExtinguisherTarget()
    {
        targetIndicator.setTarget(FireExtinguisher.transform);
    }

    public void setHealthKitTarget()
    {
        targetIndicator.setTarget(HealthKit.transform);
    }

    public void ActivateTutorialIntro()
    {
        uiManager.enableTutorial0();
        StartCoroutine(deactivateTutorial0());
    }


    public void ActivateEnemyandShootJoystick()
    {
        uiManager.enableShootJoystick();
        activateIdleEnemy();
    }

    /// <summary>
    /// Controls go off at once. After 3 seconds delayNotify activates the firing enemy, whose step
    /// turns controls back on 2 seconds later, so the player waits 5 seconds in total.
    /// </summary>
    public void notifyIdleEnemyDied()
    {
        uiManager.disableControls();
        StartCoroutine(delayNotify());
    }

    public void activateShootingEnemy()
    {
        activateAttackingEnemy();
        StartCoroutine(delayEnableControl());
    }

    public void activateHealthTutorial()
    {
        uiManager.enableTutorialHealth();
        activateHealthKit();
    }

    public void endTutorial()
    {
        uiManager.enableEndTutorial();
        // A value of 1 marks the tutorial as completed. TutorialUIManager.Start shows the close
        // button whenever this key is nonzero.
        PlayerPrefs.SetInt(GameConstants.tutorial, 1);
    }

    IEnumerator DeactivateDelay(float time, GameObject obj)
    {
        yield return new WaitForSeconds(time);
        obj.SetActive(false);
    }

    IEnumerator deactivateTutorial0()
    {
        // The intro stays up for 5 seconds, then the movement screen is shown in its place.
        yield return new WaitForSeconds(5);
        uiManager.disableTutorial0();
        uiManager.enableTutorialMovement();
    }

    IEnumerator delayActivateShootTutorial()
    {
        yield return new WaitForSeconds(5);
        uiManager.enableTutorialShoot();
    }

    IEnumerator delayNotify()
    {
        yield return new WaitForSeconds(3);
        activateShootingEnemy();
        Debug.Log("in routine");
    }
    IEnumerator delayEnableControl()
    {
        yield return new WaitForSeconds(2);

        uiManager.enableControls();
        uiManager.enableTutorialArrow();
    }
}
