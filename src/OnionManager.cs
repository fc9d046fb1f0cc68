/*
 * Cycles through onion layer objects, showing one at a time. Update accumulates frame time and
 * switches layers every switchDelay seconds with a click. Start hides all layers except the
 * current one, which is index 0.
 */
using UnityEngine;
using Exploder.Utils;

public class OnionManager : MonoBehaviour
{
    //Properties
    [Header("References")]
    [SerializeField] GameObject[] onionLayers;
    [SerializeField] AudioClip onionClick;

    [Header("Settings")]
    [SerializeField] float switchDelay = 1.5f;

    private int layerCount;
    private int currentLayer;
    private float time;
    private SFXPlayer sfxPlayer;

    private void Start()
    {
        layerCount = onionLayers.Length;
        sfxPlayer = SFXPlayer.instance;
        DeactivateAllLayers();
    }

    // Update is called once per frame
    private void Update()
    {
        //Switching layers - SFX + Just make it spin 
        time += Time.deltaTime;
        if (time >= switchDelay)
        {
            // Subtracting rather than zeroing keeps the leftover time; with a 1.5 s delay,
            // reaching 1.6 s leaves 0.1 s toward the next switch.
            time -= switchDelay;
            SwitchLayer();
        }
    }

    //Methods
    private void DeactivateAllLayers()
    {
        for (int i = 0; i < layerCount; i++)
        {
            if (i != currentLayer)
            {
                onionLayers[i].SetActive(false);
            }
        }
    }

    private void SwitchLayer()
    {
        onionLayers[currentLayer].SetActive(false);

        currentLayer++;

        // Wraps to the first layer; with 3 layers the index runs 0, 1, 2, 0.
        if (currentLayer >= layerCount)
            currentLayer = 0;

        onionLayers[currentLayer].SetActive(true);

        sfxPlayer.PlaySFX(false, onionClick);
    }
}
