using UnityEngine;

/// <summary>
/// One credit: an icon and a line of text.
/// </summary>
[System.Serializable]
public class CreditsData
{
    public Sprite icon;
    public string text;
}
