using System;

namespace ValreFen.Components.Services;

/// <summary>
/// Zentrale Konfiguration für die SelretorApp mit allen Konstanten.
/// </summary>
public static class AppConfig
{
    /// <summary>
    /// Zeit-Einstellungen
    /// </summary>
    public static class Time
    {
        /// <summary>
        /// Slot grid step in minutes; the other time values here are multiples of it.
        /// </summary>
        public const int SlotDurationMinutes = 15;
        public const int MaxEndHour = 23;
        /// <summary>
        /// 45 is three 15-minute slots past the hour, so the end time stays on the slot grid.
        /// </summary>
        public const int MaxEndMinute = 45;
        /// <summary>
        /// The extra columns add one further 15-minute slot's width.
        /// </summary>
        public const int ExtraColumnsMinutes = 15;

        /// <summary>
        /// Gives 23:45. The TimeOnly constructor throws for an hour above 23 or a minute above 59,
        /// so a bad value here fails AppConfig.Time on first use.
        /// </summary>
        public static readonly TimeOnly MaxEndTime = new(MaxEndHour, MaxEndMinute);
    }

    /// <summary>
    /// Debounce-Zeiten
    /// </summary>
    public static class Debounce
    {
        /// <summary>Standard-Debounce für UI-Operationen</summary>
        public const int DefaultMs = 300;

        /// <summary>Admin-Settings debounce</summary>
        public const int AdminSettingsMs = 1500;
    }

    /// <summary>
    /// Drag & Drop-Schwellenwerte
    /// </summary>
    public static class DragDrop
    {
        /// <summary>Minimale Bewegung in Pixeln bevor Drag startet</summary>
        public const int ThresholdPx = 16;

        /// <summary>Vertikale Bevorzugung (Page Swipe vs Drag)</summary>
        public const double VerticalBias = 1.4;

        /// <summary>Long-Press Verzögerung in Millisekunden (aktivierungszeitpunkt)</summary>
        public const int LongPressDelayMs = 550;

        /// <summary>Maximale Bewegung während Long-Press in Pixeln bevor Cancel</summary>
        public const int LongPressCancelPx = 20;

        /// <summary>Bereich am Rand für Edge-Scrolling in Pixeln</summary>
        public const int EdgeScrollPx = 48;

        /// <summary>Maximale Scroll-Geschwindigkeit</summary>
        public const int MaxScrollSpeed = 20;

        /// <summary>Drag-Over Threshold für automatisches Einfügen</summary>
        public const double SnapThreshold = 0.2;
    }

    /// <summary>
    /// Konstanten für Schlüssel
    /// </summary>
    public static class Keys
    {
        /// <summary>Schlüssel für Warteliste im Tischplan</summary>
        public const string WaitingListTableKey = "__WAITING__";
    }

    /// <summary>
    /// Layout-Konstanten
    /// </summary>
    public static class Layout
    {
        /// <summary>Standard-Zeilenhöhe in Pixeln</summary>
        public const int DefaultRowHeightPx = 34;

        /// <summary>Standard-Breite der Linken Spalte in Pixeln</summary>
        public const int DefaultLeftColumnWidthPx = 110;

        /// <summary>Breite der Linken Spalte im minimierten Zustand in Pixeln</summary>
        public const int CollapsedLeftColumnWidthPx = 40;

        /// <summary>Minimale Zellenbreite in Pixeln</summary>
        public const int SlotMinWidthPx = 24;

        /// <summary>Maximale Zellenbreite in Pixeln</summary>
        public const int SlotMaxWidthPx = 50;

        /// <summary>Standard-Zellenbreite falls Messung fehlschlägt</summary>
        public const double DefaultSlotWidthPx = 50;
    }

    /// <summary>
    /// Cache & API-Limits
    /// </summary>
    public static class Limits
    {
        /// <summary>Maximale History.Reservations bei der API-Abfrage</summary>
        public const int MaxReservationsLimit = 1500;

        /// <summary>Maximale quickDays Caching im Service</summary>
        public const int MaxCachedDays = 50;

        /// <summary>Maximale Tage im DayCache (für Navigation)</summary>
        public const int MaxDayCacheSize = 30;
    }
}
