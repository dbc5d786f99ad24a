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

        [DataMember(Name = "send_sms", EmitDefaultValue = false)]
        public bool? SendSms { get; set; }

        [DataMember(Name = "send_email", EmitDefaultValue = false)]
        public bool? SendEmail { get; set; }

        [DataMember(Name = "sms_text", EmitDefaultValue = false)]
        public string SmsText { get; set; }

        [DataMember(Name = "email_text", EmitDefaultValue = false)]
        public string EmailText { get; set; }
    }
}
