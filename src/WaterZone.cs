/*
 * Refills the player's jumps on entry, then stays dimmed until the player has been out of it for
 * 0.2 seconds. In one-at-a-time mode, each drink is reported to waterManager and leaving does not
 * reactivate the zone. In that mode only the public SetActiveStatus turns it back on.
 */
using UnityEngine;

public class WaterZone : MonoBehaviour, IZone
{
    [Header("References")] 
    [SerializeField] private AlphaChanger alphaChanger;
    [SerializeField] private AudioClip sfxWater;
    
    [Header("Secret Settings")]
    [SerializeField] private bool oneAtATime;
    [SerializeField] private WaterOneAtATime waterManager;

    private float cooldown = 0.2f;
    private bool active = true;
    
    private void Start()
    {
        if(!oneAtATime) SetActiveStatus(true);
    }

    public void OnPlayerEnteredZone(Player player)
    {

        // Cancels any pending reactivation, so re-entering within the cooldown keeps the zone
        // dimmed until the next exit.
        CancelInvoke();
        if (active)
        {
            player.ResetJumps();
            SFXPlayer.instance.PlaySFX(true, sfxWater);
            DisableZone();
            if (oneAtATime)
                waterManager.OnPlayerDrankWater();
        }
    }

    public void OnPlayerLeftZone(Player player)
    {
        if (oneAtATime) return;
        CancelInvoke();
        Invoke("ActivateZone", cooldown);
    }

    private void ActivateZone()
    {
        if (active)
            return;

        SetActiveStatus(true);
    }

    private void DisableZone()
    {
        if (!active)
            return;
        
        SetActiveStatus(false);
    }

    public void SetActiveStatus(bool active)
    {
        this.active = active;
        alphaChanger.SetTargetAlpha(active ? alphaChanger.Opaque : alphaChanger.Quarter);
    }
}
