using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows the banner that announces an unlocked skin.
/// </summary>
public class UnlockCanvas : MonoBehaviour
{
    public static UnlockCanvas instance;

    [Header("References")]
    [SerializeField] private Animator animator;
    [SerializeField] private TextMeshPro headingDisplay;
    [SerializeField] private TextMeshPro skinNameDisplay;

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

    /// <summary>
    /// With transitionToSecret, the banner waits until the transition to the secret has uncovered
    /// the screen.
    /// </summary>
    public void ShowMessage(string heading, string skinName, bool transitionToSecret)
    {
        if (transitionToSecret)
        {
            // The coroutine runs on this object, so it stops and the banner is never shown if this
            // object is deactivated while waiting.
            StartCoroutine(ShowAfterTransition(heading, skinName));
        }
        else
        {
            Show(heading, skinName);
        }
    }

    private IEnumerator ShowAfterTransition(string heading, string skinName)
    {
        // Checked once a frame; as long as the transition stays busy the banner is held back, and
        // nothing times this wait out.
        while (Transition.instance.Busy)
        {
            yield return null;
        }

        Show(heading, skinName);
    }

    private void Show(string heading, string skinName)
    {
        headingDisplay.text = heading;
        skinNameDisplay.text = skinName;
        animator.SetTrigger("Show");
    }
}
