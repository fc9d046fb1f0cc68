/// <summary>
/// An object that PlayerCursor can click with the mouse.
/// </summary>
public interface IClickable
{
    void OnLevelButtonClicked();
}
