/*
 * Sizes a jump pad in the editor. Whenever a value changes in the inspector, the height is rounded
 * to whole units and applied to the pad collider, sprite, detector, holes and poles, each with a
 * fixed width.
 */
using UnityEngine;
using UnityEngine.Assertions.Must;
using UnityEngine.Android;
using UnityEngine.Assertions;
using UnityEngine.WSA;

public class JumpPadResizer : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private BoxCollider2D padZone;
    [SerializeField] private SpriteRenderer padSprite;
    [SerializeField] private BoxCollider2D detector;
    [SerializeField] private SpriteRenderer holes;
    [SerializeField] private SpriteRenderer poles;

    [Tooltip("Ignore the warnings caused by this changing this value")]
    [Header("Settings")]
    [SerializeField] private float height = -1;
    
    private const float PAD_ZONE_WIDTH = 0.6f;
    private const float PAD_SPRITE_WIDTH = 1f;
    private const float DETECTOR_WIDTH = 0.6f;
    private const float DETECTOR_HEIGHT_SURPLUS = 0.4f;
    private const float HOLES_WIDTH = 1f;

    private void OnValidate()
    {
        // Heights below 1, including the default -1, stop here, so nothing is resized until a real
        // height is chosen.
        if (height < 1)
        {
            Debug.LogError("Choose a Jump Pad height width in SpikeResizer!");
            return;
        }
        
        // For example, 2.6 becomes 3, and every part below uses that rounded value.
        height = Mathf.RoundToInt(height);

        if (padZone == null || padSprite == null || detector == null || holes == null || poles == null)
        {
            Debug.LogError("Attach all references to JumpPadResizer of " + name + "!");
            return;
        }
        
        Debug.Log("Ignore these Warnings");

        padZone.size = new Vector2(PAD_ZONE_WIDTH, height);
        padSprite.size = new Vector2(PAD_SPRITE_WIDTH, height);
        // The detector is kept shorter than the pad; height 3 gives a 0.6 by 2.6 box. The poles
        // keep their own width.
        detector.size = new Vector2(DETECTOR_WIDTH, height - DETECTOR_HEIGHT_SURPLUS);
        holes.size = new Vector2(HOLES_WIDTH, height);
        poles.size = new Vector2(poles.size.x, height);
    }
}
