/*
 * Shows one credits entry as the same icon on both sides of a text label inside a frame, and can
 * hide all four renderers together so an unused slot looks empty.
 */
using UnityEngine;
using TMPro;

public class CreditsDisplay : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private SpriteRenderer frame;
    [SerializeField] private SpriteRenderer iconLeft;
    [SerializeField] private SpriteRenderer iconRight;
    [SerializeField] private TextMeshPro textDisplay;

    public void SetHidden(bool hidden)
    {
        frame.enabled = !hidden;

        iconLeft.enabled = !hidden;
        iconRight.enabled = !hidden;

        textDisplay.enabled = !hidden;
    }

    public void AssignValues(Sprite icon, string text)
    {
        iconLeft.sprite = icon;
        iconRight.sprite = icon;

        textDisplay.text = text;
    }
}
