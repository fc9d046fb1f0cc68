using UnityEngine;

/// <summary>
/// Plays sound effects.
/// </summary>
public class SFXPlayer : MonoBehaviour
{
    public static SFXPlayer instance;

    [Header("References")]
    [SerializeField] private AudioSource source;

    private readonly float pitchMin = 0.9f;
    private readonly float pitchMax = 1.1f;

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

        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Plays the clip once. A random pitch varies sounds that repeat often.
    /// </summary>
    public void PlaySFX(bool randomPitch, AudioClip clip)
    {
        source.pitch = randomPitch ? Random.Range(pitchMin, pitchMax) : 1f;
        source.PlayOneShot(clip);
    }
}
