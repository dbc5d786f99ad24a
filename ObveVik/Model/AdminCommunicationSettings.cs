using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// How the server sends e-mails and SMS. The SMS key is not part of it.
    /// </summary>
    [DataContract]
    public class AdminCommunicationSettings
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
    }
}
