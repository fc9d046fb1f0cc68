using UnityEngine;
using Exploder.Utils;
using UnityEngine.Events;
using Yarn.Unity;

/// <summary>
/// Finishes the level once every child Collectable has been picked up.
/// </summary>
public class CollectableManager : MonoBehaviour
{
    //Properties
    [Header("Settings")]
    [SerializeField] AudioClip pickUp;

    private SFXPlayer sfxPlayer;
    private Collectable[] collectables;
    private int count;

    private void Start()
    {
        sfxPlayer = SFXPlayer.instance;
        GameManager.instance.OnLevelRestart.AddListener(ResetCollectables);
        // Only children present at Start are counted. Collectables added later are neither counted
        // nor reset.
        collectables = GetComponentsInChildren<Collectable>();
        count = collectables.Length;
    }

    //Methods
    public void OnCollectablePickedUp()
    {
        sfxPlayer.PlaySFX(true, pickUp);

        count--;

        //All collectables were collected
        if (count <= 0)
        {
            // The comparison is <= so an extra pickup past zero still counts as finished. With no
            // children, nothing triggers this.
            GameManager.instance.OnLevelFinished();
        }
    }

    /// <summary>
    /// Picking up turns collectables off, so they have to be reenabled when a level is reset.
    /// </summary>
    private void ResetCollectables()
    {
        foreach(Collectable col in collectables)
        {
            col.SetActiveStatus(true);
        }

        // The count is restored together with the visuals, otherwise a restarted level would
        // finish early.
        count = collectables.Length;
    }
}
