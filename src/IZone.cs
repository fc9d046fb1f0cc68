/// <summary>
/// A trigger area that reacts to the player. Player calls these from its trigger enter and exit.
/// </summary>
public interface IZone
{
    void OnPlayerEnteredZone(Player player);
    void OnPlayerLeftZone(Player player);
}
