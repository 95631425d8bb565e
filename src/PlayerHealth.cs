/*
 * Tracks the player's health as a float and mirrors it on the slider as a fraction of m_maxHealth.
 * Any damage sets isBurning. From then on, Update drains burningFactor per second until
 * deactivateBurning or RevivePlayer clears it. When health reaches zero or below, onDeath plays
 * the death effects, flags the game as over and slows time. refillHealth and RevivePlayer restore
 * full health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlayerHealth : MonoBehaviour
{


    public FlameController PlayerFlame;

    [Header("Player Health")]
    public float m_health;
    public float m_maxHealth;

    public Slider m_healthBar;

    public bool isDead = false;

    public bool isBurning = false;

    private float timer;

    public GameObject DeathParticles;

    static PlayerHealth _instance;
    PlayerAnimationController animController;
    AudioSource source;

    /// <summary>
    /// The instance is found in the scene on first access and cached, so other scripts can reach it
    /// without a reference.
    /// </summary>
    public static PlayerHealth instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<PlayerHealth>();
            }
            return _instance;
        }
    }


    void Awake()
    {
        // The bar starts full, which matches the health value only if m_health begins at
        // m_maxHealth.
        m_healthBar.value = 1;
        animController = GetComponent<PlayerAnimationController>();
        source = GetComponent<AudioSource>();
    }

    void Start()
    {
        DeathParticles.SetActive(false);
    }


    /// <summary>
    /// Example: with burningFactor 0.1, burning removes 0.1 health per second, so 10 health lasts
    /// 100 seconds.
    /// </summary>
    public float burningFactor = 0.1f;
    void Update()
    {
         if(!isDead)
        {

            if (isBurning)
            {
                // Frame time times the factor gives a fractional amount, so this calls the float
                // overload.
                decreaseHealth(Time.deltaTime * burningFactor);
              
                
            }


        }

    }


    /// <summary>
    /// An int damage selects the int overload of decreaseHealth.
    /// </summary>
    public void TakeDamage(int damage)
    {
        if (!isDead)
        {
            PlayerFlame.turnOnFlame();
            decreaseHealth(damage);
            SoundManager.instance.playerHitSound(source, MenuManager.selectedCharacterIndex);
        }
    }


    public void decreaseHealth(int damage)
    {
        // Every hit, including each burn tick, sets isBurning, so a single hit starts a drain that
        // continues until deactivateBurning or RevivePlayer.
        isBurning = true;
        m_health -= damage;
        
        // m_health is a float, so this is a float division; 30 of 100 health shows as 0.3.
        m_healthBar.value = m_health / m_maxHealth;
        


        if (m_health <= 0.0f)
        {
            onDeath();
        }
    }

    /// <summary>
    /// This overload follows the same steps as the int version and serves the fractional burn
    /// ticks.
    /// </summary>
    public void decreaseHealth(float damage)
    {
        isBurning = true;
        m_health -= damage;

        m_healthBar.value = m_health / m_maxHealth;



        if (m_health <= 0.0f)
        {
            onDeath();
        }
    }




    public void onDeath()
    {
        isDead = true;

        DeathParticles.SetActive(true);
        StartCoroutine(deactivateParticles(2));

        // GameConstants.GameOver is a static flag that other scripts can read to learn that the
        // run has ended.
        GameConstants.GameOver = true;

       
        animController.getAnimator().SetTrigger("isDead");
        
        PlayerFlame.turnOffEverything();
        // Half speed gives a slow-motion death; RevivePlayer and PlayerController.Awake set it
        // back to 1.
        Time.timeScale = 0.5f;

        
        CameraShake.instance.ShakeCamera(5.0f, 0.2f);

        if (PlayerPrefs.GetInt(GameConstants.Vibration, 1) == 1)
        {
            Handheld.Vibrate();
        }


    }


    public void refillHealth()
    {
        m_health = m_maxHealth;
        m_healthBar.value = 1;
        // It also sets PowerUpManager's spawnedIndex to -1, as deactivateBurning does.
        PowerUpManager.instance.spawnedIndex = -1;
       
    }


    public void deactivateBurning()
    {
        isBurning = false;
        PowerUpManager.instance.spawnedIndex = -1;
        PlayerFlame.turnOnSmoke();
    }


    public void RevivePlayer()
    {

        Time.timeScale = 1f;

        m_health = m_maxHealth;
        m_healthBar.value = 1f;
        isBurning = false;
        // Rebind resets the Animator, which clears the death pose triggered in onDeath.
        animController.getAnimator().Rebind();
        UIController.instance.GOpanel.SetActive(false);
        isDead = false;
      
           

    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so at the 0.5 time scale set on death, 2 seconds takes
    /// about 4 real seconds.
    /// </summary>
    IEnumerator deactivateParticles(float time)
    {
        yield return new WaitForSeconds(time);
        DeathParticles.SetActive(false);
    }


}
