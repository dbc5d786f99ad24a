using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Utilization of the rooms over the day.
    /// </summary>
    [DataContract]
    public class ResStatisticsRoomUtilization
    {
        [DataMember(Name = "items", EmitDefaultValue = false)]
        public List<ResStatisticsRoomUtilizationItem> Items { get; set; }
    }
}
