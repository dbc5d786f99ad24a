using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A column of a print profile and its position.
    /// </summary>
    [DataContract]
    public class ResAdminListPrintEntry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResAdminListPrintEntry" /> class.
        /// </summary>
        public ResAdminListPrintEntry(int? printColumnId = default, int? order = default)
        {
            this.PrintColumnId = printColumnId;
            this.Order = order;
        }

        [DataMember(Name = "print_column_id", EmitDefaultValue = false)]
        public int? PrintColumnId { get; set; }

        [DataMember(Name = "order", EmitDefaultValue = false)]
        public int? Order { get; set; }
    }
}
