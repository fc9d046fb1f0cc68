/*
 * On Start, hands its own transform to the CameraController as the newly spawned player to follow.
 */
using UnityEngine;

public class CameraTarget : MonoBehaviour
{
    private void Start()
    {
        FindObjectOfType<CameraController>().OnPlayerSpawned(transform);
        Debug.Log("Camera follow target set to " + gameObject.name);
    }
}
