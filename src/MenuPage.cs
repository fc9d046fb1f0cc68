using UnityEngine;

/// <summary>
/// Base menu page. It keeps a wrapping index into its buttons and highlights the selected one.
/// </summary>
public class MenuPage : MonoBehaviour
{
    [Header("References")]
    [SerializeField] protected Animator animator;
    [SerializeField] protected MenuButton[] buttons;

    protected int index = 0;
    protected int buttonCount = 0;

    /// <summary>
    /// A normal Open function, only it's virtual so we can override this for more control (some menu pages need that!)
    /// </summary>
    public virtual void Open()
    {
        // Every open resets the selection to the first button.
        index = 0;
        buttonCount = buttons.Length;

        animator.SetTrigger("Open");

        // An empty page only logs. Navigation still changes the index, and a press would then
        // throw.
        if (buttonCount == 0)
        {
            Debug.LogError("No buttons attached to this MenuPage (" + name + ")");
        }

        UpdateDisplay();
    }

    /// <summary>
    /// Will maintain the display/UI of the menu. This takes care of selecting the current button via the index variable.
    /// </summary>
    protected virtual void UpdateDisplay()
    {
        foreach(MenuButton button in buttons)
        {
            button.Deselect();
        }

        if(buttonCount > 0)
        {
            // The null check skips highlighting for empty slots in the buttons array. Pressing on
            // such a slot would still throw.
            if (buttons[index])
            {
                buttons[index].Select();
            }
        }
    }

    /// <summary>
    /// Clicking 'up' (vertically) on the control stick
    /// </summary>
    public virtual void OnButtonUp()
    {
        // Up and down wrap, so moving up from the first button selects the last.
        index--;

        if (index < 0)
        {
            index = buttonCount - 1;
        }

        UpdateDisplay();
    }

    /// <summary>
    /// Clicking 'down' (vertically) on the contro stick
    /// </summary>
    public virtual void OnButtonDown()
    {
        index++;

        if (index >= buttonCount)
        {
            index = 0;
        }

        UpdateDisplay();
    }

    public virtual void OnButtonPress()
    {
        buttons[index].OnButtonPress();
    }

    public virtual void OnButtonRight()
    {
        buttons[index].OnButtonRight();
    }

    public virtual void OnButtonLeft()
    {
        buttons[index].OnButtonLeft();
    }
}
