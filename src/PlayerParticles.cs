using UnityEngine;

public class PlayerParticles : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private ParticleSystem particles;

    [Header("Settings")]
    [SerializeField] private Color minColorFull;
    [SerializeField] private Color maxColorFull;
    [SerializeField] private Color minColorEmpty;
    [SerializeField] private Color maxColorEmpty;
    
    private ParticleSystem.MinMaxGradient startColor;

    private void Start()
    {
        // MinMaxGradient is a struct, so this is a copy; SetFishState writes it back through the
        // main module.
        startColor = particles.main.startColor;
    }

    public void SetFishState(bool full)
    {
        startColor.colorMin = full ? minColorFull : minColorEmpty;
        startColor.colorMax = full ? maxColorFull : maxColorEmpty;
        ParticleSystem.MainModule main = particles.main;
        main.startColor = startColor;
    }
}
