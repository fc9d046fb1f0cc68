/*
 * Sets the particle emission rate once at start from the shape's size: x scale times z scale,
 * divided by areaToEmissionRate and rounded up. For example, a 10 by 20 shape gives 200/90, so 3
 * particles per second.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleEmissionAdjuster : MonoBehaviour
{
    [Header("Settings")]
    [Tooltip("Higher number = less particles")]
    [SerializeField] private float areaToEmissionRate = 90f;
    
    private ParticleSystem ps;
    
    private void Start()
    {
        ps = GetComponent<ParticleSystem>();
        
        float xArea = ps.shape.scale.x;
        float yArea = ps.shape.scale.z;
        float area = xArea * yArea;

        var em = ps.emission;
        em.rateOverTime = Mathf.Ceil(area / areaToEmissionRate);
    }
}
