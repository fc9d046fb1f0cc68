using UnityEngine;

// needed to check if player in zone on animation start
// i.e. after launched and reset, to relaunch if player still in zone 
public class JumpPadDetectorZone : MonoBehaviour, IZone
{
    /// <summary>
    /// Entry records presence before launching, so the pad can relaunch at the end of the
    /// animation.
    /// </summary>
    [SerializeField] private JumpPad jumpPad;
    
    public void OnPlayerEnteredZone(Player player)
    {
        jumpPad.PlayerInZone = true;
        jumpPad.Launch();
    }

    public void OnPlayerLeftZone(Player player)
    {
        jumpPad.PlayerInZone = false;
    }

    
}
