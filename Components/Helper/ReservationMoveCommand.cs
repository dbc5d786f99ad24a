using ObveVik.Model;

namespace ValreFen.Components.Helper;

/// <summary>
/// Verschieben einer Reservierung im Belegungsplan per Drag &amp; Drop (vom Timeline-Skript).
/// Tische werden über ihre Ext-Id bezeichnet; die Slots sind Spalten des Zeitrasters.
/// </summary>
public sealed class ReservationMoveCommand
{
    public int ResId { get; set; }
    public string FromTableId { get; set; } = "";
    public string ToTableId { get; set; } = "";
    public int ToStartSlot { get; set; }
    public int ToEndSlot { get; set; }
    /// <summary>"main" oder "alt": die Zeile, aus der gezogen wurde</summary>
    public string? Role { get; set; }
    /// <summary>Zieltisch zusätzlich zuweisen statt ersetzen</summary>
    public bool IsExtend { get; set; }
    /// <summary>Zieltisch als Alternativtisch zuweisen</summary>
    public bool IsAlternative { get; set; }
    /// <summary>Quelltisch aus der Reservierung entfernen</summary>
    public bool IsRemove { get; set; }
    /// <summary>Auf eine andere Reservierung gezogen: beide tauschen die Tische</summary>
    public int? SwapTargetResId { get; set; }
}

/// <summary>
/// Ergebnis eines Verschiebens: Success, sonst die Fehlermeldung; Reservation ist die gespeicherte.
/// </summary>
public sealed record MoveResult(bool Success, string? Error, ResReservation? Reservation = null);
