using UnityEngine;

/// <summary>
/// Asset describing one playable fish skin and how it is unlocked.
/// </summary>
[CreateAssetMenu(fileName = "Fish Skin Data", menuName = "Scriptable Objects/Fish Skin Data")]
public class FishSkinData : ScriptableObject
{
    public FishType type;
    public GameObject fishPrefab;
    public string nameStringID;
    public string unlockStringID;
    public Sprite normalSprite;
    public FishUnlockType unlockType;
    public int unlockRequirement;
}

/// <summary>
/// What a skin needs to be unlocked. The first skin needs nothing.
/// </summary>
public enum FishUnlockType
{
    Default,
    Pearls,
    Secrets
}
