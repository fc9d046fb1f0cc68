/*
 * Starts a zone's looping animation once, at start, by firing the animator trigger named after the
 * chosen ZoneAnimationType.
 */
using UnityEngine;

public class ZoneAnimation : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private Animator animator;
    
    [Header("Settings")]
    [SerializeField] private ZoneAnimationType animationType;

    private void Start()
    {
        StartAnimationLoop();
    }

    private void StartAnimationLoop()
    {
        // Default marks that no case matched: None, or any value without a case, fires no trigger
        // and only logs a warning.
        string animationTrigger = "Default";
        switch (animationType)
        {
            case (ZoneAnimationType.Horizontal):
                animationTrigger = "Horizontal";
                break;
            case (ZoneAnimationType.Vertical):
                animationTrigger = "Vertical";
                break;
            case (ZoneAnimationType.HorizontalMild):
                animationTrigger = "HorizontalMild";
                break;
            case (ZoneAnimationType.VerticalMild):
                animationTrigger = "VerticalMild";
                break;
        }

        if (animationTrigger == "Default")
        {
            Debug.LogWarning("No zone animation type selected for " + name + "!");
            return;
        }
        
        // Each trigger name must match an animator parameter exactly, for example HorizontalMild.
        animator.SetTrigger(animationTrigger);
    }
}

/// <summary>
/// The looping animation of a zone. None plays nothing.
/// </summary>
public enum ZoneAnimationType
{
    None,
    Horizontal,
    Vertical,
    HorizontalMild,
    VerticalMild
}
