/*
 * Builds the body for declining a reservation: the constructor copies each optional argument into
 * the matching property, and serialization writes only those that are not null. A flag passed as
 * false is still sent, since null is the default of a bool?, so callers can tell "no" apart from
 * "not given".
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Declines (cancels) a reservation, optionally notifying the guest.
    /// </summary>
    [DataContract]
    public class ReqDecline
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqDecline" /> class.
        /// </summary>
        /// <param name="sendSms">SendSms.</param>
        /// <param name="sendEmail">SendEmail.</param>
        /// <param name="smsText">SmsText.</param>
        /// <param name="emailText">EmailText.</param>
        /// <param name="reason">Reason.</param>
        /// <param name="note">Note.</param>
        /// <param name="sendNotification">SendNotification.</param>
        /// <param name="cancelSeries">CancelSeries.</param>
        /// <param name="doNotCreateSeries">DoNotCreateSeries.</param>
        public ReqDecline(bool? sendSms = default, bool? sendEmail = default, string smsText = default, string emailText = default, string reason = default, string note = default, bool? sendNotification = default, bool? cancelSeries = default, bool? doNotCreateSeries = default)
        {
            // Each argument is stored as given, without checks; a combination such as SendSms true
            // with no SmsText is passed on unchanged.
            this.SendSms = sendSms;
            this.SendEmail = sendEmail;
            this.SmsText = smsText;
            this.EmailText = emailText;
            this.Reason = reason;
            this.Note = note;
            this.SendNotification = sendNotification;
            this.CancelSeries = cancelSeries;
            this.DoNotCreateSeries = doNotCreateSeries;
        }

        [DataMember(Name = "send_sms", EmitDefaultValue = false)]
        public bool? SendSms { get; set; }

        [DataMember(Name = "send_email", EmitDefaultValue = false)]
        public bool? SendEmail { get; set; }

        [DataMember(Name = "sms_text", EmitDefaultValue = false)]
        public string SmsText { get; set; }

        [DataMember(Name = "email_text", EmitDefaultValue = false)]
        public string EmailText { get; set; }

        /// <summary>
        /// Reason and Note are two separate strings, each omitted when null.
        /// </summary>
        [DataMember(Name = "reason", EmitDefaultValue = false)]
        public string Reason { get; set; }

        [DataMember(Name = "note", EmitDefaultValue = false)]
        public string Note { get; set; }

        [DataMember(Name = "send_notification", EmitDefaultValue = false)]
        public bool? SendNotification { get; set; }

        /// <summary>
        /// CancelSeries and DoNotCreateSeries are independent nullable flags; this class does not
        /// stop both from being true in the same request.
        /// </summary>
        [DataMember(Name = "cancel_series", EmitDefaultValue = false)]
        public bool? CancelSeries { get; set; }

        [DataMember(Name = "do_not_create_series", EmitDefaultValue = false)]
        public bool? DoNotCreateSeries { get; set; }
    }
}
