/*
 * Start disables every water zone and enables the first. Each drink is forwarded to
 * WaterDrankCount and activates the next zone in array order, wrapping to the first.
 */
using UnityEngine;
using Exploder.Utils;
using DG.Tweening;

public class WaterOneAtATime : MonoBehaviour
{
    //Properties
    [Header("References")]
    [SerializeField] WaterDrankCount waterDrankCount;
    [SerializeField] WaterZone[] waterZones;

    private int zoneCount;
    private int zoneCurrent;

    private void Start()
    {
        zoneCount = waterZones.Length;
        // Disabling all zones first is needed because ActivateCurrentZone only turns one zone on
        // and never turns others off.
        DisableAllZones();
        ActivateCurrentZone();
    }

    //Methods
    public void OnPlayerDrankWater()
    {
        waterDrankCount.OnPlayerDrankWater();

        //Go to the next water zone
        zoneCurrent++;

        //Circular loop
        if (zoneCurrent >= zoneCount)
            zoneCurrent = 0;

        // With 4 zones, successive drinks activate index 1, 2, 3, then 0.
        ActivateCurrentZone();
    }

    private void DisableAllZones()
    {
        foreach(WaterZone zone in waterZones)
        {
            zone.SetActiveStatus(false);
        }
    }

    private void ActivateCurrentZone()
    {
        waterZones[zoneCurrent].SetActiveStatus(true);
    }
}
