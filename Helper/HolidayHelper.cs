/*
 * Computes public holidays for a year and country. It first builds a fixed set shared by all
 * countries, then adds country-specific fixed dates, then dates derived from Easter Sunday. The
 * lookup methods rebuild the whole dictionary for the date's year on each call and match on the
 * date part only. Every addition uses TryAdd, so the first holiday added for a date keeps that
 * date.
 */
using System;
using System.Collections.Generic;

namespace ValreFen.Helper;

public static class HolidayHelper {
    /// <summary>
    /// Berechnet den Ostersonntag für ein gegebenes Jahr
    /// </summary>
    public static DateTime CalculateEasterSunday(int year) {
        // Integer Gregorian Easter computation in which all divisions truncate. Example 2024:
        // a=10, b=20, p=24, g=4, l=5, m=0, so 4+5+114=123 gives month 123/31=3 and day
        // 123%31+1=31, March 31.
        var a = year % 19;
        var b = year / 100;
        var p = year % 100;

        var c = b / 4;
        var d = b % 4;
        var e = (b + 8) / 25;
        var f = (b - e + 1) / 3;
        var g = (19 * a + b - c - f + 15) % 30;

        var i = p / 4;
        var k = p % 4;

        var l = (32 + 2 * d + 2 * i - g - k) % 7;
        var m = (a + 11 * g + 22 * l) / 451;

        var month = (g + l - 7 * m + 114) / 31;
        var day = (g + l - 7 * m + 114) % 31 + 1;

        return new DateTime(year, month, day);
    }

    /// <summary>
    /// Liefert alle Feiertage inkl. Bezeichnung für ein Land.
    /// </summary>
    /// <param name="year">Jahr</param>
    /// <param name="countryCode">Ländercode (ISO 3166-1, z. B. "DE", "AT", "CH")</param>
    public static Dictionary<DateTime, string> GetHolidayWithNames(int year, string countryCode) {
        // The dates carry no time part, so keys match date.Date in the lookups; an out-of-range
        // year makes the DateTime constructor throw.
        var holidays = new Dictionary<DateTime, string> {
            { new DateTime(year, 1, 1),  "Neujahr" },
            { new DateTime(year, 12, 25), "Weihnachten" },
            { new DateTime(year, 12, 26), "Zweiter Weihnachtsfeiertag" }
        };

        // A null code throws here. Any code other than DE, AT, CH or IT returns only the three
        // common holidays, with no Easter-based dates.
        switch (countryCode.ToUpper()) {
            case "DE": // Deutschland
                holidays.TryAdd(new DateTime(year, 1, 6),  "Heilige Drei Könige");
                holidays.TryAdd(new DateTime(year, 5, 1),  "Tag der Arbeit");
                holidays.TryAdd(new DateTime(year, 10, 3), "Tag der Deutschen Einheit");
                holidays.TryAdd(new DateTime(year, 10, 31),"Reformationstag");
                holidays.TryAdd(new DateTime(year, 11, 1), "Allerheiligen");
                AddMovableHolidays(holidays, year);
                break;

            case "AT": // Österreich
                holidays.TryAdd(new DateTime(year, 1, 6),  "Heilige Drei Könige");
                holidays.TryAdd(new DateTime(year, 5, 1),  "Tag der Arbeit");
                holidays.TryAdd(new DateTime(year, 10, 26),"Nationalfeiertag");
                holidays.TryAdd(new DateTime(year, 11, 1), "Allerheiligen");
                holidays.TryAdd(new DateTime(year, 12, 8), "Mariä Empfängnis");
                AddMovableHolidays(holidays, year);
                break;

            case "CH": // Schweiz
                holidays.TryAdd(new DateTime(year, 8, 1),  "Nationalfeiertag (Schweiz)");
                AddSwissHolidays(holidays, year);
                AddMovableHolidays(holidays, year);
                break;

            case "IT": // Italien (vereinfacht)
                holidays.TryAdd(new DateTime(year, 6, 2),  "Tag der Republik");
                holidays.TryAdd(new DateTime(year, 8, 15), "Ferragosto (Mariä Himmelfahrt)");
                AddMovableHolidays(holidays, year);
                break;
        }

        return holidays;
    }

    /// <summary>
    /// Fügt alle beweglichen kirchlichen Feiertage (Ostern, Pfingsten, Fronleichnam etc.) hinzu.
    /// </summary>
    private static void AddMovableHolidays(Dictionary<DateTime, string> holidays, int year) {
        // Offsets from Easter Sunday: for 2024 they give March 29, April 1, May 9, May 19, May 20
        // and May 30. This runs after the fixed dates, so a clashing date keeps the earlier name:
        // in 2008 Easter is March 23 and day 39 is May 1, which stays "Tag der Arbeit" in DE, AT
        // and CH.
        var easter = CalculateEasterSunday(year);

        holidays.TryAdd(easter.AddDays(-2),  "Karfreitag");
        holidays.TryAdd(easter,              "Ostersonntag");
        holidays.TryAdd(easter.AddDays(1),   "Ostermontag");
        holidays.TryAdd(easter.AddDays(39),  "Christi Himmelfahrt");
        holidays.TryAdd(easter.AddDays(49),  "Pfingstsonntag");
        holidays.TryAdd(easter.AddDays(50),  "Pfingstmontag");
        holidays.TryAdd(easter.AddDays(60),  "Fronleichnam");
    }

    /// <summary>
    /// Ergänzt schweizspezifische Feiertage.
    /// </summary>
    private static void AddSwissHolidays(Dictionary<DateTime, string> holidays, int year) {
        holidays.TryAdd(new DateTime(year, 5, 1),  "Tag der Arbeit");
        holidays.TryAdd(new DateTime(year, 12, 8), "Mariä Empfängnis");
    }

    /// <summary>
    /// Liefert die Bezeichnung des Feiertags für ein bestimmtes Datum.
    /// Gibt null zurück wenn das Datum kein Feiertag ist.
    /// </summary>
    public static string? GetHolidayName(DateTime date, string countryCode) {
        var holidays = GetHolidayWithNames(date.Year, countryCode);
        // Example: 2024-03-31 14:00 with "DE" is trimmed to midnight and returns "Ostersonntag"; a
        // date with no holiday returns null.
        return holidays.TryGetValue(date.Date, out var name) ? name : null;
    }

    /// <summary>
    /// Prüft ob ein Datum ein Feiertag ist.
    /// </summary>
    public static bool IsHoliday(DateTime date, string countryCode)
        => GetHolidayWithNames(date.Year, countryCode).ContainsKey(date.Date);
}
