/*
 * Keeps one background-music player alive across scene loads; any later copy destroys itself at
 * once. Update picks a new random clip whenever playback stops, so the same track can play twice
 * in a row.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    public static SoundManager SoundManagerInstance;
    public AudioClip[] BgMusic;
    public AudioSource ASource;

    void Awake()
    {
        if (SoundManagerInstance)
        {
            // A reloaded scene that contains this object lands here, so the first instance's music
            // keeps playing without a restart.
            DestroyImmediate(gameObject);
        }
        else
        {
            SoundManagerInstance = this;
            DontDestroyOnLoad(gameObject);

            ASource = GetComponent<AudioSource>();
            ASource.clip = BgMusic[Random.Range(0, BgMusic.Length)];
            ASource.Play();
            
        }
    }

    public void Volume(float vol)
    {
        ASource.volume = vol;
    }
 
    void Update()
    {
       
        if (!ASource.isPlaying)
        {
            PlayNextRandom();
        }
    }

    void PlayNextRandom()
    {
        ASource.clip = BgMusic[Random.Range(0, BgMusic.Length)];
        ASource.Play();
    }
}
