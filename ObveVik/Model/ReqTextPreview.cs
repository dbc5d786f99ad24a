using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Asks for a notification text with its placeholders filled in for a reservation.
    /// MessageType and Email tell an e-mail (HTML) text from an SMS text.
    /// </summary>
    [DataContract]
    public class ReqTextPreview
    {
        /// <summary>
        /// Values of MessageType; sent as the number
        /// </summary>
        public enum MessageTypeEnum
        {
            /// <summary>
            /// Enum Item0 for value: 0
            /// </summary>
            Item0 = 0,

            /// <summary>
            /// Enum Item1 for value: 1
            /// </summary>
            Item1 = 1
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReqTextPreview" /> class.
        /// </summary>
        /// <param name="idReservation">ReservationId.</param>
        /// <param name="contentType">MessageType: 0 e-mail, 1 SMS.</param>
        /// <param name="idLanguage">Language.</param>
        /// <param name="message">Message.</param>
        /// <param name="isHtml">Email.</param>
        public ReqTextPreview(int? idReservation = default, int? contentType = default, int? idLanguage = default, string message = default, bool? isHtml = default)
        {
            this.ReservationId = idReservation;
            this.MessageType = (MessageTypeEnum?)contentType;
            this.Language = idLanguage;
            this.Message = message;
            this.Email = isHtml;
        }

        [DataMember(Name = "reservation_id", EmitDefaultValue = false)]
        public int? ReservationId { get; set; }

        [DataMember(Name = "message_type", EmitDefaultValue = false)]
        public MessageTypeEnum? MessageType { get; set; }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public bool? Email { get; set; }

        [DataMember(Name = "language", EmitDefaultValue = false)]
        public int? Language { get; set; }

        [DataMember(Name = "message", EmitDefaultValue = false)]
        public string Message { get; set; }
    }
}
