using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Confirms a reservation and/or sends the guest an SMS or e-mail.
    /// </summary>
    [DataContract]
    public class ReqConfirmation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqConfirmation" /> class.
        /// </summary>
        /// <param name="confirm">Confirm.</param>
        /// <param name="sms">SendSms.</param>
        /// <param name="email">SendEmail.</param>
        /// <param name="smsText">SmsText.</param>
        /// <param name="emailText">EmailText.</param>
        /// <param name="overrideExistingText">OverrideExistingText.</param>
        [Newtonsoft.Json.JsonConstructor]
        public ReqConfirmation(bool? confirm = default, bool? sms = default, bool? email = default, string smsText = default, string emailText = default, bool? overrideExistingText = default)
        {
            this.Confirm = confirm;
            this.SendSms = sms;
            this.SendEmail = email;
            this.SmsText = smsText;
            this.EmailText = emailText;
            this.OverrideExistingText = overrideExistingText;
        }

        /// <summary>
        /// Sends an SMS through the confirmation call; the names are those of the SMS notification.
        /// </summary>
        /// <param name="sendSmsNotification">SendSms.</param>
        /// <param name="confirmReservation">Confirm.</param>
        /// <param name="overrideExistingText">OverrideExistingText.</param>
        /// <param name="textSms">SmsText.</param>
        public ReqConfirmation(bool sendSmsNotification, bool confirmReservation, bool overrideExistingText, string textSms)
            : this(confirmReservation, sendSmsNotification, null, textSms, null, overrideExistingText)
        {
        }

        [DataMember(Name = "confirm", EmitDefaultValue = false)]
        public bool? Confirm { get; set; }

        [DataMember(Name = "send_sms", EmitDefaultValue = false)]
        public bool? SendSms { get; set; }

        [DataMember(Name = "send_email", EmitDefaultValue = false)]
        public bool? SendEmail { get; set; }

        [DataMember(Name = "sms_text", EmitDefaultValue = false)]
        public string SmsText { get; set; }

        [DataMember(Name = "email_text", EmitDefaultValue = false)]
        public string EmailText { get; set; }

        [DataMember(Name = "override_existing_text", EmitDefaultValue = false)]
        public bool? OverrideExistingText { get; set; }
    }
}
