/*
 * A breakable tilemap wall that collapses when something strikes it hard enough. On collapse it
 * plays a sound and particles, grants the Demolisher achievement and turns off its collider and
 * renderer. DemoWallManager turns it back on when the level restarts.
 */
using UnityEngine;
using Exploder.Utils;
using DG.Tweening;
using UnityEngine.Tilemaps;

public class DemoWall : MonoBehaviour
{
    //Properties
    [Header("References")]
    [SerializeField] Collider2D coll;
    [SerializeField] TilemapRenderer tilemapRenderer;
    [SerializeField] ParticleSystem particles;

    [Header("Settings")]
    [SerializeField] AudioClip destructionSFX;
    [SerializeField] float minDestructionVelocity = 16f;

    //Methods
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The squared relative speed is compared, so the default 16 means a speed above 4; a hit
        // at (3, 3) gives 18 and collapses the wall.
        if (collision.relativeVelocity.sqrMagnitude > minDestructionVelocity)
        {
            //Collapse
            SFXPlayer.instance.PlaySFX(true, destructionSFX);
            particles.Play();
            AchievementManager.instance.SetAchievement(AchievementName.Demolisher);

            SetActiveStatus(false);
        }
    }

    public void SetActiveStatus(bool active)
    {
        coll.enabled = active;
        tilemapRenderer.enabled = active;
    }
}
