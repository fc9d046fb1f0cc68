/*
 * Shows or hides a pearl with animator triggers and tracks whether it is hidden. Hide and Show act
 * only when the state actually changes, so JumpCount's repeated calls do not retrigger animations.
 * Only Hide plays the flush sound; HideFast fires whatever the current state is and plays no
 * sound.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class PearlHolder : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private Animator animator;
    
    [Header("Settings")]
    [SerializeField] private AudioClip pearlFlushSFX;

    private bool hidden;
    public bool Hidden => hidden;

    private const string hidePearl = "HidePearl";
    private const string showPearl = "ShowPearl";
    private const string hideFast = "HideFast";

    public void Hide()
    {
        if (!hidden && animator != null)
        {
            SFXPlayer.instance.PlaySFX(true, pearlFlushSFX);
            hidden = true;
            animator.SetTrigger(hidePearl);
        }
    }

    public void Show()
    {
        if (hidden && animator != null)
        {
            hidden = false;
            animator.SetTrigger(showPearl);
        }
    }

    public void HideFast()
    {
        if (animator != null)
        {
            animator.SetTrigger(hideFast);
            hidden = true;
        }
            
    }
}
