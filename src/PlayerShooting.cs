/*
 * Fires bullets while m_shouldShoot is set, at the rate set by the bullet prefab. Start builds the
 * weapon list from the children of the selected character's weapon root and shows only the
 * selected weapon. Update counts time since the last shot. When firing is allowed, it spawns a
 * Ballistic at the muzzle, takes that bullet's timeBetweenBullets as the interval and resets the
 * timer. On every other frame it stops the particles and the gun light.
 */
using UnityEngine;
using GameDataEditor;

public class PlayerShooting : MonoBehaviour
{

    static PlayerShooting _instance;
    float m_timer;        // Timer to check time interval between each shot


    // Firing Rate
    float m_timeBetweenBullets = -1;

    public int weaponIndex;


   

    [Header("Weapons")]
    public GameObject[] weaponRoots;
    GameObject[] weapons;



    public bool m_shouldShoot;

    [Header("References")]
    public GameObject m_gunLight;                 // The light connected to the weapon

    public Transform m_muzzle;                    // Bullet Muzzle

    [Tooltip("Bullet Prefab to be used")]
    public GameObject[] m_ballisticPrefab;

    public ParticleSystem m_gunParticles;          // The particle system when the gun is fired
    public LineRenderer m_gunLineRenderer;         // The Line renderer for the visual effects of the gun


    public AudioSource ShotSource;


    /// <summary>
    /// The instance is found on first access and cached; PlayerMovement uses it to set the fire
    /// flag.
    /// </summary>
    public static PlayerShooting instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<PlayerShooting>();
            }
            return _instance;
        }
    }


    void Start()
    {

        initialize();

    }

    void initialize()
    {
        // The same index selects a child weapon here and a bullet prefab in Shoot, so it must be
        // valid for both.
        weaponIndex = MenuManager.selectedWeaponIndex;


        int charIdx = MenuManager.selectedCharacterIndex;
        int childCount = weaponRoots[charIdx].transform.childCount;

        weapons = new GameObject[childCount];
        for (int i = 0; i < childCount; i++)
        {
            weapons[i] = weaponRoots[charIdx].transform.GetChild(i).gameObject;
            weapons[i].SetActive(false);
        }

        weapons[weaponIndex].SetActive(true);

        ShotSource = GetComponent<AudioSource>();

    }





    void Update()
    {
        
       // Timer logic
        m_timer += Time.deltaTime;

        // A zero time scale blocks firing while the game is paused; the 0.5 death slow-motion
        // still passes this check.
        if (m_shouldShoot && m_timer >= m_timeBetweenBullets && Time.timeScale != 0)
        {
            Shoot(); // Spawn a new bullet
            Debug.Log("Fire in the hole!");
        }
        else
        {
            // This runs on every frame without a shot, including the frame after one, so the
            // muzzle flash normally lasts a single frame.
            DisableEffects();
        }


    }


    public void StartShooting(bool shoot)
    {
        m_shouldShoot = shoot;
    }


    void Shoot()
    {

        // A dead player never spawns bullets, even if the fire flag is still set.
        if (!PlayerHealth.instance.isDead)
        {
            GameObject shotTemp;
            shotTemp = Instantiate(m_ballisticPrefab[weaponIndex], m_muzzle.position, m_muzzle.localRotation);
            
            // Assigning the muzzle gives the bullet its flight direction; without it the bullet
            // would not move.
            shotTemp.GetComponent<Ballistic>().OriginTransform = m_muzzle; // Set Muzzle of the bullet for directional movement


             // The interval comes from the bullet just fired, so each weapon's prefab sets its own
             // fire rate.
             m_timeBetweenBullets = shotTemp.GetComponent<Ballistic>().timeBetweenBullets; // Fire rate
           
            
            m_timer = 0f;
            m_gunParticles.Play();


            if (!m_gunLight.IsNull())
            {
                m_gunLight.SetActive(true);
            }

            SoundManager.instance.playerShotSound(ShotSource);
          

        }

    }




    public void DisableEffects()
    {
        
        m_gunParticles.Stop();


        if (!m_gunLight.IsNull())
        {
            m_gunLight.SetActive(false);
        }

    }





}
