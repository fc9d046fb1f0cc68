/*
 * Cycles a group of sprite displays through matching icon lists on a timer, so every display shows
 * the icon at the same shared index at once. Start checks that each display holds the same
 * non-zero number of icons; if there is more than one, it draws index 0 and enables switching.
 * Update counts down switchDelay and calls SwitchIcons, which advances the index with wraparound,
 * redraws all displays and plays a sound.
 */
using UnityEngine;
using I2.Loc;

public class ControlsScroller : MonoBehaviour
{
    [Header("Button Displays & Icons For All Platforms")]
    [SerializeField] private ControlDisplay[] controlDisplays;

    [Header("Scroller Settings")]
    [SerializeField] private float switchDelay = 3f;

    [SerializeField] private AudioClip sfxSwitch;

    private SFXPlayer sfxPlayer;

    private float switchDelayLeft;

    private bool shouldSwitch; //whether the controlbuttom should even bother switching to the next icon
    private int iconCount;     //the amount of icons inside all the ControlDisplays
    private int iconIndex;     //the index of the icon we're currently displaying

    private void Start()
    {
        sfxPlayer = SFXPlayer.instance;
        switchDelayLeft = switchDelay;

        if(CheckIfAllIconsAreConfigured())
        {
            UpdateAllDisplays();
            shouldSwitch = true;
        }
    }

    private void Update()
    {
        if (switchDelayLeft > 0)
        {
            switchDelayLeft -= Time.deltaTime;
        }
        else
        {
            SwitchIcons();
            switchDelayLeft = switchDelay;
        }
    }

    private bool CheckIfAllIconsAreConfigured()
    {
        // The first display's icon count is the reference that every display must match, and a
        // count of zero fails on the first pass of the loop.
        iconCount = controlDisplays[0].icons.Length;

        for(int i = 0; i < controlDisplays.Length; i ++)
        {
            if (controlDisplays[i].icons.Length != iconCount || iconCount == 0)
            {
                Debug.LogError("Please set icons for all the platforms on each of the displays attached to this scroller!");
                return false;
            }
        }

        // A single icon leaves nothing to cycle, so returning false here disables switching
        // without logging, and Start skips the initial redraw.
        if(iconCount == 1)
        {
            return false;
        }

        return true;
    }

    private void SwitchIcons()
    {
        if (!shouldSwitch)
        {
            return;
        }

        if (!gameObject.activeSelf)
        {
            return;
        }

        iconIndex++;
        if(iconIndex >= iconCount)
        {
            iconIndex = 0;
        }

        UpdateAllDisplays();
        sfxPlayer.PlaySFX(false, sfxSwitch);
    }

    private void UpdateAllDisplays()
    {
        for (int i = 0; i < controlDisplays.Length; i++)
        {
            controlDisplays[i].spriteRenderer.sprite = controlDisplays[i].icons[iconIndex];
        }
    }
}
