/*
 * Reports the outcome of capturing a payment. Check Success first, and read ErrorMessage when it
 * is false.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of capturing a payment.
    /// </summary>
    [DataContract]
    public class ResPaymentCapture
    {
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Null when the response carries no captured_amount, which is not the same as a capture of
        /// zero.
        /// </summary>
        [DataMember(Name = "captured_amount", EmitDefaultValue = false)]
        public double? CapturedAmount { get; set; }

        [DataMember(Name = "message", EmitDefaultValue = false)]
        public string Message { get; set; }
    }
}
