using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// How many reservations a contact has, in total and by past, future and canceled.
    /// </summary>
    [DataContract]
    public class ResReservationCount
    {
        [DataMember(Name = "reservations_total", EmitDefaultValue = false)]
        public int? ReservationsTotal { get; set; }

        [DataMember(Name = "reservations_past", EmitDefaultValue = false)]
        public int? ReservationsPast { get; set; }

        [DataMember(Name = "reservations_future", EmitDefaultValue = false)]
        public int? ReservationsFuture { get; set; }

        [DataMember(Name = "reservations_canceled", EmitDefaultValue = false)]
        public int? ReservationsCanceled { get; set; }
    }
}
