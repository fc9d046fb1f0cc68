/*
 * Counts the player's jumps in the current level against the level's limit and shows how many
 * remain on every linked text. It shows the pearl holders while the limit holds and hides them
 * once it is exceeded. Level calls OnLevelChanged to load the limit and find the pearl holders
 * again; the player's jump and spawn events then increase or reset the count.
 */
using TMPro;
using UnityEngine;

public class JumpCount : MonoBehaviour
{
    public static JumpCount instance;
    private int jumpsRequired = 1;
    public int JumpsRequired => jumpsRequired;
    /// <summary>
    /// Stays true while jumps do not exceed jumpsRequired; for example, 3 required and 3 made gives
    /// 0, which still counts as fulfilled.
    /// </summary>
    public bool RequirementFulfilled => (jumpsRequired - jumps) >= 0; // like, the requirement is fulfilled

    [Header("References")]
    [SerializeField] private TextMeshPro[] displays;
    private PearlHolder[] pearlHolders;
    
    private int jumps;
    private AchievementManager achievementManager;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        pearlHolders = FindObjectsOfType<PearlHolder>();
        achievementManager = AchievementManager.instance;
    }

    public void OnPlayerJumped()
    {
        achievementManager.OnPlayerJumped();
        jumps++;
        
        UpdateDisplay();
    }

    public void OnPlayerSpawned()
    {
        jumps = 0;
        
        UpdateDisplay();
    }

    public void OnLevelChanged(Level newLevel)
    {
        jumps = 0;
        jumpsRequired = newLevel.JumpsRequired;
        pearlHolders = FindObjectsOfType<PearlHolder>();
        
        UpdateDisplay();
    }

    private void UpdateDisplay()
    {
        int jumpsLeftUntilSucess = jumpsRequired - jumps;
        // Keeps the shown value to one digit with a sign: 12 jumps left shows 9, and 11 jumps over
        // the limit shows -9.
        jumpsLeftUntilSucess = Mathf.Clamp(jumpsLeftUntilSucess, -9, 9);

        string displayResult;
        if (jumpsLeftUntilSucess <= 9)
        {
            displayResult = jumpsLeftUntilSucess.ToString();
        }
        else
        {
            displayResult = "-";
        }

        foreach (TextMeshPro display in displays)
        {
            display.text = displayResult;
        }

        if (jumpsLeftUntilSucess >= 0)
        {
            foreach (PearlHolder pearlHolder in pearlHolders)
            {
                pearlHolder.Show();
            }
        }
        else
        {
            foreach (PearlHolder pearlHolder in pearlHolders)
            {
                pearlHolder.Hide();
            }
        }
    }
}
