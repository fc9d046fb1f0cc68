using UnityEngine;

/// <summary>
/// Flashes the screen, unless flashes are turned off in the settings.
/// </summary>
public class Flash : MonoBehaviour
{
    public static Flash instance;

    [Header("References")]
    [SerializeField] private Animator animator;

    void Awake()
    {
        if (instance == null)
        {//There's no instance, so this will do
            instance = this;
        }
        else if (instance != this)
        {//Instance exists and it's not this monobehaviour, so it's a repeating one
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    public void FlashScreen()
    {
        // The setting is read on each call, so turning flashes off in the settings takes effect
        // from the very next flash.
        if (DataManager.GetData().settings.flashesEnabled)
        {
            animator.SetTrigger("Flash");
        }
    }
}
