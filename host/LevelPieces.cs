using UnityEngine;
using static Build;

/// <summary>
/// What each level of collection 1 holds beyond the plain parts, and the secret level.
/// </summary>
internal static class LevelPieces
{
    public static void Add(int number, GameObject level)
    {
    }
}
