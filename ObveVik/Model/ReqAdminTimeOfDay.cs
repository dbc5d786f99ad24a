/*
 * Carries a named time span with start and end as strings; a property left null is omitted when
 * the request is serialized.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A part of the day to change.
    /// </summary>
    [DataContract]
    public class ReqAdminTimeOfDay
    {
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "start_time", EmitDefaultValue = false)]
        public string StartTime { get; set; }

        [DataMember(Name = "end_time", EmitDefaultValue = false)]
        public string EndTime { get; set; }
    }
}
