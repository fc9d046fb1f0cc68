using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A menu button that you can click to perform some reference event
/// 
/// </summary>
public class MenuButton : MonoBehaviour
{
    /// <summary>
    /// A selectable button with press, left and right events. Selection is shown by toggling a
    /// marker object.
    /// </summary>
    [Header("References")]
    [SerializeField] protected GameObject selection;

    [Header("Events")]
    [SerializeField] protected UnityEvent onButtonPress;
    /// <summary>
    /// Left and right events let one button act as a value stepper, such as paging or changing a
    /// setting.
    /// </summary>
    [SerializeField] protected UnityEvent onButtonRight;
    [SerializeField] protected UnityEvent onButtonLeft;

    //----- FUNCTIONS -----

    /// if this button has been highlighted by a selection marker
    public virtual void Select()
    {
        selection.SetActive(true);
    }

    /// if the button is not highlighted by a selection marker anymore
    public virtual void Deselect()
    {
        selection.SetActive(false);
    }

    /// if the player has clicked on the button using the controls, perform perform OnButtonPress
    public virtual void OnButtonPress()
    {
        onButtonPress.Invoke();
    }

    public virtual void OnButtonRight()
    {
        onButtonRight.Invoke();
    }

    public virtual void OnButtonLeft()
    {
        onButtonLeft.Invoke();
    }
}
