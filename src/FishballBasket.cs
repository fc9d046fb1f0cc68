/*
 * A basket that counts player entries into its trigger and finishes the level once the count
 * reaches scoreRequirement. After each score, canScore blocks further scoring until OpenBasket
 * runs. FishballZone triggers open, close and reset from zones, and a level restart also resets
 * the score.
 */
using UnityEngine;
using Exploder.Utils;
using TMPro;

public class FishballBasket : MonoBehaviour
{
    //Properties
    [Header("Settings")]
    [SerializeField] int scoreRequirement = 3;

    [Header("Referneces")]
    [SerializeField] Animator animator;
    [SerializeField] TextMeshPro scoreDisplay;
    [SerializeField] TextMeshPro scoreDisplayMax;
    [SerializeField] ParticleSystem particles;

    [SerializeField] AudioClip basketOpen;
    [SerializeField] AudioClip basketClose;
    [SerializeField] AudioClip playerScored;
    [SerializeField] AudioClip scoreReset;

    private SFXPlayer sfxPlayer;
    private int score;
    private bool canScore = true;

    //Methods
    private void Start()
    {
        sfxPlayer = SFXPlayer.instance;
        scoreDisplayMax.text = scoreRequirement.ToString();

        GameManager.instance.OnLevelRestart.AddListener(ResetScore);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // canScore is cleared before scoring, so entering the trigger repeatedly counts only once
        // per opening.
        if (collision.CompareTag("Player") && canScore)
        {
            canScore = false;
            OnPlayerScored();
        }
    }

    public void OnPlayerScored()
    {
        sfxPlayer.PlaySFX(true, playerScored);

        score++;
        UpdateDisplay();
        particles.Play();
        
        //Win condition
        if (score >= scoreRequirement)
        {
            // With the default requirement of 3, the third score unlocks SportsEnthusiast and
            // finishes the level; SetAchievement ignores an achievement already unlocked.
            AchievementManager.instance.SetAchievement(AchievementName.SportsEnthusiast);
            GameManager.instance.OnLevelFinished();
        }
    }

    public void ResetScore()
    {
        // Returning early skips the reset sound when there is nothing to reset, such as a restart
        // before any score.
        if (score == 0)
            return;

        sfxPlayer.PlaySFX(true, scoreReset);

        score = 0;
        UpdateDisplay();
    }

    public void CloseBasket()
    {
        animator.SetBool("Open", false);
    }

    public void OpenBasket()
    {
        // This is the only place canScore is re-armed; CloseBasket and ResetScore leave it
        // unchanged.
        canScore = true;
        animator.SetBool("Open", true);
    }

    private void UpdateDisplay()
    {
        scoreDisplay.text = score.ToString();
    }

    //Animation events
    public void PlayBasketOpenSFX()
    {
        sfxPlayer.PlaySFX(true, basketOpen);
    }

    public void PlayBasketCloseSFX()
    {
        sfxPlayer.PlaySFX(true, basketClose);
    }
}
