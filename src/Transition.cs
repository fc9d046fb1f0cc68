using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Covers the screen, runs an action while it is covered, then uncovers it.
/// </summary>
public class Transition : MonoBehaviour
{
    public static Transition instance;

    [Header("References")]
    [SerializeField] private Animator animator;

    [Header("Settings")]
    [SerializeField] private float coverTime = 0.5f;
    [SerializeField] private float uncoverTime = 0.5f;

    /// <summary>
    /// True from ScheduleTransition until the screen is uncovered.
    /// </summary>
    public bool Busy { get; private set; }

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
    /// The cover animation's trigger is named after the type. Does nothing while Busy, so
    /// transitions never stack.
    /// </summary>
    public void ScheduleTransition(UnityAction action, TransitionType type)
    {
        if (Busy)
        {
            return;
        }

        Busy = true;
        animator.SetTrigger(type.ToString());
        StartCoroutine(RunTransition(action));
    }

    private IEnumerator RunTransition(UnityAction action)
    {
        yield return new WaitForSeconds(coverTime);

        action.Invoke();
        animator.SetTrigger("Uncover");

        yield return new WaitForSeconds(uncoverTime);

        Busy = false;
    }
}

/// <summary>
/// The direction of a transition, which names its cover animation's trigger.
/// </summary>
public enum TransitionType
{
    Next,
    Previous
}
