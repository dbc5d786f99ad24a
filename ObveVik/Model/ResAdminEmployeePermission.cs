using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A role an employee can have.
    /// </summary>
    [DataContract]
    public class ResAdminEmployeePermission
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }
    }
}
