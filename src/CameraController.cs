/*
 * Runs two Cinemachine virtual cameras that take turns on each player spawn, plus a timed
 * screenshake. Each spawn flips currentCamera, gives the newly active camera the player to follow
 * at the higher priority, and parks the other on the spawner, so the brain blends between them
 * using CameraEaser's respawn ease time. Screenshake sets the Perlin noise amplitude on both
 * cameras, and Update lowers it linearly to zero over the given time. Start must run before spawn
 * or shake calls, since it finds the easer and fills the shaker array.
 */
using Cinemachine;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other components reach the controller through it.
    /// </summary>
    public static CameraController instance;

    [Header("References")]
    [SerializeField] private CinemachineVirtualCamera cam0;
    [SerializeField] private CinemachineVirtualCamera cam1;
    [SerializeField] private CinemachineVirtualCamera secretCam;
    [SerializeField] private Transform playerSpawner;

    private const int SELECTED_PRIORITY = 15;
    private const int IDLE_PRIORITY = 10;
    /// <summary>
    /// Compared against a squared distance, so the real threshold is about 1.41 units.
    /// </summary>
    private const float MIN_SQR_DISTANCE_TO_BLEND = 2f;

    private int currentCamera;
    private Vector3 startPos;
    /// <summary>
    /// Slot 0 holds cam0's noise component and slot 1 holds cam1's; both are filled in Start.
    /// </summary>
    private CinemachineBasicMultiChannelPerlin[] cameraShakers = new CinemachineBasicMultiChannelPerlin[2];
    private CameraEaser cameraEaser;
    private bool screenshakeEnabled = true;

    private const float SHAKE_DEFAULT_INTENSITY = 2f;
    private const float SHAKE_DEFAULT_TIME = 0.4f;
    private float shakeTimeLeft;
    private float shakeTimeStart;
    private float shakeIntensityStart;

    public CinemachineVirtualCamera ActiveCamera
    {
        get
        {
            if (currentCamera == 0)
            {
                return cam0;
            }

            return cam1;
        }
    }

    public CinemachineVirtualCamera DisabledCamera
    {
        get
        {
            if (currentCamera == 0)
            {
                return cam1;
            }

            return cam0;
        }
    }

    private void Awake() => instance = this;

    private void Start()
    {
        screenshakeEnabled = DataManager.GetData().settings.screenshakeEnabled;
        startPos = cam0.transform.position;
        cameraEaser = FindObjectOfType<CameraEaser>();
        cameraShakers[0] = cam0.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        cameraShakers[1] = cam1.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
    }

    public void OnPlayerSpawned(Transform playerTransform)
    {
        // XOR with 1 toggles between 0 and 1, so the camera that was idle becomes the active one.
        currentCamera ^= 1;
        var activeCamera = ActiveCamera;
        var disabledCamera = DisabledCamera;

        activeCamera.Follow = playerTransform;
        activeCamera.Priority = SELECTED_PRIORITY;
        disabledCamera.Follow = playerSpawner;
        disabledCamera.Priority = IDLE_PRIORITY;

        // If the now idle camera sits within that distance of cam0's start position, the active
        // camera is placed at the start position.
        if ((disabledCamera.transform.position - startPos).sqrMagnitude < MIN_SQR_DISTANCE_TO_BLEND)
        {
            activeCamera.ForceCameraPosition(startPos, Quaternion.identity);
        }

        ResetCameraAdjustments();
    }

    private void ResetCameraAdjustments()
    {
        if (secretCam != null)
        {
            secretCam.enabled = false;
        }
        cameraEaser.SetEaseTime(cameraEaser.EaseTimeRespawn);
    }

    public void OnLevelFinished(Transform exit)
    {
        ActiveCamera.Follow = exit;
    }

    private void Update()
    {
        HandleScreenshake();
    }

    private void HandleScreenshake()
    {
        if (!screenshakeEnabled) return;

        if (shakeTimeLeft > 0f)
        {
            shakeTimeLeft -= Time.deltaTime;
            float currentIntensity;
            // At zero, exactly 0 is written once; later frames skip the block because
            // shakeTimeLeft is no longer positive.
            if (shakeTimeLeft <= 0f)
            {
                currentIntensity = 0f;
            }
            else
            {
                // The shake fades linearly. With time 0.4 and 0.1 s left, t = 1 - 0.1/0.4 = 0.75,
                // so a start intensity of 2 gives 0.5.
                currentIntensity = Mathf.Lerp(
                    shakeIntensityStart,
                    0f,
                    1f - shakeTimeLeft / shakeTimeStart);
            }

            foreach (var shaker in cameraShakers)
            {
                shaker.m_AmplitudeGain = currentIntensity;
            }
        }
    }

    public void Screenshake(float intensity = SHAKE_DEFAULT_INTENSITY, float time = SHAKE_DEFAULT_TIME)
    {
        // When shaking is disabled in settings, the amplitude is never raised.
        if (!screenshakeEnabled) return;

        shakeTimeLeft = time;
        shakeTimeStart = time;
        shakeIntensityStart = intensity;
        foreach (var shaker in cameraShakers)
        {
            shaker.m_AmplitudeGain = intensity;
        }
    }
}
