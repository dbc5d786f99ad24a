/*
 * Pins the rules of four static helpers with fixed inputs: the opening-hours time filters, the
 * holiday calendar, the email HTML normalizer and the contrast colour picker.
 */
using ValreFen.Components.Helper;
using ValreFen.Helper;
using Xunit;

namespace ValreFen.Tests;

public class HelperRulesTests
{
    [Fact]
    public void OpeningHoursEditorOffersOnlyTimesThatFit()
    {
        var times = new List<string> { "17:00", "18:00", "19:00", "22:00" };

        // The last time, 22:00, is not offered as a start, and the end times begin at the chosen
        // start itself; a start that is not in the list gives no end times.
        Assert.Equal(new[] { "17:00", "18:00", "19:00" }, OpeningHoursTimeValidator.GetStartTimes(times));
        Assert.Equal(new[] { "18:00", "19:00", "22:00" }, OpeningHoursTimeValidator.GetEndTimes("18:00", times));
        Assert.Empty(OpeningHoursTimeValidator.GetEndTimes("later", times));
        // The close time, when set, limits the durations rather than the end of the opening hours.
        var durations = new List<string> { "01:00", "03:00", "05:00" };
        // Durations count from the start 18:00. With close 22:00, 3 h ends at 21:00 and fits,
        // while 5 h ends at 23:00 and does not; with no close time the end 19:00 leaves only 1 h.
        Assert.Equal(new[] { "01:00", "03:00" }, OpeningHoursTimeValidator.FilterDurationsByCloseTime("18:00", "19:00", "22:00", durations));
        Assert.Equal(new[] { "01:00" }, OpeningHoursTimeValidator.FilterDurationsByCloseTime("18:00", "19:00", "", durations));
    }

    [Fact]
    public void HolidaysFollowEasterAndCountry()
    {
        Assert.Equal(new DateTime(2024, 3, 31), HolidayHelper.CalculateEasterSunday(2024));
        // The time of day is ignored; Easter Monday is the day after Easter Sunday.
        Assert.Equal("Ostermontag", HolidayHelper.GetHolidayName(new DateTime(2024, 4, 1, 15, 30, 0), "de"));
        Assert.True(HolidayHelper.IsHoliday(new DateTime(2025, 10, 26), "AT"));
        Assert.False(HolidayHelper.IsHoliday(new DateTime(2025, 10, 26), "DE"));
        // Ascension 2008 fell on 1 May: the first name stays.
        Assert.Equal("Tag der Arbeit", HolidayHelper.GetHolidayName(new DateTime(2008, 5, 1), "DE"));
    }

    [Fact]
    public void EmailKeepsAListWithoutListMarksUnordered()
    {
        Assert.Equal("<ul><li>Vorspeise</li><li>Hauptgang</li></ul>", EmailHtmlNormalizer.ToEmailSafe("<ul><li>Vorspeise</li><li>Hauptgang</li></ul>"));
    }

    [Fact]
    public void ContrastColorDependsOnBrightness()
    {
        Assert.Equal("#222", ContrastColorHelper.GetContrastColor("#ff8800"));
        Assert.Equal("#fff", ContrastColorHelper.GetContrastColor("#008"));
        // Malformed input, whether five digits or non-hex characters, falls back to black.
        Assert.Equal("#000", ContrastColorHelper.GetContrastColor("#12345"));
        Assert.Equal("#000", ContrastColorHelper.GetContrastColor("#zzzzzz"));
    }
}
