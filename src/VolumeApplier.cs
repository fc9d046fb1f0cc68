/*
 * Applies the saved music or SFX volume to this object's AudioSource once at Start. Music wins if
 * both flags are set; with neither set, the volume is left as it is.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class VolumeApplier : MonoBehaviour
{
    [Header("Settings")]
    [SerializeField] private bool music;
    [SerializeField] private bool sfx;

    private void Start()
    {
        var data = DataManager.GetData();

        if (music)
        {
            GetComponent<AudioSource>().volume = data.settings.musicVolume;
        }
        else if (sfx)
        {
            GetComponent<AudioSource>().volume = data.settings.sfxVolume;
        }
    }
}
