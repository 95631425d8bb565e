/*
 * Holds an enemy's health and runs its death. Each TakeDamage hit flashes the body's first
 * material without its texture for 0.05 s. Once health reaches zero or below, onDeath runs; isDead
 * then blocks further hits. Death notifies the wave system, spawns an explosion and an optional
 * coin, plays the dead animation, shakes the camera, may vibrate, plays the enemy's clip and
 * removes the object after two seconds.
 */
using System.Collections;
using UnityEngine;


public class EnemyController : MonoBehaviour
{

    public Renderer bodyMesh;
    public int m_health;
    public GameObject m_explosionParticle;
    public GameObject Coin;

    public bool isDead = false;

    private EnemyAnimationController animationController;


    private Material originalMat;
    private Texture originalTexture;

    private void Awake()
    {
        animationController = GetComponent<EnemyAnimationController>();     
        
    }


    public void TakeDamage(int damage)
    {
        // Because isDead is set in onDeath, hits during the two-second removal delay do nothing,
        // so TakeDamage reports each death to the wave system once.
        if (!isDead)
        {
            m_health -= damage;
            changeMaterialOnHit();

          
            // Example: health 3 takes damage 2 and drops to 1; the next hit of 2 brings it to -1,
            // which triggers death.
            if (m_health <= 0)
            {
                onDeath();
            }
        }
    }


    public void onDeath()
    {
     
        isDead = true;

        NewWaveSystem.instance.onEnemyDeath();


        Instantiate(m_explosionParticle, transform.position + Vector3.up * 2.0f, transform.rotation);

        animationController.PlayAnimation(EnemyAnimationState.Dead);

        // The delay leaves time for the dead animation and the effects to play before the object
        // disappears.
        Destroy(gameObject, 2.0f);

        if (Coin)
        {
            Instantiate(Coin, transform.position + Vector3.up * 2.0f, transform.rotation);
        }


      

        CameraShake.instance.ShakeCamera(0.5f, 0.2f);

        // With no saved preference the default 1 applies, so vibration is on until the player
        // turns it off.
        if (PlayerPrefs.GetInt(GameConstants.Vibration, 1) == 1)
        {
            Handheld.Vibrate();
        }

        AudioSource source = GetComponent<AudioSource>();
        source.PlayOneShot(source.clip);

    }


    void changeMaterialOnHit()
    {
        // The copy and the texture are taken once, at the first hit, so a hit that lands while the
        // last one is still shown neither makes another copy nor records the cleared texture.
        if (!originalMat)
        {
            originalMat = new Material(bodyMesh.materials[0]);
            originalTexture = bodyMesh.materials[0].mainTexture;
        }
        bodyMesh.materials[0] = originalMat;
        bodyMesh.materials[0].mainTexture = null;
        StartCoroutine(revertMaterial(originalMat,originalTexture,0.05f));
    }

    /// <summary>
    /// Restores the given material and texture after time seconds, ending the hit flash.
    /// </summary>
    IEnumerator revertMaterial(Material mat, Texture texture,float time)
    {
        yield return new WaitForSeconds(time);
        bodyMesh.materials[0] = mat;
        bodyMesh.materials[0].mainTexture =texture;

    }

   
}
