/*
 * Toggles a UI root on and off with the U key.
 */
using UnityEngine;

public class UIDisabler : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private GameObject uiElements;

    /// <summary>
    /// Starts as true, so the first press hides the UI.
    /// </summary>
    private bool uiEnabled = true;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.U))
        {
            uiEnabled = !uiEnabled;
            uiElements.SetActive(uiEnabled);
        }
    }
}
