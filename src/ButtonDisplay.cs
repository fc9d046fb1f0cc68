/*
 * Shows one sprite from a list on a button, and SwapSprite cycles through them, wrapping to the
 * first after the last. Start picks an animator trigger from the sprite count (single, single big,
 * or multiple) and shows the first sprite.
 */
using UnityEngine;

public class ButtonDisplay : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private SpriteRenderer buttonRenderer;
    [SerializeField] private Animator animator;
    [Header("Settings")]
    [SerializeField] private bool big;
    [SerializeField] private Sprite[] buttonSprites;

    private int spriteIndex;
    private int spriteCount;

    private void Start()
    {
        spriteCount = buttonSprites.Length;

        // With no sprites, Start returns before UpdateDisplay and leaves the renderer's sprite
        // unchanged.
        if (spriteCount == 0)
        {
            Debug.LogWarning("Assign at least 1 button sprite to " + name + " or disable this display!");

            return;
        }
        else if (spriteCount == 1)
        {
            if (big)
            {
                animator.SetTrigger("SingleSpriteBig");
            }
            else
            {
                animator.SetTrigger("SingleSprite");
            }
        }
        else if (spriteCount > 1)
        {
            animator.SetTrigger("MultipleSprites");
        }

        UpdateDisplay();
    }

    public void SwapSprite()
    {
        spriteIndex++;
        // Wraps the index: with 3 sprites it goes 0, 1, 2, 0.
        if (spriteIndex > spriteCount - 1)
        {
            spriteIndex = 0;
        }

        UpdateDisplay();
    }

    private void UpdateDisplay()
    {
        buttonRenderer.sprite = buttonSprites[spriteIndex];
    }
}
