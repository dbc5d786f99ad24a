using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Höchstzahl an Personen, die zwischen StartTime und EndTime (HH:mm) eines Tages online
    /// reservieren können.
    /// </summary>
    [DataContract]
    public class OnlineLimit
    {
        [DataMember(Name = "start_time", EmitDefaultValue = false)]
        public string StartTime { get; set; }

        [DataMember(Name = "end_time", EmitDefaultValue = false)]
        public string EndTime { get; set; }

        [DataMember(Name = "max_persons", EmitDefaultValue = false)]
        public int? MaxPersons { get; set; }
    }
}
