using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// The e-mail and SMS text of a notification template in one language.
    /// </summary>
    [DataContract]
    public class ResAdminNotificationTemplateText
    {
        /// <summary>
        /// Language id.
        /// </summary>
        [DataMember(Name = "language", EmitDefaultValue = false)]
        public int? Language { get; set; }

        /// <summary>
        /// HTML with placeholders.
        /// </summary>
        [DataMember(Name = "email_text", EmitDefaultValue = false)]
        public string EmailText { get; set; }

        [DataMember(Name = "sms_text", EmitDefaultValue = false)]
        public string SmsText { get; set; }
    }
}
