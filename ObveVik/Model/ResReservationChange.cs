/*
 * Reports a reservation change, following the same Success and ErrorMessage pattern as
 * ResNoteChange and ResMandatoryFields.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of changing a reservation, with the reservation as stored.
    /// </summary>
    [DataContract]
    public class ResReservationChange
    {
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Id is sent next to the full Reservation, so the id is available even when no reservation
        /// object comes back.
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "reservation", EmitDefaultValue = false)]
        public ResReservation Reservation { get; set; }
    }
}
