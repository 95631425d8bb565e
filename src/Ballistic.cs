/*
 * Moves a fired projectile in a straight line and decides what happens on contact. Setting
 * OriginTransform records the muzzle's forward direction. Update then moves the bullet along that
 * direction each frame. Awake sets how long the bullet lives. Enemies take bulletDamage, and most
 * other colliders produce an explosion; both remove the bullet.
 */
using UnityEngine;

public partial class Ballistic : MonoBehaviour {

    public float bulletMovementSpeed;
    public int bulletDamage;
    public float bulletRange;

    public GameObject m_explosionPrefab;

    Transform m_origin; // Origin of the bullet
    Vector3 dir; // Flight direction


    // Firing Rate
    [Tooltip("Firing Rate")]
    public float timeBetweenBullets = 1.0f;


    public Transform OriginTransform
    {
        get
        {
            return m_origin;
        }


        set
        {
            m_origin = value;
            // The direction is taken once, when the origin is assigned, so turning the muzzle
            // afterwards does not steer bullets already in flight.
            dir = OriginTransform.forward.normalized;

        }
    }

    void Awake()
    {
        // Range becomes a lifetime in seconds by dividing by GameConstants.RangeDivider, so a
        // larger bulletRange keeps the bullet alive longer.
        Destroy(gameObject, (bulletRange / GameConstants.RangeDivider));
    }



    void Update()
    {
        if (!m_origin.IsNull())
        {
            // Space.World applies dir along world axes, whatever rotation the bullet itself was
            // spawned with.
            transform.Translate(dir * bulletMovementSpeed * Time.deltaTime, Space.World);
        }
    }

    

    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("enemy"))
        {
             other.GetComponent<EnemyController>().TakeDamage(bulletDamage);
             
            Destroy(gameObject);
        }
        else
        {
            // The player and coins let the bullet pass on unchanged.
            if (!other.CompareTag("Player") && !other.CompareTag("Coin"))
            {
                GameObject explosion = Instantiate(m_explosionPrefab, transform.position, m_explosionPrefab.transform.rotation);
                Destroy(explosion, 1.0f);
                Destroy(gameObject);
            }


        }
    }



}
