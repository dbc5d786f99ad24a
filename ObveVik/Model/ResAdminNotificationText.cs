using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// The e-mail subject, e-mail text and SMS text of one notification type in one language.
    /// </summary>
    [DataContract]
    public class ResAdminNotificationText
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResAdminNotificationText" /> class.
        /// </summary>
        public ResAdminNotificationText(string emailSubject = default, string emailText = default, string smsText = default, int? type = default, int? language = default)
        {
            this.EmailSubject = emailSubject;
            this.EmailText = emailText;
            this.SmsText = smsText;
            this.Type = type;
            this.Language = language;
        }

        /// <summary>
        /// Language id.
        /// </summary>
        [DataMember(Name = "language", EmitDefaultValue = false)]
        public int? Language { get; set; }

        /// <summary>
        /// Notification type (see NotificationTypeHelper.Type).
        /// </summary>
        [DataMember(Name = "type", EmitDefaultValue = false)]
        public int? Type { get; set; }

        [DataMember(Name = "email_subject", EmitDefaultValue = false)]
        public string EmailSubject { get; set; }

        [DataMember(Name = "email_text", EmitDefaultValue = false)]
        public string EmailText { get; set; }

        [DataMember(Name = "sms_text", EmitDefaultValue = false)]
        public string SmsText { get; set; }
    }
}
