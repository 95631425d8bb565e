/*
 * Spins a pickup about the vertical axis at speed degrees per second; when the player touches it,
 * it adds a coin, plays the coin sound and removes itself.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {

    public float speed = 10.0f;

	private void Start () {
		
	}
	
	private void Update () {

        transform.Rotate(Vector3.up * speed * Time.deltaTime);	

	}

    private void OnTriggerEnter(Collider other)
    {
       
        
        if (other.CompareTag("Player"))
        {

            CoinsAndGemsCollector.instance.addCoin();
            SoundManager.instance.playCoinSound();

            Destroy(gameObject);
            
        }


    }

}
