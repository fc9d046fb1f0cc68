/*
 * A water shot fired by FishGhostWaterer. ShootInDirection clears any motion and applies one
 * impulse. A collision with a water target or a wall plays a sound, spawns particles and destroys
 * the projectile; other collisions leave it flying.
 */
using UnityEngine;
using UnityEngine.Events;
using Exploder.Utils;

/// <summary>
/// Controls the behaviour of a water projectile.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class WaterProjectile : MonoBehaviour
{
    //Properties
    [Header("Settings")]
    [SerializeField] float launchForce = 20;
    [SerializeField] Rigidbody2D rb;
    [SerializeField] AudioClip deathClip;
    [SerializeField] GameObject deathParticles;

    //Methods
    public void ShootInDirection(Vector2 direction)
    {
        // Zeroing both velocities first makes the launch depend only on direction times
        // launchForce, whatever motion the body had before.
        rb.angularVelocity = 0;
        rb.velocity = Vector2.zero;
        rb.AddForce(direction * launchForce, ForceMode2D.Impulse);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        //Hit a target
        if (collision.collider.CompareTag("Water Target"))
        {
            collision.collider.GetComponent<WaterTarget>().OnTargetHit();
            Explode();
        }

        //Hit a wall
        if (collision.collider.CompareTag("Wall"))//Explosion when hitting a wall
        {
            Explode();
        }
    }

    private void Explode()
    {
        SFXPlayer.instance.PlaySFX(true, deathClip);
        // The particles are parented to the projectile's parent, so they are not destroyed along
        // with the projectile below.
        Instantiate(deathParticles, transform.position, Quaternion.identity, transform.parent);
        Destroy(gameObject);
    }
}
