/*
 * Holds a level's type, ID, jump limit and secret-portal links. On Start it tells the music
 * player, camera and jump counter that this level is now current.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
    [Header("Basic Info")]
    [SerializeField] private LevelType levelType;
    [SerializeField] private string levelID = "Default Level Name";
    public LevelType Type => levelType;
    public string LevelID => levelID;

    [Header("Requirements")]
    [SerializeField] private int jumpsRequired = 1;
    public int JumpsRequired => jumpsRequired;

    [SerializeField] private SecretPortalZone secretPortal;
    [Tooltip("If the level is a secret, which level is the portal to it located on?")]
    [SerializeField] private Level portalHolder;
    public SecretPortalZone SecretPortal => secretPortal;
    public Level PortalHolder => portalHolder;

    private void Start()
    {
        MusicPlayer.instance.OnLevelChanged(levelType);
        MainCamera.instance.OnLevelChanged(levelType);

        // JumpCount is optional here and is skipped when missing, while the MusicPlayer and
        // MainCamera instances are used without a check.
        if (JumpCount.instance != null)
            JumpCount.instance.OnLevelChanged(this);
    }
}

/// <summary>
/// The kind of a level, which sets its music and colour. Menu is for the menu scene.
/// </summary>
public enum LevelType
{
    Aquarium,
    Sewers,
    Hell,
    Secret,
    Menu
}
