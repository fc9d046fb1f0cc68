/*
 * Pins an object's rotation to fixed Euler angles. It converts them once in Start and reapplies
 * them each frame, overwriting any rotation set earlier in that frame.
 */
using UnityEngine;

public class ForceRotation : MonoBehaviour
{
    [Header("Settings")]
    [SerializeField] private Vector3 rotationEulers;

    private Quaternion rotation;

    private void Start()
    {
        rotation = Quaternion.Euler(rotationEulers);
    }

    private void Update()
    {
        transform.rotation = rotation;
    }
}
