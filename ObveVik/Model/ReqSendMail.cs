using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// An e-mail sent through the server.
    /// </summary>
    [DataContract]
    public class ReqSendMail
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqSendMail" /> class.
        /// </summary>
        /// <param name="subject">Subject.</param>
        /// <param name="message">Text.</param>
        /// <param name="to">RecipientEmail.</param>
        public ReqSendMail(string subject = default, string message = default, string to = default)
        {
            this.Subject = subject;
            this.Text = message;
            this.RecipientEmail = to;
        }

        [DataMember(Name = "subject", EmitDefaultValue = false)]
        public string Subject { get; set; }

        [DataMember(Name = "text", EmitDefaultValue = false)]
        public string Text { get; set; }

        [DataMember(Name = "recipient_email", EmitDefaultValue = false)]
        public string RecipientEmail { get; set; }
    }
}
