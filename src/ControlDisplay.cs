using UnityEngine;

/// <summary>
/// A renderer and the icons ControlsScroller cycles it through, one per platform.
/// </summary>
[System.Serializable]
public class ControlDisplay
{
    public SpriteRenderer spriteRenderer;
    public Sprite[] icons;
}
