/*
 * Base class for objects that can be unlocked. It subscribes OnLevelRestart to GameManager's
 * restart event for its lifetime, and its virtual methods only log errors, so subclasses override
 * them.
 */
using UnityEngine;

public class LockedObject : MonoBehaviour
{
    protected virtual void Start()
    {
        GameManager.instance.OnLevelRestart.AddListener(OnLevelRestart);
    }

    protected virtual void OnDestroy()
    {
        GameManager.instance.OnLevelRestart.RemoveListener(OnLevelRestart);
    }

    public virtual void OnUnlocked()
    {
        Debug.LogError(name + " used a default OnUnlocked method. Override it!");
    }
    
    public virtual void OnLevelRestart()
    {
        Debug.LogError(name + " used a default OnLevelRestart method. Override it!");
    }

    public virtual void SetLocked(bool locked)
    {
        Debug.LogError(name + " used a default SetLocked method. Override it!");
    }

}
