/*
 * Data contract for the four seat and table counts under snake_case names; each count is nullable,
 * and because EmitDefaultValue is false, a count left null is omitted when serialized.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Occupied and total seats and tables.
    /// </summary>
    [DataContract]
    public class ResStatisticsSummary
    {
        [DataMember(Name = "seats_occupied", EmitDefaultValue = false)]
        public int? SeatsOccupied { get; set; }

        [DataMember(Name = "seats_total", EmitDefaultValue = false)]
        public int? SeatsTotal { get; set; }

        [DataMember(Name = "tables_occupied", EmitDefaultValue = false)]
        public int? TablesOccupied { get; set; }

        [DataMember(Name = "tables_total", EmitDefaultValue = false)]
        public int? TablesTotal { get; set; }
    }
}
