/*
 * A tutorial version of the health pickup: it spins the same way and refills the player's health
 * on trigger, but it ends the tutorial through TutorialManager and deactivates itself instead of
 * going through PowerUpManager.
 */
using UnityEngine;

public class TutorialHealthKit : MonoBehaviour
{
    public float rotationSpeed;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * rotationSpeed);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.transform.root.GetComponent<PlayerHealth>().refillHealth();
            SoundManager.instance.playHealSound();
            // The tutorial is ended before the kit deactivates. Deactivating it means the pickup
            // cannot trigger again.
            TutorialManager.instance.endTutorial();
            gameObject.SetActive(false);
        }
    }
}
