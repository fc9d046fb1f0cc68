/*
 * A target that, on its first hit, notifies the scene's WaterTargetManager, plays particles and
 * hides itself. OnLevelRestart restores a target that was hit.
 */
using UnityEngine;
using Exploder.Utils;

public class WaterTarget : MonoBehaviour
{
    //Properties
    [Header("References")]
    [SerializeField] ParticleSystem particles;
    [SerializeField] SpriteRenderer spriteRenderer;
    [SerializeField] Collider2D coll;

    private bool hit;

    //Methods
    public void OnTargetHit()
    {
        if (hit)//No double hitting
            return;

        hit = true;

        // The manager is found by a scene search on each hit rather than held as a reference.
        FindObjectOfType<WaterTargetManager>().OnTargetHit();
        particles.Play();
        spriteRenderer.enabled = false;
        coll.enabled = false;
    }

    public void OnLevelRestart()
    {
        if (!hit)//No double respawning
            return;

        hit = false;
        spriteRenderer.enabled = true;
        coll.enabled = true;
    }
}
