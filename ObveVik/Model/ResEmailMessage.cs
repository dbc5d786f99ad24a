/*
 * One guest e-mail as the server lists it, linked to a reservation and a contact, with its text
 * and delivery state; ResEmailMessages returns a page of these.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// An e-mail sent (or waiting to be sent) to a guest. Times are as the server sends them;
    /// an empty SentTime means it is still waiting.
    /// </summary>
    [DataContract]
    public class ResEmailMessage
    {
        [DataMember(Name = "message_id", EmitDefaultValue = false)]
        public int? MessageId { get; set; }

        [DataMember(Name = "reservation_id", EmitDefaultValue = false)]
        public int? ReservationId { get; set; }

        /// <summary>
        /// A string, matching the type of ResContact.Id.
        /// </summary>
        [DataMember(Name = "contact_id", EmitDefaultValue = false)]
        public string ContactId { get; set; }

        [DataMember(Name = "contact_name", EmitDefaultValue = false)]
        public string ContactName { get; set; }

        [DataMember(Name = "recipient_email", EmitDefaultValue = false)]
        public string RecipientEmail { get; set; }

        [DataMember(Name = "subject", EmitDefaultValue = false)]
        public string Subject { get; set; }

        [DataMember(Name = "message_text", EmitDefaultValue = false)]
        public string MessageText { get; set; }

        /// <summary>
        /// SentTime and DeliveredTime stay strings; nothing here parses them, so callers must
        /// convert them themselves.
        /// </summary>
        [DataMember(Name = "sent_time", EmitDefaultValue = false)]
        public string SentTime { get; set; }

        [DataMember(Name = "delivered_time", EmitDefaultValue = false)]
        public string DeliveredTime { get; set; }

        /// <summary>
        /// Free text from the server, not an enum.
        /// </summary>
        [DataMember(Name = "deliver_status", EmitDefaultValue = false)]
        public string DeliverStatus { get; set; }

        /// <summary>
        /// Null when the server sends no error text.
        /// </summary>
        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }
    }
}
