/*
 * A deadly zone: entering it kills the player through GameManager, unless it is a spike and the
 * player is invincible. Before the death it grants achievements for pits, for isThirdOption, and
 * for dying before any jump.
 */
using UnityEngine;

public class Hazard : MonoBehaviour, IZone
{
    [Header("Settings")]
    [SerializeField] private bool isSpike;
    [SerializeField] private bool isPit;
    [SerializeField] private bool isThirdOption;

    public bool IsSpike => isSpike;
    public bool IsPit => isPit;
    
    public void OnPlayerEnteredZone(Player player)
    {
        if (isSpike && player.Invincible)
            return;

        if (isPit)
            AchievementManager.instance.SetAchievement(AchievementName.PitLover);
        
        if (isThirdOption)
            AchievementManager.instance.SetAchievement(AchievementName.Lawbreaker);

        if (!player.JumpedOnceOrMore)
            AchievementManager.instance.SetAchievement(AchievementName.SushiRoll);

        GameManager.instance.OnPlayerDied();
    }

    public void OnPlayerLeftZone(Player player)
    {
    }

   
}
