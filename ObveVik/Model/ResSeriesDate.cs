using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// One date of a series; AssignSuccess tells whether tables could be assigned on it.
    /// </summary>
    [DataContract]
    public class ResSeriesDate
    {
        [DataMember(Name = "date", EmitDefaultValue = false)]
        public string Date { get; set; }

        [DataMember(Name = "assign_success", EmitDefaultValue = false)]
        public bool? AssignSuccess { get; set; }
    }
}
