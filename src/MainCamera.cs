/*
 * Sets the camera's background colour to the one chosen for a level type; Level calls
 * OnLevelChanged on start. The instance is stored in Awake so it exists before a Level's Start
 * uses it.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
    public static MainCamera instance;
    [Header("References")]
    [SerializeField] private Camera cam;

    [Header("Settings")]
    [SerializeField] private Color aquariumColor;
    [SerializeField] private Color sewersColor;
    [SerializeField] private Color hellColor;
    [SerializeField] private Color secretColor;
    [SerializeField] private Color menuColor;

    private void Awake()
    {
        instance = this;
    }
    
    public void OnLevelChanged(LevelType levelType)
    {
        // Starts as the aquarium colour, so any value outside the listed cases falls back to it.
        Color newColor = aquariumColor;
        switch (levelType)
        {
            case (LevelType.Aquarium):
                newColor = aquariumColor;
                break;
            case (LevelType.Sewers):
                newColor = sewersColor;
                break;
            case (LevelType.Hell):
                newColor = hellColor;
                break;
            case (LevelType.Secret):
                newColor = secretColor;
                break;
            case (LevelType.Menu):
                newColor = menuColor;
                break;
        }

        cam.backgroundColor = newColor;
    }
}
