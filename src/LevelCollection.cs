/*
 * Asset listing level prefabs in order. GetLevel returns the one at an index; for an index outside
 * 0 to LevelCount - 1 it logs an error and returns the first.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Level Collection", menuName = "Scriptable Objects/Level Collection")]
public class LevelCollection : ScriptableObject
{
    public List<GameObject> levels;

    public int LevelCount => levels.Count;

    public GameObject GetLevel(int index)
    {
        if (index > LevelCount - 1 || index < 0)
        {
            Debug.LogError("Trying to load a non-existing level! Loading level #0 in current collection instead.");

            // This fallback needs the list to hold at least one level.
            return levels[0];
        }

        return levels[index];
    }
}
