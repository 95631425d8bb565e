/*
 * A spinning pickup: when a collider tagged Player enters its trigger, it refills that player's
 * health, plays the heal sound and asks PowerUpManager to remove the kit.
 */
using UnityEngine;

public class HealthKit : MonoBehaviour
{
    public float rotationSpeed;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime turns rotationSpeed into degrees per second around the vertical
        // axis, whatever the frame rate.
        transform.Rotate(Vector3.up * Time.deltaTime * rotationSpeed);
    }

    private void OnTriggerEnter(Collider other)
    {
       if(other.CompareTag("Player"))
        {
            // PlayerHealth is looked up on the topmost parent, so the tagged collider can sit on a
            // child object.
            other.transform.root.GetComponent<PlayerHealth>().refillHealth();
            SoundManager.instance.playHealSound();
            PowerUpManager.instance.destroyHealthKit();
        }
    }
}
