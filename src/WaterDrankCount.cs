using UnityEngine;
using Exploder.Utils;
using TMPro;

/// <summary>
/// The level ends only when the player touches this object after drinking at least waterRequired
/// times. Touching it too early resets the count.
/// </summary>
public class WaterDrankCount : MonoBehaviour
{
    //Properties
    [Header("References")]
    [SerializeField] TextMeshPro display;

    [Header("Settings")]
    [SerializeField] int waterRequired = 10;

    private int waterDrank;
    private bool levelFinished;

    private void Start()
    {
        UpdateDisplay();
    }

    //Methods
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //Water trap activated - try to check for win conditions now.
        if (collision.collider.CompareTag("Player"))
        {
            // The levelFinished flag makes repeated touches after success finish the level only
            // once.
            if (waterDrank >= waterRequired)//Level finished, load next level!
            {
                if (!levelFinished)
                {
                    levelFinished = true;
                    GameManager.instance.OnLevelFinished();
                }
            }
            else
            {//Level unsuccessful because you haven't drank enough water, reset everything
                // Failing resets the count to zero, so the player has to drink the full amount
                // again.
                waterDrank = 0;
                UpdateDisplay();
            }
        }
    }

    private void UpdateDisplay()
    {
        display.text = $"{waterDrank}/{waterRequired}";
    }

    public void OnPlayerDrankWater()
    {
        waterDrank++;
        UpdateDisplay();
    }
}
