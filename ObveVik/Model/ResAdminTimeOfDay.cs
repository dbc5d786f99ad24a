using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A named part of the day (e.g. lunch) with "HH:mm" start and end.
    /// </summary>
    [DataContract]
    public class ResAdminTimeOfDay
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "start_time", EmitDefaultValue = false)]
        public string StartTime { get; set; }

        [DataMember(Name = "end_time", EmitDefaultValue = false)]
        public string EndTime { get; set; }
    }
}
