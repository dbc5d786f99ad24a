/*
 * Carries the communication settings sent to the server. It uses the same wire names as
 * AdminCommunicationSettings and adds sms_api_key. Every property is a plain get/set with no
 * checks.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Communication settings to store; a null SmsApiKey keeps the stored key.
    /// </summary>
    [DataContract]
    public class ReqAdminCommunicationSettings
    {
        [DataMember(Name = "email_sender_name", EmitDefaultValue = false)]
        public string EmailSenderName { get; set; }

        [DataMember(Name = "email_local_hostname", EmitDefaultValue = false)]
        public string EmailLocalHostname { get; set; }

        [DataMember(Name = "email_reply_to_email", EmitDefaultValue = false)]
        public string EmailReplyToEmail { get; set; }

        [DataMember(Name = "sms_sender_name", EmitDefaultValue = false)]
        public string SmsSenderName { get; set; }

        [DataMember(Name = "sms_cost_center", EmitDefaultValue = false)]
        public string SmsCostCenter { get; set; }

        /// <summary>
        /// EmitDefaultValue is false, so leaving this null drops sms_api_key from the serialized
        /// body altogether. That omission is what lets the server keep the stored key.
        /// </summary>
        [DataMember(Name = "sms_api_key", EmitDefaultValue = false)]
        public string SmsApiKey { get; set; }
    }
}
