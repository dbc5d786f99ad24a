/*
 * Carries a notification's e-mail subject, e-mail body and SMS body for a single language.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// E-mail and SMS text of a notification in one language.
    /// </summary>
    [DataContract]
    public class ResNotificationText
    {
        [DataMember(Name = "type", EmitDefaultValue = false)]
        public int? Type { get; set; }

        /// <summary>
        /// Language is an integer, not a code string like ResLanguage.Language.
        /// </summary>
        [DataMember(Name = "language", EmitDefaultValue = false)]
        public int? Language { get; set; }

        [DataMember(Name = "email_subject", EmitDefaultValue = false)]
        public string EmailSubject { get; set; }

        [DataMember(Name = "email_text", EmitDefaultValue = false)]
        public string EmailText { get; set; }

        /// <summary>
        /// The SMS text is kept apart from EmailText, so each channel can be empty or differ.
        /// </summary>
        [DataMember(Name = "sms_text", EmitDefaultValue = false)]
        public string SmsText { get; set; }
    }
}
