using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Sends the guest a reminder of a reservation.
    /// </summary>
    [DataContract]
    public class ReqRemind
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqRemind" /> class.
        /// </summary>
        /// <param name="sendSms">SendSms.</param>
        /// <param name="sendEmail">SendEmail.</param>
        /// <param name="smsText">SmsText.</param>
        /// <param name="emailText">EmailText.</param>
        public ReqRemind(bool? sendSms = default, bool? sendEmail = default, string smsText = default, string emailText = default)
        {
            this.SendSms = sendSms;
            this.SendEmail = sendEmail;
            this.SmsText = smsText;
            this.EmailText = emailText;
        }

        /// <summary>
        /// Gets or Sets SendSms
        /// </summary>
        [DataMember(Name = "send_sms", EmitDefaultValue = false)]
        public bool? SendSms { get; set; }

        /// <summary>
        /// Gets or Sets SendEmail
        /// </summary>
        [DataMember(Name = "send_email", EmitDefaultValue = false)]
        public bool? SendEmail { get; set; }

        /// <summary>
        /// Gets or Sets SmsText
        /// </summary>
        [DataMember(Name = "sms_text", EmitDefaultValue = false)]
        public string SmsText { get; set; }

        /// <summary>
        /// Gets or Sets EmailText
        /// </summary>
        [DataMember(Name = "email_text", EmitDefaultValue = false)]
        public string EmailText { get; set; }
    }
}
