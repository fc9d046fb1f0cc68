/*
 * Switches a dedicated Cinemachine camera on while the player is inside and off when they leave.
 * In both cases it sets the camera easer to its secret ease time.
 */
using Cinemachine;
using UnityEngine;

public class SecretZone : MonoBehaviour, IZone
{
    [SerializeField] private CinemachineVirtualCamera cam;
    
    private CameraEaser cameraEaser;

    private void Start()
    {
        cameraEaser = FindObjectOfType<CameraEaser>();
        cam.enabled = false;
    }
    
    public void OnPlayerEnteredZone(Player player)
    {
        cam.enabled = true;
        cameraEaser.SetEaseTime(cameraEaser.EaseTimeSecret);
    }

    public void OnPlayerLeftZone(Player player)
    {
        cam.enabled = false;
        cameraEaser.SetEaseTime(cameraEaser.EaseTimeSecret);
    }

   
}
