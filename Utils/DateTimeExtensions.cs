namespace ValreFen.Utils;

/// <summary>
/// Anfang und Ende von Woche, Monat und Quartal eines Datums (Wochen beginnen am Montag).
/// </summary>
public static class DateTimeExtensions
{
    public static DateTime StartOfWeek(this DateTime date)
        => date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));

    public static DateTime StartOfMonth(this DateTime date)
        => new DateTime(date.Year, date.Month, 1);

    public static DateTime EndOfMonth(this DateTime date)
        => date.StartOfMonth().AddMonths(1).AddDays(-1);

    public static DateTime StartOfQuarter(this DateTime date)
        => new DateTime(date.Year, (date.Month - 1) / 3 * 3 + 1, 1);

    public static DateTime EndOfQuarter(this DateTime date)
        => date.StartOfQuarter().AddMonths(3).AddDays(-1);
}
