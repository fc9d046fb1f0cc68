using UnityEngine;
using Exploder.Utils;

/// <summary>
/// Used by the Fish Ghost player type, allows to shoot water at targets.
/// </summary>
public class FishGhostWaterer : Player
{
    //Properties
    [Header("Watering")]
    [SerializeField] Transform shootingPoint;
    [SerializeField] GameObject projectilePrefab;

    //Methods
    protected override void SpawnBlowParticles()
    {
        // The projectile is parented to the player, so it moves with the player's transform.
        GameObject projectileObject = Instantiate(projectilePrefab, shootingPoint.position, Quaternion.identity, transform);
        WaterProjectile waterProjectile = projectileObject.GetComponent<WaterProjectile>();

        Vector2 direction = GetWaterDirection();
        // ShootInDirection clears the velocity before applying the impulse, so any velocity
        // inherited from the prefab does not add to the shot.
        waterProjectile.ShootInDirection(direction);
    }
}
