/*
 * Moves a background layer by a fraction of the main camera's movement each frame, scaled per axis
 * by parallaxSpeed. Tracking starts 0.1 s after enabling, when OnWakeUp caches the main camera and
 * its position.
 */
using UnityEngine;

public class ParallaxLayer : MonoBehaviour
{
    [SerializeField] private Vector2 parallaxSpeed;

    private readonly float sleepTime = 0.1f;
    private Vector3 previousCameraPosition;
    private GameObject mainCamera;
    private bool active;

    /// <summary>
    /// Invoke looks the method up by name, so renaming OnWakeUp stops tracking from ever starting.
    /// </summary>
    private void OnEnable() => Invoke("OnWakeUp", sleepTime);

    private void Update()
    {
        if (active)
        {
            MoveLayer();
        }
    }

    private void MoveLayer()
    {
        Vector3 currentCameraPos = mainCamera.transform.position;
        if (currentCameraPos == previousCameraPosition)
        {
            return;
        }
        Vector3 cameraDiff = currentCameraPos - previousCameraPosition;

        // With parallaxSpeed (0.5, 0) and a camera step of (2, 1, 0), the layer moves (1, 0, 0); z
        // is always multiplied by 0.
        transform.position += Vector3.Scale(cameraDiff, new Vector3(parallaxSpeed.x, parallaxSpeed.y));
        previousCameraPosition = mainCamera.transform.position;
    }

    private void OnWakeUp()
    {
        mainCamera = Camera.main.gameObject;
        previousCameraPosition = mainCamera.transform.position;
        active = true;
    }
}
