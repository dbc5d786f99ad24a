/*
 * Carries one reservation log entry between client and server as a data contract, and any member
 * left null is omitted when serialized.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// One entry of a reservation's log, with the SMS or e-mail it concerns.
    /// </summary>
    [DataContract]
    public class ResLogMessage
    {
        /// <summary>
        /// Kept as the raw string from the server; nothing here parses it as a date.
        /// </summary>
        [DataMember(Name = "log_datetime", EmitDefaultValue = false)]
        public string LogDatetime { get; set; }

        [DataMember(Name = "user_name", EmitDefaultValue = false)]
        public string UserName { get; set; }

        [DataMember(Name = "log_message", EmitDefaultValue = false)]
        public string LogMessage { get; set; }

        [DataMember(Name = "sms_message", EmitDefaultValue = false)]
        public ResSmsMessage SmsMessage { get; set; }

        [DataMember(Name = "email_message", EmitDefaultValue = false)]
        public ResEmailMessage EmailMessage { get; set; }
    }
}
