using ObveVik.Model;

namespace ValreFen.Components.Controls;

public partial class Belegungsplan
{
    /// <summary>
    /// Ein Reservierungsbalken im Plan (gezeichnet von BpBlock). Eine Reservierung mit mehreren
    /// Tischen ergibt einen Balken je Tisch; GroupKey verbindet sie.
    /// </summary>
    public sealed class BlockVM
    {
        public ResReservation Res { get; set; } = null!;
        public int ResId { get; set; }
        public string GroupKey { get; set; } = "";
        /// <summary>"main" für zugewiesene, "alt" für Alternativtische</summary>
        public string Role { get; set; } = "main";
        public string Title { get; set; } = "";
        public string Label { get; set; } = "";
        public int Pax { get; set; }
        public bool IsOverCap { get; set; }
        public bool HasAlternative { get; set; }
        public bool IsAlternativeOf { get; set; }
        public string? HotelRooms { get; set; }
        public int ColStart { get; set; }
        public int ColEnd { get; set; }
        /// <summary>Zeile in der Warteliste</summary>
        public int Track { get; set; }
        public double LeftPx { get; set; }
        public double TopPx { get; set; }
        public double WidthPx { get; set; }
    }
}
