/*
 * Awake sets the static Instance. Start, and any later call of BGMusicActivity, starts the music
 * when the "Audio" preference is 0 and stops it otherwise, so a changed preference only takes
 * effect on such a call. Sound effects are one-shots played on the music's own source.
 */
using UnityEngine;

/// <summary>
/// Plays the background music and the named sound effects while the stored "Audio" flag is 0.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioSource MusicSource;
    public AudioClip[] Clips;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        BGMusicActivity();
    }

    public void BGMusicActivity()
    {
        if (PlayerPrefs.GetInt("Audio") == 0)
        {
            if (!MusicSource.isPlaying)
                MusicSource.Play();
        }
        else
        {
            MusicSource.Stop();
        }
    }

    public void playSFX(string name, float volume)
    {
        if (PlayerPrefs.GetInt("Audio") == 0)
        {
            // Every clip with that name plays, and an unknown name plays nothing.
            foreach (AudioClip clip in Clips)
            {
                if (clip.name == name)
                    MusicSource.PlayOneShot(clip, volume);
            }
        }
    }
}
