/*
 * A portal with a hidden sprite that reports its secret to GameManager the first time the player
 * touches it. It then plays the touch sound and particles, stops its loop sound and notifies the
 * player. The touched flag makes every later entry do nothing for the rest of this object's
 * lifetime.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class SecretPortalZone : MonoBehaviour, IZone
{
    [Header("References")] 
    [SerializeField] private SpriteRenderer spriteRenderer;
    [SerializeField] private ParticleSystem touchedParticles;
    [SerializeField] private AudioSource loopSound;
    
    [Header("Settings")]
    [SerializeField] private GameObject secret;
    [SerializeField] private AudioClip touchedSFX;

    private bool touched;

    private void Awake()
    {
        spriteRenderer.enabled = false;
    }
    
    public void OnPlayerEnteredZone(Player player)
    {
        if (!touched)
        {
            // A missing secret is only logged; OnSecretFound is still called with null.
            if (secret == null)
            {
                Debug.LogError("Define a secret for portal " + name + "!");
            }

            touched = true;
            Debug.Log("Player touched a Secret Portal!");
            GameManager.instance.OnSecretFound(secret);
            SFXPlayer.instance.PlaySFX(true, touchedSFX);
            touchedParticles.Play();
            loopSound.Stop();
            player.OnSecretPortalTouched();
        }
    }

    public void OnPlayerLeftZone(Player player)
    {
        
    }

    
}
