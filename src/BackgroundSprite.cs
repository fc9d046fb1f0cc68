/*
 * Gives a background sprite a random animation speed between 0.8 and 1.2. It then fires one
 * stretch trigger chosen from its size.
 */
using UnityEngine;

public class BackgroundSprite : MonoBehaviour
{
    [SerializeField] private Animator animator;
    [SerializeField] private SpriteSize spriteSize;

    private readonly float speedMin = 0.8f;
    private readonly float speedMax = 1.2f;

    private void Start()
    {
        animator.speed = Random.Range(speedMin, speedMax);

        string spriteSizeTrigger;
        // Small fires the big stretch and Big fires the small one. Medium fires the medium
        // stretch, and any other value falls back to the small stretch.
        switch (spriteSize)
        {
            case SpriteSize.Small:
                spriteSizeTrigger = "Stretch Big";
                break;

            case SpriteSize.Medium:
                spriteSizeTrigger = "Stretch Medium";
                break;

            case SpriteSize.Big:
                spriteSizeTrigger = "Stretch Small";
                break;

            default:
                spriteSizeTrigger = "Stretch Small";
                break;
        }
        animator.SetTrigger(spriteSizeTrigger);
    }
}

/// <summary>
/// The size of a background sprite, which picks its stretch animation.
/// </summary>
public enum SpriteSize
{
    Small,
    Medium,
    Big
}
