using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// How many reservations (all and future ones) a deletion touches, for one table where TableId is set.
    /// </summary>
    [DataContract]
    public class ResAdminAffectedReservations
    {
        [DataMember(Name = "table_id", EmitDefaultValue = false)]
        public int? TableId { get; set; }

        [DataMember(Name = "reservation_count", EmitDefaultValue = false)]
        public int? ReservationCount { get; set; }

        [DataMember(Name = "future_reservation_count", EmitDefaultValue = false)]
        public int? FutureReservationCount { get; set; }
    }
}
