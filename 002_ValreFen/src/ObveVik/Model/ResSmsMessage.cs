using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// An SMS sent (or waiting to be sent) to a guest. An empty SentTime means it is still waiting.
    /// </summary>
    [DataContract]
    public class ResSmsMessage
    {
        /// <summary>
        /// Gets or Sets MessageId
        /// </summary>
        [DataMember(Name = "message_id", EmitDefaultValue = false)]
        public int? MessageId { get; set; }

        /// <summary>
        /// Gets or Sets ReservationId
        /// </summary>
        [DataMember(Name = "reservation_id", EmitDefaultValue = false)]
        public int? ReservationId { get; set; }

        /// <summary>
        /// Gets or Sets ContactId
        /// </summary>
        [DataMember(Name = "contact_id", EmitDefaultValue = false)]
        public string ContactId { get; set; }

        /// <summary>
        /// Gets or Sets ContactName
        /// </summary>
        [DataMember(Name = "contact_name", EmitDefaultValue = false)]
        public string ContactName { get; set; }

        /// <summary>
        /// Gets or Sets ToNumber
        /// </summary>
        [DataMember(Name = "to_number", EmitDefaultValue = false)]
        public string ToNumber { get; set; }

        /// <summary>
        /// Gets or Sets MessageText
        /// </summary>
        [DataMember(Name = "message_text", EmitDefaultValue = false)]
        public string MessageText { get; set; }

        /// <summary>
        /// Gets or Sets SentTime
        /// </summary>
        [DataMember(Name = "sent_time", EmitDefaultValue = false)]
        public string SentTime { get; set; }

        /// <summary>
        /// Gets or Sets DeliveredTime
        /// </summary>
        [DataMember(Name = "delivered_time", EmitDefaultValue = false)]
        public string DeliveredTime { get; set; }

        /// <summary>
        /// Gets or Sets DeliverStatus
        /// </summary>
        [DataMember(Name = "deliver_status", EmitDefaultValue = false)]
        public string DeliverStatus { get; set; }

        /// <summary>
        /// Gets or Sets ErrorMessage
        /// </summary>
        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }
    }
}
