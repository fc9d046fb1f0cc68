/*
 * Formats seconds as text: an mm:ss clock string, or a value clamped to 0..99 with two or one
 * decimal places.
 */
using UnityEngine;

public static class Utility
{
    public static string SecondsToTimeString(float time)
    {
        // Minutes come from the rounded time, so 59.6 shows as 01:00.
        int minutes = Mathf.FloorToInt(Mathf.RoundToInt(time) / 60f);
        // Seconds come from the remainder: 125.4 gives 2 minutes and 5 seconds, shown as 02:05.
        int seconds = Mathf.RoundToInt(time - minutes * 60);

        return string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public static string SecondsToTwoDigitsAfterComma(float seconds)
    {
        // Clamping keeps at most two digits before the point, so 150 shows as 99.00 and -3 as
        // 0.00.
        seconds = Mathf.Clamp(seconds, 0f, 99f);
        return string.Format("{0:0.00}", seconds);
    }

    public static string SecondsToOneDigitAfterComma(float seconds)
    {
        seconds = Mathf.Clamp(seconds, 0f, 99f);
        return string.Format("{0:0.0}", seconds);
    }
}
