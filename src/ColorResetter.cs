/*
 * Sets a tilemap, a sprite renderer, or both back to a chosen color, white by default. It runs in
 * Awake when resetOnAwake is set and can be called again through ResetColor.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class ColorResetter : MonoBehaviour
{
    [SerializeField] private Color colorToResetTo = Color.white;
    [SerializeField] private bool resetOnAwake = true;
    [SerializeField] private Tilemap tilemap;
    [SerializeField] private SpriteRenderer spriteRenderer;

    private void Awake()
    {
        if (resetOnAwake)
        {
            ResetColor();
        }
    }

    public void ResetColor()
    {
        // Each reference is checked separately, so either one can be left unset.
        if (tilemap != null)
        {
            tilemap.color = colorToResetTo;
        }

        if (spriteRenderer != null)
        {
            spriteRenderer.color = colorToResetTo;
        }
    }
}
