using System.Collections;
using UnityEngine;

/// <summary>
/// The ghost fish that Player spawns.
/// </summary>
public class Ghost : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private SpriteRenderer spriteRenderer;

    [Header("Settings")]
    [SerializeField] private float fadeTime = 0.5f;

    public void SetSprite(Sprite sprite)
    {
        spriteRenderer.sprite = sprite;
    }

    /// <summary>
    /// Fades the ghost out without a sound, then destroys it.
    /// </summary>
    public void SilentFade()
    {
        StartCoroutine(FadeOut());
    }

    private IEnumerator FadeOut()
    {
        Color color = spriteRenderer.color;
        float startAlpha = color.a;
        float timeLeft = fadeTime;

        while (timeLeft > 0f)
        {
            timeLeft -= Time.deltaTime;
            // Lerp clamps, so the last step lands on 0 even when the time overshoots.
            color.a = Mathf.Lerp(0f, startAlpha, timeLeft / fadeTime);
            spriteRenderer.color = color;

            yield return null;
        }

        Destroy(gameObject);
    }
}
