/*
 * Carries one employee record between API and client. Each member maps to a snake_case key, and
 * because all are nullable, an unset value is left out of serialized output.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// An employee of the gastronomy.
    /// </summary>
    [DataContract]
    public class ResEmployee
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "login", EmitDefaultValue = false)]
        public string Login { get; set; }

        [DataMember(Name = "firstname", EmitDefaultValue = false)]
        public string Firstname { get; set; }

        [DataMember(Name = "lastname", EmitDefaultValue = false)]
        public string Lastname { get; set; }
    }
}
