using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Delivery state of an SMS as the SMS provider reports it.
    /// </summary>
    [DataContract]
    public class ResSmsDeliverStatus
    {
        [DataMember(Name = "deliver_status", EmitDefaultValue = false)]
        public string DeliverStatus { get; set; }

        [DataMember(Name = "delivered_time", EmitDefaultValue = false)]
        public string DeliveredTime { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }
    }
}
