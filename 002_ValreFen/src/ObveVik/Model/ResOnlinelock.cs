using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// An online lock: online booking is closed between Start and End ("yyyy-MM-dd HH:mm").
    /// UpdateFrom is the employee who changed it last.
    /// </summary>
    [DataContract]
    public class ResOnlinelock
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets Start
        /// </summary>
        [DataMember(Name = "start", EmitDefaultValue = false)]
        public string Start { get; set; }

        /// <summary>
        /// Gets or Sets End
        /// </summary>
        [DataMember(Name = "end", EmitDefaultValue = false)]
        public string End { get; set; }

        /// <summary>
        /// Gets or Sets Active
        /// </summary>
        [DataMember(Name = "active", EmitDefaultValue = false)]
        public bool? Active { get; set; }

        /// <summary>
        /// Gets or Sets Open
        /// </summary>
        [DataMember(Name = "open", EmitDefaultValue = false)]
        public bool? Open { get; set; }

        /// <summary>
        /// Gets or Sets Locknote
        /// </summary>
        [DataMember(Name = "locknote", EmitDefaultValue = false)]
        public string Locknote { get; set; }

        /// <summary>
        /// Gets or Sets Showlocknote
        /// </summary>
        [DataMember(Name = "showlocknote", EmitDefaultValue = false)]
        public bool? Showlocknote { get; set; }

        /// <summary>
        /// Gets or Sets Transferedtoonline
        /// </summary>
        [DataMember(Name = "transferedtoonline", EmitDefaultValue = false)]
        public bool? Transferedtoonline { get; set; }

        /// <summary>
        /// Gets or Sets UpdateDate
        /// </summary>
        [DataMember(Name = "update_date", EmitDefaultValue = false)]
        public string UpdateDate { get; set; }

        /// <summary>
        /// Gets or Sets UpdateFrom
        /// </summary>
        [DataMember(Name = "update_from", EmitDefaultValue = false)]
        public int? UpdateFrom { get; set; }
    }
}
