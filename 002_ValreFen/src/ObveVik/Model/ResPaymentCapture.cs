using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of capturing a payment.
    /// </summary>
    [DataContract]
    public class ResPaymentCapture
    {
        /// <summary>
        /// Gets or Sets Success
        /// </summary>
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        /// <summary>
        /// Gets or Sets ErrorMessage
        /// </summary>
        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or Sets CapturedAmount
        /// </summary>
        [DataMember(Name = "captured_amount", EmitDefaultValue = false)]
        public double? CapturedAmount { get; set; }

        /// <summary>
        /// Gets or Sets Message
        /// </summary>
        [DataMember(Name = "message", EmitDefaultValue = false)]
        public string Message { get; set; }
    }
}
