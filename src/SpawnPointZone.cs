/*
 * Marks the spawn point. ActivateSelf makes it visible and enterable, and half a second later logs
 * a warning if the player never entered it. Leaving the zone disables its collider and fades it
 * out until the next ActivateSelf, which PlayerSpawner calls on each spawn.
 */
using UnityEngine;

public class SpawnPointZone : MonoBehaviour, IZone
{
    [SerializeField] private AlphaChanger alphaChanger;
    [SerializeField] private Collider2D coll;

    private bool zoneEntered;

    private void AutoDeactivate()
    {
        if (!zoneEntered)
        {
            Debug.LogWarning("Spawnpoint is deactivated automatically, because player didn't enter SpawnPoint on spawn. Move SpawnPoint to where it spawns!");
        }
    }
    
    public void OnPlayerEnteredZone(Player player)
    {
        zoneEntered = true;
    }

    public void OnPlayerLeftZone(Player player)
    {
        coll.enabled = false;
        zoneEntered = false;
        alphaChanger.SetTargetAlpha(alphaChanger.Transparent);
    }

    public void ActivateSelf()
    {
        CancelInvoke();
        Invoke("AutoDeactivate", 0.5f);
        coll.enabled = true;
        zoneEntered = false;
        alphaChanger.SetTargetAlpha(alphaChanger.Opaque);
    }
}
