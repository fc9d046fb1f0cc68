/*
 * Spins a target transform about the z axis at torque degrees per second. It can start at a random
 * angle and can flip direction with even odds.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    [Header("Settings")]
    [Tooltip("Rotation per second (in degrees)")]
    [SerializeField] private float torque = 120f;
    [SerializeField] private int direction = 1;
    [Tooltip("Object you want to rotate")]
    [SerializeField] private Transform rotatingObject;
    [SerializeField] private bool randomizeDir;
    [SerializeField] private bool randomStart;

    private Vector3 rotationAxis = new Vector3(0f, 0f, 1f);

    private void Start()
    {
        if (randomizeDir)
        {
            // Random.value lies in 0..1, so the flip happens about half the time.
            if (Random.value > 0.5f)
            {
                direction *= -1;
            }
        }

        if (randomStart)
        {
            // The integer overload of Random.Range excludes the upper bound, giving 0 to 359
            // degrees.
            rotatingObject.Rotate(rotationAxis, Random.Range(0, 360));
        }
    }

    private void Update()
    {
        // At 120 degrees per second and 60 fps this is 2 degrees per frame; a direction of -1
        // reverses it.
        float degrees = torque * Time.deltaTime * direction;

        rotatingObject.Rotate(rotationAxis, degrees);
    }
}
