using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Event payload sent when a reservation changes. OldDate and NewDate are the day before and
    /// after the change (equal when it stays on the same day).
    /// </summary>
    [DataContract]
    public class EvtReservation
    {
        [DataMember(Name = "client_id", EmitDefaultValue = false)]
        public string ClientId { get; set; }

        [DataMember(Name = "old_date", EmitDefaultValue = false)]
        public string OldDate { get; set; }

        [DataMember(Name = "new_date", EmitDefaultValue = false)]
        public string NewDate { get; set; }
    }
}
