using System;
using System.Collections.Generic;
using System.Linq;

namespace ValreFen.Components.Helper
{
    /// <summary>
    /// Helfer-Klasse für OpeningHours-Validierung und TimeSpan-Parsing.
    /// Wiederverwendbar in verschiedenen Editoren.
    /// </summary>
    public static class OpeningHoursTimeValidator
    {
        /// <summary>
        /// Generiert Startzeiten: alle außer der letzten (wie JS: slice(0, -1))
        /// </summary>
        public static List<string> GetStartTimes(List<string> availableTimes)
        {
            // Drops the last time, because a start needs at least one later time. An empty list
            // makes Count - 1 equal -1, and Take then returns an empty list.
            return availableTimes.Take(availableTimes.Count - 1).ToList();
        }

        /// <summary>
        /// Generiert Endzeiten: alle >= startTime
        /// </summary>
        public static List<string> GetEndTimes(string? startTime, List<string> availableTimes)
        {
            // An unparsable start gives an empty list. Entries in the available list are parsed
            // with Parse, so a bad entry throws.
            if (!TimeSpan.TryParse(startTime, out var st))
                return new List<string>();

            // The comparison is inclusive, so the start time itself is offered as an end. Output
            // is normalized to hh:mm.
            return availableTimes.Select(t => TimeSpan.Parse(t))
                                    .Where(ts => ts >= st)
                                    .Select(ts => ts.ToString(@"hh\:mm"))
                                    .ToList();
        }


        /// <summary>
        /// Generiert Schließzeiten: alle >= endTime
        /// </summary>
        public static List<string> GetCloseTimes(string? endTime, List<string> availableTimes)
        {
            if (!TimeSpan.TryParse(endTime, out var et))
                return new List<string>();

            return availableTimes.Select(t => TimeSpan.Parse(t))
                                    .Where(ts => ts >= et)
                                    .Select(ts => ts.ToString(@"hh\:mm"))
                                    .ToList();
        }


        /// <summary>
        /// Generiert Dauern: nur solche <= (limitTime - startTime)
        /// </summary>
        public static List<string> GetDurations(string? startTime, string? limitTime, List<string> availableDurations)
        {
            if (!TimeSpan.TryParse(startTime, out var start) || !TimeSpan.TryParse(limitTime, out var limit))
                return new List<string>();

            // If the limit is earlier than the start, maxSpan is negative and no duration passes.
            // Example: start 18:00 and limit 22:00 give 04:00, so 03:00 is kept and 05:00 is
            // dropped.
            var maxSpan = limit - start;

            return availableDurations
                .Select(d => TimeSpan.Parse(d))
                .Where(span => span <= maxSpan)
                .Select(span => span.ToString(@"hh\:mm"))
                .ToList();
        }


        /// <summary>
        /// Filter Dauern basierend auf Öffnungszeit-Ende und Schließzeit.
        /// Verwendet die Schließzeit, falls gesetzt, sonst die Endzeit der Öffnungszeit.
        /// </summary>
        public static List<string> FilterDurationsByCloseTime(string? startTime, string? endTime, string? closeTime, List<string> availableDurations)
        {
            // An empty string counts as unset here, as does null.
            string? limitTime = !string.IsNullOrEmpty(closeTime) ? closeTime : endTime;
            return GetDurations(startTime, limitTime, availableDurations);
        }
    }
}
