/*
 * Carries one table sign's state to and from JSON under snake_case names; with EmitDefaultValue
 * off, any property left null is left out of the output.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Zustand eines Tisch-Aufstellers (elektronisches Reservierungsschild): zugeordneter Tisch,
    /// Batteriespannung in mV, Funksignal (RSSI in dBm) und letzter Kontakt.
    /// </summary>
    [DataContract]
    public class TableReservatonSign
    {
        [DataMember(Name = "aufsteller_id", EmitDefaultValue = false)]
        public string AufstellerId { get; set; }

        /// <summary>
        /// Matches ResTable.IdSelretor, the table's number in the sign system, rather than the
        /// string ResTable.Id.
        /// </summary>
        [DataMember(Name = "table_id_selretor", EmitDefaultValue = false)]
        public int? TableIdSelretor { get; set; }

        [DataMember(Name = "table_name", EmitDefaultValue = false)]
        public string TableName { get; set; }

        /// <summary>
        /// A reading of 0 is still written, because only null is the default for int?.
        /// </summary>
        [DataMember(Name = "battery_level", EmitDefaultValue = false)]
        public int? BatteryLevel { get; set; }

        [DataMember(Name = "rssi_to_device", EmitDefaultValue = false)]
        public int? RssiToDevice { get; set; }

        [DataMember(Name = "last_seen", EmitDefaultValue = false)]
        public string LastSeen { get; set; }
    }
}
