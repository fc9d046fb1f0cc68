/*
 * Drives a jump pad's launch animation. Launch fires the trigger only after the previous launch
 * has finished. OnLaunchFinished re-arms the pad, lets its zone push again, and relaunches at once
 * if the player is still in the detector.
 */
using UnityEngine;

public class JumpPad : MonoBehaviour
{
    [SerializeField] private Animator animator;
    [SerializeField] private JumpPadZone jumpPadZone;
    private readonly string launchTrigger = "Launch";

    public bool PlayerInZone { get; set; } // called by JumpPadDetectorZone
    private bool readyToLaunch = true;

    [SerializeField] private AudioClip sfxJumpPad;

    public void Launch()
    {
        if (readyToLaunch)
        {
            readyToLaunch = false;
            animator.SetTrigger(launchTrigger);
        }
    }

    public void OnLaunchFinished()
    {
        readyToLaunch = true;
        jumpPadZone.AllowJumps();
        if (PlayerInZone)
        {
            Launch();
        }
    }

    public void PlaySFX()
    {
        SFXPlayer.instance.PlaySFX(true, sfxJumpPad);
    }
}
