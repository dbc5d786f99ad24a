using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// How many reservations a contact has, in total and by past, future and canceled.
    /// </summary>
    [DataContract]
    public class ResContactReservationCount
    {
        /// <summary>
        /// Gets or Sets ReservationsTotal
        /// </summary>
        [DataMember(Name = "reservations_total", EmitDefaultValue = false)]
        public int? ReservationsTotal { get; set; }

        /// <summary>
        /// Gets or Sets ReservationsPast
        /// </summary>
        [DataMember(Name = "reservations_past", EmitDefaultValue = false)]
        public int? ReservationsPast { get; set; }

        /// <summary>
        /// Gets or Sets ReservationsFuture
        /// </summary>
        [DataMember(Name = "reservations_future", EmitDefaultValue = false)]
        public int? ReservationsFuture { get; set; }

        /// <summary>
        /// Gets or Sets ReservationsCanceled
        /// </summary>
        [DataMember(Name = "reservations_canceled", EmitDefaultValue = false)]
        public int? ReservationsCanceled { get; set; }
    }
}
