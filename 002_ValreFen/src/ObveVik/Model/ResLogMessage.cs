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
        /// Gets or Sets LogDatetime
        /// </summary>
        [DataMember(Name = "log_datetime", EmitDefaultValue = false)]
        public string LogDatetime { get; set; }

        /// <summary>
        /// Gets or Sets UserName
        /// </summary>
        [DataMember(Name = "user_name", EmitDefaultValue = false)]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or Sets LogMessage
        /// </summary>
        [DataMember(Name = "log_message", EmitDefaultValue = false)]
        public string LogMessage { get; set; }

        /// <summary>
        /// Gets or Sets SmsMessage
        /// </summary>
        [DataMember(Name = "sms_message", EmitDefaultValue = false)]
        public ResSmsMessage SmsMessage { get; set; }

        /// <summary>
        /// Gets or Sets EmailMessage
        /// </summary>
        [DataMember(Name = "email_message", EmitDefaultValue = false)]
        public ResEmailMessage EmailMessage { get; set; }
    }
}
