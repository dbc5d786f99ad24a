/*
 * Counts of what deleting a room affects, with per-table reservation details in TableList.
 * ResAdminRoomDeleteChange carries this under "changes", both for a real delete and for a
 * check-only call.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// What deleting a room touches: reservations, table combinations and the reservations per table.
    /// </summary>
    [DataContract]
    public class ResAdminRoomDeleteInfo
    {
        /// <summary>
        /// A count the server leaves out stays null rather than 0.
        /// </summary>
        [DataMember(Name = "total_reservations", EmitDefaultValue = false)]
        public int? TotalReservations { get; set; }

        [DataMember(Name = "total_future_reservations", EmitDefaultValue = false)]
        public int? TotalFutureReservations { get; set; }

        [DataMember(Name = "affected_combinations", EmitDefaultValue = false)]
        public int? AffectedCombinations { get; set; }

        [DataMember(Name = "table_list", EmitDefaultValue = false)]
        public List<ResAdminAffectedReservations> TableList { get; set; }
    }
}
