using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// One date of a series; AssignSuccess tells whether tables could be assigned on it.
    /// </summary>
    [DataContract]
    public class ResSeriesDate
    {
        /// <summary>
        /// Gets or Sets Date
        /// </summary>
        [DataMember(Name = "date", EmitDefaultValue = false)]
        public string Date { get; set; }

        /// <summary>
        /// Gets or Sets AssignSuccess
        /// </summary>
        [DataMember(Name = "assign_success", EmitDefaultValue = false)]
        public bool? AssignSuccess { get; set; }
    }
}
