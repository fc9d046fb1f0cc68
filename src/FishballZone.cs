/*
 * A trigger zone that, on player entry, applies whichever flagged actions are set to its basket,
 * in this order: reset, close, open. Leaving the zone does nothing.
 */
using UnityEngine;
using Exploder.Utils;

public class FishballZone : MonoBehaviour, IZone
{
    [Header("References")]
    [SerializeField] FishballBasket basket;

    [Header("Settings")]
    [SerializeField] bool resetScore;
    [SerializeField] bool closeBasket;
    [SerializeField] bool openBasket;

    public void OnPlayerEnteredZone(Player player)
    {
        if (resetScore)
            basket.ResetScore();

        if (closeBasket)
            basket.CloseBasket();

        if (openBasket)
            basket.OpenBasket();
    }

    public void OnPlayerLeftZone(Player player)
    {
        
    }
}
