using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Guests per day (or per hour for a single day) in a date range.
    /// </summary>
    [DataContract]
    public class ResStatisticsGuestdata
    {
        [DataMember(Name = "items", EmitDefaultValue = false)]
        public List<ResStatisticsGuestdataItem> Items { get; set; }
    }
}
