using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// One step in the history of a payment.
    /// </summary>
    [DataContract]
    public class ResPaymentLog
    {
        [DataMember(Name = "time", EmitDefaultValue = false)]
        public string Time { get; set; }

        [DataMember(Name = "user_id", EmitDefaultValue = false)]
        public int? UserId { get; set; }

        [DataMember(Name = "message", EmitDefaultValue = false)]
        public string Message { get; set; }
    }
}
