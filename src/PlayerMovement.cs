/*
 * Drives the player from two input pairs on each physics step while the player is alive. The
 * Horizontal and Vertical axes turn and move the player and set the move animation. The H and V
 * axes aim the player and switch PlayerShooting's fire flag on or off. Trigger contacts with
 * colliders tagged "enemy" set m_isEnemyInRange and record the rotation at entry.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerMovement : MonoBehaviour
{

   public float speed = 0;


    PlayerController m_playerController;

    PlayerHealth playerHealth;


    public bool m_isEnemyInRange;
    public Quaternion tempRotation;

    [Header("Data Variables")]
    public Collider m_colliderData;


    void Awake()
    {
        m_playerController = GetComponent<PlayerController>();
        playerHealth = GetComponent<PlayerHealth>();
    }

   

    void FixedUpdate()
    {

        if (!playerHealth.isDead)
        {
            Move();
            // Rotate runs after Move and always writes m_shouldShoot, so after each step the fire
            // flag follows the aim axes and Move's own reset is overwritten.
            Rotate();
        }

    }


    private void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("enemy"))
        {
            m_isEnemyInRange = true;
            // Stores the local rotation the player had when an enemy entered the trigger.
            tempRotation = transform.localRotation;
            
        }
        
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("enemy")) m_isEnemyInRange = false;
        
    }





    public void OnTriggerEnterEvent_Listner(CollisionData data)
    {

      
    }

    public void OnTriggerExitEvent_Listener(CollisionData data)
    {

      
    }


    public void GetCollisionData(object data)
    {

        // The as cast gives null when data is not a Collider.
        m_colliderData = data as Collider;
        
    }


    public void Move()
    {
        float h = CrossPlatformInputManager.GetAxis("Horizontal");
        float v = CrossPlatformInputManager.GetAxis("Vertical");


       
        Vector3 startVector = new Vector3(h, 0, v);
        // The zero check keeps the current facing when there is no input, since LookRotation needs
        // a non-zero direction.
        if (startVector != Vector3.zero) transform.rotation = Quaternion.LookRotation(startVector);


        Vector3 horizontalMovement = h * Vector3.right;
        Vector3 verticalMovement = v * Vector3.forward;

        // Normalizing keeps diagonal input from moving faster: h 1 and v 1 still give length 1.
        Vector3 dir = (horizontalMovement + verticalMovement).normalized;
        Vector3 animateVector = new Vector3(0, 0, dir.magnitude);

        // The player already faces the input, so moving along local forward moves in the input
        // direction. Because dir is normalized, even a stick deflection of 0.2 moves at full
        // speed.
        transform.Translate(animateVector * speed * Time.deltaTime);

        if(dir.magnitude > 0)
        {
            PlayerShooting.instance.m_shouldShoot = false;
        }

        updateAnimation(animateVector.z);

    }

    public void updateAnimation(float dir)
    {
        // Ceil turns the 0-or-1 magnitude into the integer Move parameter: 0 when standing still,
        // 1 when moving.
        m_playerController.playerAnimator.getAnimator().SetInteger("Move", (int)Mathf.Ceil(dir));
    }



    public void Rotate()
    {
        // CrossPlatformInputManager for Cross Platform Input
        float h = CrossPlatformInputManager.GetAxis("H");
        float v = CrossPlatformInputManager.GetAxis("V");
      


      
        Vector3 dir = new Vector3(h, 0, v);
        // Any aim input turns the player toward it and requests fire; releasing the aim stops
        // firing.
        if (dir != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(dir); // Set the y-axis rotation of the Player
            PlayerShooting.instance.m_shouldShoot = true;
        }
        else
        {
           
            PlayerShooting.instance.m_shouldShoot = false;

        }
    }



}
