using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Start times still free for a reservation ("HH:mm").
    /// </summary>
    [DataContract]
    public class ResTimeAvailibility
    {
        [DataMember(Name = "reservation_id", EmitDefaultValue = false)]
        public int? ReservationId { get; set; }

        [DataMember(Name = "availible_times", EmitDefaultValue = false)]
        public List<string> AvailibleTimes { get; set; }
    }
}
