/*
 * Reports the outcome of an employee change through Success and ErrorMessage, and carries the
 * employee as returned; members absent from the response stay null.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of creating or changing an employee.
    /// </summary>
    [DataContract]
    public class ResAdminEmployeeChange
    {
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "employee", EmitDefaultValue = false)]
        public ResAdminEmployee Employee { get; set; }
    }
}
