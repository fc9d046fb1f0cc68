/*
 * Turns horizontal input into torque on the wheel's body and slows time while the attached Player
 * is off the ground. A driver can bypass both input and slow motion by setting ControlledByDriver
 * and feeding DriverMove. Physics steps keep applying whatever movement was last set.
 */
using UnityEngine;

public class Wheel : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private Rigidbody2D rb;
    [SerializeField] private Player player;

    [Header("Settings")]
    [SerializeField] private float angularSpeed = 650;
    [SerializeField] private float angularVelocityStop = 8;
    [SerializeField] private bool controlledByDriver = false;
    private float slowScale = 0.85f;
    private bool achievementSet;
    private float movement;

    public bool ControlledByDriver
    {
        get
        {
            return controlledByDriver;
        }
        set
        {
            controlledByDriver = value;
        }
    }

    private void Update()
    {
        if (controlledByDriver)
        {
            return;
        }

        movement = Input.GetAxis("Horizontal");
        HandleSlowMotion();
    }

    private void FixedUpdate()
    {
        // Right input gives negative, clockwise torque: movement 1 at a 0.02 fixed step adds -13.
        rb.AddTorque(movement * angularSpeed * -1 * Time.deltaTime);
        ClampAngularVelocity();

        // Comet is set once per wheel, the first time upward speed reaches 60.
        if (rb.velocity.y >= 60 && !achievementSet)
        {
            achievementSet = true;
            AchievementManager.instance.SetAchievement(AchievementName.Comet);
        }
    }

    private void HandleSlowMotion()
    {
        // Time runs at 0.85 while off the ground; the checks avoid rewriting timeScale every
        // frame.
        if (!player.OnGround)
        {
            if (Time.timeScale != slowScale)
            {
                Time.timeScale = slowScale;
            }
        }
        else
        {
            if (Time.timeScale != 1.0f)
            {
                Time.timeScale = 1.0f;
            }
        }
    }

    private void ClampAngularVelocity()
    {
        // With no input, spin slower than 8 degrees per second is stopped dead instead of
        // drifting.
        if (
            rb.angularVelocity != 0 &&
            Mathf.Approximately(movement, 0) &&
            Mathf.Abs(rb.angularVelocity) < angularVelocityStop
        )
        {
            rb.angularVelocity = 0;
        }
    }

    public void DriverMove(float horizontalMovement)
    {
        movement = horizontalMovement;
    }
}
