/*
 * Runs one persistent music player: the first instance survives scene loads and gives each Sound
 * its own AudioSource, later copies destroy themselves, and Update starts a random clip whenever
 * the clip at index numb stops.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{

    public static AudioManager instance;
    public Sound[] sounds;
    public int numb;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = 1f;
        }

        // numb must already be a valid index into sounds here.
        sounds[numb].source.Play();
    }

    public void setVolume(float volume)
    {
        foreach (Sound s in sounds)
        {
            s.source.volume = volume;
        }
    }

    void Update()
    {
        if (!sounds[numb].source.isPlaying)
        {
            PlayRandom();
        }
    }

    void PlayRandom()
    {
        // The integer Random.Range excludes its upper bound, so the index runs from 0 to Length-1,
        // and the same clip can be picked twice in a row.
        numb = Random.Range(0, sounds.Length);
        sounds[numb].source.Play();
    }

    void PlayNext()
    {
        numb = (numb + 1) % sounds.Length;
        sounds[numb].source.Play(); 
    }
}
