/*
 * Fades an AudioSource by the player's distance, rechecking every 0.1 s. Volume is the saved SFX
 * volume inside minSquareDistance and zero beyond maxSquareDistance, falling linearly in squared
 * distance between them. The player is searched for until found, then reused. While no player
 * exists, the volume keeps its last value, starting from 0.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundRolloff : MonoBehaviour
{
    [SerializeField] private bool muted;

    private AudioSource source;
    private Transform listener;
    private float maxVolume;

    [Header("Settings")]
    [SerializeField] private float minSquareDistance = 49f;
    [SerializeField] private float maxSquareDistance = 225f;

    private float updateDelay = 0.1f;

    private void Start()
    {
        if (muted)
        {
            // A muted source is stopped and no fade loop starts.
            GetComponent<AudioSource>().Stop();
            return;
        }

        source = GetComponent<AudioSource>();
        source.volume = 0f;
        maxVolume = DataManager.GetData().settings.sfxVolume;

        StartCoroutine(UpdateVolume());
    }

    private IEnumerator UpdateVolume()
    {
        if (listener == null)
        {
            var player = FindObjectOfType<Player>();
            if (player != null)
            {
                listener = player.transform;
            }
        }

        if (listener != null)
        {
            Vector3 hDistanceDiff = listener.position - transform.position;
            float squareDistance = hDistanceDiff.sqrMagnitude;

            if (squareDistance < minSquareDistance)
            {
                source.volume = maxVolume;
            }
            else if (squareDistance > maxSquareDistance)
            {
                source.volume = 0f;
            }
            else
            {
                // Fades over the range: with 49 and 225, at 137 volume is 1 - 88/176 = 0.5.
                float relativeVolume = 1f - (squareDistance - minSquareDistance) / (maxSquareDistance - minSquareDistance);
                relativeVolume = Mathf.Clamp(relativeVolume, 0f, 1f);

                source.volume = maxVolume * relativeVolume;
            }
        }

        yield return new WaitForSeconds(updateDelay);

        // Each pass starts a fresh coroutine instead of looping, so the chain continues until the
        // GameObject is deactivated or destroyed.
        StartCoroutine(UpdateVolume());
    }
}
