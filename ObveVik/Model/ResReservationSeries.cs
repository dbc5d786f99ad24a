using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A reservation series with the result for each date.
    /// </summary>
    [DataContract]
    public class ResReservationSeries
    {
        [DataMember(Name = "series_dates", EmitDefaultValue = false)]
        public List<ResSeriesDate> SeriesDates { get; set; }
    }
}
