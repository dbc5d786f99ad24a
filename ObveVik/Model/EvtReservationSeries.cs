using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Event payload sent when a reservation series changes; Dates lists every affected day.
    /// </summary>
    [DataContract]
    public class EvtReservationSeries
    {
        [DataMember(Name = "client_id", EmitDefaultValue = false)]
        public string ClientId { get; set; }

        [DataMember(Name = "dates", EmitDefaultValue = false)]
        public List<string> Dates { get; set; }
    }
}
