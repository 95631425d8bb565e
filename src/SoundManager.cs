/*
 * A single audio player reached through a lazily found instance. Menu music plays on BGSource and
 * interface or pickup effects on miscSource. Combat sounds play on an AudioSource that the caller
 * passes in, so they come from that object. Every play method first checks a PlayerPrefs flag, SFX
 * for effects and Music for background music, and treats a missing key as 1, meaning on.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    static SoundManager _instance;
    public static SoundManager instance
    {
        get
        {
            // Searches the scene only when no instance is cached or the cached one was destroyed.
            if (!_instance) _instance = FindObjectOfType<SoundManager>();
            return _instance;
        }
    }

    #region Variable Declaration
    [Header("Audio Source")]
    public AudioSource BGSource;
    public AudioSource loopSource;
    public AudioSource miscSource;

    [Header("Main Menu Sounds")]
    public AudioClip ButtonSound;
    public AudioClip gunSelection;
    public AudioClip BGSound;

    [Header("GamePlay Sounds")]
    public AudioClip HealSound;
    public AudioClip FireExtinguisherSound;
    public AudioClip CoinSound;
    public AudioClip PlayerShot;
    public AudioClip[] PlayerHitSounds;
    #endregion

    #region Inbuilt Functions
    private void Start()
    {
        playMenuBGMusic();
    }

    private void Update()
    {

    }
    #endregion

    #region Custom Functions
    #region Button Sounds
    public void playButtonSound()
    {
        // Any stored value other than 1 mutes this effect. The same check guards every effect
        // method below.
        if (PlayerPrefs.GetInt(GameConstants.SFX, 1) == 1)
        {
            miscSource.PlayOneShot(ButtonSound);
        }
    }

    public void playMenuBGMusic()
    {
        // With music off, the clip is never started. stopMenuBGMusic stops the source
        // unconditionally.
        if (PlayerPrefs.GetInt(GameConstants.Music, 1) == 1)
        {
            BGSource.clip = BGSound;
            BGSource.Play();
        }
    }

    public void stopMenuBGMusic()
    {
        BGSource.Stop();
    }

    public void playGunSelectionSound()
    {
        if (PlayerPrefs.GetInt(GameConstants.SFX, 1) == 1)
        {
            miscSource.PlayOneShot(gunSelection);
        }
    }
    #endregion

    #region Player Sounds

    #region Health Sounds
    public void playHealSound()
    {
        if (PlayerPrefs.GetInt(GameConstants.SFX, 1) == 1)
        {
            miscSource.PlayOneShot(HealSound);
        }
        
    }

    public void playFireExtSound()
    {
        if (PlayerPrefs.GetInt(GameConstants.SFX, 1) == 1)
        {
            miscSource.PlayOneShot(FireExtinguisherSound);
        }
       
    }
    #endregion

    public void playCoinSound()
    {
        if (PlayerPrefs.GetInt(GameConstants.SFX, 1) == 1)
        {
            miscSource.PlayOneShot(CoinSound);
        }
        
    }

    #region Combat Sounds
    public void playerShotSound(AudioSource source)
    {
        if (PlayerPrefs.GetInt(GameConstants.SFX, 1) == 1)
        {
            // Plays on the caller's source, so overlapping shots from different shooters do not
            // cut each other off.
            source.PlayOneShot(PlayerShot);
        }
        
    }

    public void playerHitSound(AudioSource source, int index)
    {
        if (PlayerPrefs.GetInt(GameConstants.SFX, 1) == 1)
        {
            // Skips the sound while the source is already playing, so rapid hits don't stack.
            // index must be within PlayerHitSounds.
            if (!source.isPlaying)
            {
                source.PlayOneShot(PlayerHitSounds[index]);
            }

        }
       
    }
    #endregion

    #endregion

    #region Enemy Sounds
    public void enemyShotSound(AudioSource source)
    {
        if (PlayerPrefs.GetInt(GameConstants.SFX, 1) == 1)
        {
            // Enemy shots reuse the PlayerShot clip, played on the enemy's own source.
            source.PlayOneShot(PlayerShot);
        }
       
    }

    public void enemyDeathSound()
    {

    }
    #endregion
    #endregion
}
