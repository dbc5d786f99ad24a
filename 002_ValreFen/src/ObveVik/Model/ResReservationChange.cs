using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of changing a reservation, with the reservation as stored.
    /// </summary>
    [DataContract]
    public class ResReservationChange
    {
        /// <summary>
        /// Gets or Sets Success
        /// </summary>
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        /// <summary>
        /// Gets or Sets ErrorMessage
        /// </summary>
        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets Reservation
        /// </summary>
        [DataMember(Name = "reservation", EmitDefaultValue = false)]
        public ResReservation Reservation { get; set; }
    }
}
