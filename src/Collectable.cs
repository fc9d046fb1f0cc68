using UnityEngine;
using Exploder.Utils;

/// <summary>
/// Hiding the sprite and collider instead of destroying the object lets a level restart bring it
/// back.
/// </summary>
public class Collectable : MonoBehaviour, IZone
{
    //Properties
    [Header("References")]
    [SerializeField] CollectableManager manager;
    [SerializeField] SpriteRenderer spriteRenderer;
    [SerializeField] Collider2D coll;
    [SerializeField] ParticleSystem particles;

    //Methods
    public void OnPlayerEnteredZone(Player player)
    {
        // The collider is disabled first, so a second zone entry cannot pick it up twice.
        SetActiveStatus(false);
        particles.Play();

        //Let the manager know about this
        manager.OnCollectablePickedUp();
    }

    /// <summary>
    /// This zone is only entered, never left, so nothing is done here.
    /// </summary>
    public void OnPlayerLeftZone(Player player)
    {
        //This shouldn't be called because the Collectable zone doesn't have an exit!
    }

    public void SetActiveStatus(bool active)
    {
        spriteRenderer.enabled = active;
        coll.enabled = active;
    }
}
