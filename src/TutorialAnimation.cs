/*
 * Passes calls on to a TutorialFish: Jump starts the fish's jump, and OnFloorHit restores its full
 * sprite.
 */
using UnityEngine;
using UnityEngine.PlayerLoop;

public class TutorialAnimation : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private TutorialFish fish;

    public void Jump()
    {
        fish.Jump();
    }

    public void OnFloorHit()
    {
        fish.ChangeSprite(true);
    }
}
