using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Creates or updates the series of a reservation on the given dates.
    /// </summary>
    [DataContract]
    public class ReqReservationSeries
    {
        [DataMember(Name = "reservation_id", EmitDefaultValue = false)]
        public int? ReservationId { get; set; }

        [DataMember(Name = "series_dates", EmitDefaultValue = false)]
        public List<string> SeriesDates { get; set; }
    }
}
