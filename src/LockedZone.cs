/*
 * A barrier that blocks with its collider while locked and turns transparent and passable when
 * unlocked. Each level restart locks it again. Start applies the initial locked state so the
 * collider and alpha match the flag.
 */
using UnityEngine;

public class LockedZone : LockedObject
{
    private bool locked = true;
    public bool IsLocked => locked;

    [SerializeField] private AlphaChanger alphaChanger;
    [SerializeField] private BoxCollider2D boxCollider;

    protected override void Start()
    {
        base.Start();
        SetLocked(locked);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnUnlocked()
    {
        if (!locked)
            return;

        SetLocked(false);
    }

    public override void OnLevelRestart()
    {
        SetLocked(true);
    }

    public override void SetLocked(bool locked)
    {
        this.locked = locked;
        boxCollider.enabled = locked;
        alphaChanger.SetTargetAlpha(locked ? alphaChanger.Opaque : alphaChanger.Transparent);
    }
}
