using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A placeholder that notification texts may use.
    /// </summary>
    [DataContract]
    public class ResAdminTextVariable
    {
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }
    }
}
