/*
 * Checks how the time formatters round, and how they clamp to two integer digits, under the
 * invariant culture.
 */
using System.Globalization;
using Xunit;

public class UtilityTests
{
    [Fact]
    public void TimeFormatsRoundToWholeSecondsOrClampToTwoIntegerDigits()
    {
        // The invariant culture keeps the decimal separator a dot, so the expected strings hold on
        // any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

        Assert.Equal("02:05", Utility.SecondsToTimeString(125.2f));
        Assert.Equal("01:00", Utility.SecondsToTimeString(59.6f));
        Assert.Equal("99.00", Utility.SecondsToTwoDigitsAfterComma(123.456f));
        Assert.Equal("0.0", Utility.SecondsToOneDigitAfterComma(-3f));
        Assert.Equal("7.3", Utility.SecondsToOneDigitAfterComma(7.25f));
    }
}
