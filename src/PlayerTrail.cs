/*
 * Swaps the trail's colour gradient between a full and an empty look, starting full, as Player
 * reports whether the fish can jump.
 */
using UnityEngine;

public class PlayerTrail : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private TrailRenderer trailRenderer;

    [Header("Settings")]
    [SerializeField] private Gradient gradientFull;
    [SerializeField] private Gradient gradientEmpty;
    
    private void Start()
    {
        trailRenderer.colorGradient = gradientFull;
    }

    public void SetFishState(bool full)
    {
        trailRenderer.colorGradient = full ? gradientFull : gradientEmpty;
    }
}
