using UnityEngine;

/// <summary>
/// Plays the music of the current level type.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    public static MusicPlayer instance;

    [Header("References")]
    [SerializeField] private AudioSource source;

    [Header("Music")]
    [SerializeField] private AudioClip aquarium;
    [SerializeField] private AudioClip sewers;
    [SerializeField] private AudioClip hell;
    [SerializeField] private AudioClip secret;
    [SerializeField] private AudioClip menu;

    public float Volume
    {
        get { return source.volume; }
        set { source.volume = value; }
    }

    void Awake()
    {
        if (instance == null)
        {//There's no instance, so this will do
            instance = this;
        }
        else if (instance != this)
        {//Instance exists and it's not this monobehaviour, so it's a repeating one
            Destroy(gameObject);
        }

        // Kept across scene loads, so one player and its source carry the music from level to
        // level.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Plays the music of the level type. Music that is already playing goes on uninterrupted.
    /// </summary>
    public void OnLevelChanged(LevelType levelType)
    {
        AudioClip clip = null;
        switch (levelType)
        {
            case LevelType.Aquarium:
                clip = aquarium;
                break;

            case LevelType.Sewers:
                clip = sewers;
                break;

            case LevelType.Hell:
                clip = hell;
                break;

            case LevelType.Secret:
                clip = secret;
                break;

            case LevelType.Menu:
                clip = menu;
                break;
        }

        // A level of the same type as the last one finds its clip already playing, and returning
        // here keeps that track from restarting at the beginning.
        if (source.clip == clip && source.isPlaying)
        {
            return;
        }

        source.clip = clip;
        source.Play();
    }
}
