using UnityEngine;
using Exploder.Utils;

public class WaterTargetManager : MonoBehaviour
{
    //Properties
    [Header("Settings")]
    [SerializeField] AudioClip targetDestroyed;

    /// <summary>
    /// The number of targets still standing; at zero the level is finished.
    /// </summary>
    private int targetCount;
    private WaterTarget[] waterTargets;

    private void Start()
    {
        FindObjectOfType<GameManager>().OnLevelRestart.AddListener(OnLevelRestart);

        // Only child targets found at Start are tracked.
        waterTargets = GetComponentsInChildren<WaterTarget>();
        targetCount = waterTargets.Length;
    }

    //Methods
    public void OnTargetHit()
    {
        targetCount--;
        SFXPlayer.instance.PlaySFX(true, targetDestroyed);

        // The level finishes when the count reaches zero, which happens only after every tracked
        // target has been hit once.
        if (targetCount <= 0)
        {
            AchievementManager.instance.SetAchievement(AchievementName.Sharpshooter);
            GameManager.instance.OnLevelFinished();
        }
    }

    private void OnLevelRestart()
    {
        //All targets have to return as fas as I can tell, because if they haven't been hit, the GameManager passes the comparison check way too early.
        foreach (WaterTarget target in waterTargets)
        {
            target.OnLevelRestart();
            // Restoring the count to the full total lets a restarted level need all hits again.
            targetCount = waterTargets.Length;
        }    
    }
}
