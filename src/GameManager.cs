/*
 * Drives the level flow. Each frame it reads Restart, Next, Previous and Escape input, and after a
 * finish or secret it runs a delayed transition. It also owns the restart event that other
 * components subscribe to. Scene changes go through Transition.ScheduleTransition, with a
 * LevelNavigation method or ReturnToMenu as the action, and input-driven ones are ignored while
 * the transition is busy. A restart stops a pending delayed transition, so a restart or death
 * during the delay keeps the player in the level.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    [Header("References")]
    [SerializeField] private LevelNavigation levelNavigation;

    [HideInInspector] public UnityEvent OnLevelRestart = new UnityEvent();

    private float transitionDelay = 0.75f;
    private Coroutine transitionCoroutine;
    private Transition transition;

    private void Awake()
    {
        // Each new GameManager replaces the static reference.
        if (instance != this)
        {
            instance = this;
        }

        // Anything subscribed before this point is removed, so subscribers must register after
        // Awake, as Exit does in Start.
        OnLevelRestart.RemoveAllListeners();
        OnLevelRestart.AddListener(OnRestart);
    }

    private void Start()
    {
        transition = Transition.instance;
    }

    private void Update()
    {
        if (Input.GetButtonDown("Restart"))
        {
            OnLevelRestart.Invoke();
        }
        // At most one of Next, Previous and Escape is handled per frame, checked in that order.
        if (Input.GetButtonDown("Next") && !transition.Busy)
        {
            transition.ScheduleTransition(levelNavigation.LoadNextLevel, TransitionType.Next);
        }
        else if (Input.GetButtonDown("Previous") && !transition.Busy)
        {
            transition.ScheduleTransition(levelNavigation.LoadPreviousLevel, TransitionType.Previous);
        }
        else if (Input.GetButtonDown("Escape") && !transition.Busy)
        {
            transition.ScheduleTransition(ReturnToMenu, TransitionType.Previous);
        }
    }

    public void OnLevelFinished()
    {
        Debug.Log("Level Finished: Player has reached the EXIT.");
        levelNavigation.OnLevelFinished();
        // The handle is kept so OnRestart can cancel the pending transition during the 0.75 s
        // delay.
        transitionCoroutine = StartCoroutine(TransitionDelay(levelNavigation.LoadNextLevel));
    }

    private IEnumerator TransitionDelay(UnityAction action)
    {
        yield return new WaitForSeconds(transitionDelay);

        Transition.instance.ScheduleTransition(action, TransitionType.Next);

        // Cleared so a later restart does not try to stop a coroutine that has already finished.
        transitionCoroutine = null;
    }

    public void OnSecretFound(GameObject secretLevel)
    {
        levelNavigation.SecretLevel = secretLevel;
        transitionCoroutine = StartCoroutine(TransitionDelay(levelNavigation.LoadSecretLevel));
    }

    public void OnPlayerDied() => OnLevelRestart.Invoke();

    private void OnRestart()
    {
        if (transitionCoroutine != null)
        {
            StopCoroutine(transitionCoroutine);
        }
    }

    private void ReturnToMenu()
    {
        // These static values tell the menu scene to open level selection on the current
        // collection.
        Persistent.OpenLevelSelection = true;
        Persistent.CollectionToShow = LevelSequence.instance.CollectionIndex;
        SceneManager.LoadScene("Menu");
    }
}
