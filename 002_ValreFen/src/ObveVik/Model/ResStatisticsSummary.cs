using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Occupied and total seats and tables.
    /// </summary>
    [DataContract]
    public class ResStatisticsSummary
    {
        /// <summary>
        /// Gets or Sets SeatsOccupied
        /// </summary>
        [DataMember(Name = "seats_occupied", EmitDefaultValue = false)]
        public int? SeatsOccupied { get; set; }

        /// <summary>
        /// Gets or Sets SeatsTotal
        /// </summary>
        [DataMember(Name = "seats_total", EmitDefaultValue = false)]
        public int? SeatsTotal { get; set; }

        /// <summary>
        /// Gets or Sets TablesOccupied
        /// </summary>
        [DataMember(Name = "tables_occupied", EmitDefaultValue = false)]
        public int? TablesOccupied { get; set; }

        /// <summary>
        /// Gets or Sets TablesTotal
        /// </summary>
        [DataMember(Name = "tables_total", EmitDefaultValue = false)]
        public int? TablesTotal { get; set; }
    }
}
