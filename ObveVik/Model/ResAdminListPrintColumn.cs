using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A column the reservation list print can show.
    /// </summary>
    [DataContract]
    public class ResAdminListPrintColumn
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "print_column_name", EmitDefaultValue = false)]
        public string PrintColumnName { get; set; }
    }
}
