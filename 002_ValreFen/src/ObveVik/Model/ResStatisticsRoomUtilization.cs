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
        /// <summary>
        /// Gets or Sets Items
        /// </summary>
        [DataMember(Name = "items", EmitDefaultValue = false)]
        public List<ResStatisticsRoomUtilizationItem> Items { get; set; }
    }
}
