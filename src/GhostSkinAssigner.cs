/*
 * Picks the pair of ghost sprites that matches the player's current fish skin and hands them to
 * the Player on the same GameObject when the scene starts. The skin type comes from
 * FishSkins.instance and is mapped to a can-jump sprite and a cant-jump sprite. For Questi, the
 * regular trail object is also swapped for the special one. The Player then shows whichever sprite
 * fits its current jump state.
 */
using UnityEngine;

public class GhostSkinAssigner : MonoBehaviour
{
    [Header("Trails")]
    [SerializeField] private GameObject trailNormal;
    [SerializeField] private GameObject trailQuesti;

    [Header("Ghost Skins")]
    [SerializeField] private Sprite flyFull;
    [SerializeField] private Sprite flyEmpty;
    [SerializeField] private Sprite puffinFull;
    [SerializeField] private Sprite puffinEmpty;
    [SerializeField] private Sprite willyFull;
    [SerializeField] private Sprite willyEmpty;
    [SerializeField] private Sprite dr0nFull;
    [SerializeField] private Sprite dr0nEmpty;
    [SerializeField] private Sprite scaleFull;
    [SerializeField] private Sprite scaleEmpty;
    [SerializeField] private Sprite tenniFull;
    [SerializeField] private Sprite tenniEmpty;
    [SerializeField] private Sprite questiFull;
    [SerializeField] private Sprite questiEmpty;

    private void Start()
    {
        // GetComponent looks only on this GameObject, so the Player has to be attached beside this
        // component for the final call.
        Player player = GetComponent<Player>();

        //Default sprite pair
        Sprite canJump = flyFull;
        Sprite cantJump = flyEmpty;

        FishType fishType = FishSkins.instance.CurrentSkin.type;

        //Assign the ghost sprites of the current skin
        switch (fishType)
        {
            case FishType.Fly:
            // Ghost has no sprites of its own and shares the Fly pair.
            case FishType.Ghost:
                canJump = flyFull;
                cantJump = flyEmpty;
                break;

            case FishType.Puffin:
                canJump = puffinFull;
                cantJump = puffinEmpty;
                break;

            case FishType.Willy:
                canJump = willyFull;
                cantJump = willyEmpty;
                break;

            case FishType.Dr0n:
                canJump = dr0nFull;
                cantJump = dr0nEmpty;
                break;

            case FishType.Scale:
                canJump = scaleFull;
                cantJump = scaleEmpty;
                break;

            case FishType.Tenni:
                canJump = tenniFull;
                cantJump = tenniEmpty;
                break;

            case FishType.Questi:
                canJump = questiFull;
                cantJump = questiEmpty;
                break;

            default:
                // This only logs; the Fly default pair chosen above is still assigned.
                Debug.LogError(string.Format("Assign separate ghost skins for FishType {0}!", fishType));
                break;
        }

        //Enable the special trail
        if (fishType == FishType.Questi)
        {
            trailNormal.SetActive(false);
            trailQuesti.SetActive(true);
        }

        player.AssignSecretGhostSkins(canJump, cantJump);
    }
}
