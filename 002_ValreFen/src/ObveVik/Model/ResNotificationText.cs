using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// E-mail and SMS text of a notification in one language.
    /// </summary>
    [DataContract]
    public class ResNotificationText
    {
        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name = "type", EmitDefaultValue = false)]
        public int? Type { get; set; }

        /// <summary>
        /// Gets or Sets Language
        /// </summary>
        [DataMember(Name = "language", EmitDefaultValue = false)]
        public int? Language { get; set; }

        /// <summary>
        /// Gets or Sets EmailSubject
        /// </summary>
        [DataMember(Name = "email_subject", EmitDefaultValue = false)]
        public string EmailSubject { get; set; }

        /// <summary>
        /// Gets or Sets EmailText
        /// </summary>
        [DataMember(Name = "email_text", EmitDefaultValue = false)]
        public string EmailText { get; set; }

        /// <summary>
        /// Gets or Sets SmsText
        /// </summary>
        [DataMember(Name = "sms_text", EmitDefaultValue = false)]
        public string SmsText { get; set; }
    }
}
