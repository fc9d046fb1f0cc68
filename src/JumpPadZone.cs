/*
 * Applies the pad's push. On entry it adds force along the line from this object to the forward
 * transform, scaled by forceMultiplier. It then blocks further pushes until JumpPad calls
 * AllowJumps after its launch finishes.
 */
using UnityEngine;

public class JumpPadZone : MonoBehaviour, IZone
{
    [SerializeField] private float forceMultiplier = 30f;
    
    [SerializeField] private Transform forward;
    [SerializeField] private bool padIsRotating;
    private Vector2 direction = Vector2.zero;
    private bool jumpsAllowed = true;
    
    private void Start()
    {
        if (!padIsRotating) CalculateDirection();
    }

    public void OnPlayerEnteredZone(Player player)
    {
        if (!jumpsAllowed) return;
        if (padIsRotating) CalculateDirection();
        
        player.AddForce(forceMultiplier * direction);
        jumpsAllowed = false;
    }

    public void OnPlayerLeftZone(Player player)
    {
       
    }

    public void AllowJumps()
    {
        jumpsAllowed = true;
    }

    private void CalculateDirection()
    {
        // The vector is not normalised, so the push also grows with the distance to forward.
        direction = forward.position - transform.position;
    }
}
