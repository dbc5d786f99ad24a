using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// The payment of a reservation.
    /// </summary>
    [DataContract]
    public class ResPayment
    {
        /// <summary>
        /// Gets or Sets PaymentId
        /// </summary>
        [DataMember(Name = "payment_id", EmitDefaultValue = false)]
        public string PaymentId { get; set; }

        /// <summary>
        /// Gets or Sets ReservationId
        /// </summary>
        [DataMember(Name = "reservation_id", EmitDefaultValue = false)]
        public int? ReservationId { get; set; }

        /// <summary>
        /// Gets or Sets Reservation
        /// </summary>
        [DataMember(Name = "reservation", EmitDefaultValue = false)]
        public ResReservation Reservation { get; set; }

        /// <summary>
        /// Gets or Sets PaymentStatus
        /// </summary>
        [DataMember(Name = "payment_status", EmitDefaultValue = false)]
        public string PaymentStatus { get; set; }

        /// <summary>
        /// Gets or Sets Amount
        /// </summary>
        [DataMember(Name = "amount", EmitDefaultValue = false)]
        public double? Amount { get; set; }

        /// <summary>
        /// Gets or Sets Currency
        /// </summary>
        [DataMember(Name = "currency", EmitDefaultValue = false)]
        public string Currency { get; set; }

        /// <summary>
        /// Gets or Sets LastActionTime
        /// </summary>
        [DataMember(Name = "last_action_time", EmitDefaultValue = false)]
        public string LastActionTime { get; set; }

        /// <summary>
        /// Gets or Sets LastActionUserId
        /// </summary>
        [DataMember(Name = "last_action_user_id", EmitDefaultValue = false)]
        public int? LastActionUserId { get; set; }

        /// <summary>
        /// Gets or Sets Logs
        /// </summary>
        [DataMember(Name = "logs", EmitDefaultValue = false)]
        public List<ResPaymentLog> Logs { get; set; }
    }
}
