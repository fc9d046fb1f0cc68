/*
 * A one-shot trigger that flips the player's gravity, then dims itself until the player has stayed
 * outside it for the cooldown. Entering while active switches gravity, plays a sound and disables
 * the zone. Leaving schedules ActivateZone after cooldown seconds, and re-entering cancels that
 * pending call first, so the zone stays dimmed.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GravityZone : MonoBehaviour, IZone
{
    
    [SerializeField] private float cooldown = 0.25f;
    private bool active = true;
    [SerializeField] private AlphaChanger alphaChanger;

    [SerializeField] private AudioClip sfxGravity;

    private void Start()
    {
        active = true;
        alphaChanger.SetTargetAlpha(alphaChanger.Opaque);
    }

    public void OnPlayerEnteredZone(Player player)
    {
        CancelInvoke();
        if (active)
        {
            player.OnGravitySwitched();
            SFXPlayer.instance.PlaySFX(true, sfxGravity);
            DisableZone();
        }
    }

    public void OnPlayerLeftZone(Player player)
    {
        
        CancelInvoke();
        // With the default 0.25, the zone lights up again a quarter second after the player
        // leaves, unless they re-enter first.
        Invoke("ActivateZone", cooldown);
    }

    private void ActivateZone()
    {
        if (active)
            return;

        active = true;
        alphaChanger.SetTargetAlpha(alphaChanger.Opaque);
    }

    private void DisableZone()
    {
        if (!active)
            return;

        active = false;
        alphaChanger.SetTargetAlpha(alphaChanger.Quarter);
    }
}
