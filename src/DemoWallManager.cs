/*
 * Re-enables every wall in demoWalls whenever the GameManager raises its level restart event,
 * undoing collapses from the last attempt.
 */
using UnityEngine;
using Exploder.Utils;

public class DemoWallManager : MonoBehaviour
{
    //Properties
    [Header("Settings")]
    [SerializeField] DemoWall[] demoWalls;

    private void Start()
    {
        GameManager.instance.OnLevelRestart.AddListener(RespawnWalls);
    }

    //Methods
    private void RespawnWalls()
    {
        foreach (DemoWall wall in demoWalls)
        {
            wall.SetActiveStatus(true);
        }
    }
}
