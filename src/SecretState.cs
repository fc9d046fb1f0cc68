/// <summary>
/// Values of LevelData.secretState. Constants, not an enum, because LevelButton switches the int on
/// them.
/// </summary>
public static class SecretState
{
    /// <summary>
    /// The secret was not found: the pearl is hidden.
    /// </summary>
    public const int None = 0;
    /// <summary>
    /// The secret was found but not finished: the empty pearl shows.
    /// </summary>
    public const int Unfound = 1;
    /// <summary>
    /// The secret was finished: the pearl shows.
    /// </summary>
    public const int Found = 2;
}
