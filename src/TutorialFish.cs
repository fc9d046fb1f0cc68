/*
 * The tutorial's demo fish. A jump plays particles, fires the Jump animation trigger and switches
 * to the empty sprite, and ChangeSprite(true) restores the full sprite. TutorialAnimation calls
 * these methods in turn.
 */
using UnityEngine;
using UnityEngine.PlayerLoop;

public class TutorialFish : MonoBehaviour
{
    [Header("References")] 
    [SerializeField] private ParticleSystem partSystem;
    [SerializeField] private SpriteRenderer spriteRenderer;
    [SerializeField] private Animator animator;
    
    [Header("Settings")]
    [SerializeField] private Sprite fishFull;
    [SerializeField] private Sprite fishEmpty;

    public void Jump()
    {
        LaunchParticles();
        ChangeSprite(false);
    }

    public void LaunchParticles()
    {
        partSystem.Play();
        animator.SetTrigger("Jump");
    }

    public void ChangeSprite(bool full)
    {
        spriteRenderer.sprite = full ? fishFull : fishEmpty;
    }
}
