/*
 * Describes a reservation's payment with its state, amount and history. The reservation may come
 * as an id, as a full object, or both.
 */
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
        /// PaymentId is a string while ReservationId is an int.
        /// </summary>
        [DataMember(Name = "payment_id", EmitDefaultValue = false)]
        public string PaymentId { get; set; }

        [DataMember(Name = "reservation_id", EmitDefaultValue = false)]
        public int? ReservationId { get; set; }

        /// <summary>
        /// The embedded Reservation is separate from ReservationId, and either may be absent, so
        /// check both before use.
        /// </summary>
        [DataMember(Name = "reservation", EmitDefaultValue = false)]
        public ResReservation Reservation { get; set; }

        [DataMember(Name = "payment_status", EmitDefaultValue = false)]
        public string PaymentStatus { get; set; }

        /// <summary>
        /// Amount is a double? and has no meaning without the Currency string.
        /// </summary>
        [DataMember(Name = "amount", EmitDefaultValue = false)]
        public double? Amount { get; set; }

        [DataMember(Name = "currency", EmitDefaultValue = false)]
        public string Currency { get; set; }

        [DataMember(Name = "last_action_time", EmitDefaultValue = false)]
        public string LastActionTime { get; set; }

        /// <summary>
        /// This user id has the same int? type as ResPaymentLog.UserId.
        /// </summary>
        [DataMember(Name = "last_action_user_id", EmitDefaultValue = false)]
        public int? LastActionUserId { get; set; }

        /// <summary>
        /// Each ResPaymentLog holds a time string, a user id and a message.
        /// </summary>
        [DataMember(Name = "logs", EmitDefaultValue = false)]
        public List<ResPaymentLog> Logs { get; set; }
    }
}
