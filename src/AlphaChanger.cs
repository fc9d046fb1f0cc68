/*
 * Fades a group of sprites toward a target alpha. Awake reads the starting alpha from the first
 * renderer. Each frame, Update eases that renderer's alpha with SmoothDamp and copies its whole
 * color to every renderer. SetTargetAlpha changes the goal.
 */
using UnityEngine;

public class AlphaChanger : MonoBehaviour
{
    [SerializeField] private SpriteRenderer[] spriteRenderers;
    [SerializeField] private float smoothTime = 0.1f;

    private float targetAlpha;
    private float changeVelocity;

    public float Opaque { get; } = 1f;

    public float SemiTransparent { get; } = 0.5f;

    public float Quarter { get; } = 0.25f;

    /// <summary>
    /// Has no initializer, so it reads as 0.
    /// </summary>
    public float Transparent { get; }

    private void Awake()
    {
        // With an empty array the component disables itself, so Update never indexes element 0.
        if (spriteRenderers.Length < 1)
        {
            Debug.LogError($"There's no SpriteRenderer attached to AlphaChanger! Parent: {transform.parent}.");

            enabled = false;

            return;
        }

        targetAlpha = spriteRenderers[0].color.a;
    }

    private void Update()
    {
        Color color = spriteRenderers[0].color;

        // Once the alpha is about equal to the target, renderers are no longer rewritten, and
        // changeVelocity keeps its last value for the next fade.
        if (!Mathf.Approximately(color.a, targetAlpha))
        {
            color.a = Mathf.SmoothDamp(color.a, targetAlpha, ref changeVelocity, smoothTime);

            foreach (var renderer in spriteRenderers)
            {
                renderer.color = color;
            }
        }
    }

    public void SetTargetAlpha(float targetAlpha) => this.targetAlpha = targetAlpha;
}
