/*
 * Drives a menu fish automatically with two independent timers. Movement alternates between
 * driving in a random direction for a random duration and idling for a random cooldown, and the
 * direction is fed to the Wheel every frame. Jumping calls the Player's jump whenever its own
 * random cooldown runs out. Both components are fetched from the same GameObject.
 */
using UnityEngine;

public class FishMenuDriver : MonoBehaviour
{
    [Header("Moving")]
    [SerializeField] private float moveCooldownMin = 2f;
    [SerializeField] private float moveCooldownMax = 5f;

    [SerializeField] private float moveDurationMin = 2f;
    [SerializeField] private float moveDurationMax = 5f;

    private float moveDirection = 1f;

    [Header("Jumping")]
    [SerializeField] private float jumpCooldownMin = 2f;
    [SerializeField] private float jumpCooldownMax = 5f;

    private Player player;
    private Wheel wheel;

    private float moveCooldown;
    private float moveDuration;

    private float jumpCooldown;

    private void Start()
    {
        // moveDuration starts at zero, so Update begins in the idle branch, and this fixed
        // one-second wait starts the first drive soon after the scene opens.
        moveCooldown = 1f;
        jumpCooldown = Random.Range(jumpCooldownMin, jumpCooldownMax);

        player = GetComponent<Player>();
        wheel = GetComponent<Wheel>();
    }

    private void Update()
    {
        //if we're still driving
        if (moveDuration > 0)
        {
            wheel.DriverMove(moveDirection);
            moveDuration -= Time.deltaTime;
        }
        //if we're done driving for now
        else
        {
            // Zero is sent on every idle frame, so the wheel gets no drive input between bursts.
            wheel.DriverMove(0);

            //count down the cooldown until start moving again
            if (moveCooldown > 0)
            {
                moveCooldown -= Time.deltaTime;
            }
            //and when we can drive again
            else
            {
                //start driving
                moveDirection = Random.value > 0.5f ? 1 : -1;

                //for a random amount of time
                moveDuration = Random.Range(moveDurationMin, moveDurationMax);

                //and reset cooldown
                moveCooldown = Random.Range(moveCooldownMin, moveCooldownMax);
            }
        }

        if(jumpCooldown > 0)
        {
            jumpCooldown -= Time.deltaTime;
        }
        else
        {
            player.DriverJump();
            jumpCooldown = Random.Range(jumpCooldownMin, jumpCooldownMax);
        }
    }
}
